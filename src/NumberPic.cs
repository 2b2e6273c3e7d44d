/*
 * Draws a numeric string from GUI code as one texture per character placed side by side, and
 * returns the index of the last character drawn, or -1.
 */
using UnityEngine;
 
[System.Serializable]
public  class NumberPic
{

     public Texture2D[]numberpic;
     public int pich =16;
     public int picw=16;
     public NumberPic()
     {
         numberpic =new Texture2D[20];
         pich =16;picw=16;
     }
     public virtual int show(Vector2 startpos,string numberstr)
     {
         int ret=-1;
         if(numberstr!=null)
         {
             int digit=0;
            for(int i=0;i<numberstr.Length;i++)
             {
                 string temp=string.Empty+numberstr[i];
                 if(temp=="-")
                 {
                       ret=i;
                       // A minus sign uses slot 10 and digits use the slot equal to their value;
                       // other characters are skipped but keep their horizontal slot.
                       GUI.DrawTexture(new Rect(startpos.x+i*picw,startpos.y,picw,pich),numberpic[10]);
                 }
                  else if(int.TryParse(temp,out digit)== true)
                 {
                       ret=i;
                      GUI.DrawTexture(new Rect(startpos.x+i*picw,startpos.y,picw,pich),numberpic[digit]);
                 }

             }

         }
         return ret;
     }

}
