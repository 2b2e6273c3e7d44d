using UnityEngine;
using System;
using System.Collections;

public partial class workdacar : MonoBehaviour {

	// The request sender. decodewww() reads each reply from WwwObject; this part starts the request
	// that the pending op, record type or press asks for. URL paths: server-paths.md in the README.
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
		// The first account login is answered before anything else: op 1 opens screens by the account type.
		if (accwwwobj.nowwww != 0 && gamedata.LogInAccountID == 0) return;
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
		if (RunWwwOpId == 1000) return;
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

	/// Builds and starts the request of one op (server-paths.md).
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
			sendwww(8, workurl + "saveuser.php?" + wwwarg(savecode) + "&" + wwwarg(gamemenuobj[7].labelstr[13].ToUpper()) + "&" +
				wwwarg(gamemenuobj[7].labelstr[17]) + "&" + wwwarg(gamemenuobj[7].labelstr[19]) + "&" + wwwarg(gamemenuobj[7].labelstr[41]) + "&" +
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
	/// at start, on MapScreen.absdologin, after op 14, and every 5 s while the account is unverified.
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
		if (accountloginstep == 0 || (gamedata.LogInAccountType == 0 && Time.realtimeSinceStartup - accountlogintime > 5)) {
			accountloginstep = 1;
			accountlogintime = Time.realtimeSinceStartup;
			IEnumerator run = accwwwobj.runwww(workurl + "accountlogin.php?" + wwwarg(MapScreen.phoneid) + "&" + wwwarg(wwwmobileid()));
			run.MoveNext();
		}
	}
}
