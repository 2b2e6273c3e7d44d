/*
 * Keyboard-driven layout editor for an array of GameMenuObj. DoUpdate reads key releases to choose
 * a menu, choose one of its base images or buttons, and move or resize that item's rect by a step
 * size. DoOnGUI draws two status lines describing the current choice. Both methods read the shared
 * editmenupos, editbtnpos and movelen fields. SetEditGameMenuObj must supply the array first;
 * until then DoOnGUI shows "no init". Because GUI.Label only works inside OnGUI, DoOnGUI must be
 * called from there.
 */
using UnityEngine;
using System;

using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class EditGameMenuObj {

	/// <summary>
	/// Menus being edited; single entries may be null and are checked before use.
	/// </summary>
	public GameMenuObj[] editgamemenu;
	public int editmenupos;
	public int editbtnpos;
	/// <summary>
	/// Step in pixels for every arrow and WASD change; End never lowers it below 1.
	/// </summary>
	public int movelen;
	/// <summary>
	/// Top-left corner of the status labels; the second line is drawn 36 pixels lower.
	/// </summary>
	public int showoffsetx;
	public int showoffsety;

	/// <summary>
	/// Starting at -1 means editing begins on base image 0.
	/// </summary>
	public EditGameMenuObj () {
		editbtnpos = -1;
		movelen = 1;
	}
	
	/// <summary>
	/// Starts on the first menu with no button selected; -1 is the first base image.
	/// </summary>
	public virtual void SetEditGameMenuObj (GameMenuObj[] seteditgamemenu) {
		editgamemenu = seteditgamemenu;
		editmenupos = 0;
		editbtnpos = -1;
	}

	/// <summary>
	/// Negative editbtnpos selects base image (-pos-1), so -1 is image 0. Zero or above selects a
	/// button. "/" switches between base image 0 and button 0. "+" and "-" move further from or
	/// back toward that start; "+" stops at the last base image or button of the menu.
	/// </summary>
	public virtual void DoUpdate () {
		if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.KeypadDivide))
		{
			// Toggling forgets the old position, so button 5 returns to base image 0, not to the
			// last base image.
			if(editbtnpos >= 0)
			{
				editbtnpos = -1;
			}
			else
			{
				editbtnpos = 0;
			}
		}
		if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.KeypadPlus) && editgamemenu != null && editgamemenu[editmenupos] != null)
		{
			if(editbtnpos >= 0)
			{
				// With 3 button rects, position 2 stays at 2 because 3 < 3 fails.
				if(editbtnpos+1 < editgamemenu[editmenupos].btnrect.Length)
					editbtnpos++;
			}
			else
			{
				// With 3 base images, -1 to -3 are reachable (images 0 to 2); at -3 the test 3 < 3
				// stops further moves.
				if(-editbtnpos < editgamemenu[editmenupos].basepic.Length)
					editbtnpos--;
			}
		}
		// Needs no menu check, since it only moves back toward -1 or 0.
		if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.KeypadMinus))
		{
			if(editbtnpos >= 0)
			{
				if(editbtnpos > 0)
				{
					editbtnpos--;
				}
			}
			else
				if(editbtnpos <  -1) 
				{
					editbtnpos++;
				}
		}
		// Home has no upper limit on the step.
		if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Home))
		{
			movelen++;
		}
		if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.End))
		{
			if(movelen > 1) {
				movelen--;
			}
		}
		if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.PageUp))
		{
			editmenupos++;
			// With no menu set, PageUp/PageDown change the index without wrapping it, and the null
			// check below keeps the editor idle.
			if(editgamemenu != null && editmenupos >= editgamemenu.Length) {
				editmenupos = 0;
			}
		}
		if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.PageDown))
		{
			editmenupos--;
			if(editgamemenu != null && editmenupos < 0) {
				editmenupos = editgamemenu.Length-1;
			}
		}
		// Arrow and WASD edits apply only when the current menu slot exists and is in range.
		if(((editgamemenu!=null && editgamemenu.Length > editmenupos) && editgamemenu[editmenupos]!=null))
		{
			if(editbtnpos < 0)
			{
				// Turns -1, -2, ... into base image indexes 0, 1, ....
				int z = ((-editbtnpos)-1);
				// A null base image at this slot blocks edits to its rect.
				if(editgamemenu[editmenupos].basepic[z]!=null)
				{
					if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.LeftArrow))
					{
						editgamemenu[editmenupos].baserect[z].x -= movelen;
					}
					if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.RightArrow))
					{
						editgamemenu[editmenupos].baserect[z].x += movelen;
					}
					if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.UpArrow))
					{
						// Unity GUI y grows downward, so Up subtracts. W and S change height the
						// same way, and A and D change width.
						editgamemenu[editmenupos].baserect[z].y -= movelen;
					}
					if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.DownArrow))
					{
						editgamemenu[editmenupos].baserect[z].y += movelen;
					}
					if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.A))
					{
						editgamemenu[editmenupos].baserect[z].width -= movelen;
					}
					if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.D))
					{
						editgamemenu[editmenupos].baserect[z].width += movelen;
					}
					if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.W))
					{
						editgamemenu[editmenupos].baserect[z].height -= movelen;
					}
					if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.S))
					{
						editgamemenu[editmenupos].baserect[z].height += movelen;
					}
				}
			}
			else
			{
				// Tests the picture at editbtnpos*3, the same one the status label shows for this
				// button.
				if(editgamemenu[editmenupos].btnpic[editbtnpos*3]!=null)
				{
					if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.LeftArrow))
					{
						editgamemenu[editmenupos].btnrect[editbtnpos].x -= movelen;
					}
					if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.RightArrow))
					{
						editgamemenu[editmenupos].btnrect[editbtnpos].x += movelen;
					}
					if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.UpArrow))
					{
						editgamemenu[editmenupos].btnrect[editbtnpos].y -= movelen;
					}
					if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.DownArrow))
					{
						editgamemenu[editmenupos].btnrect[editbtnpos].y += movelen;
					}
					if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.A))
					{
						editgamemenu[editmenupos].btnrect[editbtnpos].width -= movelen;
					}
					if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.D))
					{
						editgamemenu[editmenupos].btnrect[editbtnpos].width += movelen;
					}
					if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.W))
					{
						editgamemenu[editmenupos].btnrect[editbtnpos].height -= movelen;
					}
					if(UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.S))
					{
						editgamemenu[editmenupos].btnrect[editbtnpos].height += movelen;
					}
				}
			}
		}
	}

	/// <summary>
	/// Each label spans the standard X resolution and is 36 pixels tall.
	/// </summary>
	public virtual void DoOnGUI () {
		if(((editgamemenu!=null && editgamemenu.Length > editmenupos) && editgamemenu[editmenupos]!=null))
		{
			if(editbtnpos < 0)
			{
				int z = ((-editbtnpos)-1);
				UnityEngine.GUI.Label(new UnityEngine.Rect(showoffsetx, showoffsety, gamedata.standardResolutionX, 36), "menupos(pgup,pgdn):"+editmenupos+",basepos(/,+,-):"+z+",x(lr):"+editgamemenu[editmenupos].baserect[z].x+",y(ud):"+editgamemenu[editmenupos].baserect[z].y+",w(ad):"+editgamemenu[editmenupos].baserect[z].width+",h(ws):"+editgamemenu[editmenupos].baserect[z].height);
	 			UnityEngine.GUI.Label( new UnityEngine.Rect(showoffsetx, 36+showoffsety, gamedata.standardResolutionX, 36), "movelen(home,end):"+movelen+",pic:"+editgamemenu[editmenupos].basepic[z]);
			}
			else
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(showoffsetx, showoffsety, gamedata.standardResolutionX, 36), "menupos(pgup,pgdn):"+editmenupos+",btnpos(/,+,-):"+editbtnpos+",x(lr):"+editgamemenu[editmenupos].btnrect[editbtnpos].x+",y(ud):"+editgamemenu[editmenupos].btnrect[editbtnpos].y+",w(ad):"+editgamemenu[editmenupos].btnrect[editbtnpos].width+",h(ws):"+editgamemenu[editmenupos].btnrect[editbtnpos].height);
	 			// The picture label uses the index times 3, while the rect uses the plain index,
	 			// so btnpic seems to hold three images per button.
	 			UnityEngine.GUI.Label(new UnityEngine.Rect(showoffsetx, 36+showoffsety, gamedata.standardResolutionX, 36), (("movelen(home,end):"+movelen)+",pic:"+editgamemenu[editmenupos].btnpic[editbtnpos*3+0]));
			}
		}
		else
			if(editgamemenu == null) {
			// Drawn at 0,0, ignoring the show offsets.
			UnityEngine.GUI.Label(new UnityEngine.Rect(0, 0, gamedata.standardResolutionX, 36), "no init");
		}
		else
		{
			// The array is set, but the slot at editmenupos is null or outside the array, for
			// example when the array is empty.
			UnityEngine.GUI.Label(new UnityEngine.Rect(0, 0, gamedata.standardResolutionX, 36), ("empty mmenu,menupos:"+editmenupos));
		}
	}
}
