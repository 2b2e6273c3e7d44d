/*
 * Builds three scrolling record lists on shared menu objects. setstorelist fills menu slot 22 from
 * record set 105, setitemlist fills slot 20 from the same set, and setorderlist fills slot 21 from
 * set 106. Each method first checks that gamedata2 holds enough record sets. It then lays out
 * every row the menu can hold and blanks that row's text, and only after that copies field strings
 * into rows for the records it shows. A row uses ten consecutive label indices starting at the
 * menu's labarbegindatapos and sits 30 units below the previous row, starting from y 200; row n's
 * entry in the matching record id array links that row back to its record.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class workdacar : MonoBehaviour {

	/// <summary>
	/// Store list: a record becomes a row only if it has at least seven fields, a non-empty seventh
	/// field (index 6) and a positive integer in field 5. Each shown row displays fields 0 to 2 and
	/// remembers the record id and field 6 for that row.
	/// </summary>
	public static void setstorelist(){
		int gamemenuobj_pos=0;
		int i=0;
		int j=0;
		
		// The menu slot is fixed, and every rect below is laid out for this one menu.
		gamemenuobj_pos=22;

		Debug.Log("更新商店選單");
		// Index 105 is read below, so both record lists need at least 106 entries; with fewer, the
		// method returns and leaves the menu exactly as it was.
		if (gamedata2.allrecordname == null || gamedata2.allrecordname.Count < 106) {
			return;
		}
		if (gamedata2.allrecord == null || gamedata2.allrecord.Count < 106) {
			return;
		}

		// The name entry is only logged; every value shown comes from the record entry.
		recordnameclass recvrecordnameclass=gamedata2.allrecordname [105];
		recordclass recvrecordclass=gamedata2.allrecord [105];
		Debug.Log("setstorelist recvrecordnameclass:"+recvrecordnameclass+",recvrecordclass:"+recvrecordclass);
		
		// Number of whole ten-label rows that fit after the begin index, using integer division.
		// For example, with a begin index of 20 and a maximum of 205 labels, (205-20)/10 gives 18
		// rows, and the last 5 labels are unused.
		var maxdatas=(GameMenuObj.GameMenuObj_MaxLabels-  gamemenuobj[gamemenuobj_pos].labarbegindatapos)/10;
		// Layout pass over every row that fits, not just as many rows as there are records. This
		// blanks rows left over from an earlier call that had more records. It must come before
		// the data pass, which writes only text, modes, colours and captions and relies on the
		// rects set here.
		for (i=0;i<maxdatas;++i){
			for (j=0;j<10;++j){
				// Label index for row i, column j is begin + i*10 + j; with begin 20, row 2 column
				// 1 is label 41, drawn at y 200 + 2*30 = 260.
				var datapos=gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j;
				if (datapos>=GameMenuObj.GameMenuObj_MaxLabels){
					break;
				}
				// Column 0 spans x 0 to 320 in black text, and its button sits at x 550 with its
				// caption cleared. The data pass sets the caption again only on rows that receive
				// a record.
				if (j==0){
					gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (0, 200+i*30, 320, 28);
					gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].labelfontsize[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=22;
					gamemenuobj[gamemenuobj_pos].labelcenter[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=1;
					gamemenuobj[gamemenuobj_pos].labelcolor[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=gamedata.GetColor (0, 0, 0, 255);
					gamemenuobj[gamemenuobj_pos].btnrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (550, 200+i*30, 60, 28);
					gamemenuobj[gamemenuobj_pos].btnstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					// Button pictures are addressed at the label index times three, so this clears
					// the entry at slot*3 only.
					gamemenuobj[gamemenuobj_pos].btnpic[(gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j)*3]=null;
					gamemenuobj[gamemenuobj_pos].btncolor[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=gamedata.GetColor (0, 0, 0, 255);
				}
				// Column 1 label spans x 330 to 430, and a second button rect sits at x 1210 on
				// the same row.
				if (j==1){
					gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (330, 200+i*30, 100, 28);
					gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].labelfontsize[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=22;
					gamemenuobj[gamemenuobj_pos].labelcenter[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=1;
					gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=0;
					gamemenuobj[gamemenuobj_pos].btnrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (1210, 200+i*30, 60, 28);
					gamemenuobj[gamemenuobj_pos].btnstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].btnpic[(gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j)*3]=null;
					gamemenuobj[gamemenuobj_pos].btncolor[1]=gamedata.GetColor (0, 0, 0, 255);
				}
				// Column 2 spans x 440 to 540; columns 3 to 9 of each row get no layout in this
				// list.
				if (j==2){
					gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (440, 200+i*30, 100, 28);
					gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].labelfontsize[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=22;
					gamemenuobj[gamemenuobj_pos].labelcenter[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=1;
					gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=0;
				}
			}
		}
		// Data pass, skipped when the set has no records; in that case the rows stay blank and
		// labarallrect keeps its earlier value.
		if (recvrecordclass!=null && recvrecordclass.recorddata != null && recvrecordclass.recorddata.Count>0) {
			// datapos counts shown rows, which differs from i once records are skipped.
			int datapos=0;
			// The arrays are sized to the full record count because every record might be shown.
			// They are indexed by row, so slots past the last shown row stay 0 or null.
			storelistrecordid = new int[recvrecordclass.recorddata.Count];
			storelistbuyurl = new string[recvrecordclass.recorddata.Count];
			Debug.Log("recvrecordclass.recorddata.Count:"+ recvrecordclass.recorddata.Count);
			for (i=0;i<recvrecordclass.recorddata.Count;++i){
				recorddataclass recvrecorddataclass=recvrecordclass.recorddata [i];
				Debug.Log("setstorelist recvrecordclass:"+recvrecordclass+",recvrecorddataclass:"+recvrecorddataclass+",recvrecorddataclass.fielddata:"+recvrecorddataclass.fielddata+",recvrecorddataclass.fielddata.Count:"+recvrecorddataclass.fielddata.Count+",recordid:"+recvrecorddataclass.recordid);

				// visple decides visibility; the first two branches hide the record without
				// consuming a row.
				int visple=1;
				if (recvrecorddataclass.fielddata.Count<7){
					Debug.Log("noshow1 j:"+i+","+ recvrecorddataclass.fielddata [0]);
					visple=0;
				} else if (recvrecorddataclass.fielddata [6].Length==0){
					Debug.Log("noshow3 j:"+i+","+ recvrecorddataclass.fielddata [0]);
					visple=0;
				} else {
					// A failed parse sets visple to 0, so a value such as "abc" hides the record
					// and "2" shows it. A value such as "-1" parses to -1, which is neither logged
					// as hidden nor shown.
					int.TryParse (recvrecorddataclass.fielddata [5], out visple);
					if (visple==0){
						Debug.Log("noshow4 j:"+i+","+ recvrecorddataclass.fielddata [0]);
					}
					if (visple>0){
						// Row datapos is tied to this record, so the row's button can be mapped
						// back through storelistrecordid[datapos] and storelistbuyurl[datapos].
						storelistrecordid [datapos]=recvrecorddataclass.recordid;
						// Concatenating with string.Empty stores an empty string instead of null
						// when the field is null.
						storelistbuyurl [datapos]=string.Empty+ recvrecorddataclass.fielddata [6];
						// Only fields 0 to 2 are copied; since at least seven fields exist here,
						// the field-count check below never stops this loop early.
						for (j=0;j<3;++j){
							var dtapos=gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j;
							if (dtapos>=GameMenuObj.GameMenuObj_MaxLabels){
								datapos=maxdatas;
								break;
							}
							if (j>=recvrecorddataclass.fielddata.Count){
								break;
							}
							// Column 0 switches from the black layout colour to white and receives
							// a button caption, which marks this row as filled.
							if (j==0){
								gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=string.Empty+ recvrecorddataclass.fielddata [j];
								gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=0;
								gamemenuobj[gamemenuobj_pos].labelcolor[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=Color.white;
								gamemenuobj[gamemenuobj_pos].btnstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]="購買";
							}
							if (j==1){
								gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=string.Empty+ recvrecorddataclass.fielddata [j];
								gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=0;
							}
							if (j==2){
								gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=string.Empty+ recvrecorddataclass.fielddata [j];
								gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=0;
							}
							Debug.Log("datapos:"+datapos+",fielddata:"+ recvrecorddataclass.fielddata [j]+",k:"+j);
						}
						Debug.Log("recvrecordclass.recorddata.Count:"+ recvrecordclass.recorddata.Count+",datapos:"+datapos+",labelrect"+gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]);
						// Advances only for shown records, keeping rows packed with no gaps for
						// hidden ones.
						++datapos;
					}
					// Once every row that fits is used, the remaining records are neither shown
					// nor stored in the arrays.
					if (datapos>= maxdatas){
						Debug.Log("datapos >= maxdatas:"+datapos+","+maxdatas);
						break;
					}
				}
			}
			// Height covers only the filled rows; for example, 5 shown rows give a 150-unit tall
			// area starting at y 200.
			gamemenuobj[gamemenuobj_pos].labarallrect=new Rect (0, 200, gamedata.standardResolutionX-40, datapos*30);
			Debug.Log("labarallrect:"+gamemenuobj[gamemenuobj_pos].labarallrect+",labarbegindatapos:"+gamemenuobj[gamemenuobj_pos].labarbegindatapos);
		}
	}

	/// <summary>
	/// Item list: every record in set 105 becomes a row, with no filtering, until the rows run out.
	/// Fields 0 to 6 fill seven columns, and several columns get a non-zero label mode.
	/// </summary>
	public static void setitemlist(){
		int gamemenuobj_pos=0;
		int i=0;
		int j=0;

		// This uses a different menu slot from the store list, although it reads the same record
		// set.
		gamemenuobj_pos=20;
			
		Debug.Log("更新商品列表");
		// Index 105 is read, so 106 entries are required; otherwise the menu is left untouched.
		if (gamedata2.allrecordname == null || gamedata2.allrecordname.Count < 106) {
			return;
		}
		if (gamedata2.allrecord == null || gamedata2.allrecord.Count < 106) {
			return;
		}
		
		recordnameclass recvrecordnameclass=gamedata2.allrecordname [105];
		recordclass recvrecordclass=gamedata2.allrecord [105];
		Debug.Log("recvrecordnameclass:"+recvrecordnameclass+",recvrecordclass:"+recvrecordclass);
		
		// Same row-capacity formula as the store list, applied to this slot's begin index.
		var maxdatas=(GameMenuObj.GameMenuObj_MaxLabels-  gamemenuobj[gamemenuobj_pos].labarbegindatapos)/10;
		// Layout pass; by x position the columns appear in the order 0, 1, 2, 5, 6, 3, 4.
		for (i=0;i<maxdatas;++i){
			for (j=0;j<10;++j){
				var datapos=gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j;
				if (datapos>=GameMenuObj.GameMenuObj_MaxLabels){
					break;
				}
				// Column 0 spans x 0 to 320, and its button rect sits at x 480 with its caption
				// cleared.
				if (j==0){
					gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (0, 200+i*30, 320, 28);
					gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].labelfontsize[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=22;
					gamemenuobj[gamemenuobj_pos].labelcenter[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=1;
					gamemenuobj[gamemenuobj_pos].labelcolor[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=gamedata.GetColor (0, 0, 0, 255);
					gamemenuobj[gamemenuobj_pos].btnrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (480, 200+i*30, 60, 28);
					gamemenuobj[gamemenuobj_pos].btnstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].btnpic[(gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j)*3]=null;
					gamemenuobj[gamemenuobj_pos].btncolor[1]=gamedata.GetColor (0, 0, 0, 255);
				}
				// Column 1 spans x 330 to 430 and also gets a button rect at x 540, with its
				// caption cleared.
				if (j==1){
					gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (330, 200+i*30, 100, 28);
					gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].labelfontsize[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=22;
					gamemenuobj[gamemenuobj_pos].labelcenter[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=1;
					gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=0;
					gamemenuobj[gamemenuobj_pos].labelcolor[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=gamedata.GetColor (0, 0, 0, 255);
					gamemenuobj[gamemenuobj_pos].btnrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (540, 200+i*30, 60, 28);
					gamemenuobj[gamemenuobj_pos].btnstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
				}
				if (j==2){
					gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (440, 200+i*30, 100, 28);
					gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].labelfontsize[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=22;
					gamemenuobj[gamemenuobj_pos].labelcenter[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=1;
					gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=0;
					gamemenuobj[gamemenuobj_pos].labelcolor[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=gamedata.GetColor (0, 0, 0, 255);
				}
				// Columns 5 and 6 sit at x 550 and x 660, between column 2 and column 3 on screen.
				if (j==5){
					gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (550, 200+i*30, 100, 28);
					gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].labelfontsize[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=22;
					gamemenuobj[gamemenuobj_pos].labelcenter[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=1;
					gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=0;
					gamemenuobj[gamemenuobj_pos].labelcolor[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=gamedata.GetColor (0, 0, 0, 255);
				}
				if (j==6){
					gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (660, 200+i*30, 100, 28);
					gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].labelfontsize[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=22;
					gamemenuobj[gamemenuobj_pos].labelcenter[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=1;
					gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=0;
					gamemenuobj[gamemenuobj_pos].labelcolor[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=gamedata.GetColor (0, 0, 0, 255);
				}
				// Column 3 spans x 770 to 920 and column 4 spans x 930 to 1230; neither gets a
				// colour in this pass.
				if (j==3){
					gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (770, 200+i*30, 150, 28);
					gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].labelfontsize[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=22;
					gamemenuobj[gamemenuobj_pos].labelcenter[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=1;
					gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=0;
				}
				if (j==4){
					gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (930, 200+i*30, 300, 28);
					gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].labelfontsize[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=22;
					gamemenuobj[gamemenuobj_pos].labelcenter[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=1;
					gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=0;
				}
			}
		}
		// Data pass, skipped when the set is empty, which leaves all rows blank from the layout
		// pass.
		if (recvrecordclass!=null && recvrecordclass.recorddata != null && recvrecordclass.recorddata.Count>0) {
			int datapos=0;
			// Sized to the record count; since no record is skipped, row n holds the id of record
			// n.
			itemlistrecordid = new int[recvrecordclass.recorddata.Count];
			Debug.Log("recvrecordclass.recorddata.Count:"+ recvrecordclass.recorddata.Count);
			for (i=0;i<recvrecordclass.recorddata.Count;++i){
				recorddataclass recvrecorddataclass=recvrecordclass.recorddata [i];
				Debug.Log("recvrecordclass:"+recvrecordclass+",recvrecorddataclass:"+recvrecorddataclass+",recvrecorddataclass.fielddata:"+recvrecorddataclass.fielddata+",recvrecorddataclass.fielddata.Count:"+recvrecorddataclass.fielddata.Count+",recordid:"+recvrecorddataclass.recordid);
				// visple is fixed at 1, so this branch always runs and each record uses one row.
				int visple=1;
				if (visple>0){
					itemlistrecordid [datapos]=recvrecorddataclass.recordid;
					// The loop runs up to ten columns but stops at the record's field count; only
					// columns 0 to 6 have cases, so fields 7 to 9 are only logged.
					for (j=0;j<10;++j){
						var dtapos=gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j;
						if (dtapos>=GameMenuObj.GameMenuObj_MaxLabels){
							datapos=maxdatas;
							break;
						}
						if (j>=recvrecorddataclass.fielddata.Count){
							break;
						}
						// Column 0 also presets columns 5 and 6. For a record with five fields,
						// column 5 shows "0" with mode 3 and column 6 stays empty with mode 128.
						// With seven fields, the j==5 and j==6 cases overwrite those presets.
						if (j==0){
							gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=string.Empty+ recvrecorddataclass.fielddata [j];
							gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=16;
							// The caption is set only on filled rows; blank rows keep the empty
							// caption from the layout pass.
							gamemenuobj[gamemenuobj_pos].btnstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]="修改";
							gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+5]="0";
							gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+5]=3;
							gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+6]=string.Empty;
							gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+6]=128;
						}
						if (j==1){
							gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=string.Empty+ recvrecorddataclass.fielddata [j];
							gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=4;
						}
						if (j==2){
							gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=string.Empty+ recvrecorddataclass.fielddata [j];
							gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=8;
						}
						if (j==3){
							gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=string.Empty+ recvrecorddataclass.fielddata [j];
						}
						if (j==4){
							gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=string.Empty+ recvrecorddataclass.fielddata [j];
						}
						if (j==5){
							// This overrides the column 5 preset text and changes its mode from 3
							// to 8.
							gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=string.Empty+ recvrecorddataclass.fielddata [j];
							gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=8;
						}
						if (j==6){
							// This replaces the empty preset text with the record's field 6 and
							// keeps mode 128.
							gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=string.Empty+ recvrecorddataclass.fielddata [j];
							gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=128;
						}
						Debug.Log("datapos:"+datapos+",fielddata:"+ recvrecorddataclass.fielddata [j]+",k:"+j);
					}
					Debug.Log("recvrecordclass.recorddata.Count:"+ recvrecordclass.recorddata.Count+",datapos:"+datapos+",labelrect"+gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]);
					// Every record advances the row counter, so row n always matches record n
					// here.
					++datapos;
				}
				// Stops when the rows are full; later records get no row and no id entry.
				if (datapos>= maxdatas){
					Debug.Log("datapos >= maxdatas:"+datapos+","+maxdatas);
					break;
				}
			}
			// Height equals filled rows times 30; for example, 3 records give 90.
			gamemenuobj[gamemenuobj_pos].labarallrect=new Rect (0, 200, gamedata.standardResolutionX-40, datapos*30);
			Debug.Log("labarallrect:"+gamemenuobj[gamemenuobj_pos].labarallrect+",labarbegindatapos:"+gamemenuobj[gamemenuobj_pos].labarbegindatapos);
		}
	}
	
	/// <summary>
	/// Order list: every record in set 106 becomes a row in menu slot 21. Fields 0 to 5 fill six
	/// columns, and fields beyond index 5 are not displayed.
	/// </summary>
	public static void setorderlist(){
		int gamemenuobj_pos=0;
		int i=0;
		int j=0;
		
		gamemenuobj_pos=21;
		
		Debug.Log("更新訂單列表");
		// Index 106 is read, so 107 entries are required in both lists; otherwise nothing changes.
		if (gamedata2.allrecordname == null || gamedata2.allrecordname.Count < 107) {
			return;
		}
		if (gamedata2.allrecord == null || gamedata2.allrecord.Count < 107) {
			return;
		}
		
		recordnameclass recvrecordnameclass=gamedata2.allrecordname [106];
		recordclass recvrecordclass=gamedata2.allrecord [106];
		Debug.Log("recvrecordnameclass:"+recvrecordnameclass+",recvrecordclass:"+recvrecordclass);
		
		var maxdatas=(GameMenuObj.GameMenuObj_MaxLabels-  gamemenuobj[gamemenuobj_pos].labarbegindatapos)/10;
		// Layout pass; by x position the columns appear in the order 0, 1, 2, 3, 5, 4. Column 0 is
		// 36 units tall while the others are 28, on the same 30-unit row spacing.
		for (i=0;i<maxdatas;++i){
			for (j=0;j<10;++j){
				var datapos=gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j;
				if (datapos>=GameMenuObj.GameMenuObj_MaxLabels){
					break;
				}
				// Column 0 spans x 0 to 250, and its button rect sits at x 480. Its label mode and
				// colour are not touched in this pass, so they keep whatever values the slot
				// already had.
				if (j==0){
					gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (0, 200+i*30, 250, 36);
					gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].labelfontsize[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=22;
					gamemenuobj[gamemenuobj_pos].labelcenter[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=1;
					gamemenuobj[gamemenuobj_pos].btnrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (480, 200+i*30, 60, 28);
					gamemenuobj[gamemenuobj_pos].btnstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
				}
				if (j==1){
					gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (260, 200+i*30, 250, 28);
					gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].labelfontsize[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=22;
					gamemenuobj[gamemenuobj_pos].labelcenter[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=1;
					gamemenuobj[gamemenuobj_pos].labelcolor[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=gamedata.GetColor (0, 0, 0, 255);
				}
				// Column 2 spans x 520 to 820 and also gets a button rect at x 540, with its
				// caption cleared.
				if (j==2){
					gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (520, 200+i*30, 300, 28);
					gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].labelfontsize[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=22;
					gamemenuobj[gamemenuobj_pos].labelcenter[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=1;
					gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=0;
					gamemenuobj[gamemenuobj_pos].btnrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (540, 200+i*30, 60, 28);
					gamemenuobj[gamemenuobj_pos].btnstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
				}
				if (j==3){
					gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (830, 200+i*30, 100, 28);
					gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].labelfontsize[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=22;
					gamemenuobj[gamemenuobj_pos].labelcenter[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=1;
					gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=0;
					gamemenuobj[gamemenuobj_pos].labelcolor[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=gamedata.GetColor (0, 0, 0, 255);
				}
				// Column 5 spans x 940 to 1090 and column 4 spans x 1100 to 1250.
				if (j==5){
					gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (940, 200+i*30, 150, 28);
					gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].labelfontsize[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=22;
					gamemenuobj[gamemenuobj_pos].labelcenter[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=1;
					gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=0;
					gamemenuobj[gamemenuobj_pos].labelcolor[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=gamedata.GetColor (0, 0, 0, 255);
				}
				if (j==4){
					gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=new Rect (1100, 200+i*30, 150, 28);
					gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=string.Empty;
					gamemenuobj[gamemenuobj_pos].labelfontsize[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=22;
					gamemenuobj[gamemenuobj_pos].labelcenter[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=1;
					gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+i*10+j]=0;
				}
			}
		}
		// Data pass, skipped for an empty set, which leaves the blanked rows and the earlier
		// labarallrect in place.
		if (recvrecordclass!=null && recvrecordclass.recorddata != null && recvrecordclass.recorddata.Count>0) {
			int datapos=0;
			orderlistrecordid = new int[recvrecordclass.recorddata.Count];
			Debug.Log("recvrecordclass.recorddata.Count:"+ recvrecordclass.recorddata.Count);
			for (i=0;i<recvrecordclass.recorddata.Count;++i){
				recorddataclass recvrecorddataclass=recvrecordclass.recorddata [i];
				Debug.Log("recvrecordclass:"+recvrecordclass+",recvrecorddataclass:"+recvrecorddataclass+",recvrecorddataclass.fielddata:"+recvrecorddataclass.fielddata+",recvrecorddataclass.fielddata.Count:"+recvrecorddataclass.fielddata.Count+",recordid:"+recvrecorddataclass.recordid);
				int visple=1;
				if (visple>0){
					// Row datapos maps back to its record through orderlistrecordid[datapos].
					orderlistrecordid [datapos]=recvrecorddataclass.recordid;
					for (j=0;j<10;++j){
						var dtapos=gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j;
						if (dtapos>=GameMenuObj.GameMenuObj_MaxLabels){
							datapos=maxdatas;
							break;
						}
						if (j>=recvrecorddataclass.fielddata.Count){
							break;
						}
						// Column 0 presets column 5 as empty text with mode 64, so a record with
						// five or fewer fields still gets column 5's mode. The j==5 case replaces
						// the text when a sixth field exists.
						if (j==0){
							gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=string.Empty+ recvrecorddataclass.fielddata [j];
							gamemenuobj[gamemenuobj_pos].btnstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]="修改";
							gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+5]=string.Empty;
							gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+5]=64;
						}
						if (j==1){
							gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=string.Empty+ recvrecorddataclass.fielddata [j];
							gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=16;
						}
						if (j==2){
							// Columns 2 and 4 take the field text but keep mode 0 from the layout
							// pass.
							gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=string.Empty+ recvrecorddataclass.fielddata [j];
						}
						if (j==3){
							gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=string.Empty+ recvrecorddataclass.fielddata [j];
							gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=8;
						}
						if (j==4){
							gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=string.Empty+ recvrecorddataclass.fielddata [j];
						}
						if (j==5){
							gamemenuobj[gamemenuobj_pos].labelstr[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=string.Empty+ recvrecorddataclass.fielddata [j];
							gamemenuobj[gamemenuobj_pos].labelmode[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]=64;
						}
						// Fields at indices 6 to 9 reach this log without being displayed.
						Debug.Log("datapos:"+datapos+",fielddata:"+ recvrecorddataclass.fielddata [j]+",k:"+j);
					}
					Debug.Log("recvrecordclass.recorddata.Count:"+ recvrecordclass.recorddata.Count+",datapos:"+datapos+",labelrect"+gamemenuobj[gamemenuobj_pos].labelrect[gamemenuobj[gamemenuobj_pos].labarbegindatapos+datapos*10+j]);
					++datapos;
				}
				// Stops once all rows that fit are filled.
				if (datapos>= maxdatas){
					Debug.Log("datapos >= maxdatas:"+datapos+","+maxdatas);
					break;
				}
			}
			// The list area starts at y 200 and is 30 units tall per filled row.
			gamemenuobj[gamemenuobj_pos].labarallrect=new Rect (0, 200, gamedata.standardResolutionX-40, datapos*30);
			Debug.Log("labarallrect:"+gamemenuobj[gamemenuobj_pos].labarallrect+",labarbegindatapos:"+gamemenuobj[gamemenuobj_pos].labarbegindatapos);
		}
	}
}
