/*
 * Plays one coin popup. playAnimation shows the sprite and runs both tweens forward.
 * finishTransformAnimation arms the fade-out and reverses the colour tween. finishColorAnimation
 * hides the sprite and resets both tweens, but only once the fade-out is armed.
 */
using UnityEngine;

public class GetCoinInfo : MonoBehaviour 
{
	public GetCoinNotificationViewController getCoinNotificationViewController;
	
	
	public TweenTransform tt_root;
	public TweenColor tc_root;
	public UISprite uis_root;
	
	private bool _canFadeOut = false;
	
	public void playAnimation()
	{
		activeUI(true);
		tt_root.Play(true);
		tc_root.Play(true);
		_canFadeOut = false;
	}
	
	public void finishTransformAnimation() {
		_canFadeOut = true;
		tc_root.Play(false);
    }

	public void finishColorAnimation() {
		if( _canFadeOut == false ) {
			return;
		}
		activeUI(false);
        tt_root.Reset();
        tc_root.Reset();
    }
	
	
	
	public void activeUI(bool b) {
        uis_root.enabled = b;
    }
}
