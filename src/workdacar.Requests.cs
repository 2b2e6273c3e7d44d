using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class workdacar : MonoBehaviour {

	// The request sender. decodewww() reads each reply from WwwObject; this part starts the request
	// that the pending op, record type or press asks for. URL paths: the request table in the README.
	static int sentwwwopid = 0;
	static int sendverstep = 0;
	static int sendnamestep = 0;
	static int sendrulestep = 0;
	static int senduseridstep = 0;
	static int senduserallstep = 0;
	static int accountloginstep = 0;
	static int accountmenustep = 0;
	static int userallwaitopid = 0;
	static float accountlogintime = 0;
	static WebRequestHandle accwwwobj = new WebRequestHandle();

	static string wwwarg(string str) {
		return Uri.EscapeDataString(str == null ? string.Empty : str);
	}

	static string wwwmobileid() {
		if (gamedata.mobileid.Length < 5) gamedata.getmobileid();
		return gamedata.mobileid;
	}

	static void sendwww(int opid, string url) {
		Debug.Log("sendwww op:" + opid + ",url:" + url);
		RunWwwOpId = opid;
		sentwwwopid = opid;
		IEnumerator run = WwwObject.runwww(url);
		run.MoveNext();
	}

	/// Called every frame after decodewww(): starts at most one request.
	public static void dosendwww() {
		string workurl = gamedata.workurl + "/workdacar/";
		checkaccountwww(workurl);
		// The first account login is answered before the version check: op 1 opens screens by the account type.
		if (accwwwobj.nowwww != 0 && getverid == 0) return;
		// A stored "userall" bundle is worked through one segment per frame: segment k is record
		// type 100 + k. The bundle is cleared after the last one so that replies are polled again.
		if (userallrecvstr.Length > 0) {
			// An op that a press starts meanwhile waits until the bundle is through.
			if (RunWwwOpId != 0 && RunWwwOpId != 7) {
				userallwaitopid = RunWwwOpId;
				RunWwwOpId = 0;
			}
			if (RunWwwOpId != 0) return;
			userallrecvstrpos++;
			if (userallrecvstr2 != null && userallrecvstrpos < userallrecvstr2.Length && userallrecvstrpos <= 13) {
				userallneedrecordtype = 100 + userallrecvstrpos;
				RunWwwOpId = 7;
				return;
			}
			userallrecvstr = string.Empty;
			userallrecvstr2 = null;
			userallrecvstrpos = 1;
			userallneedrecordtype = 0;
			sentwwwopid = 0;
			RunWwwOpId = userallwaitopid;
			userallwaitopid = 0;
			return;
		}
		if (WwwObject.nowwww != 0) {
			// A failed request leaves the handle busy: it is given up and its op is ended.
			if (WwwObject.answww != null && !string.IsNullOrEmpty(WwwObject.answww.error)) {
				Debug.Log("sendwww error:" + WwwObject.answww.error + "," + WwwObject.runwwwurl);
				MapScreen.systeminfostr = string.Empty + WwwObject.answww.error;
				MapScreen.systeminfomode = 1000;
				WwwObject.answww = null;
				WwwObject.nowwww = 0;
				RunWwwOpId = 0;
				RunWwwOpId2 = 0;
				sentwwwopid = 0;
			}
			return;
		}
		if (RunWwwOpId == sentwwwopid && sentwwwopid != 0) {
			// The reply came and matched no handler (or was empty): the op is over.
			RunWwwOpId = 0;
		}
		sentwwwopid = 0;
		if (sendexportwww()) return;
		if (RunWwwOpId == 1000) return;
		if (sendcompanywww(workurl)) return;
		if (sendstorewww(workurl)) return;
		if (RunWwwOpId != 0) {
			sendopwww(RunWwwOpId, workurl);
			return;
		}
		// Presses that DoOnGUI leaves pending for this loop.
		if (gamemenuobj != null && gamemenuobj.Length > 12 && gamemenuobj[12] != null && gamemenuobj[12].closetype == 1 && gamemenuobj[12].pushbtnid == 6) {
			gamemenuobj[12].pushbtnid = 0;
			sendopwww(12, workurl);
			return;
		}
		if (bossmode == 0 && gamemenuobj != null && gamemenuobj.Length > 7 && gamemenuobj[7] != null && gamemenuobj[7].closetype == 1 &&
			(gamemenuobj[7].pushbtnid == 14 || gamemenuobj[7].pushbtnid == 87)) {
			gamemenuobj[7].pushbtnid = 0;
			sendopwww(8, workurl);
			return;
		}
		// Menu 60's 修改密碼: the typed password is saved as the web password of the profile and the staff row (op 8).
		if (bossmode == 0 && gamemenuobj != null && gamemenuobj[60] != null && gamemenuobj[60].closetype == 1 && gamemenuobj[60].pushbtnid == 11) {
			gamemenuobj[60].pushbtnid = 0;
			gamemenuobj[7].labelstr[43] = gamemenuobj[60].labelstr[5];
			sendopwww(8, workurl);
			return;
		}
		if (sendpunchwww(workurl)) return;
		// Account creation and the resend of its confirmation mail (op 14).
		if (MapScreen.creatememberfirsttime == 1 && MapScreen.phoneid.Length > 0) {
			MapScreen.creatememberfirsttime = 0;
			sendconfirmemail = 2;
			accountloginstep = 0;
			sendwww(14, workurl + "createmember.php?" + wwwarg(MapScreen.phoneid) + "&" + wwwarg(wwwmobileid()));
			return;
		}
		if (gamedata.LogInAccountType == -1) {
			gamedata.LogInAccountType = 0;
			sendconfirmemail = 2;
			sendwww(14, workurl + "sendconfirmemail.php?" + wwwarg(MapScreen.phoneid));
			return;
		}
		// Start-up: version and clock (op 1), field names (op 6), rules (op 2), then the records.
		if (getverid == 0) {
			if (sendverstep == 0) {
				sendverstep = 1;
				sendopwww(1, workurl);
			}
			return;
		}
		if (getverid < 0) return;
		if (sendnamestep == 0) {
			sendnamestep = 1;
			sendopwww(6, workurl);
			return;
		}
		if (sendrulestep == 0) {
			sendrulestep = 1;
			if (PlayerPrefs.GetString("userrulestr").Length == 0 && string.IsNullOrEmpty(userrulestr)) {
				sendopwww(2, workurl);
				return;
			}
		}
		// The user build without a verified account starts on the account screen 25 (once the rules are accepted),
		// as menu 24 does for the company login; it gives way to the main screen 3 once the account is verified.
		if (bossmode == 0 && accountmenustep == 0 && PlayerPrefs.GetString("userrulestr").Length > 0 && gamedata.LogInAccountType <= 0 &&
			(MapScreen.phoneid.Length == 0 || (accountloginstep > 0 && accwwwobj.nowwww == 0))) {
			accountmenustep = 1;
			gamemenuobj[25].labelmode[9] = 40;
			if (gamedata.LogInAccountID != 0 && MapScreen.phoneid.IndexOf("@") >= 0) {
				gamemenuobj[25].labelstr[9] = string.Empty + MapScreen.phoneid;
				gamemenuobj[25].labelmode[9] = 0;
			}
			gamemenuobj[25].closetype = 1;
		}
		if (bossmode == 0 && accountmenustep == 1 && gamedata.LogInAccountType > 0) {
			accountmenustep = 2;
			gamemenuobj[25].closetype = 2;
			gamemenuobj[41].closetype = 2;
			gamemenuobj[3].closetype = 1;
		}
		// The boss build without an app account starts on menu 24 (log in / create a company), which keeps 12
		// closed; once the account made through 25 is verified, 24 comes back for the person's next step.
		if (bossmode == 1 && accountmenustep == 0 && PlayerPrefs.GetString("userrulestr").Length > 0 && PlayerPrefs.GetString("phoneid").Length == 0) {
			accountmenustep = 1;
			gamemenuobj[24].closetype = 1;
		}
		if (bossmode == 1 && accountmenustep == 1 && gamedata.LogInAccountType > 0 && gamemenuobj[25].closetype == 1) {
			accountmenustep = 2;
			gamemenuobj[25].closetype = 2;
			gamemenuobj[24].closetype = 1;
		}
		if (needrecordtypedata > 0) {
			sendopwww(7, workurl);
			return;
		}
		if (bossmode == 0) {
			if (userid.Length == 0) {
				userid = PlayerPrefs.GetString("userid");
				if (userid.Length > 0 && gamemenuobj[7].labelstr[11].Length == 0) gamemenuobj[7].labelstr[11] = userid;
			}
			if (userid.Length == 0 && senduseridstep == 0 && gamedata.LogInAccountType > 0 && MapScreen.phoneid.Length > 0) {
				senduseridstep = 1;
				sendopwww(3, workurl);
				return;
			}
			if (userid.Length > 0 && senduserallstep == 0) {
				senduserallstep = 1;
				getrecordstep = maxrecordtype + 1;
				sendwww(7, workurl + "getuserall.php?" + wwwarg(userid) + "&" + wwwarg(wwwmobileid()));
				return;
			}
		}
		else if (getrecordstep <= 102) {
			// The boss build steps through its own records before a login (101, 102): an empty 102
			// hides the binding change button (decodewww, getrecordstep 103).
			if (getrecordstep < 101) getrecordstep = 101;
			sendopwww(7, workurl);
			return;
		}
	}

	/// Builds and starts the request of one op.
	static void sendopwww(int opid, string workurl) {
		string datestr = string.Empty + DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + " " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second;
		switch (opid) {
		case 1:
			sendverstep = 1;
			sendwww(1, gamedata.workurl + getverurl());
			break;
		case 2:
			sendwww(2, workurl + "getuserrule.php?" + languagepos);
			break;
		case 3:
			sendwww(3, workurl + "getuserid.php?" + wwwarg(MapScreen.phoneid) + "&" + wwwarg(wwwmobileid()));
			break;
		case 5:
			sendwww(5, workurl + "getcompanybyemail.php?" + wwwarg(gamemenuobj[1].labelstr[33]));
			break;
		case 6:
			sendwww(6, workurl + "getrecordname.php?" + bossmode);
			break;
		case 7:
			int recordtype = needrecordtypedata;
			if (recordtype <= 0) {
				recordtype = getrecordstep;
				getrecordstep++;
			}
			string usercode = bossmode == 0 ? userid : string.Empty;
			string companyid = bossmode == 0 ? gamemenuobj[7].labelstr[13] : bosscompanyid;
			string filter = string.Empty;
			if (bossmode == 0 && (recordtype == 103 || recordtype == 108 || recordtype == 109)) filter = "&" + wwwarg(userid);
			sendwww(7, workurl + "getrecord.php?" + recordtype + "&" + wwwarg(usercode) + "&" + wwwarg(companyid) + "&" + bossmode + filter);
			break;
		case 8:
			string savecode = userid.Length > 0 ? userid : gamemenuobj[7].labelstr[11];
			// Without a company, renewplayermenu hides slot 13 and opens 41 (enlarged letters) for the company code and
			// 26 (caption "Email") for the e-mail; the reply reads the code asked for in 13.
			int nocompany = gamemenuobj[7].labelstr[13].Length == 0 ? 1 : 0;
			if (nocompany > 0) gamemenuobj[7].labelstr[13] = gamemenuobj[7].labelstr[41].ToUpper();
			sendwww(8, workurl + "saveuser.php?" + wwwarg(savecode) + "&" + wwwarg(gamemenuobj[7].labelstr[13].ToUpper()) + "&" +
				wwwarg(gamemenuobj[7].labelstr[17]) + "&" + wwwarg(gamemenuobj[7].labelstr[19]) + "&" + wwwarg(gamemenuobj[7].labelstr[nocompany > 0 ? 26 : 41]) + "&" +
				wwwarg(gamemenuobj[7].labelstr[43]) + "&" + docompanybind + "&" + wwwarg(wwwmobileid()));
			break;
		case 12:
			sendwww(12, workurl + "companylogin.php?" + wwwarg(gamemenuobj[12].labelstr[31].ToUpper()) + "&" + wwwarg(gamemenuobj[12].labelstr[32]) + "&" +
				wwwarg(gamemenuobj[12].labelstr[33]) + "&" + wwwarg(wwwmobileid()) + "&" + wwwarg(datestr));
			break;
		case 15:
			forgetcreatecompanyconfirmemail = string.Empty;
			sendwww(15, workurl + "forgetpassword.php?" + wwwarg(forgetcreatecompanyid));
			break;
		case 16:
			if (forgetcreatecompanyconfirmemail.Length == 0) {
				RunWwwOpId = 0;
				RunWwwOpId2 = 0;
				MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
				MapScreen.systeminfostr = "請填入正確的公司代碼或公司註冊的聯絡手機號碼";
				MapScreen.systeminfomode = 1000;
				break;
			}
			sendwww(17, gamedata.sendemailurl + MapScreen.dbpos + "/workdacar/sendnewpassword.php?" + wwwarg(forgetcreatecompanyid) + "&" + wwwarg(forgetcreatecompanynewpassword));
			break;
		case 31:
			sendwww(32, workurl + "verifyusercode.php?" + wwwarg(MapScreen.systeminfoinputstr) + "&" + wwwarg(MapScreen.phoneid));
			break;
		default:
			Debug.Log("sendwww: no request for op " + opid);
			break;
		}
	}

	/// The account login (no decodewww op): its reply "id;type" sets gamedata.LogInAccountID/Type. It runs
	/// at start, on MapScreen.absdologin, after op 14, and every 5 s while a known account is unverified.
	static void checkaccountwww(string workurl) {
		if (accwwwobj.nowwww != 0) {
			string reply = accwwwobj.checkwwwfinish();
			if (reply.Length > 0) {
				string[] fields = reply.Split(";"[0]);
				long accountid = 0;
				int accounttype = 0;
				if (fields.Length >= 2 && long.TryParse(fields[0], out accountid) && int.TryParse(fields[1], out accounttype)) {
					gamedata.LogInAccountID = accountid;
					gamedata.LogInAccountType = accounttype;
				}
				Debug.Log("account:" + reply + ",LogInAccountID:" + gamedata.LogInAccountID + ",LogInAccountType:" + gamedata.LogInAccountType);
			}
			else if (accwwwobj.answww != null && !string.IsNullOrEmpty(accwwwobj.answww.error)) {
				accwwwobj.answww = null;
				accwwwobj.nowwww = 0;
			}
			return;
		}
		if (MapScreen.phoneid.Length == 0) {
			MapScreen.phoneid = PlayerPrefs.GetString("phoneid");
			if (MapScreen.phoneid.Length == 0) return;
		}
		if (MapScreen.absdologin == 1) {
			MapScreen.absdologin = 0;
			accountloginstep = 0;
		}
		if (RunWwwOpId == 14) return;
		if (accountloginstep == 0 || (gamedata.LogInAccountID != 0 && gamedata.LogInAccountType == 0 && Time.realtimeSinceStartup - accountlogintime > 5)) {
			accountloginstep = 1;
			accountlogintime = Time.realtimeSinceStartup;
			IEnumerator run = accwwwobj.runwww(workurl + "accountlogin.php?" + wwwarg(MapScreen.phoneid) + "&" + wwwarg(wwwmobileid()));
			run.MoveNext();
		}
	}

	/// The month export (menus 16, 39): a queued monthexportrunurl (monthexportop 1) is downloaded by
	/// StreamMonthExport as op 13, whose callback ends it and leaves op 23 with the mail request in
	/// monthexportfilename; op 23 sends it and its reply is op 24. True while the export holds the sender.
	static bool sendexportwww() {
		if (RunWwwOpId == 13) return true;
		if (RunWwwOpId == 23) {
			sendwww(24, monthexportfilename);
			return true;
		}
		if (RunWwwOpId != 0 || monthexportop != 1 || monthexportrunurl.Length == 0) return false;
		GameObject obj = GameObject.Find("workdacar");
		if (obj == null) return false;
		RunWwwOpId = 13;
		obj.GetComponent<workdacar>().StreamMonthExport();
		return true;
	}

	// ---- company setup: company form, punch sites, checkpoints, staff ----
	static int companysavestep = 0;
	static int companycreatedone = 0;
	static int pointsaveop = 0;
	static int staffsavestep = 0;
	static int staffeditrow = -1;
	static int staffeditid = -1;

	/// The company setup's requests and the steps after their replies: a new company's id (op 33), the
	/// wizard's finish (menu 50) to the login, the checkpoint uploads (ops 35, 36, 37, 30) and the staff
	/// writes (op 10) followed by a fresh download of their record; menu 1's pending presses 40 (position),
	/// 41 (Wi-Fi), 42 (GPS lock), 121 (save) and menu 11's staff presses. True when it acted this frame.
	static bool sendcompanywww(string workurl) {
		if (RunWwwOpId != 0 || bossmode != 1 || gamemenuobj == null) return false;
		// A boss logged in to the company owns it: menu 1's checks treat it as created (CheckCanSaveCompany).
		if (selfcreatecompanyid.Length == 0 && bossaccountid.Length > 0 && isroot == 0) selfcreatecompanyid = bosscompanyid;
		if (companysavestep == 1) {
			companysavestep = 0;
			companycreated(WwwObject.wwwretstr);
			return true;
		}
		if (pointsaveop != 0 || staffsavestep != 0) {
			int recordtype = pointsaveop == 35 ? 111 : pointsaveop == 36 ? 112 : pointsaveop == 37 ? 113 : pointsaveop == 30 ? 110 : 104;
			pointsaveop = 0;
			staffsavestep = 0;
			gamedata2.delrecord(recordtype);
			needrecordtypedata = recordtype;
			return false;
		}
		if (needrecordtypedata == 104 && pushcreatecompany >= 10 && gamemenuobj[50].closetype == 1) companycreatedone = 1;
		else if (companycreatedone == 1 && needrecordtypedata == 0) {
			companycreatedone = 0;
			if (gamemenuobj[50].closetype == 1) {
				gamemenuobj[50].closetype = 2;
				RunWwwOpId = 1;
				return true;
			}
		}
		string[] urls = { addbeaconurl, addwifiurl, addspecurl, addsales110url };
		int[] ops = { 35, 36, 37, 30 };
		for (int j = 0; j < urls.Length; j++) {
			if (urls[j].Length > 0) {
				if (j == 0) addbeaconurl = string.Empty;
				if (j == 1) addwifiurl = string.Empty;
				if (j == 2) addspecurl = string.Empty;
				if (j == 3) addsales110url = string.Empty;
				pointsaveop = ops[j];
				sendwww(ops[j], urls[j]);
				return true;
			}
		}
		if (sendcompanyform(workurl)) return true;
		return sendstaffwww(workurl);
	}

	/// The reply to a new company's form: ENV(record 102) names the company id, which the login takes
	/// next; "nodata" means the login e-mail already has a company; none (a failed request) ends the try.
	static void companycreated(string reply) {
		if (reply.Length == 0) {
			pushcreatecompany = 0;
			return;
		}
		string[] fields = (reply.IndexOf("nodata") < 0 ? StringCode.decodebase64str(reply) : "nodata").Split(","[0]);
		pushcreatecompany = 10;
		if (fields.Length < 4 || fields[3].Length == 0 || fields[0] != "102") {
			MapScreen.emailexist = 1;
			MapScreen.systeminfostr = getlanguagestr(231);
			MapScreen.systeminfomode = 1000;
			needrecordtypedata = 0;
			gamemenuobj[50].closetype = 2;
			RunWwwOpId = 1;
			return;
		}
		selfcreatecompanyid = fields[3];
		bosscompanyid = fields[3];
		gamemenuobj[12].labelstr[31] = fields[3];
		PlayerPrefs.SetString("bosslogincompanyid", fields[3]);
		PlayerPrefs.Save();
		Debug.Log("公司建立完成:" + fields[3]);
	}

	/// Menu 1's pending presses. 121 saves the form and the punch sites (record 102 fields: slot 31+f of
	/// menu 1, 16 the time zone, 33 the sales radius flags, site 0 in 35 and 7-11, site k in 36+6(k-1)),
	/// after CheckCanSaveCompany when menu 1 itself is open; without a login it creates the company.
	static bool sendcompanyform(string workurl) {
		int i = 1;
		int b = gamemenuobj[i].pushbtnid;
		if (b == 40) {
			if (Input.location.lastData.longitude != 0) {
				gamemenuobj[i].labelstr[38] = string.Empty + Input.location.lastData.longitude;
				gamemenuobj[i].labelstr[39] = string.Empty + Input.location.lastData.latitude;
			} else {
				MapScreen.systeminfostr = getlanguagestr(174);
				MapScreen.systeminfomode = 1000;
			}
		}
		if (b == 41) {
			gamemenuobj[i].labelstr[40] = fixwifistr(NetWorkInfo.wifiinfo[0]);
			if (gamemenuobj[i].labelstr[40].Length == 0) {
				MapScreen.systeminfostr = getlanguagestr(177);
				MapScreen.systeminfomode = 1000;
			}
		}
		if (b == 42) {
			GPSLockCanDaCar0 = 1 - GPSLockCanDaCar0;
			gamemenuobj[i].btnpic[123] = gamedata.gamedatapic[124 + GPSLockCanDaCar0];
		}
		if (b != 121) {
			if (b == 40 || b == 41 || b == 42) gamemenuobj[i].pushbtnid = 0;
			return false;
		}
		gamemenuobj[i].pushbtnid = 0;
		string acc = bossaccountid.Length > 0 ? bossaccountid : "-1";
		if (acc == "-1" && (pushcreatecompany == 0 || pushcreatecompany >= 10)) return false;
		if (gamemenuobj[i].closetype == 1) {
			if (CheckCanSaveCompany() == 0) return false;
			if (allcompnydacarpoint.Count == 0) allcompnydacarpoint.Add(new compnydacarpoint());
			float.TryParse(gamemenuobj[i].labelstr[38], out allcompnydacarpoint[0].gpslon);
			float.TryParse(gamemenuobj[i].labelstr[39], out allcompnydacarpoint[0].gpslat);
			allcompnydacarpoint[0].wifi = gamemenuobj[i].labelstr[40];
			allcompnydacarpoint[0].gpslock = GPSLockCanDaCar0;
		}
		string head = wwwarg(acc) + "&102&1&";
		string url = workurl + "addrecord102.php?" + head + "1&" + wwwarg(gamemenuobj[i].labelstr[32]);
		int[] formfields = { 2, 3, 4, 5, 6, 12, 13, 15 };
		foreach (int f in formfields) url = url + "&" + head + f + "&" + wwwarg(gamemenuobj[i].labelstr[31 + f]);
		url = url + "&" + head + "16&" + wwwarg(gamemenuobj[i].labelstr[76]) + "&" + head + "33&" + wwwarg(gamemenuobj[14].labelstr[40]);
		for (int j = 0; j < allcompnydacarpoint.Count; j++) {
			compnydacarpoint point = allcompnydacarpoint[j];
			int[] fieldpos = j == 0 ? new int[] { 35, 7, 8, 9, 10, 11 } : new int[] { 36 + (j - 1) * 6, 37 + (j - 1) * 6, 38 + (j - 1) * 6, 39 + (j - 1) * 6, 40 + (j - 1) * 6, 41 + (j - 1) * 6 };
			string[] values = { point.storename, string.Empty + point.gpslon, string.Empty + point.gpslat, point.wifi, string.Empty + point.gpslock, string.Empty + point.wifilock };
			for (int k = 0; k < 6; k++) url = url + "&" + head + fieldpos[k] + "&" + wwwarg(values[k]);
		}
		if (acc == "-1") {
			pushcreatecompany = 6;
			companysavestep = 1;
		}
		sendwww(33, url);
		return true;
	}

	/// Menu 11 as staff settings (userreporttype 0): button 4 adds a row (user code, staff no., name) within
	/// the seats, a row's button makes its staff no. and name editable and, pressed again, saves them
	/// (addrecord104.php, op 10) or, with the name cleared, deletes the employee (delrecord104.php).
	static bool sendstaffwww(string workurl) {
		int i = 11;
		int b = gamemenuobj[i].pushbtnid;
		if (gamemenuobj[i].closetype != 1 || userreporttype != 0 || b <= 1 || b == 10) return false;
		gamemenuobj[i].pushbtnid = 0;
		int r = b == 4 ? companyrealusers % 10 : (b - 21) / 10;
		if (b != 4 && (b < 21 || r > 9)) return false;
		int pos = 20 + r * 10;
		if (b == 4) {
			if (companyrealusers >= companyusers) {
				MapScreen.systeminfostr = getlanguagestr(131);
				MapScreen.systeminfomode = 1000;
				return false;
			}
			companyuserframepos = companyrealusers / 10;
			setcompanyuserreport(0);
			staffeditid = -1;
			staffeditrow = -1;
			gamemenuobj[i].labelmode[pos] = 8;
			gamemenuobj[i].dontcheckbtn[pos] = 0;
			for (int k = 0; k < 3; k++) {
				gamemenuobj[i].labelstr[pos + k] = string.Empty;
				gamemenuobj[i].labelrect[pos + k] = new Rect(k == 0 ? 70 : 70 + 120 * k, 252 + r * 51, k == 2 ? 210 : 120, 52);
			}
		} else if (staffeditrow != r) {
			List<recorddataclass> rows = getreportrows(104, string.Empty, string.Empty, 0, 0);
			if (companyuserframepos * 10 + r >= rows.Count) return false;
			staffeditid = rows[companyuserframepos * 10 + r].recordid;
		}
		if (staffeditrow != r) {
			staffeditrow = r;
			gamemenuobj[i].labelmode[pos + 1] = 8;
			gamemenuobj[i].labelmode[pos + 2] = 20;
			gamemenuobj[i].btnrect[pos] = new Rect(520, 252 + r * 51, 100, 52);
			gamemenuobj[i].btnstr[pos] = getlanguagestr(112);
			gamemenuobj[i].btncolor[pos] = Color.white;
			gamemenuobj[i].btnpic[(pos + 1) * 3] = null;
			return false;
		}
		staffeditrow = -1;
		for (int k = 0; k < 3; k++) gamemenuobj[i].labelmode[pos + k] = 0;
		string head = wwwarg(bossaccountid) + "&104&" + staffeditid + "&";
		string url = workurl + "addrecord104.php?" + head + "2&" + wwwarg(gamemenuobj[i].labelstr[pos + 1]) + "&" + head + "3&" + wwwarg(gamemenuobj[i].labelstr[pos + 2]);
		do104str = gamemenuobj[i].labelstr[pos + 2];
		if (staffeditid < 0) {
			url = url + "&" + head + "1&" + wwwarg(gamemenuobj[i].labelstr[pos].ToUpper());
			do104str = gamemenuobj[i].labelstr[pos].ToUpper();
		} else if (gamemenuobj[i].labelstr[pos + 2].Length == 0) {
			url = workurl + "delrecord104.php?" + wwwarg(bossaccountid) + "&" + staffeditid;
		}
		staffsavestep = 1;
		sendwww(10, url);
		return true;
	}

	// Punches, leave and binding (op 9, op 29, op 8 of menu 15). punchcamstep 1: the photo of a punch is being taken.
	static int punchcamstep = 0;

	/// The presses that DoOnGUI leaves pending for a punch and the leave writes: the leave request / decision
	/// (addvacationstr, op 29), menu 15 button 8 (bind this device, op 8), menu 3 buttons 2-7 (own punch), menu 9
	/// buttons 2-9 (proxy punch), the missed punch confirmed in box 2200+n of menu 36, menu 42 arrive / leave
	/// (sales visit) and menu 18 button 2 / 101+10n (attendance note and its deletion). True when a request started.
	static bool sendpunchwww(string workurl) {
		if (gamemenuobj == null || gamemenuobj.Length < 43 || gamemenuobj[42] == null) return false;
		// The punch screens need the location: the service is started while one is open.
		if ((gamemenuobj[3].closetype == 1 || gamemenuobj[9].closetype == 1 || gamemenuobj[42].closetype == 1) && Input.location.status != LocationServiceStatus.Running) Input.location.Start();
		string usercode = gamemenuobj[7].labelstr[11].ToUpper();
		string companyid = bossmode == 0 ? gamemenuobj[7].labelstr[13] : bosscompanyid;
		if (addvacationstr.Length > 0) {
			string url = addvacationstr;
			addvacationstr = string.Empty;
			sendwww(29, url);
			return true;
		}
		if (gamemenuobj[15].closetype == 1 && gamemenuobj[15].pushbtnid == 8) {
			gamemenuobj[15].pushbtnid = 0;
			docompanybind = 2;
			sendwww(8, workurl + "bindcompany.php?" + wwwarg(gamemenuobj[12].labelstr[31].ToUpper()) + "&" + wwwarg(wwwmobileid()) + "&" + wwwarg(usercode));
			return true;
		}
		int menu = gamemenuobj[3].closetype == 1 ? 3 : gamemenuobj[9].closetype == 1 ? 9 : 0;
		if (menu > 0 && gamemenuobj[menu].pushbtnid >= 2 && gamemenuobj[menu].pushbtnid <= 9) {
			int k = gamemenuobj[menu].pushbtnid - 2;
			if (k >= clocktypes || (menu == 9 && gamemenuobj[9].labelstr[11].Length == 0) || !punchphoto(menu)) {
				if (k >= clocktypes || menu == 9 && gamemenuobj[9].labelstr[11].Length == 0 || punchcamstep == 0) gamemenuobj[menu].pushbtnid = 0;
				return false;
			}
			gamemenuobj[menu].pushbtnid = 0;
			string place = punchplace();
			if (place == null) return false;
			dacarshowmsg = getbtnshowstr2(k);
			string who = menu == 9 ? gamemenuobj[9].labelstr[11] : usercode;
			WebCam.messagestr = WebCam.Screenshot != null ? who + " " + dacarshowmsg + " " + place + "\r\n" : string.Empty;
			WebCam.messagestr2 = who + ".jpg";
			sendpunch(workurl, menu == 9 ? 4 : 0, who, companyid, dacarshowmsg, string.Empty, string.Empty, place, string.Empty);
			return true;
		}
		int n = MapScreen.systeminfopushbtnmode - 2202;
		if (n >= 0 && n < clocktypes && gamemenuobj[36].labelstr[11].Length > 0) {
			MapScreen.systeminfopushbtnmode = 0;
			string day = gamemenuobj[36].labelstr[18].Length > 0 ? gamemenuobj[36].labelstr[18] : string.Empty + ReDaCarDateTime.Year + "-" + ReDaCarDateTime.Month + "-" + ReDaCarDateTime.Day;
			dacarshowmsg = getbtnshowstr2(n);
			sendpunch(workurl, 3, gamemenuobj[36].labelstr[11], companyid, dacarshowmsg, day,
				gamemenuobj[36].labelstr[20] + ":" + gamemenuobj[36].labelstr[21] + ":" + gamemenuobj[36].labelstr[22], string.Empty, string.Empty);
			return true;
		}
		if (need109data == 1 && absdacar42btnid > 0) {
			need109data = 2;
			string place = punchplace();
			string point = getsalesdacarpoint(salesmaxgpslen).Length > 0 ? getsalesdacarpointlastname : string.Empty;
			dacarshowmsg = (absdacar42btnid == 7 ? "到達" : "離開") + " " + DateTime.Now.ToString("HH:mm");
			sendpunch(workurl, 2, usercode, companyid, absdacar42btnid == 7 ? "到達" : "離開", string.Empty, string.Empty, place, point);
			return true;
		}
		GameMenuObj m18 = gamemenuobj[18];
		if (m18.pushbtnid == 2) {
			m18.pushbtnid = 0;
			doaddvacation = 1;
			dacarshowmsg = m18.labelstr[45] + ":" + m18.labelstr[47];
			sendpunch(workurl, 1, m18.labelstr[9], companyid, m18.labelstr[45], m18.labelstr[43], string.Empty, string.Empty, m18.labelstr[47]);
			return true;
		}
		if (m18.pushbtnid > 100) {
			int entry = (m18.pushbtnid - 101) / 10;
			m18.pushbtnid = 0;
			if (entry >= vacationlistrecordid.Length || vacationlistrecordid[entry].Length == 0) return false;
			doaddvacation = 2;
			dacarshowmsg = string.Empty;
			sendwww(9, workurl + "delrecord.php?" + wwwarg(bossaccountid) + "&103&" + wwwarg(vacationlistrecordid[entry]));
			return true;
		}
		return false;
	}

	/// Op 9: punch.php?kind&usercode&companyid&type&date&time&lon&lat&place&note&mobileid&bossmode, kind 0 own punch,
	/// 1 attendance note / leave, 2 sales visit, 3 missed punch, 4 proxy punch (date and time empty = the server's now).
	static void sendpunch(string workurl, int kind, string usercode, string companyid, string type, string date, string time, string place, string note) {
		LocationInfo loc = Input.location.lastData;
		sendwww(9, workurl + "punch.php?" + kind + "&" + wwwarg(usercode.ToUpper()) + "&" + wwwarg(companyid.ToUpper()) + "&" + wwwarg(type) + "&" +
			wwwarg(date) + "&" + wwwarg(time) + "&" + loc.longitude + "&" + loc.latitude + "&" + wwwarg(place) + "&" + wwwarg(note) + "&" +
			wwwarg(wwwmobileid()) + "&" + bossmode);
	}

	/// Where this phone is: sets nowingps / nowinwifi (a punch site of record 102, nowinareapos), nowinwifi3,
	/// nowinbeacon, nowinspec (the checkpoints 112, 111, 113) and returns the Wi-Fi, else the checkpoint or site
	/// found. When a site locks punches to its GPS range or Wi-Fi and no site or checkpoint lets this place
	/// punch, it shows why and returns null.
	static string punchplace() {
		int j;
		NetWorkInfo.GetMacAddress();
		string wifi = GetWifiCode();
		if (fixwifistr(wifi) == "0:0:0:0:0:0") wifi = string.Empty;
		LocationInfo loc = Input.location.lastData;
		bool hasgps = loc.latitude != 0 || loc.longitude != 0;
		bool locked = false;
		bool allowed = false;
		nowingps = nowinwifi = nowinwifi3 = nowinbeacon = nowinspec = false;
		string place = string.Empty;
		for (j = 0; j < allcompnydacarpoint.Count; j++) {
			compnydacarpoint p = allcompnydacarpoint[j];
			if (p == null) continue;
			bool gps = hasgps && (p.gpslat != 0 || p.gpslon != 0) && GetGPSLenM(loc.latitude, loc.longitude, p.gpslat, p.gpslon) <= maxgpslen;
			bool wf = CheckWifiCode(fixwifistr(p.wifi));
			locked = locked || p.gpslock > 0 || p.wifilock > 0;
			if ((gps || wf) && !nowingps && !nowinwifi) {
				nowingps = gps;
				nowinwifi = wf;
				nowinareapos = j;
				place = p.storename.Length > 0 ? p.storename : getlanguagestr(40) + ":" + (j + 1);
			}
			allowed = allowed || ((gps || wf) && (p.gpslock == 0 || gps) && (p.wifilock == 0 || wf));
		}
		for (j = 0; j < allwifipoint.Count; j++) {
			if (allwifipoint[j] != null && CheckWifiCode(fixwifistr(allwifipoint[j].wificode)) && !nowinwifi3) { nowinwifi3 = true; nowinwifi3pos = j; place = "W" + (101 + j); }
		}
		for (j = 0; j < allbeaconpoint.Count; j++) {
			if (allbeaconpoint[j] != null && CheckBeaconCode(allbeaconpoint[j].beaconcode) && !nowinbeacon) { nowinbeacon = true; nowinbeaconpos = j; place = "B" + string.Format("{0:000}", j + 1); }
		}
		for (j = 0; j < allspecpoint.Count; j++) {
			if (allspecpoint[j] != null && CheckSpecCode(allspecpoint[j].speccode) && !nowinspec) { nowinspec = true; nowinspecpos = j; place = "L" + (j + 1); }
		}
		if (locked && !allowed && !nowinwifi3 && !nowinbeacon && !nowinspec) {
			MapScreen.systeminfoclosetime = gametime.nowgametime + 3;
			MapScreen.systeminfostr = getlanguagestr(hasgps || wifi.Length > 0 ? 171 : 175);
			MapScreen.systeminfomode = 1000;
			return null;
		}
		return wifi.Length > 0 ? wifi : place;
	}

	/// A punch of a company that takes photos (DoCameryDaCar, a verified company e-mail) waits for WebCam: its camera
	/// starts at the press, and the punch goes when the picture is taken or skipped; the camera's time-out drops
	/// the press. True when the punch may be sent.
	static bool punchphoto(int menu) {
		if (DoCameryDaCar == 0 || selfcreatecompanyconfirmemail.Length == 0 || WebCam.nowwebcam == null || WebCam.CamTexture == null) {
			WebCam.Screenshot = null;
			return true;
		}
		if (punchcamstep == 0) {
			punchcamstep = 1;
			WebCam.Screenshot = null;
			WebCam.startgetpic = 0;
			WebCam.StartCam();
			return false;
		}
		if (WebCam.startgetpic == 2) {
			punchcamstep = 0;
			WebCam.startgetpic = 0;
			return true;
		}
		if (WebCam.camview == 0 && WebCam.startgetpic == 0) punchcamstep = 0;
		return false;
	}

	/// The store, the top-up items and the root administration: the monthly amount (op 25, answered
	/// as op 26), a lock or unlock of menu 19 (companylockurl, op 33), a company entered from menu 19
	/// (rootloginaccountid set, op 12), an item saved on menu 20 (op 18), an order placed from menu 22
	/// or 45 (op 19; a buy also opens the item's buy link) and an order processed on menu 21 (op 20).
	static bool sendstorewww(string workurl) {
		if (RunWwwOpId == 25) {
			sendwww(26, workurl + "monthamount.php?" + wwwarg(root3rootcompanyid) + "&" + wwwarg(wwwmobileid()));
			return true;
		}
		if (RunWwwOpId != 0 || gamemenuobj == null || gamemenuobj[22] == null) return false;
		if (companylockurl.Length > 0) {
			string url = companylockurl;
			companylockurl = string.Empty;
			sendwww(33, url);
			return true;
		}
		if (rootloginaccountid != 0 && gamemenuobj[19].closetype == 1) {
			rootloginaccountid = 0;
			sendopwww(12, workurl);
			return true;
		}
		if (domoneyidstr.Length > 0) {
			int n = 0;
			int.TryParse(domoneyidstr, out n);
			domoneyidstr = string.Empty;
			System.Collections.Generic.List<recorddataclass> rows = getreportrows(105, string.Empty, string.Empty, 0, 0);
			if (n < 1 || n > rows.Count) return false;
			sendwww(19, workurl + "addorder.php?" + wwwarg(bosscompanyid) + "&" + rows[n - 1].recordid + "&" + wwwarg(MapScreen.phoneid));
			return true;
		}
		for (int i = 20; i <= 22; i++) {
			int id = gamemenuobj[i].pushbtnid;
			if (gamemenuobj[i].closetype != 1 || id < 21) continue;
			gamemenuobj[i].pushbtnid = 0;
			int row = (id - 21) / 10;
			int b = gamemenuobj[i].labarbegindatapos + row * 10;
			if ((id - 21) % 10 != 0) continue;
			if (i == 20 && itemlistrecordid != null && row < itemlistrecordid.Length) {
				string url = workurl + "addrecord105.php?";
				int[] fields = { 0, 1, 2, 5, 6 };
				foreach (int f in fields) {
					url += (f > 0 ? "&" : "") + "store&105&" + itemlistrecordid[row] + "&" + f + "&" + wwwarg(gamemenuobj[i].labelstr[b + f]);
				}
				sendwww(18, url);
				return true;
			}
			if (i == 21 && orderlistrecordid != null && row < orderlistrecordid.Length) {
				sendwww(20, workurl + "processorder.php?" + orderlistrecordid[row] + "&" + wwwarg(wwwmobileid()));
				return true;
			}
			if (i == 22 && storelistbuyurl != null && row < storelistbuyurl.Length && !string.IsNullOrEmpty(storelistbuyurl[row])) {
				Application.OpenURL(storelistbuyurl[row]);
				sendwww(19, workurl + "addorder.php?" + wwwarg(bosscompanyid) + "&" + storelistrecordid[row] + "&" + wwwarg(MapScreen.phoneid));
				return true;
			}
		}
		return false;
	}
}
