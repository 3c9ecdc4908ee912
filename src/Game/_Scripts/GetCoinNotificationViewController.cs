/*
 * Plays coin-gain popups from a fixed pool of GetCoinInfo objects, cycling through the pool in
 * order. showGetCoinNotification adds to a pending count. Update, only while on the main screen,
 * starts one popup whenever at least eachNotificationDelayTime wall-clock seconds have passed
 * since the previous one.
 */
using UnityEngine;
using System.Collections.Generic;
public class GetCoinNotificationViewController : MonoBehaviour {
	public List<GetCoinInfo> getCoinList;
	public float eachNotificationDelayTime = 0.5f;
	
	public int showTimes 		= 0;	// 현재 표시해야 할 횟수
	
	int _currentShowing = 0;
	bool _canShowNotification = false;
	private System.DateTime lastNotificationTime;
	
	public void showGetCoinNotification(int numOfShow) {
        showTimes += numOfShow;
        // The pending count is capped at the pool size: with 3 popups, 2 pending plus 4 requested
        // gives 3.
        if( showTimes > getCoinList.Count ) {
            showTimes = getCoinList.Count;
        }
	}

	void Update(){
		if( GameController.SharedInstance.gameState != GameController.GameState.MainScreen ) {
            return;
        }
		
		if(showTimes <= 0) {
			return ;
		}
		
		if( ( System.DateTime.Now - lastNotificationTime).TotalSeconds >= eachNotificationDelayTime ) {
			_canShowNotification 	= true;
		}
		
		if(_canShowNotification)
		{
			_canShowNotification 	= false;
			lastNotificationTime 	= System.DateTime.Now;
			
			playNotificationAnimation(getCoinList[_currentShowing]);
			
			_currentShowing = _currentShowing + 1 >= getCoinList.Count ? 0 : _currentShowing + 1;
			showTimes 		= showTimes - 1 < 0 ? 0 : showTimes-1;
		}
	}

	public void deactiveNotification() {
		for( int i = 0 ; i < getCoinList.Count ; i++ ) {
            getCoinList[i].activeUI(false);
        }
	}
	private void playNotificationAnimation(GetCoinInfo gci) {
        gci.playAnimation();
    }
}
