using UnityEngine;

public class PusherController : MonoBehaviour {

	public TweenPosition tweenPosition;
	public PusherMovement pusherMovement;


	public float positionRetracted;
	public float positionNormal;
	public float positionExtended;

	public int extendCount;
	
	public float speedTime;

	bool _extending;


	void Start () {
	
	}
	

	void Update () {

		if(speedTime > 0 )
			speedTime -= Time.deltaTime / Time.timeScale;


		if(extendCount > 0 && !_extending){
		
			// A queued extension starts only once z is within 0.1 of positionRetracted.
			if(transform.position.z >= positionRetracted - 0.1f){
			
				if(transform.position.z <= positionRetracted + 0.1f){
				
					extendCount --;
					_extending = true;
					pusherMovement.extendedZ = positionExtended;
				
					// The pusher is still retracted, so without this 3 second wait the check below
					// would end the extension at once.
					_extendCoolDown = 3;
				
				}
			
			}
		
		
		}


		if(_extending){

			pusherMovement.moveSpeed = 4;
		
			_extendCoolDown -= Time.deltaTime;
		
			if(_extendCoolDown <= 0){
			
				// After the wait, the long stroke ends on the pusher's next return to retracted.
				if(transform.position.z >= positionRetracted - 0.1f){
				
					if(transform.position.z <= positionRetracted + 0.1f){
				
						_extending = false;
						pusherMovement.extendedZ = positionNormal;		
						pusherMovement.retractedZ = positionRetracted;
					}
				
				}
			
			}
		
		
		}else{
		
			if(speedTime <= 0)
				pusherMovement.moveSpeed = 1.5f;
			
			if(speedTime > 0)
				pusherMovement.moveSpeed = 3f;
				
		}
		

	}

	float _extendCoolDown;
}
