/*
 * Holds process-wide static state for a Unity app: login fields, request URLs, a fixed table of
 * player records, loaded textures and sound clips, and screen-scaling values. Awake resets a few
 * messages, and Start finds the audio sources, derives a persistent device id and fills the
 * texture and sound tables from Resources. DoUpdate, when called each frame, drives one polled web
 * request through the wwwstep states and leaves the response body in wwwret. SetRenderScale
 * installs a GUI matrix that maps a virtual canvas onto the screen, SetRenderScaleEnd draws side
 * bars when an offset is set, and the GetScale methods map screen points back into canvas units.
 * Every field is static, so all instances and scenes share one copy.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class gamedata : MonoBehaviour
{
    [NonSerialized]
    public static GUISkin gameSkin;
    [NonSerialized]
    public static ShowFPS showfps = new ShowFPS();
    [NonSerialized]
    public static string mobileid = string.Empty;
    [NonSerialized]
    public static string imeistr = string.Empty;
    [NonSerialized]
    public static string wwwurl = string.Empty;
    [NonSerialized]
    public static string wwwret = string.Empty;
    [NonSerialized]
    public static string sendemailurl = "http://www.gamesite.example";
    [NonSerialized]
    public static string workurl = "http://www.worksite.example";
    [NonSerialized]
    public static string fruitwwwip = "http://gamesite.example";
    [NonSerialized]
    public static WWW www;
    /// <summary>
    /// State of the single web request handled by DoUpdate: 1 means a request is wanted (wwwurl
    /// must also be non-empty), 2 lasts only inside the DoUpdate call that starts it, 3 means it is
    /// in flight, and 4 means the body has been copied into wwwret. At 0 or 4 DoUpdate leaves the
    /// request alone until the value is changed from outside.
    /// </summary>
    [NonSerialized]
    public static int wwwstep = 0;
    [NonSerialized]
    public static string DebugMsg = string.Empty;
    [NonSerialized]
    public static string LogInMsg = "wait init";
    [NonSerialized]
    public static int ACCOUNTCHARIDS = 10;
    [NonSerialized]
    public static int firstnomobileid = 0;
    [NonSerialized]
    public static int LogInAccountType = 0;	//0 訪客,1 一般會員
    [NonSerialized]
    public static long LogInAccountID = 0;		//-1表示登入伺服器掛掉
    [NonSerialized]
    public static int LogInMode = 0;
    [NonSerialized]
    public static int LogInStatus = 0;
    [NonSerialized]
    public static string LogInNickName = string.Empty;
    [NonSerialized]
    public static string LogInAccountEdit = "demo1";
    [NonSerialized]
    public static string LogInPasswordEdit = "<password>";
    [NonSerialized]
    public static string LogInNickNameEdit = "撒隆巴斯";
    [NonSerialized]
    public static int mapid = 0;
    [NonSerialized]
    public static int NowGameType = 50;
    [NonSerialized]
    public static int GameMode = 1;   //1陸地  2坐車
    [NonSerialized]
    public static int NowOnlinePlayers = 0;
    [NonSerialized]
    public static int fontsize = 48;
    [NonSerialized]
    public static int oldmapid = -1;
    /// <summary>
    /// Fixed table of 1000 slots in which a null entry is a free slot; GetPlayerDataPos and
    /// GetEmptyPlayerDataPos scan it from index 0. The -1 start value of SelfPlayerDataPos matches
    /// the not-found result of those lookups.
    /// </summary>
    [NonSerialized]
    public static PlayerData[] AllPlayerData = new PlayerData[1000];
    [NonSerialized]
    public static int SelfPlayerDataPos = -1;
    [NonSerialized]
    public static string WebParserString = string.Empty;
    [NonSerialized]
    public static float StartScrW = 0;
    [NonSerialized]
    public static float StartScrH = 0;
    /// <summary>
    /// SetRenderScale sets this to 640 on each call, so only the GetScale methods that run before
    /// the first SetRenderScale call see 576.
    /// </summary>
    [NonSerialized]
    public static float standardResolutionX = 576;
    [NonSerialized]
    public static float standardResolutionY = 1024;
    [NonSerialized]
    public static float gamestarttime = 0;
    [NonSerialized]
    public static int AllGameSounds = 500;
    [NonSerialized]
    public static int initop = 0;
    /// <summary>
    /// The array length is taken from AllGameSounds once, during static initialisation; changing
    /// AllGameSounds later does not resize it. Start loads only indices 0 to 99.
    /// </summary>
    [NonSerialized]
    public static AudioClip[] AllGameSound = new AudioClip[AllGameSounds];
    [NonSerialized]
    public static AudioSource GameDataAudio = new AudioSource();
    [NonSerialized]
    public static AudioSource GameDataMusicAudio = new AudioSource();
    [NonSerialized]
    public static float scroffsetx = 0;
    [NonSerialized]
    public static float scroffsety = 0;
    [NonSerialized]
    public static int initgameSkin = 0;
    /// <summary>
    /// Applied to the music source by InitAudio; soundvol is likewise applied to the effect source.
    /// </summary>
    [NonSerialized]
    public static float musicvol = 0.6f;
    [NonSerialized]
    public static float soundvol = 1f;
    /// <summary>
    /// Each index is the key that drawing code uses for a texture. Initpic fills only some slots,
    /// and any slot it does not assign stays null.
    /// </summary>
    [NonSerialized]
    public static Texture2D[] gamedatabtnpic = new Texture2D[200];
    [NonSerialized]
    public static Texture2D[] gamedatapic = new Texture2D[500];
    [NonSerialized]
    public static Texture2D[] itempic = new Texture2D[100];
    /// <summary>
    /// Read by SetRenderScaleEnd to find where the canvas ends on screen; both start at 1.
    /// </summary>
    [NonSerialized]
    public static float scrmulw = 1;
    [NonSerialized]
    public static float scrmulh = 1;

    public static string SetStrNextLine(string str,int linelen)
    {
        return  RuntimeServices.op_Addition(string.Empty,str);
    }
    
    public static void InitGameData ()
    {
    }
    
    /// <summary>
    /// Sets GUI.color only for the one label and restores the saved tint afterwards, so controls
    /// drawn later keep the colour they had before.
    /// </summary>
    public static void MakeStroke (Rect position, string txt, Color txtColor, Color outlineColor, int outlineWidth)
    {
        Color origintxtColor;
        origintxtColor = GUI.color;
        GUI.color = txtColor;
        GUI.Label (position, txt);
        GUI.color = origintxtColor;
    }
    
    /// <summary>
    /// Draws an outline by stamping the label four times in outlineColor, shifted up, down, left
    /// and right by outlineWidth, and then draws it once in txtColor at the original spot on top.
    /// Example with y 100, x 50 and width 2: the copies land at y 98 and 102, then at x 48 and 52,
    /// and the final label is at (50, 100). Rect is a struct, so these moves change only the local
    /// copy and never the caller's rectangle.
    /// </summary>
    public static void MakeStroke2 (Rect position, string txt, Color txtColor, Color outlineColor, int outlineWidth)
    {
        Color origintxtColor;
        origintxtColor = GUI.color;
        position.y = position.y - outlineWidth;
        GUI.color = outlineColor;
        GUI.Label (position, txt);
        position.y = position.y + outlineWidth * 2;
        GUI.Label (position, txt);
        position.y = position.y - outlineWidth;
        position.x = position.x - outlineWidth;
        GUI.Label (position, txt);
        position.x = position.x + outlineWidth * 2;
        GUI.Label (position, txt);
        position.x = position.x - outlineWidth;
        GUI.color = txtColor;
        GUI.Label (position, txt);
        // Restoring the tint keeps outlineColor and txtColor from leaking into later GUI calls.
        GUI.color = origintxtColor;
    }

    /// <summary>
    /// Returns the first slot whose record is non-null and has a matching charid, or -1 when no
    /// slot matches. The uint is cast to int without a check, so values above int.MaxValue wrap to
    /// negative numbers (4294967295 compares as -1).
    /// </summary>
    public static int GetPlayerDataPos(uint charid)
    {
        int k = 0;
        for(k = 0; k < AllPlayerData.Length; k++)
    	  {
	          if((AllPlayerData[k] != null) && 
	             (AllPlayerData[k].charid == (int)charid))
	          {
	              return k;
	          }
	      }
    	  return -1;
    }

    /// <summary>
    /// Returns the slot that already holds charid if there is one anywhere in the table, and
    /// otherwise the first free (null) slot. It returns -1 only when every slot is taken by other
    /// characters. Example: slot 0 holds 7, slot 1 is null and slot 2 holds 9; charid 9 gives 2 and
    /// charid 5 gives 1. The slot is not reserved, so the caller must fill it before searching
    /// again.
    /// </summary>
    public static int GetEmptyPlayerDataPos(uint charid)
    {
        int k = 0;
        int kempty=-1;
        for(k = 0; k < AllPlayerData.Length; k++)
    	  {
    	      // Only the first null slot is kept, but the scan goes on because a later slot that
    	      // already holds charid takes precedence.
    	      if ((AllPlayerData[k] == null) && (kempty<0))	kempty=k;
	          if((AllPlayerData[k] != null) && 
	             (AllPlayerData[k].charid == (int)charid))
	          {
	              return k;
	          }
	      }
    	  return kempty;
    }
    /// <summary>
    /// Runs for each instance that wakes. Because the fields are static, an instance created in a
    /// later scene resets these values for everyone.
    /// </summary>
    public virtual
    void Awake ()
    {
        fontsize = 48;
        DebugMsg = string.Empty;
        LogInMsg = "等待登入";
    }
    
    /// <summary>
    /// The whole load is guarded by slot 0. Resources.Load returns null for a missing asset, so if
    /// "gamedatapic/empty" is not found the block runs again on every call. Inside the block, the
    /// button textures and slots 23 and 24 are loaded only when still null, and all other listed
    /// slots are overwritten with a fresh load.
    /// </summary>
    public static void Initpic ()
    {
        int k = 0;
        if(gamedatapic[0] == null) 
        {
            // Fills all 200 button slots from numbered files; for example, k = 5 loads
            // "gamedatapic/gamebtn/gamebtn5".
            for (k =0;k< 200;k++) //gamebtn
                if(gamedatabtnpic[k] == null) gamedatabtnpic[k] = (Texture2D)Resources.Load(RuntimeServices.op_Addition("gamedatapic/gamebtn/gamebtn",k),typeof(Texture2D));
            
            gamedatapic[0] = ((Texture2D)(Resources.Load("gamedatapic/empty",typeof(Texture2D))));
            gamedatapic[1] = ((Texture2D)(Resources.Load("gamedatapic/art/base",typeof(Texture2D))));
            
            gamedatapic[22] = ((Texture2D)(Resources.Load("gamedatapic/white",typeof(Texture2D))));
            
            if(gamedatapic[23] == null) gamedatapic[23] = ((Texture2D)(Resources.Load("gamedatapic/gamebtn/sidebg",typeof(Texture2D))));
            if(gamedatapic[24] == null) gamedatapic[24] = ((Texture2D)(Resources.Load("gamedatapic/gamebtn/side",typeof(Texture2D))));
            
            gamedatapic[30] = ((Texture2D)(Resources.Load("gamedatapic/art/w",typeof(Texture2D))));
            gamedatapic[31] = ((Texture2D)(Resources.Load("gamedatapic/art/g",typeof(Texture2D))));
            gamedatapic[32] = ((Texture2D)(Resources.Load("gamedatapic/art/x",typeof(Texture2D))));
            gamedatapic[33] = ((Texture2D)(Resources.Load("gamedatapic/art/a",typeof(Texture2D))));
            gamedatapic[34] = ((Texture2D)(Resources.Load("gamedatapic/art/c",typeof(Texture2D))));
            gamedatapic[35] = ((Texture2D)(Resources.Load("gamedatapic/art/workstart_a",typeof(Texture2D))));
            gamedatapic[36] = ((Texture2D)(Resources.Load("gamedatapic/art/workend_a",typeof(Texture2D))));
            gamedatapic[37] = ((Texture2D)(Resources.Load("gamedatapic/art/workstart_b",typeof(Texture2D))));
            gamedatapic[38] = ((Texture2D)(Resources.Load("gamedatapic/art/workend_b",typeof(Texture2D))));
            gamedatapic[39] = ((Texture2D)(Resources.Load("gamedatapic/art/workstart_c",typeof(Texture2D))));
            gamedatapic[40] = ((Texture2D)(Resources.Load("gamedatapic/art/workend_c",typeof(Texture2D))));
            gamedatapic[41] = ((Texture2D)(Resources.Load("gamedatapic/art/adv",typeof(Texture2D))));
            gamedatapic[42] = ((Texture2D)(Resources.Load("gamedatapic/art/base2",typeof(Texture2D))));
            
            gamedatapic[43] = ((Texture2D)(Resources.Load("gamedatapic/art/work2",typeof(Texture2D))));
            
            gamedatapic[44] = ((Texture2D)(Resources.Load("gamedatapic/art/work2_userlist",typeof(Texture2D))));
            gamedatapic[45] = ((Texture2D)(Resources.Load("gamedatapic/art/userinfo",typeof(Texture2D))));
            
            gamedatapic[46] = ((Texture2D)(Resources.Load("gamedatapic/art/qa",typeof(Texture2D))));
            gamedatapic[47] = ((Texture2D)(Resources.Load("gamedatapic/art/ok",typeof(Texture2D))));
            gamedatapic[48] = ((Texture2D)(Resources.Load("gamedatapic/art/home",typeof(Texture2D))));
            gamedatapic[49] = ((Texture2D)(Resources.Load("gamedatapic/art/set",typeof(Texture2D))));
            gamedatapic[50] = ((Texture2D)(Resources.Load("gamedatapic/art/report",typeof(Texture2D))));
            gamedatapic[51] = ((Texture2D)(Resources.Load("gamedatapic/art/test",typeof(Texture2D))));
            gamedatapic[52] = ((Texture2D)(Resources.Load("gamedatapic/art/test2",typeof(Texture2D))));
            gamedatapic[53] = ((Texture2D)(Resources.Load("gamedatapic/art/work_a",typeof(Texture2D))));
            gamedatapic[54] = ((Texture2D)(Resources.Load("gamedatapic/art/work_b",typeof(Texture2D))));
            gamedatapic[55] = ((Texture2D)(Resources.Load("gamedatapic/art/work_c",typeof(Texture2D))));
            
            gamedatapic[56] = ((Texture2D)(Resources.Load("gamedatapic/art/send",typeof(Texture2D))));
            gamedatapic[57] = ((Texture2D)(Resources.Load("gamedatapic/art/base_login",typeof(Texture2D))));
            gamedatapic[58] = ((Texture2D)(Resources.Load("gamedatapic/art/login",typeof(Texture2D))));
            gamedatapic[59] = ((Texture2D)(Resources.Load("gamedatapic/art/base_login_empty",typeof(Texture2D))));
            gamedatapic[60] = ((Texture2D)(Resources.Load("gamedatapic/art/companyset",typeof(Texture2D))));
            gamedatapic[61] = ((Texture2D)(Resources.Load("gamedatapic/art/userset",typeof(Texture2D))));
            gamedatapic[62] = ((Texture2D)(Resources.Load("gamedatapic/art/todayreport",typeof(Texture2D))));
            gamedatapic[63] = ((Texture2D)(Resources.Load("gamedatapic/art/monthreport",typeof(Texture2D))));
            gamedatapic[64] = ((Texture2D)(Resources.Load("gamedatapic/art/passwordset",typeof(Texture2D))));
            
            gamedatapic[65] = ((Texture2D)(Resources.Load("gamedatapic/art/changeit",typeof(Texture2D))));
            gamedatapic[66] = ((Texture2D)(Resources.Load("gamedatapic/art/sendconfirmemail",typeof(Texture2D))));
            gamedatapic[67] = ((Texture2D)(Resources.Load("gamedatapic/art/usesetpos",typeof(Texture2D))));
            gamedatapic[68] = ((Texture2D)(Resources.Load("gamedatapic/art/usesetwifi",typeof(Texture2D))));
            
            gamedatapic[69] = ((Texture2D)(Resources.Load("gamedatapic/art/add",typeof(Texture2D))));
            gamedatapic[70] = ((Texture2D)(Resources.Load("gamedatapic/art/change",typeof(Texture2D))));
            gamedatapic[71] = ((Texture2D)(Resources.Load("gamedatapic/art/del",typeof(Texture2D))));
            
            gamedatapic[72] = ((Texture2D)(Resources.Load("gamedatapic/art/vacation",typeof(Texture2D))));
            // Names start at v0 and fill slots 73 to 80. The next loop starts at d1 and fills
            // slots 85 to 96.
            for (k = 0;k< 8;k++) gamedatapic[73+k] = ((Texture2D)(Resources.Load(RuntimeServices.op_Addition("gamedatapic/art/v",k),typeof(Texture2D))));
            for (k = 0;k< 12;k++) gamedatapic[85+k] = ((Texture2D)(Resources.Load(RuntimeServices.op_Addition("gamedatapic/art/d",k+1),typeof(Texture2D))));
            
            gamedatapic[100] = ((Texture2D)(Resources.Load("gamedatapic/art/changepassword",typeof(Texture2D))));
            gamedatapic[101] = ((Texture2D)(Resources.Load("gamedatapic/art/change2",typeof(Texture2D))));
            gamedatapic[102] = ((Texture2D)(Resources.Load("gamedatapic/art/workstart_a2",typeof(Texture2D))));
            gamedatapic[103] = ((Texture2D)(Resources.Load("gamedatapic/art/workend_a2",typeof(Texture2D))));
            gamedatapic[104] = ((Texture2D)(Resources.Load("gamedatapic/art/workstart_b2",typeof(Texture2D))));
            gamedatapic[105] = ((Texture2D)(Resources.Load("gamedatapic/art/workend_b2",typeof(Texture2D))));
            gamedatapic[106] = ((Texture2D)(Resources.Load("gamedatapic/art/workstart_c2",typeof(Texture2D))));
            gamedatapic[107] = ((Texture2D)(Resources.Load("gamedatapic/art/workend_c2",typeof(Texture2D))));
            gamedatapic[108] = ((Texture2D)(Resources.Load("gamedatapic/art/report2",typeof(Texture2D))));
            gamedatapic[109] = ((Texture2D)(Resources.Load("gamedatapic/art/loading",typeof(Texture2D))));
            gamedatapic[110] = ((Texture2D)(Resources.Load("gamedatapic/art/base1",typeof(Texture2D))));
            gamedatapic[111] = ((Texture2D)(Resources.Load("gamedatapic/art/window",typeof(Texture2D))));
            gamedatapic[112] = ((Texture2D)(Resources.Load("gamedatapic/art/qa_base",typeof(Texture2D))));
            gamedatapic[113] = ((Texture2D)(Resources.Load("gamedatapic/art/base3",typeof(Texture2D))));
            gamedatapic[114] = ((Texture2D)(Resources.Load("gamedatapic/art/forget1",typeof(Texture2D))));
            gamedatapic[115] = ((Texture2D)(Resources.Load("gamedatapic/art/loginbase",typeof(Texture2D))));
            
            gamedatapic[116] = ((Texture2D)(Resources.Load("gamedatapic/art/reportoutput_field",typeof(Texture2D))));
            gamedatapic[117] = ((Texture2D)(Resources.Load("gamedatapic/art/reportoutput",typeof(Texture2D))));
            gamedatapic[118] = ((Texture2D)(Resources.Load("gamedatapic/art/userbase",typeof(Texture2D))));
            gamedatapic[119] = ((Texture2D)(Resources.Load("gamedatapic/art/userallrenew",typeof(Texture2D))));
            gamedatapic[120] = ((Texture2D)(Resources.Load("gamedatapic/art/vacation_time",typeof(Texture2D))));
            gamedatapic[121] = ((Texture2D)(Resources.Load("gamedatapic/art/vacation_type",typeof(Texture2D))));
            gamedatapic[122] = ((Texture2D)(Resources.Load("gamedatapic/art/companyinfobase",typeof(Texture2D))));
            gamedatapic[123] = ((Texture2D)(Resources.Load("gamedatapic/art/editdata",typeof(Texture2D))));
            gamedatapic[124] = ((Texture2D)(Resources.Load("gamedatapic/art/turnon",typeof(Texture2D))));
            gamedatapic[125] = ((Texture2D)(Resources.Load("gamedatapic/art/turnoff",typeof(Texture2D))));
            gamedatapic[126] = ((Texture2D)(Resources.Load("gamedatapic/art/accept",typeof(Texture2D))));
            
            
            gamedatapic[170] = ((Texture2D)(Resources.Load("gamedatapic/art/base4",typeof(Texture2D))));
            gamedatapic[171] = ((Texture2D)(Resources.Load("gamedatapic/art/l0",typeof(Texture2D))));
            gamedatapic[172] = ((Texture2D)(Resources.Load("gamedatapic/art/l1",typeof(Texture2D))));
            gamedatapic[173] = ((Texture2D)(Resources.Load("gamedatapic/art/l2",typeof(Texture2D))));
            
            gamedatapic[174] = ((Texture2D)(Resources.Load("gamedatapic/art/base5",typeof(Texture2D))));
            gamedatapic[175] = ((Texture2D)(Resources.Load("gamedatapic/art/menu10",typeof(Texture2D))));
            gamedatapic[176] = ((Texture2D)(Resources.Load("gamedatapic/art/timezonebase",typeof(Texture2D))));
            gamedatapic[177] = ((Texture2D)(Resources.Load("gamedatapic/art/dacararea",typeof(Texture2D))));            
            gamedatapic[178] = ((Texture2D)(Resources.Load("gamedatapic/art/areaon",typeof(Texture2D))));
            gamedatapic[179] = ((Texture2D)(Resources.Load("gamedatapic/art/areaoff",typeof(Texture2D))));
            
            //做時間
            gamedatapic[180] = ((Texture2D)(Resources.Load("gamedatapic/art/386-8a",typeof(Texture2D))));
            gamedatapic[181] = ((Texture2D)(Resources.Load("gamedatapic/art/386-8-1a",typeof(Texture2D))));
            gamedatapic[182] = ((Texture2D)(Resources.Load("gamedatapic/art/8_001",typeof(Texture2D))));
            gamedatapic[183] = ((Texture2D)(Resources.Load("gamedatapic/art/8_002",typeof(Texture2D))));
            gamedatapic[184] = ((Texture2D)(Resources.Load("gamedatapic/art/8_003",typeof(Texture2D))));
            gamedatapic[185] = ((Texture2D)(Resources.Load("gamedatapic/art/386-10-1a",typeof(Texture2D))));            
            gamedatapic[186] = ((Texture2D)(Resources.Load("gamedatapic/art/386-10a",typeof(Texture2D))));
            gamedatapic[187] = ((Texture2D)(Resources.Load("gamedatapic/art/386-11-1a",typeof(Texture2D))));            
            gamedatapic[188] = ((Texture2D)(Resources.Load("gamedatapic/art/386-7a",typeof(Texture2D))));            
            gamedatapic[189] = ((Texture2D)(Resources.Load("gamedatapic/art/386-7-1a",typeof(Texture2D))));
            gamedatapic[190] = ((Texture2D)(Resources.Load("gamedatapic/art/386-7-1b",typeof(Texture2D))));
            //休假
            for (k = 0;k< 9;k++) //休假
                gamedatapic[191+k] = ((Texture2D)(Resources.Load(RuntimeServices.op_Addition("gamedatapic/art/m-6-",1+k),typeof(Texture2D))));            
            // The preceding loop loads m-6-1 to m-6-9 into slots 191 to 199. m-6-10 goes into slot
            // 271, because slot 200 begins the group loaded below.
            gamedatapic[271] = ((Texture2D)(Resources.Load("gamedatapic/art/m-6-10",typeof(Texture2D))));
            
            gamedatapic[250] = ((Texture2D)(Resources.Load("gamedatapic/art/m-13",typeof(Texture2D))));
            gamedatapic[251] = ((Texture2D)(Resources.Load("gamedatapic/art/m-15",typeof(Texture2D))));
            gamedatapic[252] = ((Texture2D)(Resources.Load("gamedatapic/art/m15-1",typeof(Texture2D))));
            gamedatapic[253] = ((Texture2D)(Resources.Load("gamedatapic/art/m15-2",typeof(Texture2D))));
            gamedatapic[254] = ((Texture2D)(Resources.Load("gamedatapic/art/m-18",typeof(Texture2D))));
            gamedatapic[255] = ((Texture2D)(Resources.Load("gamedatapic/art/m-19",typeof(Texture2D))));
            gamedatapic[256] = ((Texture2D)(Resources.Load("gamedatapic/art/m-23",typeof(Texture2D))));
            gamedatapic[257] = ((Texture2D)(Resources.Load("gamedatapic/art/m-23-1",typeof(Texture2D))));
            gamedatapic[258] = ((Texture2D)(Resources.Load("gamedatapic/art/m-24",typeof(Texture2D))));
            gamedatapic[259] = ((Texture2D)(Resources.Load("gamedatapic/art/m-25",typeof(Texture2D))));
            gamedatapic[260] = ((Texture2D)(Resources.Load("gamedatapic/art/m-26",typeof(Texture2D))));
            gamedatapic[261] = ((Texture2D)(Resources.Load("gamedatapic/art/m-27",typeof(Texture2D))));
            gamedatapic[262] = ((Texture2D)(Resources.Load("gamedatapic/art/m-28",typeof(Texture2D))));
            gamedatapic[263] = ((Texture2D)(Resources.Load("gamedatapic/art/m-29",typeof(Texture2D))));
            gamedatapic[264] = ((Texture2D)(Resources.Load("gamedatapic/art/m-29-1",typeof(Texture2D))));
            gamedatapic[265] = ((Texture2D)(Resources.Load("gamedatapic/art/m-29-2",typeof(Texture2D))));
            gamedatapic[266] = ((Texture2D)(Resources.Load("gamedatapic/art/m-29-3",typeof(Texture2D))));
            gamedatapic[267] = ((Texture2D)(Resources.Load("gamedatapic/art/m-29-4",typeof(Texture2D))));
            gamedatapic[268] = ((Texture2D)(Resources.Load("gamedatapic/art/m-29-5",typeof(Texture2D))));
            gamedatapic[269] = ((Texture2D)(Resources.Load("gamedatapic/art/c-12-1",typeof(Texture2D))));
            gamedatapic[270] = ((Texture2D)(Resources.Load("gamedatapic/art/c-7-1",typeof(Texture2D))));
            
            //工時結算
            gamedatapic[200] = ((Texture2D)(Resources.Load("gamedatapic/art/386c-4a",typeof(Texture2D))));
            // Slots 200 to 209 are loaded one by one. The numbered runs that follow fill 210 to
            // 215 and 230 to 239, and slots 216 to 220 and 227 to 229 are not assigned here.
            gamedatapic[201] = ((Texture2D)(Resources.Load("gamedatapic/art/386c-5a",typeof(Texture2D))));
            gamedatapic[202] = ((Texture2D)(Resources.Load("gamedatapic/art/386c-6a",typeof(Texture2D))));            
            gamedatapic[203] = ((Texture2D)(Resources.Load("gamedatapic/art/386c-10a",typeof(Texture2D))));            
            gamedatapic[204] = ((Texture2D)(Resources.Load("gamedatapic/art/386c-11a",typeof(Texture2D))));                        
            gamedatapic[205] = ((Texture2D)(Resources.Load("gamedatapic/art/386c-7a",typeof(Texture2D))));            
            gamedatapic[206] = ((Texture2D)(Resources.Load("gamedatapic/art/386c-11b",typeof(Texture2D))));            
            gamedatapic[207] = ((Texture2D)(Resources.Load("gamedatapic/art/c-4",typeof(Texture2D))));
            gamedatapic[208] = ((Texture2D)(Resources.Load("gamedatapic/art/c-6",typeof(Texture2D))));
            gamedatapic[209] = ((Texture2D)(Resources.Load("gamedatapic/art/c-7",typeof(Texture2D))));

            // Loads c-8-1 to c-8-6 into slots 210 to 215.
            for (k = 0;k< 6;k++) //半小時
		    {
          gamedatapic[210+k] = ((Texture2D)(Resources.Load(RuntimeServices.op_Addition("gamedatapic/art/c-8-",1+k),typeof(Texture2D))));          
		    }
            gamedatapic[221] = ((Texture2D)(Resources.Load("gamedatapic/art/c-13",typeof(Texture2D))));
            gamedatapic[222] = ((Texture2D)(Resources.Load("gamedatapic/art/c-14-1",typeof(Texture2D))));
            gamedatapic[223] = ((Texture2D)(Resources.Load("gamedatapic/art/c-14-2",typeof(Texture2D))));
            
            // Loads c-5-1 to c-5-10 into slots 230 to 239.
            for (k = 0;k< 10;k++) //修正資料
		    {
          gamedatapic[230+k] = ((Texture2D)(Resources.Load(RuntimeServices.op_Addition("gamedatapic/art/c-5-",1+k),typeof(Texture2D))));          
             // Logs each name with the texture it loaded, so a file that failed to load shows as
             // null in the log.
             Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("c-5-",1+k),","),gamedatapic[230+k]));
		    }
            
            gamedatapic[224] = ((Texture2D)(Resources.Load("gamedatapic/art/web",typeof(Texture2D))));
            gamedatapic[225] = ((Texture2D)(Resources.Load("gamedatapic/art/userweb",typeof(Texture2D))));
            gamedatapic[226] = ((Texture2D)(Resources.Load("gamedatapic/art/386c-7b",typeof(Texture2D))));
			
			gamedatapic[272] = ((Texture2D)(Resources.Load("gamedatapic/art/base3-2",typeof(Texture2D))));
			gamedatapic[273] = ((Texture2D)(Resources.Load("gamedatapic/art/linebtn",typeof(Texture2D))));
			gamedatapic[274] = ((Texture2D)(Resources.Load("gamedatapic/art/wechatbtn",typeof(Texture2D))));
			
			gamedatapic[275] = ((Texture2D)(Resources.Load("gamedatapic/art/a1-2",typeof(Texture2D))));
            gamedatapic[276] = ((Texture2D)(Resources.Load("gamedatapic/art/a2-2",typeof(Texture2D))));
            gamedatapic[277] = ((Texture2D)(Resources.Load("gamedatapic/art/b1-2",typeof(Texture2D))));
            gamedatapic[278] = ((Texture2D)(Resources.Load("gamedatapic/art/b2-2",typeof(Texture2D))));
            gamedatapic[279] = ((Texture2D)(Resources.Load("gamedatapic/art/c1-2",typeof(Texture2D))));
            gamedatapic[280] = ((Texture2D)(Resources.Load("gamedatapic/art/c2-2",typeof(Texture2D))));
            
           //help
            gamedatapic[300] = ((Texture2D)(Resources.Load("gamedatapic/art/help/helpbtn",typeof(Texture2D))));
            // In the help block, the slot number is always 300 plus the file number, for example
            // slot 341 for help/41.
            gamedatapic[303] = ((Texture2D)(Resources.Load("gamedatapic/art/help/3",typeof(Texture2D))));
            gamedatapic[307] = ((Texture2D)(Resources.Load("gamedatapic/art/help/7",typeof(Texture2D))));
            gamedatapic[317] = ((Texture2D)(Resources.Load("gamedatapic/art/help/17",typeof(Texture2D))));
            gamedatapic[325] = ((Texture2D)(Resources.Load("gamedatapic/art/help/25",typeof(Texture2D))));
            gamedatapic[341] = ((Texture2D)(Resources.Load("gamedatapic/art/help/41",typeof(Texture2D))));
            gamedatapic[342] = ((Texture2D)(Resources.Load("gamedatapic/art/help/42",typeof(Texture2D))));
            gamedatapic[343] = ((Texture2D)(Resources.Load("gamedatapic/art/help/43",typeof(Texture2D))));
            gamedatapic[344] = ((Texture2D)(Resources.Load("gamedatapic/art/help/44",typeof(Texture2D))));
            
            gamedatapic[301] = ((Texture2D)(Resources.Load("gamedatapic/art/help/1",typeof(Texture2D))));
            gamedatapic[311] = ((Texture2D)(Resources.Load("gamedatapic/art/help/11",typeof(Texture2D))));
            gamedatapic[316] = ((Texture2D)(Resources.Load("gamedatapic/art/help/16",typeof(Texture2D))));
            gamedatapic[324] = ((Texture2D)(Resources.Load("gamedatapic/art/help/24",typeof(Texture2D))));
            gamedatapic[327] = ((Texture2D)(Resources.Load("gamedatapic/art/help/27",typeof(Texture2D))));
            gamedatapic[335] = ((Texture2D)(Resources.Load("gamedatapic/art/help/35",typeof(Texture2D))));
            gamedatapic[336] = ((Texture2D)(Resources.Load("gamedatapic/art/help/36",typeof(Texture2D))));
            gamedatapic[337] = ((Texture2D)(Resources.Load("gamedatapic/art/help/37",typeof(Texture2D))));
            gamedatapic[339] = ((Texture2D)(Resources.Load("gamedatapic/art/help/39",typeof(Texture2D))));
        
            //taxi
            gamedatapic[340] = ((Texture2D)(Resources.Load("gamedatapic/art/new",typeof(Texture2D))));
            // bc1 to bc10 go into slots 400 to 409 in order. Slot 406 is not assigned in this
            // block.
            gamedatapic[400] = ((Texture2D)(Resources.Load("gamedatapic/art/bc1",typeof(Texture2D))));
            gamedatapic[401] = ((Texture2D)(Resources.Load("gamedatapic/art/bc2",typeof(Texture2D))));
            gamedatapic[402] = ((Texture2D)(Resources.Load("gamedatapic/art/bc3",typeof(Texture2D))));
            gamedatapic[403] = ((Texture2D)(Resources.Load("gamedatapic/art/bc4",typeof(Texture2D))));
            gamedatapic[404] = ((Texture2D)(Resources.Load("gamedatapic/art/bc5",typeof(Texture2D))));
            gamedatapic[405] = ((Texture2D)(Resources.Load("gamedatapic/art/bc6",typeof(Texture2D))));
            gamedatapic[407] = ((Texture2D)(Resources.Load("gamedatapic/art/bc8",typeof(Texture2D))));
            gamedatapic[408] = ((Texture2D)(Resources.Load("gamedatapic/art/bc9",typeof(Texture2D))));
            gamedatapic[409] = ((Texture2D)(Resources.Load("gamedatapic/art/bc10",typeof(Texture2D))));
            gamedatapic[410] = ((Texture2D)(Resources.Load("gamedatapic/art/b",typeof(Texture2D))));
            gamedatapic[411] = ((Texture2D)(Resources.Load("gamedatapic/art/off",typeof(Texture2D))));
            gamedatapic[412] = ((Texture2D)(Resources.Load("gamedatapic/art/basemask",typeof(Texture2D))));
            // Fills the whole 100-slot itempic array from itemicon/0 to itemicon/99. A higher
            // bound would index past the end of the array.
            for (k = 0;k< 100;k++) //道具圖
		          itempic[k] = ((Texture2D)(Resources.Load(RuntimeServices.op_Addition("gamedatapic/itemicon/",k),typeof(Texture2D))));
        }
    }
    
    public static void PlaySound (AudioSource gamedataaudio, int soundid, int doloop)
    {
    }
    
    /// <summary>
    /// Does nothing for a null source, so it can be called before InitAudio has found one.
    /// </summary>
    public static void SetSoundVol (AudioSource gamedataaudio, float volume)
    {
        if(gamedataaudio != null) gamedataaudio.volume = volume;
    }
    
    /// <summary>
    /// Null-tolerant like SetSoundVol; the log line records which source was stopped.
    /// </summary>
    public static void StopSound (AudioSource gamedataaudio)
    {
        if(gamedataaudio != null) 
        {
	        gamedataaudio.Stop();
	        Debug.Log(RuntimeServices.op_Addition("StopSound:",gamedataaudio));
	    }
    }
    
    /// <summary>
    /// Finds the effect source first on the object named "soundobj" and falls back to "Camera",
    /// then finds the music source on "musicobj" and sets it to loop. A lookup that finds no object
    /// leaves the matching static source unchanged from its previous value.
    /// </summary>
    public static void InitAudio ()
    {
        GameObject soundobj = null;
        GameObject musicobj = null;
        soundobj = GameObject.Find("soundobj");
        if(soundobj != null) 
        {
	        GameDataAudio = ((AudioSource)(soundobj.GetComponent(typeof(AudioSource))));
	        SetSoundVol(GameDataAudio,soundvol);
	    }
	
	    // The fallback runs only when GameDataAudio still compares equal to null, for example when
	    // "soundobj" exists but GetComponent found no AudioSource on it.
	    if(GameDataAudio == null)
	    {
	        soundobj = GameObject.Find("Camera");
	        if(soundobj != null) 
	        {
		        GameDataAudio = ((AudioSource)(soundobj.GetComponent(typeof(AudioSource))));
		        SetSoundVol(GameDataAudio,soundvol);
		    }
	    }
	
	    Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("mapid:",mapid),",GameDataAudio:"),GameDataAudio),",soundobj:"),soundobj),","),gametime.nowgametime));
	    musicobj = GameObject.Find("musicobj");
	    if(musicobj != null) 
	    {
	        GameDataMusicAudio = ((AudioSource)(musicobj.GetComponent(typeof(AudioSource))));
	        // The music loops, and soundvol and musicvol are applied separately, so music and
	        // effects keep independent levels.
	        GameDataMusicAudio.loop = true;
	        SetSoundVol(GameDataMusicAudio,musicvol);
	    }
	
	    Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("mapid:",mapid),",GameDataMusicAudio:"),GameDataMusicAudio),",musicobj:"),musicobj),","),gametime.nowgametime));
    }
    
    /// <summary>
    /// Always builds and logs a fresh candidate, but a value already stored under "UID" in
    /// PlayerPrefs wins. The first call therefore saves its candidate, and every later call, across
    /// launches, returns that saved string until the preferences are cleared.
    /// </summary>
    public static string GetUniqueID()
    {
        string key = "UID";
        var randomNumber = new System.Random();
        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
        double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
        // The format is language, then seconds since the epoch value above in hex, then Time.time
        // in millionths in hex, then a random number in hex, joined by hyphens. For example,
        // Time.time of 2.0 gives 2000000, which formats as "1E8480".
        string uniqueID = Application.systemLanguage + //Language
            "-" + string.Format("{0:X}", System.Convert.ToInt32(timestamp)) + //Time
            "-" + string.Format("{0:X}", System.Convert.ToInt32(Time.time*1000000)) + //Time in playing
            "-" + string.Format("{0:X}", randomNumber.Next(1000000000)); //random number
        Debug.Log("Generated Unique ID: " + uniqueID);

        if(PlayerPrefs.HasKey(key)){
            uniqueID = PlayerPrefs.GetString(key);
        }
        else{
            PlayerPrefs.SetString(key, uniqueID);
            PlayerPrefs.Save();
        }
        return uniqueID;
    }

    /// <summary>
    /// Produces the device id that is kept in the static mobileid and also returned. A stored value
    /// of at least 5 characters is reused. Otherwise the method tries the platform device
    /// identifier, then GetUniqueID. The result is then normalised and saved only if it was newly
    /// generated.
    /// </summary>
    public static string getmobileid ()
    {
        int saveid = 0;
        mobileid = PlayerPrefs.GetString("mobileid");
        Debug.Log(RuntimeServices.op_Addition("getmobileid get:",mobileid));
        if(mobileid == null) mobileid = string.Empty;
        // Any stored value shorter than 5 characters counts as absent. PlayerPrefs.GetString
        // returns an empty string when the key is missing, so a first run takes this branch.
        if(mobileid.Length < 5) 
        {
	        saveid = 1;
	        //單機模式使用時,代表手機為第一次安裝遊戲,因為會有存檔動作所以可以寫入deviceid
	        mobileid = RuntimeServices.op_Addition(string.Empty,SystemInfo.deviceUniqueIdentifier.ToString());
	    }
	    // This second check covers a device identifier that is itself shorter than 5 characters.
	    if(mobileid.Length < 5)
	    {
	        saveid = 1;
	        mobileid =GetUniqueID();
	    }
	
	    // Split always returns at least one element, so the join below always runs and removes
	    // every hyphen. For example, "English-5F5E1000-1E8480" becomes "English5F5E10001E8480",
	    // and after lowercasing it is "english5f5e10001e8480".
	    string[] mobileidary = mobileid.Split(new char[]{'-'});
	    if(mobileidary != null && UnityScript.Lang.Extensions.get_length(mobileidary) > 0)
	    {
	        string initmobileid = string.Empty;
	        int maryk = 0;
	        for (maryk = 0;maryk < UnityScript.Lang.Extensions.get_length(mobileidary);maryk++)
	            initmobileid =RuntimeServices.op_Addition(initmobileid,mobileidary[maryk]);
	        
	        mobileid = initmobileid;
	    }
	
	    mobileid = RuntimeServices.op_Addition(string.Empty,mobileid.ToLower());
	    // Only a newly generated id is written back. A stored id was already saved in this
	    // normalised form, so normalising it again leaves it unchanged.
	    if (mobileid.Length >= 5 && saveid > 0) 
	    {
		    PlayerPrefs.SetString("mobileid", mobileid);
		    PlayerPrefs.Save();
	    }
	    Debug.Log(RuntimeServices.op_Addition("mobileid:",mobileid));
	    return RuntimeServices.op_Addition(string.Empty,mobileid);
    }

    /// <summary>
    /// The order of steps matters: audio sources are found before anything plays, the device id is
    /// read before any request can use it, and the textures are loaded before any GUI draws them.
    /// initop only marks the first Start of the process; it does not stop the loading below from
    /// running again.
    /// </summary>
    public virtual
    void Start ()
    {
        // Lets the app keep updating, and so keep polling requests, while it does not have focus.
        Application.runInBackground = true;
        InitAudio();
        int soundi = 0;
        Debug.Log("gamedata start!!");
        getmobileid();
        showfps.Start();
        
        if(initop == 0)
        {
	        initop = 1;
	        Debug.Log("Init gamedata");
	    }
	
	    Initpic();
	    // Sound loading is guarded by clip 0, in the same way Initpic is guarded by texture slot
	    // 0. Only clips 0 to 99 are loaded, so indices 100 to 499 stay null.
	    if(AllGameSound[0] == null) 
	    {
	        Debug.Log(RuntimeServices.op_Addition("初始聲音資料1:",AllGameSound[0]));
	        for (soundi = 0;soundi< 100;soundi++) //遊戲音效
		    {
	            AllGameSound[soundi] = ((AudioClip)(Resources.Load(RuntimeServices.op_Addition("sound/sound",soundi))));
		    }
	    }
    }

    /// <summary>
    /// The skin is requested once. initgameSkin is set even when the load returns null, so a
    /// missing skin is never retried and GUI.skin is then left unchanged.
    /// </summary>
    public static void SetRenderScale()
    {
        if(gameSkin == null && initgameSkin == 0)
        {
	        gameSkin = (GUISkin)Resources.Load("gameskin/skin");
	        Debug.Log(RuntimeServices.op_Addition("gameSkin:",gameSkin));
	        initgameSkin = 1;
	    }

	    if(gameSkin != null) GUI.skin = gameSkin;

        standardResolutionX = 640;
        standardResolutionY = 1024;
        float scrw = (float)Screen.width;
        float scrh = (float)Screen.height;
        // The screen size is captured only on the first call to any of the scaling methods. Each
        // of them repeats this check, so whichever runs first records it.
        if(StartScrW == 0)
        {
            StartScrW = scrw;
            StartScrH = scrh;
        }
        
        int oper =1;
        
        if(oper >0)
        {
            // Stretches the 640 by 1024 canvas to fill the whole screen, with separate scales on
            // each axis. A 1080 by 1920 screen gives scales of 1.6875 and 1.875. Both offsets are
            // zeroed here, so SetRenderScaleEnd draws nothing and the GetScale methods take their
            // plain paths.
            GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (scrw / standardResolutionX, scrh / standardResolutionY, 1));
            scroffsetx = 0;
            scroffsety = 0;
        }
        else
        {
            scrmulw = scrh / standardResolutionY;
            scrmulh = 1;
            scroffsetx = (scrw - standardResolutionX*scrmulw)/2;
            scroffsety = 0;
            if(scroffsetx >= 0)
            {
                GUI.matrix = Matrix4x4.TRS (new Vector3 (scroffsetx, 0, 0), Quaternion.identity, new Vector3 (scrmulw, scrh / standardResolutionY, 1));
            }
            else
            {
                scrmulh = scrw / standardResolutionX;
                scroffsetx = 0;
                scroffsety = (scrh - standardResolutionY*scrmulh)/2;
                scrmulw = 1;
                GUI.matrix = Matrix4x4.TRS (new Vector3 (0, scroffsety, 0), Quaternion.identity, new Vector3 (scrw / standardResolutionX, scrmulh, 1));
            }
        }
    }
    
    /// <summary>
    /// Draws bars over whatever area lies outside the canvas, and only when an offset is non-zero.
    /// It resets GUI.matrix to identity first, so the bars are placed in real screen pixels; any
    /// GUI drawn after this call is also unscaled.
    /// </summary>
    public static void SetRenderScaleEnd ()
    {
        Texture2D tmptexture;
        float scrw = (float)Screen.width;
        float scrh = (float)Screen.height;
        if(StartScrW == 0)
        {
            StartScrW = scrw;
            StartScrH = scrh;
        }
        
        
        if((scroffsetx != 0) || (scroffsety != 0))
        {
            Texture2D sidebgtexture=null;
            Texture2D tmptexture2;
            GUI.matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (1, 1, 1));
            if(scroffsetx != 0)
            {
                // Loads the side textures lazily when they are still null. These fallback paths
                // differ from the ones Initpic uses for slots 23 and 24.
                sidebgtexture=gamedatapic[23];
                if(gamedatapic[23] == null)
                {
                    gamedatapic[23] = ((Texture2D)(Resources.Load("gamedatapic/sidebg",typeof(Texture2D))));
                    sidebgtexture=gamedatapic[23];
                }
                tmptexture2=gamedatapic[24];
                if(gamedatapic[24] == null)
                {
                    gamedatapic[24] = ((Texture2D)(Resources.Load("gamedatapic/side",typeof(Texture2D))));
                    tmptexture2=gamedatapic[24];
                }

                GUI.DrawTexture(new Rect (0, 0, scroffsetx+1, scrh), sidebgtexture, ScaleMode.ScaleAndCrop);
                int side64=0;
                // The edge strip is at most 64 pixels wide and sits against the canvas edge. With
                // an offset of 100, side64 is 37 and the strip covers x 37 to 101. With an offset
                // of 40, it starts at 0 and is 41 pixels wide.
                int side64l=(int)(scroffsetx+1);
                if(scroffsetx+1 > 64) 
                {
                    side64=(int)(scroffsetx+1)-64;
                    side64l=64;
                }
                GUI.DrawTexture(new Rect (side64, 0, side64l, scrh), tmptexture2, ScaleMode.ScaleAndCrop);
                // The right bar starts one pixel inside the canvas's right edge, at the offset
                // plus the canvas width times scrmulw, and is 2 pixels wider than the offset, so
                // the bars and canvas overlap and leave no gap.
                GUI.DrawTexture(new Rect (scroffsetx+standardResolutionX*scrmulw-1, 0, scroffsetx+2, scrh), sidebgtexture, ScaleMode.ScaleAndCrop);
                GUI.DrawTexture(new Rect (scroffsetx+standardResolutionX*scrmulw-1, 0,side64l, scrh), tmptexture2, ScaleMode.ScaleAndCrop);
            }
            else
            {
                tmptexture=gamedatapic[10];
                if(gamedatapic[10] == null) 
                {
                    gamedatapic[10] = ((Texture2D)(Resources.Load("gamedatapic/logo/black",typeof(Texture2D))));
                    tmptexture=gamedatapic[10];
                }
                // When the offset is vertical, black bars cover the top and the bottom instead of
                // the sides.
                GUI.DrawTexture(new Rect (0, 0, scrw, scroffsety+1), tmptexture);
                GUI.DrawTexture(new Rect (0, scroffsety-1+standardResolutionY*scrmulh, scrw, scroffsety+2), tmptexture);
            }
        }
    }
    
    /// <summary>
    /// Converts a screen x into canvas units. On the plain path, 540 on a 1080-wide screen with a
    /// 640 canvas gives 320. When an offset is set, the bar width is subtracted first and the
    /// result is divided by the screen width less both bars.
    /// </summary>
    public static float GetScaleX (float scrx)
    {
        float scrw = (float)Screen.width;
        float scrh = (float)Screen.height;
        if(StartScrW == 0)
        {
            StartScrW = scrw;
            StartScrH = scrh;
        }
        
        if(scroffsetx != 0 || scroffsety != 0)
        {
            float adjox = scrx;
            adjox = adjox - scroffsetx;
            adjox = adjox * standardResolutionX / (scrw - scroffsetx * 2);
            return adjox;
        }
        else return scrx*standardResolutionX / scrw;
    }
    
    /// <summary>
    /// Converts a bottom-up screen y, as produced by projection and mouse input, into a top-down
    /// canvas y. On a 1920-high screen with a 1024 canvas, 1920 maps to 0 and 960 maps to 512.
    /// </summary>
    public static float GetScaleY (float scry)
    {
        float scrw = (float)Screen.width;
        float scrh = (float)Screen.height;
        if(StartScrW == 0)
        {
            StartScrW = scrw;
            StartScrH = scrh;
        }
        
        if(scroffsetx != 0 || scroffsety != 0)
        {
            float adjoy = Screen.height;
            adjoy = Screen.height - scry;
            adjoy = adjoy - scroffsety;
            adjoy = adjoy * standardResolutionY / (scrh - scroffsety * 2);
            return adjoy;
        }
        else return (Screen.height - scry)*standardResolutionY / scrh;
    }
    
    /// <summary>
    /// Uses only the plain scale and no offset, so it agrees with GetScaleX only while both offsets
    /// are 0. The mouse Y version flips the axis in the same way as GetScaleY.
    /// </summary>
    public static float GetScaleMouseX ()
    {
        float scrw = (float)Screen.width;
        float scrh = (float)Screen.height;
        if(StartScrW == 0)
        {
            StartScrW = scrw;
            StartScrH = scrh;
        }

        return Input.mousePosition.x*standardResolutionX / scrw;
    }
    
    public static float GetScaleMouseY ()
    {
        float scrw = (float)Screen.width;
        float scrh = (float)Screen.height;
        if(StartScrW == 0)
        {
            StartScrW = scrw;
            StartScrH = scrh;
        }

        return (Screen.height - Input.mousePosition.y)*standardResolutionY / scrh;
    }
    
    /// <summary>
    /// Takes 0 to 255 channel values and divides each by 255; for example, (255, 128, 0, 255) gives
    /// about (1, 0.502, 0, 1).
    /// </summary>
    public static Color GetColor (float r, float g, float b, float a)
    {
        return new Color (r / 255, g / 255, b / 255, a / 255);
    }
    
    /// <summary>
    /// The integer overload of UnityEngine.Random.Range excludes its upper bound, so ZRnd(3, 7)
    /// returns a value from 3 to 6.
    /// </summary>
    public static int ZRnd (int beginnumber, int endnumber)
    {
        return UnityEngine.Random.Range(beginnumber, endnumber);
    }
    
    /// <summary>
    /// Adds 1 to the bound so the upper value is included; ZRnd(5) returns a value from 0 to 5.
    /// </summary>
    public static int ZRnd (int number)
    {
        return ZRnd(0, number + 1);
    }
    
    /// <summary>
    /// Raises the object's position by objh world units on y, projects that point with the main
    /// camera, and converts the result to canvas units through GetScaleX and GetScaleY. A null
    /// object gives (0, 0).
    /// </summary>
    public static Vector2 Get2DPos (GameObject showobj, int objh)
    {
        Vector2 tpos=new Vector2(0,0);
        if(showobj != null)
        {
            Transform ht = showobj.transform;
            Camera cam = Camera.main;
            Vector3 tmp,tmp2;
            tmp = new Vector3 (ht.position.x, ht.position.y + objh, ht.position.z);
            tmp2 = cam.WorldToScreenPoint(tmp);
            tpos.x = GetScaleX(tmp2.x);
            tpos.y = GetScaleY(tmp2.y);
        }
        return tpos;
    }

    /// <summary>
    /// Updates the frame counter first, then moves the request one step, then advances the game
    /// clock.
    /// </summary>
    public static void DoUpdate()
    {
        showfps.Update();        
        if(wwwstep == 1 && wwwurl != string.Empty)
        {
                wwwstep = 2;
                DoWWW(wwwurl).MoveNext();
                wwwstep = 3;
        }
        else if(wwwstep == 3 && www.isDone)
        {
              // Reached on a later frame once the request has finished; the body is copied and the
              // step moves to 4, so the request is read only once.
              wwwret = RuntimeServices.op_Addition(string.Empty,www.text);
              wwwstep = 4;
              Debug.Log(RuntimeServices.op_Addition("www:",www.text));
        }


        gametime.DoUpdate();
    }

    /// <summary>
    /// Only the part of this method before the yield matters to DoUpdate, because DoUpdate advances
    /// the enumerator just once.
    /// </summary>
    public static IEnumerator DoWWW(string url)
    {
        www = new WWW (url);
        yield return www;
    }
    
    public static string getokstr(string instr)
    {
        int k, sptpos;
        sptpos = 0;
        int inv;
        string rettext;
        rettext = RuntimeServices.op_Addition(string.Empty,instr);
        // Strips every leading character whose code is 65279. Setting k to -1 makes the loop check
        // index 0 again after each strip, so two such leading characters before "ok" leave "ok".
        // An empty input skips both loops and comes back empty.
        for (k = 0;k< rettext.Length;k++)
        {
            inv = (int)rettext[0];
            if(inv == 65279)
            {
                rettext = rettext.Substring(1, rettext.Length-1);
                k = -1;
            }
            else
            {
                break;
            }
        }

        for (k = 0;k< rettext.Length;k++)
        {
            // The cut ends before the first NUL character. For example "ab\0cd" gives "ab", and a
            // string with no NUL comes back whole.
            inv = (int)rettext[k];
            if(inv != 0)
            {
                sptpos = sptpos + 1;
            }
            else
            {
                break;
            }
        }
        rettext = rettext.Substring(0, sptpos);
        return rettext;
    }
}
