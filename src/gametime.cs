/*
 * Keeps three time values. One is a real clock since start-up, another is a second clock that can
 * run faster through a settable speed, and the third is the current local time packed as a
 * yyyyMMddHHmmss number. DoUpdate refreshes all three, and GetSubTimeInfo turns a packed value
 * back into a span measured from now.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
[System.Serializable]public class gametime : MonoBehaviour 
{
public static float nowgametime=0;

public static float nowgametime2speed = 1;//用來換到快轉的速度，時間
public static float nowgametime2=0;
public static float[] lastbeginnowgametime2=new float[2];//[0]:紀錄最後的時間基點，[1]紀錄上次紀錄的時間有多少
public static long nowgametimevalue;//ex:20120325131122=2012年3月25號13點11分22秒


/// <summary>
/// Unpacks the number by division and modulo into a string without zero padding; for example,
/// 20120325131122 gives "2012-3-25 13:11:22". It parses that string with the current culture and
/// returns the absolute gap to now, so both past and future values give a positive span.
/// </summary>
public static TimeSpan GetSubTimeInfo(long timevalue)
    {
    string inputtime="";

    inputtime=inputtime+""+((timevalue/10000000000)+"")+"-";
    inputtime=inputtime+""+(((timevalue/100000000)%100)+"")+"-";
    inputtime=inputtime+""+(((timevalue/1000000)%100)+"")+" ";

    inputtime=inputtime+""+(((timevalue/10000)%100)+"")+":";
    inputtime=inputtime+""+(((timevalue/100)%100)+"")+":";
    inputtime=inputtime+""+((timevalue%100)+"");
        
    DateTime timevalue1=Convert.ToDateTime(inputtime);
    DateTime timevalue2=DateTime.Now;
    TimeSpan t1=new TimeSpan(timevalue1.Ticks);
    TimeSpan t2=new TimeSpan(timevalue2.Ticks);
    TimeSpan t3=t1.Subtract(t2).Duration();//取相差 t1-t2
    return t3;
    }
public static long GetSubTimeSec(long timevalue)
    {
    long n=0;
    TimeSpan t3=GetSubTimeInfo(timevalue);
    n=(long)t3.TotalSeconds;//秒
    return n;
    }
//功能：取得目前遊戲裡的存在时间,單一連續
public static float getnowgametime()
    {
    // Zero marks a scaled clock that has not started. The first call seeds it with the real time
    // and records that moment as the base point.
    if(nowgametime2==0)
        {
        nowgametime2=Time.realtimeSinceStartup;//開機起的時間
        lastbeginnowgametime2[0]=Time.realtimeSinceStartup;lastbeginnowgametime2[1]=nowgametime2;
        }else
        {
        // The scaled time is the stored value plus the real time since the base point, times the
        // speed. For example, with a base value of 10 s set at real time 10 s and a speed of 2, a
        // real time of 15 s gives 10 + 5 × 2 = 20.
        nowgametime2=lastbeginnowgametime2[1]+(Time.realtimeSinceStartup-lastbeginnowgametime2[0])*nowgametime2speed;
        }
    nowgametime=Time.realtimeSinceStartup;
    // Returns the unscaled real time. Callers that want the scaled clock must read nowgametime2.
    return Time.realtimeSinceStartup;//開機起的時間
    }
public static void setnowgametime2speed(int setspeed)
    {
    // Moving the base point before the speed changes keeps time already counted at the old speed
    // from being rescaled by the new one.
    lastbeginnowgametime2[0]=Time.realtimeSinceStartup;lastbeginnowgametime2[1]=nowgametime2;//儲存目前基點
    nowgametime2speed=setspeed;
    }
public static void DoUpdate()//年份*10,000,000,000+月份*100,000,000+日期*1,000,000+時間
    {
    getnowgametime();
    nowgametimevalue=0;
    long n=0;
    // The multipliers are long literals, so the packed value is computed in long and does not
    // overflow int.
    n=DateTime.Now.Year;nowgametimevalue=nowgametimevalue+n*10000000000;
    n=DateTime.Now.Month;nowgametimevalue=nowgametimevalue+n*100000000;
    n=DateTime.Now.Day;nowgametimevalue=nowgametimevalue+n*1000000;
    nowgametimevalue=nowgametimevalue+DateTime.Now.Hour*10000+DateTime.Now.Minute*100+DateTime.Now.Second;//時間
    if(nowgametime==1)Debug.Log ("nowgametime=1");
    }
public override void Main()
    {
    }
}
