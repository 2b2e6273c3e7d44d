using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Report builders and helpers that fill the report menus from gamedata2's records.
///
/// Record layouts read here (one row per record id):
/// 103 punch / note: [0] company id, [1] user code, [2] staff no., [3] name, [4] date "Y-M-D",
///     [5] time "H:M:S", [6] punch type (getbtnshowstr2 text, or a leave type), [7] longitude,
///     [8] latitude, [9] Wi-Fi, [10] note (the leave time; only notes / leave entries have one).
/// 109 sales visit: [0] company id, [1] user code, [2] name, [3] date, [4] time, [5] kind
///     ("到達" arrive / "離開" leave), [6] point, [7] longitude, [8] latitude, [9] note,
///     [10] Wi-Fi, [11] beacon.
/// 110 sales point: [0] company id, [1] name, [2] "lon x lat x beacon x wifi". Writing an empty
///     field 2 deletes the point; recordid -1 adds one.
/// 102 company (row 0): fields 0..30 are menu 1 slots 31..61 (0 id, 1 name, 2 login, 4 tax id,
///     6 e-mail, 7 lon, 8 lat, 9 Wi-Fi, 10 GPS lock, 11 Wi-Fi lock, 12 GPS distance "a" or
///     "a:b", 13 password, 15 code, 25 locked, 26 seats, 27 VIP date, 28 points, 29 verified
///     e-mail, 30 binding code), 31 VIP type, 32 packed point counts (as record 101 field 16),
///     33 sales radius flags "a:b" (menu 14 slot 40), 35 store name of point 0, then 6 fields
///     per further punch site from 36: store name, lon, lat, Wi-Fi, GPS lock, Wi-Fi lock.
/// </summary>
public partial class workdacar : MonoBehaviour {

	private static string getfieldstr(recorddataclass recvrecorddataclass, int pos) {
		if (recvrecorddataclass == null || pos >= recvrecorddataclass.fielddata.Count || recvrecorddataclass.fielddata[pos] == null) {
			return string.Empty;
		}
		return recvrecorddataclass.fielddata[pos];
	}

	/// <summary>
	/// "2017-5-2" (or "2017-05-02 08:59:30") gives 20170502; text that is no date gives 0.
	/// </summary>
	private static int getdaynum(string datestr) {
		string[] strarray = datestr.Trim().Split(' ')[0].Split('-');
		int y = 0;
		int m = 0;
		int d = 0;
		if (strarray.Length < 3 || !int.TryParse(strarray[0], out y) || !int.TryParse(strarray[1], out m) || !int.TryParse(strarray[2], out d)) {
			return 0;
		}
		return y * 10000 + m * 100 + d;
	}

	/// <summary>
	/// Rows of record table recordtype, in stored order, that match every filter given: user code
	/// (case-insensitive, empty = any), punch type or kind contained in its field (empty = any),
	/// day as yyyymmdd (0 = any) and month as yyyymm (0 = any). The date is field 4 (field 3 in
	/// record 109), the type two fields later.
	/// </summary>
	private static List<recorddataclass> getreportrows(int recordtype, string userid, string typestr, int daynum, int monthnum) {
		List<recorddataclass> rows = new List<recorddataclass>();
		if (gamedata2.allrecord == null || gamedata2.allrecord.Count <= recordtype) {
			return rows;
		}
		recordclass recvrecordclass = gamedata2.allrecord[recordtype];
		if (recvrecordclass == null || recvrecordclass.recorddata == null) {
			return rows;
		}
		int datefield = recordtype == 109 ? 3 : 4;
		for (int j = 0; j < recvrecordclass.recorddata.Count; j++) {
			recorddataclass recvrecorddataclass = recvrecordclass.recorddata[j];
			int rowday = getdaynum(getfieldstr(recvrecorddataclass, datefield));
			if (userid.Length > 0 && string.Compare(getfieldstr(recvrecorddataclass, 1).ToUpper(), userid.ToUpper()) != 0) {
				continue;
			}
			if (typestr.Length > 0 && getfieldstr(recvrecorddataclass, datefield + 2).IndexOf(typestr) < 0) {
				continue;
			}
			if ((daynum > 0 && rowday != daynum) || (monthnum > 0 && rowday / 100 != monthnum)) {
				continue;
			}
			rows.Add(recvrecorddataclass);
		}
		return rows;
	}

	private static void setreportlabel(int menuid, int pos, Rect rect, string str) {
		gamemenuobj[menuid].labelrect[pos] = rect;
		gamemenuobj[menuid].labelstr[pos] = str;
		gamemenuobj[menuid].labelmode[pos] = 0;
		gamemenuobj[menuid].labelfontsize[pos] = 20;
		gamemenuobj[menuid].labelcenter[pos] = 1;
		gamemenuobj[menuid].labelcolor[pos] = gamedata.GetColor(0, 0, 0, 255);
	}

	private static void setreportbtn(int menuid, int pos, Rect rect, string str) {
		gamemenuobj[menuid].btnrect[pos] = rect;
		gamemenuobj[menuid].btnstr[pos] = str;
		gamemenuobj[menuid].btnpic[pos * 3] = null;
		gamemenuobj[menuid].dontcheckbtn[pos] = 0;
	}

	/// <summary>
	/// Where a punch was made: the GPS position, else the Wi-Fi.
	/// </summary>
	private static string getplacestr(recorddataclass recvrecorddataclass) {
		if (getfieldstr(recvrecorddataclass, 8).Length > 0 && getfieldstr(recvrecorddataclass, 8) != "0") {
			return getfieldstr(recvrecorddataclass, 8) + "," + getfieldstr(recvrecorddataclass, 7);
		}
		return getfieldstr(recvrecorddataclass, 9);
	}

	/// <summary>
	/// Pages of perpage rows for a count of rows: at least one page.
	/// </summary>
	private static int getframes(int rows, int perpage) {
		int frames = (rows + perpage - 1) / perpage;
		if (frames < 1) {
			frames = 1;
		}
		return frames;
	}

	/// <summary>
	/// Menu 13: the punches of one punch type (get103userid, or the type of todayreporttype) on
	/// TodayReportDateTime, ten rows a page from slot 20: user code, staff no., name, time,
	/// place, note.
	/// </summary>
	public static void settodayreport() {
		int i = 13;
		string typestr = get103userid;
		if (typestr.Length == 0) {
			typestr = getbtnshowstr2(todayreporttype);
		}
		int daynum = TodayReportDateTime.Year * 10000 + TodayReportDateTime.Month * 100 + TodayReportDateTime.Day;
		List<recorddataclass> rows = getreportrows(103, string.Empty, typestr, daynum, 0);
		Debug.Log("更新當日報表 type:" + typestr + ",day:" + daynum + ",rows:" + rows.Count);

		todayreportframes = getframes(rows.Count, 10);
		if (todayreportframepos >= todayreportframes) {
			todayreportframepos = todayreportframes - 1;
		}
		gamemenuobj[i].labarbegindatapos = 20;
		gamemenuobj[i].menutype = 0;
		gamemenuobj[i].labelstr[9] = string.Empty + TodayReportDateTime.Year + "-" + TodayReportDateTime.Month + "-" + TodayReportDateTime.Day;
		gamemenuobj[i].labelstr[16] = string.Empty + (todayreportframepos + 1);
		for (int j = 0; j < 10; j++) {
			int datapos = todayreportframepos * 10 + j;
			recorddataclass recvrecorddataclass = datapos < rows.Count ? rows[datapos] : null;
			string[] strs = { getfieldstr(recvrecorddataclass, 1), getfieldstr(recvrecorddataclass, 2), getfieldstr(recvrecorddataclass, 3),
				getfieldstr(recvrecorddataclass, 5), recvrecorddataclass == null ? string.Empty : getplacestr(recvrecorddataclass), getfieldstr(recvrecorddataclass, 10) };
			for (int k = 0; k < 6; k++) {
				setreportlabel(i, 20 + j * 10 + k, new Rect(10 + 105 * k, 305 + j * 58, 100, 54), strs[k]);
			}
		}
	}

	/// <summary>
	/// The month of the monthly report: the year and month picked in menu 16 for the boss, this
	/// month otherwise.
	/// </summary>
	private static System.DateTime getreportmonth() {
		int y = 0;
		int m = 0;
		if (bossmode > 0 && int.TryParse(gamemenuobj[16].labelstr[7], out y) && int.TryParse(gamemenuobj[16].labelstr[8], out m) && y > 2014 && m >= 1 && m <= 12) {
			return new System.DateTime(y, m, 1);
		}
		return System.DateTime.Now;
	}

	/// <summary>
	/// Menu 5: the records of one employee (get103userid, or the user's own code) in the report
	/// month, by monthreporttype 0 punches (出勤), 1 leave entries (請假), 2 all (全部), ten rows a
	/// page from slot 20: date, time, type, place or leave time. Slot 17 names the month and the
	/// employee.
	/// </summary>
	public static void setusermonthreport() {
		int i = 5;
		string userid = get103userid;
		if (userid.Length == 0) {
			userid = gamemenuobj[7].labelstr[11];
		}
		System.DateTime month = getreportmonth();
		List<recorddataclass> rows = getreportrows(103, userid, string.Empty, 0, month.Year * 100 + month.Month);
		for (int j = rows.Count - 1; j >= 0; j--) {
			if ((monthreporttype == 0 && getfieldstr(rows[j], 10).Length > 0) || (monthreporttype == 1 && getfieldstr(rows[j], 10).Length == 0)) {
				rows.RemoveAt(j);
			}
		}
		Debug.Log("更新月報表 user:" + userid + ",month:" + month.Year + "-" + month.Month + ",type:" + monthreporttype + ",rows:" + rows.Count);

		monthreportframes = getframes(rows.Count, 10);
		if (monthreportframepos >= monthreportframes) {
			monthreportframepos = monthreportframes - 1;
		}
		gamemenuobj[i].labarbegindatapos = 20;
		gamemenuobj[i].menutype = 0;
		gamemenuobj[i].labelrect[17] = new Rect(20, 180, 600, 50);
		gamemenuobj[i].labelstr[17] = string.Empty + month.Year + "-" + month.Month + " " + userid + (get103userid.Length > 0 ? " " + get103companyusername : string.Empty);
		gamemenuobj[i].labelstr[19] = string.Empty + (monthreportframepos + 1);
		int[] fieldx = { 20, 150, 260, 390 };
		int[] fieldw = { 130, 110, 130, 230 };
		for (int j = 0; j < 10; j++) {
			int datapos = monthreportframepos * 10 + j;
			recorddataclass recvrecorddataclass = datapos < rows.Count ? rows[datapos] : null;
			string placestr = getfieldstr(recvrecorddataclass, 10);
			if (placestr.Length == 0 && recvrecorddataclass != null) {
				placestr = getplacestr(recvrecorddataclass);
			}
			string[] strs = { getfieldstr(recvrecorddataclass, 4), getfieldstr(recvrecorddataclass, 5), getfieldstr(recvrecorddataclass, 6), placestr };
			for (int k = 0; k < 4; k++) {
				setreportlabel(i, 20 + j * 10 + k, new Rect(fieldx[k], 250 + j * 50, fieldw[k], 48), strs[k]);
			}
		}
	}

	/// <summary>
	/// Collects the leave / note entries (records 103 with a note) of get103userid into
	/// vacationlisttime and vacationlistrecordid (at most 60) and shows them on menu 35.
	/// </summary>
	public static void setusermonthvacationreport() {
		List<recorddataclass> rows = getreportrows(103, get103userid, string.Empty, 0, 0);
		vacationlistuserid = get103userid;
		int datapos = 0;
		for (int j = 0; j < vacationlisttime.Length; j++) {
			vacationlisttime[j] = string.Empty;
			vacationlistrecordid[j] = string.Empty;
		}
		for (int j = 0; j < rows.Count && datapos < vacationlisttime.Length; j++) {
			if (getfieldstr(rows[j], 10).Length > 0) {
				vacationlisttime[datapos] = getfieldstr(rows[j], 4) + " " + getfieldstr(rows[j], 6) + " " + getfieldstr(rows[j], 10);
				vacationlistrecordid[datapos] = string.Empty + rows[j].recordid;
				datapos++;
			}
		}
		Debug.Log("更新休假備註 user:" + get103userid + ",entries:" + datapos);
		setusermonthnotemenu();
	}

	/// <summary>
	/// Menu 35: one page of five entries of vacationlisttime; entry e shows its text in slot
	/// 21+3e and its delete button in slot 20+3e (button id 21+3e). With no record 103 (a
	/// "nodata" reply) the list is emptied.
	/// </summary>
	public static void setusermonthnotemenu() {
		int i = 35;
		if (gamedata2.allrecord == null || gamedata2.allrecord.Count <= 103 || gamedata2.allrecord[103] == null) {
			for (int j = 0; j < vacationlisttime.Length; j++) {
				vacationlisttime[j] = string.Empty;
				vacationlistrecordid[j] = string.Empty;
			}
		}
		int entries = 0;
		while (entries < vacationlisttime.Length && vacationlisttime[entries] != null && vacationlisttime[entries].Length > 0) {
			entries++;
		}
		bossnotemenuframes = getframes(entries, 5);
		if (bossnotemenuframepos >= bossnotemenuframes) {
			bossnotemenuframepos = bossnotemenuframes - 1;
		}
		gamemenuobj[i].labelstr[19] = string.Empty + (bossnotemenuframepos + 1);
		for (int j = 0; j < 5; j++) {
			int datapos = bossnotemenuframepos * 5 + j;
			string str = datapos < entries ? vacationlisttime[datapos] : string.Empty;
			setreportlabel(i, 21 + j * 3, new Rect(20, 500 + j * 70, 440, 60), str);
			setreportbtn(i, 20 + j * 3, new Rect(470, 500 + j * 70, 130, 60), str.Length > 0 ? "刪除" : string.Empty);
		}
	}

	/// <summary>
	/// Fills allsalesdacardata with the visits of userid on day from records 109, an arrival
	/// ([0]) paired with the leave that follows it ([1]), and shows page framepos on menuid, ten
	/// rows from slot 30: arrival text, arrival map (id 30+10r+3), leave text, leave map
	/// (id +6) and, on menu 40, "turn into a sales point" (id +9). Returns the page count.
	/// </summary>
	private static int setsalesreportmenu(int menuid, string userid, System.DateTime day, ref int framepos) {
		List<recorddataclass> rows = getreportrows(109, userid, string.Empty, day.Year * 10000 + day.Month * 100 + day.Day, 0);
		allsalesdacardata.Clear();
		salesdacardata nowdata = null;
		for (int j = 0; j < rows.Count; j++) {
			string typestr = getfieldstr(rows[j], 5);
			int pos = (typestr.IndexOf("到達") >= 0 || typestr.ToLower().IndexOf("arrive") >= 0) ? 0 : 1;
			if (pos == 0 || nowdata == null || nowdata.datatime[1].Length > 0) {
				nowdata = new salesdacardata();
				allsalesdacardata.Add(nowdata);
			}
			nowdata.datatime[pos] = getfieldstr(rows[j], 4);
			nowdata.datalon[pos] = getfieldstr(rows[j], 7);
			nowdata.datalat[pos] = getfieldstr(rows[j], 8);
			nowdata.datawifi[pos] = getfieldstr(rows[j], 10);
			nowdata.databeacon[pos] = getfieldstr(rows[j], 11);
		}
		int frames = getframes(allsalesdacardata.Count, 10);
		if (framepos >= frames) {
			framepos = frames - 1;
		}
		Debug.Log("更新業務報表 menu:" + menuid + ",user:" + userid + ",visits:" + allsalesdacardata.Count);
		gamemenuobj[menuid].labarbegindatapos = 30;
		gamemenuobj[menuid].menutype = 0;
		gamemenuobj[menuid].labelstr[16] = string.Empty + (framepos + 1);
		gamemenuobj[menuid].labelstr[18] = string.Empty + day.Year + "-" + day.Month + "-" + day.Day;
		for (int j = 0; j < 10; j++) {
			int datapos = framepos * 10 + j;
			int b = 30 + j * 10;
			float y = 260 + j * 55;
			salesdacardata data = datapos < allsalesdacardata.Count ? allsalesdacardata[datapos] : null;
			setreportlabel(menuid, b, new Rect(10, y, 170, 50), data == null ? string.Empty : getlanguagestr(115) + " " + data.datatime[0]);
			setreportbtn(menuid, b + 2, new Rect(180, y, 80, 50), data != null && data.datalat[0].Length > 0 ? "地圖" : string.Empty);
			setreportlabel(menuid, b + 3, new Rect(270, y, 170, 50), data == null ? string.Empty : getlanguagestr(118) + " " + data.datatime[1]);
			setreportbtn(menuid, b + 5, new Rect(440, y, 80, 50), data != null && data.datalat[1].Length > 0 ? "地圖" : string.Empty);
			setreportbtn(menuid, b + 8, new Rect(530, y, 100, 50), data != null && menuid == 40 ? "加入" : string.Empty);
		}
		return frames;
	}

	/// <summary>
	/// Menu 43: the user's own visits on SalesUserReportDateTime.
	/// </summary>
	public static void setusersalesreport() {
		salesuserreportframes = setsalesreportmenu(43, gamemenuobj[7].labelstr[11], SalesUserReportDateTime, ref salesuserreportframepos);
	}

	/// <summary>
	/// Menu 40: the visits of the salesperson picked in menu 17 (get103userid) on
	/// SalesTodayReportDateTime.
	/// </summary>
	public static void settodaysalesreport() {
		salestodayreportframes = setsalesreportmenu(40, get103userid, SalesTodayReportDateTime, ref salestodayreportframepos);
	}

	/// <summary>
	/// Menu 37: the sales points of record 110 in stored order (the map button reads
	/// recorddata[page*5+row]), five a page; row r uses slot 101+5r (position and map button,
	/// id 102+5r) and slot 102+5r (editable name and delete button, id 103+5r).
	/// </summary>
	public static void setsalesdacarpoint() {
		int i = 37;
		List<recorddataclass> rows = getreportrows(110, string.Empty, string.Empty, 0, 0);
		salesareaframes = getframes(rows.Count, 5);
		if (salesareaframepos >= salesareaframes) {
			salesareaframepos = salesareaframes - 1;
		}
		Debug.Log("更新業務打卡點 points:" + rows.Count);
		gamemenuobj[i].labelstr[16] = string.Empty + (salesareaframepos + 1);
		for (int j = 0; j < 5; j++) {
			int datapos = salesareaframepos * 5 + j;
			int b = (20 + j) * 5;
			string[] lonlat = (datapos < rows.Count ? getfieldstr(rows[datapos], 2) : string.Empty).Split('x');
			string posstr = lonlat.Length >= 2 ? lonlat[1] + "," + lonlat[0] : string.Empty;
			gamemenuobj[i].labelstr[b + 1] = posstr;
			gamemenuobj[i].btnstr[b + 1] = posstr.Length > 0 ? "地圖" : string.Empty;
			gamemenuobj[i].labelstr[b + 2] = datapos < rows.Count ? getfieldstr(rows[datapos], 1) : string.Empty;
			gamemenuobj[i].labelmode[b + 2] = posstr.Length > 0 ? 20 : 0;
			gamemenuobj[i].labelcolor[b + 2] = gamedata.GetColor(0, 0, 0, 255);
			gamemenuobj[i].btnstr[b + 2] = posstr.Length > 0 ? "刪除" : string.Empty;
		}
	}

	private static void addsales110str(string addstr) {
		if (addsales110url.Length == 0) {
			addsales110url = gamedata.workurl + "/workdacar/addrecord.php?" + addstr;
		} else {
			addsales110url = addsales110url + "&" + addstr;
		}
		Debug.Log("addsales110url:" + addsales110url);
	}

	/// <summary>
	/// "確認修改" on menu 37: for the rows of the current page, a cleared position deletes the
	/// point (empty fields 1 and 2) and a changed name renames it. The writes go to
	/// addsales110url as groups account&amp;110&amp;recordid&amp;field&amp;value.
	/// </summary>
	public static void updatesalesdacarpoint() {
		int i = 37;
		List<recorddataclass> rows = getreportrows(110, string.Empty, string.Empty, 0, 0);
		string addstr = string.Empty;
		for (int j = 0; j < 5; j++) {
			int datapos = salesareaframepos * 5 + j;
			int b = (20 + j) * 5;
			if (datapos >= rows.Count) {
				break;
			}
			string head = bossaccountid + "&" + "110" + "&" + rows[datapos].recordid + "&";
			string groups = string.Empty;
			if (gamemenuobj[i].labelstr[b + 1].Length == 0) {
				groups = head + "1" + "&" + "&" + head + "2" + "&";
			} else if (string.Compare(gamemenuobj[i].labelstr[b + 2], getfieldstr(rows[datapos], 1)) != 0) {
				groups = head + "1" + "&" + gamemenuobj[i].labelstr[b + 2];
			}
			if (groups.Length > 0) {
				addstr = addstr + (addstr.Length > 0 ? "&" : string.Empty) + groups;
			}
		}
		if (addstr.Length > 0) {
			addsales110str(addstr);
		}
	}

	/// <summary>
	/// Menu 40: adds the visit place "lon x lat x beacon x wifi" as a new sales point (recordid
	/// -1). Returns 0, and adds nothing, when the position is not a real one, another upload is
	/// still pending, or a point already lies within salesmaxgpslen meters.
	/// </summary>
	public static int addsalesdacarpoint(string lonlat) {
		string[] strarray = lonlat.Split('x');
		float lon = 0;
		float lat = 0;
		if (strarray.Length < 2 || !float.TryParse(strarray[0], out lon) || !float.TryParse(strarray[1], out lat) || (lon == 0 && lat == 0)) {
			return 0;
		}
		if (addsales110url.Length > 0) {
			return 0;
		}
		List<recorddataclass> rows = getreportrows(110, string.Empty, string.Empty, 0, 0);
		for (int j = 0; j < rows.Count; j++) {
			string[] pointstr = getfieldstr(rows[j], 2).Split('x');
			float plon = 0;
			float plat = 0;
			if (pointstr.Length >= 2 && float.TryParse(pointstr[0], out plon) && float.TryParse(pointstr[1], out plat)
				&& GetGPSLenM(lat, lon, plat, plon) <= salesmaxgpslen) {
				Debug.Log("業務打卡點已存在:" + getfieldstr(rows[j], 1));
				return 0;
			}
		}
		string head = bossaccountid + "&" + "110" + "&" + "-1" + "&";
		addsales110str(head + "0" + "&" + bosscompanyid + "&" + head + "1" + "&" + get103companyusername + "&" + head + "2" + "&" + lonlat);
		return 1;
	}

	/// <summary>
	/// The nearest sales point of record 110 within maxgpslen meters of the current position:
	/// returns its distance ("35m") and leaves its name in getsalesdacarpointlastname; with none
	/// both are empty.
	/// </summary>
	public static string getsalesdacarpoint(int maxgpslen) {
		string retstr = string.Empty;
		getsalesdacarpointlastname = string.Empty;
		float lat = Input.location.lastData.latitude;
		float lon = Input.location.lastData.longitude;
		if (lat == 0 && lon == 0) {
			return retstr;
		}
		double minlen = maxgpslen;
		List<recorddataclass> rows = getreportrows(110, string.Empty, string.Empty, 0, 0);
		for (int j = 0; j < rows.Count; j++) {
			string[] pointstr = getfieldstr(rows[j], 2).Split('x');
			float plon = 0;
			float plat = 0;
			if (pointstr.Length >= 2 && float.TryParse(pointstr[0], out plon) && float.TryParse(pointstr[1], out plat)) {
				double len = GetGPSLenM(lat, lon, plat, plon);
				if (len <= minlen) {
					minlen = len;
					retstr = string.Empty + (int)Math.Round(len) + "m";
					getsalesdacarpointlastname = getfieldstr(rows[j], 1);
				}
			}
		}
		return retstr;
	}

	/// <summary>
	/// Menu 45: the items of record 105 in stored order, five a page on buttons 6..10 (slots
	/// 5..9), so that item n of the handler (id - 6 + page*5 + 1) is row n-1.
	/// </summary>
	public static void setvipmenu() {
		int i = 45;
		List<recorddataclass> rows = getreportrows(105, string.Empty, string.Empty, 0, 0);
		vipstoreframes = getframes(rows.Count, 5);
		if (vipstoreframepos >= vipstoreframes) {
			vipstoreframepos = vipstoreframes - 1;
		}
		gamemenuobj[i].labelstr[19] = string.Empty + (vipstoreframepos + 1);
		for (int j = 0; j < 5; j++) {
			int datapos = vipstoreframepos * 5 + j;
			string str = string.Empty;
			if (datapos < rows.Count) {
				str = (getfieldstr(rows[datapos], 0) + " " + getfieldstr(rows[datapos], 1) + " " + getfieldstr(rows[datapos], 2)).Trim();
			}
			gamemenuobj[i].labelstr[5 + j] = str;
			gamemenuobj[i].labelrect[5 + j] = gamemenuobj[i].btnrect[5 + j];
			gamemenuobj[i].btnstr[5 + j] = datapos < rows.Count ? " " : string.Empty;
		}
	}

	/// <summary>
	/// Menu 5 "save": asks the server for the CSV of the month shown (saverecordfile3.php with
	/// "COMPANY&amp;COMPANY_USER_YYYYMM.csv&amp;USER", encoded like the other exports) and opens its
	/// download link.
	/// </summary>
	public static void saveusermonthreportfile() {
		string companyidstr = gamemenuobj[7].labelstr[13];
		if (bossmode > 0) {
			companyidstr = gamemenuobj[1].labelstr[31];
			if (bossaccountid.Length != 0) {
				companyidstr = bosscompanyid;
			}
		}
		string userid = get103userid;
		if (userid.Length == 0) {
			userid = gamemenuobj[7].labelstr[11];
		}
		System.DateTime month = getreportmonth();
		string idstr = string.Empty + companyidstr.ToUpper() + "_" + userid.ToUpper() + "_" + month.Year + string.Format("{0:00}", month.Month) + ".csv";
		string url = gamedata.workurl + "/workdacar/saverecordfile3.php?" + companyidstr.ToUpper() + "&" + idstr + "&" + userid.ToUpper();
		string[] urlstr = url.Split("?"[0]);
		if (urlstr != null && urlstr.Length == 2) {
			url = urlstr[0] + "?" + StringCode.encodebase64str(urlstr[1]);
		}
		MyObject.SaveAndDownLoadFile(url, idstr, gamedata.workurl + "/workdacar/" + idstr);
	}

	/// <summary>
	/// Record 102 arrived: fills menu 1 (slots 31..61 from fields 0..30, the time zone), the company's seats,
	/// VIP days, lock, verified e-mail, GPS distance, VIP type and point counts, the sales radius
	/// flags of menu 14 and the punch sites, then keeps a backup of the sites and refreshes the
	/// menu 1 field modes.
	/// </summary>
	public static void renewcompanymenu() {
		int i = 1;
		int j = 0;
		Debug.Log("更新公司資料");
		if (gamedata2.allrecord == null || gamedata2.allrecord.Count < 103 || gamedata2.allrecord[102] == null) {
			return;
		}
		recordclass recvrecordclass = gamedata2.allrecord[102];
		if (recvrecordclass.recorddata == null || recvrecordclass.recorddata.Count == 0) {
			return;
		}
		recorddataclass recvrecorddataclass = recvrecordclass.recorddata[0];
		for (j = 0; j < 31 && j < recvrecorddataclass.fielddata.Count; j++) {
			gamemenuobj[i].labelstr[31 + j] = string.Empty + recvrecorddataclass.fielddata[j];
		}
		// Field 16 is the time zone as slot 76 named it, in one of the three columns of its line.
		j = timezonestr.IndexOf(getfieldstr(recvrecorddataclass, 16));
		if (j >= 0) {
			timezonepos = j / 3;
			gamemenuobj[i].labelstr[76] = getnowtimezonstr();
		}
		int.TryParse(getfieldstr(recvrecorddataclass, 25), out companyislock);
		int users = 0;
		if (int.TryParse(getfieldstr(recvrecorddataclass, 26), out users) && users > 0) {
			companyusers = users;
		}
		companyvipdate = getfieldstr(recvrecorddataclass, 27);
		int.TryParse(getfieldstr(recvrecorddataclass, 28), out companymoney);
		companyvipdays = 0;
		if (getdaynum(companyvipdate) > 0) {
			companyvipdays = getvipdays(companyvipdate, companymoney, companyusers);
		}
		if (getfieldstr(recvrecorddataclass, 29).Length > 0) {
			selfcreatecompanyconfirmemail = getfieldstr(recvrecorddataclass, 29);
		}
		// GPS distance "a" or "a:b" (staff:sales), neither below 100 m, as in record 101.
		string[] lenstr = getfieldstr(recvrecorddataclass, 12).Split(':');
		int.TryParse(lenstr[0], out maxgpslen);
		if (maxgpslen < 100) {
			maxgpslen = 100;
		}
		salesmaxgpslen = maxgpslen;
		if (lenstr.Length >= 2) {
			int.TryParse(lenstr[1], out salesmaxgpslen);
			if (salesmaxgpslen < 100) {
				salesmaxgpslen = 100;
			}
		}
		if (bossmode > 0) {
			int.TryParse(getfieldstr(recvrecorddataclass, 31), out VIPType);
			DoAddVacation = VIPType;
			int packed = 0;
			if (int.TryParse(getfieldstr(recvrecorddataclass, 32), out packed) && packed > 0) {
				Beacons = packed % 1000 - 1;
				Wifis = (packed % 1000000) / 1000;
				Specs = (packed % 1000000000) / 1000000;
				exmode = packed / 1000000000;
			}
		}
		if (getfieldstr(recvrecorddataclass, 33).Length > 0) {
			gamemenuobj[14].labelstr[40] = getfieldstr(recvrecorddataclass, 33);
		}

		// Punch sites: site 0 from fields 35 and 7..11, site k from fields 36+6(k-1).
		createallcompanydacarpoint();
		for (j = 0; j < allcompnydacarpoint.Count; j++) {
			int f = 36 + (j - 1) * 6;
			int[] fieldpos = { f, f + 1, f + 2, f + 3, f + 4, f + 5 };
			if (j == 0) {
				fieldpos = new int[] { 35, 7, 8, 9, 10, 11 };
			}
			if (fieldpos[1] >= recvrecorddataclass.fielddata.Count) {
				continue;
			}
			compnydacarpoint point = allcompnydacarpoint[j];
			point.storename = getfieldstr(recvrecorddataclass, fieldpos[0]);
			float.TryParse(getfieldstr(recvrecorddataclass, fieldpos[1]), out point.gpslon);
			float.TryParse(getfieldstr(recvrecorddataclass, fieldpos[2]), out point.gpslat);
			point.wifi = fixwifistr(getfieldstr(recvrecorddataclass, fieldpos[3]));
			if (point.wifi.Length == 0) {
				point.wifi = getfieldstr(recvrecorddataclass, fieldpos[3]);
			}
			int.TryParse(getfieldstr(recvrecorddataclass, fieldpos[4]), out point.gpslock);
			int.TryParse(getfieldstr(recvrecorddataclass, fieldpos[5]), out point.wifilock);
			point.gpslen = maxgpslen;
		}
		if (allcompnydacarpoint.Count > 0) {
			GPSLockCanDaCar0 = allcompnydacarpoint[0].gpslock > 0 ? 1 : 0;
			WIFILockCanDaCar0 = allcompnydacarpoint[0].wifilock > 0 ? 1 : 0;
			gamemenuobj[i].btnpic[123] = gamedata.gamedatapic[124 + GPSLockCanDaCar0];
		}
		backallcompnydacarpoint();
		setgpspointinfo();
		setmenu1status();
	}

	/// <summary>
	/// Name of punch type pos (0..5) as the punch messages write it: clock in / clock out
	/// (texts 58 / 59) followed by the shift letter A, B or C.
	/// </summary>
	public static string getbtnshowstr2(int pos) {
		if (pos < 0 || pos >= clocktypes) {
			return string.Empty;
		}
		return string.Empty + getlanguagestr(58 + pos % 2) + "ABC"[pos / 2];
	}

	/// <summary>
	/// Date and time of the last punch stored (the one just made), or "": record 109 for a sales
	/// visit (arrive / leave), record 103 otherwise.
	/// </summary>
	public static string GetLastDaCarTime() {
		int recordtype = (dacarshowmsg.IndexOf("到達") >= 0 || dacarshowmsg.IndexOf("離開") >= 0) ? 109 : 103;
		int datefield = recordtype == 109 ? 3 : 4;
		List<recorddataclass> rows = getreportrows(recordtype, string.Empty, string.Empty, 0, 0);
		if (rows.Count == 0) {
			return string.Empty;
		}
		return (getfieldstr(rows[rows.Count - 1], datefield) + " " + getfieldstr(rows[rows.Count - 1], datefield + 1)).Trim();
	}

	/// <summary>
	/// Puts a MAC address / BSSID into the one form that the Wi-Fi checks compare: six hex
	/// octets in lower case without leading zeros, joined by ':' (the iOS form), e.g.
	/// "0A-1B-2C-3D-4E-5F", "0a:1b:2c:3d:4e:5f" and "0A1B2C3D4E5F" all give "a:1b:2c:3d:4e:5f",
	/// and an all-zero address gives "0:0:0:0:0:0" (which the site locks refuse). Anything that is
	/// not a MAC address gives "".
	/// </summary>
	public static string fixwifistr(string mac) {
		if (mac == null) {
			return string.Empty;
		}
		string macstr = fixstrnodot(mac.Trim().Trim('"'), "-", ":");
		if (macstr.IndexOf(":") < 0 && macstr.Length == 12) {
			for (int j = 5; j > 0; j--) {
				macstr = macstr.Insert(j * 2, ":");
			}
		}
		string[] strarray = macstr.Split(':');
		if (strarray.Length != 6) {
			return string.Empty;
		}
		string retstr = string.Empty;
		for (int j = 0; j < 6; j++) {
			int octet = 0;
			if (strarray[j].Length == 0 || strarray[j].Length > 2 || !int.TryParse(strarray[j], System.Globalization.NumberStyles.HexNumber, null, out octet)) {
				return string.Empty;
			}
			retstr = retstr + (j > 0 ? ":" : string.Empty) + octet.ToString("x");
		}
		return retstr;
	}
}

public class beaconpoint {
	public int beaconid;
	public string beaconname = string.Empty;
	public string beaconcode = string.Empty;
}

public class wifipoint {
	public int wifiid;
	public string wifiname = string.Empty;
	public string wificode = string.Empty;
}

public class specpoint {
	public int specid;
	public string specname = string.Empty;
	public string speccode = string.Empty;
}

public class compnydacarpoint {
	public float gpslat;
	public float gpslon;
	public float gpslen;
	public int gpslock;
	public int wifilock;
	public string wifi = string.Empty;
	public string storename = string.Empty;
}

public class vacationdata {
	public string companyid = string.Empty;
	public string userid = string.Empty;
	public string companyuserid = string.Empty;
	public string username = string.Empty;
	public string senddate = string.Empty;
	public string date = string.Empty;
	public string confirmdate = string.Empty;
	public string vacationtype = string.Empty;
	public string vacationhour = string.Empty;
	public string vacationstr2 = string.Empty;
	public string vacationstr3 = string.Empty;
	public string ans = string.Empty;
	public int recordid;
}

/// <summary>
/// One sales visit: index 0 is the arrival, index 1 the leave.
/// </summary>
public class salesdacardata {
	public string[] datatime = { string.Empty, string.Empty };
	public string[] datalat = { string.Empty, string.Empty };
	public string[] datalon = { string.Empty, string.Empty };
	public string[] databeacon = { string.Empty, string.Empty };
	public string[] datawifi = { string.Empty, string.Empty };
}
