using UnityEngine;

public class HUDFPS : MonoBehaviour
{
    public float updateInterval = 0.5f;
    private float accum 	= 0; // FPS accumulated over the interval
    private int frames 		= 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
	
	public UILabel label;
	
	
    void Start()
    {
        timeleft = updateInterval;
    }
	
	void Update(){
        timeleft -= Time.deltaTime;
        // Adds each frame's rate in unscaled terms, and the printed value is the average over the
        // interval. For example, 30 frames at 60 fps print 60.00.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;
		
		// Interval ended - update GUI text and start new interval
        if( timeleft <= 0.0 ) {
            float fps = accum/frames;
            label.text = string.Format("{0:F2} FPS",fps);
			
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
    }
}
