using UnityEngine;
[System.Serializable]
public class ShowFPS
{
	
	public float  timeA;
	public int fps;
	public int lastFPS;
	// Use this for initialization
	public virtual void  Start ()
	{
		timeA = Time.timeSinceLevelLoad;
		
	}
	// Update is called once per frame
	public virtual void Update ()
	{
		// Make a simple FPS counter to optimize the game 
		if (Time.timeSinceLevelLoad - timeA <= 1) {
			fps++;
		} else {
			// Adds one to count the frame that closes the window. A window lasts just over one
			// second.
			lastFPS = fps + 1;
			timeA = Time.timeSinceLevelLoad;
			fps = 0;
		}
	}
	
	public virtual void OnGUI ()
	{
	}
	
}
