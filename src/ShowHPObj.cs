/*
 * Draws a health bar with Unity's immediate-mode GUI and animates it between an old and a new
 * value. SetHP records the start value, the target and a start time taken from
 * gametime.nowgametime2. Each ShowHP call works out the elapsed time, moves nowhp toward deshp,
 * and draws up to three layered textures clipped to widths in proportion to hit points. The label
 * always shows the target value over the maximum, so the text jumps at once while the bar catches
 * up.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ShowHPObj{
	/// <summary>
	/// Slot 0 is drawn full size as the background, slot 1 as the bar at its main value and slot 2
	/// as the layer that trails behind during a change; any null slot is skipped.
	/// </summary>
	public Texture2D[] hppic = new Texture2D[3];
	public Rect showrect = new Rect(0,0,200,64);
	public int maxhp=100;
	public int nowhp=100;
	
	/// <summary>
	/// Animation state: oldhp is the value when the change began, deshp is the target, and nowhp
	/// moves from one to the other while ShowHP runs.
	/// </summary>
	public float beginchangetime=0;
	public int oldhp=0;
	public int deshp=0;
	public GUIStyle guistyle = new GUIStyle();
	public ShowHPObj(){
		maxhp = 100;
		nowhp = maxhp;
		oldhp = maxhp;
		deshp = maxhp;
	}
	
	/// <summary>
	/// A setabs of 1 sets a new maximum and fills the bar at once with no animation; any other
	/// value starts an animated change toward sethp.
	/// </summary>
	public virtual void  SetHP(int sethp , int setabs)
	{
		if(setabs == 1)
		{
			maxhp = sethp;
			nowhp=maxhp;
			beginchangetime = 0;	
			oldhp = maxhp;
			deshp = maxhp;
		}else{
			// Clamped to 0..maxhp, so a target of 150 with maxhp 100 animates to 100.
			if(sethp <0 )sethp = 0;
			if(sethp > maxhp)sethp = maxhp;
			beginchangetime = gametime.nowgametime2;
			oldhp = nowhp;
			deshp = sethp;
		}
	}
	public virtual void  ShowHP()
	{
		if(hppic[0] != null)GUI.DrawTexture(showrect,hppic[0] );//底部的血色
		float showhp = 50;	
		Rect tmpshowrect = new Rect();
		// When the value is moving, the layer showing the larger value is drawn first and the
		// smaller one on top of it, so the gap between them shows the change.
		if(nowhp != deshp)
		{
			if(maxhp > 0)
			{
				float d = gametime.nowgametime2 - beginchangetime;
				if( deshp > oldhp )
				{
					if(hppic[2] != null)
					{
						showhp = deshp*showrect.width/maxhp;
						tmpshowrect = new Rect( showrect.left,showrect.top, showhp , showrect.height );
						GUI.BeginGroup( tmpshowrect );
						GUI.DrawTexture(new Rect(0 , 0, showrect.width , showrect.height),hppic[2]);//底部的血色
						GUI.EndGroup();
					}
					if(hppic[1] != null)
					{
						// Linear in elapsed time, so the change finishes after one time unit:
						// oldhp 40, deshp 80 and d 0.5 give nowhp 60, drawn 120 px wide on a 200
						// px bar with maxhp 100.
						nowhp = (int)(oldhp + (deshp-oldhp)*d);
						if(nowhp > deshp)nowhp = deshp;
						showhp = nowhp*showrect.width/maxhp;
						tmpshowrect = new Rect( showrect.left,showrect.top, showhp , showrect.height );
						GUI.BeginGroup( tmpshowrect );
						GUI.DrawTexture(new Rect(0 , 0, showrect.width , showrect.height),hppic[1]);//显示的血色
						GUI.EndGroup();
					}
				}else{
					if(hppic[2] != null)
					{
						nowhp = (int)(oldhp + (deshp - oldhp)*d);
						if(nowhp < deshp)nowhp = deshp;
						showhp = nowhp*showrect.width/maxhp;
						tmpshowrect = new Rect( showrect.left,showrect.top, showhp , showrect.height );
						GUI.BeginGroup( tmpshowrect );
						GUI.DrawTexture(new Rect(0 , 0, showrect.width , showrect.height),hppic[2]);//底部的血色
						GUI.EndGroup();
					}
					if(hppic[1] != null)
					{
						showhp = deshp*showrect.width/maxhp;
						tmpshowrect = new Rect( showrect.left,showrect.top, showhp , showrect.height );
						GUI.BeginGroup( tmpshowrect );
						GUI.DrawTexture(new Rect(0 , 0, showrect.width , showrect.height),hppic[1]);//显示的血色
						GUI.EndGroup();
					}
				}
			}
		}else{
			if(hppic[1] != null)
			{
				if(maxhp > 0)showhp = nowhp*showrect.width/maxhp;
				tmpshowrect = new Rect( showrect.left,showrect.top, showhp , showrect.height );
				GUI.BeginGroup( tmpshowrect );
				GUI.DrawTexture(new Rect(0 , 0, showrect.width , showrect.height),hppic[1]);//显示的血色
				GUI.EndGroup();
			}
		}
		// The label is centered horizontally using the measured text width, but vertically using a
		// fixed height of 36.
		string hpstr = ""+deshp+" / "+maxhp;
		Vector2 size = guistyle.CalcSize(new GUIContent(hpstr));
		int hpstrh = 36;
		Color txtcolor = gamedata.GetColor(220,210,50,255);
		Color frontcolor= Color.white;
		gamedata.MakeStroke(new Rect( showrect.left +(showrect.width - size.x)/2 , showrect.top + (showrect.height - hpstrh)/2 ,showrect.width ,hpstrh ), hpstr,frontcolor, txtcolor,1);
	}
} 
