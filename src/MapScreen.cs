using UnityEngine;

/// <summary>
/// The scene's main screen: the system message box, the calendar picker and the account
/// state that the workdacar menus read and write. All members are static.
/// </summary>
public class MapScreen : MonoBehaviour {
	//系統訊息框
	static public string systeminfostr = "";
	static public int systeminfomode = 0;//0無 1訊息 1000確定 1000+n詢問 2000錯誤 2200+n補打卡
	static public float systeminfoclosetime = 0;
	static public int systeminfopushbtnmode = 0;
	static public string systeminfoinputstr = "";
	static public float closeapptime = 0;
	//日曆
	static public int setcalendar = 0;
	static public int setcalendartype = 0;
	static public int CalendarSetYear = 0;
	static public int CalendarSetMonth = 0;
	static public int CalendarSetDay = 0;
	//帳號
	static public string phoneid = "";
	static public int createnewuser = 0;
	static public int creatememberfirsttime = 0;
	static public int absdologin = 0;
	static public int emailexist = 0;
	static public int isspecver = 0;//0一般 1_S1 2_Lite
	static public string dbpos = "";
	static public string[] urltext = new string[3] { "", "", "" };

	public static string getmobileid() {
		return gamedata.getmobileid();
	}

	//日曆顯示中的年月
	static public int calendarshowyear = 0;
	static public int calendarshowmonth = 0;

	void Update() {
		// The app quits at closeapptime (op 32: the account moved to another device); 0 means no quit.
		if(closeapptime > 0 && gametime.nowgametime >= closeapptime) {
			closeapptime = 0;
			Application.Quit();
		}
		// An info text or a plain notice closes by itself at systeminfoclosetime when that is set.
		if((systeminfomode == 1 || systeminfomode == 1000) && systeminfoclosetime > 0 && gametime.nowgametime >= systeminfoclosetime) {
			closeinfo(0);
		}
	}

	/// <summary>
	/// Closes the message box. pushmode is the box whose OK was pressed (0 for none), kept in
	/// systeminfopushbtnmode for the code that waits on the answer. The close time is cleared, so a stale
	/// one cannot close the next box at once.
	/// </summary>
	public static void closeinfo(int pushmode) {
		systeminfopushbtnmode = pushmode;
		systeminfomode = 0;
		systeminfoclosetime = 0;
	}

	void OnGUI() {
		gamedata.SetRenderScale();
		GUI.skin.label.fontSize = 28;
		GUI.skin.button.fontSize = 28;
		if(setcalendar != 0) {
			drawcalendar();
		}
		else if(systeminfomode == 1) {
			// An info text: a tap on it puts it away.
			if(GUI.Button(new Rect(40, 380, 560, 240), systeminfostr)) {
				closeinfo(0);
			}
		}
		else if(systeminfomode != 0) {
			GUI.Label(new Rect(40, 380, 560, 160), systeminfostr);
			int asks = (systeminfomode > 1000 && systeminfomode < 2000) || systeminfomode > 2200 ? 1 : 0;
			if(GUI.Button(new Rect(asks > 0 ? 100 : 240, 560, 160, 70), "OK")) {
				if(systeminfomode == 2000) {
					Application.Quit();
				}
				// 1008: menu 12's "forgot password" confirmed, so the new password goes out (op 15 asks for
				// the verified e-mail first).
				if(systeminfomode == 1008) {
					workdacar.RunWwwOpId = 15;
				}
				closeinfo(asks > 0 ? systeminfomode : 0);
			}
			if(asks > 0 && GUI.Button(new Rect(380, 560, 160, 70), "Cancel")) {
				closeinfo(0);
			}
		}
		gamedata.SetRenderScaleEnd();
	}

	/// <summary>
	/// The date picker that menus 16 and 39 (a month) and 33 and 35 (a day, setcalendartype 1) open. The
	/// picked date goes into CalendarSet* and back into the fields of the menu that asked.
	/// </summary>
	static void drawcalendar() {
		if(calendarshowyear == 0) {
			calendarshowyear = CalendarSetYear > 0 ? CalendarSetYear : System.DateTime.Now.Year;
			calendarshowmonth = CalendarSetMonth >= 1 && CalendarSetMonth <= 12 ? CalendarSetMonth : System.DateTime.Now.Month;
		}
		GUI.Label(new Rect(200, 200, 240, 60), calendarshowyear + "-" + calendarshowmonth);
		if(GUI.Button(new Rect(60, 200, 100, 60), "<")) {
			calendarshowmonth--;
			if(calendarshowmonth < 1) { calendarshowmonth = 12; calendarshowyear--; }
		}
		if(GUI.Button(new Rect(480, 200, 100, 60), ">")) {
			calendarshowmonth++;
			if(calendarshowmonth > 12) { calendarshowmonth = 1; calendarshowyear++; }
		}
		int pickday = 0;
		if(setcalendartype == 1) {
			int days = System.DateTime.DaysInMonth(calendarshowyear, calendarshowmonth);
			for(int d = 1; d <= days; d++) {
				if(GUI.Button(new Rect(40 + ((d - 1) % 7) * 80, 280 + ((d - 1) / 7) * 80, 72, 72), "" + d)) {
					pickday = d;
				}
			}
		}
		else if(GUI.Button(new Rect(100, 700, 160, 70), "OK")) {
			pickday = CalendarSetDay > 0 ? CalendarSetDay : 1;
		}
		if(GUI.Button(new Rect(380, 700, 160, 70), "Cancel")) {
			closecalendar();
			return;
		}
		if(pickday > 0) {
			CalendarSetYear = calendarshowyear;
			CalendarSetMonth = calendarshowmonth;
			CalendarSetDay = pickday;
			setcalendardate();
			closecalendar();
		}
	}

	static void closecalendar() {
		setcalendar = 0;
		setcalendartype = 0;
		calendarshowyear = 0;
	}

	/// <summary>Writes the picked date into the open menu that asked for it.</summary>
	static void setcalendardate() {
		GameMenuObj[] m = workdacar.gamemenuobj;
		string daystr = CalendarSetYear + "-" + CalendarSetMonth + "-" + CalendarSetDay;
		if(m[16] != null && m[16].closetype == 1 || m[39] != null && m[39].closetype == 1) {
			int k = m[16] != null && m[16].closetype == 1 ? 16 : 39;
			m[k].labelstr[7] = "" + CalendarSetYear;
			m[k].labelstr[8] = "" + CalendarSetMonth;
		}
		if(m[33] != null && m[33].closetype == 1) {
			m[33].labelstr[20] = daystr;
		}
		if(m[35] != null && m[35].closetype == 1) {
			m[35].labelstr[16] = daystr;
		}
	}
}
