using UnityEngine;

public class SlotWheel : MonoBehaviour {

    public AudioClip audio_slotStop;
	
	public enum SlotState {
		Spinning,
		Stopped
	};
	
	/// <summary>
	/// Order matters. SlotMachine casts int ranges to these values, and Spin uses the position as
	/// the texture row. Spare is 14, the 15th symbol.
	/// </summary>
	public enum SlotValue {
		JackPot1, 
		JackPot2, 
		JackPot3, 
		JackPot4, 
		JackPot5, 
		JackPot6, 
		JackPot7, 
		JackPot8, 
		JackPot9, 
		InstantPowerUp, 
		MysteryBox, 
		Bundle50,
		Bundle100,
		Bundle150,
        Spare
	};
	
	
	/// <summary>
	/// Outer Property
	/// </summary>
	
	
	private float _currentSpinTime = 0; //The time left before the slotwheel stops
	public float spinTime = 2f; //The time left before the slotwheel stops
	
	private SlotValue _slotValue = SlotValue.MysteryBox; //The slotValue that the wheel is going to stop (outer Property)
	
	
	
	private SlotState _slotState = SlotState.Stopped; //The slotState that the wheel is current in
	
	/// <summary>
	/// Texture Coordinates
	/// </summary>
	
	private float _tileFactor = 0.06666f; //magic number to tile the bitmap with 15 symblos
	
	
	// Use this for initialization
	void Start () {
	}


	
	// Update is called once per frame
	void Update () {
		
		switch (_slotState) {
			
			case SlotState.Spinning:
				this.Spin();
				break;
				
			case SlotState.Stopped:
				
				break;
				
		}
		
		
	}
	
	public SlotValue slotValue {
		get { return _slotValue; }
	}
	
	
	/// <summary>
	/// Start spinning the wheel
	/// </summary>	
	public void StartSpin(SlotValue targetValue) {
	
		_currentSpinTime = spinTime;
		_slotValue = targetValue;
		_slotState = SlotState.Spinning;
		
	}
	
	/// <summary>
	/// Determine if the slot machine is spinning.
	/// </summary>
	public bool Spinning {
		get {
			// Derived from the remaining time, not from _slotState.
			return (_currentSpinTime > 0f);
		}
	}
	
	
	private void Spin() {
		
		Vector2 textureOffset = this.renderer.material.GetTextureOffset("_MainTex");
		// The texture scrolls 0.35 of its height per second and wraps at 1.
		textureOffset.y += Time.deltaTime *0.35f;
		if (textureOffset.y >= 1f)
			textureOffset.y = 0f;
		
		this.renderer.material.SetTextureOffset("_MainTex", textureOffset);
		_currentSpinTime -= Time.deltaTime;
		
		if (_currentSpinTime <= 0f) {
			_slotState = SlotState.Stopped;
            SFXController.PlayOneShot(audio_slotStop);
			
			//Snap the value
			textureOffset = this.renderer.material.GetTextureOffset("_MainTex");
			// Offset = 1 − (index + 1) · 0.06666. For example, JackPot1 (0) -> 0.93334 and Spare
			// (14) -> 0.0001.
			textureOffset.y = 1f - (((int)_slotValue + 1) * _tileFactor);
			this.renderer.material.SetTextureOffset("_MainTex", textureOffset);
			
		}
		
	}
	
}
