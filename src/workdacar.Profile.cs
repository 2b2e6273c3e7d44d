/*
 * Takes the profile record at slot 101 of gamedata2 and applies its first data row to the menus
 * and to static settings. These settings include the company code, clock-in times, web password,
 * company location and Wi-Fi, and check-in restrictions. renewplayermenu reads the fields in
 * rising index groups, and each group runs only when the row is long enough for it. It writes its
 * results into the shared gamemenuobj arrays and into static fields that other parts of the class
 * read. Alongside it are a great-circle distance in metres, a count of remaining paid days, a step
 * that grows the company check-in point list from the field names of record 102, and a version
 * string built for menu 44.
 */
using System;
using UnityEngine;

public partial class workdacar : MonoBehaviour {

	public static void renewplayermenu() {
		// Both record lists are indexed at 101 below. This guard checks only the name list.
		if(gamedata2.allrecordname.Count < 102) {
			return;
		}
		Debug.Log("更新個人資料");
		recordnameclass recvrecordnameclass = gamedata2.allrecordname[101];
		recordclass recvrecordclass = gamedata2.allrecord[101];
		Debug.Log("recvrecordnameclass:"+recvrecordnameclass+",recvrecordclass:"+recvrecordclass);

		int i = 0;
		int j = 0;
		int k = 0;

		if (recvrecordclass != null && recvrecordclass.recorddata != null && recvrecordclass.recorddata.Count > 0) {
			recorddataclass recvrecorddataclass = recvrecordclass.recorddata[0];
			Debug.Log("recvrecordclass:"+recvrecordclass+",recvrecorddataclass:"+recvrecorddataclass+",recvrecorddataclass.fielddata:"+recvrecorddataclass.fielddata+",recvrecorddataclass.fielddata.Count:"+recvrecorddataclass.fielddata.Count);
			if (recvrecorddataclass.fielddata.Count >= 3) {
				i = 7;
				for (j = 0; j < 3; j++) {
					// In bossmode 0 the company code (label 13) is not overwritten when it already
					// holds text, so a locally entered code survives a refresh. Fields 0, 1 and 2
					// go to labels 11, 13 and 15.
					if(bossmode == 0 && j == 1 && gamemenuobj[i].labelstr[11 + j * 2].Length > 0) {
						continue;
					}
					gamemenuobj[i].labelstr[11 + j * 2] = "" + recvrecorddataclass.fielddata[j];
				}
				if(bossmode == 0) {
					gamemenuobj[60].labelstr[3] = gamemenuobj[i].labelstr[11];
					Debug.Log("使用者代碼:" + gamemenuobj[i].labelstr[11]);
				}
				// A stored code is kept only for codes of six characters or more. The same length
				// test restores and saves it near the end of this method.
				if(gamemenuobj[7].labelstr[13].Length < 6) {
					PlayerPrefs.DeleteKey("userca");
				}
				gamemenuobj[7].labelcolor[11] = gamedata.GetColor(0, 0, 0, 255);
				gamemenuobj[7].labelcolor[13] = gamedata.GetColor(0, 0, 0, 255);
				gamemenuobj[7].labelcolor[15] = gamedata.GetColor(0, 0, 0, 255);
				gamemenuobj[7].labelcenter[41] = 1;
				gamemenuobj[7].labelfontsize[41] = gamemenuobj[7].labelfontsize[26];

				int g = 0;
				// Resets every label rect from 0 to 99 to the saved layout in savemenu7x before
				// either branch moves some of them.
				for (g = 0; g < 100; g++) {
					gamemenuobj[7].labelrect[g] = new Rect(savemenu7x[g].x, savemenu7x[g].y, savemenu7x[g].width, savemenu7x[g].height);
				}
				if(gamemenuobj[7].labelstr[13].Length > 0) {
					if (gamemenuobj[i].labelrect[42].x < 10000 && menu7openfirst > 0) {
						menu7openfirst = 0;
						gamemenuobj[i].closetype = 2;
						rootmenupos = 3;
						gamemenuobj[3].closetype = 1;
					}
					// 1920-2*55-370 is 1440 and 1920-2*55-410 is 1400.
					gamemenuobj[i].labelrect[42] = new Rect(1920-2*55-370,465,460,36);
					gamemenuobj[i].labelrect[43] = new Rect(1920-2*55-410,500,500,40);

					gamemenuobj[7].labelmode[41] = 0;

					gamemenuobj[7].labelmode[13] = 0;
					gamemenuobj[7].labelmode[26] = 0;
					gamemenuobj[7].labelstr[27] = "";
					gamemenuobj[7].btnpic[39] = null;
					gamemenuobj[7].btnstr[13] = "";

					gamemenuobj[7].basepic[0] = gamedata.gamedatapic[272];
					// Integer arithmetic: 1332*551 is 733932, and dividing by 1200 truncates to
					// 611. All three flag buttons sit at y 611, 103 apart.
					gamemenuobj[7].btnrect[82] = new Rect(178,(1332*551/1200),52,52);
					gamemenuobj[7].btnrect[83] = new Rect(178+ 103,(1332*551/1200),52,52);
					gamemenuobj[7].btnrect[84] = new Rect(178+ 206,(1332*551/1200),52,52);
					// Copies one of rects 82 to 84 into 85, chosen by languagepos. For example,
					// languagepos 1 copies rect 83.
					gamemenuobj[7].btnrect[85] = gamemenuobj[7].btnrect[82+languagepos];
					gamemenuobj[i].labelrect[86] = new Rect(1920-2*55-410,465,gamemenuobj[i].labelrect[19].width,gamemenuobj[i].labelrect[19].height*2);
					// The x works out to 905. The existing y is kept.
					gamemenuobj[i].btnrect[86] = new Rect(1920-905-2*55, gamemenuobj[i].btnrect[86].y,200,200);
				} else if(gamemenuobj[7].labelstr[13].Length == 0) {
				/// 沒有公司代碼的時候，放大字母
					gamemenuobj[7].labelmode[41] = 40;
					gamemenuobj[7].labelcenter[41] = 1;
					gamemenuobj[7].labelfontsize[41] = gamemenuobj[7].labelfontsize[26];
					gamemenuobj[7].labelmode[26] = 40;
					gamemenuobj[7].btnstr[13] = " ";
					gamemenuobj[7].btnpic[39] = gamedata.gamedatapic[238];
					gamemenuobj[7].basepic[0] = gamedata.gamedatapic[113];
					// An x of 10000 lies far past the 1920-wide layout used elsewhere in this
					// method, so these labels are placed outside it.
					gamemenuobj[7].labelrect[10] = new Rect(10000,100,258,44);
					gamemenuobj[7].labelrect[11] = new Rect(10000,100,258,44);
					gamemenuobj[7].labelrect[20] = new Rect(10000,100,258,44);
					gamemenuobj[7].labelrect[12] = new Rect(10000,100,258,48);
					gamemenuobj[7].labelrect[13] = new Rect(10000,1004,258,48);
					gamemenuobj[7].labelrect[14] = new Rect(10000,100,258,44);
					gamemenuobj[7].labelrect[15] = new Rect(10000,100,258,44);

					i = 7;
					j = 20;
					gamemenuobj[i].labelrect[21] = new Rect(savemenu7x[20].x,savemenu7x[20].y,savemenu7x[20].width,savemenu7x[20].height);
					gamemenuobj[i].labelrect[26] = new Rect(savemenu7x[11].x,savemenu7x[11].y,savemenu7x[11].width,savemenu7x[11].height);
					// j walks through 20, 22, 23, 24 and 25. Label 11 copies rect 20's y and size
					// just after rect 20 is moved.
					gamemenuobj[i].labelrect[j] = new Rect(10000,gamemenuobj[i].labelrect[j].y, gamemenuobj[i].labelrect[j].width, gamemenuobj[i].labelrect[j].height);
					gamemenuobj[i].labelrect[11] = new Rect(10000,gamemenuobj[i].labelrect[j].y, gamemenuobj[i].labelrect[j].width, gamemenuobj[i].labelrect[j].height);
					j++;j++;
					gamemenuobj[i].labelrect[j] = new Rect(10000,gamemenuobj[i].labelrect[j].y, gamemenuobj[i].labelrect[j].width, gamemenuobj[i].labelrect[j].height);
					j++;
					gamemenuobj[i].labelrect[j] = new Rect(1920-2*55-370, gamemenuobj[i].labelrect[j].y, gamemenuobj[i].labelrect[j].width, gamemenuobj[i].labelrect[j].height);
					gamemenuobj[i].labelrect[40] = new Rect(110, 256, gamemenuobj[i].labelrect[40].width, gamemenuobj[i].labelrect[40].height);
					gamemenuobj[i].labelrect[41] = new Rect(70, 292, gamemenuobj[i].labelrect[41].width, gamemenuobj[i].labelrect[41].height);
					gamemenuobj[i].labelrect[42] = new Rect(1920-2*55-370,470,460,36);
					gamemenuobj[i].labelstr[42] = getlanguagestr(203); //"公司統編編號:";
					gamemenuobj[i].labelcenter[42] = 0;
					gamemenuobj[i].labelfontsize[42] = 26;
					gamemenuobj[i].labelcolor[42] = gamedata.GetColor(255,255,255,255);
					gamemenuobj[i].labelrect[43] = new Rect(1920-2*55-410,505,500,40);
					gamemenuobj[i].labelmode[43] = 20;
					gamemenuobj[i].labelcolor[43] = gamedata.GetColor(0,0,0,255);
					gamemenuobj[i].labelcenter[43] = 1;
					gamemenuobj[i].labelfontsize[43] = 26;
					gamemenuobj[i].labelstr[43] = "";

					j++;
					// The rects for 24, 17, 25 and 19 set in this part are assigned again further
					// down in this branch. The later values are the ones that remain.
					gamemenuobj[i].labelrect[j] = new Rect(110, gamemenuobj[i].labelrect[j].y, gamemenuobj[i].labelrect[j].width, gamemenuobj[i].labelrect[j].height);
					gamemenuobj[i].labelrect[17] = new Rect(70, gamemenuobj[i].labelrect[17].y, gamemenuobj[i].labelrect[17].width, gamemenuobj[i].labelrect[17].height);
					gamemenuobj[i].labelrect[j] = new Rect(savemenu7x[21].x,savemenu7x[21].y,savemenu7x[21].width,savemenu7x[21].height);
					gamemenuobj[i].labelrect[17] = new Rect(savemenu7x[26].x,savemenu7x[26].y,savemenu7x[26].width,savemenu7x[26].height);
					j++;
					gamemenuobj[i].labelrect[j] = new Rect(110, gamemenuobj[i].labelrect[j].y, gamemenuobj[i].labelrect[j].width, gamemenuobj[i].labelrect[j].height);
					gamemenuobj[i].labelrect[19] = new Rect(70, gamemenuobj[i].labelrect[19].y, gamemenuobj[i].labelrect[19].width, gamemenuobj[i].labelrect[19].height);
					gamemenuobj[i].labelrect[j] = new Rect(savemenu7x[22].x,savemenu7x[22].y,savemenu7x[22].width,savemenu7x[22].height);
					gamemenuobj[i].labelrect[19] = new Rect(savemenu7x[13].x,savemenu7x[13].y,savemenu7x[13].width,savemenu7x[13].height);
					j++;
					// The y here is 1920-60-110-410, which is 1340. The label is twice as tall as
					// label 19.
					gamemenuobj[i].labelrect[86] = new Rect(70,1920-60-2*55-410,gamemenuobj[i].labelrect[19].width,gamemenuobj[i].labelrect[19].height*2);
					gamemenuobj[i].labelfontsize[86] = gamemenuobj[i].labelfontsize[19];
					gamemenuobj[i].labelcolor[86] = gamedata.GetColor(255,255,255,255);
					gamemenuobj[i].labelstr[86] = getlanguagestr(202);
					gamemenuobj[i].btnrect[86] = new Rect(218,624, 200,200);

					gamemenuobj[7].btnpic[258] = gamedata.gamedatapic[0];
					gamemenuobj[7].btnrect[82] = new Rect(10000,781,52,52);
					gamemenuobj[7].btnrect[83] = new Rect(10000,781,52,52);
					gamemenuobj[7].btnrect[84] = new Rect(10000,781,52,52);
					gamemenuobj[7].btnrect[85] = gamemenuobj[7].btnrect[82+languagepos];
					gamemenuobj[7].labelrect[40] = new Rect(110, 256, gamemenuobj[i].labelrect[40].width, gamemenuobj[i].labelrect[40].height);
					gamemenuobj[7].labelrect[41] = new Rect(70, 292, gamemenuobj[i].labelrect[41].width, gamemenuobj[i].labelrect[41].height);

					gamemenuobj[7].labelrect[24] = new Rect(110,362,460,44);
					gamemenuobj[7].labelrect[17] = new Rect(70, 399 ,500,44);
					gamemenuobj[7].labelrect[42] = new Rect(1920-2*55-370,362,460,44);
					gamemenuobj[7].labelrect[43] = new Rect(1920-2*55-410, 399 ,500,44);
					if(gamemenuobj[7].labelstr[43].Length == 0) {
						byte[] randombytes = new byte[4];
						using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider()) {
							rng.GetBytes(randombytes);
						}
						// The four random bytes give an unsigned value. Modulo 799998 gives 0 to
						// 799997, and adding 100001 gives 100001 to 899998, so the result always
						// has six digits.
						gamemenuobj[7].labelstr[43] = "" + (100001 + (int)(BitConverter.ToUInt32(randombytes, 0) % 799998u));
					}
					gamemenuobj[7].labelrect[25] = new Rect(110,470,460,44);
					gamemenuobj[7].labelrect[19] = new Rect(70, 505 ,500,44);

					Debug.Log("員工姓名:" + gamemenuobj[7].labelrect[18]);
				}
				gamemenuobj[7].labelcolor[13] = gamedata.GetColor(0, 0, 0, 255);

				// Stored in upper case, so later comparisons with it do not depend on letter case.
				lastrecvcompanyid = "" + gamemenuobj[7].labelstr[13].ToUpper();
			}
			// The shop name in menu 3 uses field 2 (label 15). When that is empty it falls back to
			// a fixed placeholder text.
			gamemenuobj[3].labelstr[0] = gamemenuobj[7].labelstr[15];
			if(gamemenuobj[7].labelstr[15].Length == 0) {
				gamemenuobj[3].labelstr[0] = "範例商號";
			}
			setmenutitlename();

			if (recvrecorddataclass.fielddata.Count >= 7) {
				i = 4;
				int debugallrecord = 0;
				if(debugallrecord == 0) {
					debugallrecord = 2;
				}
				for (j = 0; j < clocktypes; j++) {
					// The first four clock types read fields 3 to 6. Types 4 and up read field
					// j+9, so j 4 reads field 13 and j 5 reads field 14. A type is skipped if its
					// field is absent.
					string[] settimestr = (j < 4 ? recvrecorddataclass.fielddata[j+3] : "").Split(':');
					Debug.Log(""+settimestr.Length+","+(j < 4 ? recvrecorddataclass.fielddata[j+3] : ""));
					Debug.Log("j:" + j+",settimestr:" + settimestr);
					if (j >= 4) {
						if (j + 9 < recvrecorddataclass.fielddata.Count) {
							settimestr = recvrecorddataclass.fielddata[j+9].Split(':');
						} else {
							settimestr = null;
						}
					}
					Debug.Log("2j:" + j+",settimestr:" + settimestr);
					// Each entry is expected as "hour:minute:flag". Fewer than three parts leaves
					// this clock type untouched.
					if (settimestr != null && settimestr.Length >= 3) {
						// If clocktypes were 6, then for j 1 the hour would go to menu 4 label 23
						// and the minute to label 29.
						gamemenuobj[i].labelstr[10+clocktypes*2+j] = "" + settimestr[0];
						gamemenuobj[i].labelstr[10+clocktypes*3+j] = "" + settimestr[1];
						settimestr[2] = "[   ]";
						if (settimestr[2].IndexOf("V") >= 0) {
							// Each clock type owns three slots in dacarnotification and usejar:
							// j*3 holds 0, j*3+1 the hour and j*3+2 the minute. A failed TryParse
							// stores 0.
							dacarnotification[j*3 + 0] = 0;
							if(dacarnotificationonoff > 0) {
								int hour = 0;
								usejar.SetClockValue(j*3 + 0, 0);

								int.TryParse(gamemenuobj[i].labelstr[10+clocktypes*2+j], out hour);
								usejar.SetClockValue(j*3 + 1, hour);
								dacarnotification[j*3 + 1] = hour;

								int.TryParse(gamemenuobj[i].labelstr[10+clocktypes*3+j], out hour);
								usejar.SetClockValue(j*3 + 2, hour);
								dacarnotification[j*3 + 2] = hour;
								Debug.Log("設定時間 j:" + j + ",h:" + gamemenuobj[i].labelstr[10+clocktypes*2+j]+",m:"+ gamemenuobj[i].labelstr[10+clocktypes*3+j]);
							}
						} else {
							// Zeroes the hour and minute slots of this clock type in both usejar
							// and dacarnotification.
							usejar.SetClockValue(j*3 + 1, 0);
							usejar.SetClockValue(j*3 + 2, 0);

							Debug.Log("設定時間0 j:" + j);
							dacarnotification[j*3 + 1] = 0;
							dacarnotification[j*3 + 2] = 0;
						}

						if (settimestr[2].IndexOf("V") >= 0) {
							string notificationstr = "打卡提醒";
							if(j == 0) {
								notificationstr = "上班一" + notificationstr;
							} else if(j == 1) {
								notificationstr = "下班一" + notificationstr;
							} else if(j == 2) {
								notificationstr = "上班二" + notificationstr;
							} else if(j == 3) {
								notificationstr = "下班二" + notificationstr;
							} else if(j == 4) {
								notificationstr = "加班上班" + notificationstr;
							} else if(j == 5) {
								notificationstr = "加班下班" + notificationstr;
							}
							if(dacarnotificationonoff > 0) {
								int hour = 0;
								int minute = 0;
								int.TryParse(gamemenuobj[i].labelstr[10+clocktypes*2+j], out hour);
								int.TryParse(gamemenuobj[i].labelstr[10+clocktypes*3+j], out minute);
								dacarnotificationstr[j] = notificationstr;
								if(debugallrecord == 2) {
									SetNotification(j, hour, minute, notificationstr);
								}
							}
						}
						// The button shows the third part of the entry, which at this point is the
						// "[   ]" text assigned above.
						gamemenuobj[i].btnstr[10+j] = "" + settimestr[2];

						for (k = 0; k < 3; k++) {
							Debug.Log("j:" + j+",k:" + k + ",settimestr[k]:" + settimestr[k]);
						}
					}
				}
			}
			if (recvrecorddataclass.fielddata.Count >= 9) {
				i = 7;
				for (j = 0; j < 2; j++) {
					// Fields 7 and 8 go to menu 7 labels 17 and 19.
					gamemenuobj[i].labelstr[17+j*2] = "" + recvrecorddataclass.fielddata[j+7];
				}

				for (j = 0; j < 100; j++) {
					Debug.Log("7:" + recvrecorddataclass.fielddata.Count);
				}
				for (j = 0; j < recvrecorddataclass.fielddata.Count; j++) {
					Debug.Log("7:" + j + "," + (j == 18 || (j == 17 && recvrecorddataclass.fielddata[16].IndexOf(";") < 0) ? "***" : recvrecorddataclass.fielddata[j]));
				}

				// When field 16 holds the ';' flag list, the web password sits in field 18.
				// Otherwise it sits in field 17. An empty one keeps the password drawn for the join.
				if(recvrecorddataclass.fielddata.Count >= 17 && recvrecorddataclass.fielddata[16].IndexOf(";") >= 0) {
					if (recvrecorddataclass.fielddata.Count >= 19 && recvrecorddataclass.fielddata[18].Length > 0) {
						if(bossmode == 0) {
							gamemenuobj[60].labelstr[5] = recvrecorddataclass.fielddata[18];
						}
						gamemenuobj[7].labelstr[43] = recvrecorddataclass.fielddata[18];
						Debug.Log("網頁密碼: ***");
					}
				} else if (recvrecorddataclass.fielddata.Count >= 18 && recvrecorddataclass.fielddata[17].Length > 0) {
					if(bossmode == 0) {
						gamemenuobj[60].labelstr[5] = recvrecorddataclass.fielddata[17];
					}
					gamemenuobj[7].labelstr[43] = recvrecorddataclass.fielddata[17];
					Debug.Log("網頁密碼: ***");
				}
			}
			if (recvrecorddataclass.fielddata.Count >= 12) {
				if(bossmode == 0) {
					// Fields 9 and 10 are longitude and latitude. A failed parse leaves 0.
					float.TryParse(recvrecorddataclass.fielddata[9], out companylongitude);
					float.TryParse(recvrecorddataclass.fielddata[10], out companylatitude);
					companywifimac = "" + recvrecorddataclass.fielddata[11];

					if(companywifimac.Length > 0) {
						// The cleaned form from fixwifistr replaces the raw text only when it is
						// non-empty.
						string tmacstr = fixwifistr(companywifimac);
						if(tmacstr.Length > 0) {
							companywifimac = tmacstr;
						}
					}

					// 建立 0:總公司
					if(allcompnydacarpoint.Count == 0) {
						compnydacarpoint tmpcompnydacarpoint = new compnydacarpoint();
						allcompnydacarpoint.Add(tmpcompnydacarpoint);
					}
					// Entry 0 of the point list mirrors the location and Wi-Fi just read. The list
					// is created with one entry first if it was empty.
					if(allcompnydacarpoint[0] != null) {
						allcompnydacarpoint[0].wifi = companywifimac;
						allcompnydacarpoint[0].gpslon = companylongitude;
						allcompnydacarpoint[0].gpslat = companylatitude;
					}
				}
			}
			if (recvrecorddataclass.fielddata.Count >= 13) {
				lockcompanyid = "" + recvrecorddataclass.fielddata[12];
				if(webmode == 1) {
					if(lockcompanyid.Length == 0) {
						gamemenuobj[12].labelmode[31] = 40;
					}
					i = 15;
					// Upper-casing both sides makes the bound-or-not check case-insensitive. An
					// empty lock code always counts as not bound.
					if(lockcompanyid.Length > 0 && String.Compare(lockcompanyid.ToUpper(), gamemenuobj[12].labelstr[31].ToUpper()) == 0) {
						gamemenuobj[i].labelstr[7] = "已綁定";
					} else {
						gamemenuobj[i].labelstr[7] = "未綁定";
					}
				}
			}
			if (recvrecorddataclass.fielddata.Count >= 16) {
				if(bossmode == 0 && recvrecorddataclass.fielddata[15].Length > 0) {
					titlename = "" + recvrecorddataclass.fielddata[15];
					Debug.Log("標題名稱:" + titlename);
					setmenutitlename();
				}
			}
			if (recvrecorddataclass.fielddata.Count >= 17) {
				if(bossmode == 0) {
					if(recvrecorddataclass.fielddata.Count >= 18) {
						// Field 17 is copied to label 41 whenever it exists, even when it holds
						// the password read above.
						gamemenuobj[7].labelstr[41] = "" + recvrecorddataclass.fielddata[17];
					}

					Debug.Log("GPSLockCanDaCar=>recvrecorddataclass.fielddata[16].Length:" + recvrecorddataclass.fielddata[16].Length + ",recvrecorddataclass.fielddata[16]:" + recvrecorddataclass.fielddata[16]);
					if (recvrecorddataclass.fielddata[16].Length > 0) {
						// 新增打卡欄位
						string[] strarray;
						strarray = recvrecorddataclass.fielddata[16].Split(';');
						if (strarray != null) {
							Debug.Log("GPSLockCanDaCar=>strarray:" + strarray + ",Length:" + strarray.Length);
							if(strarray.Length >= 2) {
								GPSLockCanDaCar0 = 0;
								if(strarray[0].Length > 0) {
									int tdacastatus = 0;
									int.TryParse(strarray[0], out tdacastatus);
									if(tdacastatus > 0) {
										GPSLockCanDaCar0 = 1;
									}
								} 
								// Selects picture 124 when GPS lock is off and 125 when it is on.
								gamemenuobj[1].btnpic[123] = gamedata.gamedatapic[124 + GPSLockCanDaCar0];

								WIFILockCanDaCar0 = 0;
								if(strarray[1].Length > 0) {
									int tdacastatus = 0;
									int.TryParse(strarray[1], out tdacastatus);
									if(tdacastatus > 0) {
										WIFILockCanDaCar0 = 1;
									}
								} 
								DoCameryDaCar = 0;
								if(strarray.Length >= 3) {
									if(strarray[2].Length > 0) {
										int tdacastatus = 0;
										int.TryParse(strarray[2], out tdacastatus);
										if(tdacastatus > 0) {
											// The number packs four parts in groups of three
											// decimal digits. For example, 2003005001 gives
											// Beacons 0 (1-1), Wifis 5, Specs 3 and exmode 2.
											// Because int.TryParse fails above 2147483647, exmode
											// can be at most 2.
											Beacons = tdacastatus % 1000 - 1;
											Wifis = (tdacastatus % 1000000) / 1000;
											Specs = (tdacastatus % 1000000000) / 1000000;
											exmode = tdacastatus / 1000000000;
											if(tdacastatus > 0) {
												DoCameryDaCar = 1;
											} 
											for (j = 0; j < 100; j++) {
												Debug.Log("1docamerydacar:" + tdacastatus + ",Beacons:" + Beacons + ",Wifis:" + Wifis + ",Specs:" + Specs + ",exmode:" + exmode);
											}
										} 
									} 
								}
								// Both DoAddVacation and VIPType start at 0, so they are reset on
								// every call unless part 3 is positive.
								DoAddVacation = 0;
								// 強制
								VIPType = 0;
								if(strarray.Length >= 4) {
									if(strarray[3].Length > 0) {
										int tdacastatus = 0;
										int.TryParse(strarray[3], out tdacastatus);
										if(tdacastatus > 0) {
											DoAddVacation = tdacastatus;
											VIPType = tdacastatus;
											for (j = 0; j < 100; j++) {
												Debug.Log("DoAddVacation:" + DoAddVacation);
											}
										} 
									} 
								}
								Debug.Log("DoCameryDaCar:" + DoCameryDaCar + ",DoAddVacation:" + DoAddVacation);
								if(strarray.Length >= 5) {
									if(strarray[4].Length > 0) {
										// Part 4 is stored only when non-empty. In bossmode 0 it
										// goes to label 26 even when empty.
										selfcreatecompanyconfirmemail = strarray[4];
									}
									if(bossmode == 0) {
										gamemenuobj[7].labelstr[26] = strarray[4];
										if(gamemenuobj[7].labelstr[13].Length > 0) {
											gamemenuobj[7].labelstr[27] = "";
										} else {
											gamemenuobj[7].labelstr[27] = getlanguagestr(27);
										}
									}
								}
								if(strarray.Length >= 6) {
									bossaccountid = strarray[5];
									bosscompanyid = gamemenuobj[7].labelstr[13];
								}

								if(strarray.Length >= 7 && strarray[6] != null) {
									for (j = 0; j < 100; j++) {
										Debug.Log("gps距離:" + strarray[6]);
									}
									// With "a:b", a sets maxgpslen and b sets salesmaxgpslen. For
									// example, "50:300" ends as 100 and 300 after the floor of 100
									// below.
									if(strarray[6].IndexOf(":") >= 0) {
										Debug.Log("2 gps距離:" + strarray[6]);
										string[] tarr = strarray[6].Split(':');
										if(tarr != null && tarr.Length >= 2) {
											Debug.Log("3 gps距離:" + strarray[6]);
											int.TryParse(tarr[0], out maxgpslen);
											int.TryParse(tarr[1], out salesmaxgpslen);
											Debug.Log("gps距離maxgpslen:" + maxgpslen + ",salesmaxgpslen:" + salesmaxgpslen);
										}
									} else {
										Debug.Log("4 gps距離:" + strarray[6]);
										int.TryParse(strarray[6], out maxgpslen);
										// A single value applies to both limits, and a value of 0
										// or an unparsable one becomes 100.
										if(maxgpslen == 0) {
											maxgpslen = 100;
										}
										salesmaxgpslen = maxgpslen;
									}
									Debug.Log("5 gps距離:" + maxgpslen);
									if(maxgpslen < 100) {
										maxgpslen = 100;
									}
									if(salesmaxgpslen < 100) {
										salesmaxgpslen = 100;
									}
								}

							}
						} else if(recvrecorddataclass.fielddata[16].IndexOf("@") >= 0) {
							gamemenuobj[7].labelstr[41] = "" + recvrecorddataclass.fielddata[16];
						}

					}
				}
			}

			if(bossmode == 0) {
				Debug.Log("如果沒有公司代碼:" + gamemenuobj[7].labelstr[13].Length + "," + gamemenuobj[7].labelstr[13]);
				string str = PlayerPrefs.GetString("userca");
				if(str != null && str.Length >= 6 && gamemenuobj[7].labelstr[13].Length < 6) {
					gamemenuobj[7].labelstr[13] = str;
					needrecordtypedata = 101;
				}
				// Without a valid company code, the location, Wi-Fi and every check-in restriction
				// are cleared. This includes the record's fields 9 and 10 where it has them, so later
				// reads see them empty.
				if(gamemenuobj[7].labelstr[13].Length < 6) {
					if(recvrecorddataclass.fielddata.Count > 9) {
						recvrecorddataclass.fielddata[9] = "";
					}
					companylongitude = 0;
					if(recvrecorddataclass.fielddata.Count > 10) {
						recvrecorddataclass.fielddata[10] = "";
					}
					companylatitude = 0;
					companywifimac = "";
					GPSLockCanDaCar0 = 0;
					WIFILockCanDaCar0 = 0;
					GPSLockCanDaCar = 0;
					WIFILockCanDaCar = 0;
					DoCameryDaCar = 0;
					DoAddVacation = 0;
				} else {
					// A valid code of six characters or more is saved for the next run.
					PlayerPrefs.SetString("userca", gamemenuobj[7].labelstr[13]);
					PlayerPrefs.Save();
				}
			}
		}
	}



	/// <summary>
	/// Haversine distance on a sphere of radius 6378.137 km. The result is rounded to 4 decimal
	/// places in kilometres and then given in metres, a step of 0.1 m.
	/// </summary>
	public static double DistanceOfTwoPointsM(double lat1, double lng1, double lat2, double lng2)
	{
		double radLat1 = (lat1*Math.PI/180);
		double radLng1 = (lng1*Math.PI/180);
		double radLat2 = (lat2*Math.PI/180);
		double radLng2 = (lng2*Math.PI/180);
		double a = radLat1 - radLat2;
		double b = radLng1 - radLng2;
		double result = 2* Math.Asin(Math.Sqrt(Math.Pow(Math.Sin(a/2),2) + Math.Cos(radLat1)*Math.Cos(radLat2)*Math.Pow(Math.Sin(b/2),2)))*6378.137;
		result = Math.Round(result * 10000) / 10000;
		return result * 1000;
	}

	/// <summary>
	/// Returns 0 for an empty date string or one that does not split into exactly three
	/// dash-separated parts.
	/// </summary>
	public static int getvipdays(string vipdbegindatestr, int vipmoney, int players) {
		int i = 0;
		int vipdays = 0;
		if(vipdbegindatestr.Length > 0) {
			Debug.Log("vipdbegindatestr:" + vipdbegindatestr + ",vipmoney:" + vipmoney + ",players:" + players);
			string[] strarray = vipdbegindatestr.Split('-');
			if(strarray != null) {
				Debug.Log("vipdatestr:" + strarray + "," + strarray.Length);
				if(strarray.Length == 3) {
					int[] vipdate = new int[3];

					for (i = 0; i < 3; i++) {
						vipdate[i] = 0;
						int.TryParse(strarray[i], out vipdate[i]);
					}
					// 轉換時間
					DateTime vipdbegindt = new DateTime(vipdate[0], vipdate[1], vipdate[2],23,59,59,DateTimeKind.Local);
					DateTime nowvipdt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,23,59,59,DateTimeKind.Local);

					// Both dates are set to 23:59:59, so the difference counts whole days. A
					// payment date in the future gives a negative count.
					TimeSpan delts = new TimeSpan(nowvipdt.Ticks-vipdbegindt.Ticks); // 与另一个日期的差
					// 於今日與VIP付款日相差的日期
					int deldays = delts.Days;

					int oneplayersmoney = 1;
					Debug.Log("vipmoney:" + vipmoney + ",players:" + players + ",oneplayersmoney:" + oneplayersmoney);
					// One day per money unit per player. For example, vipmoney 300 and players 10
					// give 30 days, and a payment made 5 days ago leaves 25. The division is by
					// players, so players must not be 0.
					vipdays = vipmoney  / (players * oneplayersmoney);
					vipdays -= deldays;
					Debug.Log("deldays:" + deldays + ",vipdays:" + vipdays + ",vipmoney:" + vipmoney + ",players:" + players);
				}
			}
		}
		return vipdays;
	}

	public static void createallcompanydacarpoint() {
		int i = 0;
		// Both lists need an entry at index 102.
		if(gamedata2.allrecordname == null || gamedata2.allrecordname.Count < (103)) {
			return;
		}
		if(gamedata2.allrecord == null || gamedata2.allrecord.Count < (103)) {
			return;
		}
		recordnameclass recvrecordnameclass = gamedata2.allrecordname[102];
		allcompanydacarpoints = 10;
		if(recvrecordnameclass != null && recvrecordnameclass.fieldname != null) {
			// The first 36 field names count as one point, and each further 6 add one more. For
			// example, 48 names give (48-36)/6+1 = 3. With no name record the count stays at 10.
			allcompanydacarpoints = ((recvrecordnameclass.fieldname.Count)-36)/6+1;
			Debug.Log("allcompanydacarpoints:" + allcompanydacarpoints + ",DoAddVacation:" + DoAddVacation);
		}
		for (i = 0; i < allcompanydacarpoints; i++) {
			// Only adds entries until the count is reached. A list that is already longer is never
			// shortened.
			if(allcompnydacarpoint.Count < allcompanydacarpoints) {
				compnydacarpoint tmpcompnydacarpoint = new compnydacarpoint();
				allcompnydacarpoint.Add(tmpcompnydacarpoint);
			}
		}
	}

	public static void setuserver() {
		int i = 44;
		int j = 38;
		string ts = "";
		if(MapScreen.isspecver == 1) {
			ts = "_S1";
		}
		// The Android version replaces the iOS one on the next line. "_S1" marks isspecver 1.
		gamemenuobj[i].labelstr[j] = "" + useriosver + ts; //deviceName;
		gamemenuobj[i].labelstr[j] = "" + userandroidver + ts; //deviceName;
		string[] strarray;
		// strarray refers to the same array as the menu labels, so the += below updates menu 44
		// label 38 itself.
		strarray = gamemenuobj[i].labelstr;
		strarray[j] += ":" + workmode + ":" + readbossdata
			+ " g:" + userallgpsoff + "\r\n" + "OS:" + SystemInfo.operatingSystem
			;
	}


}
