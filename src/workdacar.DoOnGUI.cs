/*
 * Redraws a fixed table of menus, gamemenuobj, and acts on the buttons pressed in them. It first
 * sets font sizes and, once, lays out the rules screen in slot 2. Then it walks every slot in
 * index order, runs the help-overlay logic, draws the slot with Show(0) and handles the pushbtnid
 * that slot now holds. Menus switch by setting closetype on themselves and on their targets: 1
 * marks a menu open and 2 closes it. rootmenupos, oldmenupos and openchildmenu hold where to
 * return, and opensavemenu reopens a recorded menu or returns a negative value when there is none.
 * Handlers hand work to other code through shared fields such as needrecordtypedata, RunWwwOpId,
 * the add*url strings and MapScreen.systeminfostr/systeminfomode for messages.
 */
using UnityEngine;
using System.Linq;
using System.Text;
using System;

public partial class workdacar : MonoBehaviour {

	/// <summary>
	/// Each call redraws every menu and handles its presses. Work meant to happen once is guarded
	/// by state the first run changes, such as label 10 of slot 2 becoming non-empty, createnewuser
	/// moving from 1 to 2, or pushbtnid being cleared after use.
	/// </summary>
	public static void DoOnGUI() {
		int i = 0;
		int j = 0;
		GUI.skin.settings.cursorColor= Color.black;
		// Label, button and text-field sizes are raised to 24 only when the label size is below
		// 24, so larger sizes are kept. The rules block below changes the label size, and the next
		// call starts from whatever size it left.
		if (GUI.skin.label.fontSize < 24 ) {
			GUI.skin.label.fontSize = 24 ;
			GUI.skin.button.fontSize = 24 ;
			GUI.skin.textField.fontSize = 24 ;
		}

		// openmenucount grows only for slots below 98, so the help overlay slots 98 and 99 never
		// count as open menus for the idle prompt at the end.
		int openmenucount = 0;
		i = 2;
		// Slot 2 holds the rules text. Its layout is built only while userrulestr has text and
		// label 10 of the slot is still empty. The build writes text into label 10, which stops
		// the block from running again on later calls.
		if (gamemenuobj [i] != null && userrulestr.Length > 0 && gamemenuobj[i].labelstr[10].Length == 0 ) {

			int datawidth = (int)(gamedata.standardResolutionX - 20);
			gamemenuobj[i].labarviewrect = new Rect(10,100,gamedata.standardResolutionX-10,gamedata.standardResolutionY-100);
			GUI.skin.label.fontSize = gamemenuobj[i].labelfontsize[10];
			// CalcSize measures the whole rule text as one unwrapped line at the font size just
			// set. size.x is the full single-line width and size.y one line's height.
			Vector2 size = GUI.skin.GetStyle("Label").CalcSize(new GUIContent(userrulestr));
			// The reserved rectangle is only used in the log message below.
			Rect rect = GUILayoutUtility.GetRect(size.x,Mathf.Max(size.y));
			// The number of wrapped lines is estimated by integer division of the single-line
			// width by the usable width, plus one for the last partial line. Example: if
			// standardResolutionX were 1080, datawidth is 1060, a 2500-pixel line gives 2500/1060
			// = 2, and lines becomes 3.
			int lines = (int)(size.x / datawidth);
			lines++;
			Debug.Log ("使用者規範 size:" + size.ToString() + ",rect:" + rect.ToString() + ",fontSize:" + GUI.skin.label.fontSize
				+ "," + gamemenuobj[i].labelfontsize[10] + ",len:" + userrulestr.Length + ",lines:" + lines);

			// The rule label is sized to lines × line height, starting 130 pixels down.
			// labarallrect copies that height so the scroll content matches the estimated text,
			// while labarviewrect is 330 pixels shorter than the screen.
			gamemenuobj[i].labelrect[10] = new Rect(10,130,gamedata.standardResolutionX-40,lines * size.y);
			gamemenuobj[i].labarallrect = new Rect(10,130,gamemenuobj[i].labelrect[10].width-10,gamemenuobj[i].labelrect[10].height);
			gamemenuobj[i].labarviewrect = new Rect(10,130,gamedata.standardResolutionX-10,gamedata.standardResolutionY-330);

			gamemenuobj[i].labelrect[10] = new Rect(10,130,gamedata.standardResolutionX-40,lines * size.y);
			gamemenuobj[i].labarallrect = new Rect(10,130,gamemenuobj[i].labelrect[10].width-10,gamemenuobj[i].labelrect[10].height);
			// Putting the text into label 10 marks the layout as built, and closetype 1 opens the
			// slot.
			gamemenuobj[i].labelstr[10] = string.Empty + userrulestr;
			gamemenuobj [i].closetype = 1;
			// Splits the rules on '#' into alternating title and link parts: even indexes are
			// titles and odd indexes are link paths. Example: "A#pa#B#pb" gives four parts, titles
			// A and B and links pa and pb.
			string[] stringList = userrulestr.Split ("#"[0]);
			Debug.Log ("ruleline:" + stringList.Length + "," + userrulestr);
			// With at least one title-link pair, the single text block is replaced by a header in
			// label 0 and one row per title. Without any '#', the whole text stays in label 10.
			if (stringList.Length >= 2) {
				gamemenuobj [i].labelrect [0] = new Rect (0, 0, gamedata.standardResolutionX, 100);
				gamemenuobj [i].labelstr [0] = "使用者規範";
				gamemenuobj [i].labelfontsize [0] = 30;
				gamemenuobj [i].labelcenter [0] = 1;
				gamemenuobj [i].labelcolor [0] = gamedata.GetColor (255, 255, 255, 255);
				// ruleurl gets one entry per complete pair. Five parts give Length 5/2 = 2, so the
				// title at part 4 gets a row but no link, and the j + 1 check below keeps the
				// write inside the array.
				ruleurl = new string[stringList.Length/2];
				// Pair j, j + 1 fills row j/2, which is label and button index 10 + j/2 at y = 150
				// + (j/2)·50. Rows are 50 pixels apart, so the third pair (j = 4) lands at y = 250
				// with index 12.
				for (j = 0; j < stringList.Length; j += 2) {
					gamemenuobj [i].labelstr [10 + j / 2] = string.Empty + stringList [j];
					gamemenuobj [i].labelfontsize [10 + j / 2] = 30;
					gamemenuobj [i].labelrect [10 + j / 2] = new Rect (10, 150 + (j / 2) * 50, gamedata.standardResolutionX - 20, 50);
					gamemenuobj [i].labelcenter [10 + j / 2] = 0;
					// The button covers the same rectangle as its label, so each title row is a
					// tap target. Button index 10 + j/2 is reported as pushbtnid 11 + j/2, which
					// the slot-2 handler maps back to ruleurl[pushbtnid − 11].
					gamemenuobj [i].btnrect [10 + j / 2] = new Rect (10, 150 + (j / 2) * 50, gamedata.standardResolutionX - 20, 50);
					// btnpic holds three pictures per button, so button index 10 + j/2 starts at
					// (10 + j/2)·3. The same layout explains index 255 for button 85, 15 for
					// button 5 and 390 for button 130 further down.
					gamemenuobj [i].btnpic [(10 + j / 2) * 3] = gamedata.gamedatapic [0];
					if (j + 1 < stringList.Length) {
						ruleurl[j/2] = string.Empty + stringList[j+1] ;
					}
				}

			}
			// While the rules layout is built, every other ordinary slot (not 2, below 98) is
			// closed, so the rules appear alone.
			for (i = 0; i < gamemenuobj.Length; i++) {
				if ((gamemenuobj [i] != null) && (i != 2) && (i < 98) ) {
					gamemenuobj [i].closetype = 2;
				}
			}
		}
		// lastpushbtntime is first set on the first call after 30 seconds of game time. After
		// that, any touch and any menu press further down refresh it.
		if ( lastpushbtntime == 0 && gametime.nowgametime > 30 ) {
			lastpushbtntime = gametime.nowgametime ;
		}
		if( Input.touchCount > 0) {
			lastpushbtntime = gametime.nowgametime;
		}

		if (gamemenuobj != null) {
			// Counts every slot whose closetype is 1, overlay slots included. When none is open, a
			// systeminfomode of 1 drops back to 0.
			int gamemenuobjcloseshowcount = 0 ;
			for (i = 0; i < gamemenuobj.Length; i++) {
				if ((gamemenuobj [i] != null) && (gamemenuobj [i].closetype == 1)) {
					gamemenuobjcloseshowcount ++ ;
				}
			}
			if( gamemenuobjcloseshowcount == 0 && MapScreen.systeminfomode == 1 ){
				MapScreen.systeminfomode = 0 ;
			}
		}

		if (gamemenuobj != null) {
			showcount ++ ;
			// Slots are handled in index order. A handler that writes pushbtnid into a lower slot
			// therefore takes effect on a later call. One that writes into a higher slot is seen
			// later in this same loop.
			for (i = 0; i < gamemenuobj.Length; i++) {

				if( i == 98 ) {
					// DrawInfo runs after slots 0 to 97 have been handled and before the overlay
					// slots 98 and 99.
					DrawInfo();
				}

				if (gamemenuobj [i] != null) {
					// While slot 25 or 41 is open, every other ordinary slot except 24 is closed
					// on every call, so those screens stay exclusive.
					if (i == 25 || i == 41) {
						//創立使用者帳號
						if (gamemenuobj [i].closetype == 1) {
							for (j = 0; j < gamemenuobj.Length; j++) {
								if ((gamemenuobj [j] != null) && (j != 24) && (j != 25) && (j != 41) && (j < 98) ) {
									gamemenuobj [j].closetype = 2;
								}
							}
						}
					}
					// Slot 7's language buttons 83 to 85 are handled before it is drawn. pushbtnid
					// − 83 gives languagepos 0 to 2, which is saved in PlayerPrefs under
					// "languagepos" and applied to every slot through SetmenuLanguage.
					if (i == 7 && gamemenuobj [i].pushbtnid >= 83 && gamemenuobj [i].pushbtnid <= 85) {
						languagepos = (gamemenuobj [i].pushbtnid - 83);
						PlayerPrefs.SetString ("languagepos", string.Empty + languagepos);
						PlayerPrefs.Save ();
						Debug.Log ("save languagepos:" + languagepos);

						// Moves the selection marker. Button index 85 takes the rectangle of
						// button 82 + languagepos, which is the pressed button (pushbtnid − 1).
						// Its first picture, at 85·3 = 255, becomes gamedatapic[171 +
						// languagepos]. Pressing 84 gives languagepos 1 and copies btnrect[83].
						gamemenuobj [i].btnrect [85] = gamemenuobj [i].btnrect [82 + languagepos];
						gamemenuobj [i].btnpic [255] = gamedata.gamedatapic [171 + languagepos];

						Debug.Log ("語系位置languagepos:" + languagepos);

						for (j = 0; j < gamemenuobj.Length; j++) {
							SetmenuLanguage (j);
						}
						// Cleared here so the handlers after Show(0) do not see the language press
						// again.
						gamemenuobj [i].pushbtnid = 0;
					}

					//unlogined
					if (i == 24 ) {
						// While slot 24 is open, slot 12 is closed on every call.
						if( gamemenuobj [i].closetype == 1 ){
							gamemenuobj [12].closetype = 2 ;
						}
					}

					// The help overlay waits until game time passes 5 seconds and a second has
					// passed since loadingtime, and it needs slot 99 to exist. showhelpmenu[i]
					// picks the mode for slot i. 3 forces slot 98 open. 2 opens only slot 98 while
					// slot i is open. 1 opens slot 98 and slot 99 with helppic[i] once slot i has
					// stayed open over a second.
					if (gamemenuobj [99] != null && gametime.nowgametime > 5 && (gametime.nowgametime - loadingtime)>1 ) {
						if (showhelpmenu [i] == 3) {
							if (gamemenuobj [98].closetype != 1) {
								gamemenuobj [98].basepic [0] = gamedata.gamedatapic [0];
								gamemenuobj [98].closetype = 1;
							}
						} else if (showhelpmenu [i] == 2) {
							//只有打開會顯示
							if (i < 98) {
								if (gamemenuobj [i].closetype == 1) {
									// showhelpmenupos records which slot owns the overlay, and 0
									// means none. Only the first slot that qualifies takes it, and
									// others wait until it is released.
									if (showhelpmenupos == 0) {
										gamemenuobj [98].basepic [0] = gamedata.gamedatapic [0];
										gamemenuobj [98].closetype = 1;
										Debug.Log("已經看過2") ;
										gamemenuobj [98].dontcheckbtn [0] = 1 ;
										showhelpmenupos = i ;
									}
								} else {
									// When the owning slot closes, the overlay is released: the
									// owner's timer is reset, showhelpmenupos returns to 0, and
									// slots 98 and 99 both close.
									if (showhelpmenupos == i && showhelpmenupos > 0) {
										showhelpmenutime [showhelpmenupos] = 0;
										showhelpmenupos = 0 ;
										gamemenuobj [98].closetype = 2;
										gamemenuobj [99].closetype = 2;
										Debug.Log("2gamemenuobj [99].closetype = 2");
									}
								}

							}
						} else if (showhelpmenu [i] == 1 && i < 98 ) {
							if (gamemenuobj [i].closetype == 1) {
								if (showhelpmenupos == 0) {
									// Mode 1 timing: the first call with slot i open stores the
									// current game time. The overlay opens on the first call more
									// than one second later. Example: stored 12.0, so the overlay
									// opens once nowgametime exceeds 13.0.
									if (showhelpmenutime [i] == 0) {
										showhelpmenutime [i] = gametime.nowgametime;
									} else if (gametime.nowgametime - showhelpmenutime [i] > 1) {
										// SethelpLanguage runs just before the overlay opens, so
										// its texts follow the current languagepos.
										SethelpLanguage ();
										gamemenuobj [98].basepic [0] = gamedata.gamedatapic [0];
										gamemenuobj [98].closetype = 1;
										Debug.Log("沒看過") ;
										gamemenuobj [98].dontcheckbtn [0] = 1 ;
										gamemenuobj [99].basepic [0] = helppic [i];
										gamemenuobj [99].closetype = 1;
										showhelpmenupos = i;
									}
								}
							} else {
								if (showhelpmenupos == i && showhelpmenupos > 0) {
									showhelpmenutime [showhelpmenupos] = 0;
									showhelpmenupos = 0 ;
									gamemenuobj [98].closetype = 2;
									gamemenuobj [99].closetype = 2;
									Debug.Log("3gamemenuobj [99].closetype = 2");
								}
							}
						}
					}
					// Everything after Show(0) reads the slot as Show left it, so presses it
					// records are handled in this same call.
					gamemenuobj [i].Show (0);
					// openmenucount counts the open ordinary menus. When it stays 0 and no account is logged
					// in, the idle prompt at the end of the method is started.
					if (i < 98 && gamemenuobj [i].closetype == 1) {
						// Any open ordinary slot also resets noshowmenutime, restarting the idle
						// timer used at the end.
						openmenucount++ ;
						noshowmenutime = 0 ;
					}
					// Every press refreshes lastpushbtntime, including presses that are cancelled
					// just below.
					if (gamemenuobj [i].pushbtnid != 0) {
						lastpushbtntime = gametime.nowgametime;
					}
					// Presses are discarded while a system message is up (systeminfomode
					// non-zero), during the first second after loadingtime and while the calendar
					// picker is active. Buttons under those screens therefore cannot fire.
					if (MapScreen.systeminfomode != 0) {
						gamemenuobj [i].pushbtnid = 0;
					}
					if (gametime.nowgametime-loadingtime<1) {
						gamemenuobj [i].pushbtnid = 0;
					}
					if (MapScreen.setcalendar != 0) {
						gamemenuobj [i].pushbtnid = 0;
					}
					// createnewuser 1 asks for button 1 of slot 25 to be pressed once. Moving it
					// to 2 stops the request from repeating, and the injected press is handled
					// below in this same iteration.
					if (i == 25 && MapScreen.createnewuser == 1) {
						MapScreen.createnewuser = 2 ;
						gamemenuobj [i].pushbtnid = 1;
					}
					if (gamemenuobj [i].pushbtnid > 0) {
						Debug.Log("VIPType:" + VIPType + "," + absdacar42btnid + "," + absdacar3btnid + "," + MapScreen.systeminfopushbtnmode);
						int showvipdlg = 0;
						// The VIP gate needs MapScreen.urltext to have at least three entries with
						// "needvip" in the third. It applies in boss mode, on slot 10, with
						// VIPType below 10. Every button except 17 is then cancelled, and the
						// message from getlanguagestr(232) shows for 3 seconds.
						if (MapScreen.urltext != null && MapScreen.urltext.Length >= 3 && MapScreen.urltext [2].IndexOf ("needvip") >= 0) {
							showvipdlg = 1;
						}
						if ( showvipdlg > 0 && bossmode == 1 && i == 10 && VIPType < 10) {
							Debug.Log("gamemenuobj [i].pushbtnid:" + gamemenuobj [i].pushbtnid);
							//打卡以外
							if (gamemenuobj [i].pushbtnid != (10 + 7)) {
								gamemenuobj [i].pushbtnid = 0;
								MapScreen.systeminfoclosetime = gametime.nowgametime + 3.0f ;
								MapScreen.systeminfostr = string.Empty + getlanguagestr(232) + "," + VIPType ;
								MapScreen.systeminfostr = string.Empty + getlanguagestr(232) ;
								MapScreen.systeminfomode = 1000 ;
							}
						}
					}

					if (gamemenuobj [i].pushbtnid > 0) {
						advrenewtime = gametime.nowgametime ;
						// The log reads btnrect[pushbtnid − 1], so any non-zero pushbtnid reaching
						// here must be within that slot's btnrect array.
						Debug.Log (
							"push menupos i:" + i + ",pushbtnid:" + 
							gamemenuobj [i].pushbtnid + ",w:" + 
							gamemenuobj [i].btnrect [gamemenuobj [i].pushbtnid - 1].width + ",h:" + 
							gamemenuobj [i].btnrect [gamemenuobj [i].pushbtnid - 1].height + "," + 
							gamemenuobj [i].btnrect [gamemenuobj [i].pushbtnid - 1]);
						// Slot 98's button 1 opens an external page and sets openurl to 2, the
						// flag every link in this method sets. Any press on slot 98 is then
						// cleared.
						if (i == 98) {
							if (gamemenuobj [i].pushbtnid == 1) {
								Application.OpenURL("https://www.timeapp.example");
								openurl = 2 ;
							}
							gamemenuobj [i].pushbtnid = 0;
						}
						if (i == 99) {
							// Button 1 on slot 99 closes the help picture. In mode 1 it also marks
							// that slot's help as seen: the PlayerPrefs key "showhelpmenu" plus
							// the slot number is saved as "2" and showhelpmenu switches to 2, so
							// later visits open only slot 98.
							if (gamemenuobj [i].pushbtnid == 1) {
								if( showhelpmenupos != 0 && showhelpmenu[showhelpmenupos] == 1 ){
									showhelpmenutime[showhelpmenupos] = 0;
									PlayerPrefs.SetString ("showhelpmenu" + showhelpmenupos, "2");
									PlayerPrefs.Save ();
									showhelpmenu [showhelpmenupos] = 2;
									showhelpmenupos = 0 ;
								}
								gamemenuobj [i].closetype = 2 ;
								Debug.Log("1gamemenuobj [99].closetype = 2");
							}
							gamemenuobj [i].pushbtnid = 0;
						}

						if (i == 0) {
							// Slot 0's button 5 swaps to slot 1 and refreshes slot 1's texts for
							// the current language.
							if (gamemenuobj [i].pushbtnid == 5) {
								gamemenuobj [i].closetype = 2 ;
								gamemenuobj [1].closetype = 1 ;
								SetmenuLanguage (1);
							}
						}

						// Slot 51 edits allbeaconpoint one point at a time. beaconframepos is the
						// current index, label 16 the code, label 18 the name and label 8 the
						// position caption.
						if (i == 51) {
							// Buttons 1 and 2 leave without keeping edits: restoreallbeaconpoint
							// runs, slot 10 reopens as root, and closeallmenu runs.
							if (gamemenuobj [i].pushbtnid == 1 || gamemenuobj [i].pushbtnid == 2) {
								gamemenuobj [i].closetype = 2;
								rootmenupos = 10;
								gamemenuobj [rootmenupos].closetype = 1;
								gamemenuobj [i].pushbtnid = 0 ;
								restoreallbeaconpoint();
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 22) {
								//清除
								gamemenuobj [i].labelstr[16] = string.Empty;
							}
							// Previous first writes the edited code and name into the current
							// point, then moves the index down, stopping at 0. checkbeaconpoint(0)
							// refreshes the fields. The caption is "B" plus the 1-based index
							// padded to three digits, so index 4 shows B005.
							if (gamemenuobj [i].pushbtnid == 8 && Beacons > 0 ) {
								//前一點
								allbeaconpoint[beaconframepos].beaconcode = gamemenuobj[i].labelstr[16];
								allbeaconpoint[beaconframepos].beaconname = gamemenuobj[i].labelstr[18];
								beaconframepos--;
								if (beaconframepos < 0) {
									beaconframepos = 0;
								}
								gamemenuobj [i].labelstr[8] = "B" + string.Format ("{0:000}", beaconframepos + 1);
								checkbeaconpoint( 0 );

							}
							if (gamemenuobj [i].pushbtnid == 9 && Beacons > 0 ) {
								//後一點
								allbeaconpoint[beaconframepos].beaconcode = gamemenuobj[i].labelstr[16];
								allbeaconpoint[beaconframepos].beaconname = gamemenuobj[i].labelstr[18];
								// At the last index, next steps straight back, so the index stays
								// at Beacons − 1.
								beaconframepos++;
								if (beaconframepos >= Beacons) {
									beaconframepos--;
								}
								gamemenuobj [i].labelstr[8] = "B" + string.Format ("{0:000}", beaconframepos + 1);
								checkbeaconpoint( 0 );
							}
							// chpos is read after any previous or next move in this call, so the
							// buttons below act on the point now shown.
							int chpos = beaconframepos;
							// Button 4 reads a code. exmode 2 allows it whatever canaddbeacon
							// holds. A device string without '-' shows message 224 with diagnostic
							// values, and canaddbeacon 0 shows message 220. An empty code from
							// GetBeaconCode leaves the point unchanged.
							if (gamemenuobj [i].pushbtnid == 4) {
								//取得
								if( exmode == 2 ){
									canaddbeacon = 1 ;
								}
								if (canaddbeacon > 0) {
									if (beacondevicestr.IndexOf ("-") >= 0) {
										gamemenuobj [i].labelstr [16] = string.Empty + GetBeaconCode ();
										if (gamemenuobj [i].labelstr [16].Length > 0) {
											fixbeaconpoint(chpos);
											if (allbeaconpoint [chpos] != null) {
												allbeaconpoint [chpos].beaconcode = gamemenuobj [i].labelstr [16];
											}
										}
									} else {
										MapScreen.systeminfoclosetime = gametime.nowgametime + 3 ;
										MapScreen.systeminfostr = "未偵測到定位點,請稍後再試!" + beaconstr;
										MapScreen.systeminfostr = string.Empty + getlanguagestr(224) + "," + exmode + "," + gamemenuobj [51].closetype + "," + Beacons + "," + (gametime.nowgametime - beacontime) + "," + beaconstr ;
										MapScreen.systeminfomode = 1000 ;
									}
								} else {
									MapScreen.systeminfoclosetime = gametime.nowgametime + 3 ;
									MapScreen.systeminfostr = string.Empty + getlanguagestr(220) + "," + exmode + "," + beaconstr ;
									MapScreen.systeminfomode = 1000 ;
								}
							}
							// Button 10 stores the current point, returns to slot 10 and builds
							// addbeaconurl, which this method only logs.
							if (gamemenuobj [i].pushbtnid == 10) {
								//確認
								fixbeaconpoint(chpos);
								allbeaconpoint[chpos].beaconcode = gamemenuobj[i].labelstr[16];
								allbeaconpoint[chpos].beaconname = gamemenuobj[i].labelstr[18];
								gamemenuobj [i].closetype = 2;
								rootmenupos = 10;
								gamemenuobj [rootmenupos].closetype = 1;
								gamemenuobj [i].pushbtnid = 0 ;

								int addnum = 1;
								addbeaconurl = string.Empty;
								// Only the first min(allbeaconpoint.Count, Beacons) points are
								// included, and a Beacons of 0 is raised to 1 first. An empty list
								// leaves addbeaconurl empty.
								int i2 = allbeaconpoint.Count;
								if (Beacons==0) {
									Beacons = 1;
								}
								if (i2 >= Beacons ) {
									i2 = Beacons;
								}
								// Each point adds three groups of five '&'-joined fields: account,
								// record type 111, 1-based point number, field index (0 id, 1
								// name, 2 code) and the value, with name and code passed through
								// wwwarg. Two points give 30 fields after '?', from
								// acct&111&1&0&id1 to acct&111&2&2&code2.
								for (j = 0; j < i2; j++) {
									addnum = j + 1;
									if (j > 0) {
										addbeaconurl = addbeaconurl + "&";
									} else {
										addbeaconurl = addbeaconurl + gamedata.workurl + "/workdacar/addrecord111.php?";
									}
									addbeaconurl = addbeaconurl + bossaccountid + "&" + "111" + "&" + addnum + "&" + "0" + "&" + allbeaconpoint[j].beaconid;
									addbeaconurl = addbeaconurl + "&" + bossaccountid + "&" + "111" + "&" + addnum + "&" + "1" + "&" + wwwarg(allbeaconpoint[j].beaconname) ;
									addbeaconurl = addbeaconurl + "&" + bossaccountid + "&" + "111" + "&" + addnum + "&" + "2" + "&" + wwwarg(allbeaconpoint[j].beaconcode) ;
								}
								Debug.Log ("addbeaconurl:" + addbeaconurl);
							}
						}
						// Slot 52 is the same editor for allwifipoint, sending record type 112 to
						// addrecord.php. Its caption is "W" plus 100 + index + 1, so index 0 shows
						// W101.
						if (i == 52) {
							if (gamemenuobj [i].pushbtnid == 1 || gamemenuobj [i].pushbtnid == 2) {
								gamemenuobj [i].closetype = 2;
								rootmenupos = 10;
								gamemenuobj [rootmenupos].closetype = 1;
								gamemenuobj [i].pushbtnid = 0 ;
								restoreallwifipoint();
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 22) {
								//清除
								gamemenuobj [i].labelstr[16] = string.Empty;
							}
							if (gamemenuobj [i].pushbtnid == 8 && Wifis > 0 ) {
								//前一點
								fixwifipoint(wififramepos);
								allwifipoint[wififramepos].wificode = gamemenuobj[i].labelstr[16];
								allwifipoint[wififramepos].wifiname = gamemenuobj[i].labelstr[18];
								wififramepos--;
								if (wififramepos < 0) {
									wififramepos = 0;
								}
								gamemenuobj [i].labelstr[8] = "W" + (100 + wififramepos + 1);
								checkwifipoint( 0 );

							}
							if (gamemenuobj [i].pushbtnid == 9 && Wifis > 0 ) {
								//後一點
								fixwifipoint(wififramepos);
								allwifipoint[wififramepos].wificode = gamemenuobj[i].labelstr[16];
								allwifipoint[wififramepos].wifiname = gamemenuobj[i].labelstr[18];
								wififramepos++;
								if (wififramepos >= Wifis) {
									wififramepos--;
								}
								gamemenuobj [i].labelstr[8] = "W" + (100 + wififramepos + 1);
								checkwifipoint( 0 );
							}
							int chpos = wififramepos;
							// Button 4 stores a non-empty GetWifiCode result in label 16 and in
							// the current point. No device check is done here.
							if (gamemenuobj [i].pushbtnid == 4) {
								//取得
								gamemenuobj [i].labelstr [16] = string.Empty + GetWifiCode ();
								if (gamemenuobj [i].labelstr [16].Length > 0) {
									fixwifipoint(chpos);
									if (allwifipoint [chpos] != null) {
										allwifipoint [chpos].wificode = gamemenuobj [i].labelstr [16];
									}
								}
							}
							if (gamemenuobj [i].pushbtnid == 10) {
								//確認
								fixwifipoint(chpos);
								allwifipoint[chpos].wificode = gamemenuobj[i].labelstr[16];
								allwifipoint[chpos].wifiname = gamemenuobj[i].labelstr[18];
								gamemenuobj [i].closetype = 2;
								rootmenupos = 10;
								gamemenuobj [rootmenupos].closetype = 1;
								gamemenuobj [i].pushbtnid = 0 ;

								int addnum = 1;
								addwifiurl = string.Empty;
								// As for slot 51: at most Wifis points are included, Wifis of 0 is
								// raised to 1, and each point adds id, name and code groups tagged
								// 112.
								int i2 = allwifipoint.Count;
								if (Wifis==0) {
									Wifis = 1;
								}
								if (i2 >= Wifis ) {
									i2 = Wifis;
								}
								for (j = 0; j < i2; j++) {
									addnum = j + 1;
									if (j > 0) {
										addwifiurl = addwifiurl + "&";
									} else {
										addwifiurl = addwifiurl + gamedata.workurl + "/workdacar/addrecord.php?";
									}
									addwifiurl = addwifiurl + bossaccountid + "&" + "112" + "&" + addnum + "&" + "0" + "&" + allwifipoint[j].wifiid;
									addwifiurl = addwifiurl + "&" + bossaccountid + "&" + "112" + "&" + addnum + "&" + "1" + "&" + wwwarg(allwifipoint[j].wifiname) ;
									addwifiurl = addwifiurl + "&" + bossaccountid + "&" + "112" + "&" + addnum + "&" + "2" + "&" + wwwarg(allwifipoint[j].wificode) ;
								}
								Debug.Log ("addwifiurl:" + addwifiurl);
							}
						}
						// Slot 53 repeats the editor for allspecpoint with record type 113. Its
						// caption is "L" plus the 1-based index without padding, for example L3.
						if (i == 53) {
							if (gamemenuobj [i].pushbtnid == 1 || gamemenuobj [i].pushbtnid == 2) {
								gamemenuobj [i].closetype = 2;
								rootmenupos = 10;
								gamemenuobj [rootmenupos].closetype = 1;
								gamemenuobj [i].pushbtnid = 0 ;
								restoreallspecpoint();
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 22) {
								//清除
								gamemenuobj [i].labelstr[16] = string.Empty;
							}
							if (gamemenuobj [i].pushbtnid == 8 && Specs > 0 ) {
								//前一點
								fixspecpoint(specframepos);
								allspecpoint[specframepos].speccode = gamemenuobj[i].labelstr[16];
								allspecpoint[specframepos].specname = gamemenuobj[i].labelstr[18];
								specframepos--;
								if (specframepos < 0) {
									specframepos = 0;
								}
								gamemenuobj [i].labelstr[8] = "L" + (specframepos + 1);
								checkspecpoint( 0 );

							}
							if (gamemenuobj [i].pushbtnid == 9 && Specs > 0 ) {
								//後一點
								fixspecpoint(specframepos);
								allspecpoint[specframepos].speccode = gamemenuobj[i].labelstr[16];
								allspecpoint[specframepos].specname = gamemenuobj[i].labelstr[18];
								specframepos++;
								if (specframepos >= Specs) {
									specframepos--;
								}
								gamemenuobj [i].labelstr[8] = "L" + (specframepos + 1);
								checkspecpoint( 0 );
							}
							int chpos = specframepos;
							if (gamemenuobj [i].pushbtnid == 4) {
								//取得
								gamemenuobj [i].labelstr [16] = string.Empty + GetSpecCode ();
								if (gamemenuobj [i].labelstr [16].Length > 0) {
									fixspecpoint(chpos);
									if (allspecpoint [chpos] != null) {
										allspecpoint [chpos].speccode = gamemenuobj [i].labelstr [16];
									}
								}
							}
							if (gamemenuobj [i].pushbtnid == 10) {
								//確認
								fixspecpoint(chpos);
								allspecpoint[chpos].speccode = gamemenuobj[i].labelstr[16];
								allspecpoint[chpos].specname = gamemenuobj[i].labelstr[18];
								gamemenuobj [i].closetype = 2;
								rootmenupos = 10;
								gamemenuobj [rootmenupos].closetype = 1;
								gamemenuobj [i].pushbtnid = 0 ;

								int addnum = 1;
								addspecurl = string.Empty;
								// As above, with at most Specs points included and each point
								// adding id, name and code groups tagged 113.
								int i2 = allspecpoint.Count;
								if (Specs==0) {
									Specs = 1;
								}
								if (i2 >= Specs ) {
									i2 = Specs;
								}
								for (j = 0; j < i2; j++) {
									addnum = j + 1;
									if (j > 0) {
										addspecurl = addspecurl + "&";
									} else {
										addspecurl = addspecurl + gamedata.workurl + "/workdacar/addrecord.php?";
									}
									addspecurl = addspecurl + bossaccountid + "&" + "113" + "&" + addnum + "&" + "0" + "&" + allspecpoint[j].specid;
									addspecurl = addspecurl + "&" + bossaccountid + "&" + "113" + "&" + addnum + "&" + "1" + "&" + wwwarg(allspecpoint[j].specname) ;
									addspecurl = addspecurl + "&" + bossaccountid + "&" + "113" + "&" + addnum + "&" + "2" + "&" + wwwarg(allspecpoint[j].speccode) ;
								}
								Debug.Log ("addspecurl:" + addspecurl);
							}
						}
					
						// Slot 27 edits company locations in allcompnydacarpoint, indexed by
						// gpsareaframepos. Label 16 holds "lat,lon", label 17 the WiFi address and
						// slot 27's label 18 the store name.
						if (i == 27) {
							// Cancel restores the saved points and refreshes the view with
							// setgpspointinfo before closeallmenu.
							if (gamemenuobj [i].pushbtnid == 1 || gamemenuobj [i].pushbtnid == 2) {
								gamemenuobj [i].closetype = 2;
								rootmenupos = 10;
								gamemenuobj [rootmenupos].closetype = 1;
								gamemenuobj [i].pushbtnid = 0 ;
								restoreallcompnydacarpoint();
								setgpspointinfo();
								closeallmenu();
							}
							// Clearing the coordinate text also zeroes the stored latitude and
							// longitude. Button 23 clears only the WiFi text and value.
							if (gamemenuobj [i].pushbtnid == 22) {
								//清除
								gamemenuobj [i].labelstr[16] = string.Empty;
								allcompnydacarpoint[gpsareaframepos].gpslat = 0 ;
								allcompnydacarpoint[gpsareaframepos].gpslon = 0 ;
							}
							if (gamemenuobj [i].pushbtnid == 23) {
								//清除
								gamemenuobj [i].labelstr[17] = string.Empty;
								allcompnydacarpoint[gpsareaframepos].wifi = string.Empty ;
							}
							// Confirm parses label 16 only when it splits into exactly two comma
							// parts. float.TryParse writes 0 for a part that fails, so "25.0,abc"
							// stores latitude 25 and longitude 0. WiFi is copied only when label
							// 17's labelmode is positive.
							if (gamemenuobj [i].pushbtnid == 10) {
								//確認
								string[] opstr = gamemenuobj[i].labelstr[16].Split(","[0]);
								Debug.Log("opstr:" + opstr + "," + opstr.Length + "," + gamemenuobj[i].labelstr[16]) ;
								if (opstr != null && opstr.Length == 2) {
									float.TryParse (opstr [0], out allcompnydacarpoint [gpsareaframepos].gpslat);
									float.TryParse (opstr [1], out allcompnydacarpoint [gpsareaframepos].gpslon);
									Debug.Log("allcompnydacarpoint[gpsareaframepos].gpslat:" + allcompnydacarpoint[gpsareaframepos].gpslat
										+ ",allcompnydacarpoint[gpsareaframepos].gpslon:" + allcompnydacarpoint[gpsareaframepos].gpslon) ;
								}
								if( gamemenuobj [i].labelmode [17] > 0 ){
									allcompnydacarpoint[gpsareaframepos].wifi = gamemenuobj [i].labelstr[17];
								}
								allcompnydacarpoint[gpsareaframepos].storename = gamemenuobj [27].labelstr[18] ;
								gamemenuobj [i].closetype = 2;
								rootmenupos = 10;
								gamemenuobj [rootmenupos].closetype = 1;
								gamemenuobj [i].pushbtnid = 0 ;
								// Setting slot 1's pushbtnid to 121 queues a press for slot 1.
								// Index 1 was already handled in this loop, and slot 1 is never
								// cleared by the reset at the end, so the press is acted on in a
								// later call.
								gamemenuobj[1].pushbtnid = 121 ;
							}
							// Previous and next store the text as confirm does, but an empty label
							// 16 zeroes the coordinates and any other malformed text leaves them
							// as they were. The index is then clamped to 0 … gpsareaframes − 1 and
							// the caption shows it 1-based.
							if (gamemenuobj [i].pushbtnid == 8) {
								//前一個
								string[] opstr = gamemenuobj[i].labelstr[16].Split(","[0]);
								Debug.Log("opstr:" + opstr + "," + opstr.Length + "," + gamemenuobj[i].labelstr[16]) ;
								if (opstr != null && opstr.Length == 2) {
									float.TryParse (opstr [0], out allcompnydacarpoint [gpsareaframepos].gpslat);
									float.TryParse (opstr [1], out allcompnydacarpoint [gpsareaframepos].gpslon);
									Debug.Log("allcompnydacarpoint[gpsareaframepos].gpslat:" + allcompnydacarpoint[gpsareaframepos].gpslat
										+ ",allcompnydacarpoint[gpsareaframepos].gpslon:" + allcompnydacarpoint[gpsareaframepos].gpslon) ;
								} else if (gamemenuobj [i].labelstr[16].Length == 0) {
									allcompnydacarpoint[gpsareaframepos].gpslat = 0 ;
									allcompnydacarpoint[gpsareaframepos].gpslon = 0 ;
								}
								allcompnydacarpoint[gpsareaframepos].storename = gamemenuobj [27].labelstr[18] ;
								gpsareaframepos--;
								if (gpsareaframepos < 0) {
									gpsareaframepos = 0;
								}
								gamemenuobj [i].labelstr[8] = string.Empty + (gpsareaframepos + 1);
								setgpspointinfo();
							}
							if (gamemenuobj [i].pushbtnid == 9) {
								//後一個
								string[] opstr = gamemenuobj[i].labelstr[16].Split(","[0]);
								Debug.Log("opstr:" + opstr + "," + opstr.Length + "," + gamemenuobj[i].labelstr[16]) ;
								if (opstr != null && opstr.Length == 2) {
									float.TryParse (opstr [0], out allcompnydacarpoint [gpsareaframepos].gpslat);
									float.TryParse (opstr [1], out allcompnydacarpoint [gpsareaframepos].gpslon);
									Debug.Log("allcompnydacarpoint[gpsareaframepos].gpslat:" + allcompnydacarpoint[gpsareaframepos].gpslat
										+ ",allcompnydacarpoint[gpsareaframepos].gpslon:" + allcompnydacarpoint[gpsareaframepos].gpslon) ;
								} else if (gamemenuobj [i].labelstr[16].Length == 0) {
									allcompnydacarpoint[gpsareaframepos].gpslon = 0 ;
									allcompnydacarpoint[gpsareaframepos].gpslat = 0 ;
								}
								allcompnydacarpoint[gpsareaframepos].storename = gamemenuobj [27].labelstr[18] ;
								gpsareaframepos++;
								if (gpsareaframepos >= gpsareaframes) {
									gpsareaframepos = gpsareaframes - 1 ;
								}
								gamemenuobj [i].labelstr[8] = string.Empty + (gpsareaframepos + 1);
								setgpspointinfo();
							}
							int chpos = gpsareaframepos ;
							// Button 3 opens a maps query at the stored latitude and longitude and
							// sets openurl to 2.
							if (gamemenuobj [i].pushbtnid == 3 && allcompnydacarpoint[chpos] != null ) {
								//檢視地圖
								string URL = "http://maps.googleapis.com/maps/api/staticmap" ;
								URL = URL + "?center=" + allcompnydacarpoint[chpos].gpslat + "," + allcompnydacarpoint[chpos].gpslon;
								URL = URL + "&markers=" + allcompnydacarpoint[chpos].gpslat + "," + allcompnydacarpoint[chpos].gpslon;
								URL = URL + "&zoom=15&size=640x370&maptype=roadmap&sensor=false";

								URL = "http://maps.google.com/maps?q=location@" + allcompnydacarpoint[chpos].gpslat+ "," + allcompnydacarpoint[chpos].gpslon;
								Application.OpenURL (URL);
								openurl = 2 ;
							}
							// Button 4 copies the device location only when the last longitude is
							// above 0. Otherwise message 174 with the location service status is
							// shown and the no-GPS help page opens.
							if (gamemenuobj [i].pushbtnid == 4 && allcompnydacarpoint[chpos] != null) {
								//gps
								if (Input.location.lastData.longitude > 0) {
									allcompnydacarpoint[chpos].gpslon = Input.location.lastData.longitude;
									allcompnydacarpoint[chpos].gpslat = Input.location.lastData.latitude;
									setgpspointinfo();
								} else {
									MapScreen.systeminfostr = getlanguagestr(174) + ",GPS:" + Input.location.status ;
									MapScreen.systeminfomode = 1000 ;
									Application.OpenURL(gamedata.workurl + "/workdacar/nogps/");
									openurl = 2 ;
								}
							}
							// Button 5 reads the WiFi address. A non-empty fixwifistr result
							// replaces both NetWorkInfo.wifiinfo[0] and physicalAddress. An empty
							// address clears the point's WiFi and shows message 177.
							if (gamemenuobj [i].pushbtnid == 5 && allcompnydacarpoint[chpos] != null) {
								//WiFi
								string address1 = fixwifistr(NetWorkInfo.wifiinfo[0]);
								if (address1.Length > 0) {
									NetWorkInfo.wifiinfo [0] = address1;
									NetWorkInfo.physicalAddress = address1;
								}
								if (NetWorkInfo.wifiinfo [0].Length > 0) {
									allcompnydacarpoint[chpos].wifi = NetWorkInfo.wifiinfo[0];
									setgpspointinfo();
								} else {
									allcompnydacarpoint[chpos].wifi = string.Empty ;
									MapScreen.systeminfoclosetime = gametime.nowgametime + 3 ;
									MapScreen.systeminfostr = getlanguagestr(177);
									MapScreen.systeminfomode = 1000 ;
								}
							}
							// Button 6 toggles gpslock. Switching it on is refused when the stored
							// WiFi contains "0:0:0:0", or when there is no WiFi and the last
							// longitude is 0. A refusal shows message 174 and opens the no-GPS
							// page.
							if (gamemenuobj [i].pushbtnid == 6 && allcompnydacarpoint[chpos] != null) {
								//gps lock
								int change = 1 ;
								if( allcompnydacarpoint[chpos].gpslock == 0 ){
									if( allcompnydacarpoint[chpos].wifi.Length > 0 && allcompnydacarpoint[chpos].wifi.IndexOf("0:0:0:0") >= 0 ){
										change = 0 ;
									}
									if( allcompnydacarpoint[chpos].wifi.Length == 0 ){
										if( Input.location.lastData.longitude == 0 ){
											change = 0 ;
										}
									}
								}
								if( change > 0 ){
									// A successful toggle also clears wifilock, so this button
									// never leaves both locks on.
									allcompnydacarpoint[chpos].gpslock = 1 - allcompnydacarpoint[chpos].gpslock;
									allcompnydacarpoint[chpos].wifilock = 0;
									Debug.Log ("pointpos:" + chpos + ",gpslock:" + allcompnydacarpoint[chpos].gpslock) ;
									setgpspointinfo();
									Debug.Log ("pointpos:" + chpos + ",gpslock:" + allcompnydacarpoint[chpos].gpslock) ;
								} else {
									if (allcompnydacarpoint [chpos].gpslock > 0) {
										allcompnydacarpoint [chpos].gpslock = 0;
										setgpspointinfo();
									}
									MapScreen.systeminfostr = getlanguagestr(174) + ",GPS:" + Input.location.status ;
									MapScreen.systeminfomode = 1000 ;
									Application.OpenURL(gamedata.workurl + "/workdacar/nogps/");
									openurl = 2 ;
								}
							}
							// Button 7 toggles wifilock. It may switch on only with a WiFi address
							// free of "0:0:0:0", and it can always switch off when already 1.
							if (gamemenuobj [i].pushbtnid == 7 && allcompnydacarpoint[chpos] != null) {
								//wifi lock
								int change = 0 ;
								if( allcompnydacarpoint[chpos].wifi.Length > 0 && allcompnydacarpoint[chpos].wifi.IndexOf("0:0:0:0") < 0 ){
									change = 1 ;
								}
								if( change == 0 && allcompnydacarpoint[chpos].wifilock == 1 ){
									change = 1 ;
								}

								if (change > 0) {
									allcompnydacarpoint[chpos].wifilock = 1 - allcompnydacarpoint[chpos].wifilock;
									setgpspointinfo();
								}
							}
						}

						// Slot 26 is the time-zone list. Buttons 1 and 2 return to slot 1 and
						// close other menus.
						if (i == 26) {
							if (gamemenuobj [i].pushbtnid == 1 || gamemenuobj [i].pushbtnid == 2) {
								gamemenuobj[i].closetype = 2 ;
								gamemenuobj [1].closetype = 1 ;
								gamemenuobj [i].pushbtnid = 0 ;
								closeallmenu();
							}

							// Button 3 applies getnowtimezonstr to slot 1's label 76 and mirrors
							// it into slot 46's label 13. It returns to slot 46 when that is the
							// root, otherwise to slot 1.
							if (gamemenuobj [i].pushbtnid == 3) {
								gamemenuobj [1].labelstr [76] = getnowtimezonstr();
								if (gamemenuobj [46] != null) {
									gamemenuobj [46].labelstr [13] = gamemenuobj [1].labelstr [76];
								}
								gamemenuobj [i].closetype = 2;
								if( rootmenupos == 46 ){
									gamemenuobj [rootmenupos].closetype = 1 ;
								} else {
									gamemenuobj [1].closetype = 1 ;
								}
								gamemenuobj [i].pushbtnid = 0 ;
							}
							if (gamemenuobj [i].pushbtnid == 4) {
								gamemenuobj [i].pushbtnid = 0 ;
								searchtimezonestr();
							}
							// Rows start at button 22, with selpos = pushbtnid − 21, and a row
							// counts only if label pushbtnid − 1 has text. The previous choice at
							// label labarbegindatapos + timezonepos + 1 turns white and the new
							// one yellow. Example: pushbtnid 24 gives selpos 3 and timezonepos 2,
							// recolouring label labarbegindatapos + 3.
							if (gamemenuobj [i].pushbtnid > 21) {
								int selpos = gamemenuobj [i].pushbtnid - 21;

								if( gamemenuobj [i].labelstr[gamemenuobj [i].pushbtnid-1].Length > 0 ){
									gamemenuobj [i].labelcolor[gamemenuobj [i].labarbegindatapos + timezonepos + 1] =  Color.white ;
									timezonepos = selpos - 1 ;
									gamemenuobj [i].labelcolor[gamemenuobj [i].labarbegindatapos + timezonepos + 1] =  Color.yellow ;
								} 
								Debug.Log("gamemenuobj [i].scrollPosition.y:" + gamemenuobj [i].scrollPosition.y 
									+ ",labelstr:" + gamemenuobj [i].labelstr [selpos]) ;
								gamemenuobj [i].pushbtnid = 0 ;
							}
						}

						// Slots 46 to 50 are handled only in boss mode. They form a chain 46 → 47
						// → 48 → 49 → 50: each step's button 10 or 11 closes it, opens the next
						// and sets the next background from gamedatapic 401 to 404.
						if (bossmode == 1) {
							if (i == 50) {
								// On slot 50, button 10 requests record type 104 through
								// needrecordtypedata, and button 11 opens the app's store listing.
								if (gamemenuobj [i].pushbtnid == 10) {
									needrecordtypedata = 104 ;
								}
								if (gamemenuobj [i].pushbtnid == 11) {
									Application.OpenURL ("https://play.google.com/store/apps/details?id=APP_PACKAGE_ID");
									gamemenuobj [i].pushbtnid = 0;
								}
							}
							if (i == 49) {
								// Slot 49's buttons 10 and 11 advance to slot 50, and 11 clears
								// label 11 first.
								if (gamemenuobj [i].pushbtnid == 10) {
									rootmenupos = 50;
									gamemenuobj [i].closetype = 2;
									gamemenuobj [rootmenupos].closetype = 1;
									gamemenuobj [50].basepic [0] = gamedata.gamedatapic [404];
								}
								if (gamemenuobj [i].pushbtnid == 11) {
									//取得
									gamemenuobj [i].labelstr [11] = string.Empty;
									rootmenupos = 50;
									gamemenuobj [i].closetype = 2;
									gamemenuobj [rootmenupos].closetype = 1;
									gamemenuobj [50].basepic [0] = gamedata.gamedatapic [404];
								}

								// While rootmenupos is 50, any press on slot 49 copies the values
								// gathered by slots 46 to 49 into slot 1 and into the first
								// company point. This includes the advance just done in the same
								// call.
								if (rootmenupos == 50) {
									gamemenuobj [1].labelstr [33] = string.Empty + MapScreen.phoneid;
									gamemenuobj [1].labelstr [32] = gamemenuobj [46].labelstr [11];
									gamemenuobj [1].labelstr [44] = gamemenuobj [46].labelstr [12];
									gamemenuobj [1].labelstr [76] = gamemenuobj [46].labelstr [13];

									gamemenuobj [1].labelstr [43] = string.Empty + 100 ;
									gamemenuobj [1].labelstr [40] = gamemenuobj [47].labelstr [17];
									// Slot 48's label 17 holds "lat,lon". Part 1 goes to slot 1's
									// label 38 and part 0 to label 39, and below 38 is parsed as
									// longitude and 39 as latitude. Example: "25.03,121.56" stores
									// gpslon 121.56 and gpslat 25.03.
									if (gamemenuobj [48].labelstr [17].Length > 0) {
										string[] mapstr = gamemenuobj [48].labelstr [17].Split (","[0]);
										if (mapstr != null && mapstr.Length >= 2) {
											gamemenuobj [1].labelstr [38] = mapstr [1] ;
											gamemenuobj [1].labelstr [39] = mapstr [0] ;
										}
									}
									
									gamemenuobj [27].labelstr [18] = gamemenuobj [49].labelstr [11];

									// Creates the first company point when the list is empty, so
									// index 0 can be written below.
									if (allcompnydacarpoint.Count == 0) {
										compnydacarpoint currcompnydacarpoint0 = new compnydacarpoint ();
										allcompnydacarpoint.Add (currcompnydacarpoint0);
									}
									
									if( allcompnydacarpoint[0] != null ){
										allcompnydacarpoint[0].wifi = gamemenuobj[1].labelstr[40] ;
										float.TryParse(gamemenuobj [1].labelstr [38], out allcompnydacarpoint[0].gpslon) ;
										float.TryParse(gamemenuobj [1].labelstr [39], out allcompnydacarpoint[0].gpslat) ;
										allcompnydacarpoint[0].storename = gamemenuobj [27].labelstr [18] ;
									}
									// When CheckCanSaveCompany returns 1, slot 1 gets pushbtnid
									// 121, which runs on a later call because slot 1 precedes 49
									// in the loop.
									int canadd = CheckCanSaveCompany();
									if (canadd == 1 ) {
										gamemenuobj [1].pushbtnid = 121;
									}

									string cid = PlayerPrefs.GetString ("bosslogincompanyid");
									string pid = PlayerPrefs.GetString ("phoneid");
									gamemenuobj [rootmenupos].labelstr [4] = string.Empty + pid ;
									Debug.Log("gamemenuobj [25].labelstr[9]:" + gamemenuobj [25].labelstr[9]
										+ "," + selfcreatecompanyconfirmemail + "," + selfcreatecompanyid
										+ ",bosslogincompanyidstr:" + cid + ",phoneid:" + pid) ;
								}

							}
							// Slot 48 collects a location. Button 3 opens a maps query from a
							// valid "lat,lon" label, 4 fills the label from the last device fix,
							// 22 clears it, and 10 or 11 advance to slot 49.
							if (i == 48) {
								if (gamemenuobj [i].pushbtnid == 3 && gamemenuobj [i].labelstr [17].Length != 0) {
									//檢視地圖
									string[] opstr = gamemenuobj[i].labelstr[17].Split(","[0]);
									Debug.Log("opstr:" + opstr + "," + opstr.Length + "," + gamemenuobj[i].labelstr[17]) ;
									if (opstr != null && opstr.Length == 2) {
										float lat = 0 ;
										float lon = 0 ;
										float.TryParse (opstr [0], out lat);
										float.TryParse (opstr [1], out lon);
										string URL = "http://maps.googleapis.com/maps/api/staticmap" ;
										URL = URL + "?center=" + lat + "," + lon;
										URL = URL + "&markers=" + lat + "," + lon;
										URL = URL + "&zoom=15&size=640x370&maptype=roadmap&sensor=false";

										URL = "http://maps.google.com/maps?q=location@" + lat + "," + lon;
										Application.OpenURL (URL);
										openurl = 2 ;
									}
								}

								if (gamemenuobj [i].pushbtnid == 4) {
									gamemenuobj [i].labelstr [17] = string.Empty + Input.location.lastData.latitude + "," + Input.location.lastData.longitude;
								}

								if (gamemenuobj [i].pushbtnid == 22) {
									//清除
									gamemenuobj [i].labelstr [17] = string.Empty;
								}

								if (gamemenuobj [i].pushbtnid == 10) {
									rootmenupos = 49;
									gamemenuobj [i].closetype = 2;
									gamemenuobj [rootmenupos].closetype = 1;
									gamemenuobj [49].basepic [0] = gamedata.gamedatapic [403];
								}
								if (gamemenuobj [i].pushbtnid == 11) {
									//取得
									gamemenuobj [i].labelstr [17] = string.Empty;
									rootmenupos = 49;
									gamemenuobj [i].closetype = 2;
									gamemenuobj [rootmenupos].closetype = 1;
									gamemenuobj [49].basepic [0] = gamedata.gamedatapic [403];
								}


							}
							if (i == 47) {
								// Slot 47 collects a WiFi address. Button 4 stores the fixwifistr
								// result, writing it into NetWorkInfo too when non-empty. 22
								// clears it, and 10 or 11 advance to slot 48.
								if (gamemenuobj [i].pushbtnid == 4) {
									string address1 = fixwifistr(NetWorkInfo.wifiinfo[0]);
									if (address1.Length > 0) {
										NetWorkInfo.wifiinfo [0] = address1;
										NetWorkInfo.physicalAddress = address1;
									}
									gamemenuobj [i].labelstr [17] = address1;
								}
								if (gamemenuobj [i].pushbtnid == 22) {
									//清除
									gamemenuobj [i].labelstr [17] = string.Empty;
								}

								if (gamemenuobj [i].pushbtnid == 10) {
									rootmenupos = 48;
									gamemenuobj [i].closetype = 2;
									gamemenuobj [rootmenupos].closetype = 1;
									gamemenuobj [48].basepic [0] = gamedata.gamedatapic [402];
								}
								if (gamemenuobj [i].pushbtnid == 11) {
									//取得
									gamemenuobj [i].labelstr [17] = string.Empty;
									rootmenupos = 48;
									gamemenuobj [i].closetype = 2;
									gamemenuobj [rootmenupos].closetype = 1;
									gamemenuobj [48].basepic [0] = gamedata.gamedatapic [402];
								}


							}
							// Slot 46 holds the company name (label 11), password (12) and email
							// (13). Button 14 opens the time-zone list with rootmenupos 46, so its
							// apply button returns here.
							if (i == 46) {
								Debug.Log("46:" + gamemenuobj [i].pushbtnid + "," + rootmenupos);
								if (gamemenuobj [i].pushbtnid == 14) {
									gamemenuobj [i].closetype = 2;
									settimezonemenu();
									gamemenuobj [26].closetype = 1 ;
									gamemenuobj [i].pushbtnid = 0 ;
									rootmenupos = 46 ;
								}
								// Button 15 checks in order. A password containing "386" is
								// rejected first. Then an empty name, password or email each shows
								// its own message for 5 seconds. Only when all checks pass does
								// titlename take the name and slot 47 open.
								if (gamemenuobj [i].pushbtnid == 15) {
									if (gamemenuobj [i].labelstr [12].IndexOf ("386")>=0) {
										MapScreen.systeminfoclosetime = gametime.nowgametime + 5;
										MapScreen.systeminfostr = "登入密碼不可為386,請更換其他密碼";
										MapScreen.systeminfomode = 1000;
										Debug.Log (MapScreen.systeminfostr);
									} else if (gamemenuobj [i].labelstr [11].Length == 0) {
										MapScreen.systeminfostr = getlanguagestr(209);//"公司名稱不可為空白";
										MapScreen.systeminfomode = 1000;
										MapScreen.systeminfoclosetime = gametime.nowgametime + 5 ;
									} else if (gamemenuobj [i].labelstr [12].Length == 0) {
										MapScreen.systeminfostr = getlanguagestr(210);//"登入密碼不可為空白";
										MapScreen.systeminfomode = 1000;
										MapScreen.systeminfoclosetime = gametime.nowgametime + 5 ;
									} else if (gamemenuobj [i].labelstr [13].Length == 0) {
										MapScreen.systeminfostr = getlanguagestr(211);//"email不可為空白";
										MapScreen.systeminfomode = 1000;
										MapScreen.systeminfoclosetime = gametime.nowgametime + 5 ;
									} else {
										titlename = gamemenuobj [i].labelstr [11];
										setmenutitlename();
										rootmenupos = 47;
										gamemenuobj [i].closetype = 2;
										gamemenuobj [rootmenupos].closetype = 1;
										gamemenuobj [47].basepic [0] = gamedata.gamedatapic [401];
										Debug.Log (string.Empty + gamemenuobj [46].labelstr [11] + "," + gamemenuobj [46].labelstr [12] + "," + gamemenuobj [46].labelstr [13]);
									}
									gamemenuobj [i].pushbtnid = 0;
								}
							}
						}
						if (i == 1 ) {
							// Slot 1's language buttons 83 to 85 work like slot 7's above.
							if (gamemenuobj [i].pushbtnid >= 83 && gamemenuobj [i].pushbtnid <= 85) {
								languagepos = (gamemenuobj [i].pushbtnid - 83);
								PlayerPrefs.SetString ("languagepos", string.Empty + languagepos);
								PlayerPrefs.Save ();
								Debug.Log ("save languagepos:" + languagepos);

								gamemenuobj [i].btnrect [85] = gamemenuobj [i].btnrect [82 + languagepos];
								gamemenuobj [i].btnpic [255] = gamedata.gamedatapic [171 + languagepos];

								Debug.Log ("語系位置languagepos:" + languagepos);

								for (j = 0; j < gamemenuobj.Length; j++) {
									SetmenuLanguage (j);
								}
								gamemenuobj [i].pushbtnid = 0;
							}
							// Button 77 opens the time-zone list without setting rootmenupos, so
							// applying returns to slot 1 unless slot 46 was left as root.
							if (gamemenuobj [i].pushbtnid == 77) {
								gamemenuobj [i].closetype = 2;
								settimezonemenu();
								gamemenuobj [26].closetype = 1 ;
								gamemenuobj [i].pushbtnid = 0 ;
							}
						}

						if (i == 24) {
							// Slot 24, button 1: opening company login slot 12 needs a stored
							// phoneid that looks like an email (length 5 or more, with '@' and
							// '.'), a non-zero account ID and a positive account type. Otherwise
							// slot 25 opens for account setup. Slot 24 closes either way.
							if (gamemenuobj [i].pushbtnid == 1) {
								Debug.Log ("登入公司 gamedata.LogInAccountID:" + gamedata.LogInAccountID + ",gamedata.LogInAccountType:" + gamedata.LogInAccountType);
								if (MapScreen.phoneid.Length < 5 || MapScreen.phoneid.IndexOf ("@") < 0 || MapScreen.phoneid.IndexOf (".") < 0 || 
								    gamedata.LogInAccountID == 0 || gamedata.LogInAccountType <= 0) {
									gamemenuobj [25].labelmode [9] = 40 ;
									gamemenuobj [25].closetype = 1;
									// An account that exists but has type 0 and an id with '@'
									// prefills slot 25's label 9 with that id. It also sets that
									// label's mode to 0 and button index 9's first picture (27 =
									// 9·3).
									if (gamedata.LogInAccountID != 0 && gamedata.LogInAccountType == 0 && MapScreen.phoneid.IndexOf("@") >= 0 ) {
										gamemenuobj [25].labelstr [9] = string.Empty + MapScreen.phoneid ;
										gamemenuobj [25].labelmode [9] = 0 ;
										gamemenuobj [25].btnpic [27] = gamedata.gamedatapic[0] ;
									}
									Debug.Log ("2gamemenuobj [25].closetype=1 gamemenuobj [25].labelstr[9]:" + gamemenuobj [25].labelstr[9]);
									Debug.Log ("map0.phoneid:" + MapScreen.phoneid
										+ ",gamedata.LogInAccountID:" + gamedata.LogInAccountID + ",gamedata.LogInAccountType:" + gamedata.LogInAccountType);
								} else {
									gamemenuobj [12].closetype = 1 ;
									loadpasswordsave(1);
									Debug.Log("開啟公司登入2");
								}
								gamemenuobj [i].closetype = 2;
							}
							// Button 2 creates a company only when there is no email conflict
							// (emailexist), isspecver is not 1 and no confirmed own company
							// exists. Each refusal shows a message instead.
							if (gamemenuobj [i].pushbtnid == 2) {
								if (MapScreen.emailexist > 0) {
									MapScreen.systeminfostr = "您註冊的email已創立過公司,請使用原公司登入!";
									MapScreen.systeminfostr = getlanguagestr(231);
									MapScreen.systeminfomode = 1000;
								} else if (MapScreen.isspecver == 1) {
									MapScreen.systeminfostr = "公司已創立(CA1089),請直接登入";
									MapScreen.systeminfomode = 1000;
								} else {
									Debug.Log ("創立公司gamedata.LogInAccountID:" + gamedata.LogInAccountID + ",selfcreatecompanyid:" + selfcreatecompanyid
										+ ",companyname:" + companyname + ",selfcreatecompanyconfirmemail:" + selfcreatecompanyconfirmemail + ",bossaccountid:" + bossaccountid);
									if (selfcreatecompanyid.Length > 0 && selfcreatecompanyconfirmemail.Length > 0 
										&& gamedata.LogInAccountType > 0 ) {
										MapScreen.systeminfostr = getlanguagestr (29);
										MapScreen.systeminfomode = 1000;
									} else {
										Debug.Log ("pushcreatecompany:" + pushcreatecompany);

										// pushmenu24_2_time records only the first such press,
										// because pushcreatecompany becomes 1 right after.
										if (pushcreatecompany == 0) {
											pushmenu24_2_time = gametime.nowgametime ;
										}
									
										oldmenupos = 24;
										pushcreatecompany = 1;
										gamemenuobj [i].closetype = 2;

										// Without a stored phoneid the flow goes to account setup
										// in slot 25 first, with oldmenupos 25. With one it goes
										// straight to slot 46 and passes the id to slot 50's label
										// 4.
										string pid = PlayerPrefs.GetString ("phoneid") ;
										if (pid == null || pid.Length == 0) {
											oldmenupos = 25;
											gamemenuobj [25].closetype = 1;
										} else {
											gamemenuobj [50].labelstr[4] = string.Empty + pid ;

											gamemenuobj [46].closetype = 1 ;
											gamemenuobj [46].basepic [0] = gamedata.gamedatapic [400];
											if ( gamemenuobj [46].closetype !=1 ) {
												gamemenuobj [1].closetype = 1 ;
											}
										}

										// Slot 1's label 44 gets labelmode −12 and the font size
										// of label 33; slot 12's button 9 does the same.
										gamemenuobj [1].labelmode [44] = -12;
										gamemenuobj [1].labelfontsize [44] = gamemenuobj[1].labelfontsize[33];

									}
								}
							}
							// Buttons 3 to 5 map to languagepos 0 to 2. The marker here is button
							// index 5, with its first picture at 5·3 = 15, and it takes the
							// rectangle of button 2 + languagepos, the pressed one. pushbtnid is
							// not cleared here; the reset at the end of the iteration does it.
							if (gamemenuobj [i].pushbtnid >= 3 && gamemenuobj [i].pushbtnid <= 5) {
								languagepos = (gamemenuobj [i].pushbtnid - 3);
								PlayerPrefs.SetString ("languagepos", string.Empty + languagepos);
								PlayerPrefs.Save ();
								Debug.Log ("save languagepos:" + languagepos);

								gamemenuobj [i].btnrect [5] = gamemenuobj [i].btnrect [2 + languagepos];
								gamemenuobj [i].btnpic [15] = gamedata.gamedatapic [171 + languagepos];

								Debug.Log ("語系位置languagepos:" + languagepos);

								for (j = 0; j < gamemenuobj.Length; j++) {
									SetmenuLanguage (j);
								}
							}
						}
						// Slot 43 is a per-user sales report. Buttons 12 and 2 return to slot 42
						// and close other menus.
						if (i == 43) {
							if (gamemenuobj [i].pushbtnid == 12 || gamemenuobj [i].pushbtnid == 2 ) {
								gamemenuobj [42].closetype = 1;
								gamemenuobj [i].closetype = 2;
								closeallmenu();
							}

							int adddays = 0 ;
							// Button 18 steps the report day back by one.
							if (gamemenuobj [i].pushbtnid == 18) {
								adddays = -1;
							}
							if (gamemenuobj [i].pushbtnid == 19) {
								// The date comparison always sets adddays to 1, so "next day" is
								// allowed even into the future here. The daily report at line 1357
								// limits it.
								int SalesUserReportDay = SalesTodayReportDateTime.Day + 1 ;
								int nowday = System.DateTime.Now.Day ;
								if ( SalesTodayReportDateTime.Day < System.DateTime.Now.Day ||
								    SalesTodayReportDateTime.Month < System.DateTime.Now.Month ||
								    SalesTodayReportDateTime.Year < System.DateTime.Now.Year) {
									adddays = 1;
								} else {
									adddays = 1;
								}
								Debug.Log("SalesUserReportDateTime.Day:" + SalesUserReportDay + ",nowday:" + nowday + ",adddays:" + adddays + "," + (SalesUserReportDay < nowday));
								adddays = 1;
							}
							// The new value keeps the shifted date but takes the current hour,
							// minute, second, millisecond and Kind, so only the date part follows
							// the report day. AddDays carries across months, for example from the
							// 1st back to the last day of the month before.
							if (adddays != 0) {
								SalesUserReportDateTime = new System.DateTime(
									SalesUserReportDateTime.AddDays(adddays).Year,
									SalesUserReportDateTime.AddDays(adddays).Month,
									SalesUserReportDateTime.AddDays(adddays).Day,
									System.DateTime.Now.Hour,
									System.DateTime.Now.Minute,
									System.DateTime.Now.Second,
									System.DateTime.Now.Millisecond,
									System.DateTime.Now.Kind);
								if (adddays != 0) {
									gamemenuobj [i].labelstr [18] = string.Empty + SalesUserReportDateTime.Year + "-" + SalesUserReportDateTime.Month + "-" + SalesUserReportDateTime.Day;
									Debug.Log("SalesUserReportDateTime.Day:" + SalesUserReportDateTime.Day) ;
									setusersalesreport ();
								}
							}
							// Paging wraps here: previous from page 0 goes to the last page and
							// next from the last page goes to 0. Slots 5, 13 and 28 clamp instead.
							if (gamemenuobj [i].pushbtnid == 13) {
								salesuserreportframepos--;
								if (salesuserreportframepos < 0) {
									salesuserreportframepos = salesuserreportframes - 1;
								}
								setusersalesreport ();
								gamemenuobj [i].labelstr [16] = string.Empty + (salesuserreportframepos + 1);
							}
							if (gamemenuobj [i].pushbtnid == 14) {
								Debug.Log("salesuserreportframepos:" + salesuserreportframepos + ",salesuserreportframes:" + salesuserreportframes);
								salesuserreportframepos++;
								if (salesuserreportframepos >= salesuserreportframes) {
									salesuserreportframepos = 0;
								}
								setusersalesreport ();
								gamemenuobj [i].labelstr [16] = string.Empty + (salesuserreportframepos + 1);
							}
							// Buttons above 30 encode row and column: (pushbtnid − 30)/10 is the
							// row on the page and (pushbtnid − 30)%10 the column. Column 3 picks
							// coordinate entry 0 and any other picks entry 1. Example: pushbtnid
							// 53 on page 1 gives row 2, datapos 12 and entry 0.
							if (gamemenuobj [i].pushbtnid > 30) {
								int datapos = (gamemenuobj [i].pushbtnid - 30)/10;
								datapos = salesuserreportframepos * 10 + datapos ;
								int datapos2 = (gamemenuobj [i].pushbtnid - 30)%10;
								if (datapos2 == 3) {
									datapos2 = 0;
								} else {
									datapos2 = 1 ;
								}
								Debug.Log("datapos:" + datapos + ",datapos2:" + datapos2) ;
								//檢視地圖
								string URL = "http://maps.googleapis.com/maps/api/staticmap" ;
								URL = URL + "?center=" + allsalesdacardata [datapos].datalat [datapos2] + "," + allsalesdacardata [datapos].datalon [datapos2];
								URL = URL + "&markers=" + allsalesdacardata [datapos].datalat [datapos2] + "," + allsalesdacardata [datapos].datalon [datapos2];
								URL = URL + "&zoom=15&size=640x370&maptype=roadmap&sensor=false";

								URL = "http://maps.google.com/maps?q=location@" + allsalesdacardata [datapos].datalat [datapos2] + "," + allsalesdacardata [datapos].datalon [datapos2];
								Application.OpenURL (URL);
								openurl = 2 ;
								Debug.Log("mapUrl:" + URL + ",datatime:" + allsalesdacardata [datapos].datatime [datapos2]);
							}
						}
						if (i == 42) {
							// Slot 42: button 12 returns to the main slot 3, and button 9 opens
							// the sales report slot 43.
							if (gamemenuobj [i].pushbtnid == 12 ) {
								//回主畫面
								gamemenuobj [3].closetype = 1 ;
								gamemenuobj [i].closetype = 2;
							}
							// Buttons 7 and 8 are accepted only with a device longitude above 0.
							// They store the button id in absdacar42btnid and set need109data.
							// Without a fix, message 230 followed by "3" is shown unless
							// userallgpsoff is set.
							if (gamemenuobj [i].pushbtnid == 7) {
								//到達
								if (Input.location.lastData.longitude > 0) {
									Debug.Log ("業務打卡 到達");
									absdacar42btnid = gamemenuobj [i].pushbtnid ;
									need109data = 1 ;
									Debug.Log ("業務打卡 absdacar42btnid:" + absdacar42btnid);
								} else {
									if (userallgpsoff == 0) {
										MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
										MapScreen.systeminfostr = getlanguagestr(175);
										MapScreen.systeminfostr = string.Empty + getlanguagestr(230) + "3" ;
										MapScreen.systeminfomode = 1000;
									}
								}
							}
							if (gamemenuobj [i].pushbtnid == 8) {
								//離開
								if (Input.location.lastData.longitude > 0) {
									Debug.Log ("業務打卡 離開");
									absdacar42btnid = gamemenuobj [i].pushbtnid ;
									need109data = 1 ;
								} else {
									if (userallgpsoff == 0) {
										MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
										MapScreen.systeminfostr = getlanguagestr(175);
										MapScreen.systeminfostr = string.Empty + getlanguagestr(230) + "3" ;
										MapScreen.systeminfomode = 1000;
									}
								}
							}
							if (gamemenuobj [i].pushbtnid == 9) {
								//業務統計
								Debug.Log ("業務打卡 業務報表");
								gamemenuobj [43].closetype = 1 ;
								gamemenuobj [i].closetype = 2;
							}
						}
						if (i == 41) {
							// Slot 41: button 7 returns to slot 25 and queues its button 1. Index
							// 25 precedes 41, so that press runs on a later call. Button 12 only
							// returns to slot 25.
							if (gamemenuobj [i].pushbtnid == 7) {
								//認證 新增使用者
								gamemenuobj [25].closetype = 1;
								Debug.Log("3gamemenuobj [25].closetype=1") ;
								gamemenuobj [i].closetype = 2;
								gamemenuobj [25].pushbtnid = 1 ;
							}
							if (gamemenuobj [i].pushbtnid == 12) {
								//返回
								gamemenuobj [25].closetype = 1;
								Debug.Log("3gamemenuobj [25].closetype=1") ;
								gamemenuobj [i].closetype = 2;
							}
							if (gamemenuobj [i].pushbtnid == 1) {
								//新增給系統幫忙設定密碼
								if (bossmode == 0) {
									MapScreen.createnewuser = 2 ;
								}
								Debug.Log ("map0.createnewuser:" + MapScreen.createnewuser);
								if (MapScreen.createnewuser > 0) {
									if (gamemenuobj [i].labelstr [9].Length == 0) {
										MapScreen.systeminfostr = string.Empty + getlanguagestr(188);
										MapScreen.systeminfomode = 1000;
										MapScreen.systeminfoclosetime = gametime.nowgametime + 3 ;
									} else {
										//寄送認證信 email不為空
										MapScreen.systeminfoinputstr = string.Empty + gamemenuobj [i].labelstr[9] + "@vendor.example";
										gamemenuobj[25].labelstr[9] = MapScreen.systeminfoinputstr;
										CreateMember(MapScreen.systeminfoinputstr);

										Debug.Log ("41認證 gamemenuobj [25].labelstr[9]:" + gamemenuobj [25].labelstr[9]);
										gamemenuobj [25].labelmode [9] = 0 ;
										gamemenuobj [25].closetype = 1;
										gamemenuobj [i].closetype = 2;
										olduserchange = 1 ;
									}
								} else {
									// In boss mode with createnewuser 0, the code in label 9
									// becomes the input and RunWwwOpId 31 is set.
									Debug.Log("2gamemenuobj [25].closetype = " + gamemenuobj [25].closetype + "," + i);
									Debug.Log ("使用者代碼認證");
									int checkvalue = 0 ;
									MapScreen.systeminfoinputstr = gamemenuobj [i].labelstr[9];
									int.TryParse(MapScreen.systeminfoinputstr,out checkvalue);
									Debug.Log("set:" + gamemenuobj [7].labelstr[13] + ",email:" + gamemenuobj [i].labelstr[9] + ",kb:" + gamemenuobj [i].labelstr[4]);
									RunWwwOpId = 31 ;
								}
							}
							// Button 2 re-sends confirmation. A known account with type 0 is set
							// to −1, a confirmed one (type above 0) shows message 14, and no
							// account shows message 13. Slot 25 does the same and also shows
							// message 11 after setting −1.
							if (gamemenuobj [i].pushbtnid == 2) {
								Debug.Log ("補寄認證信" + gamedata.LogInAccountType);
								if (gamedata.LogInAccountID != 0) {
									if (gamedata.LogInAccountType == 0) {
										Debug.Log ("phoneid:" + MapScreen.phoneid);
										gamedata.LogInAccountType = -1;
									} else if (gamedata.LogInAccountType > 0) {
										MapScreen.systeminfostr = string.Empty + getlanguagestr(14);
										MapScreen.systeminfomode = 1000;
										MapScreen.systeminfoclosetime = gametime.nowgametime + 3 ;
									}
								} else {
									MapScreen.systeminfostr = string.Empty + getlanguagestr(13);
									MapScreen.systeminfomode = 1000;
									MapScreen.systeminfoclosetime = gametime.nowgametime + 3 ;
								}
							}
							// Language buttons 3 to 5, as on slot 24.
							if (gamemenuobj [i].pushbtnid >= 3 && gamemenuobj [i].pushbtnid <= 5) {
								languagepos = (gamemenuobj [i].pushbtnid - 3);
								PlayerPrefs.SetString ("languagepos", string.Empty + languagepos);
								PlayerPrefs.Save ();
								Debug.Log ("save languagepos:" + languagepos);

								gamemenuobj [i].btnrect [5] = gamemenuobj [i].btnrect [2 + languagepos];
								gamemenuobj [i].btnpic [15] = gamedata.gamedatapic [171 + languagepos];

								Debug.Log ("語系位置languagepos:" + languagepos);

								for (j = 0; j < gamemenuobj.Length; j++) {
									SetmenuLanguage (j);
								}

							}
						}
						if (i == 25) {
							//公司登入無法點選
							if (gamemenuobj [i].pushbtnid == 1) {
								if (gamemenuobj [i].btnpic [3] == null && bossmode == 0 ) {
									MapScreen.createnewuser = 2 ;
								}
								Debug.Log ("認證 gamemenuobj [25].labelstr[9]:" + gamemenuobj [25].labelstr[9]);
								//認證
								int checkvalue = 0 ;
								MapScreen.systeminfoinputstr = gamemenuobj [i].labelstr[9];
								int.TryParse(MapScreen.systeminfoinputstr,out checkvalue);
								if ( MapScreen.createnewuser == 2 ) {
									MapScreen.systeminfoinputstr = "newuser@vendor.example" ;
									gamemenuobj [i].labelstr [9] = MapScreen.systeminfoinputstr;
								}
								CreateMember (MapScreen.systeminfoinputstr);

								// After the request, label 9's mode is set to 0 and button index
								// 9's first picture is set.
								gamemenuobj [25].labelmode [9] = 0 ;
								gamemenuobj [25].btnpic [27] = gamedata.gamedatapic[0] ;
							}
							if (gamemenuobj [i].pushbtnid == 2) {
								Debug.Log ("補寄認證信" + gamedata.LogInAccountType);
								if (gamedata.LogInAccountID != 0) {
									if (gamedata.LogInAccountType == 0) {
										Debug.Log ("phoneid:" + MapScreen.phoneid);
										gamedata.LogInAccountType = -1;
										MapScreen.systeminfostr = string.Empty + getlanguagestr(11);
										MapScreen.systeminfomode = 1000;
										MapScreen.systeminfoclosetime = gametime.nowgametime + 5 ;
									} else if (gamedata.LogInAccountType > 0) {
										MapScreen.systeminfostr = string.Empty + getlanguagestr(14);
										MapScreen.systeminfomode = 1000;
										MapScreen.systeminfoclosetime = gametime.nowgametime + 3 ;
									}
								} else {
									MapScreen.systeminfostr = string.Empty + getlanguagestr(13);
									MapScreen.systeminfomode = 1000;
									MapScreen.systeminfoclosetime = gametime.nowgametime + 3 ;
									Debug.Log ("gamemenuobj [25].closetype = " + gamemenuobj [25].closetype);
								}
							}
							// Button 7 switches to slot 41 for entering a user code.
							if (gamemenuobj [i].pushbtnid == 7) {
								//認證 新增使用者
								//開啟子畫面
								gamemenuobj [41].closetype = 1;
								gamemenuobj [i].closetype = 2;
								Debug.Log ("使用者代號認證 gamemenuobj [25].closetype = " + gamemenuobj [25].closetype);
							}
							if (gamemenuobj [i].pushbtnid >= 3 && gamemenuobj [i].pushbtnid <= 5) {
								languagepos = (gamemenuobj [i].pushbtnid - 3);
								PlayerPrefs.SetString ("languagepos", string.Empty + languagepos);
								PlayerPrefs.Save ();
								Debug.Log ("save languagepos:" + languagepos);

								gamemenuobj [i].btnrect [5] = gamemenuobj [i].btnrect [2 + languagepos];
								gamemenuobj [i].btnpic [15] = gamedata.gamedatapic [171 + languagepos];

								Debug.Log ("語系位置languagepos:" + languagepos);

								for (j = 0; j < gamemenuobj.Length; j++) {
									SetmenuLanguage (j);
								}

							}
							// Button 10 on an already confirmed account (type 1 or more) shows
							// message 176.
							if (gamemenuobj [i].pushbtnid == 10 && gamedata.LogInAccountType >= 1 ) {
								MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
								//已成功認證的帳號無法再次認證
								MapScreen.systeminfostr = getlanguagestr(176);
								MapScreen.systeminfomode = 1000;
							}
						}
						if (i == 2) {
							//使用者規範
							if (gamemenuobj [i].pushbtnid >= 11 ) {
								int ckpos = gamemenuobj [i].pushbtnid - 11 ;
								if (ruleurl.Length > ckpos ) {
									Debug.Log("開啟條文網頁:" + ruleurl[ckpos]);
									Application.OpenURL (string.Empty + gamedata.workurl + MapScreen.dbpos + "/" + ruleurl[ckpos]);
									openurl = 2 ;
								}
							}

							// Accepting closes the rules. When webmode or bossmode is 0 it opens
							// the main slot 3. Otherwise webmode 1 opens company login slot 12,
							// prefilled with lockcompanyid, or with labelmode 40 on label 31 when
							// that id is empty.
							if (gamemenuobj [i].pushbtnid == 1) {
								Debug.Log ("lockcompanyid:" + lockcompanyid + ",webmode:" + webmode + ",bossmode:" + bossmode);
								gamemenuobj [i].closetype = 2;
								if (( webmode == 0 || bossmode == 0 ) ) {
									gamemenuobj [3].closetype = 1;
									Debug.Log ("5gamemenuobj [3].closetype = 1");
								} else if (webmode == 1) {
									gamemenuobj [12].closetype = 1;
									loadpasswordsave(1);
									Debug.Log("開啟公司登入3") ;
									gamemenuobj [12].alldontcheckbtn = 0 ;
									if (lockcompanyid.Length == 0) {
										gamemenuobj [12].labelmode [31] = 40;
									} else {
										gamemenuobj [12].labelstr [31] = string.Empty + lockcompanyid;
										Debug.Log ("1gamemenuobj [12].labelstr[31] = " + gamemenuobj [12].labelstr[31]);
									}
									gamemenuobj [12].btnstr[11] = string.Empty;
								}
								// The accepted rule text is stored URL-escaped under
								// "userrulestr", the log shows it unescaped, and showuserrule
								// returns to 0.
								PlayerPrefs.SetString ("userrulestr", WWW.EscapeURL (userrulestr));
								PlayerPrefs.Save();
								Debug.Log("我接受:" + WWW.UnEscapeURL(PlayerPrefs.GetString ("userrulestr")));
								showuserrule = 0 ;
							}
						}
						// Slot 13 is the daily report. Button 8 closes it and falls back to slot
						// 10 in boss mode when opensavemenu has nothing to reopen. The same button
						// also starts the CSV export further down.
						if (i == 13) {
							//當日報表
							int rpdays = 0 ;
							if (gamemenuobj [i].pushbtnid == 8 ) {
								gamemenuobj [i].closetype = 2;
								if( opensavemenu() < 0 && bossmode > 0 ) {
									gamemenuobj [10].closetype = 1;
								}
							}
							// Button 11 steps back a day.
							if (gamemenuobj [i].pushbtnid == 11 ) {
								rpdays = -1;
							}
							// Button 12 steps forward only when the report's day, month or year is
							// below today's. For example, the 28th of the month before passes
							// through the month test when today is the 2nd.
							if (gamemenuobj [i].pushbtnid == 12 ) {
								if ( TodayReportDateTime.Day < System.DateTime.Now.Day ||
								    TodayReportDateTime.Month < System.DateTime.Now.Month ||
								    TodayReportDateTime.Year < System.DateTime.Now.Year) {
									rpdays = 1;
								}
							}
							// A day change reloads the data: record 103 is dropped from gamedata2,
							// needrecordtypedata 103 requests it again, and settodayreport
							// rebuilds the view.
							if (rpdays != 0) {
								TodayReportDateTime = new System.DateTime(
									TodayReportDateTime.AddDays(rpdays).Year,
									TodayReportDateTime.AddDays(rpdays).Month,
									TodayReportDateTime.AddDays(rpdays).Day,
									System.DateTime.Now.Hour,
									System.DateTime.Now.Minute,
									System.DateTime.Now.Second,
									System.DateTime.Now.Millisecond,
									System.DateTime.Now.Kind);
								gamemenuobj [i].labelstr [9] = string.Empty + TodayReportDateTime.Year + "-" + TodayReportDateTime.Month + "-" + TodayReportDateTime.Day;
								Debug.Log("TodayReportDateTime.Day:" + TodayReportDateTime.Day);
								gamedata2.delrecord(103);
								needrecordtypedata = 103 ;
								settodayreport();
							}
							// Paging is clamped to 0 … todayreportframes − 1 and shown 1-based in
							// label 16.
							if (gamemenuobj [i].pushbtnid == 13) {
								todayreportframepos--;
								if (todayreportframepos < 0) {
									todayreportframepos = 0;
								}
								gamemenuobj [i].labelstr [16] = string.Empty + (todayreportframepos + 1);
								settodayreport();
							}
							if (gamemenuobj [i].pushbtnid == 14) {
								todayreportframepos++;
								if (todayreportframepos >= todayreportframes) {
									todayreportframepos = todayreportframes - 1;
								}
								gamemenuobj [i].labelstr [16] = string.Empty + (todayreportframepos + 1);
								settodayreport();
							}
							// Buttons 2 to 7 choose whose report to show. The title uses this
							// slot's button text, the user id comes from slot 3's button text at
							// the same index, and todayreporttype becomes pushbtnid − 2, from 0 to
							// 5.
							if (gamemenuobj [i].pushbtnid >= 2 && gamemenuobj [i].pushbtnid <= 7) {
								rootmenupos = 10 ;
								gamemenuobj [rootmenupos].closetype = 2;
								gamemenuobj [13].closetype = 1;
								gamedata2.delrecord(103);
								needrecordtypedata = 103 ;
								gamemenuobj [13].labelstr [1] = "當日報表 - " + gamemenuobj[i].btnstr[gamemenuobj[i].pushbtnid-1] ;
								get103userid = string.Empty + gamemenuobj [3].btnstr [gamemenuobj [i].pushbtnid - 1];
								todayreportpushbtnid = gamemenuobj[i].pushbtnid ;
								todayreporttype = gamemenuobj[i].pushbtnid - 2 ;
								Debug.Log("get103userid:" + get103userid);
								settodayreport ();
							}
							// The export file is named COMPANY_YYYYMMDD.csv, with the company id
							// upper-cased and month and day zero-padded (month 3 day 5 gives
							// …0305.csv). bosscompanyid replaces slot 1's label 31 when
							// bossaccountid is set. The part after '?' goes through
							// StringCode.encodebase64str before MyObject.SaveAndDownLoadFile.
							if (gamemenuobj [i].pushbtnid ==8 ) {
								//匯出
								string companyidstr = gamemenuobj [1].labelstr [31];
								if (bossaccountid.Length != 0) {
									companyidstr = bosscompanyid;
								}
								string idstr = string.Empty + companyidstr.ToUpper() + "_"
									+ System.DateTime.Now.Date.Year 
									+ string.Format ("{0:00}", System.DateTime.Now.Date.Month)
									+ string.Format ("{0:00}", System.DateTime.Now.Date.Day) +".csv" ;
								string url = gamedata.workurl + "/workdacar/saverecordfile4.php?" + companyidstr.ToUpper() + "&" + idstr;
								string[] urlstr = url.Split ("?"[0]);
								if (urlstr != null && urlstr.Length == 2) {
									string str = StringCode.encodebase64str (urlstr [1]);
									url = urlstr [0] + "?" + str;
								}
								MyObject.SaveAndDownLoadFile (url, idstr, gamedata.workurl + "/workdacar/"+idstr);
							}

						}
						if (i == 18) {
							//休假輸入
							if (gamemenuobj[i].pushbtnid > 100) {
								continue;
							} else if (gamemenuobj[i].pushbtnid > 80) {
								Debug.Log ("休假時間:" + gamemenuobj[i].btnstr [gamemenuobj [i].pushbtnid - 1]);
								gamemenuobj [i].labelstr [47] = gamemenuobj [i].btnstr [gamemenuobj [i].pushbtnid - 1];
								gamemenuobj [i].pushbtnid = 0;
							} else if (gamemenuobj [i].pushbtnid > 50) {
								Debug.Log ("休假類別:" + gamemenuobj [i].btnstr [gamemenuobj [i].pushbtnid - 1]);
								gamemenuobj [i].labelstr [45] = gamemenuobj [i].btnstr [gamemenuobj [i].pushbtnid - 1];
								gamemenuobj [i].pushbtnid = 0;
							}
						}
						if (i == 20) {
							//年假
							if (gamemenuobj [i].pushbtnid == 1) {
								gamemenuobj [i].closetype = 2;
								if( rootmenupos >= 0 ){
									gamemenuobj [rootmenupos].alldontcheckbtn = 0 ;
									gamemenuobj [rootmenupos].closetype = 1 ;
									if( rootmenupos == 10 ){
										gamemenuobj[1].closetype = 2 ;
									}
								}
								rootmenupos = 19;
							}
						}
						if (i == 21) {
							//請假
							if (gamemenuobj [i].pushbtnid == 1) {
								gamemenuobj [i].closetype = 2;
								if( rootmenupos >= 0 ){
									gamemenuobj [rootmenupos].alldontcheckbtn = 0 ;
									gamemenuobj [rootmenupos].closetype = 1 ;
									if( rootmenupos == 10 ){
										gamemenuobj[1].closetype = 2 ;
									}
								}
								rootmenupos = 19;
							}
						}
						if (i == 23) {
							//購物車
							if (gamemenuobj [i].pushbtnid == 1) {
								gamemenuobj [i].closetype = 2;
								gamemenuobj [rootmenupos].alldontcheckbtn = 0 ;
								gamemenuobj [rootmenupos].closetype = 1 ;
							}
							// Buttons from 10 pick an item row with (pushbtnid − 11)/10, whose
							// name is label 10 + row·10. Example: pushbtnid 21 gives row 1 and
							// label 20. pushbtnid 10 gives −1/10 = 0, since integer division
							// truncates toward zero.
							if (gamemenuobj [i].pushbtnid >= 10 ) {
								int buypos = (gamemenuobj [i].pushbtnid - 11)/10 ;
								Debug.Log ("buypos:" + buypos);
								MapScreen.systeminfostr = string.Empty + "確定要購買[" + gamemenuobj [i].labelstr [10 + buypos * 10] + "]?";
								MapScreen.systeminfomode = 1000 ;
							}
						}
						if (i == 22) {
							// Slot 22's button 1 returns to slot 10 when isroot is 0 and to slot
							// 19 otherwise.
							if (gamemenuobj [i].pushbtnid == 1) {
								gamemenuobj [i].closetype = 2;
								if (isroot == 0) {
									rootmenupos = 10;
								}

								if (isroot > 0) {
									rootmenupos = 19 ;
								}
								if( rootmenupos >= 0 ){
									gamemenuobj [rootmenupos].alldontcheckbtn = 0 ;
									gamemenuobj [rootmenupos].closetype = 1 ;
									if( rootmenupos == 10 ){
										gamemenuobj[1].closetype = 2 ;
									}
								}
								Debug.Log ("rootmenupos:" + rootmenupos);
							}
						}

						if (i == 19) {
							if (gamemenuobj [i].pushbtnid == 1 ) {
								//返回
								Debug.Log("回上一層 isroot:" + isroot + ",oldisroot:" + oldisroot);
								// Slot 19's back button from isroot 3 restores the parent company
								// login in slot 12: root3rootcompanyid with "100" in labels 32 and
								// 33, and root3companyuserid as userid.
								if (isroot == 3 ) {
									isroot = 0 ;

									rootloginaccountid = (int)gamedata.LogInAccountID ;
									gamemenuobj [12].labelstr [31] = root3rootcompanyid ;
									gamemenuobj [12].labelstr [32] = "100";
									gamemenuobj [12].labelstr [33] = "100";
									userid = root3companyuserid ;
									Debug.Log("rootloginaccountid:" + rootloginaccountid + "," + gamemenuobj [12].labelstr [31]);

								} else {
									// In boss mode, coming from isroot above 1 with oldisroot 1
									// resets slot 12's labels 32 and 33 to "000" and clears
									// userid. Otherwise slot 19 closes and those labels are
									// emptied. Both cases end with root 12 and isroot and
									// oldisroot at 0.
									if( bossmode == 1 ){
										if (oldisroot == 1 && isroot > 1) {
											rootloginaccountid = (int)gamedata.LogInAccountID ;
											gamemenuobj [12].labelstr [31] = string.Empty ;
											gamemenuobj [12].labelstr [32] = "000";
											gamemenuobj [12].labelstr [33] = "000";
											userid = string.Empty ;
											Debug.Log("rootloginaccountid:" + rootloginaccountid + "," + gamemenuobj [12].labelstr [31]);
										} else {
											gamemenuobj [i].closetype = 2;
											gamemenuobj [12].labelstr [32] = string.Empty;
											gamemenuobj [12].labelstr [33] = string.Empty;
										}
										rootmenupos = 12 ;
										isroot = 0 ;
										oldisroot = 0 ;
									}

									if( rootmenupos >= 0 ){
										gamemenuobj [rootmenupos].alldontcheckbtn = 0 ;
										gamemenuobj [rootmenupos].closetype = 1 ;
										if( rootmenupos == 10 ){
											gamemenuobj[1].closetype = 2 ;
										}
									}
									rootmenupos = 12 ;

								}
							}
							// Buttons 3 and 4 open slots 20 and 21 and request record types 105
							// and 106. rootmenupos 19 lets those slots return here.
							if (gamemenuobj [i].pushbtnid == 3) {
								rootmenupos = i;
								gamemenuobj [i].closetype = 2;
								gamemenuobj [20].closetype = 1;
								needrecordtypedata = 105 ;
							}
							if (gamemenuobj [i].pushbtnid == 4) {
								rootmenupos = i;
								gamemenuobj [i].closetype = 2;
								gamemenuobj [21].closetype = 1;
								needrecordtypedata = 106 ;
							}
							if (gamemenuobj [i].pushbtnid == 5) {
								//本月金額
								gamemenuobj [i].pushbtnid = 0 ;
								// Button 5 starts web operation 25 only when nothing is pending
								// (no WwwObject request, no RunWwwOpId, no message, no record
								// request) and isroot is 2. At other levels a text message is
								// shown instead.
								if( WwwObject.nowwww == 0 && RunWwwOpId == 0 && MapScreen.systeminfomode == 0 && needrecordtypedata == 0) {
									if( isroot == 2 ){
										Debug.Log("本月金額root3rootcompanyid:" + root3rootcompanyid) ;
										RunWwwOpId = 25 ;
									} else {
										MapScreen.systeminfoclosetime = gametime.nowgametime + 3 ;
										MapScreen.systeminfostr = "本階層無法使用此功能";
										MapScreen.systeminfomode = 1000 ;
									}
								}

							}
							if (gamemenuobj [i].pushbtnid == 6) {
								//開啟分公司
								gamemenuobj [i].pushbtnid = 0 ;
								// Button 6, under the same idle conditions and with offsets in
								// companyinfostrbeginpos, sets dobackreport to 1. The loop only
								// logs each record's start and one field position.
								if( WwwObject.nowwww == 0 && RunWwwOpId == 0 && MapScreen.systeminfomode == 0 && dobackreport == 0 ){
									if (companyinfostrbeginpos != null && companyinfostrbeginpos.Length > 0) {
										dobackreport = 1;
										int j2 = 0 ;
										int linepos2 = 0 ;
										for( j = 0 ; j < companyinfostrbeginpos.Length ; j++ ){
											int beginpos = companyinfostrbeginpos[j] ;
											int needlen = 0 ;
											if( j < companyinfostrbeginpos.Length - 1 ){
												needlen = companyinfostrbeginpos[j + 1] - beginpos;
											} else {
												needlen = allcompanyinfostr.Length - beginpos;
											}
											int k2 = 0 ;
											j2 = beginpos + 2+ k2 * 2;
											linepos2 = j2 + 1 ;
											Debug.Log("beginpos:" + beginpos + ",j:" + j + ",k:" + k2 + ",strpos:" + linepos2
												+ ",len:" + allcompanyinfostr.Length + "," + allcompanyinfostr[linepos2]
												);
										}
									}
								}
							}
							if (gamemenuobj [i].pushbtnid >= 21 ) {
								// Rows start at button 21: dtpos = (pushbtnid − 21)/10 is the row
								// and (pushbtnid − 21)%10 the action. Fields sit at offsets from
								// companyinfostrbeginpos[dtpos] in allcompanyinfostr: +1 account
								// id, +2, +6 and +28 plus needvaluefieldnum for company id, user
								// id and label 33. Example: pushbtnid 43 gives row 2, action 2.
								int dtpos = (gamemenuobj [i].pushbtnid - 21)/10 ;
								int dtopration = (gamemenuobj [i].pushbtnid - 21)%10 ;
								int linepos2 = companyinfostrbeginpos[dtpos] ;
								int needpos = linepos2 + 1 ;
								// Action 2 fills slot 12 for logging into that company, with "100"
								// in labels 32 and 33, and resets isroot to 0.
								if (dtopration == 2) {
									//登入公司
									isroot = 0 ;
									int.TryParse(allcompanyinfostr[needpos],out rootloginaccountid);
									needpos = linepos2 + 2 + gamedata2.needvaluefieldnum ;
									gamemenuobj [12].labelstr [31] = allcompanyinfostr[needpos];
									gamemenuobj [12].labelstr [32] = "100";
									needpos = linepos2 + 28 + gamedata2.needvaluefieldnum ;
									gamemenuobj [12].labelstr [33] = "100";
									needpos = linepos2 + 6 + gamedata2.needvaluefieldnum ;
									userid = allcompanyinfostr[needpos];
									Debug.Log("rootloginaccountid:" + rootloginaccountid + "," + gamemenuobj [12].labelstr [31]);

								} else if (dtopration == 0) {
									// Action 0 does the same from isroot 1, with "386" in label 32
									// and the record's +28 field in label 33, or from isroot 2
									// with "100" in both. isroot is left unchanged here.
									if (isroot == 1 ) {
										//登入公司
										int.TryParse(allcompanyinfostr[needpos],out rootloginaccountid);
										needpos = linepos2 + 2 + gamedata2.needvaluefieldnum ;
										gamemenuobj [12].labelstr [31] = allcompanyinfostr[needpos];
										gamemenuobj [12].labelstr [32] = "386";
										needpos = linepos2 + 28 + gamedata2.needvaluefieldnum ;
										gamemenuobj [12].labelstr [33] = allcompanyinfostr[needpos];
										needpos = linepos2 + 6 + gamedata2.needvaluefieldnum ;
										userid = allcompanyinfostr[needpos];
										Debug.Log("rootloginaccountid:" + rootloginaccountid + "," + gamemenuobj [12].labelstr [31]);
									} else if (isroot == 2 ) {
										//登入公司
										int.TryParse(allcompanyinfostr[needpos],out rootloginaccountid);
										needpos = linepos2 + 2 + gamedata2.needvaluefieldnum ;
										gamemenuobj [12].labelstr [31] = allcompanyinfostr[needpos];
										gamemenuobj [12].labelstr [32] = "100";
										needpos = linepos2 + 28 + gamedata2.needvaluefieldnum ;
										gamemenuobj [12].labelstr [33] = "100";
										needpos = linepos2 + 6 + gamedata2.needvaluefieldnum ;
										userid = allcompanyinfostr[needpos];
										Debug.Log("rootloginaccountid:" + rootloginaccountid + "," + gamemenuobj [12].labelstr [31]);
									}
								} else {
									// Other actions toggle a lock. The +1 field is read as vipday.
									// A caption containing "解" writes "0" into the record's +52 +
									// needvaluefieldnum field and sends 0; any other caption
									// writes and sends 1. The query goes through encodebase64str,
									// and setallcompanyinfomenu(null) redraws the list.
									int vipday = 0 ;
									int.TryParse(allcompanyinfostr[needpos],out vipday);
									needpos = linepos2 + 2 + 50 + gamedata2.needvaluefieldnum ;
									if (gamemenuobj [i].btnstr[gamemenuobj [i].pushbtnid - 1].IndexOf ("解")>=0) {
										companylockurl = gamedata.workurl + "/workdacar/addrecord.php?" + vipday + "&"
										+ "102" + "&" + "1" + "&" + "25" + "&" + "0";
										allcompanyinfostr[needpos] = "0" ;
									} else {
										companylockurl = gamedata.workurl + "/workdacar/addrecord.php?" + vipday + "&"
										+ "102" + "&" + "1" + "&" + "25" + "&" + "1";
										allcompanyinfostr[needpos] = "1" ;
									}
									string[] urlstr = companylockurl.Split ("?" [0]);
									if (urlstr != null && urlstr.Length == 2) {
										string str = StringCode.encodebase64str (urlstr [1]);
										companylockurl = urlstr [0] + "?" + str;
									}
									Debug.Log("companylockurl:" + companylockurl);
									setallcompanyinfomenu(null);
								}
							}
						}
						if (i == 12) {
							// Slot 12, button 14, flips passwordsave between "0" and "1", saves it
							// to PlayerPrefs and reloads with loadpasswordsave(0).
							if (gamemenuobj [i].pushbtnid == 14) {
								//記住密碼
								//如果未記住密碼,就回主畫面,否則會跳到公司登入
								if( passwordsave.IndexOf("1") >= 0 ){
									passwordsave = "0";
								} else {
									passwordsave = "1";
								}
								PlayerPrefs.SetString ("passwordsave", passwordsave);
								PlayerPrefs.Save ();
								loadpasswordsave(0);
							}
							// Button 9 applies the same refusals as slot 24's button 2, checking
							// an already confirmed own company first, and then opens slot 46.
							if (gamemenuobj [i].pushbtnid == 9) {
								//新增公司
								if (selfcreatecompanyid.Length > 0 && selfcreatecompanyconfirmemail.Length > 0 &&
									gamedata.LogInAccountType > 0 ) {
									MapScreen.systeminfostr = getlanguagestr (29);
									MapScreen.systeminfomode = 1000;
								} else if( MapScreen.emailexist > 0 ) {
									MapScreen.systeminfostr = "您註冊的email已創立過公司,請使用原公司登入!" ;
									MapScreen.systeminfostr = getlanguagestr(231) ;
									MapScreen.systeminfomode = 1000 ;
								} else if( MapScreen.isspecver == 1 ){
									MapScreen.systeminfostr = "公司已創立(CA1089),請直接登入";
									MapScreen.systeminfomode = 1000 ;
								} else {
									if( pushcreatecompany == 0 ){
										pushmenu24_2_time = gametime.nowgametime ;
									}
									oldmenupos = 24;
									pushcreatecompany = 1 ;
									gamemenuobj [46].closetype = 1 ;
									gamemenuobj [46].basepic [0] = gamedata.gamedatapic [400];
									if ( gamemenuobj [46].closetype !=1 ) {
										gamemenuobj [1].closetype = 1 ;
									}
									gamemenuobj [i].closetype = 2;
									gamemenuobj [1].labelmode [44] = -12;
									gamemenuobj [1].labelfontsize [44] = gamemenuobj[1].labelfontsize[33];
								}
								gamemenuobj [i].pushbtnid = 0;
							} else if (gamemenuobj [i].pushbtnid == 8) {
								Debug.Log ("忘記帳密");
								int valuepos = gamemenuobj [i].pushbtnid ; 
								gamemenuobj [i].pushbtnid = 0;
								Debug.Log ("gamemenuobj [1].labelstr[31]:" + gamemenuobj [1].labelstr[31] + ",gamemenuobj [i].labelstr[31]:" + gamemenuobj [i].labelstr[31]
									+ ",gamemenuobj [1].labelstr[33]:" + gamemenuobj [1].labelstr[33]
									+ ",gamemenuobj [12].labelstr[31]:" + gamemenuobj [i].labelstr[31]
									+ ",selfcreatecompanyconfirmemail:" + selfcreatecompanyconfirmemail);
								int[] numstr = new int[6] ;
								System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create ();
								byte[] onebyte = new byte[1] ;
								// Each digit draws random bytes until one is below 252. Since 252
								// is 28·9, onebyte % 9 gives each digit from 0 to 8 with equal
								// chance.
								for( j = 0 ; j < 6 ; j ++ ){
									do {
										rng.GetBytes (onebyte) ;
									} while (onebyte[0] >= 252) ;
									numstr[j] = onebyte[0] % 9 ;
								}
								string newpw = string.Empty + numstr[0] + numstr[1] + numstr[2] + numstr[3] + numstr[4] + numstr[5] ;
								if (gamemenuobj [i].labelstr [31].Length == 0) {
									MapScreen.systeminfopushbtnmode = 0;
									MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
									MapScreen.systeminfostr = "請填入正確的公司代碼或公司註冊的聯絡手機號碼";
									MapScreen.systeminfomode = 1000 ;
									gamemenuobj [i].pushbtnid = 0;
								}
								else {
									forgetcreatecompanyid = string.Empty + gamemenuobj [i].labelstr [31].ToUpper();
									forgetcreatecompanyconfirmemail = string.Empty ;
									forgetcreatecompanynewpassword = string.Empty + newpw;
									MapScreen.systeminfopushbtnmode = 0;
									MapScreen.systeminfostr = "確定寄送" + forgetcreatecompanyid + "的新密碼到認證email?";
									MapScreen.systeminfomode = 1000 + valuepos ;
									gamemenuobj [i].pushbtnid = 0;
									Debug.Log ("Email:" + selfcreatecompanyconfirmemail);
								}
							}
							// Button 7 is rewritten to 6 and the iteration ends with continue,
							// which skips the reset; the reset at the end also never clears 6 on
							// slot 12, so the value stays.
							if (gamemenuobj [i].pushbtnid == 7 ) {
								//新增公司(無ATM畫面)
								Debug.Log ("公司登入畫面無新增公司");
								gamemenuobj [i].pushbtnid = 6;
								continue;
							}
							// Button 12 closes login and, in user mode, returns to slot 3.
							if (gamemenuobj [i].pushbtnid == 12 ) {
								//返回(顯示2個錯誤選項)
								gamemenuobj [i].closetype = 2;
								if( bossmode == 0 ) {
									rootmenupos = 3 ;
									gamemenuobj [3].closetype = 1 ;
									Debug.Log ("6gamemenuobj [3].closetype = 1");
								}
								gamemenuobj [i].pushbtnid = 0;
							}
						}
						if (i == 16) {
							//月報表
							if (gamemenuobj [i].pushbtnid == 9) {
								MapScreen.setcalendar = 1;
								int.TryParse (gamemenuobj [i].labelstr [7], out MapScreen.CalendarSetYear);
								int.TryParse (gamemenuobj [i].labelstr [8], out MapScreen.CalendarSetMonth);
								MapScreen.CalendarSetDay = System.DateTime.Now.Day ;
								gamemenuobj [i].pushbtnid = 0;
							}
							// Button 8 exports the year and month typed in labels 7 and 8. It
							// needs VIPType above 0, companyvipdays above 0, a year after 2014 and
							// a month from 1 to 12, and shows a message otherwise.
							if (gamemenuobj [i].pushbtnid == 6 || gamemenuobj [i].pushbtnid == 7 || gamemenuobj [i].pushbtnid == 8) {
								//匯出
								string companyidstr = gamemenuobj [1].labelstr [31];
								string url = string.Empty;
								if (bossaccountid.Length != 0) {
									companyidstr = bosscompanyid;
								}
								int year = System.DateTime.Now.Date.Year ;
								int month = System.DateTime.Now.Date.Month ;
								string idstr = string.Empty;
								if (gamemenuobj [i].pushbtnid == 8) {
									Debug.Log("VIPType:" + VIPType + ",bossaccountid:" + bossaccountid + ",bosscompanyid:" + bosscompanyid);
									if (VIPType <= 0) {
										MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
										MapScreen.systeminfostr = getlanguagestr(133);
										MapScreen.systeminfomode = 1000;
									} else if (companyvipdays > 0) {
										if (gamemenuobj [i].labelstr [7].Length > 0 && gamemenuobj [i].labelstr [8].Length > 0) {
											year = -1 ;
											month = -1 ;
											int.TryParse (gamemenuobj [i].labelstr [7], out year);
											int.TryParse (gamemenuobj [i].labelstr [8], out month);
											if (year > 2014 && month > 0 && month <= 12) {
												idstr = string.Empty + companyidstr.ToUpper() + "_" + year + string.Format ("{0:00}", month) + ".csv" ;
											}
										}
										if (idstr.Length == 0) {
											MapScreen.systeminfostr = "年月輸入錯誤";
											MapScreen.systeminfomode = 1000;
										}
									} else {
										MapScreen.systeminfostr = "非VIP無法輸出報表";
										MapScreen.systeminfomode = 1000;
									}
								} else {
									// Buttons 6 and 7 name the previous and current month: month
									// −= 7 − pushbtnid. Example: button 6 in January gives 0,
									// which wraps to month 12 of the year before.
									month -= 7 - gamemenuobj [i].pushbtnid ;
									if (month < 1) {
										month = 12 ;
										year-- ;
									}
									idstr = string.Empty + companyidstr.ToUpper() + "_" + year + string.Format ("{0:00}", month) + ".csv" ;
								}
								if (idstr.Length > 0) {
									url = gamedata.workurl + "/workdacar/saverecordfile3.php?" + companyidstr.ToUpper() + "&" + idstr;
									Debug.Log (url);
									string[] urlstr = url.Split ("?"[0]);
									if (urlstr != null && urlstr.Length == 2) {
										string str = StringCode.encodebase64str (urlstr [1]);
										url = urlstr [0] + "?" + str;
									}
									// Only one export is staged at a time. monthexportop must be
									// 0, and the filename, URL and type 0 are left for code that
									// watches monthexportop.
									if (monthexportop == 0) {
										monthexportfilename = string.Empty + idstr ;
										monthexportop = 1 ;
										monthexportrunurl = string.Empty + url ;
										monthexporttype = 0 ;
									}
								}
							}
							// Button 12 returns to rootmenupos (forced to 10 in webmode 1), hides
							// slot 1 when the root is 10 and sets rootmenupos to −1. With no root,
							// slot 3 opens.
							if (gamemenuobj [i].pushbtnid == 12) {
								//回主畫面
								gamemenuobj [i].closetype = 2;
								if (webmode == 1) {
									rootmenupos = 10 ;
								}
								if (rootmenupos >= 0) {
									gamemenuobj [rootmenupos].closetype = 1;
									if( rootmenupos == 10 ){
										gamemenuobj[1].closetype = 2 ;
									}
									rootmenupos = -1 ;
								} else {
									gamemenuobj [3].closetype = 1;
									Debug.Log ("7gamemenuobj [3].closetype = 1");
								}
								gamemenuobj [i].pushbtnid = 0;
								get103userid = string.Empty ;
								Debug.Log ("rootmenupos:" + rootmenupos);
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 2) {
								//回上一層
								gamemenuobj [i].closetype = 2;
								if( opensavemenu() < 0 && bossmode > 0 ) {
									gamemenuobj [10].closetype = 1;
								}
								gamemenuobj [i].pushbtnid = 0;
							}
							// Button 20 opens the employee list slot 17 for userreporttype 1 with
							// openchildmenu 5, so picking an employee opens slot 5. Slot 11's
							// title takes this button's caption.
							if (gamemenuobj [i].pushbtnid == 20) {
								userreporttype = 1 ;
								if( gamemenuobj [11] != null ){
									setcompanyuserreport(0);
									needrecordtypedata = 104 ;
									Debug.Log ("openchildmenu = 5 lastrecvcompanyid:" + lastrecvcompanyid + "," + companyid);
									rootmenupos = 10;
									gamemenuobj [i].closetype = 2;
									gamemenuobj [17].closetype = 1;
									savemenu(i);
									openchildmenu = 5 ;
									Debug.Log ("3gamemenuobj [11].closetype = 1;");
									if (gamemenuobj [i].btnstr[gamemenuobj [i].pushbtnid-1].Length > 0 ){
										gamemenuobj [11].labelstr[1] = gamemenuobj [i].btnstr[gamemenuobj [i].pushbtnid-1] ;
									}
								}
							}
							// Button 18 opens the daily report slot 13 for the user named by slot
							// 3's second button, reloading record 103.
							if (gamemenuobj [i].pushbtnid == 18 && gamemenuobj [13] != null) {
								//當日報表
								savemenu(i);
								rootmenupos = 10 ;
								gamemenuobj [i].closetype = 2;
								gamemenuobj [13].closetype = 1;
								gamemenuobj [rootmenupos].closetype = 2;
								gamedata2.delrecord(103);
								needrecordtypedata = 103 ;
								gamemenuobj [13].labelstr [1] = "當日報表 - " + gamemenuobj [13].btnstr [1];
								get103userid = string.Empty + gamemenuobj [3].btnstr [1];
								settodayreport ();
							}
						}
						if (i == 60) {
							// Slot 60's button 11 is kept through continue.
							if (gamemenuobj [i].pushbtnid == 11) {
								continue;
							}
							// Buttons 1 and 2 need label 5 to have text, or message 204 shows.
							// They then close other menus and return to slot 8 in user mode or to
							// rootmenupos in boss mode. Button 7 opens a help page chosen by mode.
							if (gamemenuobj [i].pushbtnid == 1 || gamemenuobj [i].pushbtnid == 2) {
								if (gamemenuobj [i].labelstr [5].Length == 0) {
									MapScreen.systeminfoclosetime = gametime.nowgametime + 5;
									MapScreen.systeminfostr = getlanguagestr(204);
									MapScreen.systeminfomode = 1000;
								} else {
									gamemenuobj [i].closetype = 2;
									closeallmenu();
									if (bossmode == 0) {
										gamemenuobj [8].closetype = 1;
									} else {
										gamemenuobj [rootmenupos].closetype = 1;
									}
									gamemenuobj [i].pushbtnid = 0;
								}
							}
							if (gamemenuobj [i].pushbtnid == 7) {
								if (bossmode == 0) {
									Application.OpenURL ("http://portal.example/user.html");
								} else {
									Application.OpenURL ("http://portal.example/boss.html");
								}
								gamemenuobj [i].pushbtnid = 0;
							}
						}
						if (i == 31) {
							// Slots 31 and 30: button 1 returns to slot 10 and button 2 to slot
							// 11. The continue statements near the end keep any other press on
							// these slots.
							if (gamemenuobj [i].pushbtnid == 1) {
								gamemenuobj [i].closetype = 2;
								gamemenuobj [10].closetype = 1;
								Debug.Log ("4gamemenuobj [11].closetype = 1;");
								gamemenuobj [i].pushbtnid = 0;
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 2) {
								gamemenuobj [i].closetype = 2;
								gamemenuobj [11].closetype = 1;
								Debug.Log ("4gamemenuobj [11].closetype = 1;");
								gamemenuobj [i].pushbtnid = 0;
								closeallmenu();
							}
						}
						if (i == 30) {
							if (gamemenuobj [i].pushbtnid == 1) {
								gamemenuobj [i].closetype = 2;
								gamemenuobj [10].closetype = 1;
								Debug.Log ("5gamemenuobj [11].closetype = 1;");
								gamemenuobj [i].pushbtnid = 0;
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 2) {
								gamemenuobj [i].closetype = 2;
								gamemenuobj [11].closetype = 1;
								gamemenuobj [i].pushbtnid = 0;
								oldmenupos = 10 ;
							}
						}
						if (i == 29) {
							//休假單
							if (gamemenuobj [i].pushbtnid == 1) {
								gamemenuobj [i].closetype = 2;
								rootmenupos = 10 ;
								if (bossmode > 0) {
									gamemenuobj [10].closetype = 1;
								} else {
									gamemenuobj [8].closetype = 1;
								}
								gamemenuobj [i].pushbtnid = 0;
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 2) {
								gamemenuobj [i].closetype = 2;
								opensavemenu ();
							}
							if (gamemenuobj [i].pushbtnid == 9 || gamemenuobj [i].pushbtnid == 10) {
								//核准 / 不核准
								if (vacationdatapos < vacationframes * 5) {
									Debug.Log("vacationdatapos:" + vacationdatapos + ",allvacationdata:" + allvacationdata.Length) ;
									if (allvacationdata [vacationdatapos] != null) {
										int datapos = vacationdatapos ;
										string curaccountid = bossaccountid ;
										if (allvacationdata [datapos].recordid > 0) {
											addvacationstr = gamedata.workurl + "/workdacar/addrecord.php?" + curaccountid + "&108&" + allvacationdata [datapos].recordid + "&0&" + bosscompanyid ;
											for( j = 0 ; j < 3 ; j ++ ){
												addvacationstr += "&" + curaccountid + "&108&" + allvacationdata [datapos].recordid + "&" + (j+1) + "&" + gamemenuobj [i].labelstr [13+j] ;
											}
											for( j = 0 ; j < 2 ; j ++ ){
												addvacationstr += "&" + curaccountid + "&108&" + allvacationdata [datapos].recordid + "&" + (j+4) + "&" + gamemenuobj [i].labelstr [19+j] ;
											}
											// Field 6 (label 21) is overwritten with today's date
											// as year-month-day without zero padding before it is
											// added.
											j = 2 ;
											gamemenuobj [i].labelstr [19+j] = string.Empty + System.DateTime.Now.Year + "-" + System.DateTime.Now.Month + "-" + System.DateTime.Now.Day ;
											addvacationstr += "&" + curaccountid + "&108&" + allvacationdata [datapos].recordid + "&" + (j+4) + "&" + gamemenuobj [i].labelstr [19+j] ;
											for( j = 0 ; j < 4 ; j ++ ){
												addvacationstr += "&" + curaccountid + "&108&" + allvacationdata [datapos].recordid + "&" + (j+7) + "&" + gamemenuobj [i].labelstr [26+j] ;
											}
											int approve = 1 ;
											if (gamemenuobj [i].pushbtnid == 10) {
												approve = 2 ;
											}
											addvacationstr += "&" + curaccountid + "&108&" + allvacationdata [datapos].recordid + "&" + 11 + "&" + approve ;
											Debug.Log ("addvacationstr:" + addvacationstr);
										}
									}
								}
							}
							// Button 8 shows message 92 when bossaccountid is set and no request
							// or web operation is pending.
							if (gamemenuobj [i].pushbtnid == 8) {
								string curaccountid = bossaccountid ;
								if (bossaccountid.Length != 0 && RunWwwOpId == 0 && addvacationstr.Length == 0 ) {
									Debug.Log("bosscompanyid:" + bosscompanyid);
									addvacationstr = gamedata.workurl + "/workdacar/addrecord.php?" + curaccountid + "&108&-1&0&" + bosscompanyid ;
									for( j = 0 ; j < 3 ; j ++ ){
										addvacationstr += "&" + curaccountid + "&108&-1&" + (j+1) + "&" + gamemenuobj [i].labelstr [13+j] ;
									}
									for( j = 0 ; j < 3 ; j ++ ){
										addvacationstr += "&" + curaccountid + "&108&-1&" + (j+4) + "&" + gamemenuobj [i].labelstr [19+j] ;
									}
									for( j = 0 ; j < 4 ; j ++ ){
										addvacationstr += "&" + curaccountid + "&108&-1&" + (j+7) + "&" + gamemenuobj [i].labelstr [26+j] ;
									}
									addvacationstr += "&" + curaccountid + "&108&-1&" + 11 + "&" + 0 ;
									addvacationstr = string.Empty ;
									MapScreen.systeminfostr = getlanguagestr(92);
									MapScreen.systeminfomode = 1000;
									Debug.Log ("addvacationstr:" + addvacationstr);
								}
							}
						}
						// Slot 17 rows, and slot 9's rows in webmode 1, start at button 21 with
						// ten labels per row. dtpos = (pushbtnid − 21)/10, and the row's first
						// three labels start at labarbegindatapos + dtpos·10. Example: pushbtnid
						// 35 is row 1. A row with an empty first label is ignored.
						if (i == 17 || (webmode == 1 && i == 9 && gamemenuobj [i].pushbtnid >= 21)) {
							//我的行程
							if (gamemenuobj [i].pushbtnid >= 21) {
								int dtpos = (gamemenuobj [i].pushbtnid - 21)/10 ;
									Debug.Log ("員工名單 datapos:" + dtpos + ",openchildmenu:" + openchildmenu + "," + gamemenuobj [i].labelstr [gamemenuobj [i].labarbegindatapos + dtpos*10]);
									if (gamemenuobj [i].labelstr [gamemenuobj [i].labarbegindatapos + dtpos*10].Length > 0) {
										// The three values are copied upper-cased into slots 9,
										// 35, 36 and 40, each at its own label positions.
										gamemenuobj [9].labelstr [11] = string.Empty + gamemenuobj [i].labelstr [gamemenuobj [i].labarbegindatapos + dtpos*10].ToUpper () ;
										gamemenuobj [9].labelstr [13] = string.Empty + gamemenuobj [i].labelstr [gamemenuobj [i].labarbegindatapos + dtpos*10 + 1].ToUpper () ;
										gamemenuobj [9].labelstr [15] = string.Empty + gamemenuobj [i].labelstr [gamemenuobj [i].labarbegindatapos + dtpos*10 + 2].ToUpper () ;
										gamemenuobj [35].labelstr [7] = string.Empty + gamemenuobj [i].labelstr [gamemenuobj [i].labarbegindatapos + dtpos*10].ToUpper () ;
										gamemenuobj [35].labelstr [8] = string.Empty + gamemenuobj [i].labelstr [gamemenuobj [i].labarbegindatapos + dtpos*10 + 1].ToUpper () ;
										gamemenuobj [35].labelstr [9] = string.Empty + gamemenuobj [i].labelstr [gamemenuobj [i].labarbegindatapos + dtpos*10 + 2].ToUpper () ;
										gamemenuobj [36].labelstr [11] = string.Empty + gamemenuobj [i].labelstr [gamemenuobj [i].labarbegindatapos + dtpos*10].ToUpper () ;
										gamemenuobj [36].labelstr [13] = string.Empty + gamemenuobj [i].labelstr [gamemenuobj [i].labarbegindatapos + dtpos*10 + 1].ToUpper () ;
										gamemenuobj [36].labelstr [15] = string.Empty + gamemenuobj [i].labelstr [gamemenuobj [i].labarbegindatapos + dtpos*10 + 2].ToUpper () ;
										gamemenuobj [40].labelstr [11] = string.Empty + gamemenuobj [i].labelstr [gamemenuobj [i].labarbegindatapos + dtpos*10].ToUpper () ;
										gamemenuobj [40].labelstr [13] = string.Empty + gamemenuobj [i].labelstr [gamemenuobj [i].labarbegindatapos + dtpos*10 + 1].ToUpper () ;
										gamemenuobj [40].labelstr [15] = string.Empty + gamemenuobj [i].labelstr [gamemenuobj [i].labarbegindatapos + dtpos*10 + 2].ToUpper () ;
										if (i == 17) {
											gamemenuobj [i].closetype = 2;
											savemenu(i);
											Debug.Log ("開啓子選單:" + openchildmenu);
											// When openchildmenu names a child, that slot opens
											// with this list as root. Slot 40 loads record 109 and
											// the sales report; any other child loads record 103
											// and the month and leave reports. openchildmenu then
											// returns to 0.
											if( openchildmenu > 0 ){
												gamemenuobj [openchildmenu].closetype = 1 ;

												rootmenupos = i ;
												vacationbtnid = gamemenuobj [i].pushbtnid ;
												string daystr = string.Empty + System.DateTime.Now.Year + "-" + System.DateTime.Now.Month + "-" + System.DateTime.Now.Day;
												gamemenuobj [18].labelstr [43] = daystr;
												gamemenuobj [35].labelstr [16] = daystr;
												if (gamemenuobj [18].labelstr [45].Length == 0) {
													gamemenuobj [18].labelstr [45] = string.Empty;
												}
												gamemenuobj [35].labelstr [17] = string.Empty;
												if (gamemenuobj [18].labelstr [47].Length == 0) {
													gamemenuobj [18].labelstr [47] = string.Empty;
												}
												gamemenuobj [35].labelstr [18] = string.Empty;

												if( openchildmenu == 40 ){
													gamedata2.delrecord(109);
													needrecordtypedata = 109 ;
													get103userid = gamemenuobj [40].labelstr [11] ;
													get103companyuserid = string.Empty + gamemenuobj [40].labelstr [13] ;
													get103companyusername = string.Empty + gamemenuobj [40].labelstr [15] ;
													settodaysalesreport () ;
												} else {
													gamedata2.delrecord(103);
													needrecordtypedata = 103 ;
													get103userid = gamemenuobj [35].labelstr [7] ;
													get103companyuserid = string.Empty + gamemenuobj [35].labelstr [8] ;
													get103companyusername = string.Empty + gamemenuobj [35].labelstr [9] ;
													setusermonthreport () ;
													setusermonthvacationreport () ;
												}
												openchildmenu = 0 ;
												Debug.Log ("needrecordtypedata:" + needrecordtypedata);

											} else if( rootmenupos >= 0 ){
												gamemenuobj [rootmenupos].alldontcheckbtn = 0 ;
												gamemenuobj [rootmenupos].closetype = 1 ;
												if( rootmenupos == 9 ){
													if( exmode != 1 ){
														gamemenuobj [9].basepic [0] = gamedata.gamedatapic [205] ;
													} else {
														gamemenuobj [9].basepic [0] = gamedata.gamedatapic [226] ;
													}
												}
												if( rootmenupos == 10 ){
													gamemenuobj[1].closetype = 2 ;
												}
											}
										}
									}
								}
							
							// Button 2 goes up through opensavemenu. With nothing saved, pushbtnid
							// becomes 1 so the home branch below runs in this same call. An
							// oldmenupos of 0 or more clears it again, and oldmenupos then becomes
							// 10.
							if (gamemenuobj [i].pushbtnid == 2) {
								//回上一層
								Debug.Log("回上一層 i:" + i + ",openchildmenu:" + openchildmenu);
								gamemenuobj [i].closetype = 2;
								if (opensavemenu () < 0) {
									//回到主畫面
									gamemenuobj [i].pushbtnid = 1;
								}

								if (oldmenupos >= 0) {
									gamemenuobj [i].pushbtnid = 0;
								}
								oldmenupos = 10 ;
							}
							// Home from slot 17 closes other menus and sets the root to 8 (user)
							// or 10 (boss) with slot 9 hidden. From slot 9 in boss mode the root
							// becomes 12. In boss mode rootmenupos is left at 12 afterwards.
							if (gamemenuobj [i].pushbtnid == 1) {
								gamemenuobj [i].closetype = 2;
								Debug.Log("回主畫面 i:" + i + ",abstomenu9:" + abstomenu9);
								if (i == 17) {
									closeallmenu() ;
									if( bossmode == 0 ){
										rootmenupos = 8 ;
										gamemenuobj [9].closetype = 2 ;
									} else {
										rootmenupos = 10 ;
										gamemenuobj [9].closetype = 2 ;
									}
								} else if( bossmode == 1 ){
									rootmenupos = 12 ;
									closeallmenu() ;
								}
								Debug.Log("回上一層 rootmenupos:" + rootmenupos);
								if( rootmenupos >= 0 ){
									gamemenuobj [rootmenupos].alldontcheckbtn = 0 ;
									gamemenuobj [rootmenupos].closetype = 1 ;
									if( rootmenupos == 10 ){
										gamemenuobj[1].closetype = 2 ;
									}
								}
								if( bossmode == 1 ){
									rootmenupos = 12 ;
								}
								gamemenuobj[i].pushbtnid = 0 ;
							}

							//員工名單
							if (gamemenuobj [i].pushbtnid == 8) {
								// Buttons 8 and 9 page the employee list, clamped to 0 …
								// companyuserframes2 − 1. The extra lower clamp on next covers
								// companyuserframes2 being 0.
								companyuserframepos2 --;
								if (companyuserframepos2 < 0) {
									companyuserframepos2 = 0;
								}
								gamemenuobj [i].labelstr [8] = string.Empty + (companyuserframepos2 + 1);
								setcompanyuserreport(0) ;
								gamemenuobj [i].pushbtnid = 0 ;
							}
							if (gamemenuobj [i].pushbtnid == 9) {
								companyuserframepos2++;
								if (companyuserframepos2 >= companyuserframes2) {
									companyuserframepos2 = companyuserframes2 - 1 ;
								}
								if (companyuserframepos2 < 0) {
									companyuserframepos2 = 0;
								}
								gamemenuobj [i].labelstr [8] = string.Empty +  (companyuserframepos2 + 1);
								setcompanyuserreport(0) ;
								gamemenuobj [i].pushbtnid = 0;
							}
						}
						if (i == 9) {
							//員工名單
							if (gamemenuobj [i].pushbtnid == 17) {
								gamemenuobj [i].alldontcheckbtn = 1 ;
								rootmenupos = 9 ;
								gamemenuobj [17].closetype = 1;
								Debug.Log("員工名單1");
							}
							// Button 14 goes up and, with nothing saved, becomes 12, which the
							// next check handles in this same call.
							if (gamemenuobj [i].pushbtnid == 14) {
								gamemenuobj [i].closetype = 2;
								if (opensavemenu () < 0) {
									gamemenuobj [i].pushbtnid = 12;
								}
							}
							// Button 12 opens slot 12 in boss mode or slot 8 in user mode, then
							// leaves rootmenupos at 3 and closes other menus.
							if (gamemenuobj [i].pushbtnid == 12) {
								//回主功能畫面
								gamemenuobj [i].closetype = 2;
								if( bossmode == 1 ){
									rootmenupos = 12 ;
								} else {
									rootmenupos = 8 ;
								}
								Debug.Log("rootmenupos:" + rootmenupos);
								if( rootmenupos >= 0 ){
									gamemenuobj [rootmenupos].closetype = 1 ;
									if( rootmenupos == 10 ){
										gamemenuobj[1].closetype = 2 ;
									}
								}
								rootmenupos = 3 ;
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 13) {
								gamemenuobj [i].alldontcheckbtn = 1 ;
								rootmenupos = 9 ;
								gamemenuobj [17].closetype = 1;
								Debug.Log("員工名單2");
							}
						}
						if (i == 15) {
							//目前位置
							if (gamemenuobj [i].pushbtnid == 12) {
								gamemenuobj [i].closetype = 2;
								if( rootmenupos >= 0 ){
									gamemenuobj [rootmenupos].closetype = 1 ;
									if( rootmenupos == 10 ){
										gamemenuobj[1].closetype = 2 ;
									}
								}
								rootmenupos = 3 ;
							}
						}
						if ( i == 33 ) {
							//考勤點設定
							if (gamemenuobj [i].pushbtnid == 1) {
								//返回(目前休假時段畫面)
								gamemenuobj [i].closetype = 2;
								rootmenupos = 8 ;
								gamemenuobj [rootmenupos].closetype = 1 ;
							}
							if (gamemenuobj [i].pushbtnid == 2) {
								//回上一層
								gamemenuobj [i].closetype = 2;
								if (opensavemenu () < 0) {
									gamemenuobj [8].closetype = 1 ;
								}
								gamemenuobj [i].pushbtnid = 0;
							}
							if (gamemenuobj [i].pushbtnid == 21 && MapScreen.setcalendar == 0) {
								//日期
								MapScreen.setcalendar = 1;
								MapScreen.setcalendartype = 1 ;
								MapScreen.CalendarSetYear = System.DateTime.Now.Year ;
								MapScreen.CalendarSetMonth = System.DateTime.Now.Month ;
								MapScreen.CalendarSetDay = System.DateTime.Now.Day ;
							}
							// Button 4 submits a new request with recordid −1. Fields 1–3 come
							// from labels 13–15, 4–6 from 19–21 and 7–10 from 26–29, and field 11
							// is 0. It needs bossaccountid, no pending web operation and an empty
							// addvacationstr.
							if (gamemenuobj [i].pushbtnid == 4) {
								//送出休假申請單
								Debug.Log("bossaccountid:" + bossaccountid + ",selfcreatecompanyid:" + selfcreatecompanyid);
								string curaccountid = bossaccountid ;
								if (bossaccountid.Length != 0 && RunWwwOpId == 0 && addvacationstr.Length == 0 ) {
									Debug.Log("bosscompanyid:" + bosscompanyid);
									addvacationstr = gamedata.workurl + "/workdacar/addrecord.php?" + curaccountid + "&108&-1&0&" + bosscompanyid ;
									for( j = 0 ; j < 3 ; j ++ ){
										addvacationstr += "&" + curaccountid + "&108&-1&" + (j+1) + "&" + gamemenuobj [i].labelstr [13+j] ;
									}									
									for( j = 0 ; j < 3 ; j ++ ){
										addvacationstr += "&" + curaccountid + "&108&-1&" + (j+4) + "&" + gamemenuobj [i].labelstr [19+j] ;
									}									
									for( j = 0 ; j < 4 ; j ++ ){
										addvacationstr += "&" + curaccountid + "&108&-1&" + (j+7) + "&" + gamemenuobj [i].labelstr [26+j] ;
									}
									addvacationstr += "&" + curaccountid + "&108&-1&" + 11 + "&" + 0 ;
									Debug.Log ("addvacationstr:" + addvacationstr);
									MapScreen.systeminfostr = getlanguagestr(92);//"送出休假申請單通知";
									MapScreen.systeminfomode = 1000;
								}
							}
						}
						if (i == 28) {
							//休假狀態列表
							if (gamemenuobj [i].pushbtnid == 1) {
								//返回(目前休假時段畫面)
								gamemenuobj [i].closetype = 2;
								if( bossmode > 0 ){
									rootmenupos = 10 ;
								} else {
									rootmenupos = 8 ;
								}
								gamemenuobj [rootmenupos].closetype = 1 ;
								gamemenuobj [i].pushbtnid = 0;
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 2) {
								//回上一層
								gamemenuobj [i].closetype = 2;
								if (opensavemenu () < 0) {
									gamemenuobj [34].closetype = 1 ;
								}
								gamemenuobj [i].pushbtnid = 0;
							}
							// Buttons 3 to 7 pick one of five rows: vacationdatapos =
							// vacationframepos·5 + (pushbtnid − 3). Example: page index 1 and
							// button 5 give 7. The position must be within the page count and
							// allvacationdata before slot 29 opens for it.
							if (gamemenuobj [i].pushbtnid >= 3 && gamemenuobj [i].pushbtnid <= 7) {
								//開啟休假時段
								vacationdatapos = vacationframepos * 5 + gamemenuobj [i].pushbtnid - 3;
								if (vacationdatapos < vacationframes * 5 && vacationdatapos>=0 && allvacationdata.Length>vacationdatapos) {
									Debug.Log("vacationdatapos:" + vacationdatapos + ",allvacationdata:" + allvacationdata.Length) ;
									if (allvacationdata [vacationdatapos] != null) {
										renewvacationmenu () ;
									}
									gamemenuobj [i].closetype = 2;
									rootmenupos = 28 ;
									gamemenuobj [29].closetype = 1;
									gamemenuobj [i].pushbtnid = 0;
									savemenu(i);
								}
							}
							// Paging is clamped, and the extra lower clamp on next covers
							// vacationframes being 0.
							if (gamemenuobj [i].pushbtnid == 8) {
								//前一頁
								vacationframepos--;
								if (vacationframepos < 0) {
									vacationframepos = 0;
								}
								gamemenuobj [i].labelstr [8] = string.Empty +  (vacationframepos + 1);
								renewvacationlistmenu ();
							}
							if (gamemenuobj [i].pushbtnid == 9) {
								//下一頁
								vacationframepos++;
								if (vacationframepos >= vacationframes) {
									vacationframepos = vacationframes - 1 ;
								}
								if (vacationframepos < 0) {
									vacationframepos = 0;
								}
								gamemenuobj [i].labelstr [8] = string.Empty +  (vacationframepos + 1);
								renewvacationlistmenu ();
							}
						}
						if (i == 40) {
							//業務日報表
							if (gamemenuobj [i].pushbtnid == 12) {
								gamemenuobj [i].closetype = 2;
								if (webmode == 1) {
									rootmenupos = 10 ;
								}
								if (rootmenupos >= 0) {
									gamemenuobj [rootmenupos].closetype = 1;
									if( rootmenupos == 10 ){
										gamemenuobj[1].closetype = 2 ;
									}
									rootmenupos = -1 ;
								} else {
									gamemenuobj [3].closetype = 1;
									Debug.Log ("7gamemenuobj [3].closetype = 1");
								}
								gamemenuobj [i].pushbtnid = 0;
								get103userid = string.Empty ;
								Debug.Log ("rootmenupos:" + rootmenupos);
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 2) {
								Debug.Log ("openchildmenu:" + openchildmenu);
								gamemenuobj [i].closetype = 2;
								openchildmenu = i ;
								if( opensavemenu() < 0 && bossmode > 0 ) {
									gamemenuobj [10].closetype = 1;
								}
								gamemenuobj [i].pushbtnid = 0;
							}
							int adddays = 0 ;
							if (gamemenuobj [i].pushbtnid == 18) {
								adddays = -1;
							}
							if (gamemenuobj [i].pushbtnid == 19) {
								if ( SalesTodayReportDateTime.Day < System.DateTime.Now.Day ||
								    SalesTodayReportDateTime.Month < System.DateTime.Now.Month ||
								    SalesTodayReportDateTime.Year < System.DateTime.Now.Year) {
									adddays = 1;
								}
							}
							if (adddays != 0) {
								SalesTodayReportDateTime = new System.DateTime(
									SalesTodayReportDateTime.AddDays(adddays).Year,
									SalesTodayReportDateTime.AddDays(adddays).Month,
									SalesTodayReportDateTime.AddDays(adddays).Day,
									System.DateTime.Now.Hour,
									System.DateTime.Now.Minute,
									System.DateTime.Now.Second,
									System.DateTime.Now.Millisecond,
									System.DateTime.Now.Kind);
								gamemenuobj [i].labelstr [18] = string.Empty + SalesTodayReportDateTime.Year + "-" + SalesTodayReportDateTime.Month + "-" + SalesTodayReportDateTime.Day;
								Debug.Log("SalesTodayReportDateTime.Day:" + SalesTodayReportDateTime.Day) ;
								settodaysalesreport ();
							}
							if (gamemenuobj [i].pushbtnid == 13) {
								salestodayreportframepos--;
								if (salestodayreportframepos < 0) {
									salestodayreportframepos = salestodayreportframes - 1;
								}
								settodaysalesreport ();
								gamemenuobj [i].labelstr [16] = string.Empty + (salestodayreportframepos + 1);
							}
							if (gamemenuobj [i].pushbtnid == 14) {
								salestodayreportframepos++;
								if (salestodayreportframepos >= salestodayreportframes) {
									salestodayreportframepos = 0;
								}
								settodaysalesreport ();
								gamemenuobj [i].labelstr [16] = string.Empty + (salestodayreportframepos + 1);
							}
							// Row and column decode as in slot 43. Column 3 views entry 0, column
							// 6 views entry 1, and any other column adds the row as a sales
							// clock-in point.
							if (gamemenuobj [i].pushbtnid > 30) {
								int datapos = (gamemenuobj [i].pushbtnid - 30)/10;
								datapos = salestodayreportframepos * 10 + datapos ;
								int datapos2 = (gamemenuobj [i].pushbtnid - 30)%10;
								if (datapos2 == 3) {
									datapos2 = 0;
								} else if (datapos2 == 6) {
									datapos2 = 1 ;
								} else {
									//加入業務打卡點
									datapos2 = 2 ;
									string addlonlat = string.Empty ;
									Debug.Log("datapos :" + datapos) ;
									// The point string is lon, lat, beacon and WiFi joined by "x".
									// It comes from entry 0 when that has a latitude, otherwise
									// from entry 1. A missing beacon or WiFi leaves an empty part,
									// as in "121.5x25.0xx".
									if (allsalesdacardata [datapos].datalat [0].Length > 0) {
										addlonlat = string.Empty + allsalesdacardata [datapos].datalon [0] + "x" + allsalesdacardata [datapos].datalat [0] ;
										Debug.Log("1addlonlat :" + addlonlat) ;
										if (allsalesdacardata [datapos].databeacon [0].Length > 0) {
											addlonlat = addlonlat + "x" + allsalesdacardata [datapos].databeacon [0] ;
										} else {
											addlonlat = addlonlat + "x" ;
										}
										if (allsalesdacardata [datapos].datawifi [0].Length > 0) {
											addlonlat = addlonlat + "x" + allsalesdacardata [datapos].datawifi [0] ;
										} else {
											addlonlat = addlonlat + "x" ;
										}
										Debug.Log("1-2 addlonlat :" + addlonlat) ;
									} else {
										addlonlat = string.Empty + allsalesdacardata [datapos].datalon [1] + "x" + allsalesdacardata [datapos].datalat [1] ;
										Debug.Log("2addlonlat :" + addlonlat) ;
										if (allsalesdacardata [datapos].databeacon [1].Length > 0) {
											addlonlat = addlonlat + "x" + allsalesdacardata [datapos].databeacon [1] ;
										} else {
											addlonlat = addlonlat + "x" ;
										}
										if (allsalesdacardata [datapos].datawifi [1].Length > 0) {
											addlonlat = addlonlat + "x" + allsalesdacardata [datapos].datawifi [1] ;
										} else {
											addlonlat = addlonlat + "x" ;
										}
										Debug.Log("2-2addlonlat :" + addlonlat) ;
									}
									// A non-zero result from addsalesdacarpoint drops cached
									// record 110 and rebuilds the point list. Zero shows message
									// 129.
									int addok = addsalesdacarpoint (addlonlat) ;
									if (addok != 0) {
										gamedata2.delrecord(110);
										setsalesdacarpoint();
									} else {
										MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
										MapScreen.systeminfostr = getlanguagestr(129);
										MapScreen.systeminfomode = 1000;
									}
								}
								Debug.Log("datapos:" + datapos + ",datapos2:" + datapos2) ;
								// Only the two view columns open a map. The add column sets
								// datapos2 to 2, which skips this.
								if (datapos2 < 2) {
									//檢視地圖
									string URL = "http://maps.googleapis.com/maps/api/staticmap" ;
									URL = URL + "?center=" + allsalesdacardata [datapos].datalat [datapos2] + "," + allsalesdacardata [datapos].datalon [datapos2];
									URL = URL + "&markers=" + allsalesdacardata [datapos].datalat [datapos2] + "," + allsalesdacardata [datapos].datalon [datapos2];
									URL = URL + "&zoom=15&size=640x370&maptype=roadmap&sensor=false";

									URL = "http://maps.google.com/maps?q=location@" + allsalesdacardata [datapos].datalat [datapos2] + "," + allsalesdacardata [datapos].datalon [datapos2];
									Application.OpenURL (URL);
									openurl = 2 ;
									Debug.Log("mapUrl:" + URL + ",datatime:" + allsalesdacardata [datapos].datatime [datapos2]);
								}
							}
						}
						if (i == 39) {
							//業務月報表
							if (gamemenuobj [i].pushbtnid == 9) {
								MapScreen.setcalendar = 1;
								int.TryParse (gamemenuobj [i].labelstr [7], out MapScreen.CalendarSetYear);
								int.TryParse (gamemenuobj [i].labelstr [8], out MapScreen.CalendarSetMonth);
								MapScreen.CalendarSetDay = System.DateTime.Now.Day ;
								gamemenuobj [i].pushbtnid = 0;
							}
							if (gamemenuobj [i].pushbtnid == 12 || gamemenuobj [i].pushbtnid == 2) {
								gamemenuobj [i].closetype = 2;
								if (webmode == 1) {
									rootmenupos = 10 ;
								}
								if (rootmenupos >= 0) {
									gamemenuobj [rootmenupos].closetype = 1;
									if( rootmenupos == 10 ){
										gamemenuobj[1].closetype = 2 ;
									}
									rootmenupos = -1 ;
								} else {
									gamemenuobj [3].closetype = 1;
									Debug.Log ("7gamemenuobj [3].closetype = 1");
								}
								gamemenuobj [i].pushbtnid = 0;
								get103userid = string.Empty ;
								Debug.Log ("rootmenupos:" + rootmenupos);
								closeallmenu();
							}
							// Button 18 opens the employee list with openchildmenu 40, so a pick
							// opens the sales daily report slot 40.
							if (gamemenuobj [i].pushbtnid == 18) {
								savemenu(i);
								setcompanyuserreport(1);
								needrecordtypedata = 104 ;
								Debug.Log ("lastrecvcompanyid:" + lastrecvcompanyid + "," + companyid);
								rootmenupos = i;
								gamemenuobj [i].closetype = 2;
								gamemenuobj [17].closetype = 1;
								openchildmenu = 40 ;
								Debug.Log ("業務報表");
								if (gamemenuobj [i].btnstr[gamemenuobj [i].pushbtnid-1].Length > 0 ){
									gamemenuobj [11].labelstr[1] = gamemenuobj [i].btnstr[gamemenuobj [i].pushbtnid-1] ;
								}
							}
							// Export mirrors slot 16's button 8 but uses saverecordfile5.php and
							// stages type 1.
							if (gamemenuobj [i].pushbtnid == 8) {
								//匯出
								string companyidstr = gamemenuobj [1].labelstr [31];
								string url = string.Empty;
								if (bossaccountid.Length != 0) {
									companyidstr = bosscompanyid;
								}
								int year = System.DateTime.Now.Date.Year ;
								int month = System.DateTime.Now.Date.Month ;
								string idstr = string.Empty;
								Debug.Log("VIPType:" + VIPType);
								if (VIPType <= 0) {
									MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
									MapScreen.systeminfostr = getlanguagestr(133);
									MapScreen.systeminfomode = 1000;
								} else if (companyvipdays > 0) {
									if (gamemenuobj [i].labelstr [7].Length > 0 && gamemenuobj [i].labelstr [8].Length > 0) {
										year = -1 ;
										month = -1 ;
										int.TryParse (gamemenuobj [i].labelstr [7], out year);
										int.TryParse (gamemenuobj [i].labelstr [8], out month);
										if (year > 2014 && month > 0 && month <= 12) {
											idstr = string.Empty + companyidstr.ToUpper() + "_" + year + string.Format ("{0:00}", month) + ".csv" ;
										}
									}
									if (idstr.Length == 0) {
										MapScreen.systeminfostr = "年月輸入錯誤";
										MapScreen.systeminfomode = 1000;
									}
								} else {
									MapScreen.systeminfostr = "非VIP無法輸出報表";
									MapScreen.systeminfomode = 1000;
								}
								if (idstr.Length > 0) {
									url = gamedata.workurl + "/workdacar/saverecordfile5.php?" + companyidstr.ToUpper() + "&" + idstr;
									Debug.Log (url);
									string[] urlstr = url.Split ("?"[0]);
									if (urlstr != null && urlstr.Length == 2) {
										string str = StringCode.encodebase64str (urlstr [1]);
										url = urlstr [0] + "?" + str;
									}
									if (monthexportop == 0) {
										monthexportfilename = string.Empty + idstr ;
										monthexportop = 1 ;
										monthexportrunurl = string.Empty + url ;
										monthexporttype = 1 ;
									}
								}
							}
						}
						if (i == 38) {
							//業務打卡點鎖定
							if (gamemenuobj [i].pushbtnid == 1 || gamemenuobj [i].pushbtnid == 2) {
								gamemenuobj [i].closetype = 2;
								if( bossmode > 0 ){
									rootmenupos = 10 ;
								} else {
									rootmenupos = 8 ;
								}
								gamemenuobj [rootmenupos].closetype = 1 ;
								Debug.Log ("業務打卡點鎖定 exit rootmenupos:" + rootmenupos);
								gamemenuobj [i].pushbtnid = 0;
								closeallmenu();
							}
							// Button 10 sets rootmenupos 38 and queues press 121 on slot 1 for a
							// later call.
							if (gamemenuobj [i].pushbtnid == 10) {
								rootmenupos = 38 ;
								gamemenuobj[1].pushbtnid = 121 ;
							}
							// Slot 14's label 40 holds two on/off flags as "a:b". Buttons 6 and 7
							// flip the first or second half between "1" and "0" and set the
							// matching picture and caption, "2000m" for on and "100m" for off.
							// Text without ':' counts as both halves equal to the whole, so "1"
							// becomes "0:1" after button 6.
							if (gamemenuobj [i].pushbtnid == 6) {
								Debug.Log("gamemenuobj[14].labelstr[40]:" + gamemenuobj[14].labelstr[40]) ;
								string[] onoff = gamemenuobj[14].labelstr[40].Split(":"[0]) ;
								if(onoff == null || onoff.Length<=1) {
									onoff = new string[2] ;
									onoff[0] = gamemenuobj[14].labelstr[40] ;
									onoff[1] = gamemenuobj[14].labelstr[40] ;
								}
								if (onoff[0].IndexOf("1") >= 0) {
									onoff[0] = "0" ;
									gamemenuobj [38].btnpic [15] = gamedata.gamedatapic [179];
									gamemenuobj [38].labelstr[17] = "100m" ;
								} else {
									onoff[0] = "1" ;
									gamemenuobj [38].btnpic [15] = gamedata.gamedatapic [178];
									gamemenuobj [38].labelstr[17] = "2000m" ;
								}
								gamemenuobj [14].labelstr [40] = string.Empty + onoff[0] + ":" + onoff[1] ;
								Debug.Log("gamemenuobj[14].labelstr[40]:" + gamemenuobj[14].labelstr[40]) ;
							}
							if (gamemenuobj [i].pushbtnid == 7) {
								Debug.Log("gamemenuobj[14].labelstr[40]:" + gamemenuobj[14].labelstr[40]) ;
								string[] onoff = gamemenuobj[14].labelstr[40].Split(":"[0]) ;
								if(onoff == null || onoff.Length<=1) {
									onoff = new string[2] ;
									onoff[0] = gamemenuobj[14].labelstr[40] ;
									onoff[1] = gamemenuobj[14].labelstr[40] ;
								}
								if (onoff[1].IndexOf("1") >= 0) {
									onoff[1] = "0" ;
									gamemenuobj [38].btnpic [18] = gamedata.gamedatapic [179];
									gamemenuobj [38].labelstr[19] = "100m" ;
								} else {
									onoff[1] = "1" ;
									gamemenuobj [38].btnpic [18] = gamedata.gamedatapic [178];
									gamemenuobj [38].labelstr[19] = "2000m" ;
								}
								gamemenuobj [14].labelstr [40] = string.Empty + onoff[0] + ":" + onoff[1] ;
								Debug.Log("gamemenuobj[14].labelstr[40]:" + gamemenuobj[14].labelstr[40]) ;
							}
						}
						if (i == 37) {
							//業務打卡點設定
							if (gamemenuobj [i].pushbtnid == 1 || gamemenuobj [i].pushbtnid == 2) {
								gamemenuobj [i].closetype = 2;
								if( bossmode > 0 ){
									rootmenupos = 10 ;
								} else {
									rootmenupos = 8 ;
								}
								gamemenuobj [rootmenupos].closetype = 1 ;
								Debug.Log ("業務打卡點設定 exit rootmenupos:" + rootmenupos);
								gamemenuobj [i].pushbtnid = 0;
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 13) {
								salesareaframepos--;
								if (salesareaframepos < 0) {
									salesareaframepos = salesareaframes - 1;
								}
								gamemenuobj [i].labelstr [16] = string.Empty + (salesareaframepos + 1);
								setsalesdacarpoint();
							}
							if (gamemenuobj [i].pushbtnid == 14) {
								salesareaframepos++;
								if (salesareaframepos >= salesareaframes) {
									salesareaframepos = 0;
								}
								gamemenuobj [i].labelstr [16] = string.Empty + (salesareaframepos + 1);
								setsalesdacarpoint();
							}
							// Button 3 saves edits and drops record 110 when updatesalesdacarpoint
							// produced an update URL.
							if (gamemenuobj [i].pushbtnid == 3) {
								Debug.Log ("確認修改");
								updatesalesdacarpoint();
								if (addsales110url.Length > 0) {
									gamedata2.delrecord(110);
								}
								setsalesdacarpoint();
							}
							// Buttons from 101 come five per row: row = (pushbtnid − 101)/5 plus
							// five per page, action = (pushbtnid − 101)%5. Action 2 blanks labels
							// (20 + row%5)·5 + 1 and + 2 and shows a confirmation hint. Example:
							// pushbtnid 108 on page 2 gives row 11, action 2, labels 106 and 107.
							if (gamemenuobj [i].pushbtnid >= 100) {
								int datapos = (gamemenuobj [i].pushbtnid - 101)/5 + salesareaframepos * 5 ;
								int datatype = (gamemenuobj [i].pushbtnid - 101)%5 ;
								Debug.Log("datapos:" + datapos + ",datatype:" + datatype) ;
								if (datatype == 2) {
									//刪除
									gamemenuobj [i].labelstr [(20 + datapos % 5) * 5 + 1] = string.Empty;
									gamemenuobj [i].labelstr [(20 + datapos % 5) * 5 + 2] = string.Empty;
									MapScreen.systeminfoclosetime = gametime.nowgametime + 5;
									MapScreen.systeminfostr = "若確定要刪除請按[" + getlanguagestr(112) + "]";
									MapScreen.systeminfostr = string.Empty + getlanguagestr(158) + getlanguagestr(112) + "]";
									MapScreen.systeminfomode = 1000;
								} else if (datatype == 1) {
									Debug.Log ("開啟地圖");
									int hasrecord = 1 ;
									// The map needs at least 111 records so that index 110 exists.
									// The row's field 2 reads "lon x lat …", so lonlat[1] is used
									// as latitude and lonlat[0] as longitude.
									if (gamedata2.allrecordname == null || gamedata2.allrecordname.Count < 111) {
										hasrecord = 0 ;
									}
									if (gamedata2.allrecord == null || gamedata2.allrecord.Count < 111) {
										hasrecord = 0 ;
									}
									if (hasrecord > 0) {
										recordclass record110 = gamedata2.allrecord [110];
										if (record110 != null && record110.recorddata != null && record110.recorddata.Count > 0 && bossaccountid.Length != 0 && RunWwwOpId == 0 && addsales110url.Length == 0) {
											recorddataclass recorddata = record110.recorddata [datapos];
											string[] lonlat = recorddata.fielddata [2].Split ("x"[0]);
											if (lonlat != null && lonlat.Length >= 2) {
												string URL = "http://maps.googleapis.com/maps/api/staticmap" ;
												URL = URL + "?center=" + lonlat [1] + "," + lonlat [0];
												URL = URL + "&markers=" + lonlat [1] + "," + lonlat [0];
												URL = URL + "&zoom=15&size=640x370&maptype=roadmap&sensor=false";

												URL = "http://maps.google.com/maps?q=location@" + lonlat [1] + "," + lonlat [0];
												Application.OpenURL (URL);
												openurl = 2 ;
											}
										}
									}
								}
							}
						}
						if (i == 36) {
							//補打卡
							if (gamemenuobj [i].pushbtnid == 12) {
								gamemenuobj [i].closetype = 2;
								if( bossmode > 0 ){
									rootmenupos = 10 ;
								} else {
									rootmenupos = 8 ;
								}
								gamemenuobj [rootmenupos].closetype = 1 ;
								gamemenuobj [i].pushbtnid = 0;
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 13) {
								gamemenuobj [i].closetype = 2;
								if (opensavemenu () < 0) {
									gamemenuobj [17].closetype = 1 ;
								}
								gamemenuobj [i].pushbtnid = 0;
								openchildmenu = i ;
							}
							// Buttons 18 and 19 shift ReDaCarDateTime the same way the report
							// dates shift, with forward moves allowed only before today.
							int adddays = 0 ;
							if (gamemenuobj [i].pushbtnid == 18) {
								adddays = -1;
							}
							if (gamemenuobj [i].pushbtnid == 19) {
								Debug.Log("ReDaCarDateTime.Day:" + ReDaCarDateTime.Day + ",System.DateTime.Now.Day:" + System.DateTime.Now.Day);
								if ( ReDaCarDateTime.Day < System.DateTime.Now.Day ||
								    ReDaCarDateTime.Month < System.DateTime.Now.Month ||
								    ReDaCarDateTime.Year < System.DateTime.Now.Year) {
									adddays = 1;
								}
							}
							if (adddays != 0) {
								ReDaCarDateTime = new System.DateTime(
									ReDaCarDateTime.AddDays(adddays).Year,
									ReDaCarDateTime.AddDays(adddays).Month,
									ReDaCarDateTime.AddDays(adddays).Day,
									System.DateTime.Now.Hour,
									System.DateTime.Now.Minute,
									System.DateTime.Now.Second,
									System.DateTime.Now.Millisecond,
									System.DateTime.Now.Kind);
								gamemenuobj [i].labelstr [18] = string.Empty + ReDaCarDateTime.Year + "-" + ReDaCarDateTime.Month + "-" + ReDaCarDateTime.Day;
								Debug.Log("TodayReportDateTime.Day:" + TodayReportDateTime.Day);
							}
							// Buttons 2 to 7 check the time in slot 36's labels 20–22: hour 0–23,
							// minute and second 0–59. Valid values are padded to two digits, so
							// "7" becomes "07".
							if (gamemenuobj [i].pushbtnid >= 2 && gamemenuobj [i].pushbtnid <= 7) {
								int hourvalue = -1 ;
								int minvalue = -1 ;
								int secvalue = -1 ;
								Debug.Log("old hourvalue:" + gamemenuobj [36].labelstr [20] + ",minvalue:" + gamemenuobj [36].labelstr [21] + ",secvalue:" + gamemenuobj [36].labelstr [22]);
								bool result0 = int.TryParse (gamemenuobj [36].labelstr [20], out hourvalue);
								bool result1 = int.TryParse (gamemenuobj [36].labelstr [21], out minvalue);
								bool result2 = int.TryParse (gamemenuobj [36].labelstr [22], out secvalue);
								Debug.Log("hourvalue:" + hourvalue + ",minvalue:" + minvalue + ",secvalue:" + secvalue);
								Debug.Log("result0:" + result0 + "," + result1 + "," + result2);
								if (!result0 || !result1 || !result2 || hourvalue < 0 || hourvalue > 23 || minvalue < 0 || minvalue > 59 || secvalue < 0 || secvalue > 59) {
									MapScreen.systeminfoclosetime = gametime.nowgametime + 5;
									MapScreen.systeminfostr = getlanguagestr(134);
									MapScreen.systeminfomode = 1000;
								} else {
									gamemenuobj [36].labelstr [20] = string.Format ("{0:00}", hourvalue);
									gamemenuobj [36].labelstr [21] = string.Format ("{0:00}", minvalue);
									gamemenuobj [36].labelstr [22] = string.Format ("{0:00}", secvalue);
								}
								// With no message up, a confirmation opens with systeminfomode
								// 2200 + pushbtnid, for example 2203 for button 3. An invalid time
								// has already set message 134 with mode 1000, which skips this.
								if (MapScreen.systeminfomode == 0) {
									MapScreen.systeminfoclosetime = 0 ;
									MapScreen.systeminfomode = 2200 + gamemenuobj [i].pushbtnid ;
									MapScreen.systeminfostr = string.Empty + getlanguagestr(108) + " " + getbtnshowstr2(gamemenuobj [i].pushbtnid - 2) + " ?";
									MapScreen.systeminfopushbtnmode = 0 ;
								}
								gamemenuobj [i].pushbtnid = 0;
							}
						}
						if (i == 35) {
							//考勤備註
							if (gamemenuobj [i].pushbtnid == 1) {
								gamemenuobj [i].closetype = 2;
								if( bossmode > 0 ){
									rootmenupos = 10 ;
								} else {
									rootmenupos = 8 ;
								}
								gamemenuobj [rootmenupos].closetype = 1 ;
								Debug.Log ("考勤備註 exit rootmenupos:" + rootmenupos);
								gamemenuobj [i].pushbtnid = 0;
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 2) {
								gamemenuobj [i].closetype = 2;
								opensavemenu ();
								gamemenuobj [i].pushbtnid = 0;
								openchildmenu = i ;
								Debug.Log ("考勤備註 回上一層 openchildmenu:" + openchildmenu);
							}
							// Buttons 18 and 19 page the notes with wrap-around, then refresh
							// through SetmenuLanguage(10) and setusermonthnotemenu.
							if (gamemenuobj [i].pushbtnid == 18) {
								bossnotemenuframepos--;
								if (bossnotemenuframepos < 0) {
									bossnotemenuframepos = bossnotemenuframes - 1;
								}
								gamemenuobj [i].labelstr [19] = string.Empty +  (bossnotemenuframepos + 1);
								SetmenuLanguage (10);
								setusermonthnotemenu ();
							}
							if (gamemenuobj [i].pushbtnid == 19) {
								bossnotemenuframepos++;
								if (bossnotemenuframepos >= bossnotemenuframes) {
									bossnotemenuframepos = 0;
								}
								gamemenuobj [i].labelstr [19] = string.Empty +  (bossnotemenuframepos + 1);
								SetmenuLanguage (10);
								setusermonthnotemenu ();
							}
							// Button 16 needs both labels 17 and 18. It copies the user and date
							// fields into slot 18 and presses its button 2, which runs on a later
							// call because slot 18 comes earlier in the loop.
							if (gamemenuobj [i].pushbtnid == 16) {
								if (gamemenuobj [i].labelstr [17].Length > 0 && gamemenuobj [i].labelstr [18].Length > 0) {
									Debug.Log ("gamemenuobj[18]:" + gamemenuobj [18].closetype + ",runwwwopid:" + RunWwwOpId + "," + WwwObject.nowwww + "," + doaddvacation + "," + gamemenuobj [36].closetype);
									gamemenuobj [18].labelstr [9] = gamemenuobj [i].labelstr [7];
									gamemenuobj [18].labelstr [6] = gamemenuobj [i].labelstr [8];
									gamemenuobj [18].labelstr [7] = gamemenuobj [i].labelstr [9];
									gamemenuobj [18].labelstr [43] = gamemenuobj [i].labelstr [16];
									gamemenuobj [18].labelstr [45] = gamemenuobj [i].labelstr [17];
									gamemenuobj [18].labelstr [47] = gamemenuobj [i].labelstr [18];
									gamemenuobj [18].pushbtnid = 2 ;
								} else {
									MapScreen.systeminfostr = string.Empty + getlanguagestr(137);
									MapScreen.systeminfomode = 1000;
								}
							}
							// Rows from button 21 use three buttons each: delpos = page·5 +
							// (pushbtnid − 21)/3, and slot 18 gets pushbtnid 101 + delpos·10.
							// Example: pushbtnid 27 on page 1 gives delpos 7 and 171. Slot 18's
							// handler keeps values above 100 with continue.
							if (gamemenuobj [i].pushbtnid >= 21) {
								gamemenuobj [18].labelstr [9] = gamemenuobj [i].labelstr [7];
								gamemenuobj [18].labelstr [6] = gamemenuobj [i].labelstr [8];
								gamemenuobj [18].labelstr [7] = gamemenuobj [i].labelstr [9];
								gamemenuobj [18].labelstr [43] = gamemenuobj [i].labelstr [16];
								gamemenuobj [18].labelstr [45] = gamemenuobj [i].labelstr [17];
								gamemenuobj [18].labelstr [47] = gamemenuobj [i].labelstr [18];
								int delpos = bossnotemenuframepos * 5 + (gamemenuobj [i].pushbtnid - 21) / 3 ;
								gamemenuobj [18].pushbtnid = 101 + delpos * 10 ;
								Debug.Log ("delpos:" + delpos + ",vacationlisttime[delpos]:" + vacationlisttime [delpos]);
								Debug.Log ("gamemenuobj[18].closetype:" + gamemenuobj [18].closetype + ",delpos:" + delpos);
							}
							// Button 17 opens the calendar at the "year-month-day" in label 16
							// when it has three parts.
							if (gamemenuobj [i].pushbtnid == 17) {
								//日期
								string[] daystr = gamemenuobj [i].labelstr [16].Split ("-"[0]);
								if (daystr != null && daystr.Length >= 3) {
									MapScreen.setcalendar = 1;
									MapScreen.setcalendartype = 1 ;
									int.TryParse (daystr [0], out MapScreen.CalendarSetYear);
									int.TryParse (daystr [1], out MapScreen.CalendarSetMonth);
									int.TryParse (daystr [2], out MapScreen.CalendarSetDay);
								}
							}
						}
						if (i == 34) {
							//面試人員休假狀態
							if (gamemenuobj [i].pushbtnid == 1) {
								//返回(目前休假時段畫面)
								gamemenuobj [i].closetype = 2;
								if( bossmode > 0 ){
									rootmenupos = 10 ;
								} else {
									rootmenupos = 8 ;
								}
								gamemenuobj [rootmenupos].closetype = 1 ;
								gamemenuobj [i].pushbtnid = 0;
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 2) {
								//回上一層
								gamemenuobj [i].closetype = 2;
								gamemenuobj [10].closetype = 1 ;
								gamemenuobj [i].pushbtnid = 0;
								oldmenupos = 12 ;
							}
							// Buttons 3 and 5 open the employee list with child 35 or 36, and 4
							// opens leave list 28 requesting record 108. Each of these hides slots
							// 8, 9 and 10 and saves this slot.
							if (gamemenuobj [i].pushbtnid == 3) {
								//開啟考勤列表
								openchildmenu = 35 ;
								gamemenuobj [17].closetype = 1;
								rootmenupos = i ;
								oldmenupos = 34 ;
								savemenu(i);

								gamemenuobj [i].closetype = 2;
								gamemenuobj [8].closetype = 2 ;
								gamemenuobj [10].closetype = 2 ;
								gamemenuobj [9].closetype = 2 ;
							}
							if (gamemenuobj [i].pushbtnid == 4 && gamemenuobj[28] != null ) {
								//開啟休假清單
								gamemenuobj [i].closetype = 2;
								rootmenupos = i ;
								gamemenuobj [28].closetype = 1;
								gamemenuobj [8].closetype = 2 ;
								gamemenuobj [10].closetype = 2 ;
								gamemenuobj [9].closetype = 2 ;
								needrecordtypedata = 108 ;
								savemenu(i);
							}
							if (gamemenuobj [i].pushbtnid == 5) {
								//開啟營業額人員
								openchildmenu = 36 ;
								gamemenuobj [17].closetype = 1;
								rootmenupos = i ;
								gamemenuobj [i].closetype = 2;
								gamemenuobj [8].closetype = 2 ;
								gamemenuobj [10].closetype = 2 ;
								gamemenuobj [9].closetype = 2 ;
								savemenu(i);
							}
						}
						if (i == 10) {
							// Slot 10 has pages set by bossmainmenuframepos. Buttons 18 and 19
							// move between pages with wrap-around and retranslate the slot, and
							// several buttons below act differently per page.
							if (gamemenuobj [i].pushbtnid == 18) {
								bossmainmenuframepos--;
								if (bossmainmenuframepos < 0) {
									bossmainmenuframepos = bossmainmenuframes - 1;
								}
								gamemenuobj [i].labelstr [19] = string.Empty +  (bossmainmenuframepos + 1);
								SetmenuLanguage (10);
							}
							if (gamemenuobj [i].pushbtnid == 19) {
								bossmainmenuframepos++;
								if (bossmainmenuframepos >= bossmainmenuframes) {
									bossmainmenuframepos = 0;
								}
								gamemenuobj [i].labelstr [19] = string.Empty +  (bossmainmenuframepos + 1);
								SetmenuLanguage (10);
							}
							// Button 16 on page 0 opens slot 34 for VIP accounts. On page 1 it
							// opens WiFi editor 52 when Wifis is non-zero, loading record 112. On
							// page 2 it opens slot 6.
							if (gamemenuobj [i].pushbtnid == 16) {
								//系統設定
								if (bossmainmenuframepos == 0) {
									Debug.Log("VIPType:" + VIPType + ",bossaccountid:" + bossaccountid + ",bosscompanyid:" + bosscompanyid);
									if (VIPType <=0) {
										MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
										//本功能無法在免費帳戶使用
										MapScreen.systeminfostr = getlanguagestr(133);
										MapScreen.systeminfomode = 1000;
									} else {
										gamemenuobj [34].closetype = 1 ;
										oldmenupos = 10 ;
										rootmenupos = 10 ;
										gamemenuobj [8].closetype = 2 ;
										gamemenuobj [10].closetype = 2 ;
										gamemenuobj [9].closetype = 2 ;
										savemenu(i);
									}
								} else if (bossmainmenuframepos == 1) {
									if (Wifis == 0) {
										MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
										MapScreen.systeminfostr = getlanguagestr(227);
										MapScreen.systeminfomode = 1000;
									} else {
										rootmenupos =i;
										gamemenuobj [i].closetype = 2;
										gamemenuobj [52].closetype = 1;
										gamemenuobj [52].basepic [0] = gamedata.gamedatapic [409];
										gamemenuobj [i].pushbtnid = 0;
										gamedata2.delrecord(112);
										needrecordtypedata = 112 ;
									}
								} else if (bossmainmenuframepos == 2) {
									rootmenupos =i;
									gamemenuobj [i].closetype = 2;
									gamemenuobj [6].closetype = 1;
									gamemenuobj [i].pushbtnid = 0;
								}
							}
							// Button 17 on page 0 opens location editor 27 after
							// backallcompnydacarpoint. On page 1 in boss mode it opens slot 60
							// with the id and password from slot 12's labels 31 and 33.
							if (gamemenuobj [i].pushbtnid == 17) {
								//公司據點
								if (bossmainmenuframepos == 0) {
									gamemenuobj [i].closetype = 2;
									gamemenuobj [27].closetype = 1 ;
									backallcompnydacarpoint();
								} else if (bossmainmenuframepos == 1 && bossmode == 1) {
									rootmenupos =i;
									gamemenuobj [i].closetype = 2;
									gamemenuobj [60].closetype = 1;
									gamemenuobj [60].labelstr[3] = gamemenuobj [12].labelstr[31] ;
									gamemenuobj [60].labelstr[5] = gamemenuobj [12].labelstr[33] ;
									gamemenuobj [60].labelmode[5] = 0 ;
									gamemenuobj [60].labelstr[10] = string.Empty;
								}
							}
							// Button 14 opens slot 22 and requests record 105.
							if (gamemenuobj [i].pushbtnid == 14) {
								//權限部門
								gamemenuobj [i].closetype = 2;
								gamemenuobj [22].closetype = 1;
								needrecordtypedata = 105 ;
							}
							// Button 15 opens shop slot 23 and logs its first five rows.
							if (gamemenuobj[i].pushbtnid == 15 && gamemenuobj[23] != null ) {
								//購物車
								rootmenupos = i ;
								gamemenuobj [rootmenupos].alldontcheckbtn = 0 ;
								gamemenuobj [i].closetype = 2;
								gamemenuobj [23].closetype = 1;
								for( j = 0 ; j < 5 ; j ++ ){
									Debug.Log(j + "," + gamemenuobj [23].btnrect [10+j] + "," + gamemenuobj [23].labelrect [10+j] + "," + gamemenuobj [23].labelstr [10+j]) ;
								}
							}
							// Button 6 on page 0 opens slot 1. When label 31 has text, label 33's
							// rectangle becomes button 130, whose first picture is at 130·3 = 390;
							// otherwise that picture is removed.
							if (gamemenuobj [i].pushbtnid == 6) {
								//考勤儲存設定
								if (bossmainmenuframepos == 0) {
									//實際為公司GPS地點
									rootmenupos =i;
									gamemenuobj [i].closetype = 2;
									gamemenuobj [1].closetype = 1;
									if( gamemenuobj [1].labelstr[31].Length > 0 ){
										gamemenuobj [1].labelmode[33] = 0;
										gamemenuobj [1].btnrect[130] = gamemenuobj [1].labelrect[33] ;
										gamemenuobj [1].btnpic[390] = gamedata.gamedatapic [0] ;
									} else {
										gamemenuobj [1].btnpic[390] = null ;
									}
									oldmenupos = i ;
									SetmenuLanguage (1);
								} else if (bossmainmenuframepos == 1) {
									//實際為公司IP
									Debug.Log("VIPType:" + VIPType + ",bossaccountid:" + bossaccountid + ",bosscompanyid:" + bosscompanyid);
									// Page 1 opens slot 39 for VIPType 10 or more, and requests
									// record 110 only when fewer than 111 records exist.
									if (VIPType < 10) {
										MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
										MapScreen.systeminfostr = getlanguagestr(133);
										MapScreen.systeminfomode = 1000;
									} else {
										rootmenupos =i;
										oldmenupos = 10 ;
										gamemenuobj [i].closetype = 2;
										gamemenuobj [39].closetype = 1;
										if ( gamedata2.allrecord == null || gamedata2.allrecord.Count < 111 ) {
											needrecordtypedata = 110 ;
										}
									}
								} else if (bossmainmenuframepos == 2) {
									Debug.Log("VIPType:" + VIPType + ",bossaccountid:" + bossaccountid + ",bosscompanyid:" + bosscompanyid);
									// Page 2 opens slot 38 for VIPType 10 or more and sets its two
									// range buttons from slot 14's "a:b" flags, as buttons 6 and 7
									// there do. It also writes the flags back in the two-part
									// form.
									if (VIPType < 10) {
										MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
										MapScreen.systeminfostr = getlanguagestr(133);
										MapScreen.systeminfomode = 1000;
									} else {
										rootmenupos =i;
										gamemenuobj [i].closetype = 2;
										gamemenuobj [38].closetype = 1;
										string[] onoff = gamemenuobj[14].labelstr[40].Split(":"[0]) ;
										Debug.Log("gamemenuobj[14].labelstr[40]:" + gamemenuobj[14].labelstr[40] + ",onoff:" + onoff) ;
										if (onoff != null ) {
											Debug.Log("onoff.Length:" + onoff.Length) ;
										}
										if(onoff == null || onoff.Length<=1)
										{
											onoff = new string[2] ;
											onoff[0] = gamemenuobj[14].labelstr[40] ;
											onoff[1] = gamemenuobj[14].labelstr[40] ;
										}
										if (onoff[0].IndexOf("1") >= 0) {
											gamemenuobj [38].btnpic [15] = gamedata.gamedatapic [178];
											gamemenuobj [38].labelstr[17] = "2000m" ;
										} else {
											gamemenuobj [38].btnpic [15] = gamedata.gamedatapic [179];
											gamemenuobj [38].labelstr[17] = "100m" ;
										}

										if (onoff[1].IndexOf("1") >= 0) {
											gamemenuobj [38].btnpic [18] = gamedata.gamedatapic [178];
											gamemenuobj [38].labelstr[19] = "2000m" ;
										} else {
											gamemenuobj [38].btnpic [18] = gamedata.gamedatapic [179];
											gamemenuobj [38].labelstr[19] = "100m" ;
										}
										gamemenuobj [14].labelstr [40] = string.Empty + onoff[0] + ":" + onoff[1] ;
										Debug.Log("gamemenuobj[14].labelstr[40]:" + gamemenuobj[14].labelstr[40] + ",onoff:" + onoff) ;
									}
								}
							}
							// Buttons 7 and 10 on page 0 open report slot 11 with userreporttype 0
							// or 1, and slot 11's title takes the caption.
							if (gamemenuobj [i].pushbtnid == 7 || gamemenuobj [i].pushbtnid == 10) {
								//檢視整月出勤
								if (bossmainmenuframepos == 0) {
									if (gamemenuobj [i].pushbtnid == 7) {
										userreporttype = 0 ;
									} else if( gamemenuobj [i].pushbtnid == 10 ){
										userreporttype = 1 ;
									}
									if( gamemenuobj [11] != null ){
										setcompanyuserreport(0);
										needrecordtypedata = 104 ;
										Debug.Log ("lastrecvcompanyid:" + lastrecvcompanyid + "," + companyid);
										rootmenupos = i;
										gamemenuobj [i].closetype = 2;
										gamemenuobj [11].closetype = 1;
										oldmenupos = i ;
										Debug.Log ("6gamemenuobj [11].closetype = 1;");
										gamemenuobj [1].closetype = 2;
										if (gamemenuobj [i].btnstr[gamemenuobj [i].pushbtnid-1].Length > 0 ){
											gamemenuobj [11].labelstr[1] = gamemenuobj [i].btnstr[gamemenuobj [i].pushbtnid-1] ;
										}
									}
								}
								// On page 2, button 7 opens top-up slot 45 when billinmode is 1.
								// On page 1 it opens sales point editor 37 for VIPType 10 or more.
								if (gamemenuobj [i].pushbtnid == 7) {
									if (bossmainmenuframepos == 2) {
										if (billinmode == 1) {
											gamemenuobj [i].closetype = 2;
											gamemenuobj [45].closetype = 1;
											rootmenupos = i;
											needrecordtypedata = 105 ;
										} else {
											MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
											//帳戶內沒有足夠餘額
											MapScreen.systeminfostr = getlanguagestr(228);
											MapScreen.systeminfomode = 1000;
										}
									} else if (bossmainmenuframepos == 1) {
										Debug.Log("VIPType:" + VIPType + ",bossaccountid:" + bossaccountid + ",bosscompanyid:" + bosscompanyid);
										if (VIPType < 10) {
											MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
											MapScreen.systeminfostr = getlanguagestr(133);
											MapScreen.systeminfomode = 1000;
										} else {
											rootmenupos =i;
											gamemenuobj [i].closetype = 2;
											gamemenuobj [37].closetype = 1;
											gamedata2.delrecord(110);
											setsalesdacarpoint();
											needrecordtypedata = 110 ;
										}
									}
								}
							}
							// Button 8 opens the daily report as slot 16's button 18 does.
							if (gamemenuobj [i].pushbtnid == 8 && gamemenuobj [13] != null) {
								//當日報表
								gamemenuobj [i].closetype = 2;
								gamemenuobj [13].closetype = 1;
								rootmenupos = 10 ;
								gamemenuobj [rootmenupos].closetype = 2;
								gamedata2.delrecord(103);
								needrecordtypedata = 103 ;
								gamemenuobj [13].labelstr [1] = "當日報表 - " + gamemenuobj [13].btnstr [1];
								get103userid = string.Empty + gamemenuobj [3].btnstr [1];
								settodayreport ();
							}
							// Button 9 on page 1 opens custom point editor 53 when Specs is
							// positive, loading record 113.
							if (gamemenuobj [i].pushbtnid == 9 && bossmainmenuframepos == 1) {
								//自訂打卡點
								if (Specs <= 0) {
									MapScreen.systeminfoclosetime = gametime.nowgametime + 5;
									MapScreen.systeminfostr = getlanguagestr(232);
									MapScreen.systeminfomode = 1000;
								} else {
									rootmenupos =i;
									gamemenuobj [i].closetype = 2;
									gamemenuobj [53].closetype = 1;
									gamemenuobj [i].pushbtnid = 0;
									gamedata2.delrecord(113);
									needrecordtypedata = 113 ;
								}
							}
							if (gamemenuobj [i].pushbtnid == 11) {
								// Button 11 on page 1 opens slot 45 when billinmode is 1,
								// otherwise beacon editor 51 when Beacons is positive.
								if (bossmainmenuframepos == 1) {
									//有定位點
									if (billinmode == 1) {
										gamemenuobj [i].closetype = 2;
										gamemenuobj [45].closetype = 1;
										rootmenupos = i;
										needrecordtypedata = 105 ;
									} else if (Beacons <= 0) {
										MapScreen.systeminfoclosetime = gametime.nowgametime + 5;
										MapScreen.systeminfostr = getlanguagestr(220);
										MapScreen.systeminfomode = 1000;
									} else {
										rootmenupos =i;
										gamemenuobj [i].closetype = 2;
										gamemenuobj [51].closetype = 1;
										gamemenuobj [51].basepic [0] = gamedata.gamedatapic [407];
										gamemenuobj [i].pushbtnid = 0;
										gamedata2.delrecord(111);
										needrecordtypedata = 111 ;
									}
								} else if (bossmainmenuframepos == 0 && gamemenuobj[16] != null ) {
									if( needrecordtypedata == 0 ){
										needrecordtypedata = 104 ;
									}
									rootmenupos =i;
									gamemenuobj [i].closetype = 2;
									gamemenuobj [16].closetype = 1;
									savemenu(10);
									rootmenupos = 10 ;
									gamemenuobj [rootmenupos].closetype = 2;
									if( companyvipdays > 0 ){
										gamemenuobj [16].labelmode [7] = 4 ;
										gamemenuobj [16].labelmode [8] = 2 ;
										gamemenuobj [16].labelmode [7] = 0 ;
										gamemenuobj [16].labelmode [8] = 0 ;
										string monthstr = string.Empty + System.DateTime.Now.Year + "-"
											+ System.DateTime.Now.Month;
										gamemenuobj [16].labelstr[8] = string.Empty + monthstr ;
										gamemenuobj [16].labelstr [7] = string.Empty + System.DateTime.Now.Year;
										gamemenuobj [16].labelstr [8] = string.Empty + System.DateTime.Now.Month;
										for( int m1 = 0 ; m1 < 100 ; m1 ++ ){
											Debug.Log("gamemenuobj [16].labelmode [8] = 7;") ;
										}
									} else {
										gamemenuobj [16].labelstr [7] = string.Empty;
										gamemenuobj [16].labelstr [8] = string.Empty;
										gamemenuobj [16].labelstr [7] = string.Empty + System.DateTime.Now.Year;
										gamemenuobj [16].labelstr [8] = string.Empty + System.DateTime.Now.Month;
										gamemenuobj [16].labelmode [7] = 0 ;
										gamemenuobj [16].labelmode [8] = 0 ;
										for( int m1 = 0 ; m1 < 100 ; m1 ++ ){
											Debug.Log("gamemenuobj [16].labelmode [8] = 0;") ;
										}
									}
								}
							}
							// Buttons 12 and 2: with isroot set they clear slot 12's login fields
							// and go to slot 19. In webmode 0 they return to rootmenupos or slot
							// 3. In webmode 1 they go to slot 12, clearing the password label
							// unless passwordsave holds "1", and leave rootmenupos at 3.
							if (gamemenuobj [i].pushbtnid == 12 || gamemenuobj [i].pushbtnid == 2) {
								if (isroot > 0) {
									gamemenuobj [12].labelstr [31] = string.Empty;
									gamemenuobj [12].labelstr [32] = string.Empty;
									gamemenuobj [12].labelstr [33] = string.Empty;
									gamemenuobj [i].closetype = 2;
									gamemenuobj [19].closetype = 1;
								} else if (webmode == 0) {
									gamemenuobj [i].closetype = 2;
									if (rootmenupos < 0) {
										rootmenupos = 3 ;
									}
									gamemenuobj [rootmenupos].closetype = 1 ;
									if( rootmenupos == 10 ){
										gamemenuobj[1].closetype = 2 ;
									}
								} else if (webmode == 1) {
									gamemenuobj [i].closetype = 2;
									rootmenupos = 12 ;
									if (rootmenupos >= 0 ) {
										gamemenuobj [rootmenupos].closetype = 1;
										if (passwordsave.IndexOf ("1") < 0) {
											gamemenuobj [12].labelstr [33] = string.Empty;
										}
										if( rootmenupos == 10 ){
											gamemenuobj[1].closetype = 2 ;
										}
									}
									rootmenupos = 3 ;
								}
							}
							if (gamemenuobj [i].pushbtnid == 13) {
								rootmenupos =i;
								gamemenuobj [i].closetype = 2;
								gamemenuobj [6].closetype = 1;
								gamemenuobj [i].pushbtnid = 0;
							}
						}
						if (i == 32) {
							// Slot 32: 1 returns to rootmenupos, and 2 goes up with slot 10 or 8
							// as fallback.
							if (gamemenuobj [i].pushbtnid == 1) {
								gamemenuobj [i].closetype = 2;
								gamemenuobj [rootmenupos].closetype = 1 ;
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 2) {
								//回上一層
								gamemenuobj [i].closetype = 2;
								if (opensavemenu () < 0) {
									if (bossmode > 0) {
										gamemenuobj [10].closetype = 1 ;
									} else {
										gamemenuobj [8].closetype = 1 ;
									}
								}
								gamemenuobj [i].pushbtnid = 0;
							}
							// Button 3 opens request slot 33, filled from slot 7's labels 11, 17
							// and 19. Start and end dates (labels 19 and 20) are both today, and
							// label 21 is empty.
							if (gamemenuobj [i].pushbtnid == 3) {
								//休假申請
								savemenu(i);
								gamemenuobj [i].closetype = 2;
								rootmenupos2 = i ;
								gamemenuobj [33].closetype = 1;
								gamemenuobj [33].labelstr [13] = string.Empty + gamemenuobj [7].labelstr [11];
								gamemenuobj [33].labelstr [14] = string.Empty + gamemenuobj [7].labelstr [17];
								gamemenuobj [33].labelstr [15] = string.Empty + gamemenuobj [7].labelstr [19];
								gamemenuobj [33].labelstr [19] = string.Empty + System.DateTime.Now.Year + "-" + System.DateTime.Now.Month + "-" + System.DateTime.Now.Day;
								gamemenuobj [33].labelmode [19] = 0 ;
								gamemenuobj [33].labelstr [20] = string.Empty + gamemenuobj [33].labelstr [19];
								gamemenuobj [33].labelmode [20] = 0 ;
								gamemenuobj [33].labelstr [21] = string.Empty;
								gamemenuobj [33].labelmode [21] = 0 ;
							}
							// Button 4 opens leave list 28 requesting record 108, and in user mode
							// rootmenupos becomes 8.
							if (gamemenuobj [i].pushbtnid == 4 && gamemenuobj [28] != null) {
								//休假清單
								gamemenuobj [i].closetype = 2;
								rootmenupos2 = i ;
								if (bossmode == 0) {
									rootmenupos = 8 ;
								}
								gamemenuobj [28].closetype = 1;
								needrecordtypedata = 108 ;
								savemenu(i);
							}
						}
						if (i == 45) {
							//儲值
							if (gamemenuobj [i].pushbtnid == 1 || gamemenuobj [i].pushbtnid == 2) {
								gamemenuobj [i].closetype = 2;
								gamemenuobj [rootmenupos].closetype = 1 ;
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 18) {
								vipstoreframepos--;
								if (vipstoreframepos < 0) {
									vipstoreframepos = vipstoreframes - 1;
								}
								gamemenuobj [i].labelstr [19] = string.Empty + (vipstoreframepos + 1);
								setvipmenu ();
							}
							if (gamemenuobj [i].pushbtnid == 19) {
								vipstoreframepos++;
								if (vipstoreframepos >= vipstoreframes) {
									vipstoreframepos = 0;
								}
								gamemenuobj [i].labelstr [19] = string.Empty + (vipstoreframepos + 1);
								setvipmenu ();
							}
							// Buttons 6 to 10 pick one of five items per page: domoneyidstr =
							// pushbtnid − 6 + page·5 + 1, so button 8 on page index 1 gives 8. A
							// pick is taken only when no purchase is pending and bossaccountid is
							// set. The timestamp is only logged.
							if (gamemenuobj [i].pushbtnid >= 6 && gamemenuobj [i].pushbtnid <= 10 && sendbuyitemid == 0 && domoneyidstr.Length == 0) {
								long timestamp = (long)(System.DateTime.Now.AddHours (-8) - new System.DateTime (2016, 1, 1, 0, 0, 0)).TotalSeconds;
								if (bossaccountid.Length > 0) {
									billinmsg = string.Empty ;
									domoneyidstr = string.Empty + (gamemenuobj [i].pushbtnid - 6 + vipstoreframepos * 5 + 1);
									Debug.Log ("儲值domoneyidstr:" + domoneyidstr + ",vipstoreframepos:" + vipstoreframepos + ",timestamp:" + timestamp);
									sendbuyitemid = 0 ;
								}
							}
						}
						if (i == 44) {
							// Slot 44: 12 and 2 return to slot 8. 29 and 31 open maps for the
							// "lat,lon" in labels 32 and 34 when both values are above 0.
							if (gamemenuobj [i].pushbtnid == 12 || gamemenuobj [i].pushbtnid == 2) {
								gamemenuobj [i].closetype = 2;
								gamemenuobj [8].closetype = 1 ;
								closeallmenu();
							}
							if (gamemenuobj [i].pushbtnid == 29) {
								//檢視地圖
								string[] latlonstr = gamemenuobj [44].labelstr [32].Split (","[0]);
								if (latlonstr != null && latlonstr.Length >= 2) {
									float[] latlon = new float[2] ;
									float.TryParse (latlonstr [0], out latlon [0]);
									float.TryParse (latlonstr [1], out latlon [1]);
									if (latlon [0] > 0 && latlon [1] > 0) {
										string URL = "http://maps.googleapis.com/maps/api/staticmap" ;
										URL = URL + "?center=" + latlon [0] + "," + latlon [1];
										URL = URL + "&markers=" + latlon [0] + "," + latlon [1];
										URL = URL + "&zoom=15&size=640x370&maptype=roadmap&sensor=false";

										URL = "http://maps.google.com/maps?q=location@" + latlon [0] + "," + latlon [1];
										Application.OpenURL (URL);
										openurl = 2 ;
									}
								}
							}
							if (gamemenuobj [i].pushbtnid == 31) {
								//檢視地圖
								string[] latlonstr = gamemenuobj [44].labelstr [34].Split (","[0]);
								Debug.Log ("lataonstr:" + latlonstr + "," + latlonstr.Length);
								if (latlonstr != null && latlonstr.Length >= 2) {
									float[] latlon = new float[2] ;
									float.TryParse (latlonstr [0], out latlon [0]);
									float.TryParse (latlonstr [1], out latlon [1]);
									Debug.Log ("lataon:" + latlonstr [0] + "," + latlonstr [1]);
									if (latlon [0] > 0 && latlon [1] > 0) {
										string URL = "http://maps.googleapis.com/maps/api/staticmap" ;
										URL = URL + "?center=" + latlon [0] + "," + latlon [1];
										URL = URL + "&markers=" + latlon [0] + "," + latlon [1];
										URL = URL + "&zoom=15&size=640x370&maptype=roadmap&sensor=false";

										URL = "http://maps.google.com/maps?q=location@" + latlon [0] + "," + latlon [1];
										Application.OpenURL (URL);
										openurl = 2 ;
									}
								}
							}
						}
						if (i == 8) {
							//員工主選單
							if (gamemenuobj [i].pushbtnid == 18) {
								usermainmenuframepos--;
								if (usermainmenuframepos < 0) {
									usermainmenuframepos = usermainmenuframes - 1;
								}
								gamemenuobj [i].labelstr [19] = string.Empty + (usermainmenuframepos + 1);
								SetmenuLanguage (8);
							}
							if (gamemenuobj [i].pushbtnid == 19) {
								usermainmenuframepos++;
								if (usermainmenuframepos >= usermainmenuframes) {
									usermainmenuframepos = 0;
								}
								gamemenuobj [i].labelstr [19] = string.Empty + (usermainmenuframepos + 1);
								SetmenuLanguage (8);
							}
							if (gamemenuobj [i].pushbtnid == 5) {
								if (bossmode == 0) {
									rootmenupos = i ;
									gamemenuobj [i].closetype = 2;
									gamemenuobj [60].closetype = 1;
								}
								gamemenuobj [i].pushbtnid = 0;
							}
							// Buttons 7 to 9 open slot pushbtnid − 2, which is 5, 6 or 7. Slot 5
							// loads the user's own month report (record 103, empty get103userid).
							// Slot 7 requests record 101 when nothing else is pending and sets
							// labels 17 and 19 to mode 0 or 12 by whether label 13 has text.
							if (gamemenuobj [i].pushbtnid >= 7 && gamemenuobj [i].pushbtnid <= 9) {
								savemenu(i);
								rootmenupos = i ;
								gamemenuobj [i].closetype = 2;
								gamemenuobj [gamemenuobj [i].pushbtnid - 2].closetype = 1;
								if (gamemenuobj [i].pushbtnid == 7) {
									gamedata2.delrecord(103);
									needrecordtypedata = 103 ;
									get103userid = string.Empty ;
									setusermonthreport ();
								}
								if (gamemenuobj [i].pushbtnid == 9 && needrecordtypedata == 0) {
									needrecordtypedata = 101 ;
									Debug.Log ("3needrecordtypedata:" + needrecordtypedata);
									if (gamemenuobj [7].labelstr [13].Length > 0) {
										gamemenuobj [7].labelmode [17] = 0 ;
										gamemenuobj [7].labelmode [19] = 0 ;
									} else {
										gamemenuobj [7].labelmode [17] = 12 ;
										gamemenuobj [7].labelmode [19] = 12 ;
									}
								}
							}
							// Button 10 on page 0 opens employee list 17 with rootmenupos 9; on
							// page 1 it opens slot 6.
							if (gamemenuobj [i].pushbtnid == 10) {
								if (usermainmenuframepos == 0) {
									rootmenupos = i ;
									gamemenuobj [i].closetype = 2;
									gamemenuobj [9].closetype = 1;
									if( exmode != 1 ){
										gamemenuobj [9].basepic [0] = gamedata.gamedatapic [205] ;
									} else {
										gamemenuobj [9].basepic [0] = gamedata.gamedatapic [226] ;
									}
									gamemenuobj [17].closetype = 1;
									gamemenuobj [8].closetype = 2 ;
									gamemenuobj [10].closetype = 2 ;
									gamemenuobj [9].closetype = 2 ;
									rootmenupos = 9 ;
									Debug.Log ("代打卡1");
									savemenu(i);
								} else if (usermainmenuframepos == 1) {
									rootmenupos = i ;
									gamemenuobj [i].closetype = 2;
									gamemenuobj [6].closetype = 1;
									gamemenuobj [i].pushbtnid = 0;
								}
							}
							// Button 11 without bosslogin switches to webmode 1 and opens company
							// login 12, filled from slot 1's label 31. With bosslogin it opens
							// boss main menu 10.
							if (gamemenuobj [i].pushbtnid == 11) {
								rootmenupos = i ;
								gamemenuobj [i].closetype = 2;
								if (bosslogin == 0) {
									webmode = 1 ;
									gamemenuobj [12].closetype = 1;
									loadpasswordsave(1);
									Debug.Log ("開啟公司登入4");
									gamemenuobj [12].labelstr [31] = gamemenuobj [1].labelstr [31];
									if (gamemenuobj [12].labelstr [31].Length > 0) {
										gamemenuobj [12].btnstr [6] = string.Empty;
									}
								} else {
									gamemenuobj [10].closetype = 1;
									Debug.Log ("3gamemenuobj [10].closetype = 1;");
									gamemenuobj [1].closetype = 2;
								}
							}
							// Button 12 fills slot 44 with slot 7's labels, the company and device
							// coordinates as "lat,lon", and userandroidver.
							if (gamemenuobj [i].pushbtnid == 12) {
								gamemenuobj [44].closetype = 1;
								gamemenuobj [i].closetype = 2;
								gamemenuobj [44].labelstr [40] = string.Empty + gamemenuobj [7].labelstr [11];
								gamemenuobj [44].labelstr [42] = string.Empty + gamemenuobj [7].labelstr [13];
								gamemenuobj [44].labelstr [32] = string.Empty + companylatitude + "," + companylongitude;
								gamemenuobj [44].labelstr [34] = string.Empty + Input.location.lastData.latitude + "," + Input.location.lastData.longitude;
								gamemenuobj [44].labelstr [38] = string.Empty + userandroidver;
							}
							if (gamemenuobj [i].pushbtnid == 13) {
								gamemenuobj [i].closetype = 2;
								gamemenuobj [3].closetype = 1;
								Debug.Log ("8gamemenuobj [3].closetype = 1");
							}
							if (gamemenuobj [i].pushbtnid == 14) {
								//休假申請
								savemenu(i);
								rootmenupos = i ;
								gamemenuobj [i].closetype = 2;
								gamemenuobj [32].closetype = 1;
							}
						}
						if (i == 3) {
							//主畫面
							if (gamemenuobj [i].pushbtnid == 11) {
								rootmenupos = i ;
								gamemenuobj [i].closetype = 2;
								gamemenuobj [8].closetype = 1;
							}
							if (gamemenuobj [i].pushbtnid == 13) {
								MapScreen.systeminfomode = 1 ;
								MapScreen.systeminfostr = string.Empty + getlanguagestr(171);
							}
							// Button 10: in user mode, isspecver 2 shows message 196, and its
							// non-zero systeminfomode blocks the rest. Otherwise record 110 is
							// refreshed and requested. VIPType below 10 shows message 198 or 172
							// by slot 7's label 13, and higher VIPType opens slot 42.
							if (gamemenuobj [i].pushbtnid == 10) {
								//業務打卡
								if (bossmode == 0 && MapScreen.isspecver == 2) {
									MapScreen.systeminfostr = string.Empty + getlanguagestr(196);
									MapScreen.systeminfomode = 1000 ;
								}
								Debug.Log ("VIPType:" + VIPType + ",DoAddVacation:" + DoAddVacation);
								if (MapScreen.systeminfomode == 0) {
									gamedata2.delrecord(110);
									setsalesdacarpoint();
									needrecordtypedata = 110 ;
									Debug.Log("VIPType:" + VIPType + ",bossaccountid:" + bossaccountid + ",bosscompanyid:" + bosscompanyid);
									if (VIPType < 10) {
										MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
										MapScreen.systeminfostr = getlanguagestr(133);
										if (gamemenuobj [7].labelstr [13].Length > 0) {
											MapScreen.systeminfostr = getlanguagestr(198);
										} else {
											MapScreen.systeminfostr = getlanguagestr(172);
										}
										MapScreen.systeminfomode = 1000;
									} else {
										gamemenuobj [i].closetype = 2;
										gamemenuobj [42].closetype = 1;
									}
								}
							}
						}
						// Shared exits for slots 1, 4–7, 11, 13, 14 and 18. Button 2 on slot 1 and
						// button 10 on slot 11 return to oldmenupos when it is 0 or more, then set
						// it to −1. Button 131 shows message 173.
						if ((i >= 4 && i <= 7) || i == 1 || i == 11 || i == 13 || i == 14 || i == 18) {
							if (gamemenuobj [i].pushbtnid == 2 && i == 1) {
								Debug.Log ("oldmenupos:" + oldmenupos);
								if (oldmenupos >= 0) {
									gamemenuobj [i].closetype = 2;
									gamemenuobj [oldmenupos].closetype = 1;
									oldmenupos = -1 ;
									gamemenuobj [i].pushbtnid = 0;
								}
							}
							if (gamemenuobj [i].pushbtnid == 10 && i == 11 && oldmenupos >= 0) {
								gamemenuobj [i].closetype = 2;
								gamemenuobj [oldmenupos].closetype = 1;
								oldmenupos = -1 ;
								gamemenuobj [i].pushbtnid = 0;
							}
							if (gamemenuobj [i].pushbtnid == 131) {
								MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
								MapScreen.systeminfostr = getlanguagestr(173);
								MapScreen.systeminfomode = 1000;
								gamemenuobj [i].pushbtnid = 0;
							}
							// Home: in boss mode rootmenupos becomes 10, but slots 11 and 13 keep
							// a root they already have. From slot 1 in boss mode, no own company
							// and no bossaccountid lead to slot 12, and a pending company creation
							// leads to slot 24.
							if (gamemenuobj [i].pushbtnid == 1) {
								//回主畫面
								gamemenuobj [i].closetype = 2;
								closeallmenu();
								Debug.Log ("bossmode:" + bossmode + ",i:" + i + ",selfcreatecompanyid:" + selfcreatecompanyid + "," + selfcreatecompanyid.Length);
								if (i == 1) {
									menu1status = 0 ;
									setmenu1status ();
								}
								if (bossmode == 1) {
									if (i == 11 || i == 13) {
										if (rootmenupos < 0) {
											rootmenupos = 10 ;
										}
									} else {
										rootmenupos = 10 ;
									}
								}
								if (i == 1) {
									if (bossmode == 1 && selfcreatecompanyid.Length == 0) {
										Debug.Log ("bossaccountid:" + bossaccountid);
										if (bossaccountid.Length == 0) {
											rootmenupos = 12 ;
										}
									}
									if (bossmode == 1 && pushcreatecompany != 0) {
										rootmenupos = 24 ;
									}
								}
								Debug.Log ("rootmenupos:" + rootmenupos + ",i:" + i + ",pushcreatecompany:" + pushcreatecompany);
								// Slot 18 opens slot 11 and records itself in oldmenupos.
								// Otherwise the root opens and rootmenupos is set to −1, or slot 3
								// opens when there is no root.
								if (i == 18) {
									gamemenuobj [11].closetype = 1;
									oldmenupos = i ;
									Debug.Log ("7gamemenuobj [11].closetype = 1;");
								} else if (rootmenupos >= 0) {
									gamemenuobj [rootmenupos].closetype = 1;
									if( rootmenupos == 10 ){
										gamemenuobj[1].closetype = 2 ;
									}
									rootmenupos = -1 ;
								} else {
									gamemenuobj [3].closetype = 1;
									Debug.Log ("9gamemenuobj [3].closetype = 1");
								}
								gamemenuobj [i].pushbtnid = 0;
								get103userid = string.Empty ;
							}
						}
						if (i == 5) {
							//月報表
							if (gamemenuobj [i].pushbtnid == 2 || gamemenuobj [i].pushbtnid == 3 || gamemenuobj [i].pushbtnid == 4) {
								monthreporttype = gamemenuobj [i].pushbtnid - 2 ;
								setusermonthreport ();
							}
							if (gamemenuobj [i].pushbtnid == 5) {
								saveusermonthreportfile ();
							}
							if (gamemenuobj [i].pushbtnid == 6) {
								gamemenuobj [i].closetype = 2;
								if (bossmode == 0) {
									openchildmenu = 0 ;
								} else {
									openchildmenu = i ;
								}
								if (opensavemenu () < 0) {
									if (bossmode > 0) {
										gamemenuobj [10].closetype = 1 ;
									} else {
										gamemenuobj [8].closetype = 1 ;
									}
								}
							}
							if (gamemenuobj [i].pushbtnid == 8) {
								monthreportframepos--;
								if (monthreportframepos < 0) {
									monthreportframepos = 0;
								}
								gamemenuobj [i].labelstr [19] = string.Empty + (monthreportframepos + 1);
								setusermonthreport ();
							}
							if (gamemenuobj [i].pushbtnid == 9) {
								monthreportframepos++;
								if (monthreportframepos >= monthreportframes) {
									monthreportframepos = monthreportframes - 1;
								}
								if (monthreportframepos < 0) {
									monthreportframepos = 0;
								}
								gamemenuobj [i].labelstr [19] = string.Empty + (monthreportframepos + 1);
								setusermonthreport ();
							}
						}
					}
					// Reset at the end of each iteration. Slots 31, 30, 22, 21, 20 and 18 keep any
					// press but 1, and slot 15 keeps 8; continue skips the reset for them.
					if (i == 31 && gamemenuobj [i].pushbtnid != 1) {
						continue;
					}
					if (i == 30 && gamemenuobj [i].pushbtnid != 1) {
						continue;
					}
					if (i == 22 && gamemenuobj [i].pushbtnid != 1) {
						continue;
					}
					if (i == 21 && gamemenuobj [i].pushbtnid != 1) {
						continue;
					}
					if (i == 20 && gamemenuobj [i].pushbtnid != 1) {
						continue;
					}
					if (i == 18 && gamemenuobj [i].pushbtnid != 1) {
						continue;
					}
					if (i == 15 && gamemenuobj [i].pushbtnid == 8) {
						continue;
					}
					// Slot 12 keeps 6. For the rest, slot 11 keeps all but 1, slot 9 keeps 2–9 and
					// slot 3 keeps 2–8.
					if (i == 12 && gamemenuobj [i].pushbtnid == 6) {
						Debug.Log ("gamemenuobj [i].pushbtnid:" + gamemenuobj [i].pushbtnid);
					} else {
						if (i == 11 && gamemenuobj [i].pushbtnid != 1) {
							continue;
						}
						if (i == 9 && ((gamemenuobj [i].pushbtnid >= 2 && gamemenuobj [i].pushbtnid <= 7) || gamemenuobj [i].pushbtnid == 8 || gamemenuobj [i].pushbtnid == 9)) {
							continue;
						}
						if (i == 3 && gamemenuobj [i].pushbtnid >= 2 && gamemenuobj [i].pushbtnid <= 8) {
							continue;
						}
						// Every other slot except 1, 4, 6, 7 and 14 has pushbtnid cleared here.
						// Those five are never cleared here, which is how a press queued into slot
						// 1 survives to a later call.
						if (i != 6 && i != 1 && i != 7 && i != 4 && i != 14) {
							gamemenuobj [i].pushbtnid = 0;
						}
					}
				}
			}
			// With no ordinary slot open, no logged-in account, no message up and a non-empty
			// mobile id, a timer starts. After more than 15 seconds message 197 is set,
			// systeminfomode ends at 1, and the timer restarts from 0.
			if (openmenucount == 0 && gamedata.LogInAccountID == 0 ) {
				if( MapScreen.systeminfomode == 0 ){
					string custid = MapScreen.getmobileid();
					if( custid.Length > 0 ) {
						if (noshowmenutime == 0 ) {
							noshowmenutime = gametime.nowgametime ;
						}
						if ( gametime.nowgametime - noshowmenutime > 15 ) {
							int linkmenu = 1 ;
							if( linkmenu > 0 ){
								MapScreen.systeminfoclosetime = gametime.nowgametime + 5 ;
								MapScreen.systeminfostr = string.Empty + getlanguagestr (197);
								MapScreen.systeminfomode = 1000;
								MapScreen.systeminfomode = 1 ;
								noshowmenutime = 0 ;
							}
						}
					}
				}
			}
		}
	}
}
