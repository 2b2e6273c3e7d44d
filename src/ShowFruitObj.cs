/*
 * One reel whose symbol strip (seven by default) scrolls vertically by offsety pixels, one symbol
 * per showsize.y. A nonzero startmovetime starts a spin. DoUpdate then runs movestep 0, a fast
 * spin lasting over a second, then step 1, slower until past anspos, then steps 2 to 4, a
 * back-forth-back bounce. It finally snaps to anspos and clears startmovetime.
 */
using UnityEngine;

 
 
public class ShowFruitObj   {
	
	public Texture2D[] drawtexture;
	public int[] showposlist;
	public Vector2 startpos=new Vector2(40,430);
	public Vector2 showsize=new Vector2(100,100);
	public int offsety=0;
	public int startoffsety=0;
	public float startmovetime=0;
	public int movestep=0;
	public int anspos=0;
	public int showlightbox=0;
	
	public void DoStart() {
		int i;
		if(showposlist==null){
			showposlist=new int[7];
			for(i=0;i<showposlist.Length;i++){
				showposlist[i]=i;
			}
		}
	
		movestep=0;
	}
	public void DoUpdate() {
		
		float dtime=gametime.nowgametime-startmovetime;
		if(startmovetime!=0){
			// Pixels per second: 16 symbol heights in step 0, 8 in step 1, 4 in later steps;
			// height 100 gives 1600, 800 and 400.
			float speed=showsize.y*16;
			int movesize=0;
			if(movestep>0){
				if(movestep==1){
					speed=showsize.y*8;
				}else{
					speed=showsize.y*4;
				}
			}
			
			offsety=startoffsety+ (int) (dtime*speed);
			int beginlistpos=getbeginlistpos();
			int offsetpos=offsety%(int)showsize.y;
			if(movestep>0){
				movesize=0;
				// Odd steps run forward until the top symbol is anspos and the offset inside it
				// passes height/movesize; even steps run back that far. movesize is 4 in steps 1
				// and 2 and 12 in steps 3 and 4, so height 100 gives 25 px, then 8 px.
				if((movestep%2)==1){
					if(beginlistpos==anspos){
						movesize=4+(movestep/2)*8;
						if(offsetpos>(int)(showsize.y/movesize)){
							offsety=offsety%(int)(showsize.y*showposlist.Length);
							startoffsety=offsety;
							startmovetime=gametime.nowgametime;
							movestep=movestep+1;
						}
					}
				}else if((movestep%2)==0){
					offsety=startoffsety-(int) (dtime*speed);
					movesize=4+((movestep/2)-1)*8;
					if((int) (dtime*speed) >(int)(showsize.y/movesize) ){
						// The reel then rests exactly on anspos with startmovetime 0, which
						// ShowFruit counts as stopped.
						if(movestep>=4){
							startoffsety=anspos*(int)showsize.y;
							startmovetime=0;
							movestep=0;
							offsety=startoffsety;
						}else{
							offsety=offsety%(int)(showsize.y*showposlist.Length);
							startoffsety=offsety;
							startmovetime=gametime.nowgametime;
							movestep=movestep+1;
						}
					}
				}
			}
			offsety=offsety%(int)(showsize.y*showposlist.Length);
			if(movestep==0){
				showlightbox=0;
				if(dtime>1){
					startoffsety=offsety;
					startmovetime=gametime.nowgametime;
					movestep=1;
				}
			}
			
		}
	}   
	public int getbeginlistpos() {
		// Index of the top visible symbol: offsety 250 with height 100 gives 2, wrapped to the
		// strip length.
		int beginlistpos=Mathf.Abs(offsety/(int)showsize.y);
		if(beginlistpos>=showposlist.Length){
			beginlistpos=beginlistpos%showposlist.Length;
		}
		return beginlistpos;
	}
	/// <summary>
	/// For offsety &gt;= 0, symbol k is drawn at offsetpos and symbol k+1 one height above, clipped
	/// by the group; offsety 250 draws symbol 2 at y 50 and symbol 3 at y -50.
	/// </summary>
	public void DoOnGUI() {
		int i;
		
		if(showposlist!=null && drawtexture!=null ){
			Rect showrect=new Rect(startpos.x,startpos.y,showsize.x,showsize.y);
			GUI.BeginGroup (showrect);
			
			int beginlistpos=getbeginlistpos();
			int offsetpos=offsety%(int)showsize.y;
			
			for(i=0;i<2;i++){
				int listpos=beginlistpos+i;
				if(offsety<0){
					listpos=listpos%showposlist.Length;
					if(drawtexture[listpos]!=null){
						GUI.DrawTexture (new Rect(0,(offsetpos+i*showsize.y),showsize.x,showsize.y),drawtexture[listpos]);
						if(offsetpos==0){
							break;
						}
					}
				}else{
					listpos=beginlistpos+i;
					listpos=listpos%showposlist.Length;
					if(listpos<0){
						listpos=showposlist.Length-1;
					}
					if(drawtexture[listpos]!=null){
						GUI.DrawTexture (new Rect(0,(offsetpos-i*showsize.y),showsize.x,showsize.y),drawtexture[listpos]);
					}
				}
			}
			GUI.EndGroup();
		}
	}  
	
	
}         
