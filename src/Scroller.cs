/*
 * Scrolls the material's main texture offset by speed units per second.
 */
using UnityEngine;

public class Scroller : MonoBehaviour {

	public Vector2 speed = new Vector2(0,0.4f);

	void Update ()
	{
		GetComponent<Renderer>().material.mainTextureOffset += speed * Time.deltaTime;
	}

}
