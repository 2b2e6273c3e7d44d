/*
 * Holds the shared state of the workdacar component as static fields, so every instance of the
 * class and every method reads and writes the same values for as long as the app runs. The fields
 * cover login and company identity, location checks by GPS, WiFi, beacon and custom spots,
 * vacation and report screens, paging positions for menus, ad and billing data, version strings
 * and language tables. No logic runs here beyond field initializers, which C# executes in textual
 * order the first time the type is used, so any field sized from another field depends on that
 * order. Most arrays get fixed sizes here, while the lists start empty and grow as data is added.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Net.NetworkInformation;

public partial class workdacar : MonoBehaviour {
	static public string billinmsg = "";//帳單資訊
	static public string domoneyidstr = "";//收銀機 ID
	static public int sendbuyitemid = 0;//商品購買 ID
	/// <summary>
	/// Eight fixed slots. An index above 7 throws IndexOutOfRangeException, and each slot reads as
	/// null until assigned, since string is a reference type.
	/// </summary>
	static public string[] billininfo = new string[8];//Google IAB商品資訊
	/// <summary>
	/// The array is fixed at 100 slots and is not resized here, so any index used with it must stay
	/// within 0 to 99.
	/// </summary>
	static public GameMenuObj[] gamemenuobj = new GameMenuObj[100];
	static public string titlename = "";
	static public string wantcreatecompanyemail = "";
	static public string selfcreatecompanyid = "";
	static public string selfcreatecompanyconfirmemail = "";
	static public string selfcreatecompanynewpassword = "";
	static public string forgetcreatecompanyid = "";
	static public string forgetcreatecompanyconfirmemail = "";
	static public string forgetcreatecompanynewpassword = "";
	static public string companyname = "";
	static public string bosscompanyid = "";
	static public string companyid = "";
	static public string userid = "";
	/// <summary>
	/// Latitude and longitude are stored as float, which keeps about seven significant digits. Near
	/// a longitude of 121, the smallest step a float can show is roughly 0.0000076, so detail
	/// beyond about five decimals is lost.
	/// </summary>
	static public float companylongitude = 0;
	static public float companylatitude =0;
	static public string companywifimac = "";
	static public string lockcompanyid = "";
    static public string userrulestr = "";
    static public int showuserrule = 0;
	static public int companyislock = 0;
	static public int companyusers = 10;
	static public int companyrealusers = 0;
	static public string companyvipdate = "";
	static public int companymoney = 0;
	static public int companyvipdays = 0;
    static public int userallgpsoff = 0;

	static public string playeremail = "";
	static public int getverid=0;
	/// <summary>
	/// The general request handle and the ad handle are separate objects, so state held by one
	/// request is not seen by the other.
	/// </summary>
	static public WebRequestHandle WwwObject = new WebRequestHandle();
    static public WebRequestHandle advwwwobj = new WebRequestHandle();
    static public float advrenewtime = 0;
    /// <summary>
    /// Starts as null rather than as an empty array, so any reader must check for null before
    /// taking Length or indexing.
    /// </summary>
    static public string[] advrenewstr = null;
    static public Texture2D advtexture = null;
	static public int advop=0;
	static public int advwaittime=0;
	
	
	static public int RunWwwOpId=0;
	static public int RunWwwOpId2=0;
	
	
	/// <summary>
	/// These menu positions start at -1, a value outside every non-negative index, while most other
	/// position fields start at 0.
	/// </summary>
	static public int oldmenupos=-1;
	static public int rootmenupos=-1;
	static public int rootmenupos2=-1;


    static public int getrecordstep = 99;
    static public int maxrecordtype = 100;
    static public int getcompanydata = 0;
	static public int bindcompanydata = 0;
    static public int debugmode = 1;
    static public string debugstr = "";
    static public int needrecordtypedata = 0;
    static public string lastrecvcompanyid = "";
   
    static public int bosslogin = 0;

	static public string get103userid="";
	static public string get103companyuserid="";
	static public string get103companyusername="";


    static public int webmode = 1;//0本地端 1遠端
    //是否家長端
    static public int bossmode = 0;
    public static int newmode = 1;
	
	static public int languagepos = 0;
    static public int helplanguagepos = -1;//控制幫助要根據介面

    static public int dotest = 0;//0正常 1測試
								 //20151012輸出月報表
    static public int monthreporttype = 0;//1顯示匯出他人報表 2顯示
	static public string companyuserid = "";
    static public string bossaccountid = "";
    static public string dacarshowmsg = "";

    /// <summary>
    /// Must stay above the two arrays below, because static initializers run top to bottom. With
    /// clocktypes at 6, dacarnotification gets 6 * 3 = 18 ints and dacarnotificationstr gets 6
    /// strings. If clocktypes were declared later, it would still read 0 here and both arrays would
    /// have length 0.
    /// </summary>
    static public int clocktypes = 6;//表單上班下班按鈕
    /// <summary>
    /// Sized once at type initialization. Changing clocktypes at runtime does not resize this array
    /// or the string array below.
    /// </summary>
    static public int[] dacarnotification = new int[clocktypes * 3];
    static public string[] dacarnotificationstr = new string[clocktypes];

    static public int dacarnotificationonoff=1;

    static public int userreporttype=0;
	static public int todayreporttype=0;
    static public int todayreportpushbtnid = 0;
    static public string monthexportfilename = "";
	static public int monthexportop=0;
	static public string monthexportrunurl="";
	static public int monthexporttype=0;
	
	static public string do104str="";
	
	//20160408多Beacon多WiFi設定
	static public bool nowinbeacon=false;
	static public int nowinbeaconpos=0;//在哪一個位置設定裡
	
	static public bool nowinwifi3=false;
	static public int nowinwifi3pos=0;//在哪一個位置設定裡
	
	static public bool nowinspec=false;
	static public int nowinspecpos=0;//在哪一個位置設定裡
	
	static public bool nowingps=false;
	static public bool nowinwifi=false;
	static public int nowinareapos=0;//-2全機構wifi -1全機構 0~20個機構自訂區域  20~40個 WiFi自訂區域
    static public int nowinareaposnorule = 0;//-2全機構wifi -1全機構 0~20個機構自訂區域  20~40個 WiFi自訂區域

    static public int doaddvacation=0;//正在輸入假單
	/// <summary>
	/// Both vacation arrays have 60 entries, so one index in 0 to 59 addresses the same position in
	/// each. The time and record-id strings read as null until assigned.
	/// </summary>
	static public string[] vacationlisttime=new string[60];
	static public string[] vacationlistrecordid=new string[60];//假單內容編號
	static public string vacationlistuserid="";

	static public int abstomenu9=0;
	static public int absdacar3btnid=0;
	static public int absdacar9btnid=0;
	static public int absdacar42btnid=0;
	static public int serverduringtime=0;
	static public double servertime2=0;
	static public int needchecktimeerror=0;
	static public string sendemailconfirmstr="";
	/// <summary>
	/// Both arrays start as null and have no size until assigned, so readers must check for null
	/// first.
	/// </summary>
	static public string[] allcompanyinfostr=null;
	static public int[] companyinfostrbeginpos=null;
	static public string root3rootcompanyid="";
	static public string root3rootaccountid="";
	static public string root3companyuserid="";
	static public int oldisroot=0;
	static public int isroot=0;
	static public int rootloginaccountid=0;
	static public string companylockurl="";
	static public float loadingtime=0;
	static public float loadingtime2=0;
	static public int loadingpos=0;
	static public int GPSLockCanDaCar0=0;
	static public int WIFILockCanDaCar0=0;
	static public int readbossdata=0;
	static public int GPSLockCanDaCar=0;
	static public int WIFILockCanDaCar=0;
	static public int Beacons=0;
	static public int Wifis=0;
	static public int Specs=0;
	static public int exmode=0;
	static public string addbeaconurl="";
	static public string addwifiurl="";
	static public string addspecurl="";
	static public int beaconframepos=0;
	static public int wififramepos=0;
	static public int specframepos=0;
	static public int DoCameryDaCar=0;
	static public int DoAddVacation=0;
	static public int VIPType=0;
	static public int menu1status=0;
	static public int dobackreport=-1;
	static public int vacationbtnid=0;
	static public int vacationbtnid2=0;
	static public int drawloading=0;
	static public int sendconfirmemail=0;
	static public int docompanybind=0;
	static public int lastopenmenutype=0;

	/// <summary>
	/// These are mutable static strings, not const, so code can replace any of them at runtime. The
	/// values written here are only the ones the app starts with. Each side has an old string, a
	/// current string and an _s1 string, and all six are separate fields.
	/// </summary>
	static public string oldbossrsa="MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAsZk27M1CLObA3gfhOm7I/0ik7lRnjjrxD9QjP58x7S5NsmMZlAocukg7UxqXopjQ2Nl2IfVBB5ONbWOAhNbJtudo35G5zGXjh74KuxnGQdo4OTPg00n9wP9qZWyjU6XDvkgfGvusmQLRkBWho30TzTBZn82DVybsab029cp85fdTMt50ta7PiRCZJSSuzMAbKn4qHiNsEkdASMaickF8IuQP9fIBaJ/jFgJP1oQeovuO2SJEg3Pd3NTkHHrI+cIYNnWiDkGVGe0ON6mDQXLSFY1LQgQ4lTbPE/UBTKUq3PNdYw5xuwVXnPsVRsRInS3wzTIFT16RZRfVYZU3k/Ih/QIDAQAB";
    static public string olduserrsa="MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAmrKzKoien1/KMTjahYQ6IzMI0k3PtFr2InIGaf1f/DSiQqumXVt0w5pOd20r7om5gbTf292yWUgNDPfi7AM6UUlD7HsYh4ZY01CmpAaGp8jRA55EyNDLX+N2fKa/kxIqYYVSZdTEgM01Y0TehCspJA+koEIbklct8VA/WE7yLdbvW+EFs6JIIEU6OClp8ZYhJq2fWjOKyHVNlfC6QBqIus5/ZObYYpJl5Pa7nyERu472NaqyfnkGDpx7nt/QMyZhJohD4kf8cEdG77PvUQFA/vc2LdGm5Vvldrtpyvkr9Q0kOukpHxDoLUpoDPd6ksJVXhGyNOYA8HBd78eHvnY4jQIDAQAB";
	static public string bossrsa="MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAz5qCfi5hlLN7/QXqkyBM4layPFhOnUID9mA4EesE18M2Ndqr1vJuW4KGIPcc3VsaPPr9NJuwvP/T1mJJgLqJSBMwEjMENDMHZ+l90uA1qHzjJ0ztg6fPCIpYARg8NSC6mqdNcWbtkhcpixou6vIOIFgZJSQJi6Hz+hCC5emGTViH9Z2Zk4jFGuPDHFnbiUNEV6ygFx8RryBGMaxAnmufyw52F34PFEogUwtbj/TrAoC6WO3bZJR2hTfLhRRdm7Viic319WUvoYfkHoeeHihcbpc69ZomyTT20xq69cnvw2U9lmibDIik3S+HyaCwxkuX6Cjq4pvFO4DzGmRItDE8xQIDAQAB";
	static public string userrsa="MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAqTthvHRYJYOupOwdKCQUAMk01Z7qqKDp7d173G8knXB5X3cwT1Le5zSpuSn0ZxMtkKhJBXRnufK566VGO2Ps82daC5/9G480RrKToiviCb3+5jZdyNbircRlwGAD0p3Ok+cCr1wPI3I/WW5s6oLZPpMpeJpZO662WyyNkIqqYlC+yA/FkbPAjcQrhp0Quq9xhKEx4oWKa9YipBY/znCpFewF0GxutizR/KEhrpRdEB+ppMilM+tDhIeZfKGRhqUozokvwbeOA+p/wjTzEO7gE1SEBpeugUO0fOryGrjjiPRnc6SxkwoSKnfa9Dn+NJUrTf06IUk6TQdoB3hpQVNaRwIDAQAB";
	static public string bossrsa_s1="MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAjVw7YN1Gq7ckhWBnRUM43j/Qt4LA3GJRw3qH5Pqmal+J7simuEZ06cbrV6sXS3tkxuMRKR1QQQq8K71UwTYLYTd18Up0204aC2PTZumFVdjQxMezvZePlGtfRS9mL+ZW2R3ZBGI67zdQPbWPLHPtbUOov3A3ymSTd1ac//m5OqNHedLh28X/BpXXP03rCcJLYWnd+QmJ++w+gifYvMzCl4o7hVatk0HL/vFiHnO7NRb+ynkJUZtAlGzo6wOTv0vnJUQUTIXqnqG+XtCQhMghIEgMjOXKauCwgP1oPzx/rMAMoT79ja/2AREbidN6XPJPEarcbm+pXaF5rytAMDWEeQIDAQAB";
	static public string userrsa_s1="MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAmkds4Ym+vlL5XzPXUNt9Vkgy9mRdBAxvR+8U4ENDefwVID20HqtsVzB2xpGzmawSwSKe3J2uy31jpPvp4Q5DNpSCxM7zwygLIw9WTwAA4/GRdCQXzGkhikdezQG/pouNp858KkypTLrLjnOGSx9EhaCpGOt77QRp10W3Cioznri0FJ90Gu3hhxfXzxhS52809K1gni7ROkXqcm1zbgqPzBW/gPD4WqlNbq96ujwu9K96k79X1xjxj6Mc7+g9ZJzVToddtPzPerrJZwl/S6jXMCTUlOCGpUaXwUS+ihCOmfAlgihrTDQl4bC6J/9yyIPV5NaP8nkpRHfuRdsf6zBHvwIDAQAB";

	static public float renewgwtime=0;

    static public string deluserinfostr = "";

	/// <summary>
	/// Each string pairs a short prefix with a version number. They are plain fields with no link
	/// between them, so raising one version does not change the others.
	/// </summary>
	static public string bossandroidver="BA 2.7.2";
	static public string userandroidver="UA 2.7.3";
	static public string bossiosver="BI 2.7.2";
	static public string useriosver="UI 2.7.3";
	static public string bosswebver="BW 1.1.5";
	static public string bosspcver="BP 1.1.5";
	static public string bossmacver="BM 1.1.5";

    /// <summary>
    /// All five id strings start with the same text but are independent fields. Assigning a new
    /// value to veridstr leaves the platform-specific ones unchanged.
    /// </summary>
    static public string veridstr = "ver20160313a";
    static public string bossandroidveridstr="ver20160313a";
	static public string userandroidveridstr="ver20160313a";
	static public string bossiosveridstr="ver20160313a";
	static public string useriosveridstr="ver20160313a";

    static public string[] rulestrs = null;
    static public string[] ruleurl = null;
   
    /// <summary>
    /// Must precede languagestr, because that array's length is computed from this field during
    /// initialization. Declared later, it would read 0 and the array would be empty.
    /// </summary>
    static public int maxlanguagestrs = 300;
    /// <summary>
    /// Holds 3 * 300 = 900 strings, all null until filled. Changing maxlanguagestrs afterwards does
    /// not resize it, so an index of 900 or more still throws.
    /// </summary>
    static public string[] languagestr = new string[3 * maxlanguagestrs];
    /// <summary>
    /// Starts with no entries, while timezonepos already points at index 284. Reading
    /// timezonestr[timezonepos] therefore throws until the list holds at least 285 items.
    /// </summary>
    static public System.Collections.Generic.List<string> timezonestr = new System.Collections.Generic.List<string>();
	/// <summary>
	/// A separate counter that starts at 0. It is not tied to timezonestr.Count by anything here,
	/// so it only matches the list if code keeps the two in step.
	/// </summary>
	static public int timezones=0;
	static public int timezonepos=284;//UTC+8 Taipei
	static public string timezoneposstr="";

    /// <summary>
    /// The lists have no built-in capacity limit; the number 10 in the comments matches
    /// allcompanydacarpoints further down. Each list starts empty, and each has a second list of
    /// the same element type.
    /// </summary>
    static public System.Collections.Generic.List<compnydacarpoint> allcompnydacarpoint = new System.Collections.Generic.List<compnydacarpoint>();//10個座標公司
    static public System.Collections.Generic.List<compnydacarpoint> allcompnydacarpoint2 = new System.Collections.Generic.List<compnydacarpoint>();//10個座標公司

    static public System.Collections.Generic.List<beaconpoint> allbeaconpoint = new System.Collections.Generic.List<beaconpoint>();//10個ibeacon座標公司
    static public System.Collections.Generic.List<beaconpoint> allbeaconpoint2 = new System.Collections.Generic.List<beaconpoint>();//10個ibeacon座標公司

    static public System.Collections.Generic.List<wifipoint> allwifipoint = new System.Collections.Generic.List<wifipoint>();//10個WIFI座標公司
    static public System.Collections.Generic.List<wifipoint> allwifipoint2 = new System.Collections.Generic.List<wifipoint>();//10個WIFI座標公司


    static public System.Collections.Generic.List<specpoint> allspecpoint = new System.Collections.Generic.List<specpoint>();//10個自訂位置
    static public System.Collections.Generic.List<specpoint> allspecpoint2 = new System.Collections.Generic.List<specpoint>();//10個自訂位置



    
    static public int pushcreatecompany=0;
	
	
	//20151129新增限定區域上下班功能
	static public int gpsareaframepos=0;
	static public int gpsareaframes=1;
	
	//20151130假單報表
	static public int vacationframepos=0;
	static public int vacationframes=10;
	static public int vacationdatapos=0;
	static public string addvacationstr="";
	
	/// <summary>
	/// Null until an array is assigned, unlike the fixed arrays above, so its length comes from
	/// whatever code creates it.
	/// </summary>
	static public vacationdata[] allvacationdata = null;
	//今日打卡螢幕
	static public int todayreportframepos=0;
	static public int todayreportframes=5;
	
	static public int companyuserframepos=0;
	static public int companyuserframes=0;
	
	static public int companyuserframepos2=0;
	static public int companyuserframes2=0;

	//公司報表螢幕
	static public int monthreportframepos=0;
	static public int monthreportframes=0;
	
	//以下為伺服器時間
	static public System.DateTime TodayReportDateTime = System.DateTime.Now;
	static public System.DateTime ReDaCarDateTime = System.DateTime.Now;
	
	static public System.DateTime SalesTodayReportDateTime = System.DateTime.Now;
	static public System.DateTime SalesUserReportDateTime = System.DateTime.Now;
	
	//根節點 Boss menu
	static public int bossmainmenuframepos=0;
	/// <summary>
	/// Each framepos field starts at 0 and sits next to its frames field. The frames values differ
	/// per screen, for example 3 for the boss main menu and 5 for the today report.
	/// </summary>
	static public int bossmainmenuframes=3;
	static public int bossnotemenuframepos=0;
	static public int bossnotemenuframes=2;
    static public string[] bossnotemenudata = null;
	
	static public int openchildmenu=0;
	
	//根節點 Sales menu
	static public int salesareaframepos=0;
	static public int salesareaframes=1;
	
	
	static public int salestodayreportframepos=0;
	static public int salestodayreportframes=1;
	static public int vipstoreframepos=0;
	static public int vipstoreframes=1;
	
	
	static public int salesuserreportframepos=0;
	static public int salesuserreportframes=1;
	
	//根節點 user menu
	static public int usermainmenuframepos=0;
	static public int usermainmenuframes=2;
	
	
	/// <summary>
	/// Starts empty. openmenuposlist below is also an empty list, of int, and the two are
	/// independent.
	/// </summary>
	static public System.Collections.Generic.List<salesdacardata> allsalesdacardata = new System.Collections.Generic.List<salesdacardata>();
	static public string addsales110url="";
	static public System.Collections.Generic.List<int> openmenuposlist = new System.Collections.Generic.List<int>();
	
	static public float pushmenu24_2_time=0;

	
	static public string getsalesdacarpointlastname="";
	static public string getsalesdacarpointlastname0="";
	
    /// <summary>
    /// Holds the value 10 that the point-list comments refer to. It does not limit the lists by
    /// itself.
    /// </summary>
    static public int allcompanydacarpoints = 10;
	
	//20160106
	static public string sendchangeemail="";
	static public string sendchangemsg="";
	
	//20161116
	static public int instoretype=0;//來源類型
	
	/// <summary>
	/// The general limit and the sales limit both start at 100 but are separate fields, so changing
	/// one leaves the other as it was.
	/// </summary>
	static public int maxgpslen=100;
	//20161116
	static public int salesmaxgpslen=100;
	
	//20161201
    static public float lastpushbtntime = 0;

    static public string passwordsave="";
	static public string passwordsave2="";
	//20161215
	static public System.Collections.Generic.List<int> showhelpmenu = new System.Collections.Generic.List<int> ();//已查看
	static public System.Collections.Generic.List<float> showhelpmenutime = new System.Collections.Generic.List<float> ();//已查看
	static public int showhelpmenupos=0;

    /// <summary>
    /// Holds 100 texture slots, each null until a texture is assigned.
    /// </summary>
    static public Texture2D[] helppic = new Texture2D[100];

	
	//20161220
	static public float noshowmenutime=0;
	
	//20170414v
	static public int billinmode=0;//教學版不能傳送帳單
	
	//20170523
	static public float shownewuser = 0;
	
	
	static public int openurl=0;


	/// <summary>
	/// Rect is a struct, so all 100 entries start as zero-sized rectangles at the origin, not as
	/// null.
	/// </summary>
	static public Rect[] savemenu7x=new Rect[100];
	static public int menu7openfirst=0;
	

	//20170623
	static public int showcount=0;//顯示公佈欄
	static public int nowusergpsonoff = 0;
	
	//計錄使用者資訊畫面用
	static public int nowDrawState=0;
	static public int nowdrawxx2=0;
	static public int olduserchange=0;
	
	static public string userallrecvstr="";
	static public string[] userallrecvstr2=null;
	/// <summary>
	/// Starts at 1 rather than 0. userallrecvstr2 stays null until assigned, so an index into it is
	/// only valid after that assignment.
	/// </summary>
	static public int userallrecvstrpos=1;
	static public int userallneedrecordtype=0;

    //20170904

    static public int beaconchangecount=0;


	
	//20171005
    static public string beaconstr = "...";//原本事的值
    static public string beacondevicestr = "";//原本事的值
	/// <summary>
	/// A float that starts at 0 and is not linked to any clock here, so its meaning depends on the
	/// code that assigns it.
	/// </summary>
	static public float beacontime=0;//偵測最後一次用
	static public int canaddbeacon=0;


    //20170927

    static public string wifistr = "...";//原本事的值
    /// <summary>
    /// canaddwifi, canaddbeacon and canaddspec are int flags starting at 0, and by the comment on
    /// canaddspec, a value of 1 allows adding.
    /// </summary>
    static public int canaddwifi=0;
    static public int need109data=0;
    //20171011
    static public string specstr = "...";//原本事的值
    static public int canaddspec=0;//為1可以按新增某地點
    
    //20171013
    static public int workmode=0;
	
}
