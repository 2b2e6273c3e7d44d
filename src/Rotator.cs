/*
 * Every second DoRandRotate picks a random target rotation and zeroes counter; Update lerps toward
 * it with t = counter*deltaTime, so each frame's step grows until t reaches 1.
 */
using UnityEngine;

public class Rotator : MonoBehaviour {

	private float counter;
	private Quaternion rot;
	private Quaternion nextRot;

	void DoRandRotate(){
		
		nextRot = Random.rotation;
		rot = gameObject.transform.rotation;
		counter = 0.0f;
	}
	// Use this for initialization
	void Start () {
		InvokeRepeating("DoRandRotate", 0.0f, 1.0f);

		 
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.rotation = Quaternion.Lerp (gameObject.transform.rotation, nextRot, counter * Time.deltaTime);
		counter += 1.0f;

	}
}
