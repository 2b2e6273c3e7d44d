/*
 * Draws the per-frame on-screen overlay with Unity's immediate-mode GUI and validates two account
 * and store forms, all through static state shared by the partial class. DrawInfo runs from top to
 * bottom on each GUI pass: boss-mode VIP text and upgrade offers, then a row of location-source
 * icons with place labels written into two menus, then a bottom ad banner, a version string and a
 * loading spinner. Which parts appear depends on the closetype of many gamemenuobj entries, with 1
 * treated as open. CreateMember and CheckCanSaveCompany check user input and report problems by
 * setting MapScreen.systeminfostr and systeminfomode to 1000. WaitForRequest is a coroutine that
 * only logs the result of a WWW request.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class workdacar : MonoBehaviour {

public static void DrawInfo()
{
	int i=0;
	int j=0;
	int x=10;
	int y=10;
	int dodrawwifi=0;
	
	x=40;
	y=130;

	GUI.skin.label.alignment = TextAnchor.UpperLeft;
	int nowshowdialog=0;
	
	// While menu 10 is open, the VIP summary is drawn and the status icons are suppressed further
	// down.
	if(gamemenuobj[10]!=null && gamemenuobj[10].closetype==1)
	{
		nowshowdialog=1;
	}
	int showvip=0;
	
	if(bossmode==1)
	{
		if(nowshowdialog==1)
		{
			// The detailed VIP line needs bosslogin above 10 and remaining VIP days. Otherwise
			// showvip stays 0 and the shorter line below is shown instead.
			if(bosslogin>10 && companyvipdays>0)
			{
				showvip=1;
				string vipstr= string.Empty;
				
				getvipstores();

				if(DoCameryDaCar>0 || DoAddVacation>0)
				{
					// The suffix depends on the VIPType range. For example, VIPType 12 gives "
					// Pro2", and with exmode 2 it becomes " Pro2s". Below 5 there is no suffix.
					if(VIPType>=5 && VIPType<10){vipstr=" Pro";}
					else if(VIPType>=10 && VIPType<100){vipstr=" Pro2";}
					else if(VIPType>=100){vipstr=" Pro3";}
					if(exmode==2){vipstr+="s";}
				}
				
				string showstr=string.Empty+companyusers+getlanguagestr(148)+vipstr+getlanguagestr(149)+"  "+getlanguagestr(150)+companyrealusers+getlanguagestr(151)
				+companyvipdays+getlanguagestr(152);
				
				
				if(gamemenuobj[23]!=null )
				{
					// The same text is also stored in menu 23 so that menu can show it as well as
					// this label.
					gamemenuobj[23].labelstr[2]=showstr;
				}
				GUI.Label(new Rect(x,y,600,300), string.Empty+showstr);
				
				// Each drawn line moves the next one down by 40 pixels.
				y=y+40;
			}
			if(showvip==0)
			{
				showvip=1;
				string showstr=" "+getlanguagestr(150)+companyrealusers+getlanguagestr(153);
					
					if(gamemenuobj[23]!=null )
					{
						gamemenuobj[23].labelstr[2]=showstr;
					}
					GUI.Label(new Rect(x,y,600,300), showstr);
					y=y+40;
			}
		}
		
		if(gamemenuobj[23]!=null && gamemenuobj[23].closetype==1)
		{
			i=23;
			int upcountpeople=10;
			int rtdaylenmount=30;
			int monthcount=1;
			// Builds five upgrade offers. j from 0 to 3 gives 10, 20, 30 and 40 users, and j 4
			// gives 100. They are written to slots 11, 21, 31, 41 and 51.
			for(j=0; j<5; j++)
			{
				if(j<4)
				{
					upcountpeople=(j+1)*10;
				}
				else
				{
					upcountpeople=100;
				}
				
				// A tier smaller than the current user count cannot be bought, so its button text
				// is cleared.
				if(upcountpeople<companyusers)
				{
					gamemenuobj[i].labelstr[10+j*10+1]="VIP人數不可降轉,無法購買";
					gamemenuobj[i].btnstr[10+j*10+1]=string.Empty;
				}
				else
				{
					int countskuday=companyusers*companyvipdays*monthcount;
					int countskumoney=upcountpeople*rtdaylenmount*monthcount;
					// Converts the remaining user-days plus the purchased days into days at the
					// new tier size. Example: 10 users with 20 days buying the 20-user tier gives
					// (200+600)/20 = 40 days. The price is (j+1)*300, so 600 here.
					int upupvipday=(countskuday+countskumoney)/(upcountpeople*monthcount);
					
					gamemenuobj[i].btnstr[10+j*10+1]="購買";
					gamemenuobj[i].labelstr[10+j*10+1]="成為"+upcountpeople+"人VIP,期限"+upupvipday+"天\r\n大特價"+((j+1)*300)+"新台幣!";
				}
			}
		}
	}
	
	int drawstatus=0;
	dodrawwifi=0;
	// The icon row is requested when menu 42, 3 or 9 is open. The checks after this can still
	// cancel it.
	if(gamemenuobj[42]!=null && gamemenuobj[42].closetype==1)
	{
		dodrawwifi=1;
	}
	if(gamemenuobj[3]!=null)
	{
		if(gamemenuobj[3].closetype==1 || gamemenuobj[9].closetype==1)
		{
			dodrawwifi=1;
		}
	}
	if(nowshowdialog==1)
	{
		dodrawwifi=0;
	}
	for(i=5; i<8; i++)
	{
		if(gamemenuobj[i]!=null&&gamemenuobj[i].closetype==1)
		{
			dodrawwifi=0;
		}
	}
	// Both early returns skip everything below this point, including the ad, the version text and
	// the spinner. This happens before game time 3, or when any of the first 24 menu slots is
	// null.
	if(gametime.nowgametime<3)return;
	for(i=0; i<24; i++)
	{
		if(gamemenuobj[i]==null)
		{
			return;
		}
	}

	if(gamemenuobj[1].closetype==1 ){	dodrawwifi=0;}
	if(gamemenuobj[2].closetype==1){	dodrawwifi=0;}
	
	if(gamemenuobj[8].closetype==1){	dodrawwifi=0;}
	if(gamemenuobj[10].closetype==1){	dodrawwifi=0;}
	if(gamemenuobj[11].closetype==1){	dodrawwifi=0;}
	if(gamemenuobj[12].closetype==1){	dodrawwifi=0;}
	if(gamemenuobj[13].closetype==1){	dodrawwifi=0;}
	if(gamemenuobj[14].closetype==1){	dodrawwifi=0;}
	if(gamemenuobj[15].closetype==1){	dodrawwifi=0;}
	if(gamemenuobj[16].closetype==1){	dodrawwifi=0;}
	if(gamemenuobj[17].closetype==1){	dodrawwifi=0;}
	if(gamemenuobj[18].closetype==1){	dodrawwifi=0;}
	if(gamemenuobj[19].closetype==1){	dodrawwifi=0;}
	if(gamemenuobj[20].closetype==1){	dodrawwifi=0;}
	
	if(gamemenuobj[21].closetype==1){	dodrawwifi=0;}
	if(gamemenuobj[22].closetype==1){	dodrawwifi=0;}
	if(gamemenuobj[42].closetype==1){	dodrawwifi=0;}
	
	if(dodrawwifi==1)
	{
		// Only one main source icon is drawn, in the priority order beacon, wifi3, spec, gps. The
		// plain wifi icon is added after it unless wifi3 already drew that same picture. Each icon
		// moves x right by 95.
		if(nowingps || nowinwifi || nowinbeacon || nowinwifi3 || nowinspec)
		{
			if(nowinbeacon)
			{
				GUI.DrawTexture(new Rect(x,y,64,64), gamedata.gamedatapic[410]);
				x=x+95;
			}
			else if(nowinwifi3)
			{
				GUI.DrawTexture(new Rect(x,y,64,64), gamedata.gamedatapic[30]);
				x=x+95;
			}
			else if(nowinspec)
			{
				GUI.DrawTexture(new Rect(x,y,64,64), gamedata.gamedatapic[33]);
				x=x+95;
			}
			else if(nowingps)
			{
				GUI.DrawTexture(new Rect(x,y,64,64), gamedata.gamedatapic[31]);
				x=x+95;
			}
			
			if(nowinwifi3==false && nowinwifi)
			{
				GUI.DrawTexture(new Rect(x,y,64,64), gamedata.gamedatapic[30]);
				x=x+95;
			}
		}
		else
		{
			// No source is active, so the fallback icon is drawn unless menu 42 is open. x still
			// advances either way.
			if(gamemenuobj[42]==null || gamemenuobj[42].closetype!=1)
			{
				GUI.DrawTexture(new Rect(x,y,64,64), gamedata.gamedatapic[32]);
				drawstatus=1;
			}
			x=x+95;
		} 
		// nowDrawState is 1 only when the fallback no-source icon was drawn this pass.
		nowDrawState=drawstatus;
		if(bossmode==1)
		{
			GUI.DrawTexture(new Rect(x,y,64,64), gamedata.gamedatapic[33]);
			x=x+95;
		}
		
		string dropt=workdacar.getsalesdacarpoint(salesmaxgpslen);
		// Cleared first so the menu 42 line is empty when getsalesdacarpoint returns nothing.
		gamemenuobj[42].labelstr[9]=string.Empty;
		if(dropt.Length>0)
		{
			gamemenuobj[42].labelstr[9]=string.Empty+getlanguagestr(142)+" "+dropt+" "+getsalesdacarpointlastname;
		}
		if(nowinbeacon)
		{
			if(bossmode==0)
			{
				// The place label sits right after the icons, at the current x and 15 pixels
				// lower. It is written into both menu 3 slot 10 and menu 9 slot 16 so either menu
				// shows it.
				gamemenuobj[3].labelrect[10]=new Rect(x,y+15,482,66);
				gamemenuobj[3].labelstr[10]=string.Empty+getlanguagestr(223)+":"+(nowinbeaconpos+1);
				gamemenuobj[3].labelfontsize[10]=36;
				
				gamemenuobj[9].labelrect[16]=new Rect(x,y+15,482,66);
				gamemenuobj[9].labelstr[16]=string.Empty+getlanguagestr(223)+":"+(nowinbeaconpos+1);
				gamemenuobj[9].labelfontsize[16]=36;
				
				if(allbeaconpoint.Count>nowinbeaconpos
					&& allbeaconpoint[nowinbeaconpos]!=null)
				{
					// When the beacon exists in the list, the label is rebuilt as a zero-padded
					// number plus the name. For example, position 4 gives "B005" followed by the
					// beacon name.
					gamemenuobj[3].labelstr[10]="B"+string.Format("{0:000}",(nowinbeaconpos+1));

					gamemenuobj[3].labelstr[10]+=" "+allbeaconpoint[nowinbeaconpos].beaconname;

					gamemenuobj[9].labelstr[16]="B"+string.Format("{0:000}",(nowinbeaconpos+1));

					gamemenuobj[9].labelstr[16]+=" "+allbeaconpoint[nowinbeaconpos].beaconname;
				}
			}
			else
			{
				gamemenuobj[3].labelstr[10]=string.Empty;
				
				gamemenuobj[9].labelstr[16]=string.Empty;
			}
		}
		else if(nowinwifi3)
		{
			if(bossmode==0)
			{
				gamemenuobj[3].labelrect[10]=new Rect(x,y+15,482,66);
				// The wifi3 number is offset by 100, so position 0 shows as "W101".
				gamemenuobj[3].labelstr[10]="W"+(100+nowinwifi3pos+1);
				gamemenuobj[3].labelfontsize[10]=36;
				
				gamemenuobj[9].labelrect[16]=new Rect(x,y+15,482,66);
				gamemenuobj[9].labelstr[16]="W"+(100+nowinwifi3pos+1);
				gamemenuobj[9].labelfontsize[16]=36;
				
				if(allwifipoint.Count>nowinwifi3pos
					&& allwifipoint[nowinwifi3pos]!=null)
				{
					
					gamemenuobj[3].labelstr[10]+=" "+allwifipoint[nowinwifi3pos].wifiname;
					
					gamemenuobj[9].labelstr[16]+=" "+allwifipoint[nowinwifi3pos].wifiname;
				}
			}
			else
			{
				gamemenuobj[3].labelstr[10]=string.Empty;
				
				gamemenuobj[9].labelstr[16]=string.Empty;
			}
		}
		else if(nowinspec)
		{
			if(bossmode==0)
			{
				gamemenuobj[3].labelrect[10]=new Rect(x,y+15,482,66);
				gamemenuobj[3].labelstr[10]="L"+(nowinspecpos+1);
				gamemenuobj[3].labelfontsize[10]=36;
				
				gamemenuobj[9].labelrect[16]=new Rect(x,y+15,482,66);
				gamemenuobj[9].labelstr[16]="L"+(nowinspecpos+1);
				gamemenuobj[9].labelfontsize[16]=36;
				
				if(allspecpoint.Count>nowinspecpos
					&& allspecpoint[nowinspecpos]!=null)
				{
					// When the spec point exists, the "L" number is dropped and only a space and
					// the name remain.
					gamemenuobj[3].labelstr[10]=string.Empty;
					
					gamemenuobj[3].labelstr[10]+=" "+allspecpoint[nowinspecpos].specname;

					gamemenuobj[9].labelstr[16]=string.Empty;

					gamemenuobj[9].labelstr[16]+=" "+allspecpoint[nowinspecpos].specname;
				}
			}
			else
			{
				gamemenuobj[3].labelstr[10]=string.Empty;
				
				gamemenuobj[9].labelstr[16]=string.Empty;
			}
		}
		else if(nowingps || nowinwifi)
		{
			if(bossmode==0)
			{
				gamemenuobj[3].labelrect[10]=new Rect(x,y+15,482,66);
				gamemenuobj[3].labelstr[10]=string.Empty+getlanguagestr(40)+":"+(nowinareapos+1);
				gamemenuobj[3].labelfontsize[10]=36;
					
				gamemenuobj[9].labelrect[16]=new Rect(x,y+15,482,66);
				gamemenuobj[9].labelstr[16]=string.Empty+getlanguagestr(40)+":"+(nowinareapos+1);
				gamemenuobj[9].labelfontsize[16]=36;
				
				if(allcompnydacarpoint.Count>nowinareapos
					&& allcompnydacarpoint[nowinareapos]!=null)
				{
					gamemenuobj[3].labelstr[10]+=" "+allcompnydacarpoint[nowinareapos].storename;

					gamemenuobj[9].labelstr[16]+=" "+allcompnydacarpoint[nowinareapos].storename;
				}
			}
			else
			{
				gamemenuobj[3].labelstr[10]=string.Empty;
				
				gamemenuobj[9].labelstr[16]=string.Empty;
			}
		}
		else
		{
			// With no source flag set, both labels are emptied so old text does not stay.
			gamemenuobj[3].labelstr[10]=string.Empty;
			
			gamemenuobj[9].labelstr[16]=string.Empty;
		}
	}

	// The ad banner is shown by default and hidden while any listed menu is open or newmode is 1.
	int dodrawad=1;
	if(gamemenuobj[1].closetype==1 ){	dodrawad=0;}
	if(gamemenuobj[2].closetype==1){	dodrawad=0;}
	if(gamemenuobj[8].closetype==1){	dodrawad=0;}
	
	if(gamemenuobj[9].closetype==1){	dodrawad=0;}
	
	if(gamemenuobj[11].closetype==1){	dodrawad=0;}
	if(gamemenuobj[10].closetype==1){	dodrawad=0;}
	if(gamemenuobj[13].closetype==1){	dodrawad=0;}
	if(gamemenuobj[14].closetype==1){	dodrawad=0;}
	if(gamemenuobj[15].closetype==1){	dodrawad=0;}
	if(gamemenuobj[17].closetype==1){	dodrawad=0;}
	if(gamemenuobj[18].closetype==1){	dodrawad=0;}
	
	if(gamemenuobj[20].closetype==1){	dodrawad=0;}
	if(gamemenuobj[21].closetype==1){	dodrawad=0;}
	if(gamemenuobj[22].closetype==1){	dodrawad=0;}
	for(i=5; i<8; i++)
	{
		if(gamemenuobj[i].closetype==1){	dodrawad=0;}
	}
	if(newmode==1)
	{
		dodrawad=0;
	}
	if(bossmode==0)
	{
		if(gamemenuobj[3].closetype==1
			|| gamemenuobj[12].closetype==1
			|| gamemenuobj[24].closetype==1
			|| gamemenuobj[25].closetype==1)
		{
			DrawVerStr();
		}
	}
	else
	{
		
		if(gamemenuobj[3].closetype==1
			|| gamemenuobj[12].closetype==1
			|| gamemenuobj[24].closetype==1
			|| gamemenuobj[25].closetype==1
			|| gamemenuobj[46].closetype==1
			|| gamemenuobj[47].closetype==1
			|| gamemenuobj[48].closetype==1
			|| gamemenuobj[49].closetype==1
			|| gamemenuobj[50].closetype==1
)
		{
			DrawVerStr();
		}
	}

	if(dodrawad==1)
	{
		// The banner fills the bottom 128 pixels across the full standard width. advtexture is
		// used when loaded, with picture 41 as the fallback.
		Rect drect=new Rect(0,gamedata.standardResolutionY-128,gamedata.standardResolutionX,128);
		
		if(advtexture!=null)
		{
			GUI.DrawTexture(drect, advtexture);
		}
		else
		{
			GUI.DrawTexture(drect, gamedata.gamedatapic[41]);
		}
	
		if(gamemenuobj[0].CheckMobileTouch5(drect)>0)
		{
			// A tap opens the link only on the first tap or more than 2 time units after the last
			// one. The second element of advrenewstr must be non-empty.
			if(advrenewtime==0 || gametime.nowgametime-advrenewtime>2)
			{
				advrenewtime=gametime.nowgametime;
				if(advrenewstr!=null && advrenewstr.Length>=2 && advrenewstr[1].Length>0)
				{
					Application.OpenURL(advrenewstr[1]);
					openurl=2;
					Debug.Log("open adv:"+advrenewstr[1]);
				}
			}
		}
	}
	
	if(WwwObject!=null)
	{
		if(WwwObject.nowwww!=0)
		{
			// The spinner deadline is refreshed on every pass while a request or month export is
			// active. It therefore stays visible until 1 time unit after the activity stops.
			loadingtime=gametime.nowgametime;
		}
	}
	if(monthexportop>0)
	{
		loadingtime=gametime.nowgametime;
	}
	
	if(loadingtime!=0)
	{
		if(gametime.nowgametime-loadingtime<1)
		{
			int loadingframes=8;
			// Moves to the next of 8 frames every 0.05 time units and wraps back to 0.
			if(gametime.nowgametime-loadingtime2>=0.05){loadingtime2=gametime.nowgametime;loadingpos++;if(loadingpos>=loadingframes){loadingpos=0;}}
			
			if(gamedata.gamedatapic[152]==null)
			{
				// The frames are loaded once, on first need, into slots 152 to 159. With 8 frames,
				// i+1 is always below 10, so the paths run from 001c_01 to 001c_08.
				for(i=0;i<loadingframes; i++)
				
				{
					if(i+1<10)
					{
						gamedata.gamedatapic[152+i] = Resources.Load("gamedatapic/art/loading/001c_0"+(i+1) ) as Texture2D;
					}
					else
					{
						gamedata.gamedatapic[152+i] = Resources.Load("gamedatapic/art/loading/001c_"+(i+1) ) as Texture2D;
					}
				}
			}
			
			if(gamedata.gamedatapic[152+loadingpos]!=null)
			{
				GUI.DrawTexture(new Rect( (gamedata.standardResolutionX-100)/2, (gamedata.standardResolutionY-100)/2,100,100), gamedata.gamedatapic[152+loadingpos]);
			}
			else
			{
				Debug.Log("no pic loadingpos:"+loadingpos);
				// If a frame failed to load, picture 109 is drawn centred at 256 by 128 instead.
				GUI.DrawTexture(new Rect( (gamedata.standardResolutionX-256)/2, (gamedata.standardResolutionY-128)/2,256,128), gamedata.gamedatapic[109]);
			}
		}
		else
		{
			loadingpos=0;
		}
	}
}

public static void CreateMember(string emailstr)
{
	// Rejects input shorter than 5 characters or missing "@" or "." with language string 5.
	if(emailstr.Length<5 || emailstr.IndexOf("@")<0 || emailstr.IndexOf(".")<0)
	{
		MapScreen.systeminfostr=getlanguagestr(5);
		MapScreen.systeminfomode=1000;
		
		Debug.Log("CreateMember1");
	}
	else
	{
		Debug.Log("gamedata.LogInAccountType:"+gamedata.LogInAccountType+",gamedata.LogInAccountID:"+gamedata.LogInAccountID);
		// An existing account of type 0 is logged in again with this email by setting absdologin.
		// Any other case stores the email as phoneid in PlayerPrefs and flags a first-time member
		// creation.
		if(gamedata.LogInAccountType==0 && gamedata.LogInAccountID !=0 )
		{
			MapScreen.phoneid=string.Empty+emailstr;
			MapScreen.systeminfoinputstr=string.Empty;
			MapScreen.absdologin=1;
			
			Debug.Log("CreateMember2");
		}
		else
		{
			MapScreen.phoneid=string.Empty+emailstr;
			MapScreen.systeminfoinputstr=string.Empty;

			PlayerPrefs.SetString("phoneid", MapScreen.phoneid);
			PlayerPrefs.Save();
			
			Debug.Log("phoneid:"+MapScreen.phoneid);
			
			MapScreen.creatememberfirsttime=1;
			Debug.Log("CreateMember3");
		}
	}
}
/// <summary>
/// Returns 1 when the store form in menu 1 passes every check, or 0 after writing an error message.
/// i is fixed at 1, so gamemenuobj[i] is also menu 1.
/// </summary>
public static int CheckCanSaveCompany()
{
	int i=1;

	int successmode=1;
	
	// These steps only apply when no store id exists yet, which means a new store is being
	// created.
	if(selfcreatecompanyid.Length==0)
	{
		//REMARKS 建立新店家
		//no storeinfo
		successmode=1;
		//check email
		int taxidval=0;
		// Field 33 is filled from field 37 when it is empty. Field 37 is then set to match field
		// 33, so both hold the same email.
		if(gamemenuobj[i].labelstr[33].Length==0 && gamemenuobj[1].labelstr[37].Length>0)
		{
			gamemenuobj[i].labelstr[33]=string.Empty+gamemenuobj[1].labelstr[37];
		}
		
	Debug.Log("gamemenuobj[1].labelstr[33]:"+gamemenuobj[1].labelstr[33]);
		gamemenuobj[1].labelstr[37]=gamemenuobj[i].labelstr[33];
		
		if(gamemenuobj[1].labelstr[33].IndexOf("@")<0
			|| gamemenuobj[1].labelstr[33].IndexOf(".")<0)
		{
			Debug.Log("email格式錯誤gamemenuobj[i].labelstr[33]:"+gamemenuobj[i].labelstr[33]+","+gamemenuobj[i].labelstr[33].Length);
			Debug.Log("gamemenuobj[1].labelstr[37]:"+gamemenuobj[1].labelstr[37]+","+gamemenuobj[i].labelstr[37].Length+","+i);
			MapScreen.systeminfoclosetime=gametime.nowgametime+5f;
			// A pending pushmenu24_2_time is cleared instead of showing the message, but the check
			// still fails.
			if(pushmenu24_2_time!=0)
			{
				pushmenu24_2_time=0;
			}
			else
			{
				MapScreen.systeminfostr=getlanguagestr(5);
				MapScreen.systeminfomode=1000;
			}
			
			successmode=0;
		}
		
		taxidval=0;
		int.TryParse(gamemenuobj[i].labelstr[35], out taxidval);
		// A tax id that is not 8 digits from 10000000 up does not fail the form. An empty one is
		// only replaced with "0".
		if(gamemenuobj[i].labelstr[35].Length!=8 || taxidval<10000000)
		{
			if(gamemenuobj[i].labelstr[35].Length==0)
			{
				gamemenuobj[i].labelstr[35]="0";
			}
		}
		
		Debug.Log("gamemenuobj[i].labelstr[33]:"+gamemenuobj[i].labelstr[33]);
	}
	
	if(successmode>=1)
	{
		if(gamemenuobj[1].labelstr[37].IndexOf("@")<0
			|| gamemenuobj[1].labelstr[37].IndexOf(".")<0)
		{
			MapScreen.systeminfoclosetime=gametime.nowgametime+5f;
			MapScreen.systeminfostr="請填寫正確格式的Email";
			MapScreen.systeminfostr=getlanguagestr(205);//"請填寫正確格式的Email";
			MapScreen.systeminfomode=1000;
			successmode=0;
			
			Debug.Log(MapScreen.systeminfostr);
		}
	}

	int gpsval=0;
	int.TryParse(gamemenuobj[i].labelstr[43], out gpsval);
	// A GPS distance below 10 is replaced with "100". Unparsable text counts as 0 here, so it is
	// replaced too. After the reparse, the default reads as 100.
	if(gpsval<10)
	{
		gamemenuobj[i].labelstr[43]="100";
	}
	int.TryParse(gamemenuobj[i].labelstr[43], out gpsval);
	if(gpsval<10)
	{
		MapScreen.systeminfoclosetime=gametime.nowgametime+5f;
		MapScreen.systeminfostr="GPS距離需要大於10";
		MapScreen.systeminfomode=1000;
		successmode=0;
		
		Debug.Log(MapScreen.systeminfostr);
	}
	
	if(successmode>=1)
	{
		// The password field fails if it contains "386" anywhere or is empty. An empty string
		// never contains "386", so only the second message appears in that case.
		if(gamemenuobj[i].labelstr[44].IndexOf("386")>=0)
		{
			MapScreen.systeminfoclosetime=gametime.nowgametime+5f;
			MapScreen.systeminfostr="BOSS登入密碼不可為386,請更換其他密碼";
			MapScreen.systeminfomode=1000;
			successmode=0;
			
			Debug.Log(MapScreen.systeminfostr);
		}
		if(gamemenuobj[i].labelstr[44].Length==0)
		{
			MapScreen.systeminfoclosetime=gametime.nowgametime+5f;
			MapScreen.systeminfostr="密碼不可為空白";
			MapScreen.systeminfomode=1000;
			successmode=0;

			Debug.Log(MapScreen.systeminfostr);
		}
	}
	
	return successmode;
}
/// <summary>
/// Yields until the WWW request finishes. It then logs either the response text or the error, and
/// nothing is returned to the caller.
/// </summary>
IEnumerator WaitForRequest(WWW www)
{
    // Wait for download to complete
    yield return www;

    if (www.error == null)
    {
    	Debug.Log("WWW Ok! - result: "+www.text);
	}
	else
	{
    	Debug.Log("WWW Error: "+www.error);
    }
}
}
