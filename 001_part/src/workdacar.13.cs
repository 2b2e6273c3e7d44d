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
		// A stored "userall" bundle is worked through one segment per frame: segment k is record
		// type 100 + k. The bundle is cleared after the last one so that replies are polled again.
		if (userallrecvstr.Length > 0) {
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
