using UnityEngine;

using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System.Security;
[Serializable]
public class userinfo
{
    public string id;
    public string userid;
    public string username;
}

public partial class workdacar : MonoBehaviour
{
    public static void setcompanyuserreport(int openmenutype = 0)
    {
        int i = 0;
        int j = 0;
        int k = 0;
        lastopenmenutype = openmenutype;
        i = 11;
        Debug.Log("更新員工報表,webmode:" + webmode + ",userreporttype:" + userreporttype + ",openmenutype:" + openmenutype);
        if (webmode == 1)
        {
            gamemenuobj[i].btnrect[3] = new Rect((gamedata.standardResolutionX - 92 - 130), 12, 120, 63);
        }
        int labeltop = 200;
        if (userreporttype == 0)
        {
            gamemenuobj[i].labelstr[2] = "使用者代碼";
            gamemenuobj[i].labelstr[3] = string.Empty;
            gamemenuobj[i].labelstr[4] = "員工編號";
            gamemenuobj[i].labelstr[5] = string.Empty;
            gamemenuobj[i].labelstr[6] = "姓名";
            gamemenuobj[i].labelstr[7] = string.Empty;

            gamemenuobj[i].labelstr[2] = string.Empty;
            gamemenuobj[i].labelstr[4] = string.Empty;
            gamemenuobj[i].labelstr[6] = string.Empty;
            gamemenuobj[i].labelstr[10] = string.Empty;
            gamemenuobj[i].labelstr[11] = string.Empty;
            gamemenuobj[i].labelstr[12] = string.Empty;
            gamemenuobj[i].labelstr[13] = string.Empty;
            gamemenuobj[i].labelrect[10] = new Rect(20, 200, 140, 28);
            gamemenuobj[i].labelrect[11] = new Rect(190, 200, 140, 28);
            gamemenuobj[i].labelrect[12] = new Rect(360, 200, 140, 28);
            gamemenuobj[i].labelrect[1] = new Rect(500, 100, 140, 70);
            gamemenuobj[i].btnstr[1] = "新增";
            gamemenuobj[i].btnpic[3] = gamedata.gamedatapic[69];
            gamemenuobj[i].btncolor[1] = gamedata.GetColor(0, 0, 0, 0);
            gamemenuobj[i].labelmode[3] = 8;
            gamemenuobj[i].labelmode[5] = 4;
            gamemenuobj[i].labelmode[7] = 8;
            gamemenuobj[i].labelstr[2] = string.Empty;
            gamemenuobj[i].labelstr[3] = string.Empty;
            gamemenuobj[i].labelstr[4] = string.Empty;
            gamemenuobj[i].labelstr[5] = string.Empty;
            gamemenuobj[i].labelstr[6] = string.Empty;
            gamemenuobj[i].labelstr[7] = string.Empty;
            gamemenuobj[i].btnstr[1] = string.Empty;
            gamemenuobj[i].labelmode[3] = 0;
            gamemenuobj[i].labelmode[5] = 0;
            gamemenuobj[i].labelmode[7] = 0;
            gamemenuobj[i].btnrect[2] = new Rect((gamedata.standardResolutionX - 151) / 2, gamedata.standardResolutionY - 230, 151, 188);
            gamemenuobj[i].btnpic[6] = gamedata.gamedatapic[119];
            gamemenuobj[i].btnstr[2] = "全部修改";
            gamemenuobj[i].btncolor[2] = gamedata.GetColor(0, 0, 0, 0);

            gamemenuobj[i].labelstr[1] = "員工設定";
            gamemenuobj[i].labelrect[1] = new Rect(70, 150, 500, 50);
            gamemenuobj[i].labelstr[1] = getlanguagestr(67);
            gamemenuobj[i].labelfontsize[1] = 24;
            gamemenuobj[i].labelcenter[1] = 1;
            gamemenuobj[i].labelcolor[1] = gamedata.GetColor(255, 255, 0, 255);

            gamemenuobj[i].labelrect[10] = new Rect(70, 200, 120, 52);
            gamemenuobj[i].labelstr[10] = getlanguagestr(42);
            gamemenuobj[i].labelfontsize[10] = 22;
            gamemenuobj[i].labelcenter[10] = 1;

            gamemenuobj[i].labelrect[11] = new Rect(190, 200, 120, 52);
            gamemenuobj[i].labelstr[11] = getlanguagestr(43);
            gamemenuobj[i].labelfontsize[11] = 22;
            gamemenuobj[i].labelcenter[11] = 1;
            gamemenuobj[i].labelrect[12] = new Rect(310, 200, 210, 52);
            gamemenuobj[i].labelstr[12] = getlanguagestr(44);
            gamemenuobj[i].labelfontsize[12] = 22;
            gamemenuobj[i].labelcenter[12] = 1;
            gamemenuobj[i].btnpic[6] = null;
            gamemenuobj[i].btnstr[2] = string.Empty;
            gamemenuobj[i].btnrect[3] = new Rect((70), 790, 500, 75);
            gamemenuobj[i].btnpic[9] = gamedata.gamedatapic[0];
            gamemenuobj[i].btnstr[3] = " ";
            gamemenuobj[i].labelrect[9] = new Rect((70), 790, 500, 75);

            gamemenuobj[i].labelstr[9] = getlanguagestr(68);
            gamemenuobj[i].labelfontsize[9] = 36;
            gamemenuobj[i].labelcenter[9] = 1;
            Debug.Log("gamemenuobj[i].btnrect[3]:" + gamemenuobj[i].btnrect[3]);
        }
        else if (userreporttype == 1)
        {
            gamemenuobj[i].labelstr[2] = string.Empty;
            gamemenuobj[i].labelstr[3] = string.Empty;
            gamemenuobj[i].labelstr[4] = string.Empty;
            gamemenuobj[i].labelstr[5] = string.Empty;
            gamemenuobj[i].labelstr[6] = string.Empty;
            gamemenuobj[i].labelstr[7] = string.Empty;
            gamemenuobj[i].btnstr[1] = string.Empty;
            gamemenuobj[i].labelmode[3] = 0;
            gamemenuobj[i].labelmode[5] = 0;
            gamemenuobj[i].labelmode[7] = 0;
            gamemenuobj[i].btnpic[3] = null;
            gamemenuobj[i].labelrect[10] = new Rect((20), 150, 140, 28);
            gamemenuobj[i].labelrect[11] = new Rect(170, 150, 140, 28);
            gamemenuobj[i].labelrect[12] = new Rect(320, 150, 140, 28);
            gamemenuobj[i].labelstr[1] = "當月報表";
            gamemenuobj[i].btnpic[6] = null;
            gamemenuobj[i].btnstr[2] = string.Empty;
            gamemenuobj[i].labelrect[1] = new Rect(70, 150, 500, 50);
            gamemenuobj[i].labelstr[1] = getlanguagestr(63);
            gamemenuobj[i].labelfontsize[1] = 24;
            gamemenuobj[i].labelcenter[1] = 1;
            gamemenuobj[i].labelcolor[1] = gamedata.GetColor(255, 255, 0, 255);
            gamemenuobj[i].labelrect[10] = new Rect((70), 200, 120, 52);
            gamemenuobj[i].labelstr[10] = getlanguagestr(42);
            gamemenuobj[i].labelfontsize[10] = 22;
            gamemenuobj[i].labelcenter[10] = 1;
            gamemenuobj[i].labelrect[11] = new Rect(190, 200, 120, 52);
            gamemenuobj[i].labelstr[11] = getlanguagestr(43);
            gamemenuobj[i].labelfontsize[11] = 22;
            gamemenuobj[i].labelcenter[11] = 1;
            gamemenuobj[i].labelrect[12] = new Rect(310, 200, 210, 52);
            gamemenuobj[i].labelstr[12] = getlanguagestr(44);
            gamemenuobj[i].labelfontsize[12] = 22;
            gamemenuobj[i].labelcenter[12] = 1;
            gamemenuobj[i].btnrect[3] = new Rect((-10000), 790, 500, 75);
            gamemenuobj[i].btnpic[9] = null;
            gamemenuobj[i].labelstr[9] = string.Empty;
        }
        j = 10;
        for (; j < 17; j++)
        {
            gamemenuobj[i].labelcenter[j] = 1;
        }

        Debug.Log("更新員工報表");
        if (gamedata2.allrecordname == null || gamedata2.allrecordname.Count < 105)
        {
            return;
        }
        if (gamedata2.allrecord == null || gamedata2.allrecord.Count < 105)
        {
            return;
        }

        recordnameclass recvrecordnameclass = gamedata2.allrecordname[104];
        recordclass recvrecordclass = gamedata2.allrecord[104];
        Debug.Log("recvrecordnameclass:" + recvrecordnameclass + ",recvrecordclass:" + recvrecordclass);
        if (bosslogin > 0 && bosslogin < 10)
        {
            bosslogin += 10;
        }

        i = 11;
        int xxoffset = 0;

        int userpos = (GameMenuObj.GameMenuObj_MaxLabels - gamemenuobj[i].labarbegindatapos) / 10;


        for (j = 0; j < userpos; j++)
        {
            for (k = 0; k < 3; k++)
            {
                int dpos = gamemenuobj[i].labarbegindatapos + (j * 10) + k;
                if (dpos >= GameMenuObj.GameMenuObj_MaxLabels)
                {
                    break;
                }
                if (k == 0)
                {
                    gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((xxoffset), 200 + (j * 30), 120, 28);
                    gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                    gamemenuobj[i].labelfontsize[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 22;
                    gamemenuobj[i].labelcenter[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 1;
                    gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect(xxoffset + 370, 200 + (j * 30), 60, 28);
                    gamemenuobj[i].btnstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                    gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((20) + (170 * k) + xxoffset, labeltop + (j * 190), 140, 70);
                    gamemenuobj[i].labelcenter[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 1;
                    if (userreporttype == 0)
                    {
                        gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((26) + (204 * k) + xxoffset, labeltop + (j * 190) + 42, 148, 40);
                        gamemenuobj[i].labelcolor[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = gamedata.GetColor(0, 0, 0, 255);
                        gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (j * 10)] = new Rect((20) + (xxoffset), labeltop + (j * 190), 568, 177);
                        gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10)) * 3] = null;
                        gamemenuobj[i].dontcheckbtn[gamemenuobj[i].labarbegindatapos + (j * 10)] = 1;
                        gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (j * 10) + 3] = new Rect((30) + (204 * k) + xxoffset, labeltop + (j * 190) + 104, 140, 70);
                        gamemenuobj[i].btnstr[gamemenuobj[i].labarbegindatapos + (j * 10) + 3] = string.Empty;
                        gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10) + 3) * 3] = gamedata.gamedatapic[0];
                        gamemenuobj[i].btncolor[gamemenuobj[i].labarbegindatapos + (j * 10) + 3] = gamedata.GetColor(255, 255, 255, 0);
                    }
                    else
                    {
                        gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((20) + (170 * k) + xxoffset, labeltop + (j * 190) + 95, 140, 70);
                        gamemenuobj[i].btnstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                        gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10) + k) * 3] = gamedata.gamedatapic[70 + k];
                        gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10) + k) * 3] = null;
                        gamemenuobj[i].btncolor[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = gamedata.GetColor(255, 255, 255, 0);
                        if (userreporttype == 1)
                        {
                            gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((20) + (150 * k) + xxoffset, 200 + (j * 95), 140, 70);
                            gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10) + k) * 3] = null;
                        }
                    }
                }

                if (k == 1)
                {
                    gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((130) + xxoffset, 200 + (j * 30), 100, 28);
                    gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                    gamemenuobj[i].labelfontsize[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 22;
                    gamemenuobj[i].labelcenter[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 1;
                    gamemenuobj[i].labelmode[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 0;
                    gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect(xxoffset + 440, 200 + (j * 30), 60, 28);
                    gamemenuobj[i].btnstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                    gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((20) + (170 * k) + xxoffset, labeltop + (j * 190), 140, 70);
                    gamemenuobj[i].labelcolor[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = gamedata.GetColor(0, 0, 0, 255);
                    gamemenuobj[i].labelcenter[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 1;
                    gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((20) + (170 * k) + xxoffset, labeltop + (j * 190) + 95, 140, 70);
                    gamemenuobj[i].btnstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                    gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10) + k) * 3] = gamedata.gamedatapic[70 + k];
                    gamemenuobj[i].btncolor[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = gamedata.GetColor(255, 255, 255, 0);

                    if (userreporttype == 0)
                    {
                        gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((26) + (204 * k) + xxoffset, labeltop + (j * 190) + 42, 148, 40);
                        gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((30) + (204 * k) + xxoffset, labeltop + (j * 190) + 104, 140, 70);
                        gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10) + k) * 3] = gamedata.gamedatapic[0];
                    }
                    if (userreporttype == 1)
                    {
                        gamemenuobj[i].labelcolor[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = gamedata.GetColor(255, 255, 255, 255);
                        gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((20) + (150 * k) + xxoffset, 200 + (j * 95), 140, 70);
                        gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10) + k) * 3] = null;
                    }
                }
                if (k == 2)
                {
                    gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((250) + xxoffset, 200 + (j * 30), 100, 28);
                    gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                    gamemenuobj[i].labelfontsize[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 22;
                    gamemenuobj[i].labelcenter[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 1;
                    gamemenuobj[i].labelmode[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 0;
                    gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect(xxoffset + 510, 200 + (j * 30), 90, 28);
                    gamemenuobj[i].btnstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                    gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((20) + (170 * k) + xxoffset, labeltop + (j * 190), 140, 70);
                    gamemenuobj[i].labelcolor[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = gamedata.GetColor(0, 0, 0, 255);
                    gamemenuobj[i].labelcenter[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 1;
                    gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((20) + (170 * k) + xxoffset, labeltop + (j * 190) + 95, 140, 70);
                    gamemenuobj[i].btnstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                    gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10) + k) * 3] = gamedata.gamedatapic[70 + k];
                    gamemenuobj[i].btncolor[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = gamedata.GetColor(255, 255, 255, 0);

                    if (userreporttype == 0)
                    {
                        gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((26) + (204 * k) + xxoffset, labeltop + (j * 190) + 42, 148, 40);
                        gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((30) + (204 * k) + xxoffset, labeltop + (j * 190) + 104, 140, 70);
                        gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10) + k) * 3] = gamedata.gamedatapic[0];
                    }
                    if (userreporttype == 1)
                    {
                        gamemenuobj[i].labelcolor[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = gamedata.GetColor(255, 255, 255, 255);
                        gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((20) + (150 * k) + xxoffset, 200 + (j * 95), 140, 70);
                        gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((20) + (150 * k) + 150 + 5 + xxoffset, 200 + (j * 95), 167 - 90, 167 - 90);
#if UNITY_WEBGL

                        gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10) + k) * 3] = gamedata.gamedatapic[223];
#else
                        gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10) + k) * 3] = gamedata.gamedatapic[108];
#endif
                    }
                }


            }
            gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (j * 10) + 3] = new Rect((-10000), 200 + (j * 95), 167 - 90, 167 - 90);
            gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10) + 3) * 3] = null;
        }

        if (recvrecordclass != null)
        {
            if (recvrecordclass.recorddata != null)
            {
                if (recvrecordclass.recorddata.Count > 0)
                {
                    int useradd = 0;
                    int xnum = 0;
                    for (j = 0; j < recvrecordclass.recorddata.Count; j++)
                    {
                        recorddataclass recvrecorddataclass = recvrecordclass.recorddata[j];
                        if (recvrecorddataclass.fielddata[1].ToUpper().IndexOf("KB") >= 0)
                        {
                            xnum++;
                        }
                    }

                    if (xnum == 0)
                    {
                        alluserinfo = null;
                    }
                    else
                    {
                        alluserinfo = new userinfo[xnum];
                        xnum = 0;
                        for (j = 0; j < recvrecordclass.recorddata.Count; j++)
                        {
                            recorddataclass recvrecorddataclass = recvrecordclass.recorddata[j];
                            if (recvrecorddataclass.fielddata[1].ToUpper().IndexOf("KB") >= 0)
                            {
                                alluserinfo[xnum] = new userinfo();
                                alluserinfo[xnum].id = recvrecorddataclass.fielddata[1];
                                alluserinfo[xnum].userid = recvrecorddataclass.fielddata[2];
                                alluserinfo[xnum].username = recvrecorddataclass.fielddata[3];
                                xnum++;
                            }
                        }
                    }


                    companyrealusers = recvrecordclass.recorddata.Count;

                    i = 11;
                    gamemenuobj[i].labarbegindatapos = 0 + 20;
                    gamemenuobj[i].menutype = 0;
                    for (j = 0; j < 10; j++)
                    {
                        int dpos = gamemenuobj[i].labarbegindatapos + (j * 10) + 0;
                        print("dpos:" + dpos + "," + gamemenuobj[i].labelrect.Length + "," + gamemenuobj[i].labarbegindatapos + ",j:" + j + ",i:" + i);
                        gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + 0] = new Rect((70), 252 + (j * 51), 120, 52);
                        gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + 1] = new Rect(190, 252 + (j * 51), 120, 52);
                        gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + 2] = new Rect(310, 252 + (j * 51), 210, 52);
                        gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + 3] = new Rect(10000, 252 + (j * 51), 210, 52);
                        for (k = 0; k < 5; k++)
                        {
                            gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                            gamemenuobj[i].labelcolor[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = gamedata.GetColor(0, 0, 0, 255);
                            gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10) + k) * 3] = null;
                        }
                    }
                    print("gamemenuobj[i].btnrect[3]:" + gamemenuobj[i].btnrect[3] + ",userreporttype:" + userreporttype);
                    print("recvrecordclass.recorddata.Count:" + recvrecordclass.recorddata.Count +
                             ",公司實際人數:" + companyrealusers + "," + WwwObject.runwwwurl);
                    string isfirstview = string.Empty;

                    isfirstview = PlayerPrefs.GetString("isfirstview" + gamemenuobj[7].labelstr[13]);
                    print("isfirstview:" + isfirstview);
                    if (isfirstview == null || isfirstview.Length == 0)
                    {
                        isfirstview = string.Empty;
                        string nownowstring = string.Empty + System.DateTime.Now.Year + "-" + System.DateTime.Now.Month + "-"
                                                    + System.DateTime.Now.Day + " " + System.DateTime.Now.Hour + ":"
                                                    + System.DateTime.Now.Minute + ":" + System.DateTime.Now.Second;
                        PlayerPrefs.SetString("isfirstview" + gamemenuobj[7].labelstr[13], nownowstring);
                        PlayerPrefs.Save();
                        print("第一次全部記錄 公司代碼:" + gamemenuobj[7].labelstr[13]);
                        for (j = 0; j < recvrecordclass.recorddata.Count; j++)
                        {
                            recorddataclass recvrecorddataclass = recvrecordclass.recorddata[j];
                            PlayerPrefs.SetString("view" + recvrecorddataclass.fielddata[1], nownowstring);
                        }
                        PlayerPrefs.Save();
                    }
                    for (j = 0; j < recvrecordclass.recorddata.Count; j++)
                    {
                        recorddataclass recvrecorddataclass = recvrecordclass.recorddata[useradd];
                        print("公司代碼:" + gamemenuobj[7].labelstr[13] + ",recvrecordclass:" + recvrecordclass + ",recvrecorddataclass:" +
                                recvrecorddataclass + ",recvrecorddataclass.fielddata:" + recvrecorddataclass.fielddata +
                                ",recvrecorddataclass.fielddata.Count:" + recvrecorddataclass.fielddata.Count + ",recordid:" + recvrecorddataclass.recordid);
                        companyuserframes = recvrecordclass.recorddata.Count / 10;
                        if (recvrecordclass.recorddata.Count % 10 > 0)
                        {
                            companyuserframes++;
                        }
                        if (j >= companyuserframepos * 10 && j < (companyuserframepos + 1) * 10)
                        {
                            recvrecorddataclass = recvrecordclass.recorddata[j];
                            for (k = 0; k < 5; k++)
                            {
                                int labelpos = gamemenuobj[i].labarbegindatapos + (useradd * 10) + k;
                                if (labelpos >= GameMenuObj.GameMenuObj_MaxLabels)
                                {
                                    useradd = userpos;
                                    break;
                                }
                                if (recvrecorddataclass.fielddata.Count > k + 1)
                                {
                                    gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = string.Empty + recvrecorddataclass.fielddata[k + 1];
                                    print("j:" + j + ",k:" + k + "," + (k == 4 ? "***" : gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k]));
                                    if (k == 4)
                                    {
                                        gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = new Rect(-1000, 0, 500, 50);
                                        print("員工網頁密碼: ***");
                                    }
                                }
                            }
                            print("j:" + j + ",userreporttype:" + userreporttype + ",datapos:" + useradd + ",btnpos:" + (gamemenuobj[i].labarbegindatapos + (useradd * 10) + k));
                            if (userreporttype == 1)
                            {
                                k = 2;
                                gamemenuobj[i].btnstr[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = "月報表";
                                gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (useradd * 10) + k) * 3] = gamedata.gamedatapic[0];
                                gamemenuobj[i].btncolor[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = gamedata.GetColor(0, 0, 0, 0);
                                gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = new Rect(70, 252 + (useradd * 51), 500, 52);
                                gamemenuobj[i].dontcheckbtn[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = 0;
                            }
                            else if (userreporttype == 0)
                            {
                                k = 0;
                                gamemenuobj[i].btnstr[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = "員工資料";
                                gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (useradd * 10) + k) * 3] = gamedata.gamedatapic[0];

                                string viewstr = string.Empty;
                                viewstr = PlayerPrefs.GetString("view" + recvrecorddataclass.fielddata[1]);
                                print("check first add:" + recvrecorddataclass.fielddata[1] + "," + viewstr);

                                if (isfirstview.Length > 0)
                                {
                                    if (viewstr == null || viewstr.Length == 0)
                                    {
                                        shownewuser = gametime.nowgametime;
                                        gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (useradd * 10) + 1) * 3] = gamedata.gamedatapic[340];
                                        gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (useradd * 10) + 1] = new Rect(520, (252 + (useradd * 51)-3), 54,54);
                                        gamemenuobj[i].btncolor[gamemenuobj[i].labarbegindatapos + (useradd * 10) + 1] = gamedata.GetColor(255, 255, 255, 255);
                                        print("shownewuser:" + shownewuser);
                                    }
                                }
                                print(string.Empty + gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (useradd * 10) + 1] + "," + gamemenuobj[i].btncolor[gamemenuobj[i].labarbegindatapos + (useradd * 10) + 1] + "," + gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (useradd * 10) + 1) * 3]);
                                gamemenuobj[i].btncolor[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = gamedata.GetColor(0, 0, 0, 0);
                                gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = new Rect(70, 252 + (useradd * 51), 500, 52);
                                gamemenuobj[i].dontcheckbtn[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = 0;
                                print("員工資料按鈕:" + (gamemenuobj[i].labarbegindatapos + (useradd * 10) + k) + "," + gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (useradd * 10) + 1] + "," + recvrecorddataclass.fielddata[1]);
                            }
                            useradd++;
                        }
                        else if(j >= (companyuserframepos + 1) * 10)
                        {
                            print("j:" + j + ",companyuserframepos:" + companyuserframepos + ",userreporttype:" + userreporttype);
                            break;
                        }
                        if (useradd >= userpos)
                        {
                            break;
                        }
                        if (useradd >= companyusers)
                        {
                            break;
                        }
                    }
                    print("labarallrect:" + gamemenuobj[i].labarallrect + ",labarbegindatapos:" + gamemenuobj[i].labarbegindatapos);
                }
            }
        }
        i = 17;
        float dragmenux = gamedata.standardResolutionX / 2;
        float dragmenuy = gamedata.standardResolutionY / 2;
        dragmenux = gamedata.standardResolutionX;
        dragmenuy = gamedata.standardResolutionY;
        if (gamemenuobj[i] == null)
        {
            return;
        }
        userpos = (GameMenuObj.GameMenuObj_MaxLabels - gamemenuobj[i].labarbegindatapos) / 10;
        int labeloffset = 80;
        int xoffset = 60;
        for (j = 0; j < userpos; j++)
        {
            for (k = 0; k < 3; k++)
            {
                int dpos = gamemenuobj[i].labarbegindatapos + (j * 10) + k;
                if (dpos >= GameMenuObj.GameMenuObj_MaxLabels)
                {
                    break;
                }
                if (k == 0)
                {
                    gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect((xoffset), 200 + (j * labeloffset), 120, (labeloffset));
                    gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                    gamemenuobj[i].labelfontsize[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 22;
                    gamemenuobj[i].labelcenter[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 1;
                    gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect(xoffset + 370, 200 + (j * labeloffset)+12, 70, 70);
                    gamemenuobj[i].btnstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                    gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10) + k) * 3] = gamedata.gamedatapic[47];
                    gamemenuobj[i].btncolor[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = gamedata.GetColor(0, 0, 0, 0);
                }
                if (k == 1)
                {
                    gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect(130 + xoffset, 200 + (j * labeloffset), 100, (labeloffset));
                    gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                    gamemenuobj[i].labelfontsize[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 22;
                    gamemenuobj[i].labelcenter[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 1;
                    gamemenuobj[i].labelmode[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 0;

                }
                if (k == 2)
                {
                    gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect(250 + xoffset, 200 + (j * labeloffset), 100, (labeloffset));
                    gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                    gamemenuobj[i].labelfontsize[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 22;
                    gamemenuobj[i].labelcenter[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 1;
                    gamemenuobj[i].labelmode[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 0;
                }
            }
        }
        gamemenuobj[i].menutype = 0;
        for (j = 0; j < 10; j++)
        {
            for (k = 0; k < 3; k++)
            {
                gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect(gamemenuobj[i].labelrect[10 + k].x, 283 + (j * 51), gamemenuobj[i].labelrect[10 + k].width, 50);
                gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                gamemenuobj[i].labelcolor[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = gamedata.GetColor(0, 0, 0, 255);
                gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10) + k) * 3] = null;
            }
            gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (j * 10) + 0] = new Rect((70), 283 + (j * 51), 500, 50);
        }
        print("openmenutype:" + openmenutype);
        if (recvrecordclass != null)
        {
            if (recvrecordclass.recorddata != null)
            {
                if (recvrecordclass.recorddata.Count > 0)
                {
                    int useradd = 0;
                    int salesusers = 0;
                    print("員工名單 companyuserframepos2:" + companyuserframepos2 + ",recvrecordclass.recorddata.Count:" + recvrecordclass.recorddata.Count);
                    if (openmenutype == 1)
                    {
                        if (alluserinfo != null)
                        {
                            salesusers = alluserinfo.Length;

                        }
                        if (salesusers == 0)
                        {
                            companyuserframes2 = 1;
                            companyuserframepos2 = 0;
                        }
                        else
                        {
                            companyuserframes2 = salesusers / 10;
                            if (salesusers % 10 > 0)
                            {
                                companyuserframes2++;
                            }
                        }
                        print("salesusers:" + salesusers);
                        for (j = 0; j < salesusers; j++)
                        {
                            if (j >= companyuserframepos2 * 10 && j < (companyuserframepos2 + 1) * 10)
                            {
                                for (k = 0; k < 3; k++)
                                {
                                    int labelpos = gamemenuobj[i].labarbegindatapos + (useradd * 10) + k;
                                    if (labelpos >= GameMenuObj.GameMenuObj_MaxLabels)
                                    {
                                        useradd = userpos;
                                        break;
                                    }
                                    if (k == 0)
                                    {
                                        gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = string.Empty + alluserinfo[j].id;
                                        gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (useradd * 10) + k) * 3] = gamedata.gamedatapic[0];
                                    }
                                    if (k == 1)
                                    {
                                        gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = string.Empty + alluserinfo[j].userid;
                                    }
                                    if (k == 2)
                                    {
                                        gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = string.Empty + alluserinfo[j].username;
                                    }

                                }
                                useradd++;

                            }
                            else if(j >= (companyuserframepos2 + 1) * 10)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (j = 0; j < recvrecordclass.recorddata.Count; j++)
                        {
                            recorddataclass recvrecorddataclass = recvrecordclass.recorddata[j];
                            print("recvrecordclass:" + recvrecordclass + ",recvrecorddataclass:" +
                                    recvrecorddataclass + ",recvrecorddataclass.fielddata:" + recvrecorddataclass.fielddata +
                                    ",recvrecorddataclass.fielddata.Count:" + recvrecorddataclass.fielddata.Count + ",recordid:" + recvrecorddataclass.recordid);
                            companyuserframes2 = recvrecordclass.recorddata.Count / 10;
                            if (recvrecordclass.recorddata.Count % 10 > 0)
                            {
                                companyuserframes2++;
                            }
                            if (j >= companyuserframepos2 * 10 && j < (companyuserframepos2 + 1) * 10)
                            {
                                for (k = 0; k < 3; k++)
                                {
                                    int labelpos = gamemenuobj[i].labarbegindatapos + (useradd * 10) + k;
                                    if (labelpos >= GameMenuObj.GameMenuObj_MaxLabels)
                                    {
                                        useradd = userpos;
                                        break;
                                    }
                                    if (k == 0)
                                    {
                                        gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = string.Empty + recvrecorddataclass.fielddata[k + 1];
                                        gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (useradd * 10) + k) * 3] = gamedata.gamedatapic[0];
                                    }
                                    if (k == 1)
                                    {
                                        gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = string.Empty + recvrecorddataclass.fielddata[k + 1];
                                    }
                                    if (k == 2)
                                    {
                                        gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = string.Empty + recvrecorddataclass.fielddata[k + 1];
                                    }
                                    print("datapos:" + useradd + ",fielddata:" + recvrecorddataclass.fielddata[k] + ",k:" + k);

                                }
                                useradd++;
                            }
                            else if(j >= (companyuserframepos2 + 1) * 10)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        i = 9;
        int companyinfosingle = 0;
        if (companyinfosingle == 1)
        {
            dragmenux = 500;
            dragmenuy = 600;
            float xxbegin = gamemenuobj[i].btnrect[2].x + gamemenuobj[i].btnrect[2].width + 50;
            float yybegin = 150;
            xxbegin = 750;
            yybegin = 310;
            dragmenux = 660;
            dragmenuy = 630;
            if (gamemenuobj[i] == null)
            {
                return;
            }
            userpos = (GameMenuObj.GameMenuObj_MaxLabels - gamemenuobj[i].labarbegindatapos) / 10;
            for (j = 0; j < userpos; j++)
            {
                for (k = 0; k < 3; k++)
                {
                    int dpos = gamemenuobj[i].labarbegindatapos + (j * 10) + k;
                    if (dpos >= GameMenuObj.GameMenuObj_MaxLabels)
                    {
                        break;
                    }
                    gamemenuobj[i].labelcolor[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = Color.black;
                    if (k == 0)
                    {
                        gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect(xxbegin + 44 - 12, yybegin + (j * 115) + 55, 120, 28);
                        gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                        gamemenuobj[i].labelfontsize[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 22;
                        gamemenuobj[i].labelcenter[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 1;

                        gamemenuobj[i].btnrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect(xxbegin, yybegin + (j * 115), 600, 115);
                        gamemenuobj[i].btnpic[(gamemenuobj[i].labarbegindatapos + (j * 10) + k) * 3] = gamedata.gamedatapic[150];
                        gamemenuobj[i].btncolor[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = gamedata.GetColor(0, 0, 0, 0);
                    }
                    if (k == 1)
                    {
                        gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect(xxbegin + 217 - 12, yybegin + (j * 115) + 55, 100, 28);
                        gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                        gamemenuobj[i].labelfontsize[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 22;
                        gamemenuobj[i].labelcenter[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 1;
                        gamemenuobj[i].labelmode[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 0;
                    }
                    if (k == 2)
                    {
                        gamemenuobj[i].labelrect[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = new Rect(xxbegin + 384 - 12, yybegin + (j * 115) + 55, 100, 28);
                        gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = string.Empty;
                        gamemenuobj[i].labelfontsize[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 22;
                        gamemenuobj[i].labelcenter[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 1;
                        gamemenuobj[i].labelmode[gamemenuobj[i].labarbegindatapos + (j * 10) + k] = 0;
                    }
                }
            }
            if (recvrecordclass != null)
            {
                if (recvrecordclass.recorddata != null)
                {
                    if (recvrecordclass.recorddata.Count > 0)
                    {
                        int useradd = 0;
                        print("recvrecordclass.recorddata.Count:" + recvrecordclass.recorddata.Count);
                        for (j = 0; j < recvrecordclass.recorddata.Count; j++)
                        {
                            recorddataclass recvrecorddataclass = recvrecordclass.recorddata[useradd];
                            print("recvrecordclass:" + recvrecordclass + ",recvrecorddataclass:" +
                                   recvrecorddataclass + ",recvrecorddataclass.fielddata:" + recvrecorddataclass.fielddata +
                                   ",recvrecorddataclass.fielddata.Count:" + recvrecorddataclass.fielddata.Count + ",recordid:" + recvrecorddataclass.recordid);
                            int isuse = 0;
                            isuse = 1;
                            if (isuse > 0)
                            {
                                for (k = 0; k < 3; k++)
                                {
                                    int labelpos = gamemenuobj[i].labarbegindatapos + (useradd * 10) + k;
                                    if (labelpos >= GameMenuObj.GameMenuObj_MaxLabels)
                                    {
                                        useradd = userpos;
                                        break;
                                    }
                                    if (k == 0)
                                    {
                                        gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = string.Empty + recvrecorddataclass.fielddata[k + 1];
                                        gamemenuobj[i].btnstr[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = "選擇";
                                    }
                                    if (k == 1)
                                    {
                                        gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = string.Empty + recvrecorddataclass.fielddata[k + 1];
                                    }
                                    if (k == 2)
                                    {
                                        gamemenuobj[i].labelstr[gamemenuobj[i].labarbegindatapos + (useradd * 10) + k] = string.Empty + recvrecorddataclass.fielddata[k + 1];
                                    }
                                    print("datapos:" + useradd + ",fielddata:" + recvrecorddataclass.fielddata[k] + ",k:" + k);

                                }
                                useradd++;
                            }
                            if (useradd >= userpos)
                            {
                                break;
                            }
                        }
                        int labelnum = useradd;
                        gamemenuobj[i].labarallrect = new Rect(xxbegin, yybegin, dragmenux - 40, labelnum * 115);
                        gamemenuobj[i].labarbegindatas = (labelnum + 1) * 10;
                        print("labarallrect:" + gamemenuobj[i].labarallrect + ",labarbegindatapos:" + gamemenuobj[i].labarbegindatapos);
                    }
                }
            }
        }
    }
}
