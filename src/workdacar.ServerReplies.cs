/*
 * Polls two downloads each time it runs and turns a finished server reply into state changes,
 * messages and screen rebuilds. An ad request is read first: its ';' fields set the ad step, the
 * wait time and the texture. The main reply is then dispatched on RunWwwOpId. A reply containing
 * "userall" is split on '&' into pieces that are decoded one at a time from userallrecvstr2. Most
 * branches write a message into the MapScreen fields and reset RunWwwOpId and RunWwwOpId2 to 0,
 * which ends the pending request. Data replies are decoded, stored through gamedata2, and then
 * used to pick the screen to rebuild and the next record type in needrecordtypedata.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;



public partial class workdacar : MonoBehaviour {



	/// <summary>
	/// Takes no arguments and works only through static fields. An empty string from checkwwwfinish
	/// is treated as "not finished yet", so calling this every frame is harmless until a reply
	/// arrives.
	/// </summary>
	private static void decodewww()
	{
		int tempi;
		// The ad request is checked only while no "userall" batch is being consumed and an ad
		// request object exists. advrenewtime is stamped on every finished ad reply, whatever
		// advop holds.
		if (userallrecvstr.Length==0 && advwwwobj!=null) {
			string tempstr1=advwwwobj.checkwwwfinish();
			if (tempstr1.Length>0) {
				Debug.Log("1decodewww advop:"+advop+","+advwwwobj.loadtexture);
				advrenewtime=gametime.nowgametime;
				// advop 1 resets to 0 first, so a reply with a single field ends the ad step. For
				// example, "a;b;45" sets advop to 3 and advwaittime to 45. "a;b" sets advop to 3
				// and leaves advwaittime unchanged. "a;b;x" or "a;b;0" gives 60, because TryParse
				// writes 0 on failure and the check below replaces any value of 0 or less.
				if (advop==1) {
					advop=0;
					advrenewstr=tempstr1.Split(";"[0]);
					if (advrenewstr!=null) {
						if (advrenewstr.Length>=2) {
							advop=3;
						}
						if (advrenewstr.Length>=3) {
							int.TryParse(advrenewstr[2], out advwaittime);
							Debug.Log("advwaittime:"+advwaittime);
							if (advwaittime<=0) advwaittime=60;
						}
					}
				}
				// advop 4 follows a texture download. runwwwbyte is reset, and advtexture is
				// replaced only when a texture actually loaded, so a failed load keeps the
				// previous image. GC.Collect runs after the swap. The advop 1 branch above leaves
				// advop at 0 or 3, so both branches never run in one call.
				if (advop==4) {
					advwwwobj.runwwwbyte=0;
					advop=0;
					if (advwwwobj.loadtexture!=null) advtexture=advwwwobj.loadtexture;
					GC.Collect();
				}
				Debug.Log("decodewww advop:"+advop);
			}
		}
		// Without a main request object, only the ad request is serviced.
		if (WwwObject == null)
			return;
		string allstr; 
		allstr=string.Empty;
		// A reply containing "userall" starts a batch. With 12 '&' pieces, for example, RunWwwOpId
		// becomes 7, the position becomes 1 (piece 0 is skipped) and record type 101 is queued.
		// With fewer than 10 pieces the whole string falls through and is handled as one ordinary
		// reply. "userallgpsoff" anywhere in it sets userallgpsoff to 1.
		if (userallrecvstr.Length==0) {
			allstr=WwwObject.checkwwwfinish();
			if (allstr.IndexOf("userall")>=0) {
				if (allstr.IndexOf("userallgpsoff")>=0) userallgpsoff=1;
				userallrecvstr=allstr;
				userallrecvstr2=allstr.Split("&"[0]);
				if (userallrecvstr2!=null && userallrecvstr2.Length>=10) {
					RunWwwOpId=7;
					userallrecvstrpos=1;
					userallneedrecordtype=101;
					Debug.Log("userallneedrecordtype:"+userallneedrecordtype);
					// In the recursive call userallrecvstr is no longer empty, so the ad check is
					// skipped and piece 1 is read in the else branch below, all within the same
					// frame.
					decodewww();
					return;
				}
			}
		}
		else {
			// While a batch is active, the piece at userallrecvstrpos replaces the network reply.
			// This method neither advances that position nor clears userallrecvstr.
			allstr=userallrecvstr2[userallrecvstrpos];
		}
		// An unfinished download or an empty batch piece leaves all state untouched.
		if (allstr.Length==0)
			return;
		// A server-close marker shows a fixed message with mode 2000 and returns before dispatch,
		// without clearing RunWwwOpId.
		if (allstr.IndexOf("error:serverclose")>=0) {
			MapScreen.systeminfostr="伺服器忙碌,請退出程式後重新執行";
			MapScreen.systeminfomode=2000;
			Debug.Log("伺服器忙碌,請退出程式後重新執行");
			return;
		}
		// tempstr is the working copy that is decoded step by step below. tempint2 ends as the
		// index of "nodata", forced to 0, or -1. tempi1 is reused as a loop counter and a menu
		// index.
		string tempstr; 
		tempstr=allstr;
		string tempstr2; 
		tempstr2=string.Empty;
		int tempint2;
		tempint2=-1;
		int tempi1; 
		tempi1=0;
		if (RunWwwOpId!=0) {
			Debug.Log("decodewww runwwwopid:"+RunWwwOpId+",encodestr:"+allstr);
		}
		// Ops 33, 35, 36 and 37 ignore the reply body. Op 33 queues record type 102. Op 35 runs
		// the beacon check with argument 1 and then backallbeaconpoint, op 36 the wifi pair, and
		// op 37 the spec pair. Each one clears both op ids and returns.
		if (RunWwwOpId==33) {
			needrecordtypedata=102;
			RunWwwOpId=0;
			RunWwwOpId2=0;
			return;
		}
		if (RunWwwOpId==35) {
			checkbeaconpoint(1);
			backallbeaconpoint();
			Debug.Log("111ok2");
			RunWwwOpId=0;
			RunWwwOpId2=0;
			return;
		}
		if (RunWwwOpId==36) {
			checkwifipoint(1);
			backallwifipoint();
			Debug.Log("112ok2");
			RunWwwOpId=0;
			RunWwwOpId2=0;
			return;
		}
		if (RunWwwOpId==37) {
			checkspecpoint(1);
			backallspecpoint();
			Debug.Log("113ok2");
			RunWwwOpId=0;
			RunWwwOpId2=0;
			return;
		}
		
		// Op 32 reads the raw reply before any decoding. In "A;b@c;X", field 0 is shown and field
		// 1 becomes sendchangeemail. A non-empty email cancels the 10-second close timer set just
		// before it. sendchangemsg then becomes "A change to " plus menu 41 label 4 in upper case,
		// plus "X" when a third field exists. A reply with one field is shown as is; unless it
		// contains "nodata", it sets mode 1 and closes in 10 seconds.
		if (RunWwwOpId==32) {
			string[] valuestrs=allstr.Split(";"[0]);
			MapScreen.systeminfomode=1000;
			if (valuestrs!=null && valuestrs.Length>=2) {
				if (allstr.IndexOf("nodata")>=0) {
					MapScreen.systeminfostr=string.Empty+getlanguagestr(145);
					MapScreen.systeminfomode=1000;
				}
				else {
					MapScreen.systeminfostr=string.Empty+valuestrs[0];
					MapScreen.closeapptime=gametime.nowgametime+10;
					sendchangeemail=valuestrs[1];
					if (sendchangeemail.Length>0) {
						MapScreen.closeapptime=0;
						if (valuestrs.Length>=3) {
							sendchangemsg=string.Empty+valuestrs[0]+" change to "+gamemenuobj[41].labelstr[4].ToUpper()+valuestrs[2];
						}
						else {
							sendchangemsg=string.Empty+valuestrs[0]+" change to "+gamemenuobj[41].labelstr[4].ToUpper();
						}
					}
				}
			}
			else {
				MapScreen.systeminfostr=string.Empty+allstr;
				if (allstr.IndexOf("nodata")<0) {
					MapScreen.systeminfomode=1;
					MapScreen.closeapptime=gametime.nowgametime+10;
				}
			}
			RunWwwOpId=0;
			RunWwwOpId2=0;
			return; 
		}
		// For op 1, a raw "x:y" reply puts y into menu 12 label 2. Only x, the text before the
		// first ':', goes on to the decoding steps.
		if (RunWwwOpId==1) {
			string[] tempstrs=allstr.Split(":"[0]);
			if (tempstrs!=null && tempstrs.Length>=2) {
				tempstr=tempstrs[0];
				tempstr2=tempstrs[1];	
				gamemenuobj[12].labelstr[2]=tempstr2;
				
			}
			
		}
		// Every op below this point works on the decodewwwutf8str output. Op 27 shows that text
		// directly and returns.
		tempstr=decodewwwutf8str(tempstr);
		if (RunWwwOpId==27) {
			MapScreen.systeminfostr=string.Empty+tempstr;
			MapScreen.systeminfomode=1000;
			RunWwwOpId=0;
			RunWwwOpId2=0;
			return;
		}
		if (RunWwwOpId==35) {
			MapScreen.systeminfostr=string.Empty+tempstr;
			MapScreen.systeminfomode=1000;
			RunWwwOpId=0;
			RunWwwOpId2=0;
			return;
		}
		string tempstr3; 
		tempstr3=string.Empty;
		// Text longer than 500 characters is never searched for "nodata", so a long payload that
		// contains the word is still treated as data.
		if (tempstr.Length>500) tempint2=-1;
		else
		 	tempint2=tempstr.IndexOf("nodata"); 
		string tempstr4=string.Empty;
		// With no marker in the plain text, a base64 decode is tried. If the decoded text is 500
		// characters or fewer and contains "nodata", tempint2 is forced to 0 and tempstr keeps the
		// undecoded text. Otherwise tempstr becomes the decoded text. tempstr3 stays empty when
		// the marker was found in the plain text; ops 26 and 12 rely on this.
		if (tempint2<0) {
			tempstr3=StringCode.decodebase64str(tempstr);
			int tempint;
			if (tempstr3.Length>500) tempint=-1;
			else tempint=tempstr3.IndexOf("nodata");
			if (tempint<0) {
				tempstr=tempstr3;
			}
			else {
				tempint2=0;
			}
		}
		else {
			string[] tempstrs=tempstr.Split(";"[0]);
			if (tempstrs!=null && tempstrs.Length>=2) {
				tempstr4=string.Empty+tempstrs[1];
			}
			if (pushcreatecompany>0) {
				Debug.Log("pushcreatecompany:"+pushcreatecompany+",encodestr:"+tempstr);
				if (WwwObject.runwwwurl.IndexOf("addrecord102")>=0 && pushcreatecompany==6) {
					pushcreatecompany=0;
				} 
			}
		}
		int dontrecvrecord;
		dontrecvrecord=0;

		// Op 9 with "nolock" sets dontrecvrecord. This both routes the reply into the "nodata" handling
		// and keeps gamedata2.recvrecord from storing it.
		if (RunWwwOpId==9 && tempstr.IndexOf("nolock")>=0) dontrecvrecord=1;
		// Op 30 stores the record and rebuilds the sales point data, plus the sales report in user
		// mode. Because it clears RunWwwOpId, none of the op branches below match, so the call
		// effectively ends here.
		if (RunWwwOpId==30) {
			RunWwwOpId=0;
			RunWwwOpId2=0;
			Debug.Log("30 runwwwopid:"+RunWwwOpId+",encodestr:"+tempstr+",needrecordtypedata:"+needrecordtypedata);
			gamedata2.recvrecord(tempstr);
			setsalesdacarpoint();
			if (bossmode==0) {
				setusersalesreport();
			}
		}
		// For op 29, tempint2 below 0 means a real data reply. That case shows language string 52
		// and queues record type 108; a marker shows string 53. Both messages close after 3
		// seconds.
		if (RunWwwOpId==29) {
			RunWwwOpId=0;
			RunWwwOpId2=0;
			if (tempint2<0) {
				MapScreen.systeminfoclosetime=gametime.nowgametime+3;
				MapScreen.systeminfostr=getlanguagestr(52);
				MapScreen.systeminfomode=1000;
				needrecordtypedata=108;
			}
			else {
				MapScreen.systeminfoclosetime=gametime.nowgametime+3;
				MapScreen.systeminfostr=getlanguagestr(53);
				MapScreen.systeminfomode=1000;
			}
		}
		// Op 22, on success, opens a .csv address built from gamedata.workurl and
		// gamedata.getokstr applied to the raw reply, and sets openurl to 2. A marker shows a
		// fixed message instead.
		if (RunWwwOpId==22) {
			RunWwwOpId=0;
			RunWwwOpId2=0;
			if (tempint2<0) {
				MapScreen.systeminfoclosetime=gametime.nowgametime+3;
				MapScreen.systeminfostr="輸出完成:"+allstr;
				MapScreen.systeminfomode=1000;
				Debug.Log(MapScreen.systeminfostr);
				openurl=2;
				Application.OpenURL(gamedata.workurl+"/workdacar/"+gamedata.getokstr(allstr)+".csv");
			}
			else {
				MapScreen.systeminfoclosetime=gametime.nowgametime+3;
				MapScreen.systeminfostr="無訂單";
				MapScreen.systeminfomode=1000;
			}
		}
		if (RunWwwOpId==21) {
			RunWwwOpId=0;
			RunWwwOpId2=0;
			MapScreen.systeminfoclosetime=gametime.nowgametime+3;
			MapScreen.systeminfostr="設定完成";
			MapScreen.systeminfomode=1000;
		}
		// Op 20 stops here only when a marker was found; "nodata6" selects the email-mismatch
		// message. Without a marker, op 20 continues into the data group below.
		if (RunWwwOpId==20 && tempint2>=0) {
			if (tempstr.IndexOf("nodata6")>=0) {
				MapScreen.systeminfostr="認證Email與訂單Email不相同,無法處理訂單,請Email客服處理";
				MapScreen.systeminfomode=1000;
			}
			else {
 			 	MapScreen.systeminfostr="訂單已失效";
				MapScreen.systeminfomode=1000;
			}	
			RunWwwOpId=0;
			RunWwwOpId2=0;
		}
		// Ops 24 and 17 show the same fixed sent message for 3 seconds. Op 26 shows tempstr3 for
		// 10 seconds, which is empty when the marker came from the plain text.
		if (RunWwwOpId==24) {
			RunWwwOpId=0;
			RunWwwOpId2=0;
			MapScreen.systeminfoclosetime=gametime.nowgametime+3;
			MapScreen.systeminfostr="Email已送出";
			MapScreen.systeminfomode=1000;
		}
		
		if (RunWwwOpId==26) {
			RunWwwOpId=0;
			RunWwwOpId2=0;
			MapScreen.systeminfoclosetime=gametime.nowgametime+10;
			MapScreen.systeminfostr=string.Empty+tempstr3;
			MapScreen.systeminfomode=1000;
		}
		// From here on, a single else-if chain takes at most one branch per op id.
		if (RunWwwOpId==17) {
			RunWwwOpId=0;
			RunWwwOpId2=0;
			MapScreen.systeminfoclosetime=gametime.nowgametime+3;
			MapScreen.systeminfostr="Email已送出";
			MapScreen.systeminfomode=1000;
		}	
		else if (RunWwwOpId==15) {
			// For op 15, "ok:a@b" stores "a@b", the text after the first three characters. The op
			// moves to 16 instead of being cleared, so the request stays marked as busy for the
			// next step.
			if (tempstr.IndexOf("ok:")>=0) {
				forgetcreatecompanyconfirmemail=tempstr.Substring(3,tempstr.Length-3);
			}
			RunWwwOpId=16;
		}
		else if (RunWwwOpId==14) {
			// For op 14, a reply containing "ok" shows the sent message. When sendconfirmemail is
			// 2, that message is replaced by the confirm-link prompt and the flag is reset.
			RunWwwOpId=0;
			RunWwwOpId2=0;
			if (tempstr.IndexOf("ok")>=0) {
					MapScreen.systeminfoclosetime=gametime.nowgametime+3;
					MapScreen.systeminfostr="寄送完成";
					MapScreen.systeminfomode=1000;
					if (sendconfirmemail==2) {
						sendconfirmemail=0;
						MapScreen.systeminfostr="請收取email並點選連結完成認證";
					}
			}
		}
		else if (RunWwwOpId==13) {
			// For op 13, an even dobackreport steps to the next odd value and clears the export
			// file name; for example, 2 becomes 3 and 3 stays 3. Without a back report and with a
			// confirm email, the op moves to 23 rather than 0. A reply naming a .csv then rebuilds
			// monthexportfilename into a send-report request to gamedata.sendemailurl plus
			// MapScreen.dbpos. Every case resets monthexportop and monthexportrunurl.
			if (dobackreport>=1) {
				if (dobackreport%2==0) {
					dobackreport++;
					monthexportfilename=string.Empty;
				}
				Debug.Log("dobackreport:"+dobackreport);
				RunWwwOpId=0;
				RunWwwOpId2=0;
			}
			else if (selfcreatecompanyconfirmemail.Length>0) {
				RunWwwOpId=23;
				MapScreen.systeminfoclosetime=gametime.nowgametime+3;
				MapScreen.systeminfostr="Email寄送中...";
				MapScreen.systeminfomode=1000;
				if (tempstr.IndexOf(".csv")>=0) {
					monthexportfilename=gamedata.sendemailurl+MapScreen.dbpos+"/workdacar/sendreportemail.php?"+
						monthexportfilename+"&reports.example/workdacar/old/"+monthexportfilename+"&"+
						selfcreatecompanyconfirmemail;
				}
			}
			else {
				MapScreen.systeminfostr="無認證email,無法輸出";
				MapScreen.systeminfomode=1000;
				monthexportfilename=string.Empty;
				RunWwwOpId=0;
				RunWwwOpId2=0;
			}
			monthexportop=0;
			monthexportrunurl=string.Empty;
			Debug.Log("selfcreatecompanyconfirmemail:"+selfcreatecompanyconfirmemail+",runwwwopid:"+RunWwwOpId);
		}
		else if (RunWwwOpId==12) {
			// Op 12 is the company login. On a marker, a short decoded reply containing
			// "nodata100" selects the no-customer message; any other marker shows language string
			// 9.
			RunWwwOpId=0;
			RunWwwOpId2=0;
 			if (tempint2>=0) {
				MapScreen.systeminfoclosetime=gametime.nowgametime+2;
				if (tempstr3.Length<100 && tempstr3.IndexOf("nodata100")>=0) {
					MapScreen.systeminfostr="無客戶資料";
				}
				else {
					MapScreen.systeminfostr=string.Empty+getlanguagestr(9);
				}
				MapScreen.systeminfomode=1000;
			}
			else {
 			 	MapScreen.systeminfoclosetime=gametime.nowgametime+2;
				MapScreen.systeminfostr=getlanguagestr(31);
				MapScreen.systeminfomode=1000;
				// On success, the reply is split on ','. Menu 12 label 32 then chooses the path:
				// it is tested for "100" before "000", so "1000" takes the first path. The "100"
				// path moves isroot from 0 to 2, copying bosscompanyid ("empty" when blank), or
				// from 2 to 3. The "000" path sets isroot to 1. Both fill the company menu and
				// queue 105.
				bosscompanyid=string.Empty+gamemenuobj[12].labelstr[31];
				if (shownewuser!=0) shownewuser=9999;
				string[] tempstrs=tempstr.Split(","[0]);
				if (tempstrs==null || tempstrs.Length==0) {
				}
				else if (gamemenuobj[12].labelstr[32].IndexOf("100")>=0) {
					rootloginaccountid=0;
					if (isroot==0) {
						isroot=2;
						root3rootcompanyid=string.Empty+bosscompanyid;
						if (root3rootcompanyid.Length==0) root3rootcompanyid="empty";
						Debug.Log("root3rootcompanyid:"+root3rootcompanyid+",root3companyuserid:"+root3companyuserid+",root3rootaccountid:"+root3rootaccountid);
					}
					else if (isroot==2) {
						isroot=3;	
					}
					setallcompanyinfomenu(tempstrs);
					gamemenuobj[19].closetype=1;
					needrecordtypedata=105;
				}
				else if (gamemenuobj[12].labelstr[32].IndexOf("000")>=0) {
					gamemenuobj[19].closetype=1;
					oldisroot=1;
					isroot=1;
					root3rootcompanyid=string.Empty;
					setallcompanyinfomenu(tempstrs);

					needrecordtypedata=105;
				}
				else {
					gamemenuobj[19].closetype=2;
					// In the ordinary path, field 4 is the server time difference. With
					// needchecktimeerror set, 30 or more shows the clock error and returns before
					// any menu or PlayerPrefs setup. Otherwise servertime takes the local clock,
					// truncated to seconds, paired with the game time in servertime2.
					if (tempstrs.Length>=5) {
						int.TryParse(tempstrs[4], out serverduringtime);
						if (needchecktimeerror>0 && serverduringtime>=30) {
							MapScreen.systeminfoclosetime=0;
							MapScreen.systeminfomode=1000;
							MapScreen.systeminfostr="系統時間誤差過大,請設定本設備能自動校正時間";
							return;
						}
						servertime=new System.DateTime(System.DateTime.Now.Year,System.DateTime.Now.Month,System.DateTime.Now.Day,
							System.DateTime.Now.Hour,System.DateTime.Now.Minute,System.DateTime.Now.Second); 
						servertime2=gametime.nowgametime;
					}
					if (tempstrs.Length>0) {
						companyname=tempstrs[0];
					}
					// The fields fill in as far as the reply reaches. Field 0 is the name, field 1
					// is lockcompanyid, fields 2 and 3 are used only when there are at least four
					// fields, and field 5 replaces the company id only when there are at least
					// six.
					if (tempstrs.Length>1) {
						lockcompanyid=string.Empty+tempstrs[1];
 						if (tempstrs.Length>=4) {
							companyuserid=string.Empty+tempstrs[2];
							bossaccountid=string.Empty+tempstrs[3];
						}
						if (tempstrs.Length>=6) {
							gamemenuobj[12].labelstr[31]=string.Empty+tempstrs[5];
							bosscompanyid=string.Empty+gamemenuobj[12].labelstr[31];
						}
					}
					needrecordtypedata=102; //公司編號
				}
				// Boss mode saves the company id and menu 12 label 33 to PlayerPrefs, where the op
				// 1 branch reads bosslogincompanyid back.
				if (bossmode==1) {
					PlayerPrefs.SetString("bosslogincompanyid",gamemenuobj[12].labelstr[31]);
					PlayerPrefs.SetString("passwordsave2",gamemenuobj[12].labelstr[33]);
					PlayerPrefs.Save();
					Debug.Log("save bosslogincompanyid:"+gamemenuobj[12].labelstr[31]);
				}
				// webmode 0 marks the boss as logged in, closes login menu 12 and opens menu 10.
				// webmode 1 does the same login step and then opens menus according to the code in
				// menu 12 label 32.
				if (webmode==0) {
					Debug.Log("手機版老闆公司代碼:"+gamemenuobj[12].labelstr[31]+",bossaccountid:"+bossaccountid);
					bosslogin=1;
					rootmenupos=-1;
					gamemenuobj[12].closetype=2;
					gamemenuobj[10].closetype=1;
					Debug.Log("4gamemenuobj[10].closetype = 1;");
					gamemenuobj[1].closetype=2;
					Debug.Log("2gamemenuobj[1].closetype = 2;");
					
				}
 				else if (webmode==1) {  //公司登入
					bosslogin=1;
					rootmenupos=-1;
					gamemenuobj[12].closetype=2;
					if (selfcreatecompanyconfirmemail.Length>0) {
	  					gamemenuobj[1].closetype=2;
						Debug.Log("1gamemenuobj[1].closetype = 2;");
					}
					gamemenuobj[7].labelstr[13]=gamemenuobj[12].labelstr[31];
					Debug.Log("公司代碼:"+gamemenuobj[7].labelstr[13]+",selfcreatecompanyconfirmemail:"+selfcreatecompanyconfirmemail);
					if (gamemenuobj[12].labelstr[32].IndexOf("000")>=0) {
						
					}
					else if (gamemenuobj[12].labelstr[32].IndexOf("001")>=0) {
						// Code "001" opens menu 17 and closes menus 8, 10 and 9. It drops slot 104
						// only when the record list holds more than 104 entries, rebuilds the user
						// report and queues record type 104.
						gamemenuobj[17].closetype=1;
						gamemenuobj[8].closetype=2;
						gamemenuobj[10].closetype=2;
	  					gamemenuobj[9].closetype=2;
						rootmenupos=9;
						if (gamedata2.allrecord.Count>104) {
							gamedata2.allrecord[104]=null;
							GC.Collect();
						}
						setcompanyuserreport(0);
		 			 	needrecordtypedata=104;
						tempi1=9;
						gamemenuobj[tempi1].btnstr[11]="回登入畫面";
					}
					else if (gamemenuobj[12].labelstr[32].IndexOf("002")>=0) {
						gamemenuobj[15].closetype=1;
						rootmenupos=12;
						tempi1=15;
					}
					else if (gamemenuobj[12].labelstr[32].IndexOf("386")>=0) {
	  				  	// Code "386" opens menu 10 and blanks menu 1 buttons 39 and 40. If no code
	  				  	// matches and menu 1 has closetype 2, login menu 12 is reopened with the
	  				  	// saved password.
	  				  	gamemenuobj[10].closetype=1;
						Debug.Log("1gamemenuobj[10].closetype = 1;");
	  					gamemenuobj[1].closetype=2;
						rootmenupos=12;
						if (isroot==0) {
							tempi1=10;
						}
						gamemenuobj[1].btnstr[39]=string.Empty;
						gamemenuobj[1].btnstr[40]=string.Empty;
					}
					else if (gamemenuobj[1].closetype==2) { //在公司註冊創公司
						gamemenuobj[12].closetype=1;
						loadpasswordsave(1);
						Debug.Log("開啟公司登入5");
						
					}
					else {
						Debug.Log("創公司1 lockcompanyid:"+lockcompanyid);
					}
					Debug.Log("lockcompanyid:"+lockcompanyid);
				// The binding label compares lockcompanyid with the company id, ignoring case, so
				// "ab12" and "AB12" count as bound. An empty lockcompanyid is always shown as
				// unbound.
				gamemenuobj[15].labelcenter[7]=1;
				gamemenuobj[15].labelrect[7]=new Rect((gamedata.standardResolutionX-100)/2,745,100,50);
				gamemenuobj[15].labelfontsize[7]=32;
				if (lockcompanyid.Length>0 && string.Compare(lockcompanyid.ToUpper(),gamemenuobj[12].labelstr[31].ToUpper())==0) {
					gamemenuobj[15].labelstr[7]="已綁定"; 

				}
				else {
					gamemenuobj[15].labelstr[7]="未綁定";
				}
				gamemenuobj[15].btnstr[7]="變更";
				gamemenuobj[15].btnpic[21]=gamedata.gamedatapic[101];

					gamemenuobj[3].labelstr[0]=companyname;
					setmenutitlename();
				}
			}
		}
		
		else if (RunWwwOpId==11) {
			// Op 11 only marks company data as received by setting getcompanydata to 2; the reply
			// body is not read.
			getcompanydata=2;
			RunWwwOpId=0;
			RunWwwOpId2=0;
		}
		else if (RunWwwOpId==1) {
			// Op 1 is the version check on a decoded "ver:diff" reply. The same 30-second clock
			// check applies here, but it sets the op to 1000 instead of 0, so the request stays
			// pending. A reply without ':' is compared as "error:" plus its text.
			RunWwwOpId=0;
			RunWwwOpId2=0;
			string tempstr6=string.Empty;
			string[] tempstrs=null;
 			if (tempstr.IndexOf(":")>=0) {
				tempstrs=tempstr.Split(":"[0]);
				if (tempstrs!=null) {
					if (tempstrs.Length>=2) {
						tempstr6=tempstrs[0];
 						int.TryParse(tempstrs[1], out serverduringtime);
						if (needchecktimeerror>0 && serverduringtime>=30) {
							MapScreen.systeminfoclosetime=0;
							MapScreen.systeminfomode=1000;
							MapScreen.systeminfostr="系統時間誤差過大,請設定本設備能自動校正時間";
							RunWwwOpId=1000;
							return;
						}
						servertime=new System.DateTime(System.DateTime.Now.Year,System.DateTime.Now.Month,System.DateTime.Now.Day,System.DateTime.Now.Hour,System.DateTime.Now.Minute,System.DateTime.Now.Second); 
						servertime2=gametime.nowgametime;
					}
				}
			}
			else {
				tempstr6="error:"+tempstr;
			}
			
			// The version part is compared with userandroidveridstr in user mode or with
			// bossandroidveridstr in boss mode. A match sets getverid to 1. A mismatch shows
			// language string 180, the received version and string 181, and sets getverid to -1.
			if ((bossmode==0 && string.Compare(userandroidveridstr,tempstr6)==0) ||
				(bossmode==1 && string.Compare(bossandroidveridstr,tempstr6)==0)) {
				getverid=1;
				// Boss mode forces webmode 1 and the company code "386", which the op 12 branch
				// reads later.
				if (bossmode==1) {
					webmode=1;
					gamemenuobj[12].labelstr[32]="386";
				}
				if (bossmode==0) {
					if (gamedata.LogInAccountType>0) { 
						gamemenuobj[3].closetype=1;
						Debug.Log("1gamemenuobj[3].closetype = 1");
					}
				} 
				else if (webmode==1) { //公司單位登入
					// pushcreatecompany 10 or more is reset to 0 and forces menu 1 to closetype 2
					// before the company login menu opens with the saved password.
					if (gamemenuobj[1].closetype==2 || pushcreatecompany>=10) {
						if (pushcreatecompany>=10) {
							pushcreatecompany=0;
							gamemenuobj[1].closetype=2;
						}
						gamemenuobj[12].closetype=1;
						loadpasswordsave(1);
						Debug.Log("開啟公司登入1");
					}
					
					gamemenuobj[12].alldontcheckbtn=0;
					// Without lockcompanyid, the company field uses label mode 40 and, in boss
					// mode, is prefilled from the saved bosslogincompanyid when one exists.
					// Otherwise the bound id fills the field.
					if (lockcompanyid.Length==0) {
						gamemenuobj[12].labelmode[31]=40;
						if (bossmode==1) {
							string tempstr5=PlayerPrefs.GetString("bosslogincompanyid");
							if (tempstr5.Length>0) {
								gamemenuobj[12].labelstr[31]=tempstr5;
							}
							Debug.Log("bosslogincompanyidstr:"+tempstr5);
						}
					}
					else {
						gamemenuobj[12].labelstr[31]=string.Empty+lockcompanyid;
					}
					gamemenuobj[12].btnstr[11]=string.Empty;
				}
			}
			else {
				if (tempstrs!=null) 
				MapScreen.systeminfostr=string.Empty+getlanguagestr(180)+tempstrs[0]+getlanguagestr(181);
				else
				MapScreen.systeminfostr=string.Empty+getlanguagestr(180)+tempstr+getlanguagestr(181);
				MapScreen.systeminfomode=1000;
				getverid=-1;
			}
		}
		else if (RunWwwOpId==2) {
					// For op 2, the first ';' field becomes userrulestr, which is set to null when
					// the second field has at most one character. A reply without ';' is kept
					// whole.
					RunWwwOpId=0;
					RunWwwOpId2=0; 
					if (tempstr.IndexOf(";")>=0) {
						rulestrs=tempstr.Split(";"[0]);
						if (rulestrs!=null) {
							userrulestr=string.Empty+rulestrs[0];
							if (rulestrs[1]==null || rulestrs[1].Length<=1) userrulestr=null;
						}
					}
					else {
						userrulestr=string.Empty+tempstr;
					}
					Debug.Log("使用者規範文字:"+userrulestr);
					
				}
				else if (RunWwwOpId==3) {
					// For op 3, a marker or an empty decoded id shows an error. Otherwise the id
					// is upper-cased, shown on menu 7 label 11 and saved under "userid".
					RunWwwOpId=0;
					RunWwwOpId2=0;
					if (tempint2>=0) {
						MapScreen.systeminfostr="使用者代碼錯誤";
						MapScreen.systeminfomode=1000;
					}
					else {
						userid=string.Empty+tempstr;
						Debug.Log("userid:"+userid);
						if (userid.Length>0) { 
							userid=userid.ToUpper();
							gamemenuobj[7].labelstr[11]=string.Empty+userid;
							PlayerPrefs.SetString("userid",userid);
							PlayerPrefs.Save();
						}
						else {
							MapScreen.systeminfoclosetime=gametime.nowgametime+2;
							MapScreen.systeminfostr="使用者代碼錯誤";
							MapScreen.systeminfomode=1000;
						}
					}
				}
				else if (RunWwwOpId==4) {
					RunWwwOpId=0;
					RunWwwOpId2=0;
					MapScreen.systeminfoclosetime=gametime.nowgametime+2;
					MapScreen.systeminfostr="問題或建議:"+tempstr;
					MapScreen.systeminfomode=1000;
				}
				else if (RunWwwOpId==6) {
					// For op 6, a marker at index 0 to 2 means there are no names to store. Either
					// way, maxrecordtype only rises to the largest recordtype in allrecordname;
					// for example, types 101, 105 and 103 give 105 when the current value is
					// lower.
					RunWwwOpId=0;
					RunWwwOpId2=0;
					if (tempint2>=0 && tempint2<=2) {
						Debug.Log("nodata:"+tempint2);
					}
					else {
						Debug.Log("收到欄位名稱");
						gamedata2.recvrecordname(tempstr);
						Debug.Log("收到欄位名稱end");
					}
					if (gamedata2.allrecordname.Count>0) {
						recordnameclass tempclass=null;
						for (tempi1=0;tempi1<gamedata2.allrecordname.Count;tempi1++) {
							tempclass=gamedata2.allrecordname[tempi1];
							if (tempclass.recordtype>maxrecordtype) {
								maxrecordtype=tempclass.recordtype;
								Debug.Log("maxrecordtype:"+maxrecordtype+",bossaccountid:"+bossaccountid);
							}
						}
					}
				}
				else if (RunWwwOpId==5 || RunWwwOpId==7 || RunWwwOpId==8 || RunWwwOpId==9 || RunWwwOpId==10
						 || RunWwwOpId==18 || RunWwwOpId==19 || RunWwwOpId==20 
					) {
					// The data ops split two ways. A marker at index 0 to 2, or dontrecvrecord,
					// takes the no-data path. Any other reply is stored. A marker found at index 3
					// or later, as in "abcnodata", still counts as data.
					int tempint=0;
					int tempint6=0;
					if ((tempint2>=0 && tempint2<=2) || dontrecvrecord==1) {
						Debug.Log("nodata:"+tempint2+",runwwwopid:"+RunWwwOpId);
						
						{
							if (tempint2>=0) {
								// A no-data reply moves pushcreatecompany from 3 or 6 to 4.
								if (pushcreatecompany==3 || pushcreatecompany==6) {
									pushcreatecompany=4;
			               			Debug.Log("準備建立公司bossaccountid:"+bossaccountid+",selfcreatecompanyconfirmemail:"+selfcreatecompanyconfirmemail);
								}

								// Op 7 with no data rebuilds the month-note menu. In boss mode
								// with menu 50 open, it also shows language string 214 for 5
								// seconds.
								if (RunWwwOpId==7) {
									setusermonthnotemenu();
									if (bossmode==1 && gamemenuobj[50].closetype==1) {
									MapScreen.systeminfoclosetime=gametime.nowgametime+5;
									MapScreen.systeminfostr=string.Empty+getlanguagestr(214);
										MapScreen.systeminfomode=1000;
									}
								}
								// Op 8 reports that no company matched the entered code, or the
								// full-users message when the reply says "companyusersfull". The
								// entered code is then cleared.
								if (RunWwwOpId==8) { //公司代碼找不到
									MapScreen.systeminfomode=1000;
									MapScreen.systeminfostr="無此公司資料=>"+gamemenuobj[7].labelstr[13];
									if (tempstr.IndexOf("companyusersfull")>=0) {
										MapScreen.systeminfostr=getlanguagestr(131);
									}
 									gamemenuobj[7].labelstr[13]=string.Empty;

								}

								// For op 5, the unknown-email message uses the entered text only
								// when it contains '@', and is skipped when MapScreen.isspecver is
								// set. In boss mode, menu 1 stays open (closetype 1) only while no
								// boss account id is known.
								if (RunWwwOpId==5) { //Email不存在
									if (MapScreen.isspecver==0) {
										MapScreen.systeminfomode=1000;
										MapScreen.systeminfostr=string.Empty+gamemenuobj[1].labelstr[33]+getlanguagestr(130);
										if (gamemenuobj[1].labelstr[33].IndexOf("@")<0) {
											MapScreen.systeminfostr="Email"+getlanguagestr(130);
										}

									}
									gamemenuobj[1].labelstr[33]=string.Empty;
		               			    Debug.Log("bossaccountid:"+bossaccountid);
									if (bossmode>0 ) {
										if (bossaccountid.Length==0) {
											gamemenuobj[1].closetype=1;	
										}
										else {
											gamemenuobj[1].closetype=2;
											Debug.Log("3gamemenuobj[1].closetype = 2;");
										}
									}
								
									sendconfirmemail=0;
									docompanybind=0;
								}
							}
							if (bossmode==1 && bossaccountid.Length!=0 && RunWwwOpId==7 && getrecordstep==103 && selfcreatecompanyid.Length!=0 ) {
								gamemenuobj[12].btnpic[18]=null;


								for (tempi1=0;tempi1<100;tempi1++) {
									Debug.Log("login:"+getrecordstep);
								}
 							}
							// A boss with no account and no own company, on op 7 at step 103,
							// loses menu 15 button 7 and picture 21.
							if (bossmode==1 && bossaccountid.Length==0 && RunWwwOpId==7 && getrecordstep==103 && selfcreatecompanyid.Length==0) {
								tempint=15;
								gamemenuobj[tempint].btnstr[7]=string.Empty;
								gamemenuobj[tempint].btnpic[21]=null;
							}
							else if (RunWwwOpId==9 ) {
								
								// For op 9, "nodata3" means the day's punch limit is reached.
								// Which language string is shown depends on a pending sales punch
								// (absdacar42btnid), menu 18 being open, boss mode, or "nodata32",
								// in that order.
								if (tempstr.IndexOf("nodata3")>=0) { //本日已打超過3次
									Debug.Log("encodestr:"+tempstr);
									if (absdacar42btnid>0) {
										MapScreen.systeminfostr="業務打卡次數已滿";
										MapScreen.systeminfostr=string.Empty+getlanguagestr(191);
										
										absdacar42btnid=0;
									}
									else if (gamemenuobj[18].closetype==1) {
										doaddvacation=0;
										MapScreen.systeminfostr="當日休假已大於3次";
										MapScreen.systeminfostr=string.Empty+getlanguagestr(192);
									}
									else {
										MapScreen.systeminfostr="1本日打卡已大於3次";
										if (bossmode==1) {
										MapScreen.systeminfostr=string.Empty+getlanguagestr(189);
										}
										else if (tempstr.IndexOf("nodata32")>=0) {
											MapScreen.systeminfostr=string.Empty+getlanguagestr(200);
										}
 										else {
										MapScreen.systeminfostr=string.Empty+getlanguagestr(190);
										}
									}
									if (gamemenuobj[35].closetype==1 ) {
										doaddvacation=0;

									}
									
									MapScreen.systeminfomode=1000;
								}
								else if (tempstr.IndexOf("nolock")>=0) {
									// "nolock" clears lockcompanyid just before the label check,
									// so that check always yields the unbound text.
									MapScreen.systeminfoclosetime=gametime.nowgametime+2;
									MapScreen.systeminfostr="未綁定無法代打卡!!";
									MapScreen.systeminfomode=1000;
									lockcompanyid=string.Empty;  
										tempint=15;
										if (lockcompanyid.Length>0 && string.Compare(lockcompanyid.ToUpper(),gamemenuobj[12].labelstr[31].ToUpper())==0) {
											gamemenuobj[tempint].labelstr[7]="已綁定"; 

										}
										else {
											gamemenuobj[tempint].labelstr[7]="未綁定";
										}
									}
  				  				else {
					  				// For op 9 with no limit or lock marker, a dacarshowmsg
					  				// without "班", with RunWwwOpId2 at 0, and containing "休", "假"
					  				// or ':' takes the leave, arrive or leave-site path. Anything
					  				// else falls to the ordinary punch handling below.
					  				Debug.Log("1:"+dacarshowmsg+",doaddvacation:"+doaddvacation+",runwwwopid:"+RunWwwOpId+","+tempstr);
									int vacationdone=0;
									if (dacarshowmsg.IndexOf("班")<0 && RunWwwOpId2==0) {
										if (dacarshowmsg.IndexOf("休")>=0 || dacarshowmsg.IndexOf("假")>=0 || dacarshowmsg.IndexOf(":")>=0) {
											doaddvacation=0;
											MapScreen.systeminfomode=1000;
											if (absdacar42btnid>0 || dacarshowmsg.IndexOf("到達")>=0 || dacarshowmsg.IndexOf("離開")>=0) {
												MapScreen.systeminfostr=string.Empty+getlanguagestr(127)+" "+dacarshowmsg;
												// The arrive and leave labels read the second ';'
												// field of the reply, when the reply holds one.
												string[] tempstrs2=tempstr.Split(";"[0]);
												// The sales point text comes from
												// getsalesdacarpoint(salesmaxgpslen). Arrive updates
												// menu 42 label 3 and "saleslastarrive"; any other
												// sales punch updates label 4 and "saleslastleave".
												if (tempstrs2!=null && tempstrs2.Length>=2) {
													string tempstr8=getsalesdacarpoint(salesmaxgpslen);
													if (dacarshowmsg.IndexOf("到達")>=0 || dacarshowmsg.IndexOf("arrive")>=0) {
													gamemenuobj[42].labelstr[3]=string.Empty+tempstrs2[1]+"\r\n"+tempstr8+" "+getsalesdacarpointlastname;
														Debug.Log("2gamemenuobj[42].labelstr[3]:"+gamemenuobj[42].labelstr[3]);
													PlayerPrefs.SetString("saleslastarrive",gamemenuobj[42].labelstr[3]);
													PlayerPrefs.Save();
													}
													else {
														gamemenuobj[42].labelstr[4]=string.Empty+tempstrs2[1]+"\r\n"+tempstr8+" "+getsalesdacarpointlastname;
													Debug.Log("gamemenuobj[42].labelstr[4]:"+gamemenuobj[42].labelstr[4]);
													PlayerPrefs.SetString("saleslastleave",gamemenuobj[42].labelstr[4]);
													PlayerPrefs.Save();
													}
												}
					  							// With a pending camera message, a confirm email,
					  							// DoCameryDaCar above 0 and a screenshot, the punch
					  							// message is appended to WebCam.messagestr.
					  							// WebCam.emailto is set to the confirm email and
					  							// sendworkdacar to 1.
					  							if (WebCam.messagestr.Length>0 && selfcreatecompanyconfirmemail.Length>0) {
						  							Debug.Log("DoCameryDaCar:"+DoCameryDaCar);
						  							if (DoCameryDaCar>0 && WebCam.Screenshot!=null) {
															WebCam.emailto=string.Empty+selfcreatecompanyconfirmemail;
															if (WebCam.takecamquestionstr.Length>0) {
																MapScreen.systeminfostr+="\r\n"+"手勢題目:"+WebCam.takecamquestionstr;
															}
															WebCam.messagestr+=MapScreen.systeminfostr;
															WebCam.sendworkdacar=1;
															Debug.Log("照相打卡 WebCam.messagestr:"+WebCam.messagestr);
							 			   			}
						  				
	
												}

											}
											else {
												MapScreen.systeminfostr=string.Empty+getlanguagestr(105)+" "+dacarshowmsg;
											}
											vacationbtnid2=vacationbtnid;
											MapScreen.systeminfopushbtnmode=0;
											Debug.Log("vacationbtnid2:"+vacationbtnid2);
											// A boss with menu 35 open queues record type 103 and
											// sets doaddvacation to 3, which triggers the record
											// 103 refresh at the end. A user's sales punch queues
											// 109 instead.
											if (bossmode>0) {
												if (gamemenuobj[35].closetype==1 ) {
													needrecordtypedata=103;
													doaddvacation=3;
													vacationbtnid2=0;
												}
											}
											else if (absdacar42btnid>0 || dacarshowmsg.IndexOf("到達")>=0 || dacarshowmsg.IndexOf("離開")>=0) {
												needrecordtypedata=109;
												absdacar42btnid=0;
												Debug.Log("absdacar42btnid = 0");
											}
											
											vacationdone=1;
										}
										
									}
									if (vacationdone==0) {
									if (doaddvacation==0) {
										// The punch time comes from tempstr4 or, failing that,
										// from the reply's second ';' field. Language string 110
										// is used when menu 9 is open and 109 otherwise.
										if (tempstr4.Length==0) {
											Debug.Log("nodatatime2:"+tempstr);
											string[] tempstrs2=tempstr.Split(";"[0]);
											if (tempstrs2!=null && tempstrs2.Length>=2) {
												tempstr4=string.Empty+tempstrs2[1];
												Debug.Log("nodatatime2:"+tempstr4);
											}
										}
										if (gamemenuobj[9].closetype==1) {
											MapScreen.systeminfostr=string.Empty+getlanguagestr(110)+" "+dacarshowmsg+tempstr4;//"下班打卡完成";
											Debug.Log("dacarshowmsg:"+dacarshowmsg+",nodatatime:"+tempstr4);
											if (gamemenuobj[36].closetype!=1 && bossmode==1) {
												abstomenu9=1;
												Debug.Log("abstomenu9 = 1");
											}
										}
 										else {
											MapScreen.systeminfostr=string.Empty+getlanguagestr(109)+" "+dacarshowmsg+tempstr4;
										}
										if (bossmode==1 && gamemenuobj[36].closetype!=1) {
											abstomenu9=1;
										}
										if (bossmode==0) {
											Debug.Log("nodatatime:"+tempstr4+",dacarshowmsg:"+dacarshowmsg);
											int tempint5=0;
 											// tempint5 decides whether the shift time is saved
 											// locally. It stays 0 without a camera message. With
 											// one, it returns to 0 only when menu 7's user id
 											// starts with menu 9's, compared in upper case; for
 											// example, "AB12" against "AB" saves the time, and
 											// "CD12" does not.
 											if (WebCam.messagestr.Length>0 && selfcreatecompanyconfirmemail.Length>0) {
												tempint5=1;
												Debug.Log("DoCameryDaCar:"+DoCameryDaCar);
												if (DoCameryDaCar>0 && WebCam.Screenshot!=null) {
														WebCam.emailto=string.Empty+selfcreatecompanyconfirmemail;
															if (WebCam.takecamquestionstr.Length>0) {
																MapScreen.systeminfostr+="\r\n"+"手勢題目:"+WebCam.takecamquestionstr;
															}
														
														WebCam.messagestr+=MapScreen.systeminfostr;
														WebCam.sendworkdacar=1;
														Debug.Log("照相打卡 WebCam.messagestr:"+WebCam.messagestr);
							 			   			}
														Debug.Log("7:"+gamemenuobj[7].labelstr[11].ToUpper()+",9:"+gamemenuobj[9].labelstr[11].ToUpper());
														if (gamemenuobj[7].labelstr[11].ToUpper().IndexOf(gamemenuobj[9].labelstr[11].ToUpper())==0) {
															tempint5=0;
														}
						  				
	
												}
												Debug.Log("daida:"+tempint5);
												if (tempint5==0) {
													string tempstr7=string.Empty;
					  								// The first match wins. Language string 58 or 59
					  								// followed by A, B or C maps to keys work0 to work5
					  								// and menu 3 labels 20 to 25; for example, string 58
					  								// plus "B" gives work2 and label 22.
					  								if (dacarshowmsg.IndexOf(string.Empty+getlanguagestr(58)+"A")>=0) {
														tempstr7="work0";gamemenuobj[3].labelstr[20]=string.Empty+tempstr4;
													}
													else if (dacarshowmsg.IndexOf(string.Empty+getlanguagestr(59)+"A")>=0) {
														tempstr7="work1";gamemenuobj[3].labelstr[21]=string.Empty+tempstr4;
													}
													else if (dacarshowmsg.IndexOf(string.Empty+getlanguagestr(58)+"B")>=0) {
														tempstr7="work2";gamemenuobj[3].labelstr[22]=string.Empty+tempstr4;
													}
													else if (dacarshowmsg.IndexOf(string.Empty+getlanguagestr(59)+"B")>=0) {
														tempstr7="work3";gamemenuobj[3].labelstr[23]=string.Empty+tempstr4;
													}
													else if (dacarshowmsg.IndexOf(string.Empty+getlanguagestr(58)+"C")>=0) {
														tempstr7="work4";gamemenuobj[3].labelstr[24]=string.Empty+tempstr4;
													}
													else if (dacarshowmsg.IndexOf(string.Empty+getlanguagestr(59)+"C")>=0) {
														tempstr7="work5";gamemenuobj[3].labelstr[25]=string.Empty+tempstr4;
													}
													
													if (tempstr7.Length>0) {
														PlayerPrefs.SetString(tempstr7,tempstr4);
														PlayerPrefs.Save();
													}
												}
											}
										
									}
									else if (doaddvacation==1) {
										// doaddvacation 1 reports a finished leave. Value 2 shows
										// language string 107 and presses menu 18 button 1; in
										// boss mode with menu 35 open it takes the same 103 route
										// as above.
										doaddvacation=0;
										MapScreen.systeminfomode=1000;
 										MapScreen.systeminfostr=string.Empty+getlanguagestr(105)+" "+dacarshowmsg;
										vacationbtnid2=vacationbtnid;
										MapScreen.systeminfopushbtnmode=0;
										Debug.Log("vacationbtnid2:"+vacationbtnid2);
									}
									else if (doaddvacation==2) {
										doaddvacation=0;
										MapScreen.systeminfomode=1000;
										MapScreen.systeminfostr=string.Empty+getlanguagestr(107);
										gamemenuobj[18].pushbtnid=1;
										vacationbtnid2=vacationbtnid;
										MapScreen.systeminfopushbtnmode=0;
										Debug.Log("vacationbtnid2:"+vacationbtnid2);
										if (bossmode>0 && gamemenuobj[35].closetype==1) {
											needrecordtypedata=103;
											doaddvacation=3;
											vacationbtnid2=0;
										}
									}
									}
									if (absdacar42btnid>0) {
										absdacar42btnid=0;
										Debug.Log("absdacar42btnid = 0");
									}
									MapScreen.systeminfomode=1000;
								}
							}
						}	
						// For op 10 with no data, the message depends on the pending URL,
						// "delrecord" or "addrecord104". With neither, the previous message text
						// stays. The company user report is rebuilt in every case.
						if (RunWwwOpId==10) {
							MapScreen.systeminfoclosetime=gametime.nowgametime+2;
							if (WwwObject.runwwwurl.IndexOf("delrecord")>=0) {
								MapScreen.systeminfostr="刪除完成";
							}
							else if (WwwObject.runwwwurl.IndexOf("addrecord104")>=0) {
								MapScreen.systeminfostr="無法加入";
							}
							Debug.Log("wwwobj.runwwwurl:"+WwwObject.runwwwurl);
							MapScreen.systeminfomode=1000;
							setcompanyuserreport(0);
						}
						RunWwwOpId=0;
						RunWwwOpId2=0;
					}
					else {
						// tempint holds the record type whose screen is rebuilt below. The batch
						// type takes priority, then op-specific values, then the pending
						// needrecordtypedata, then getrecordstep minus 1.
						Debug.Log("runwwwopid:"+RunWwwOpId+",encodestr:"+tempstr+",needrecordtypedata:"+needrecordtypedata+",dontrecvrecord:"+dontrecvrecord);
						if (dontrecvrecord==0) {
		 					Debug.Log("recvrecord encodestr:"+tempstr);
							// Data replies are stored through gamedata2.recvrecord unless dontrecvrecord
							// blocks it. tempint then picks which screen is rebuilt from the
							// stored records.
							gamedata2.recvrecord(tempstr);
							if (userallneedrecordtype==112) {
								debugstr="112:allrecord.Count:"+gamedata2.allrecord.Count;
							}
						}
						// The batch type is used once and then cleared. Later batch pieces
						// therefore choose their screen through needrecordtypedata, which it was
						// copied into.
						if (userallneedrecordtype>0) {
							needrecordtypedata=userallneedrecordtype;
							tempint=userallneedrecordtype;
							Debug.Log("needrecordtype:"+tempint+",runwwwopid:"+RunWwwOpId);
							userallneedrecordtype=0;
						}
						// The success messages map ops to record types: 20 gives 102, 19 gives
						// 106, 18 gives 105, 5 (login) gives 102 and 10 gives 104.
						if (RunWwwOpId==20) {
							MapScreen.systeminfostr="處理訂單完成"; 
							MapScreen.systeminfomode=1000;
							tempint=102;
						}
						else if (RunWwwOpId==19) {
							MapScreen.systeminfostr="新增訂單完成"; 
							MapScreen.systeminfomode=1000;
							tempint=106;
						}
						else if (RunWwwOpId==18) {
							MapScreen.systeminfostr="新增商品完成"; 
							MapScreen.systeminfomode=1000;
							tempint=105;
						}
						else if (RunWwwOpId==5) { //登入
							tempint=102;
							if (bossmode==0) {
								gamemenuobj[7].labelstr[27]=string.Empty;
							}
							MapScreen.systeminfoclosetime=gametime.nowgametime+2;
							MapScreen.systeminfostr=getlanguagestr(32);
							MapScreen.systeminfomode=1000;
						}
						else if (RunWwwOpId==9) { 
							// Op 9 rebuilds the sales report (109) after a sales punch and the day
							// or month report (103) otherwise. GetLastDaCarTime is appended to
							// punch messages but not to leave messages.
							if (absdacar42btnid>0) {
							tempint=109;
							absdacar42btnid=0;
							}
							else {
							tempint=103;
							}
							Debug.Log("打卡完成");
							Debug.Log("2:"+dacarshowmsg+",doaddvacation:"+doaddvacation);
							if (dacarshowmsg.IndexOf("班")<0) {
								if (dacarshowmsg.IndexOf("休")>=0 || dacarshowmsg.IndexOf("假")>=0 || dacarshowmsg.IndexOf(":")>=0) {
									doaddvacation=0;
									MapScreen.systeminfostr="請假完成 "+dacarshowmsg; 
									gamemenuobj[18].pushbtnid=1;
								}
								else {
									MapScreen.systeminfostr="打卡完成 "+dacarshowmsg+GetLastDaCarTime();
									if (bossmode==1 && gamemenuobj[36].closetype!=1) {
										abstomenu9=1;
									}
								}
							}
							else {
								MapScreen.systeminfostr="打卡完成 "+dacarshowmsg+GetLastDaCarTime();
								if (bossmode==1 && gamemenuobj[36].closetype!=1) {
									abstomenu9=1;
								}
							}
							MapScreen.systeminfomode=1000;
						}
						else if (RunWwwOpId==10) {
							tempint=104; 
							Debug.Log("新增員工完成");
							MapScreen.systeminfoclosetime=gametime.nowgametime+2;
							MapScreen.systeminfostr=string.Empty+do104str+getlanguagestr(141);
							MapScreen.systeminfomode=1000;
						}
						else if (RunWwwOpId==8) {
							tempint=101; 
							// docompanybind 2 marks a device bind. In boss mode, when
							// bossandroidver lacks "BA 1.7.7" and a confirm email exists, a notice
							// with the phone id, user id and local time is sent through
							// WebCam.nowwebcam.SendPostEmail, but only if that object exists.
							if (docompanybind==2) {
								docompanybind=0;
								Debug.Log("執行公司綁定動作:"+docompanybind);
								if (bossandroidver.IndexOf("BA 1.7.7")<0 && bossmode==1) {
									Debug.Log("認證email:"+selfcreatecompanyconfirmemail+",nowwebcam:"+WebCam.nowwebcam);
								if (selfcreatecompanyconfirmemail.Length>0) {
									string tempstr10=string.Empty+System.DateTime.Now.Year+"-"+System.DateTime.Now.Month+"-"+System.DateTime.Now.Day+" "+
													System.DateTime.Now.Hour+":"+System.DateTime.Now.Minute+":"+System.DateTime.Now.Second;
									string tempstr9="您的打卡綁定設備被變更!\r\n變更者手機:"+MapScreen.phoneid+"\r\n變更者使用者代碼:"+gamemenuobj[7].labelstr[11].ToUpper()+"\r\n時間:"+tempstr10;
 				                   if (WebCam.nowwebcam!=null) {
										WebCam.nowwebcam.SendPostEmail(selfcreatecompanyconfirmemail,
											 "變更綁定設備通知",tempstr9,null,string.Empty); 
									}
								}
								}
							}
							else {
	               			    Debug.Log("修改完成 needrecordtype = 101");
								MapScreen.systeminfoclosetime=gametime.nowgametime+2;
								MapScreen.systeminfostr="修改完成";
								MapScreen.systeminfomode=1000;
   	   						}
   	   						// The player menu is rebuilt after any op 8 reply. Record type 102 is
   	   						// queued only when a company code has been entered.
   	   						renewplayermenu(); 
	                        if (gamemenuobj[7].labelstr[13].Length>0 ) {
	                        	needrecordtypedata=102; 
	                        }
						}
						else if (needrecordtypedata>0) {
							tempint=needrecordtypedata;
		 					Debug.Log("要求資料2 runwwwopid:"+RunWwwOpId+",needrecordtype:"+tempint);
						}
						else if (pushcreatecompany==0) {  	
							// Without a pending type and outside company creation, the screen
							// falls back to getrecordstep minus 1; step 103, for example, rebuilds
							// screen 102.
							tempint=getrecordstep-1;
							Debug.Log("要求資料1 runwwwopid:"+RunWwwOpId);
						}
		 				Debug.Log("needrecordtype:"+tempint+",runwwwopid:"+RunWwwOpId+",needrecordtypedata:"+needrecordtypedata);
						// Each record type maps to its own screens. 110 covers the sales points
						// and, for users, the sales report. 109 covers the user or boss sales
						// report, 108 the vacation list and 101 the player menu.
						if (tempint==110) {
							  setsalesdacarpoint();
							if (bossmode==0) {
								setusersalesreport();
							}
						}
						if (tempint==109) { //聯絡記錄
							if (bossmode==0) {
								setusersalesreport();
							}
							else if (bossmode>0) {
								settodaysalesreport();
							}
						}
						if (tempint==108) {
							renewvacationlistmenu();
						}
						if (tempint==101)  {
							renewplayermenu();
							if (bossmode==0) {
								Debug.Log("更新個人資料 end getrecordstep:"+getrecordstep+",maxrecordtype:"+maxrecordtype);
								// In user mode, once getrecordstep reaches maxrecordtype, tempint6
								// marks record type 104 to be queued at the end of this branch.
								if (getrecordstep>=maxrecordtype) {
 									tempint6=104;
									Debug.Log("needrecordtype2:"+tempint6);
								}
							}
						}
						// Type 102 copies the company name from menu 1 into menu 7 only after a
						// company lookup (getcompanydata above 0) whose code matches menu 7's. The
						// company menu is then rebuilt.
						if (tempint==102) {
							if (getcompanydata>0 && string.Compare(gamemenuobj[1].labelstr[31],gamemenuobj[7].labelstr[13])==0) {
								Debug.Log("將公司名稱存入:"+gamemenuobj[1].labelstr[32]+","+gamemenuobj[7].labelstr[15]);
								if (string.Compare(gamemenuobj[1].labelstr[32],gamemenuobj[7].labelstr[15])!=0) {
									gamemenuobj[7].labelstr[15]=gamemenuobj[1].labelstr[32];
								}
							}
							renewcompanymenu();
						}
						// Type 103 builds the day report when get103userid contains "班", "一" or
						// "二", and the month report otherwise; bosses also get the month vacation
						// report.
						if (tempint==103)  {
							if (get103userid.IndexOf("班")>=0 || get103userid.IndexOf("一")>=0 || get103userid.IndexOf("二")>=0) {
								settodayreport();
							}
							else {
								setusermonthreport();
							}
							if (bossmode>0) {
 								setusermonthvacationreport();
							}
						}
						if (tempint==104)  {
							Debug.Log("recv104-1");
							setcompanyuserreport(lastopenmenutype);
						}
						if (tempint==105) { //itemlist
							setitemlist();
							setstorelist();
						}
						if (tempint==106) { //orderlist
							setorderlist();
						}
						
					}
					// Pending types 111 to 113 run the beacon, wifi or spec check with argument 1
					// and the matching backall call, then are cleared. Both reply paths reach this
					// point.
					if (needrecordtypedata==111) {
						needrecordtypedata=0;
						checkbeaconpoint(1); //找到最小距離的beacon
						backallbeaconpoint();
						for (tempi=0;tempi<100;tempi++) {
							Debug.Log("111ok");
						}
					}
					if (needrecordtypedata==112) {
						checkwifipoint(1);
						backallwifipoint();
						Debug.Log("112ok");
						needrecordtypedata=0;
					}
					if (needrecordtypedata==113) {
						needrecordtypedata=0;
						checkspecpoint(1);
						backallspecpoint();
						Debug.Log("113ok");
					}
	                
					// Both op ids are cleared before the next record type is chosen, so the
					// follow-up request can start.
					RunWwwOpId=0;
					RunWwwOpId2=0;
					Debug.Log("needrecordtypedata:"+needrecordtypedata+","+doaddvacation);
					// After a boss's vacation note (type 103, menu 35 open, doaddvacation 3),
					// record 103 is deleted while 103 stays requested, so it is fetched again.
					if (bosslogin>0 && needrecordtypedata==103 && gamemenuobj[35].closetype==1 && doaddvacation==3) {
						Debug.Log("要求備註新資料 gamemenuobj[11].closetype:"+gamemenuobj[11].closetype+","+
							gamemenuobj[30].closetype
							+",gamemenuobj[11].pushbtnid:"+gamemenuobj[11].pushbtnid+",systeminfopushbtnmode:"+MapScreen.systeminfopushbtnmode);
						gamedata2.delrecord(103);
						doaddvacation=0;
						
					}
 					else if (bosslogin==1 && needrecordtypedata==102) {
						// A logged-in boss chains 102 to 104. For example, the company reply
						// leaves 104 pending, and the next 104 reply normally resets it to 0.
						needrecordtypedata=104;
	            	}
					else if (needrecordtypedata==104) {
						needrecordtypedata=0;
						if (bossmode==1) {
							// In boss mode, menu 50 is swapped for menu 10 and 102 is requested
							// again when record slot 104 exists and holds data.
							if (gamemenuobj[50].closetype==1 && gamedata2.allrecord!=null && gamedata2.allrecord.Count>=105) {
								recordclass tempclass=gamedata2.allrecord[104];
								if (tempclass!=null && tempclass.recorddata!=null && tempclass.recorddata.Count>0) {
									gamemenuobj[50].closetype=2;
									gamemenuobj[10].closetype=1;
									needrecordtypedata=102;
								}
							}
							// With company code "001" and a saved label 33, that label is cleared
							// and 102 is requested. getrecordstep moves past maxrecordtype, so the
							// step fallback above no longer drives requests.
							if (gamemenuobj[12].labelstr[32].IndexOf("001")>=0) {
								Debug.Log("001-1");
								if (gamemenuobj[12].labelstr[33].Length>0) {
									Debug.Log("001-2 102");
									gamemenuobj[12].labelstr[33]=string.Empty;
									needrecordtypedata=102;
									getrecordstep=maxrecordtype+1;
								}
							}
						}
					}
					else if (bossmode==0 && gamemenuobj[42].closetype==1 && needrecordtypedata==110) {
						// A user with menu 42 open turns a pending 110 into a fresh 109: record
						// 109 is deleted and the sales report rebuilt. Any other pending type is
						// cleared.
						gamedata2.delrecord(109);
						needrecordtypedata=109;
						setusersalesreport();
					}
 					else {
	                 	needrecordtypedata=0;
 	            	}
					
					// A pending need109data overrides the choice above with 109 while menu 42 is
					// open, and is consumed once.
					if (gamemenuobj[42].closetype==1 && need109data>0) {
						need109data=0;
				        Debug.Log("更新使用者業務報表!!");
						needrecordtypedata=109;
					}

					// The user-mode flag set in the type 101 branch wins last, queuing the company
					// user list (104).
					if (bossmode==0 && tempint6==104) {
						needrecordtypedata=104;
		           		 Debug.Log("needrecordtypedata:"+needrecordtypedata);
	           	}
  				}
			}
	}
