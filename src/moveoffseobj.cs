/*
 * Animates an integer offset from initoffset to initoffset+endoffset over alltime seconds as
 * Update is called; mode 1 moves linearly, other modes overshoot by up to a tenth of endoffset
 * before ending on the target.
 */
using UnityEngine;
using System;

using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class moveoffseobj {

	public float alltime;
	public float inittime;
	public int initoffset;
	public int nowoffset;
	public int endoffset;
	public int mode;

	public moveoffseobj () {}

	public virtual void Start (int init, int end, float all) {
		// A zero duration puts the final offset in place at once, and zero inittime keeps Update
		// idle.
		if(all == 0)
		{
			alltime = 0;
			inittime = 0;
			initoffset = 0;
			nowoffset = (init+end);
			endoffset = end;
		}
		else
		{
			alltime = all;
			inittime = gametime.nowgametime;
			initoffset = init;
			nowoffset = init;
			endoffset = end;
		}
	}

	public virtual void Update () {
		if((inittime!=0 && alltime!=0))
		{
			float nowtime = (gametime.nowgametime-inittime);
			float fh = (alltime*6/10);
			float fh2 = (alltime*8.5f/10);
			float fh3 = (alltime*10/10);
			// Integer division: endoffset 200 gives 20, while endoffset 5 gives 0, so there is no
			// overshoot.
			float offsetone = (endoffset*10/100);
			if(mode == 1)
			{
				if(nowtime >= alltime)
				{
					alltime = 0;
					inittime = 0;
					nowoffset = (initoffset+endoffset);
				}
				else
				{
					nowoffset = (int)((initoffset+((nowtime/alltime)*endoffset)));
				}
			}
			else
			{
				// The target is reached at 60% of alltime, the overshoot rises until 85%, then
				// falls back until the end.
				if(nowtime < fh)
				{
					nowoffset = (int)((initoffset+((nowtime/fh)*endoffset)));
				}
				else
					if(nowtime < fh2) {
					nowoffset = (int)((initoffset+endoffset+((nowtime/fh2)*offsetone)));
				}
				else
					if(nowtime < fh3) {
					nowoffset = (int)((initoffset+endoffset+offsetone-((nowtime/fh3)*offsetone)));
				}
				else
				{
					alltime = 0;
					inittime = 0;
					nowoffset = (initoffset+endoffset);
				}
			}
		}
	}
}
