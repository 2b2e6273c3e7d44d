/*
 * Moves by a constant Rigidbody velocity and snaps back to origin past x -4000.
 */
using UnityEngine;
 
public class SpriteScroller : MonoBehaviour {
	public Vector3 speed = new Vector3(-0.1f,0,0);
 
	void Start () {		
		GetComponent<Rigidbody>().velocity = speed;
	}
	
	void Update () {
		if(transform.localPosition.x < -4000) {
			transform.localPosition = Vector3.zero;
		}
	}
	
}
