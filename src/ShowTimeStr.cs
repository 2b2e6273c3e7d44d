/*
 * Reveals a string over a set time: Start saves the text and start time, and each DoUpdate sets
 * showstr to a prefix that grows with elapsed time.
 */
using UnityEngine;
using System;

using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class ShowTimeStr {

	public float alltime;
	public float inittime;
	public int nowstrpos;
	public string timestr;
	public string showstr;

	public ShowTimeStr () {
		timestr = string.Empty;
		showstr = string.Empty;
	}

	public virtual void Start (string str, float all) {
		alltime = all;
		inittime = gametime.nowgametime;
		timestr = str;
		showstr = string.Empty;
		nowstrpos = 0;
	}

	public virtual void DoUpdate () {
		// alltime 0 means idle; it is zeroed once the whole text is shown.
		if(alltime != 0)
		{
			float nowtime = (gametime.nowgametime-inittime);
			if(nowtime >= alltime)
			{
				alltime = 0;
				showstr = (""+timestr);
			}
			else
			{
				// Example: an 11-character text over 2 seconds shows the first 5 characters after
				// 1 second, since 1*10/2 = 5.
				nowstrpos = (int)((nowtime*((UnityScript.Lang.Extensions.get_length(timestr)-1))/alltime));
				if((nowstrpos >= UnityScript.Lang.Extensions.get_length(timestr))) {
					nowstrpos = (UnityScript.Lang.Extensions.get_length(timestr)-1);
				}
				showstr = (""+timestr.Substring(0, nowstrpos));
			}
		}
	}
}
