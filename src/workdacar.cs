using System;
using UnityEngine;
using BestHTTP;
using System.Text;

public partial class workdacar : MonoBehaviour {
	public static DateTime servertime;	

	
	public static int[] itemlistrecordid;	
	
	public static int[] orderlistrecordid;	
	
	public static int[] storelistrecordid;	
	
	public static string[] storelistbuyurl;	
	
	public static userinfo[] alluserinfo;	
	
	public string status = string.Empty;
	
	public HTTPRequest request;

	public int fragmentSize = 4096;
	public float progress;

	public const string URL = "http://uk3.testmy.net/dl-102400";	
	
	public void StreamMonthExport()
	{		
        Debug.Log("StreamLargeFileTest:" + monthexportrunurl);
		request = new HTTPRequest(new Uri(monthexportrunurl), (req, resp) =>
			{
				switch (req.State)
				{
					case HTTPRequestStates.Processing:
                        
                        status = "Processing";                        
						break;

					case HTTPRequestStates.Finished:
						if (resp.IsSuccess)
						{
							if (resp.IsStreamingFinished)
							{
								status = "Streaming finished!";
								if( RunWwwOpId==13)
								{
                                    if (dobackreport >= 1)
                                    {
                                        if (dobackreport % 2 == 0)
                                        {
                                            dobackreport++;
                                            monthexportfilename = string.Empty;
                                        }
                                        Debug.Log("dobackreport:" + dobackreport);
                                        RunWwwOpId = 0;
                                        RunWwwOpId2 = 0;
                                    }
                                    else if (selfcreatecompanyconfirmemail.Length > 0)
                                    {
                                        RunWwwOpId = 23;
										MapScreen.systeminfoclosetime = gametime.nowgametime+3f;
												MapScreen.systeminfostr = "Email寄送中...";
                                        MapScreen.systeminfomode = 1000;
                                        if (monthexporttype == 1)
                                        {
                                            monthexportfilename = gamedata.sendemailurl + MapScreen.dbpos + "/workdacar/sendreportemail2.php?" + monthexportfilename + "&reports.example/workdacar/sales/" + monthexportfilename + "&" + selfcreatecompanyconfirmemail;
                                        }
                                        else
                                        {
                                            monthexportfilename = gamedata.sendemailurl + MapScreen.dbpos + "/workdacar/sendreportemail.php?" + monthexportfilename + "&reports.example/workdacar/old/" + monthexportfilename + "&" + selfcreatecompanyconfirmemail;
                                        }
                                        
                                    }
                                    else
                                    {
                                        MapScreen.systeminfostr = "無認證email,無法輸出";
                                        MapScreen.systeminfomode = 1000;
                                        monthexportfilename = string.Empty;
                                        RunWwwOpId = 0;
                                        RunWwwOpId2 = 0;
                                    }
                                    monthexportop = 0;
                                    monthexportrunurl = string.Empty;
                                    Debug.Log ("selfcreatecompanyconfirmemail:" + selfcreatecompanyconfirmemail + ",runwwwopid:" + RunWwwOpId);
                                    Debug.Log("monthexportrunurl:" + monthexportrunurl + ",resp.DataAsText:" + resp.DataAsText + ",Data:" + resp.Data + ",IsSuccess:" + resp.IsSuccess + ",IsStreamed:"
                                       + resp.IsStreamed + ",Message:" + resp.Message);
									
									
								}											

								request = null;
							}
							else
								status = "Processing";
						}
						else
						{
							status = string.Format("Request finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}",
								resp.StatusCode,
								resp.Message,
								resp.DataAsText);
							Debug.LogWarning(status);
							if( RunWwwOpId==13)
							{
								monthexportfilename = string.Empty;
								RunWwwOpId = 0;
								RunWwwOpId2 = 0;
								monthexportop = 0;
								monthexportrunurl = string.Empty;
							}							
							
							request = null;					
						}
						break;

					case HTTPRequestStates.Aborted:
						status = "Request Aborted!";
                        Debug.LogWarning(status);
						if( RunWwwOpId==13)
						{
							monthexportfilename = string.Empty;
							RunWwwOpId = 0;
							RunWwwOpId2 = 0;
							monthexportop = 0;
							monthexportrunurl = string.Empty;
						}		

						request = null;							
						break;

					case HTTPRequestStates.Error:
						status = "Request Finished with Error! " + (req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception");
                        Debug.LogError(status);
						if( RunWwwOpId==13)
						{
							monthexportfilename = string.Empty;
							RunWwwOpId = 0;
							RunWwwOpId2 = 0;
							monthexportop = 0;
							monthexportrunurl = string.Empty;
						}			
						
						request = null;
						break;

					case HTTPRequestStates.ConnectionTimedOut:
						status = "Connection Timed Out!";
                        Debug.LogError(status);
						if( RunWwwOpId==13)
						{
							monthexportfilename = string.Empty;
							RunWwwOpId = 0;
							RunWwwOpId2 = 0;
							monthexportop = 0;
							monthexportrunurl = string.Empty;
						}		

						request = null;
						break;

					case HTTPRequestStates.TimedOut:
						status = "Processing the request Timed Out!";
                        Debug.LogError(status);
						if( RunWwwOpId==13)
						{
							monthexportfilename = string.Empty;
							RunWwwOpId = 0;
							RunWwwOpId2 = 0;
							monthexportop = 0;
							monthexportrunurl = string.Empty;
						}

						request = null;
                        break;
				}
                Debug.Log(status); 
			});


		#if (!UNITY_WEBGL || UNITY_EDITOR)
		if (PlayerPrefs.HasKey("DownloadProgress"))
		{
            request.SetRangeHeader(PlayerPrefs.GetInt("DownloadProgress"));
		}
		else
			PlayerPrefs.SetInt("DownloadProgress", 0);

		request.DisableCache = true;
		#endif

		request.UseStreaming = true;
		request.StreamFragmentSize = fragmentSize;
		request.Send();
	}
	public void Awake() {		
		int i;
		int j;
		for(i=0;i<clocktypes;i++) {
            for (j = 0; j < 3; j++)
            {
                dacarnotification[i * 3 + j] = 0;
            }
			dacarnotificationstr[i] = string.Empty;
		}

		Application.runInBackground = true;	


		gamedata.Initpic();		
		
		Debug.Log ("gamedatapic[0]:"+gamedata.gamedatapic[0]);
		
		gamedata.fruitwwwip = gamedata.workurl+string.Empty;
		
		playeremail = PlayerPrefs.GetString("playeremail");
		
		WwwObject.urlrecordheadstr = "workdacar";
		
		WwwObject.getallurlrecord();
		
		if(WwwObject.runurlrecord > 0 && WwwObject.lastrunurlerrorstr.Length > 0) {
		}

		

        float len = (float)DistanceOfTwoPointsM(24.935992, 121.369084, 24.936077, 121.369843);

        Debug.Log("dm:" + len);

        CoordinateUtility cu = new CoordinateUtility();
        Debug.Log("dm2:" + cu.distance(24.935992, 121.369084, 24.936077, 121.369843));
        Debug.Log("dm3:" + cu.GetDistance_Google(24.935992, 121.369084, 24.936077, 121.369843)*1000);
        Debug.Log("dm4:" + cu.GetDistance_MSDN(24.935992, 121.369084, 24.936077, 121.369843)*1000);
        Debug.Log("dm5:" + GetGPSLenM(24.935992, 121.369084, 24.936077, 121.369843));
	}

    
    public static string fixstrnodot(string strin, string fixstr, string outstr) {
        string outputstr = strin;
        int replacenum = 1;
        while (replacenum > 0)
        {
            int findstrpos = strin.IndexOf(fixstr);
            if (findstrpos < 0) 
            {
            break;
            }
            int fixchatspos = findstrpos;
            int nextsucceslen = strin.Length-fixchatspos-1;
            string str1 = string.Empty;
            if (fixchatspos > 0)
            {
            str1 = strin.Substring(0, fixchatspos);
            }
            string str2 = string.Empty;
            if (nextsucceslen > 0)
            {
            str2 = strin.Substring(fixchatspos + 1, nextsucceslen);
            }
            outputstr = str1 + outstr + str2;
            strin = outputstr;
        }
        return outputstr;
    }


	
	public static string GetBeaconCode() {
		string beaconcode = "testbeaconcode";
		beaconcode = workdacar.beacondevicestr.ToUpper();
		return beaconcode;		
	}

	public static string GetWifiCode() {
		string wificode = fixwifistr(NetWorkInfo.wifiinfo[0]);
        if (wificode.Length > 0)
        {
            NetWorkInfo.wifiinfo[0] = wificode;
            NetWorkInfo.physicalAddress = wificode;
        }
        workdacar.wifistr = string.Empty + wificode;
        if (workdacar.wifistr.Length == 0)
        {
            workdacar.wifistr = NetWorkInfo.physicalAddress;
        }
        
		return string.Empty+workdacar.wifistr;		
	}

	public static string GetSpecCode() {
		string speccode = "testspeccode";
		
		speccode = workdacar.specstr;
		
		return speccode;		
	}
	
	public static bool CheckBeaconCode(string beaconcode) {
		bool checkcode = false;
		if(beaconcode.Length>0 && string.Compare(beaconcode.ToUpper(),beacondevicestr.ToUpper())==0) {
			checkcode = true;			
		}
		return checkcode;
	}

	public static bool CheckWifiCode(string wificode) {
		bool checkcode = false;
		if(wificode.Length>0 && string.Compare(wificode.ToUpper(),workdacar.wifistr.ToUpper())==0) {
			checkcode = true;			
		}
		return checkcode;
	}
	
	public static bool CheckSpecCode(string speccode) {
		bool checkcode = false;
		if(speccode.Length>0 && string.Compare(speccode.ToUpper(),workdacar.specstr.ToUpper())==0) {
			checkcode = true;			
		}
		return checkcode;
	}
	
	public static void fixbeaconpoint(int pointpos) {		
		
		if(pointpos>=allbeaconpoint.Count) {
			int i;
			int needaddcount = allbeaconpoint.Count;
			Debug.Log(",pointpos:"+pointpos+","+(pointpos-needaddcount+1));
			for(i=0;i<(pointpos-needaddcount+1);i++) {
				beaconpoint nowpoint;
				nowpoint = new beaconpoint();
				nowpoint.beaconid = allbeaconpoint.Count+1;
				nowpoint.beaconname = string.Empty;
				allbeaconpoint.Add(nowpoint);
			}
		}
		
	}
	
	public static void fixwifipoint(int pointpos) {
		
		if(pointpos>=allwifipoint.Count) {
			int i;
			int needaddcount = allwifipoint.Count;
			Debug.Log(",pointpos:"+pointpos+","+(pointpos-needaddcount+1));
			for(i=0;i<(pointpos-needaddcount+1);i++) {
				wifipoint nowpoint;
				nowpoint = new wifipoint();
				nowpoint.wifiid = allwifipoint.Count+1;
				nowpoint.wifiname = string.Empty;
				allwifipoint.Add(nowpoint);
			}
		}
		
	}
	
	public static void fixspecpoint(int pointpos) {
		
		if(pointpos>=allspecpoint.Count) {
			int i;
			int needaddcount = allspecpoint.Count;
			Debug.Log(",pointpos:"+pointpos+","+(pointpos-needaddcount+1));
			for(i=0;i<(pointpos-needaddcount+1);i++) {
				specpoint nowpoint;
				nowpoint = new specpoint();
				nowpoint.specid = allspecpoint.Count+1;
				nowpoint.specname = string.Empty;
				allspecpoint.Add(nowpoint);
			}
		}
		
	}
	
	
	///資料112
	public static void checkbeaconpoint(int renew = 1) {
		int pointpos = beaconframepos;
		int recvpos;
		int i;
		Debug.Log("1allbeaconpoint.Count:"+allbeaconpoint.Count+",pointpos:"+pointpos+","+(pointpos-allbeaconpoint.Count+1));
		Debug.Log("gamedata2.allrecord.Count:"+gamedata2.allrecord.Count);
		int currentmenupos = 51;
		int counttype = allbeaconpoint.Count;
		
		Debug.Log("Beacons:"+Beacons+",allcount:"+counttype);
		if(gamedata2.allrecordname.Count<=111) {
			if(workdacar.bossmode==1) {
				gamemenuobj[currentmenupos].labelstr[16] = string.Empty;
				gamemenuobj[currentmenupos].labelstr[18] = string.Empty;
			}
			return;
		}
		recordnameclass nowrecordname = gamedata2.allrecordname[111];
		if(gamedata2.allrecord.Count<=111) {
			if(workdacar.bossmode==1) {
				gamemenuobj[currentmenupos].labelstr[16] = string.Empty;
				gamemenuobj[currentmenupos].labelstr[18] = string.Empty;
			}
			return;
		}
		recordclass allrecordclass = gamedata2.allrecord[111];
		if(Beacons>counttype) {
			counttype = Beacons;
		}
		pointpos = counttype-1;
		fixbeaconpoint(pointpos);
		Debug.Log("2allbeaconpoint.Count:"+allbeaconpoint.Count+",pointpos:"+pointpos+","+(pointpos-allbeaconpoint.Count+1));
		
		pointpos = beaconframepos;
		if(pointpos>=0 && allbeaconpoint.Count>pointpos && allbeaconpoint[pointpos]==null) {
			allbeaconpoint[pointpos] = new beaconpoint();
			allbeaconpoint[pointpos].beaconid = pointpos+1;
			allbeaconpoint[pointpos].beaconname = string.Empty;
		}
		
		Debug.Log("更新定位點 recvrecordnameclass:"+nowrecordname+",recvrecordclass:"+allrecordclass);
		///all beaconpoint
		pointpos = beaconframepos;
		//recv
		if(allrecordclass!=null && allrecordclass.recorddata!=null && allrecordclass.recorddata.Count>0) {
			Debug.Log("recvrecordclass.recorddata.Count:"+allrecordclass.recorddata.Count);
			for(recvpos=0;recvpos<allrecordclass.recorddata.Count;recvpos++)
			{
				recorddataclass itemframe = allrecordclass.recorddata[recvpos];
				/// ${Seq,Name,Code}				
				if(recvpos<allbeaconpoint.Count && itemframe.fielddata.Count>=3) {
					allbeaconpoint[recvpos].beaconname = itemframe.fielddata[1];
					allbeaconpoint[recvpos].beaconcode = itemframe.fielddata[2];
				}						
			}
		}
		else
		{
			for(i=0;i<allbeaconpoint.Count;i++) {
				allbeaconpoint[i].beaconcode = string.Empty;
			}
		}
		if(bossmode==1) {
			if(pointpos>=0 && allbeaconpoint.Count>pointpos) {
				gamemenuobj[currentmenupos].labelstr[16] = allbeaconpoint[pointpos].beaconcode;
				gamemenuobj[currentmenupos].labelstr[18] = allbeaconpoint[pointpos].beaconname;
			}
			else
			{
				gamemenuobj[currentmenupos].labelstr[16] = string.Empty;
				gamemenuobj[currentmenupos].labelstr[18] = string.Empty;
			}
		}
		
	}
	///資料113
	public static void checkwifipoint(int renew = 1) {
		int pointpos = wififramepos;
		int recvpos;
		int i;
		Debug.Log("1allwifipoint.Count:"+allwifipoint.Count+",pointpos:"+pointpos+","+(pointpos-allwifipoint.Count+1));
		Debug.Log("gamedata2.allrecord.Count:"+gamedata2.allrecord.Count);
		int currentmenupos = 52;
		int counttype = allwifipoint.Count;
		Debug.Log("checkwifipoint Wifis:"+Wifis);
		if(needrecordtypedata == 112) {
			debugstr = "112:,gamedata2.allrecordname.Count:"+gamedata2.allrecordname.Count;
		}
		if(gamedata2.allrecordname.Count<=112) {
			if(workdacar.bossmode==1) {
				gamemenuobj[currentmenupos].labelstr[16] = string.Empty;
				gamemenuobj[currentmenupos].labelstr[18] = string.Empty;
			}
			return;
		}
		recordnameclass nowrecordname = gamedata2.allrecordname[112];
		if(gamedata2.allrecord.Count<=112) {
			if(workdacar.bossmode==1) {
				gamemenuobj[currentmenupos].labelstr[16] = string.Empty;
				gamemenuobj[currentmenupos].labelstr[18] = string.Empty;
			}
			return;
		}
		recordclass allrecordclass = gamedata2.allrecord[112];
		if(Wifis>counttype) {
			counttype = Wifis;
		}
		pointpos = counttype-1;
		fixwifipoint(pointpos);
		Debug.Log("2allwifipoint.Count:"+allwifipoint.Count+",pointpos:"+pointpos+","+(pointpos-allwifipoint.Count+1));
		
		pointpos = wififramepos;
		if(pointpos>=0 && allwifipoint.Count>pointpos && allwifipoint[pointpos]==null) {
			allwifipoint[pointpos] = new wifipoint();
			allwifipoint[pointpos].wifiid = pointpos+1;
			allwifipoint[pointpos].wifiname = string.Empty;
		}
		
		Debug.Log("更新wifi點 recvrecordnameclass:"+nowrecordname+",recvrecordclass:"+allrecordclass);
		///all wifipoint
		pointpos = wififramepos;
		//recv
		if(allrecordclass!=null && allrecordclass.recorddata!=null && allrecordclass.recorddata.Count>0) {
			Debug.Log("recvrecordclass.recorddata.Count:"+allrecordclass.recorddata.Count);
			for(recvpos=0;recvpos<allrecordclass.recorddata.Count;recvpos++)
			{
				recorddataclass itemframe = allrecordclass.recorddata[recvpos];
				/// ${Seq,Name,Code}				
				if(recvpos<allwifipoint.Count && itemframe.fielddata.Count>=3) {
					allwifipoint[recvpos].wifiname = itemframe.fielddata[1];
					allwifipoint[recvpos].wificode = itemframe.fielddata[2];
				}						
			}
		}
		else
		{
			for(i=0;i<allwifipoint.Count;i++) {
				allwifipoint[i].wificode = string.Empty;
			}
		}
		if(bossmode==1) {
			if(pointpos>=0 && allwifipoint.Count>pointpos) {
				gamemenuobj[currentmenupos].labelstr[16] = allwifipoint[pointpos].wificode;
				gamemenuobj[currentmenupos].labelstr[18] = allwifipoint[pointpos].wifiname;
			}
			else
			{
				gamemenuobj[currentmenupos].labelstr[16] = string.Empty;
				gamemenuobj[currentmenupos].labelstr[18] = string.Empty;
			}
		}
		
	}
	///資料114
	public static void checkspecpoint(int renew = 1) {
		int pointpos = specframepos;
		int recvpos;
		int i;
		Debug.Log("1allbeaconpoint.Count:"+allspecpoint.Count+",pointpos:"+pointpos+","+(pointpos-allspecpoint.Count+1));
		Debug.Log("gamedata2.allrecord.Count:"+gamedata2.allrecord.Count);
		int currentmenupos = 53;
		int counttype = allspecpoint.Count;
		
		Debug.Log("Specs:"+Specs);
		if(gamedata2.allrecordname.Count<=113) {
			if(workdacar.bossmode==1) {
				gamemenuobj[currentmenupos].labelstr[16] = string.Empty;
				gamemenuobj[currentmenupos].labelstr[18] = string.Empty;
			}
			return;
		}
		recordnameclass nowrecordname = gamedata2.allrecordname[113];
		if(gamedata2.allrecord.Count<=113) {
			if(workdacar.bossmode==1) {
				gamemenuobj[currentmenupos].labelstr[16] = string.Empty;
				gamemenuobj[currentmenupos].labelstr[18] = string.Empty;
			}
			return;
		}
		recordclass allrecordclass = gamedata2.allrecord[113];
		if(Specs>counttype) {
			counttype = Specs;
		}
		pointpos = counttype-1;
		fixspecpoint(pointpos);
		Debug.Log("2allbeaconpoint.Count:"+allspecpoint.Count+",pointpos:"+pointpos+","+(pointpos-allspecpoint.Count+1));
		
		pointpos = specframepos;
		if(pointpos>=0 && allspecpoint.Count>pointpos && allspecpoint[pointpos]==null) {
			allspecpoint[pointpos] = new specpoint();
			allspecpoint[pointpos].specid = pointpos+1;
			allspecpoint[pointpos].specname = string.Empty;
		}
		
		Debug.Log("更新定位點 recvrecordnameclass:"+nowrecordname+",recvrecordclass:"+allrecordclass);
		///all specpoint
		pointpos = specframepos;
		//recv
		if(allrecordclass!=null && allrecordclass.recorddata!=null && allrecordclass.recorddata.Count>0) {
			Debug.Log("recvrecordclass.recorddata.Count:"+allrecordclass.recorddata.Count);
			for(recvpos=0;recvpos<allrecordclass.recorddata.Count;recvpos++)
			{
				recorddataclass itemframe = allrecordclass.recorddata[recvpos];
				/// ${Seq,Name,Code}				
				if(recvpos<allspecpoint.Count && itemframe.fielddata.Count>=3) {
					allspecpoint[recvpos].specname = itemframe.fielddata[1];
					allspecpoint[recvpos].speccode = itemframe.fielddata[2];
				}						
			}
		}
		else
		{
			for(i=0;i<allspecpoint.Count;i++) {
				allspecpoint[i].speccode = string.Empty;
			}
		}
		if(bossmode==1) {
			if(pointpos>=0 && allspecpoint.Count>pointpos) {
				gamemenuobj[currentmenupos].labelstr[16] = allspecpoint[pointpos].speccode;
				gamemenuobj[currentmenupos].labelstr[18] = allspecpoint[pointpos].specname;
			}
			else
			{
				gamemenuobj[currentmenupos].labelstr[16] = string.Empty;
				gamemenuobj[currentmenupos].labelstr[18] = string.Empty;
			}
		}
		
	}
	
	public static void savemenu(int menupos) {
		if(menupos >= 0 && gamemenuobj.Length > menupos && gamemenuobj[menupos]!=null)
		{
			openmenuposlist.Add(menupos);
		}
		int i;
		Debug.Log("savemenu:"+menupos+",openmenuposlist Count:"+openmenuposlist.Count);
		for(i=0;i<openmenuposlist.Count;i++) {
			Debug.Log("openmenuposlist i:"+i+","+openmenuposlist[i]);
		}
	}
	
	public static int opensavemenu() {
		int openmenupos = -1;
		if(openmenupos<0 && openmenuposlist.Count>0) {
			openmenupos = openmenuposlist[openmenuposlist.Count-1];
		}
		if(openmenupos >= 0 && gamemenuobj.Length > openmenupos && gamemenuobj[openmenupos]!=null)
		{
			if(openmenuposlist[openmenuposlist.Count-1]==openmenupos) {
				openmenuposlist.RemoveAt(openmenuposlist.Count-1);
			}
			gamemenuobj[openmenupos].closetype = 1;
		}
		int i;
		Debug.Log("opensavemenu:"+openmenupos+",openmenuposlist Count:"+openmenuposlist.Count);
		for(i=0;i<openmenuposlist.Count;i++) {
			Debug.Log("openmenuposlist i:"+i+","+openmenuposlist[i]);
		}	
		return openmenupos;
	}
	
	public static void closeallmenu() {
		
		openmenuposlist.Clear();
		
	}
	
	
	public static string gettimezoneposstr() {
		int t;
		
		t = 0;
		return timezonestr[timezonepos * 3 + t];
		
	}
	
	public static void gettimezoneposfromstr(string settimezoneposstr) {
		int j;
		int k;
		
		int t;
		if(settimezoneposstr.Length<=5) {
			settimezoneposstr = "Asia/Taipei";
		}
		timezoneposstr = settimezoneposstr;
		
		
		t = 0;
		k = 0;
		for(j=0;j<timezones;j++) {
			string nowtimezonestr = timezonestr[j * 3 + k];
			if(nowtimezonestr.IndexOf(timezoneposstr,StringComparison.OrdinalIgnoreCase)>=0) {
				timezonepos = t;	
				break;
			}
			
			t++;
		}
		
	}
	
	
	public static void searchtimezonestr() {
		int mlimenupos = 26;
		int j;
		int k;
		
		int getlanguagepos = languagepos;
		
		if(languagepos==0)	{
			getlanguagepos = 1;
		}
		if(languagepos==1)	{
			getlanguagepos = 0;
		}
		
		for(k=0;k<3;k++) {
			for(j=0;j<timezones;j++) {
				string nowtimezonestr = timezonestr[j * 3 + k];
				if(nowtimezonestr.IndexOf(gamemenuobj[mlimenupos].labelstr[3],StringComparison.OrdinalIgnoreCase)>=0) {
					gamemenuobj[mlimenupos].labelstr[3] = nowtimezonestr;
					
					gamemenuobj[mlimenupos].setscrollPosition = new Vector2(0, (j+1)*40+00);
					gamemenuobj[mlimenupos].labelcolor[gamemenuobj[mlimenupos].labarbegindatapos+1+timezonepos] = Color.white;														
							
					timezonepos = j;
					gamemenuobj[mlimenupos].labelcolor[gamemenuobj[mlimenupos].labarbegindatapos+1+timezonepos] = Color.yellow;	
					break;
				}
			}
			
		}
		
		if(gamemenuobj[46]!=null) {
			gamemenuobj[46].labelstr[13] = gamemenuobj[mlimenupos].labelstr[3];
			Debug.Log("gamemenuobj[46].labelstr[13]:"+gamemenuobj[46].labelstr[13]);
		}
		
	}
	
	
	public static void loadpasswordsave(int openmode = 1) {
		int mlimenupos = 12;		
		
		passwordsave2 = PlayerPrefs.GetString("passwordsave2");
		if(passwordsave2==null || passwordsave2.Length==0) {
			passwordsave2 = string.Empty;
		}
		
		passwordsave = PlayerPrefs.GetString("passwordsave");
		if(passwordsave==null || passwordsave.Length==0) {
			passwordsave = "0";
		}
		if(passwordsave.IndexOf("1")>=0) {
			
			gamemenuobj[mlimenupos].btnpic[3*13] = gamedata.gamedatapic[124];
			
		}
		else {
			gamemenuobj[mlimenupos].btnpic[3*13] = gamedata.gamedatapic[125];
			passwordsave2 = string.Empty;
			PlayerPrefs.SetString("passwordsave2", string.Empty);
			PlayerPrefs.Save();
		}
		
		Debug.Log("loadpasswordsave openmode:"+openmode+",passwordsave:"+passwordsave+",passwordsave2:"+passwordsave2);
		
		if(openmode>0 && passwordsave2.Length>0) {
			gamemenuobj[mlimenupos].labelstr[33] = passwordsave2;
		}
	}
	
	
	public static string getnowtimezonstr() {
		int getlanguagepos = languagepos;
		/// 顯示語系-1英文,0簡中,1繁中,2日文,3馬來文,4泰國文
		if(languagepos==0)	{
			getlanguagepos = 1;
		}
		if(languagepos==1)	{
			getlanguagepos = 0;
		}
		Debug.Log("timezonepos:"+timezonepos+","+timezonestr[timezonepos * 3 + getlanguagepos]);
		return timezonestr[timezonepos * 3 + getlanguagepos];
	}
	
	public static void settimezonemenu() {
		int mlimenupos = 26;
		int j;
		
		gamemenuobj[mlimenupos].labarbegindatapos = 20;
		gamemenuobj[mlimenupos].labarbegindatas = timezones + 2;
		gamemenuobj[mlimenupos].menutype = 1;
		
		gamemenuobj[mlimenupos].labelfontsize[20] = 26;		
		gamemenuobj[mlimenupos].labarviewrect = new Rect(10,195 , gamedata.standardResolutionX - 20,600);
		
		int datapos = 0;
		
		///時區
		int getlanguagepos = languagepos;
		/// 顯示語系-1英文,0簡中,1繁中,2日文,3馬來文,4泰國文
		if(languagepos==0)	{
			getlanguagepos = 1;
		}
		if(languagepos==1)	{
			getlanguagepos = 0;
		}
		
		for(j = 0;j < (timezones+2);j++) {
			datapos = gamemenuobj[mlimenupos].labarbegindatapos+j;
			gamemenuobj[mlimenupos].labelrect[datapos] = new Rect(10, gamemenuobj[mlimenupos].labarviewrect.y+j*40, gamedata.standardResolutionX - 60, 40);							
			if(j == (timezones+1)) {
				gamemenuobj[mlimenupos].labelstr[datapos] = string.Empty;				
			}
			else if(j == 0) {
				gamemenuobj[mlimenupos].labelstr[datapos] = string.Empty;																			
			}
			else {
				gamemenuobj[mlimenupos].labelstr[datapos] = string.Empty+timezonestr[(j-1) * 3 + getlanguagepos];								
			}
			gamemenuobj[mlimenupos].labelcolor[datapos] = Color.white;
			gamemenuobj[mlimenupos].labelfontsize[datapos] = 26;
			gamemenuobj[mlimenupos].btnrect[datapos] = new Rect(10, gamemenuobj[mlimenupos].labarviewrect.y+j*40, gamedata.standardResolutionX - 60, 40);											
			gamemenuobj[mlimenupos].btnpic[datapos*3] = gamedata.gamedatapic[0];	
		}
		
		gamemenuobj[mlimenupos].labarallrect = new Rect(10, gamemenuobj[mlimenupos].labarviewrect.y, gamedata.standardResolutionX - 60, (timezones+1)*40);
		gamemenuobj[mlimenupos].labarscalerect = new Rect(0, gamemenuobj[mlimenupos].labarviewrect.y, 0, 600);
		
		
		gamemenuobj[mlimenupos].labelcolor[gamemenuobj[mlimenupos].labarbegindatapos+1+timezonepos] = Color.yellow;
	}
	
	public static void loadtimezonestr() {
		TextAsset timezonetext = Resources.Load("timezone") as TextAsset; 
		if (timezonetext == null) {
			return; 			
		}
		int linelen;
		int j;
		int needcolumn = 3;
		string strSplit = "\r\n";
		char[] charSplit = strSplit.ToCharArray();		
		Debug.Log("timezonetext.text:"+timezonetext.text);
		foreach(string line in timezonetext.text.Split(charSplit)) {
			if(line.Length < needcolumn-1) {
				continue;
			}			
			string[] rowInfo = line.Split(",".ToCharArray());			
			if(rowInfo == null || rowInfo.Length < needcolumn) {
				continue;
			}									
			for(j=0;j<needcolumn;j++) {
				timezonestr.Add(rowInfo[j]);
			}
			timezones += 1;			
		}
	}
	
	public static string getverurl() {
		
		string ostype = "BW";
        if (bossmode > 0)
        {
			ostype = "BA";						
        }
        else
        {
            ostype = "UA";
		}

		string datestr2 = string.Empty + DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + " " + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second;
		
		string uploadstr = "/workdacar/" + ostype + "/getveridstr.php?" + datestr2;
		
		return uploadstr;
	}
	
	public static void DrawVerStr() {
		GUI.skin.label.fontSize = 20;
		GUI.contentColor = Color.white;
		GUI.skin.label.alignment = TextAnchor.UpperLeft;		
		Rect verrect =	new Rect(5, 90 , gamedata.standardResolutionX,gamedata.standardResolutionY);
		string specverstr = string.Empty;
		if(MapScreen.isspecver==1) {
			specverstr = "_S1";
		}
		else if(MapScreen.isspecver==2) {
			specverstr = "_Lite";
		}
		if(bossmode > 0)
        {
			GUI.Label(verrect,bossandroidver+specverstr);									
        }
        else
        {
			GUI.Label(verrect,userandroidver+specverstr);			
		}
	}
	
	public static int checktimeerror() {
		
		DateTime loctime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
        if (servertime2 != 0)
        {
            double timediff = gametime.nowgametime - servertime2;            
            DateTime gotnowtime = servertime.AddSeconds(timediff);
                   return (int)Mathf.Abs((float)loctime.Subtract(gotnowtime).TotalSeconds);
        }
		
	  	return -1;
	}

	
	public static double GetGPSLenM(double lat1, double lng1, double lat2, double lng2)    
	{
		double dInt = 0;
        
        CoordinateUtility doit = new CoordinateUtility();        
        dInt = doit.GetDistance_Google(lat1, lng1, lat2, lng2) * 1000;

		return dInt;
	}

}
