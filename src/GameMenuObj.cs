using UnityEngine;
using System;

/// <summary>
/// One screen of the app: base pictures, labels/fields and buttons sharing one slot index space,
/// and an optional scrolling list of slots. A press sets pushbtnid to slot + 1 and stays until
/// the caller clears it.
/// </summary>
[System.Serializable]
public class GameMenuObj {

	// Button ids reach 191 (menu 18); the time-zone list of menu 26 uses slots 20 .. 21 + zones.
	public static int GameMenuObj_MaxLabels = 400;

	public int closetype;
	public int pushbtnid;
	public int alldontcheckbtn;
	public int menutype;

	public Texture2D[] basepic;
	public Rect[] baserect;

	public string[] labelstr;
	public int[] labelmode;
	public Rect[] labelrect;
	public Color[] labelcolor;
	public int[] labelfontsize;
	public int[] labelcenter;

	public string[] btnstr;
	public Rect[] btnrect;
	public Color[] btncolor;
	public Texture2D[] btnpic;
	public int[] dontcheckbtn;

	public Rect labarviewrect;
	public Rect labarallrect;
	public Rect labarscalerect;
	public int labarbegindatapos;
	public int labarbegindatas;
	public Vector2 scrollPosition;
	public Vector2 setscrollPosition;

	public GameMenuObj () {
		int n = GameMenuObj_MaxLabels;
		basepic = new Texture2D[10];
		baserect = new Rect[10];
		labelstr = new string[n];
		labelmode = new int[n];
		labelrect = new Rect[n];
		labelcolor = new Color[n];
		labelfontsize = new int[n];
		labelcenter = new int[n];
		btnstr = new string[n];
		btnrect = new Rect[n];
		btncolor = new Color[n];
		btnpic = new Texture2D[n * 3];
		dontcheckbtn = new int[n];
		for (int i = 0; i < n; i++) {
			labelstr[i] = string.Empty;
			btnstr[i] = string.Empty;
			labelcolor[i] = Color.white;
			btncolor[i] = Color.white;
			labelfontsize[i] = 24;
		}
	}

	public virtual void Show (int mode) {
		if (closetype != 1) {
			return;
		}
		for (int k = 0; k < basepic.Length; k++) {
			if (basepic[k] != null) {
				GUI.DrawTexture(baserect[k], basepic[k]);
			}
		}
		int listbegin = GameMenuObj_MaxLabels;
		int listend = GameMenuObj_MaxLabels;
		if ((menutype == 1 || labarallrect.height > 0) && labarviewrect.height > 0) {
			listbegin = Math.Min(Math.Max(labarbegindatapos, 0), GameMenuObj_MaxLabels);
			if (labarbegindatas > 0) {
				listend = Math.Min(listbegin + labarbegindatas, GameMenuObj_MaxLabels);
			}
		}
		ShowSlots(0, listbegin);
		if (listbegin < listend) {
			if (setscrollPosition != Vector2.zero) {
				scrollPosition = setscrollPosition;
				setscrollPosition = Vector2.zero;
			}
			scrollPosition = GUI.BeginScrollView(labarviewrect, scrollPosition, labarallrect);
			ShowSlots(listbegin, listend);
			GUI.EndScrollView();
		}
		ShowSlots(listend, GameMenuObj_MaxLabels);
	}

	// Button pictures first, then the labels on them, then the buttons themselves.
	void ShowSlots (int from, int to) {
		Color oldcolor = GUI.color;
		for (int b = from; b < to; b++) {
			if (btnpic[b * 3] != null) {
				GUI.color = btncolor[b];
				GUI.DrawTexture(btnrect[b], btnpic[b * 3]);
			}
		}
		GUI.color = oldcolor;
		for (int k = from; k < to; k++) {
			if (labelmode[k] > 0) {
				labelstr[k] = GUI.TextField(labelrect[k], labelstr[k] ?? string.Empty, labelmode[k]);
			}
			else if (labelmode[k] < 0) {
				labelstr[k] = GUI.PasswordField(labelrect[k], labelstr[k] ?? string.Empty, '*', -labelmode[k]);
			}
			else if (!string.IsNullOrEmpty(labelstr[k])) {
				GUIStyle style = new GUIStyle(GUI.skin.label);
				style.fontSize = labelfontsize[k];
				style.alignment = labelcenter[k] == 1 ? TextAnchor.MiddleCenter : TextAnchor.MiddleLeft;
				GUI.color = labelcolor[k];
				GUI.Label(labelrect[k], labelstr[k], style);
				GUI.color = oldcolor;
			}
		}
		for (int b = from; b < to; b++) {
			if (btnpic[b * 3] == null && string.IsNullOrEmpty(btnstr[b])) {
				continue;
			}
			string caption = string.IsNullOrEmpty(btnstr[b]) ? labelstr[b] : btnstr[b];
			GUI.color = btncolor[b];
			// An inert button is only shown, so it does not catch a tap meant for a menu above it.
			if (dontcheckbtn[b] == 1 || alldontcheckbtn == 1) {
				GUI.Label(btnrect[b], caption);
			}
			else if (GUI.Button(btnrect[b], caption)) {
				pushbtnid = b + 1;
			}
			GUI.color = oldcolor;
		}
	}

	/// <summary>
	/// Greater than 0 when r is tapped on this GUI pass, whatever closetype is. The tap is not used up.
	/// </summary>
	public virtual int CheckMobileTouch5 (Rect r) {
		Event e = Event.current;
		if (e != null && e.type == EventType.MouseUp && r.Contains(e.mousePosition)) {
			return 1;
		}
		return 0;
	}
}
