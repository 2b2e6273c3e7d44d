/*
 * Sets up the shared static menu table gamemenuobj for the current language and screen width, and
 * turns short position codes into names. setmenutitlename lays out the top row of every menu and
 * gives each the same title. setmenu1status sets label modes and colours on menu 1 from its own
 * strings and from record 102. SetmenuLanguage first lets SethelpLanguage refresh the help
 * pictures, then fills one menu's labels from the languagestr table through getlanguagestr.
 * Everything is written in place into static arrays, so results depend on languagepos, bossmode
 * and the frame positions at call time, and a later call overwrites an earlier one. The three
 * position helpers read no shared state.
 */
using UnityEngine;
using UnityEngine.UI;
 
public partial class workdacar : MonoBehaviour
{
    /// <summary>
    /// Lays out the header of menus 0 to 97, so gamemenuobj needs at least 98 slots; null slots are
    /// skipped. Each menu's label 0 becomes a white band across the full standardResolutionX width
    /// and 100 high before any per-menu change is applied.
    /// </summary>
    public static void setmenutitlename()
    {
        var i = 0;
        // The title fallback reads gamemenuobj[3], so with an empty titlename menu 3 must exist,
        // and every menu ends up with menu 3's current label text.
        for (i = 0; i < 98; i++)
        {
            if (gamemenuobj[i] != null)
            {
                gamemenuobj[i].labelrect[0] = new Rect(0, 0, gamedata.standardResolutionX, 100);
                gamemenuobj[i].labelcolor[0] = Color.white;
                // Only a button 0 whose width is exactly 56 is moved to y 30 and given height 55;
                // buttons of other widths keep their rect.
                if (gamemenuobj[i].btnrect[0].width == 56)
                {
                    gamemenuobj[i].btnrect[0] = new Rect(gamemenuobj[i].btnrect[0].x, 30, 56, 55);
                }
                // A fully transparent button 10 is pinned 92 units in from the right edge; with a
                // width of 720 that puts x at 628.
                if (gamemenuobj[i].btncolor[10].a == 0)
                {
                    gamemenuobj[i].btnrect[10] = new Rect(gamedata.standardResolutionX - 92, 30, 56, 55);
                }
                // A transparent button 11 is first placed like button 10, then the width-53 test
                // below moves it to 70 in from the right, so with a width of 720 it ends at x 650
                // rather than 628.
                if (gamemenuobj[i].btncolor[11].a == 0)
                {
                    gamemenuobj[i].btnrect[11] = new Rect(gamedata.standardResolutionX - 92, 30, 53, 45);
                }
                // This test runs for any button 11 of width 53, whether or not it was transparent,
                // so such a button always ends 70 units in from the right edge.
                if (gamemenuobj[i].btnrect[11].width == 53)
                {
                    gamemenuobj[i].btnrect[11] = new Rect(gamedata.standardResolutionX - 70, 30, 53, 45);
                }
                // Menu 2 gets a 482-wide label centred horizontally at y 30; with a width of 720
                // the left edge is (720 - 482) / 2 = 119.
                if (i == 2)
                {
                    gamemenuobj[i].labelrect[0] = new Rect((gamedata.standardResolutionX - 482) / 2, 30, 482, 66);
                }
                if (i == 12)
                {
                    gamemenuobj[i].labelrect[0] = new Rect(0, 0, gamedata.standardResolutionX, 100);
                    gamemenuobj[i].labelcolor[0] = Color.white;
                }
                if (i == 24)
                {
                    gamemenuobj[i].labelrect[0] = new Rect(0, 0, gamedata.standardResolutionX, 100);
                    gamemenuobj[i].labelcolor[0] = Color.white;
                }
                if (i == 25)
                {
                    gamemenuobj[i].labelrect[0] = new Rect(0, 0, gamedata.standardResolutionX, 100);
                    gamemenuobj[i].labelcolor[0] = Color.white;
                }
                // A non-empty titlename overrides every menu's label 0; a null titlename would
                // throw on Length.
                if (titlename.Length > 0)
                {
                    gamemenuobj[i].labelstr[0] = titlename;
                }
                else
                {
                    // For menu 3 itself this copies its own label, so its text stays as it was.
                    gamemenuobj[i].labelstr[0] = gamemenuobj[3].labelstr[0];
                }    
            }
        }
    }
    //注册本地消息
    public static void SetNotification(int pos, int hour, int minute, string content)
    {
    }
    /// <summary>
    /// Sets menu 1's label modes and colours from its paired strings and, when label 31 has text
    /// and isroot is 0 or less, from field data in record 102.
    /// </summary>
    public static void setmenu1status()
    {
        var i = 1;
        var j = 0;
        // n is the number of labels handled by the loop, so j runs from 31 through 61.
        var n = 31;
     
  
        //设置锁住状态
        menu1status = 1;
        //设置颜色状态
        var firstlabel = 31;
        // Each label j is paired with the string at j - 20: label 31 checks labelstr[11] and label
        // 61 checks labelstr[41]. An empty partner string gives mode 0 instead of 32; the colour
        // is set to opaque black either way.
        for (j = 31; j < 31 + n; j++)
        {

            if (menu1status == 1)
            {
                gamemenuobj[1].labelmode[j] =32;
                if (gamemenuobj[1].labelstr[j - firstlabel + 11].Length == 0)
                {
                    gamemenuobj[1].labelmode[j] = 0;
                }
                gamemenuobj[1].labelcolor[j] = gamedata.GetColor(0, 0, 0, 255);
            }
            else
            {
                gamemenuobj[1].labelmode[j] = 0;
                gamemenuobj[1].labelcolor[j] = gamedata.GetColor(255, 255, 255, 255);
            }
        }
        //看是否已經認證
        gamemenuobj[1].labelmode[31] = 0;
        if (menu1status == 1)
        {
            recordnameclass gdtemp = null;
            recordclass rctemp = null;
            // Record 102 is read only when allrecord holds at least 103 entries; otherwise rctemp
            // stays null and the field check below is skipped.
            if (gamedata2.allrecord != null && gamedata2.allrecord.Count > 100 + 2)
            {
                gdtemp = gamedata2.allrecordname[100 + 2];
                rctemp = gamedata2.allrecord[100 + 2];
            }
            // This whole block runs only when label 31 has text and isroot is 0 or less; otherwise
            // modes 37, 46, 33 and 35 keep what earlier code gave them.
            if ((gamemenuobj[1].labelstr[31].Length > 0)&&(isroot<=0))
            {
                //如果EMAIL已認證,不可修改
                Debug.Log("如果EMAIL已認證,不可修改1:"+ (rctemp != null && rctemp.recorddata != null ? rctemp.recorddata.Count : 0));
                // Only the first row of the record is examined; a record with no rows leaves label
                // 37 as it is.
                if (rctemp != null && rctemp.recorddata != null && rctemp.recorddata.Count > 0)
                {
                    recorddataclass gdtemp2 = rctemp.recorddata[0];
                    // Needs 30 or more fields, which gives the indexes 6 and 29 used below.
                    if (gdtemp2.fielddata.Count > (30 - 1))
                    {
                        Debug.Log("如果EMAIL已認證,不可修改2");
                        // Both fields must be non-null and field 29 must be non-empty, since an
                        // empty string would match any field 6 in the containment test below.
                        if (gdtemp2.fielddata[6] != null && gdtemp2.fielddata[(30 - 1)] != null && gdtemp2.fielddata[(30 - 1)].ToString().ToUpper().Length > 0)
                        {
                            Debug.Log("如果EMAIL已認證,不可修改3");
                            // The test is a case-insensitive containment: field 29 "abc" matches
                            // field 6 "XABCY" because both are upper-cased before IndexOf.
                            if (gdtemp2.fielddata[6].ToString().ToUpper().IndexOf(gdtemp2.fielddata[(30 - 1)].ToString().ToUpper()) >= 0)
                            {
                                
                                Debug.Log("如果EMAIL已認證,不可修改4");
                                
                                // Mode 0 on label 37 is set only on a match; no branch here sets
                                // it back to another value.
                                gamemenuobj[1].labelmode[37] = 0;                                
                            }
                        }
                    }
                }
                //驗證碼隱藏
                gamemenuobj[1].labelmode[46] = 0;
                // Label 33's mode is 0 once its text is exactly 30 characters long and 30
                // otherwise; label 35 follows the same rule with a length of 8.
                if (gamemenuobj[1].labelstr[33].Length == 30)
                {
                    gamemenuobj[1].labelmode[33] = 0;
                }
                else
                {
                    gamemenuobj[1].labelmode[33] = 30;
                }
 
                if (gamemenuobj[1].labelstr[35].Length == 8)
                {
                    gamemenuobj[1].labelmode[35] = 0;
                }
                else
                {
                    gamemenuobj[1].labelmode[35] = 8;
                }
                // An empty label 33 already took mode 30 from the else branch, so this assignment
                // gives the same value.
                if (gamemenuobj[1].labelstr[33].Length == 0)
                {
                    gamemenuobj[1].labelmode[33] = 30;
                }
            }
        }
        return;
    }
    /// <summary>
    /// The table is flat, with one block of maxlanguagestrs entries per language; if
    /// maxlanguagestrs were 250, languagepos 2 and pos 22 would read index 522. An index past the
    /// array end throws IndexOutOfRangeException.
    /// </summary>
    public static string getlanguagestr(int pos)
    {
        return (languagestr[languagepos * maxlanguagestrs + pos]);
    }
    /// <summary>
    /// Returns the text after the second "s" when there is one, else the text after the first;
    /// "s12" gives "12", "as5s7" gives "7", and a code with no "s" or ending in "s" gives an empty
    /// string. The match is case-sensitive.
    /// </summary>
    public static string getstoreposname(string postype)
    {
        var posname = string.Empty;
        if (postype.Length > 0)
        {
            var upos = postype.IndexOf("s");
            if (upos >= 0)
            {
                // postypetemp is everything after the first "s"; the next "s" is searched only in
                // that remainder.
                var postypetemp = postype.Substring(upos + 1, postype.Length - upos - 1);
                var upos2 = postypetemp.IndexOf("s");
                if (upos2 >= 0)
                {
                    // upos now indexes into the remainder, so the substring below is taken from
                    // postypetemp.
                    upos = upos2;
                }
                else
                {
                    // With no second "s", postypetemp goes back to the whole code so that upos,
                    // still the first "s" position, stays valid for it.
                    postypetemp = postype;
                }
                Debug.Log("postype:" + postype + ",postype2:" + postypetemp + ",spos:" + upos + ",Length:" + postype.Length + ",Length2:" + postypetemp.Length);
                // For "abs" the first "s" is the last character, 3 - 2 - 1 is 0, and posname stays
                // empty.
                if (postypetemp.Length - upos - 1 > 0)
                {
                    posname = postypetemp.Substring(upos + 1, postypetemp.Length - upos - 1);
                }
            }
        }
        return posname;
    }
    /// <summary>
    /// Turns the digits after the first "B" into a three-digit number string, keeping at most three
    /// digits; "B1234" gives "123" and "B7" gives "007".
    /// </summary>
    public static string getbeaconposname(string postype)
    {
        var posname = string.Empty;
        if (postype.Length > 0)
        {
            var upos = postype.IndexOf("B");
            if (upos >= 0)
            {
                // Three or more characters after "B" give exactly the three after it; fewer give
                // what follows it, so "B7" gives "7" and "AB12" gives "12".
                if (postype.Length - upos >= 4)
                {
                    posname = postype.Substring(upos + 1, 3);
                }
                else if (postype.Length > 1)
                {
                    // When "B" is the last character, as in "AB", this takes a zero-length
                    // substring and posname stays empty, which then formats as "000".
                    posname = postype.Substring(upos + 1, postype.Length - upos - 1);
                }
            }
        }
        int posnum = 0;
        // Text that does not parse, including empty, leaves posnum at 0, so a string without "B"
        // yields "000".
        int.TryParse(posname, out posnum);
        // The 000 format pads to at least three digits and keeps a sign, so "B-12" parses to -12
        // and gives "-012".
        posname = string.Format("{0:000}", posnum);
        return posname;
    }
    /// <summary>
    /// Takes the same slice as getbeaconposname but after the first "W", and returns the raw text
    /// without parsing or padding: "W42" gives "42", "xW12345" gives "123", and a code without "W"
    /// gives an empty string.
    /// </summary>
    public static string getwifiposname(string postype)
    {
        var posname = string.Empty;
        if (postype.Length > 0)
        {
            var upos = postype.IndexOf("W");
            if (upos >= 0)
            {
                if (postype.Length - upos >= 4)
                {
                    posname = postype.Substring(upos + 1, 3);
                }
                else if (postype.Length > 1)
                {
                    posname = postype.Substring(upos + 1, postype.Length - upos - 1);
                }
            }
        }
        return posname;
    }
    /// <summary>
    /// helplanguagepos records the language last applied, so repeat calls with an unchanged
    /// languagepos do nothing. The copy is also skipped, and helplanguagepos left unchanged, while
    /// gamedatapic[300] is null, so a later call retries.
    /// </summary>
    public static void SethelpLanguage()
    {
        var k = 0;
        if (helplanguagepos != languagepos && gamedata.gamedatapic[300] != null)
        {
            helplanguagepos = languagepos;
            // Slots 300 to 399 are copied whatever the language; only the decision to copy depends
            // on languagepos.
            for (k = 0; k < 100; k++)
            {
                helppic[k] = gamedata.gamedatapic[300 + k];
            }
        }
    }
    //设置按钮的語言
    public static void SetmenuLanguage(int menupos)
    {            
        var k = menupos;
        int j, j1;
        j = 0;
        SethelpLanguage();        
        // Menus 46 to 50 get text only when bossmode is 1; in any other mode their labels are left
        // as they were.
        if (bossmode == 1)
        {
            if (k == 46)
            {
                gamemenuobj[k].labelstr[1] = getlanguagestr(22);
                gamemenuobj[k].labelstr[2] = getlanguagestr(23);
                gamemenuobj[k].labelstr[3] = getlanguagestr(25);
                gamemenuobj[k].labelstr[4] = getlanguagestr(27);
            }
            if (k == 47)
            {
                gamemenuobj[k].labelstr[13] = getlanguagestr(37);
                gamemenuobj[k].labelstr[14] = getlanguagestr(38);
                gamemenuobj[k].labelstr[9] = getlanguagestr(112);
                gamemenuobj[k].labelstr[10] = getlanguagestr(212);
            }
            if (k == 48)
            {
                gamemenuobj[k].labelstr[13] = getlanguagestr(34);
                gamemenuobj[k].labelstr[14] = getlanguagestr(35);
                gamemenuobj[k].labelstr[9] = getlanguagestr(112);
                gamemenuobj[k].labelstr[10] = getlanguagestr(212);
            }
            if (k == 49)
            {
                gamemenuobj[k].labelstr[1] = getlanguagestr(213);
                gamemenuobj[k].labelstr[9] = getlanguagestr(112);
                gamemenuobj[k].labelstr[10] = getlanguagestr(212);
            }
            if (k == 50)
            {
                gamemenuobj[k].labelstr[1] = getlanguagestr(214);
                gamemenuobj[k].labelstr[2] = getlanguagestr(215);
                gamemenuobj[k].labelstr[3] = getlanguagestr(75);
                gamemenuobj[k].labelstr[9] = getlanguagestr(216);
            }
        }
        if (k == 31)
        {
            gamemenuobj[k].labelstr[9] = getlanguagestr(143);
        }
        if (k == 17)
        {
            gamemenuobj[k].labelstr[1] = getlanguagestr(136);
            gamemenuobj[k].labelstr[10] = getlanguagestr(42);
            gamemenuobj[k].labelstr[11] = getlanguagestr(43);
            gamemenuobj[k].labelstr[12] = getlanguagestr(44);
        }
        if (k == 41)
        {
            gamemenuobj[k].labelstr[8] = getlanguagestr(168);
        }
        if (k == 42)
        {
            gamemenuobj[k].labelstr[1] = getlanguagestr(122);
            gamemenuobj[k].labelstr[2] = getlanguagestr(123);
            gamemenuobj[k].labelstr[6] = getlanguagestr(115);
            gamemenuobj[k].labelstr[7] = getlanguagestr(118);
            gamemenuobj[k].labelstr[8] = getlanguagestr(121);
        }
        if (k == 3)
        {
            gamemenuobj[k].labelstr[9] = getlanguagestr(140);
            gamemenuobj[k].labelstr[12] = getlanguagestr(170);
        }
        if (k == 38)
        {

            gamemenuobj[k].labelstr[1] = getlanguagestr(113) + "\r\n" + getlanguagestr(114);
            gamemenuobj[k].labelstr[5] = string.Empty + getlanguagestr(182);
            gamemenuobj[k].labelstr[6] = string.Empty + getlanguagestr(183);
        }
        if (k == 37)
        {
            gamemenuobj[k].labelstr[2] = getlanguagestr(112);
        }
        if (k == 36)
        {
            // j % 2 alternates strings 58 and 59 across labels 1 to 6: labels 1, 3 and 5 get 58
            // and labels 2, 4 and 6 get 59.
            for (j = 0; j < 6; j++)
            {
                gamemenuobj[k].labelstr[1 + j] = getlanguagestr(58 + j % 2);
            }
        }
        if (k == 35)
        {
            gamemenuobj[k].labelstr[1] = getlanguagestr(97);
        }
        if (k == 33)
        {
            gamemenuobj[k].labelstr[10] = getlanguagestr(42);
            gamemenuobj[k].labelstr[11] = getlanguagestr(43);
            gamemenuobj[k].labelstr[12] = getlanguagestr(44);
            gamemenuobj[k].labelstr[16] = getlanguagestr(45);
            gamemenuobj[k].labelstr[17] = getlanguagestr(46);
            gamemenuobj[k].labelstr[18] = getlanguagestr(47);
            gamemenuobj[k].labelstr[3] = getlanguagestr(91);
            gamemenuobj[k].labelstr[22] = getlanguagestr(48);
            gamemenuobj[k].labelstr[23] = getlanguagestr(49);
            gamemenuobj[k].labelstr[24] = getlanguagestr(50);
        }
        if (k == 9)
        {
            gamemenuobj[k].labelstr[10] = getlanguagestr(42);
            gamemenuobj[k].labelstr[12] = getlanguagestr(43);
            gamemenuobj[k].labelstr[14] = getlanguagestr(44);
            gamemenuobj[k].labelstr[16] = getlanguagestr(90);
        }
        if (k == 32)
        {

            gamemenuobj[k].labelstr[2] = getlanguagestr(88);
            gamemenuobj[k].labelstr[3] = getlanguagestr(89);
        }
        // Menu 3 is also handled by the earlier block; both run, this one writing labels 1 to 6
        // and that one labels 9 and 12.
        if (k == 3)
        {
            for (j = 0; j < 6; j++)
            {
                gamemenuobj[k].labelstr[1 + j] = getlanguagestr(58 + j % 2);
            }
        }
        if (k == 8)
        {
            Debug.Log("usermainmenuframepos:" + usermainmenuframepos+",getlanguagestr(207):"+ getlanguagestr(207));
            // Frame 0 fills menu 8's labels and button pictures; any other frame value blanks
            // labels 4, 6, 8, 11 and 13 and clears button pictures 12, 18, 24 and 33.
            if (usermainmenuframepos == 0)
            {
                gamemenuobj[k].labelstr[9] = getlanguagestr(72);
                gamemenuobj[k].labelstr[6] = getlanguagestr(18);
                gamemenuobj[k].labelstr[8] = getlanguagestr(73);
                gamemenuobj[k].labelstr[11] = getlanguagestr(124);
                gamemenuobj[k].labelstr[4] = getlanguagestr(20);
                gamemenuobj[k].labelstr[4] = getlanguagestr(207);
                gamemenuobj[k].labelstr[13] = getlanguagestr(88);

                gamemenuobj[k].btnpic[27] = gamedata.gamedatapic[210];
                gamemenuobj[k].btnpic[18] = gamedata.gamedatapic[211];
                gamemenuobj[k].btnpic[24] = gamedata.gamedatapic[212];
                gamemenuobj[k].btnpic[33] = gamedata.gamedatapic[213];
                gamemenuobj[k].btnpic[12] = gamedata.gamedatapic[215];
                gamemenuobj[k].btnpic[12] = gamedata.gamedatapic[224];
            }
            else
            {
                gamemenuobj[k].labelstr[9] = getlanguagestr(74);
                gamemenuobj[k].labelstr[9] = getlanguagestr(20);
                gamemenuobj[k].labelstr[6] = string.Empty;
                gamemenuobj[k].labelstr[8] = string.Empty;
                gamemenuobj[k].labelstr[11] = string.Empty;
                gamemenuobj[k].labelstr[4] = string.Empty;
                gamemenuobj[k].labelstr[13] = string.Empty;
                gamemenuobj[k].btnpic[27] = gamedata.gamedatapic[214];
                gamemenuobj[k].btnpic[27] = gamedata.gamedatapic[215];

                gamemenuobj[k].btnpic[18] = null;
                gamemenuobj[k].btnpic[24] = null;
                gamemenuobj[k].btnpic[33] = null;
                gamemenuobj[k].btnpic[12] = null;
            }
        }
        if (k == 44)
        {
            // Labels 28 to 31 take strings 79 to 82, j advancing after each write.
            j = 28;
            gamemenuobj[k].labelstr[j] = getlanguagestr(79); j++;
            gamemenuobj[k].labelstr[j] = getlanguagestr(80); j++;
            gamemenuobj[k].labelstr[j] = getlanguagestr(81); j++;
            gamemenuobj[k].labelstr[j] = getlanguagestr(82);

            gamemenuobj[k].labelstr[37] = string.Empty + getlanguagestr(160);
            gamemenuobj[k].labelstr[39] = string.Empty + getlanguagestr(42);
            gamemenuobj[k].labelstr[41] = string.Empty + getlanguagestr(21);
            gamemenuobj[k].labelstr[43] = string.Empty + getlanguagestr(161);
            gamemenuobj[k].labelstr[44] = string.Empty + getlanguagestr(162);
        }
        if (k == 7)
        {
            // Each write goes to the current j, which moves on only where j++ follows a write, so
            // these writes land in labels 20 through 24.
            j = 20;
            gamemenuobj[k].labelstr[j] = getlanguagestr(42); j++;
            gamemenuobj[k].labelstr[j] = getlanguagestr(75); j++;
            gamemenuobj[k].labelstr[j] = getlanguagestr(21); j++;
            gamemenuobj[k].labelstr[j] = getlanguagestr(76);
            gamemenuobj[k].labelstr[j] = getlanguagestr(193); j++;
            gamemenuobj[k].labelstr[j] = getlanguagestr(43); j++;
            gamemenuobj[k].labelstr[j] = getlanguagestr(77); j++;
        }
        if (k == 2)
        {
            gamemenuobj[k].labelstr[2] = getlanguagestr(83);
            gamemenuobj[k].labelstr[3] = getlanguagestr(84);
        }
        if (k == 13)
        {

            gamemenuobj[k].labelstr[10] = getlanguagestr(42);
            gamemenuobj[k].labelstr[11] = getlanguagestr(43);
            gamemenuobj[k].labelstr[12] = getlanguagestr(44);
            gamemenuobj[k].labelstr[13] = getlanguagestr(60);
            gamemenuobj[k].labelstr[14] = getlanguagestr(61);
            gamemenuobj[k].labelstr[15] = getlanguagestr(62);
            gamemenuobj[k].labelstr[3] = getlanguagestr(58);
            gamemenuobj[k].labelstr[4] = getlanguagestr(59);
            gamemenuobj[k].labelstr[5] = getlanguagestr(58);
            gamemenuobj[k].labelstr[6] = getlanguagestr(59);
            gamemenuobj[k].labelstr[7] = getlanguagestr(58);
            gamemenuobj[k].labelstr[8] = getlanguagestr(59);
        }
        if (k == 16)
        {
            gamemenuobj[k].labelstr[10] = getlanguagestr(54);
            gamemenuobj[k].labelstr[11] = getlanguagestr(55);
            gamemenuobj[k].labelstr[12] = getlanguagestr(56);
            gamemenuobj[k].labelstr[13] = getlanguagestr(57);
        }

        if (k == 29)
        {
            gamemenuobj[k].labelstr[10] = getlanguagestr(42);
            gamemenuobj[k].labelstr[11] = getlanguagestr(43);
            gamemenuobj[k].labelstr[12] = getlanguagestr(44);
            gamemenuobj[k].labelstr[16] = getlanguagestr(45);
            gamemenuobj[k].labelstr[17] = getlanguagestr(46);
            gamemenuobj[k].labelstr[18] = getlanguagestr(47);
            gamemenuobj[k].labelstr[22] = getlanguagestr(48);
            gamemenuobj[k].labelstr[23] = getlanguagestr(49);
            gamemenuobj[k].labelstr[24] = getlanguagestr(50);
            gamemenuobj[k].labelstr[25] = getlanguagestr(51);
        }
        if (k == 27)
        {
            gamemenuobj[27].labelstr[9] = getlanguagestr(33);

        }
        if (k == 26)
        {
            gamemenuobj[26].labelstr[2] = getlanguagestr(28);
        }
        if (k == 1)
        {
            gamemenuobj[1].labelstr[11] = getlanguagestr(21);
            gamemenuobj[1].labelstr[12] = getlanguagestr(22);
            gamemenuobj[1].labelstr[24] = getlanguagestr(23);
            gamemenuobj[1].labelstr[17] = getlanguagestr(24);

            gamemenuobj[1].labelstr[75] = getlanguagestr(25);
            // Label 76 holds the result of getnowtimezonstr rather than a language string, so it
            // reflects that call's value at the time of the call.
            gamemenuobj[1].labelstr[76] = getnowtimezonstr();
            gamemenuobj[1].labelstr[77] = getlanguagestr(26);

            gamemenuobj[1].labelstr[79] = getlanguagestr(27);
        }
        if (k == 6)
        {


            gamemenuobj[k].labelstr[2] = getlanguagestr(20);

        }
        if (k == 24)
        {
            // Direct indexing at offset n is the same as getlanguagestr(n); menus 24, 25 and 12
            // read offsets 0 to 8 this way.
            gamemenuobj[k].labelstr[1] = languagestr[languagepos * maxlanguagestrs];
            gamemenuobj[k].labelstr[6] = languagestr[languagepos * maxlanguagestrs+1];
            gamemenuobj[k].labelstr[7] = languagestr[languagepos * maxlanguagestrs+2];
        }
        if (k == 25)
        {
            gamemenuobj[k].labelstr[1] = getlanguagestr(26);
            gamemenuobj[k].labelstr[6] = languagestr[languagepos * maxlanguagestrs + 3];
            gamemenuobj[k].labelstr[7] = languagestr[languagepos * maxlanguagestrs + 4];
            // The string for label 5 is set only outside boss mode; in boss mode label 5 keeps its
            // previous text.
            if(bossmode==0)
            {
                gamemenuobj[k].labelstr[5] = getlanguagestr(120);
            }
            gamemenuobj[k].labelstr[8] = getlanguagestr(168);
            gamemenuobj[k].labelstr[10] = getlanguagestr(169);
        }
        if (k == 12)
        {
            gamemenuobj[k].labelstr[11] = getlanguagestr(165);
            gamemenuobj[k].labelstr[13] = languagestr[languagepos * maxlanguagestrs + 6];
            gamemenuobj[k].labelstr[5] = languagestr[languagepos * maxlanguagestrs + 7];
            gamemenuobj[k].labelstr[7] = languagestr[languagepos * maxlanguagestrs + 8];
            gamemenuobj[k].labelstr[40] = getlanguagestr(184);
        }

        if (k == 10)
        {
            // Menu 10 has three layouts selected by bossmainmenuframepos; a value other than 0, 1
            // or 2 leaves its labels and pictures unchanged.
            if (bossmainmenuframepos == 0)
            {
                gamemenuobj[k].labelstr[5] = getlanguagestr(15);
                gamemenuobj[k].labelstr[6] = getlanguagestr(16);
                gamemenuobj[k].labelstr[15] = getlanguagestr(17);
                gamemenuobj[k].labelstr[10] = getlanguagestr(18);
                gamemenuobj[k].labelstr[16] = getlanguagestr(19);

                gamemenuobj[k].btnpic[15] = gamedata.gamedatapic[191];
                gamemenuobj[k].btnpic[18] = gamedata.gamedatapic[192];
                gamemenuobj[k].btnpic[45] = gamedata.gamedatapic[193];
                gamemenuobj[k].btnpic[30] = gamedata.gamedatapic[194];
                gamemenuobj[k].btnpic[48] = gamedata.gamedatapic[195];
                gamemenuobj[k].btnstr[8] = string.Empty;
            }
            else if (bossmainmenuframepos == 1)
            {
                gamemenuobj[k].labelstr[5] = getlanguagestr(95);
                gamemenuobj[k].labelstr[6] = getlanguagestr(93);
                gamemenuobj[k].labelstr[15] = getlanguagestr(226);
                gamemenuobj[k].labelstr[10] = getlanguagestr(217);


                gamemenuobj[k].btnpic[15] = gamedata.gamedatapic[197];
                gamemenuobj[k].btnpic[18] = gamedata.gamedatapic[199];
                gamemenuobj[k].btnpic[45] = gamedata.gamedatapic[408];
                gamemenuobj[k].btnpic[30] = gamedata.gamedatapic[405];
                gamemenuobj[k].labelstr[16] = getlanguagestr(207);
                gamemenuobj[k].btnstr[8] = getlanguagestr(218);
               

                gamemenuobj[k].btnpic[48] = gamedata.gamedatapic[224];

            }
            else if (bossmainmenuframepos == 2)
            {
                gamemenuobj[k].labelstr[5] = getlanguagestr(94);
                gamemenuobj[k].labelstr[6] = getlanguagestr(96);
                gamemenuobj[k].labelstr[15] = getlanguagestr(20);
                gamemenuobj[k].labelstr[10] = string.Empty;
                gamemenuobj[k].labelstr[16] = string.Empty;

                gamemenuobj[k].btnpic[15] = gamedata.gamedatapic[198];
                gamemenuobj[k].btnpic[18] = gamedata.gamedatapic[271];
                gamemenuobj[k].btnpic[45] = gamedata.gamedatapic[196];
                gamemenuobj[k].btnpic[30] = null;
                gamemenuobj[k].btnpic[48] = null;
                gamemenuobj[k].btnstr[8] = string.Empty;
            }
        }
        
        //设置按钮
        gamemenuobj[24].btnrect[5] = gamemenuobj[24].btnrect[2 + languagepos];
        gamemenuobj[24].btnpic[15] = gamedata.gamedatapic[171 + languagepos];
        gamemenuobj[25].btnrect[5] = gamemenuobj[25].btnrect[2 + languagepos];
        gamemenuobj[25].btnpic[15] = gamedata.gamedatapic[171 + languagepos];

        // Menu 1 uses the same scheme offset by 7: rect 85 copies rect 82 + languagepos, so
        // languagepos 0 copies slot 82, and button picture 255 takes the matching image.
        gamemenuobj[1].btnrect[78+7] = gamemenuobj[1].btnrect[75 + languagepos+7];
        gamemenuobj[1].btnpic[255] = gamedata.gamedatapic[171 + languagepos];
    }
}
