using UnityEngine;

// Creates and lays out every screen gamemenuobj[0..99] that the code uses (0-53, 60, 98, 99) on the
// 640 x 1024 canvas. All menus start closed (closetype 2). Button helpers take the pushbtnid that the
// handlers in DoOnGUI test (slot = id - 1). A picture button without btnstr takes its caption from
// labelstr of the same slot, which SetmenuLanguage fills; gamedatapic[0] ("empty") makes a
// transparent hotspot of it.
public partial class workdacar : MonoBehaviour
{
    static GameMenuObj cm;

    static void newmenu(int i, string title)
    {
        cm = new GameMenuObj();
        cm.closetype = 2;
        cm.baserect[0] = new Rect(0, 0, 640, 1024);
        cm.labelstr[0] = title;
        cm.labelrect[0] = new Rect(0, 0, 640, 100);
        cm.labelfontsize[0] = 30;
        cm.labelcenter[0] = 1;
        gamemenuobj[i] = cm;
    }
    // label slot s
    static void lab(int s, float x, float y, float w, float h, string t)
    {
        cm.labelrect[s] = new Rect(x, y, w, h);
        cm.labelstr[s] = t;
    }
    // text field slot s: mode > 0 = max length, < 0 = password, 0 = read-only
    static void fld(int s, float x, float y, float w, float h, int mode)
    {
        cm.labelrect[s] = new Rect(x, y, w, h);
        cm.labelmode[s] = mode;
        cm.labelcolor[s] = Color.black;
    }
    // text button pushbtnid id
    static void btn(int id, float x, float y, float w, float h, string cap)
    {
        cm.btnrect[id - 1] = new Rect(x, y, w, h);
        cm.btnstr[id - 1] = cap;
    }
    // picture button pushbtnid id; the button shows label slot id - 1 as its caption, so the
    // label itself is parked off screen
    static void pic(int id, float x, float y, float w, float h, int p)
    {
        cm.btnrect[id - 1] = new Rect(x, y, w, h);
        cm.btnpic[(id - 1) * 3] = gamedata.gamedatapic[p];
        cm.labelrect[id - 1] = new Rect(10000, y, w, h);
    }
    static void home(int id) { btn(id, 10, 30, 56, 55, "首頁"); }
    static void back(int id) { btn(id, 574, 30, 56, 55, "返回"); }
    // previous / next buttons with the value label between them
    static void pager(int idprev, int idnext, int s, float y)
    {
        btn(idprev, 20, y, 140, 60, "上一頁");
        lab(s, 170, y, 300, 60, "1");
        cm.labelcenter[s] = 1;
        btn(idnext, 480, y, 140, 60, "下一頁");
    }
    // language flags 0-2 on slots f..f+2 (pictures 171-173); slot f+3 marks the chosen one
    static void flags(int f, float y)
    {
        int k;
        for (k = 0; k < 3; k++)
        {
            cm.btnrect[f + k] = new Rect(178 + 103 * k, y, 52, 52);
            cm.btnpic[(f + k) * 3] = gamedata.gamedatapic[171 + k];
        }
        cm.btnrect[f + 3] = cm.btnrect[f];
        cm.btnpic[(f + 3) * 3] = gamedata.gamedatapic[171];
        cm.btnstr[f + 3] = " ";
        cm.dontcheckbtn[f + 3] = 1;
    }
    // caption label c and field v in one row
    static void row(int c, int v, float y, string t, int mode)
    {
        lab(c, 20, y, 200, 50, t);
        fld(v, 230, y, 390, 50, mode);
    }
    // six punch buttons ids 2-7 (pictures 35-40, captions 1-6; SetmenuLanguage renames 3 and 36)
    static void punch(float y)
    {
        int k;
        for (k = 0; k < 6; k++)
        {
            pic(2 + k, 20 + 310 * (k % 2), y + 130 * (k / 2), 290, 100, 35 + k);
            cm.labelstr[1 + k] = punchname[k];
        }
    }
    static string[] punchname = { "上班A", "下班A", "上班B", "下班B", "上班C", "下班C" };

    public static void createallmenu()
    {
        int k;
        gamedata.Initpic();

        newmenu(0, "");                         // legacy start page
        btn(5, 170, 400, 300, 80, "公司設定");

        newmenu(1, "公司設定");                  // company settings form (boss)
        home(1); back(2);
        for (k = 31; k < 62; k++) cm.labelrect[k] = new Rect(10000, 0, 100, 50);   // record 102 fields not shown
        row(11, 31, 110, "", 0);                // company id (read-only)
        row(12, 32, 165, "", 32);               // company name
        row(13, 33, 220, "登入帳號", 32);        // login e-mail / phone id
        row(15, 35, 275, "統一編號", 8);         // tax id
        row(17, 37, 330, "", 32);               // confirmation e-mail
        row(18, 38, 385, "經度", 32);
        row(19, 39, 440, "緯度", 32);
        row(20, 40, 495, "WiFi MAC", 32);
        row(23, 43, 550, "打卡距離(公尺)", 32);
        row(24, 44, 605, "", 32);               // boss password
        row(26, 46, 660, "驗證碼", 0);           // verification code (hidden by setmenu1status)
        pic(42, 20, 715, 100, 50, 125);         // GPS-lock switch (btnpic[123], pictures 124/125)
        btn(40, 20, 775, 290, 55, "取得目前位置");
        btn(41, 330, 775, 290, 55, "取得目前WiFi");
        btn(121, 330, 715, 290, 50, "儲存");     // save (press 121, sent by dosendwww)
        lab(75, 20, 840, 200, 50, "");           // L25 time zone caption
        pic(77, 230, 840, 390, 50, 0);          // caption 76 = current time zone -> picker 26
        lab(77, 20, 890, 600, 30, "");
        lab(79, 20, 920, 600, 30, "");
        flags(82, 960);

        newmenu(2, "使用者規範");                // user rules
        btn(1, 170, 910, 300, 80, "我接受");
        lab(2, 20, 830, 600, 36, "");
        lab(3, 20, 866, 600, 36, "");
        cm.labarbegindatapos = 10;

        newmenu(3, "");                         // employee main / punch screen
        punch(120);
        for (k = 0; k < 6; k++) cm.btnstr[1 + k] = punchname[k];   // the punch types the reports ask for (get103userid)
        for (k = 0; k < 6; k++) lab(20 + k, 20 + 310 * (k % 2), 222 + 130 * (k / 2), 290, 26, "");
        lab(10, 20, 510, 600, 40, "");          // location text (DrawInfo)
        pic(10, 20, 570, 290, 80, 0);           // sales punch, caption 9
        btn(11, 330, 570, 290, 80, "選單");
        pic(13, 20, 670, 600, 60, 0);           // info, caption 12

        newmenu(4, "打卡提醒");                  // punch reminders
        home(1);
        for (k = 0; k < clocktypes; k++)
        {
            lab(16 + k, 20, 130 + 70 * k, 180, 50, punchname[k]);
            fld(22 + k, 210, 130 + 70 * k, 100, 50, 2);
            fld(28 + k, 330, 130 + 70 * k, 100, 50, 2);
            btn(11 + k, 460, 130 + 70 * k, 150, 50, "[   ]");
        }

        newmenu(5, "月報表");                    // monthly attendance report
        home(1); btn(6, 574, 30, 56, 55, "返回");
        btn(2, 20, 110, 190, 60, "出勤");
        btn(3, 225, 110, 190, 60, "請假");
        btn(4, 430, 110, 190, 60, "全部");
        lab(17, 20, 190, 600, 50, "");           // month and employee (rows from slot 20 by setusermonthreport)
        btn(5, 170, 830, 300, 60, "儲存報表");
        pager(8, 9, 19, 900);

        newmenu(6, "");                         // page L20
        home(1);
        lab(2, 20, 120, 600, 60, "");

        newmenu(7, "個人資料");                  // personal profile / join a company
        home(1);
        lab(20, 20, 120, 600, 34, ""); fld(11, 20, 154, 600, 40, 0);   // user code
        lab(22, 20, 198, 600, 34, ""); fld(13, 20, 232, 600, 40, 0);   // company code
        lab(23, 20, 276, 600, 34, ""); fld(15, 20, 310, 600, 40, 0);   // company name
        lab(24, 20, 354, 600, 34, ""); fld(17, 20, 388, 600, 40, 0);   // staff number
        lab(25, 20, 432, 600, 34, ""); fld(19, 20, 466, 600, 40, 0);   // name
        lab(21, 20, 510, 600, 34, ""); fld(26, 20, 544, 600, 40, 0);   // company confirmation e-mail
        lab(40, 110, 256, 460, 36, ""); fld(41, 70, 292, 500, 44, 0);  // e-mail
        lab(42, 1440, 470, 460, 36, ""); fld(43, 1430, 505, 500, 40, 0); // web password
        lab(27, 20, 670, 600, 40, "");
        btn(14, 220, 730, 200, 80, "");         // join: " " and picture 238 set by renewplayermenu
        btn(87, 218, 624, 200, 200, "");        // second action, caption 86 (set by renewplayermenu)
        lab(86, 70, 830, 500, 80, "");
        flags(82, 611);
        for (k = 0; k < 100; k++) savemenu7x[k] = cm.labelrect[k];

        newmenu(8, "員工主選單");                // employee main menu, 2 pages
        btn(13, 10, 30, 56, 55, "返回");
        pic(10, 20, 120, 290, 140, 210);        // caption 9
        pic(7, 330, 120, 290, 140, 211);        // caption 6
        pic(9, 20, 280, 290, 140, 212);         // caption 8
        pic(12, 330, 280, 290, 140, 213);       // caption 11
        pic(5, 20, 440, 290, 140, 224);         // caption 4
        btn(8, 330, 440, 290, 140, "意見回饋");
        btn(11, 20, 600, 600, 70, "公司登入");
        pic(14, 20, 690, 600, 70, 0);           // leave, caption 13
        pager(18, 19, 19, 900);

        newmenu(9, "代打卡");                    // proxy punch / company punch terminal
        home(12); btn(14, 574, 30, 56, 55, "返回");
        row(10, 11, 110, "", 0);
        row(12, 13, 165, "", 0);
        row(14, 15, 220, "", 0);
        lab(16, 20, 275, 600, 44, "");          // location text (DrawInfo)
        punch(330);
        btn(13, 20, 730, 290, 70, "選擇員工");
        btn(17, 330, 730, 290, 70, "更換員工");
        cm.labarbegindatapos = 20;

        newmenu(10, "老闆主選單");               // boss main menu, 3 pages
        btn(12, 10, 30, 56, 55, "返回");
        pic(6, 20, 120, 290, 130, 191);         // caption 5
        pic(7, 330, 120, 290, 130, 192);        // caption 6
        pic(11, 20, 270, 290, 130, 194);        // caption 10
        pic(16, 330, 270, 290, 130, 193);       // caption 15
        pic(17, 20, 420, 290, 130, 195);        // caption 16
        btn(8, 330, 420, 290, 60, "當日報表");
        btn(10, 330, 490, 290, 60, "當月報表");
        btn(9, 20, 740, 600, 60, "");           // page 1: custom checkpoints 53 (caption L218)
        btn(13, 20, 580, 190, 60, "意見回饋");
        btn(14, 225, 580, 190, 60, "商店");
        btn(15, 430, 580, 190, 60, "購物車");
        btn(2, 20, 660, 600, 60, "登出");
        pager(18, 19, 19, 900);

        newmenu(11, "員工設定");                 // staff list (rows by setcompanyuserreport)
        home(1); btn(10, 574, 30, 56, 55, "返回");
        cm.labarbegindatapos = 20;

        newmenu(12, "公司登入");                 // company (boss) login
        pic(12, 10, 30, 120, 55, 0);            // back, caption 11
        lab(40, 20, 150, 600, 40, "");
        fld(31, 20, 195, 600, 50, 40);          // company id
        lab(35, 20, 710, 420, 40, "登入類別 386/001/002/100/000");
        fld(32, 460, 705, 160, 50, 3);          // login kind
        cm.labelstr[32] = "386";
        lab(34, 20, 260, 600, 40, "密碼");
        fld(33, 20, 305, 600, 50, -20);         // password
        pic(14, 20, 370, 80, 50, 125);          // remember password, caption 13
        cm.labelrect[13] = new Rect(110, 370, 510, 50);
        pic(6, 20, 450, 600, 80, 58);           // login, caption 5
        pic(8, 20, 550, 290, 60, 0);            // forgot password, caption 7
        btn(9, 330, 550, 290, 60, "新增公司");
        cm.btnrect[6] = new Rect(20, 630, 600, 60);   // id 7 (btnpic[18]) only stands for 6: no picture
        lab(2, 20, 960, 600, 40, "");           // server time difference

        newmenu(13, "當日報表");                 // today's attendance report
        home(1); btn(8, 474, 30, 156, 55, "匯出");
        int[] colx = { 10, 110, 210, 320, 420, 550 };   // columns of settodayreport
        int[] colw = { 100, 100, 110, 100, 130, 80 };
        for (k = 0; k < 6; k++)
        {
            btn(2 + k, 10 + 105 * k, 100, 100, 50, punchname[k]);
            lab(3 + k, 10 + 105 * k, 150, 100, 24, "");
            lab(10 + k, colx[k], 215, colw[k], 34, "");
        }
        btn(11, 10, 174, 120, 40, "前一天");
        lab(9, 140, 174, 360, 40, "");
        btn(12, 510, 174, 120, 40, "後一天");
        btn(13, 20, 900, 140, 60, "上一頁");
        lab(16, 170, 900, 300, 60, "1");
        btn(14, 480, 900, 140, 60, "下一頁");

        newmenu(14, "");                        // settings holder: slot 40 keeps the radius flags
        home(1);
        lab(40, 10000, 0, 100, 40, "");

        newmenu(15, "綁定");                     // device binding
        btn(12, 10, 30, 56, 55, "返回");
        lab(7, 20, 300, 600, 60, "");
        btn(8, 170, 400, 300, 80, "變更");

        newmenu(16, "月報表");                   // monthly report and export
        btn(12, 10, 30, 56, 55, "首頁"); back(2);
        lab(10, 20, 120, 600, 40, "");
        fld(7, 20, 170, 200, 50, 0);            // year
        fld(8, 240, 170, 120, 50, 0);           // month
        btn(9, 380, 170, 240, 50, "選擇年月");
        lab(11, 20, 240, 600, 40, "");
        btn(6, 20, 290, 290, 70, "匯出上月");
        btn(7, 330, 290, 290, 70, "匯出本月");
        lab(12, 20, 380, 600, 40, "");
        btn(8, 20, 430, 600, 70, "匯出所選年月");
        lab(13, 20, 520, 600, 40, "");
        btn(20, 20, 570, 290, 70, "員工月報表");
        btn(18, 330, 570, 290, 70, "當日報表");

        newmenu(17, "員工名單");                 // staff picker (rows by setcompanyuserreport)
        home(1); back(2);
        lab(1, 20, 110, 600, 40, "");
        lab(10, 70, 230, 150, 50, "");
        lab(11, 230, 230, 150, 50, "");
        lab(12, 390, 230, 180, 50, "");
        btn(8, 20, 850, 140, 60, "上一頁");
        lab(8, 170, 850, 300, 60, "1");
        btn(9, 480, 850, 140, 60, "下一頁");
        cm.labarbegindatapos = 20;

        newmenu(18, "休假輸入");                 // leave / attendance note entry
        home(1);
        lab(9, 20, 120, 190, 44, ""); lab(6, 220, 120, 190, 44, ""); lab(7, 420, 120, 200, 44, "");
        lab(43, 20, 180, 600, 44, "");          // date
        lab(45, 20, 240, 600, 44, "");          // leave type
        string[] leavetype = { "事假", "病假", "特休", "公假", "婚假", "喪假", "產假", "補休" };
        for (k = 0; k < 8; k++) btn(51 + k, 20 + 155 * (k % 4), 300 + 60 * (k / 4), 145, 50, leavetype[k]);
        lab(47, 20, 430, 600, 44, "");          // leave time
        string[] leavetime = { "0.5", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
        for (k = 0; k < 10; k++) btn(81 + k, 20 + 122 * (k % 5), 490 + 60 * (k / 5), 112, 50, leavetime[k]);
        btn(2, 170, 650, 300, 70, "送出");

        newmenu(19, "公司列表");                 // root multi-company list (rows by setallcompanyinfomenu)
        btn(1, 10, 30, 56, 55, "返回");
        btn(3, 10, 110, 147, 70, "商品");
        btn(4, 167, 110, 147, 70, "訂單");
        btn(5, 324, 110, 147, 70, "本月金額");
        btn(6, 481, 110, 147, 70, "開啟分公司");
        listmenu();

        newmenu(20, "商品列表");                 // item list (rows by setitemlist)
        btn(1, 10, 30, 56, 55, "返回");
        listmenu();
        newmenu(21, "訂單列表");                 // order list (rows by setorderlist)
        btn(1, 10, 30, 56, 55, "返回");
        listmenu();
        newmenu(22, "商店");                     // store list (rows by setstorelist)
        btn(1, 10, 30, 56, 55, "返回");
        listmenu();

        newmenu(23, "購物車");                   // VIP seat upgrade offers (text by DrawInfo)
        btn(1, 10, 30, 56, 55, "返回");
        lab(2, 20, 110, 600, 70, "");
        int[] seats = { 10, 20, 30, 40, 100 };
        for (k = 0; k < 5; k++)
        {
            lab(10 + 10 * k, 20, 190 + 140 * k, 600, 40, seats[k] + "人VIP");
            lab(11 + 10 * k, 20, 230 + 140 * k, 440, 90, "");
            btn(12 + 10 * k, 480, 240 + 140 * k, 140, 70, "購買");
        }

        newmenu(24, "");                        // not-logged-in start screen
        lab(6, 20, 250, 600, 40, "");           // L1 company login
        btn(1, 120, 300, 400, 90, "登入公司");
        pic(2, 120, 420, 400, 90, 0);           // create company, caption 1
        lab(7, 20, 640, 600, 40, "");           // L2 language
        flags(2, 700);

        newmenu(25, "");                        // account e-mail verification
        lab(7, 20, 140, 600, 40, "");
        fld(9, 20, 190, 600, 60, 40);           // e-mail
        cm.btnrect[9] = cm.labelrect[9];         // id 10: hotspot once the field is read-only
        lab(10, 20, 255, 600, 40, "");
        btn(1, 120, 300, 400, 80, "認證");
        lab(5, 20, 390, 600, 40, "");
        pic(2, 120, 440, 400, 80, 66);          // resend confirmation, caption 1
        pic(7, 120, 540, 400, 80, 0);           // user-code verification 41, caption 6
        lab(8, 20, 740, 600, 40, "");           // L168 language
        flags(2, 790);

        newmenu(26, "時區");                     // time-zone picker (list by settimezonemenu)
        home(1); back(2);
        lab(2, 20, 100, 600, 30, "");           // L28 search caption
        fld(3, 20, 130, 440, 60, 40);           // search text
        btn(4, 470, 130, 150, 60, "搜尋");
        btn(3, 120, 830, 400, 80, "確定");

        newmenu(27, "公司據點");                 // company punch sites
        home(1); back(2);
        btn(8, 20, 110, 140, 50, "上一個");
        lab(8, 170, 110, 300, 50, "1");
        btn(9, 480, 110, 140, 50, "下一個");
        lab(13, 20, 175, 600, 36, "GPS");
        fld(16, 20, 215, 420, 50, 40);          // "lat,lon"
        btn(22, 450, 215, 170, 50, "清除");
        btn(3, 20, 275, 290, 50, "地圖");
        btn(4, 330, 275, 290, 50, "取得GPS");
        pic(6, 20, 335, 100, 50, 179);          // GPS lock
        lab(12, 130, 335, 490, 50, "");
        lab(14, 20, 400, 600, 36, "WiFi MAC");
        fld(17, 20, 440, 420, 50, 20);
        btn(23, 450, 440, 170, 50, "清除");
        btn(5, 20, 500, 600, 50, "取得WiFi");
        pic(7, 20, 560, 100, 50, 179);          // Wi-Fi lock
        lab(15, 130, 560, 490, 50, "");
        lab(19, 20, 625, 600, 36, "店名");
        fld(18, 20, 665, 600, 50, 20);
        pic(10, 120, 750, 400, 80, 0);          // save, caption 9

        newmenu(28, "休假清單");                 // leave request list, 5 a page
        home(1); back(2);
        for (k = 0; k < 5; k++)
        {
            float y = 110 + 150 * k;
            btn(11 + 10 * k, 20, y, 80, 80, "");
            cm.btnpic[(10 + 10 * k) * 3] = gamedata.gamedatapic[184];
            cm.dontcheckbtn[10 + 10 * k] = 1;
            lab(11 + 10 * k, 110, y, 250, 40, ""); lab(13 + 10 * k, 370, y, 250, 40, "");
            lab(15 + 10 * k, 110, y + 45, 250, 40, ""); lab(17 + 10 * k, 370, y + 45, 250, 40, "");
            btn(3 + k, 110, y + 90, 510, 44, "查看");
        }
        pager(8, 9, 8, 900);

        newmenu(29, "休假單");                   // leave request detail
        home(1); back(2);
        int[] cap29 = { 10, 11, 12, 16, 17, 18, 22, 23, 24, 25 };
        int[] val29 = { 13, 14, 15, 19, 20, 21, 26, 27, 28, 29 };
        int[] mode29 = { 0, 0, 0, 20, 20, 20, 16, 4, 64, 64 };
        for (k = 0; k < 10; k++) row(cap29[k], val29[k], 110 + 70 * k, "", mode29[k]);
        pic(8, 70, 830, 150, 100, 184);
        pic(9, 240, 830, 150, 100, 182);
        pic(10, 410, 830, 150, 100, 183);

        newmenu(30, "");                        // exit dialog
        btn(1, 120, 400, 400, 80, "回主選單");
        btn(2, 120, 500, 400, 80, "回員工列表");
        newmenu(31, "");                        // exit dialog, caption 9
        lab(9, 20, 300, 600, 60, "");
        btn(1, 120, 400, 400, 80, "回主選單");
        btn(2, 120, 500, 400, 80, "回員工列表");

        newmenu(32, "休假");                     // leave hub
        home(1); back(2);
        pic(3, 120, 250, 400, 100, 0);          // apply, caption 2
        pic(4, 120, 400, 400, 100, 0);          // list, caption 3

        newmenu(33, "休假申請單");               // leave application form
        home(1); back(2);
        int[] mode33 = { 0, 0, 0, 0, 0, 0, 16, 4, 64, 64 };
        for (k = 0; k < 10; k++) row(cap29[k], val29[k], 110 + 70 * k, "", mode33[k]);
        btn(21, 20, 830, 290, 70, "選擇日期");
        pic(4, 330, 830, 290, 70, 0);           // submit, caption 3

        newmenu(34, "系統設定");                 // attendance management
        home(1); back(2);
        btn(3, 120, 200, 400, 90, "考勤備註");
        btn(4, 120, 320, 400, 90, "休假清單");
        btn(5, 120, 440, 400, 90, "補打卡");

        newmenu(35, "考勤備註");                 // attendance notes for an employee
        home(1); back(2);
        lab(1, 20, 110, 600, 40, "");
        lab(7, 20, 160, 190, 44, ""); lab(8, 220, 160, 190, 44, ""); lab(9, 420, 160, 200, 44, "");
        lab(16, 20, 220, 400, 50, "");          // date
        btn(17, 430, 220, 190, 50, "選擇日期");
        fld(17, 20, 290, 290, 50, 16);          // leave type
        fld(18, 330, 290, 290, 50, 8);          // leave time
        btn(16, 20, 360, 600, 60, "新增");
        pager(18, 19, 19, 900);

        newmenu(36, "補打卡");                   // late punch for an employee
        btn(12, 10, 30, 56, 55, "首頁"); btn(13, 574, 30, 56, 55, "返回");
        lab(11, 20, 110, 190, 44, ""); lab(13, 220, 110, 190, 44, ""); lab(15, 420, 110, 200, 44, "");
        btn(18, 20, 170, 140, 50, "前一天");
        lab(18, 170, 170, 300, 50, "");
        btn(19, 480, 170, 140, 50, "後一天");
        fld(20, 20, 240, 180, 50, 2); fld(21, 230, 240, 180, 50, 2); fld(22, 440, 240, 180, 50, 2);
        punch(320);

        newmenu(37, "業務打卡點設定");           // sales checkpoints, 5 a page
        home(1); back(2);
        for (k = 0; k < 5; k++)
        {
            lab(101 + 5 * k, 20, 300 + 100 * k, 380, 44, "");
            lab(102 + 5 * k, 20, 348 + 100 * k, 380, 44, "");
            btn(102 + 5 * k, 420, 300 + 100 * k, 100, 44, "");     // map / delete, captions by setsalesdacarpoint
            btn(103 + 5 * k, 420, 348 + 100 * k, 100, 44, "");
        }
        pic(3, 120, 110, 400, 60, 0);           // confirm changes, caption 2
        pager(13, 14, 16, 900);

        newmenu(38, "業務打卡點鎖定");           // sales checkpoint radius lock
        home(1); back(2);
        lab(1, 20, 110, 600, 100, "");
        pic(6, 20, 230, 100, 60, 179); cm.labelrect[5] = new Rect(130, 230, 300, 60);
        lab(17, 440, 230, 180, 60, "");
        pic(7, 20, 310, 100, 60, 179); cm.labelrect[6] = new Rect(130, 310, 300, 60);
        lab(19, 440, 310, 180, 60, "");
        btn(10, 120, 420, 400, 80, "儲存");

        newmenu(39, "業務月報表");               // sales monthly report and export
        btn(12, 10, 30, 56, 55, "首頁"); back(2);
        fld(7, 20, 170, 200, 50, 4);            // year
        fld(8, 240, 170, 120, 50, 2);           // month
        btn(9, 380, 170, 240, 50, "選擇年月");
        btn(8, 20, 290, 600, 70, "匯出");
        btn(18, 20, 400, 600, 70, "業務日報表");

        newmenu(40, "業務日報表");               // sales daily report
        btn(12, 10, 30, 56, 55, "首頁"); back(2);
        lab(11, 20, 110, 190, 44, ""); lab(13, 220, 110, 190, 44, ""); lab(15, 420, 110, 200, 44, "");
        btn(18, 20, 170, 140, 50, "前一天");
        lab(18, 170, 170, 300, 50, "");
        btn(19, 480, 170, 140, 50, "後一天");
        btn(13, 20, 900, 140, 60, "上一頁");
        lab(16, 170, 900, 300, 60, "1");
        btn(14, 480, 900, 140, 60, "下一頁");

        newmenu(41, "");                        // user-code verification / new user
        btn(12, 574, 30, 56, 55, "返回");
        lab(4, 20, 140, 600, 40, "");
        fld(9, 20, 190, 600, 60, 20);           // user code
        btn(1, 120, 290, 400, 80, "認證");
        btn(2, 120, 390, 400, 80, "補寄認證信");
        btn(7, 120, 490, 400, 80, "Email認證");
        lab(8, 20, 740, 600, 40, "");           // L168 language
        flags(2, 790);

        newmenu(42, "業務打卡");                 // sales visit punch
        btn(12, 10, 30, 56, 55, "返回");
        lab(1, 20, 110, 600, 36, ""); lab(3, 20, 150, 600, 44, "");
        lab(2, 20, 200, 600, 36, ""); lab(4, 20, 240, 600, 44, "");
        lab(9, 20, 300, 600, 80, "");
        pic(7, 20, 400, 290, 120, 35);          // arrive, caption 6
        pic(8, 330, 400, 290, 120, 36);         // leave, caption 7
        pic(9, 20, 550, 600, 70, 0);            // report 43, caption 8

        newmenu(43, "業務報表");                 // own sales visit report
        btn(12, 10, 30, 56, 55, "首頁"); back(2);
        btn(18, 20, 170, 140, 50, "前一天");
        lab(18, 170, 170, 300, 50, "");
        btn(19, 480, 170, 140, 50, "後一天");
        btn(13, 20, 900, 140, 60, "上一頁");
        lab(16, 170, 900, 300, 60, "1");
        btn(14, 480, 900, 140, 60, "下一頁");

        newmenu(44, "資訊");                     // information page
        btn(12, 10, 30, 56, 55, "首頁"); back(2);
        lab(39, 20, 110, 250, 44, ""); lab(40, 280, 110, 340, 44, "");
        lab(41, 20, 160, 250, 44, ""); lab(42, 280, 160, 340, 44, "");
        lab(37, 20, 220, 600, 40, ""); lab(38, 20, 260, 600, 40, "");
        lab(43, 20, 310, 600, 40, ""); lab(44, 20, 350, 600, 40, "");
        lab(32, 20, 410, 600, 40, "");          // company "lat,lon"
        pic(29, 20, 455, 290, 50, 0);           // its map, caption 28
        lab(29, 320, 455, 300, 50, "");
        lab(34, 20, 530, 600, 40, "");          // current "lat,lon"
        pic(31, 20, 575, 290, 50, 0);           // its map, caption 30
        lab(31, 320, 575, 300, 50, "");

        newmenu(45, "儲值");                     // top-up items, 5 a page
        home(1); back(2);
        for (k = 0; k < 5; k++) btn(6 + k, 70, 250 + 110 * k, 500, 100, "");   // items, shown by setvipmenu
        pager(18, 19, 19, 900);

        newmenu(46, "新增公司");                 // wizard 1: name, password, time zone
        lab(1, 20, 150, 600, 40, ""); fld(11, 20, 195, 600, 55, 20);
        lab(2, 20, 270, 600, 40, ""); fld(12, 20, 315, 600, 55, -12);
        lab(3, 20, 390, 600, 40, "");
        pic(14, 20, 435, 600, 55, 0);           // time-zone picker, caption 13 = zone name
        lab(4, 20, 510, 600, 60, "");
        btn(15, 120, 600, 400, 80, "下一步");

        newmenu(47, "新增公司");                 // wizard 2: Wi-Fi
        lab(13, 20, 150, 600, 40, ""); lab(14, 20, 195, 600, 60, "");
        fld(17, 20, 270, 420, 55, 20);
        btn(22, 450, 270, 170, 55, "清除");
        btn(4, 20, 345, 600, 60, "取得WiFi");
        pic(10, 20, 450, 290, 80, 0); pic(11, 330, 450, 290, 80, 0);   // next / skip, captions 9 / 10

        newmenu(48, "新增公司");                 // wizard 3: GPS
        lab(13, 20, 150, 600, 40, ""); lab(14, 20, 195, 600, 60, "");
        fld(17, 20, 270, 420, 55, 40);
        btn(22, 450, 270, 170, 55, "清除");
        btn(4, 20, 345, 290, 60, "取得GPS");
        btn(3, 330, 345, 290, 60, "地圖");
        pic(10, 20, 450, 290, 80, 0); pic(11, 330, 450, 290, 80, 0);

        newmenu(49, "新增公司");                 // wizard 4: store name
        lab(1, 20, 150, 600, 40, "");
        fld(11, 20, 200, 600, 55, 20);
        pic(10, 20, 450, 290, 80, 0); pic(11, 330, 450, 290, 80, 0);

        newmenu(50, "新增公司");                 // wizard 5: summary
        lab(1, 20, 130, 600, 90, ""); lab(2, 20, 230, 600, 40, "");
        lab(3, 20, 290, 600, 40, ""); lab(4, 20, 330, 600, 40, "");
        pic(10, 120, 450, 400, 80, 0);          // finish, caption 9
        btn(11, 120, 560, 400, 80, "Google Play");

        for (k = 51; k <= 53; k++)
        {                                       // beacon / Wi-Fi / custom checkpoint editors
            newmenu(k, k == 51 ? "Beacon打卡點" : k == 52 ? "WiFi打卡點" : "自訂打卡點");
            home(1); back(2);
            btn(8, 20, 110, 140, 50, "上一個");
            lab(8, 170, 110, 300, 50, "");
            btn(9, 480, 110, 140, 50, "下一個");
            lab(15, 20, 180, 600, 36, "代碼");
            fld(16, 20, 220, 420, 50, 40);
            btn(22, 450, 220, 170, 50, "清除");
            btn(4, 20, 280, 600, 50, "讀取目前代碼");
            lab(17, 20, 350, 600, 36, "名稱");
            fld(18, 20, 390, 600, 50, 20);
            btn(10, 120, 480, 400, 80, "確定");
        }

        newmenu(60, "網頁帳號");                 // web-portal account
        home(1); back(2);
        lab(2, 20, 150, 600, 40, "帳號"); fld(3, 20, 195, 600, 50, 0);
        lab(4, 20, 260, 600, 40, "密碼"); fld(5, 20, 305, 600, 50, 20);
        btn(7, 120, 400, 400, 80, "開啟網頁");
        btn(11, 120, 500, 400, 80, "修改密碼");
        lab(10, 20, 600, 600, 40, "");

        newmenu(98, "");                        // help backdrop, inert
        pic(1, 0, 0, 640, 1024, 0);
        cm.dontcheckbtn[0] = 1;
        newmenu(99, "");                        // help picture
        pic(1, 0, 0, 640, 1024, 0);
    }
    // table menus 19-22: rows B + 10 * row + column from slot 20, scrolled in the lower part
    static void listmenu()
    {
        cm.labarbegindatapos = 20;
        cm.labarviewrect = new Rect(0, 200, 640, 700);
    }
}
