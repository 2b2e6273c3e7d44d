/*
 * Drives a board of ShowFruitObj reels and judges three-cell lines across them. DoStart builds the
 * line table for a nine-reel board and resets allstoptime. DoUpdate advances every reel and, once
 * all have stopped, blinks the winning cells. CheckLineAns marks the cells of a winning line
 * through showlightbox. DoOnGUI reads those marks to draw frames, reels, highlights and win lines.
 * allstoptime links GetStops and DoUpdate: 0 means the reels have not all been seen stopped since
 * DoStart.
 */
using UnityEngine;



public class ShowFruit   {

	public Texture2D[] drawtexture;
	public ShowFruitObj[] showfruitobj;

	/// <summary>
	/// Eight lines of three reel indices each, stored flat, so line n occupies entries n*3 to
	/// n*3+2.
	/// </summary>
	public int[] lineboxpos;
	/// <summary>
	/// Game time when all reels were first seen stopped, then of the latest blink toggle; 0 means
	/// not yet.
	/// </summary>
	public float allstoptime=0;

	public Vector2 startpos=new Vector2(40,430);

	public void DoStart() {
		int i;
		// The table is built once and only for exactly nine reels; otherwise lineboxpos stays null
		// and CheckLineAns returns -1.
		if(lineboxpos==null && showfruitobj!=null && showfruitobj.Length==9){
			lineboxpos=new int[8*3];
			// Entry 0 (cells 6,4,2) is the one DoOnGUI draws through its i==0 branch when its end
			// cells share neither x nor y.
			i=0;lineboxpos[i*3+0]=6;lineboxpos[i*3+1]=4;lineboxpos[i*3+2]=2;i++;
			lineboxpos[i*3+0]=6;lineboxpos[i*3+1]=7;lineboxpos[i*3+2]=8;i++;
			lineboxpos[i*3+0]=3;lineboxpos[i*3+1]=4;lineboxpos[i*3+2]=5;i++;
			lineboxpos[i*3+0]=0;lineboxpos[i*3+1]=1;lineboxpos[i*3+2]=2;i++;
			
			
			lineboxpos[i*3+0]=0;lineboxpos[i*3+1]=4;lineboxpos[i*3+2]=8;i++;
			lineboxpos[i*3+0]=0;lineboxpos[i*3+1]=3;lineboxpos[i*3+2]=6;i++;
			lineboxpos[i*3+0]=1;lineboxpos[i*3+1]=4;lineboxpos[i*3+2]=7;i++;
			lineboxpos[i*3+0]=2;lineboxpos[i*3+1]=5;lineboxpos[i*3+2]=8;i++;
			
			
		}
		
		allstoptime=0;
	}
	/// <summary>
	/// Returns -1 for no win, otherwise count*100 + symbol: count is how many cells from the line's
	/// start share the first cell's anspos, and symbol 0 wins with any count. Example: anspos 5,5,5
	/// gives 2 matching pairs, then 3 cells, so 305; anspos 0,2,2 gives 0 pairs, then 1, so 100;
	/// 5,5,3 gives -1. On a win, cells equal to the first get showlightbox=1. linepos must be 0 to
	/// 7.
	/// </summary>
	public int CheckLineAns(int linepos) {
		int i;
		int ret=-1;
		if(lineboxpos!=null ){
			int findcount=0;
			for(i=0;i<2;i++){
				if(showfruitobj[lineboxpos[linepos*3+i]].anspos==showfruitobj[lineboxpos[linepos*3+i+1]].anspos){
					findcount++;
				}else{
					break;
				}
			}
			// Turns equal neighbour pairs into a count of cells; a lone 0 symbol still counts as
			// one cell.
			if(findcount>0){
				findcount++;
			}else if(showfruitobj[lineboxpos[linepos*3+0]].anspos==0){
				findcount++;
			}
			if(findcount>=3 || showfruitobj[lineboxpos[linepos*3+0]].anspos==0){
				ret=findcount*100+showfruitobj[lineboxpos[linepos*3+0]].anspos;
				for(i=0;i<3;i++){
					if(showfruitobj[lineboxpos[linepos*3+i]].anspos==showfruitobj[lineboxpos[linepos*3+0]].anspos){
						showfruitobj[lineboxpos[linepos*3+i]].showlightbox=1;
					}
				}
			}
			
		}
		return ret;
		
	}
	/// <summary>
	/// Counts reels with startmovetime 0 and stamps allstoptime the first time every slot holds a
	/// stopped reel; one null slot keeps that from happening.
	/// </summary>
	public int GetStops() {
		int i;
		int stopcount=0;
		if(showfruitobj !=null){
			for(i=0;i<showfruitobj.Length;i++){
				if(showfruitobj[i]!=null && showfruitobj[i].startmovetime==0){
					stopcount++;
				}
			}
			if(allstoptime==0 && stopcount==showfruitobj.Length){
				allstoptime=gametime.nowgametime;
			}
		}
		return stopcount;
		
	}
	public void DoUpdate() {
		int i;
		
		if(showfruitobj !=null){
			int stopcount=GetStops();
			// Every 0.3 s after all reels stop, each lit cell flips between showlightbox 1 and 2
			// (1+(2-1)=2, 1+(2-2)=1), and DoOnGUI draws the highlight only on 1, so winning cells
			// blink.
			if(allstoptime!=0 && (gametime.nowgametime-allstoptime)>0.3f){
				for(i=0;i<showfruitobj.Length;i++){
					if(showfruitobj[i]!=null&& showfruitobj[i].showlightbox>0){
						showfruitobj[i].showlightbox=1+(2-showfruitobj[i].showlightbox);
					}
				}
				allstoptime=gametime.nowgametime;
				
				
			}
			for(i=0;i<showfruitobj.Length;i++){
				if(showfruitobj[i]!=null){
					showfruitobj[i].DoUpdate();
				}
			}
			
		}
	}       
	   public void DoOnGUI() {
		int i;
		if(showfruitobj !=null){
			for(i=0;i<showfruitobj.Length;i++){
				if(showfruitobj[i]!=null){
					if(gamedata.gamedatapic[2]!=null){
						int dis=12;
						// Frame texture is 12 px larger on every side and shifted 2 px right and
						// down; it is drawn before the reel, so the reel covers its middle.
						GUI.DrawTexture(new Rect(showfruitobj[i].startpos.x-dis+2,showfruitobj[i].startpos.y-dis+2,showfruitobj[i].showsize.x+dis*2,showfruitobj[i].showsize.y+dis*2),gamedata.gamedatapic[2]);
					}
					showfruitobj[i].DoOnGUI();
					// Highlight goes over the reel only in blink phase 1.
					if(showfruitobj[i].showlightbox==1 && gamedata.gamedatapic[3]!=null){
						int dis=12;
						GUI.DrawTexture(new Rect(showfruitobj[i].startpos.x-dis+2,showfruitobj[i].startpos.y-dis+2,showfruitobj[i].showsize.x+dis*2,showfruitobj[i].showsize.y+dis*2),gamedata.gamedatapic[3]);
					}
					if(preload.showdebug>0){
						GUI.Label(new Rect(showfruitobj[i].startpos.x,showfruitobj[i].startpos.y-30,200,36),"i:"+i+","+showfruitobj[i].anspos);
					}
					
				}
			}
			Vector2 showlinepos;
			Vector2 showlinepos2;
			int showtest=0;
			// Needs the lineboxpos built by DoStart. A line is drawn when its first cell shows
			// symbol 0 and is lit, or when all three cells are lit.
			for(i=0;i<(lineboxpos.Length/3);i++){
				
				if((showfruitobj[lineboxpos[i*3+0]].anspos==0 && showfruitobj[lineboxpos[i*3+0]].showlightbox==1) ||(showfruitobj[lineboxpos[i*3+0]].showlightbox==1 && showfruitobj[lineboxpos[i*3+1]].showlightbox==1 && showfruitobj[lineboxpos[i*3+2]].showlightbox==1)){
					
					// Same y: horizontal stroke through the cells' vertical middle, from the first
					// cell's left edge to the last cell's right edge.
					if(showfruitobj[lineboxpos[i*3+0]].startpos.y==showfruitobj[lineboxpos[i*3+2]].startpos.y){
						showtest=1;
						
						showlinepos=new Vector2(showfruitobj[lineboxpos[i*3+0]].startpos.x,showfruitobj[lineboxpos[i*3+0]].startpos.y+showfruitobj[lineboxpos[i*3+0]].showsize.y/2);
						showlinepos2=new Vector2(showfruitobj[lineboxpos[i*3+2]].startpos.x+showfruitobj[lineboxpos[i*3+2]].showsize.x,showfruitobj[lineboxpos[i*3+2]].startpos.y+showfruitobj[lineboxpos[i*3+2]].showsize.y/2);
						
						 
					}else if(showfruitobj[lineboxpos[i*3+0]].startpos.x==showfruitobj[lineboxpos[i*3+2]].startpos.x){
						// Same x: vertical stroke through the horizontal middle, from the first
						// cell's top to the last cell's bottom.
						showtest=2;
						showlinepos=new Vector2(showfruitobj[lineboxpos[i*3+0]].startpos.x+showfruitobj[lineboxpos[i*3+0]].showsize.x/2,showfruitobj[lineboxpos[i*3+0]].startpos.y);
						showlinepos2=new Vector2(showfruitobj[lineboxpos[i*3+2]].startpos.x+showfruitobj[lineboxpos[i*3+2]].showsize.x/2,showfruitobj[lineboxpos[i*3+2]].startpos.y+showfruitobj[lineboxpos[i*3+2]].showsize.y);
						
						
					}else if(i==0){
						showtest=3;
						showlinepos2=new Vector2(showfruitobj[lineboxpos[i*3+0]].startpos.x,showfruitobj[lineboxpos[i*3+0]].startpos.y+showfruitobj[lineboxpos[i*3+0]].showsize.y);
						showlinepos=new Vector2(showfruitobj[lineboxpos[i*3+2]].startpos.x+showfruitobj[lineboxpos[i*3+2]].showsize.x,showfruitobj[lineboxpos[i*3+2]].startpos.y);
						
					}else{
						// Remaining lines run from the first cell's top-left to the last cell's
						// bottom-right.
						showtest=4;
						showlinepos=new Vector2(showfruitobj[lineboxpos[i*3+0]].startpos.x,showfruitobj[lineboxpos[i*3+0]].startpos.y);
						showlinepos2=new Vector2(showfruitobj[lineboxpos[i*3+2]].startpos.x+showfruitobj[lineboxpos[i*3+2]].showsize.x,showfruitobj[lineboxpos[i*3+2]].startpos.y+showfruitobj[lineboxpos[i*3+2]].showsize.y);
						
					}
					// A wide green stroke with a thin white one over it.
					DrawLine.DoDrawLine(showlinepos,showlinepos2,Color.green,9);
					DrawLine.DoDrawLine(showlinepos,showlinepos2,Color.white,2);
					
				}
				
			}
			
			
			
		}
	}         
	   
}          
