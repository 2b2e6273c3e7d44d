/*
 * Fills several static menu objects from shared static data and keeps backup copies of point
 * lists. renewvacationlistmenu turns record table 108 into the allvacationdata array and shows one
 * five-row page of it on menu 28. renewvacationmenu reads the entry at vacationdatapos from that
 * array and shows it on menu 29. getvipstores sets gpsareaframes, which setgpspointinfo refreshes
 * before showing one company point on menu 27. The back and restore pairs copy beacon, wifi, spec
 * and company point lists field by field into a parallel second list and back, and
 * setallcompanyinfomenu splits a flat string array into records and lays them out as rows on menu
 * 19.
 */
using UnityEngine; 
using System.Net.Sockets; 
using System; 
using LitJson; 
using System.Security.Cryptography; 

public partial class workdacar : MonoBehaviour {

	/// <summary>
	/// Shows allvacationdata[vacationdatapos] on menu 29 and sets its three action buttons 7, 8 and
	/// 9 from the ans string. A button's picture sits at btnpic[button * 3], and a null picture
	/// hides the button. The blocks run in order and a later match overrides an earlier one: "2"
	/// leaves only button 9, moved to the middle slot x=240 with dontcheckbtn 1, and "1" leaves
	/// only button 8 there. An index outside allvacationdata throws.
	/// </summary>
	public static void renewvacationmenu() {

		int menuid = 29; 
		int datapos = vacationdatapos; 

		// Label slots 13 to 29 mirror the vacationdata fields; string.Empty + turns a null field
		// into an empty label.
		gamemenuobj [menuid].labelstr [13] = string.Empty + allvacationdata [datapos].userid; 
		gamemenuobj [menuid].labelstr [14] = string.Empty + allvacationdata [datapos].companyuserid; 
		gamemenuobj [menuid].labelstr [15] = string.Empty + allvacationdata [datapos].username; 
		gamemenuobj [menuid].labelstr [19] = string.Empty + allvacationdata [datapos].senddate; 
		gamemenuobj [menuid].labelstr [20] = string.Empty + allvacationdata [datapos].date; 
		gamemenuobj [menuid].labelstr [21] = string.Empty + allvacationdata [datapos].confirmdate; 
		gamemenuobj [menuid].labelstr [26] = string.Empty + allvacationdata [datapos].vacationtype; 
		gamemenuobj [menuid].labelstr [27] = string.Empty + allvacationdata [datapos].vacationhour; 
		gamemenuobj [menuid].labelstr [28] = string.Empty + allvacationdata [datapos].vacationstr2; 
		gamemenuobj [menuid].labelstr [29] = string.Empty + allvacationdata [datapos].vacationstr3; 

		// Default layout puts the three buttons side by side at x 70, 240 and 410, all with
		// dontcheckbtn 0. Pictures 184, 182 and 183 match the status icons renewvacationlistmenu
		// picks for an ans without "1" or "2", with "1", and with "2".
		gamemenuobj [menuid].btnrect [7] = new Rect (70, 873, 160, 108); 
		gamemenuobj [menuid].btnpic [7 * 3] = gamedata.gamedatapic [184]; 
		gamemenuobj [menuid].dontcheckbtn [7] = 0; 

		gamemenuobj [menuid].btnrect [8] = new Rect (240, 873, 160, 108); 
		gamemenuobj [menuid].btnpic [8 * 3] = gamedata.gamedatapic [182]; 
		gamemenuobj [menuid].dontcheckbtn [8] = 0; 

		gamemenuobj [menuid].btnrect [9] = new Rect (410, 873, 160, 108); 
		gamemenuobj [menuid].btnpic [9 * 3] = gamedata.gamedatapic [183]; 
		gamemenuobj [menuid].dontcheckbtn [9] = 0; 

		if (allvacationdata [datapos].ans.IndexOf ("0") >= 0) {
			gamemenuobj [menuid].btnrect [7] = new Rect (70, 873, 160, 108); 
			gamemenuobj [menuid].btnpic [7 * 3] = gamedata.gamedatapic [184]; 
			gamemenuobj [menuid].dontcheckbtn [7] = 0; 

			gamemenuobj [menuid].btnrect [8] = new Rect (240, 873, 160, 108); 
			gamemenuobj [menuid].btnpic [8 * 3] = gamedata.gamedatapic [182]; 
			gamemenuobj [menuid].dontcheckbtn [8] = 0; 

			gamemenuobj [menuid].btnrect [9] = new Rect (410, 873, 160, 108); 
			gamemenuobj [menuid].btnpic [9 * 3] = gamedata.gamedatapic [183]; 
			gamemenuobj [menuid].dontcheckbtn [9] = 0; 
		}

		if (allvacationdata [datapos].ans.IndexOf ("2") >= 0) {
			gamemenuobj [menuid].btnpic [7 * 3] = null; 
			gamemenuobj [menuid].btnpic [8 * 3] = null; 

			gamemenuobj [menuid].btnrect [9] = new Rect (240, 873, 160, 108); 
			gamemenuobj [menuid].btnpic [9 * 3] = gamedata.gamedatapic [183]; 
			gamemenuobj [menuid].dontcheckbtn [9] = 1; 
		}

		// Runs after the "2" block, so an ans containing both "1" and "2" ends with button 8 shown
		// and button 9 hidden.
		if (allvacationdata [datapos].ans.IndexOf ("1") >= 0) {
			gamemenuobj [menuid].btnpic [7 * 3] = null; 
			gamemenuobj [menuid].btnrect [8] = new Rect (240, 873, 160, 108); 
			gamemenuobj [menuid].btnpic [8 * 3] = gamedata.gamedatapic [182]; 
			gamemenuobj [menuid].dontcheckbtn [8] = 1; 
			gamemenuobj [menuid].btnpic [9 * 3] = null; 
			gamemenuobj [menuid].dontcheckbtn [9] = 1; 
		}

		// For bossmode 0, the date and type labels get labelmode 0. An ans with "0" then shows
		// only button 7, centred and with dontcheckbtn 1.
		if (bossmode == 0) {
			if (allvacationdata [datapos].ans.IndexOf ("0") >= 0) {
				gamemenuobj [menuid].btnrect [7] = new Rect (240, 873, 160, 108); 
				gamemenuobj [menuid].btnpic [7 * 3] = gamedata.gamedatapic [184]; 
				gamemenuobj [menuid].dontcheckbtn [7] = 1; 

				gamemenuobj [menuid].btnpic [8 * 3] = null; 
				gamemenuobj [menuid].btnpic [9 * 3] = null; 
			}

			gamemenuobj [menuid].labelmode [19] = 0;
			gamemenuobj [menuid].labelmode [20] = 0; 
			gamemenuobj [menuid].labelmode [21] = 0; 
			gamemenuobj [menuid].labelmode [26] = 0; 
			gamemenuobj [menuid].labelmode [27] = 0; 
			gamemenuobj [menuid].labelmode [28] = 0; 
			gamemenuobj [menuid].labelmode [29] = 0; 
		}

		Debug.Log ("allvacationdata[datapos].ans:" + allvacationdata [datapos].ans); 

		// Sets closetype 1 on menu 98, which is a different menu from the one filled above.
		gamemenuobj [98].closetype = 1; 
		Debug.Log ("renewvacationmenu"); 
	}

	/// <summary>
	/// Rebuilds allvacationdata from record table 108 and draws page vacationframepos of it on menu
	/// 28, five rows at a time. With bossmode 0, only records whose field 1 contains the text in
	/// gamemenuobj[7].labelstr[11] are kept; any other bossmode keeps every record. Each record's
	/// fielddata is read in a fixed order, index 0 to 11, so the table's column order must match
	/// the vacationdata fields.
	/// </summary>
	public static void renewvacationlistmenu() {

		int setnodatas = 0; 

		// Index 108 is read below, so both lists need at least 109 entries. With fewer, the five
		// rows are blanked and the page is reset to one before returning.
		if (gamedata2.allrecordname == null || gamedata2.allrecordname.Count < 109) {
			setnodatas = 1; 
		}
		if (gamedata2.allrecord == null || gamedata2.allrecord.Count < 109) {
			setnodatas = 1; 
		}
		Debug.Log ("更新請假單資料"); 

		if (setnodatas > 0) {
			vacationframes = 1; 
			vacationframepos = 0; 
			int menuid2 = 28; 
			for (int k = 0; k < 5; k ++) {
				gamemenuobj [menuid2].labelstr [10 + k * 10 + 1] = string.Empty; 
				gamemenuobj [menuid2].labelstr [10 + k * 10 + 3] = string.Empty; 
				gamemenuobj [menuid2].labelstr [10 + k * 10 + 5] = string.Empty; 
				gamemenuobj [menuid2].labelstr [10 + k * 10 + 7] = string.Empty; 
				gamemenuobj [menuid2].btnpic [(10 + k * 10) * 3] = gamedata.gamedatapic [0]; 
			}
			gamemenuobj [menuid2].labelstr [8] = string.Empty + (vacationframepos + 1); 
			return; 
		}

		recordnameclass recvrecordnameclass = gamedata2.allrecordname [108]; 
		recordclass recvrecordclass = gamedata2.allrecord [108]; 
		Debug.Log ("recvrecordnameclass:" + recvrecordnameclass + ",recvrecordclass:" + recvrecordclass); 

		int labeldatas = 0; 

		// The first pass only counts matches, so the array can be allocated at its exact size
		// before the second pass fills it.
		if (bossmode == 0) {
			Debug.Log ("gamemenuobj[7].labelstr[11]:" + gamemenuobj [7].labelstr [11]); 
			if (recvrecordclass != null) {
				if (recvrecordclass.recorddata != null) {
					if (recvrecordclass.recorddata.Count > 0) {
						for (int k = 0; k < recvrecordclass.recorddata.Count; k ++) {
							recorddataclass recvrecorddataclass = recvrecordclass.recorddata [k]; 
							if (recvrecorddataclass.fielddata [1].IndexOf (gamemenuobj [7].labelstr [11]) >= 0) {
								labeldatas ++; 
							}
						}
					}
				}
			}
		}

		if (bossmode == 0) {
			if (labeldatas > 0) {
				allvacationdata = new vacationdata[labeldatas]; 
			} else {
				vacationframes = 1; 
				vacationframepos = 0; 
				return; 
			}
		} else {
			// Any bossmode other than 0 takes all records, so the array length equals the record
			// count.
			allvacationdata = new vacationdata[recvrecordclass.recorddata.Count]; 
		}
		Debug.Log ("recvrecordclass.recorddata.Count:" + recvrecordclass.recorddata.Count); 
		int datapos = 0; 

		if (recvrecordclass != null) {
			if (recvrecordclass.recorddata != null) {
				if (recvrecordclass.recorddata.Count > 0) {
					for (int k = 0; k < recvrecordclass.recorddata.Count; k ++) {
						recorddataclass recvrecorddataclass = recvrecordclass.recorddata [k]; 
						// isok2 repeats the counting filter, which keeps datapos within the array
						// allocated above.
						int isok2 = 1; 
						if (bossmode == 0) {
							if (recvrecorddataclass.fielddata [1].IndexOf (gamemenuobj [7].labelstr [11]) < 0) {
								isok2 = 0; 
							}
						}
						if (isok2 > 0) {
							// k2 walks fielddata 0 to 11 in step with the assignments below, so
							// each record needs at least 12 fields. Field 1, which the filter
							// tests, lands in userid.
							int k2 = 0; 
							Debug.Log (
								"setstorelist recvrecordclass:" + recvrecordclass + ",recvrecorddataclass:" + recvrecorddataclass + ",recvrecorddataclass.fielddata:" + recvrecorddataclass.fielddata 
								+ ",recvrecorddataclass.fielddata.Count:" + recvrecorddataclass.fielddata.Count + ",recordid:" + recvrecorddataclass.recordid); 

							allvacationdata [datapos] = new vacationdata (); 

							allvacationdata [datapos].companyid = string.Empty + recvrecorddataclass.fielddata [k2]; 
							k2 ++; 
							allvacationdata [datapos].userid = string.Empty + recvrecorddataclass.fielddata [k2]; 
							k2 ++; 
							allvacationdata [datapos].companyuserid = string.Empty + recvrecorddataclass.fielddata [k2]; 
							k2 ++; 
							allvacationdata [datapos].username = string.Empty + recvrecorddataclass.fielddata [k2]; 
							k2 ++; 
							allvacationdata [datapos].senddate = string.Empty + recvrecorddataclass.fielddata [k2]; 
							k2 ++; 
							allvacationdata [datapos].date = string.Empty + recvrecorddataclass.fielddata [k2]; 
							k2 ++; 
							allvacationdata [datapos].confirmdate = string.Empty + recvrecorddataclass.fielddata [k2]; 
							k2 ++; 
							allvacationdata [datapos].vacationtype = string.Empty + recvrecorddataclass.fielddata [k2]; 
							k2 ++; 
							allvacationdata [datapos].vacationhour = string.Empty + recvrecorddataclass.fielddata [k2]; 
							k2 ++; 
							allvacationdata [datapos].vacationstr2 = string.Empty + recvrecorddataclass.fielddata [k2]; 
							k2 ++; 
							allvacationdata [datapos].vacationstr3 = string.Empty + recvrecorddataclass.fielddata [k2]; 
							k2 ++; 
							allvacationdata [datapos].ans = string.Empty + recvrecorddataclass.fielddata [k2]; 
							k2 ++; 
							allvacationdata [datapos].recordid = recvrecorddataclass.recordid; 

							Debug.Log (
								"datapos:" + datapos + ",recvrecorddataclass.recordid:" + recvrecorddataclass.recordid); 

							datapos ++; 
						}
					}
					Debug.Log ("labarallrect:" + gamemenuobj[0].labarallrect
						+ ",labarbegindatapos:" + gamemenuobj[0].labarbegindatapos); 
				}
			}
		}

		// Page count is datapos / 5 + 1 by integer division: 7 records give 2 pages, with entries
		// 5 and 6 on page index 1. The current page is then clamped into 0..vacationframes-1.
		vacationframes = (datapos / 5) + 1; 
		if (vacationframepos >= vacationframes) {
			vacationframepos = vacationframes - 1; 
		}
		if (vacationframepos < 0) {
			vacationframepos = 0; 
		}

		int menuid = 28; 
		// Clears all five rows first so a short last page shows no stale entries. Row k uses
		// labels 10+k*10 plus 1, 3, 5 and 7, and the picture of button 10+k*10.
		for (int k = 0; k < 5; k ++) {
			gamemenuobj [menuid].labelstr [10 + k * 10 + 1] = string.Empty; 
			gamemenuobj [menuid].labelstr [10 + k * 10 + 3] = string.Empty; 
			gamemenuobj [menuid].labelstr [10 + k * 10 + 5] = string.Empty; 
			gamemenuobj [menuid].labelstr [10 + k * 10 + 7] = string.Empty; 
			gamemenuobj [menuid].btnpic [(10 + k * 10) * 3] = gamedata.gamedatapic [0]; 
		}

		for (int k = 0; k < 5; k ++) {
			// Row k shows allvacationdata[vacationframepos*5 + k]; for example, page 1, row 2 is
			// entry 7.
			if (vacationframepos * 5 + k >= allvacationdata.Length) {
				break; 
			}
			gamemenuobj [menuid].labelstr [10 + k * 10 + 1] = allvacationdata [vacationframepos * 5 + k].senddate; 
			gamemenuobj [menuid].labelstr [10 + k * 10 + 3] = allvacationdata [vacationframepos * 5 + k].userid; 
			gamemenuobj [menuid].labelstr [10 + k * 10 + 5] = allvacationdata [vacationframepos * 5 + k].companyuserid; 
			gamemenuobj [menuid].labelstr [10 + k * 10 + 7] = allvacationdata [vacationframepos * 5 + k].username; 
			// "2" is checked before "1", so an ans holding both gets picture 183. Anything without
			// either gets 184.
			if (allvacationdata [vacationframepos * 5 + k].ans.IndexOf ("2") >= 0) {
				gamemenuobj [menuid].btnpic [(10 + k * 10) * 3] = gamedata.gamedatapic [183]; 
			} else if (allvacationdata [vacationframepos * 5 + k].ans.IndexOf ("1") >= 0) {
				gamemenuobj [menuid].btnpic [(10 + k * 10) * 3] = gamedata.gamedatapic [182]; 
			} else {
				gamemenuobj [menuid].btnpic [(10 + k * 10) * 3] = gamedata.gamedatapic [184]; 
			}
		}
		Debug.Log ("recvrecordclass.recorddata:" + recvrecordclass.recorddata); 
	}

	/// <summary>
	/// Returns how many company point pages are available and also stores that count in
	/// gpsareaframes. The base is 1 below VIPType 5 and 10 from 5 upward. A non-zero hundreds digit
	/// of VIPType, and then of DoAddVacation, replaces it with 10 + digit*10, so DoAddVacation wins
	/// when both are set. For example, VIPType 205 gives 30. The result is capped at 30.
	/// </summary>
	public static int getvipstores() {

		if (VIPType < 5) {
			gpsareaframes = 1; 
		} else if (VIPType >= 5) {
			gpsareaframes = 10; 
		}
		if ((VIPType % 1000 / 100) > 0) {
			gpsareaframes = 10 + (VIPType % 1000 / 100) * 10; 
		}
		if ((DoAddVacation % 1000 / 100) > 0) {
			gpsareaframes = 10 + (DoAddVacation % 1000 / 100) * 10; 
		}
		if (gpsareaframes > 30) {
			gpsareaframes = 30; 
		}

		// Below VIPType 10, the count grows to reach every point with a GPS or wifi lock; a lock
		// at index 14 raises it to at least 15. This step runs after the cap, so the result can
		// exceed 30.
		int c; 
		if (VIPType < 10) {
			for (c = 0; c < allcompnydacarpoint.Count; c ++) {
				if (allcompnydacarpoint [c].gpslock > 0) {
					if (gpsareaframes <= c) {
						gpsareaframes = c + 1; 
					}
				}
				if (allcompnydacarpoint [c].wifilock > 0) {
					if (gpsareaframes <= c) {
						gpsareaframes = c + 1; 
					}
				}
			} 
		}
	
		return gpsareaframes; 
	}

	/// <summary>
	/// Shows the company point at index gpsareaframepos on menu 27: its coordinates, wifi, store
	/// name and two lock states. getvipstores is called first to refresh gpsareaframes. An index
	/// beyond allcompnydacarpoint throws before the null check is reached.
	/// </summary>
	public static void setgpspointinfo() {
		int a = gpsareaframepos; 
		int menuid = 27; 

		getvipstores (); 

		Debug.Log ("setgpspointinfo VIPType:" + VIPType + ",DoAddVacation:" + DoAddVacation); 

		if (allcompnydacarpoint [a] != null) {
			gamemenuobj [menuid].labelstr [16] = string.Empty + allcompnydacarpoint [a].gpslat + "," + allcompnydacarpoint [a].gpslon; 
			// A point at exactly 0,0 is treated as having no coordinates and shows an empty label.
			if (allcompnydacarpoint [a].gpslat == 0 && allcompnydacarpoint [a].gpslon == 0) {
				gamemenuobj [menuid].labelstr [16] = string.Empty; 
			}
			gamemenuobj [menuid].labelstr [17] = string.Empty + allcompnydacarpoint [a].wifi; 
			gamemenuobj [menuid].labelstr [18] = string.Empty + allcompnydacarpoint [a].storename; 
			// btnpic 15 and label 12 show whether either lock is on, while btnpic 18 and label 15
			// below reflect only the wifi lock. The on state uses picture 178 with language string
			// 36 or 39, and the off state uses 179 with 166 or 167.
			if (allcompnydacarpoint [a].gpslock > 0 || allcompnydacarpoint [a].wifilock > 0) {
				gamemenuobj [menuid].btnpic [15] = gamedata.gamedatapic [178]; 
				gamemenuobj [menuid].labelstr [12] = getlanguagestr (36); 
			} else{
				gamemenuobj [menuid].btnpic [15] = gamedata.gamedatapic [179]; 
				gamemenuobj [menuid].labelstr [12] = getlanguagestr (166); 
			}
			if (allcompnydacarpoint [a].wifilock > 0) {
				gamemenuobj [menuid].btnpic [18] = gamedata.gamedatapic [178]; 
				gamemenuobj [menuid].labelstr [15] = getlanguagestr (39); 
			} else{
				gamemenuobj [menuid].btnpic [18] = gamedata.gamedatapic [179]; 
				gamemenuobj [menuid].labelstr [15] = getlanguagestr (167); 
			}
		}
	}

	/// <summary>
	/// Copies three fields into an existing object. The destination keeps its identity, so any
	/// reference to it sees the new values.
	/// </summary>
	public static void copybeaconpoint(beaconpoint srcbeaconpoint, beaconpoint desbeaconpoint){
		desbeaconpoint.beaconid = srcbeaconpoint.beaconid; 
		desbeaconpoint.beaconname = srcbeaconpoint.beaconname; 
		desbeaconpoint.beaconcode = srcbeaconpoint.beaconcode; 
	}
	/// <summary>
	/// Saves allbeaconpoint into allbeaconpoint2. The first loop pads both lists with new empty
	/// points, adding at most one to each per pass, so after Beacons passes both hold at least
	/// Beacons entries and the indexing below stays in range. Null slots in either list are
	/// skipped.
	/// </summary>
	public static void backallbeaconpoint(){
		int a = 0; 
		for (a = 0; a < Beacons; a++) {
			if (allbeaconpoint.Count < Beacons) {
				beaconpoint desbeaconpoint = new beaconpoint (); 
				allbeaconpoint.Add (desbeaconpoint); 
			}
			if (allbeaconpoint2.Count < Beacons) {
				beaconpoint desbeaconpoint = new beaconpoint (); 
				allbeaconpoint2.Add (desbeaconpoint); 
			}
		}
		for (a = 0; a < Beacons; a++) {
			if (allbeaconpoint [a] != null) {
				if (allbeaconpoint2 [a] != null) {
					copybeaconpoint (allbeaconpoint [a], allbeaconpoint2 [a]); 
				}
			}
		}
	}
	/// <summary>
	/// Reverse of backallbeaconpoint: after the same padding, copies allbeaconpoint2 back over
	/// allbeaconpoint, undoing changes made since the backup.
	/// </summary>
	public static void restoreallbeaconpoint(){
		int a = 0; 
		for (a = 0; a < Beacons; a++) {
			if (allbeaconpoint.Count < Beacons) {
				beaconpoint desbeaconpoint = new beaconpoint (); 
				allbeaconpoint.Add (desbeaconpoint); 
			}
			if (allbeaconpoint2.Count < Beacons) {
				beaconpoint desbeaconpoint = new beaconpoint (); 
				allbeaconpoint2.Add (desbeaconpoint); 
			}
		}
		for (a = 0; a < Beacons; a++) {
			if (allbeaconpoint [a] != null) {
				if (allbeaconpoint2 [a] != null) {
					copybeaconpoint (allbeaconpoint2 [a], allbeaconpoint [a]); 
				}
			}
		}
	}

	/// <summary>
	/// Same three-field copy as copybeaconpoint, for wifi points.
	/// </summary>
	public static void copywifipoint(wifipoint srcwifipoint, wifipoint deswifipoint){
		deswifipoint.wifiid = srcwifipoint.wifiid; 
		deswifipoint.wifiname = srcwifipoint.wifiname; 
		deswifipoint.wificode = srcwifipoint.wificode; 
	}
	/// <summary>
	/// Saves allwifipoint into allwifipoint2 with Wifis as the length, padding and skipping nulls
	/// as backallbeaconpoint does.
	/// </summary>
	public static void backallwifipoint(){
		int a = 0; 
		for (a = 0; a < Wifis; a++) {
			if (allwifipoint.Count < Wifis) {
				wifipoint deswifipoint = new wifipoint (); 
				allwifipoint.Add (deswifipoint); 
			}
			if (allwifipoint2.Count < Wifis) {
				wifipoint deswifipoint = new wifipoint (); 
				allwifipoint2.Add (deswifipoint); 
			}
		}
		for (a = 0; a < Wifis; a++) {
			if (allwifipoint [a] != null) {
				if (allwifipoint2 [a] != null) {
					copywifipoint (allwifipoint [a], allwifipoint2 [a]); 
				}
			}
		}
	}
	/// <summary>
	/// Copies allwifipoint2 back over allwifipoint. If allwifipoint2 holds only entries padded
	/// here, the live list receives their default values.
	/// </summary>
	public static void restoreallwifipoint(){
		int a = 0; 
		for (a = 0; a < Wifis; a++) {
			if (allwifipoint.Count < Wifis) {
				wifipoint deswifipoint = new wifipoint (); 
				allwifipoint.Add (deswifipoint); 
			}
			if (allwifipoint2.Count < Wifis) {
				wifipoint deswifipoint = new wifipoint (); 
				allwifipoint2.Add (deswifipoint); 
			}
		}
		for (a = 0; a < Wifis; a++) {
			if (allwifipoint [a] != null) {
				if (allwifipoint2 [a] != null) {
					copywifipoint (allwifipoint2 [a], allwifipoint [a]); 
				}
			}
		}
	}

	/// <summary>
	/// Same three-field copy, for spec points.
	/// </summary>
	public static void copyspecpoint(specpoint srcspecpoint, specpoint desspecpoint){
		desspecpoint.specid = srcspecpoint.specid; 
		desspecpoint.specname = srcspecpoint.specname; 
		desspecpoint.speccode = srcspecpoint.speccode; 
	}
	/// <summary>
	/// Backs up allspecpoint into allspecpoint2, using Specs as the length.
	/// </summary>
	public static void backallspecpoint(){
		int a = 0; 
		for (a = 0; a < Specs; a++) {
			if (allspecpoint.Count < Specs) {
				specpoint desspecpoint = new specpoint (); 
				allspecpoint.Add (desspecpoint); 
			}
			if (allspecpoint2.Count < Specs) {
				specpoint desspecpoint = new specpoint (); 
				allspecpoint2.Add (desspecpoint); 
			}
		}
		for (a = 0; a < Specs; a++) {
			if (allspecpoint [a] != null) {
				if (allspecpoint2 [a] != null) {
					copyspecpoint (allspecpoint [a], allspecpoint2 [a]); 
				}
			}
		}
	}
	/// <summary>
	/// Restores allspecpoint from allspecpoint2 after padding both lists to Specs entries.
	/// </summary>
	public static void restoreallspecpoint(){
		int a = 0; 
		for (a = 0; a < Specs; a++) {
			if (allspecpoint.Count < Specs) {
				specpoint desspecpoint = new specpoint (); 
				allspecpoint.Add (desspecpoint); 
			}
			if (allspecpoint2.Count < Specs) {
				specpoint desspecpoint = new specpoint (); 
				allspecpoint2.Add (desspecpoint); 
			}
		}
		for (a = 0; a < Specs; a++) {
			if (allspecpoint [a] != null) {
				if (allspecpoint2 [a] != null) {
					copyspecpoint (allspecpoint2 [a], allspecpoint [a]); 
				}
			}
		}
	}

	/// <summary>
	/// Copies all seven location and lock fields, so a restored company point regains its
	/// coordinates, wifi, both locks, gpslen and store name.
	/// </summary>
	public static void copycompnydacarpoint(compnydacarpoint srccompnydacarpoint, compnydacarpoint descompnydacarpoint){
		descompnydacarpoint.gpslon = srccompnydacarpoint.gpslon; 
		descompnydacarpoint.gpslat = srccompnydacarpoint.gpslat; 
		descompnydacarpoint.wifi = srccompnydacarpoint.wifi; 
		descompnydacarpoint.gpslock = srccompnydacarpoint.gpslock; 
		descompnydacarpoint.wifilock = srccompnydacarpoint.wifilock; 
		descompnydacarpoint.gpslen = srccompnydacarpoint.gpslen; 
		descompnydacarpoint.storename = srccompnydacarpoint.storename; 
	}
	/// <summary>
	/// Backs up the company points into allcompnydacarpoint2, sized by allcompanydacarpoints rather
	/// than by the list's Count.
	/// </summary>
	public static void backallcompnydacarpoint(){
		int a = 0; 
		for (a = 0; a < allcompanydacarpoints; a++) {
			if (allcompnydacarpoint.Count < allcompanydacarpoints) {
				compnydacarpoint descompnydacarpoint = new compnydacarpoint (); 
				allcompnydacarpoint.Add (descompnydacarpoint); 
			}
			if (allcompnydacarpoint2.Count < allcompanydacarpoints) {
				compnydacarpoint descompnydacarpoint = new compnydacarpoint (); 
				allcompnydacarpoint2.Add (descompnydacarpoint); 
			}
		}
		for (a = 0; a < allcompanydacarpoints; a++) {
			if (allcompnydacarpoint [a] != null) {
				if (allcompnydacarpoint2 [a] != null) {
					copycompnydacarpoint (allcompnydacarpoint [a], allcompnydacarpoint2 [a]); 
				}
			}
		}
	}
	/// <summary>
	/// Restores the company points from the backup; getvipstores and setgpspointinfo read the
	/// restored allcompnydacarpoint.
	/// </summary>
	public static void restoreallcompnydacarpoint(){
		int a = 0; 
		for (a = 0; a < allcompanydacarpoints; a++) {
			if (allcompnydacarpoint.Count < allcompanydacarpoints) {
				compnydacarpoint descompnydacarpoint = new compnydacarpoint (); 
				allcompnydacarpoint.Add (descompnydacarpoint); 
			}
			if (allcompnydacarpoint2.Count < allcompanydacarpoints) {
				compnydacarpoint descompnydacarpoint = new compnydacarpoint (); 
				allcompnydacarpoint2.Add (descompnydacarpoint); 
			}
		}
		for (a = 0; a < allcompanydacarpoints; a++) {
			if (allcompnydacarpoint [a] != null) {
				if (allcompnydacarpoint2 [a] != null) {
					copycompnydacarpoint (allcompnydacarpoint2 [a], allcompnydacarpoint [a]); 
				}
			}
		}
	}

	public static void loadcompanyinfo(){
	}

	public static void savecompanyinfo(){
	}

	public static string decodewwwutf8str(string wwwretstr){
		string retstr = string.Empty; 
		int a = 0; 
		int strpos = 0; 
		for (a = 0; a < wwwretstr.Length; a ++) {
			if (wwwretstr [a] == 0xfeff) {
				strpos ++; 
			} else {
				break; 
			}
		}
		retstr = wwwretstr.Substring (strpos); 
		return retstr; 
	}

	/// <summary>
	/// Splits a flat string array into company records and lays them out as rows on menu 19. A
	/// record starts at each even index whose entry contains "-1", and its values are read from odd
	/// offsets after that start. Two passes first count these starts and then store them in
	/// companyinfostrbeginpos. Each shown row b owns ten label and button slots starting at
	/// labarbegindatapos + b*10, at y = 200 + b*30.
	/// </summary>
	private static void setallcompanyinfomenu(string[] setstr) {
		int b = 0; 
		int c = 0; 

		// The array is indexed only when record name table 102 exists. Otherwise allcompanyinfostr
		// and the start indices from an earlier call stay in use.
		if (setstr != null) {
			if (setstr.Length > 0) {
				if (gamedata2.allrecordname.Count > 102) {
					recordnameclass recvrecordnameclass = gamedata2.allrecordname [102]; 
					if (recvrecordnameclass != null) {
						allcompanyinfostr = setstr; 

						int allrecorditems = 0; 
						// Only even positions are tested, so a "-1" at an odd index never starts a
						// record.
						for (b = 0; b < allcompanyinfostr.Length; b = b + 2) {
							if (allcompanyinfostr [b].IndexOf ("-1") >= 0) {
								allrecorditems ++; 
							}
						}

						companyinfostrbeginpos = new int[allrecorditems]; 
						allrecorditems = 0; 

						for (b = 0; b < allcompanyinfostr.Length; b = b + 2) {
							if (allcompanyinfostr [b].IndexOf ("-1") >= 0) {
								companyinfostrbeginpos [allrecorditems] = b; 
								allrecorditems ++; 
							}
						}
					}
				}
			}
		}

		// With no records, the menu is left untouched.
		if (companyinfostrbeginpos == null || companyinfostrbeginpos.Length == 0) {
			return; 
		}

		int menuid = 19; 
		// Each row needs ten slots, so a gap of 100 slots between labarbegindatapos and the
		// maximum gives 10 rows.
		int defshowitems = (GameMenuObj.GameMenuObj_MaxLabels - gamemenuobj [menuid].labarbegindatapos) / 10; 
		for (b = 0; b < defshowitems; b++) {
			// Only columns 0 to 2 are configured. Column 0 also places the row's three buttons at
			// x 440, 500 and 560, in slots +0, +1 and +2.
			for (c = 0; c < 9; c++) {
				int labelpos = gamemenuobj [menuid].labarbegindatapos + b * 10 + c; 
				if (labelpos >= GameMenuObj.GameMenuObj_MaxLabels) {
					break; 
				}
				if (c == 0) {
					gamemenuobj [menuid].labelrect [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = new Rect (0, 200 + b * 30, 120, 28); 
					gamemenuobj [menuid].labelstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = string.Empty; 
					gamemenuobj [menuid].labelfontsize [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = 22; 
					gamemenuobj [menuid].labelcenter [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = 1; 
					gamemenuobj [menuid].btnrect [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = new Rect (440, 200 + b * 30, 60, 28); 
					gamemenuobj [menuid].btnstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = string.Empty; 
					gamemenuobj [menuid].btnrect [gamemenuobj [menuid].labarbegindatapos + b * 10 + 1] = new Rect (500, 200 + b * 30, 60, 28); 
					gamemenuobj [menuid].btnstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + 1] = string.Empty; 
					gamemenuobj [menuid].btnrect [gamemenuobj [menuid].labarbegindatapos + b * 10 + 2] = new Rect (560, 200 + b * 30, 40, 28); 
					gamemenuobj [menuid].btnstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + 2] = string.Empty; 
				} 

				if (c == 1) {
					gamemenuobj [menuid].labelrect [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = new Rect (130, 200 + b * 30, 200, 28); 
					gamemenuobj [menuid].labelstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = string.Empty; 
					gamemenuobj [menuid].labelfontsize [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = 22; 
					gamemenuobj [menuid].labelcenter [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = 1; 
					gamemenuobj [menuid].labelmode [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = 0; 
				} 

				if (c == 2) {
					gamemenuobj [menuid].labelrect [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = new Rect (340, 200 + b * 30, 1100, 28); 
					gamemenuobj [menuid].labelstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = string.Empty; 
					gamemenuobj [menuid].labelfontsize [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = 22; 
					gamemenuobj [menuid].labelcenter [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = 1; 
					gamemenuobj [menuid].labelmode [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = 0; 
				} 
			}
		}

		if (companyinfostrbeginpos != null) {
			if (companyinfostrbeginpos.Length > 0) {
				int strpos = 0; 
				int strpos2 = 0; 
				// datas is the record's length, measured to the next start or, for the last
				// record, to the array end. It guards the optional trailing values read below.
				for (b = 0; b < companyinfostrbeginpos.Length && b < defshowitems; b++) {
					int beginpos = companyinfostrbeginpos [b]; 
					int datas = 0; 
					if (b < companyinfostrbeginpos.Length - 1) {
						datas = companyinfostrbeginpos [b + 1] - beginpos; 
					} else {
						datas = allcompanyinfostr.Length - beginpos; 
					}
					// Column 0 shows the entry at beginpos+3. Column 1 shows beginpos+7, a slash,
					// then beginpos+5, in font size 14.
					for (c = 0; c < 2; c++) {
						strpos = beginpos + 2 + c * 2 + 1; 
						strpos2 = beginpos + 2 + 4 + 1; 
						Debug.Log ("beginpos:" + beginpos + ",j:" + b + ",k:" + c + ",strpos:" + strpos + ",len:" + allcompanyinfostr.Length); 
						gamemenuobj [menuid].labelstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = 
							string.Empty + allcompanyinfostr [strpos]; 
						if (c == 1) {
							gamemenuobj [menuid].labelstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = 
								string.Empty + allcompanyinfostr[strpos2] + "/" + allcompanyinfostr [strpos]; 
							gamemenuobj [menuid].labelfontsize [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = 14; 
						} else if (c == 0) {
							gamemenuobj [menuid].labelstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = 
								string.Empty + allcompanyinfostr [strpos]; 
							// Button texts depend on isroot. Value 1 sets the first button and,
							// when button 4 has text, the third one; value 2 sets only the first.
							// Any other value leaves the cleared texts.
							if (isroot == 1) {
								gamemenuobj [menuid].btnstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = "內容"; 
								if (gamemenuobj [menuid].btnstr [4].Length > 0) {
									gamemenuobj [menuid].btnstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + 2] = "下"; 
								}
							} else if (isroot == 2) {
								gamemenuobj [menuid].btnstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + c] = "下線"; 
							}
							Debug.Log ("isroot:" + isroot + "," + gamemenuobj [menuid].btnstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + c]); 
						}
					}

					string lockstr = "未鎖定"; 
					// The lock flag is at beginpos+53. beginpos+55 is parsed as totalcuppoints,
					// beginpos+59 as cupdays, and beginpos+57 is passed to getvipdays as a string.
					// A failed parse leaves 0.
					strpos = beginpos + 2 + 50 + 1; 
					if (allcompanyinfostr [strpos].IndexOf ("1") >= 0) {
						lockstr = "鎖定"; 
						gamemenuobj [menuid].btnstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + 1] = "解鎖"; 
					} else {
						gamemenuobj [menuid].btnstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + 1] = "鎖定"; 
					}

					int cupdays = 0; 
					int totalcuppoints = 0; 
					int.TryParse (allcompanyinfostr[strpos + 2], out totalcuppoints); 
					int.TryParse (allcompanyinfostr[strpos + 6], out cupdays); 
					int vipdays = getvipdays (allcompanyinfostr[strpos + 4], cupdays, totalcuppoints); 

					string str2 = string.Empty; 
					Debug.Log ("datas:" + datas); 
					// The optional values at beginpos+61 and +63 are appended only when they fall
					// inside the record. For example, datas 62 includes +61 but not +63.
					if (strpos + 8 - beginpos < datas) {
						str2 += ",認證email:" + allcompanyinfostr [strpos + 8];
					}
					if (strpos + 10 - beginpos < datas) {
						str2 += ",綁定碼:" + allcompanyinfostr[strpos + 10]; 
					}
					// A vipdays of 0 marks the row as Free; otherwise the row shows the VIP day
					// count. Both variants list the same entries after that.
					if (vipdays == 0) {
						gamemenuobj [menuid].labelstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + 2] = 
							string.Empty + lockstr + "[Free]"
							+ ",人數" + allcompanyinfostr [strpos + 2] + ",儲值日期:" + allcompanyinfostr [strpos + 4] + ",點數:" + allcompanyinfostr [strpos + 6] 
							+ str2; 
					} else {
						gamemenuobj [menuid].labelstr [gamemenuobj [menuid].labarbegindatapos + b * 10 + 2] = 
							string.Empty + lockstr + "VIP:" + vipdays + "天"
							+ ",人數" + allcompanyinfostr [strpos + 2] + ",儲值日期:" + allcompanyinfostr [strpos + 4] + ",點數:" + allcompanyinfostr [strpos + 6] 
							+ str2; 
					}
				}
			}
		}

		// The scroll content height covers every record at 30 per row, including those beyond
		// defshowitems, and the content is 40 narrower than the view.
		gamemenuobj [menuid].labarallrect = new Rect (0, 200, gamemenuobj [menuid].labarviewrect.width - 40, companyinfostrbeginpos.Length * 30); 
	}
}
