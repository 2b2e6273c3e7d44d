using System;
using UnityEngine;

public partial class workdacar : MonoBehaviour {
	/// <summary>
	/// Loads what the other parts read at start: the time zones, the language texts, the screens and the saved
	/// choices (language, seen help pages, remembered password), then asks for the version (op 1), which opens the
	/// first screen.
	/// </summary>
	public void Start() {
		int i;
		int v;
		StringCode.initcharrndtable();
		loadtimezonestr();
		loadlanguagestr();
		int.TryParse(PlayerPrefs.GetString("languagepos"), out languagepos);
		createallmenu();
		for(i=0;i<100;i++) {
			// A menu with a help picture shows it once (1) until the person has seen it (2, saved by menu 99).
			int.TryParse(PlayerPrefs.GetString("showhelpmenu"+i), out v);
			if(v==0 && i>0 && gamedata.gamedatapic[300+i]!=null) {
				v = 1;
			}
			showhelpmenu.Add(v);
			showhelpmenutime.Add(0);
		}
		for(i=0;i<gamemenuobj.Length;i++) {
			SetmenuLanguage(i);
		}
		loadpasswordsave(1);
		// The punch and site screens read Input.location.lastData, so the location service runs from the start.
		Input.location.Start();
		loadingtime = gametime.nowgametime;
		RunWwwOpId = 1;
	}

	/// <summary>
	/// Each frame: the clock, the reply of the request in flight, then the request for the pending op.
	/// </summary>
	public void Update() {
		gamedata.DoUpdate();
		decodewww();
		dosendwww();
	}

	public void OnGUI() {
		gamedata.SetRenderScale();
		DoOnGUI();
		gamedata.SetRenderScaleEnd();
	}
}
