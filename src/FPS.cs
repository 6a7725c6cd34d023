/*
 * Frame-rate counter shown in a GUIText. Only one instance survives across scene loads. It
 * averages timeScale/deltaTime over each updateInterval and colours the text by the result.
 */
using UnityEngine;

public class FPS : MonoBehaviour 
{
	public float updateInterval = 0.5f;
	private float accum = 0;
	private int frames = 0;
	private float timeleft;

	private static FPS instance;
	/// <summary>
	/// A second instance destroys its own GameObject. The first instance keeps itself across scene
	/// loads.
	/// </summary>
	void Awake(){
		if(instance != null){
			Destroy(this.gameObject);
		}else{
			instance = this;
			name = GetType().ToString();
			DontDestroyOnLoad(this);
		}
			
	}

	void OnDestroy(){
		if(this == instance)
			instance = null;
	}

	void	Start()
	{
		// Disables itself if no GUIText is attached, so Update never runs without one.
		if( !guiText)
		{
			Debug.Log ("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return ;	
		}
		timeleft = updateInterval;  	
	}
	
	void	Update()
	{
		timeleft -= Time.deltaTime;
		// Adds the instantaneous frame rate, scaled by timeScale, so that accum/frames gives the
		// average over the interval.
		accum += Time.timeScale/Time.deltaTime;
		++frames;


		if( timeleft <= 0.0 )
		{
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			
			guiText.text = format;
			
			// Below 20 fps shows red, below 30 shows yellow, and 30 or more shows green.
			if(fps < 20)
				guiText.material.color = Color.red;
			else if(fps < 30)
				guiText.material.color = Color.yellow;
			else
				guiText.material.color = Color.green;
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
