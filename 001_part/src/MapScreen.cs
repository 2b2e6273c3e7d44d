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
}
