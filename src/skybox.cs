/*
 * Slowly spins the attached object about its vertical axis, 0.01 degrees each time OnGUI runs,
 * which can happen several times a frame.
 */
using UnityEngine;
using System;

using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class skybox : MonoBehaviour {

	[System.NonSerialized]
	public static int startrace;

	public skybox () {}
	static skybox () {
	}
	public virtual void Start () {}
	public virtual void Update () {}
	public virtual void OnGUI () {
		this.transform.Rotate(0, 0.01f, 0);
	}
	public virtual void Main () {}
}
