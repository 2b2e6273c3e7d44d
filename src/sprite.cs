using UnityEngine;

public class sprite : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{		
	    Renderer render = GetComponent<Renderer>();
		if(render != null)
		{
			// Applies to this object's own material instance only. Nothing changes when the object
			// has no Renderer.
			render.material.shader = Shader.Find ("Custom/White");	
		}
		 
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
}
