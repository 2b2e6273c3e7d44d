/*
 * Shows a value from 0 to 1 as a bar: the setter clamps it and scales the bar's x by it, relative
 * to the scale saved in Start.
 */
using UnityEngine;	

public class Slider : MonoBehaviour
{
	public Transform bar;
	
	private float _sliderValue = 1.0F;
	private Vector3 savedScale;
	
	
	public float sliderValue
	{
		get{
			return _sliderValue;    
		}
		set{
			_sliderValue = Mathf.Clamp(value,0,1);
				
			if (bar)
			{
				bar.transform.localScale = new Vector3(savedScale.x*_sliderValue,savedScale.y,savedScale.z);
			}
		}
	}
		
	void Start()
	{
		if (bar)
		{
			savedScale = bar.localScale; 
		
		}
	}

}
