/*
 * Runs the device location service through a stepwise start-up sequence and, in a static method,
 * performs blocking map web requests signalled through shared static fields. Start clears closed,
 * then repeated workupdate calls move InitStep from 0 up to 4; a failure sets it to 1000 or more,
 * where no step runs and statusmsg keeps the reason. Callers of GPSObjUpdate fill
 * needlatlonaddress, needpiclatlon or needaddresslatlon, and one call serves each pending request
 * in that order. It writes the geocoded position, the map image as JPEG bytes, or the looked-up
 * address to static fields and sets gpsupdatestep. Each wait sleeps the calling thread in 10 ms
 * steps for up to 500 rounds.
 */
using UnityEngine;
using System;
using System.Threading;

using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class GPSObj {

	public string statusmsg;
	public bool closed;
	/// <summary>
	/// Start-up stage: 0 starts the service, 1 checks user permission, 2 waits for Running, 3
	/// checks for failure again, and 4 keeps reporting the position.
	/// </summary>
	public int InitStep;
	public float waittime;
	/// <summary>
	/// Game time at step 0, used for the 20-second limit in step 2.
	/// </summary>
	public float begininittime;

	[System.NonSerialized]
	public static Texture2D needlatlonpic;
	[System.NonSerialized]
	public static byte[] retjpgbytes;
	[System.NonSerialized]
	public static byte[] sendarray = new byte[2097152];
	[System.NonSerialized]
	public static GoogleTool googletool = new GoogleTool();
	[System.NonSerialized]
	public static string needlatlonaddress = string.Empty;
	[System.NonSerialized]
	public static Vector2 needlatlon = new Vector2(0,0);
	[System.NonSerialized]
	public static Vector2 needpiclatlon = new Vector2(0,0);
	[System.NonSerialized]
	public static Vector2 needaddresslatlon = new Vector2(0,0);
	[System.NonSerialized]
	public static string needaddresslatlonaddress = string.Empty;
	[System.NonSerialized]
	public static byte[] recvjpgbytes;
	[System.NonSerialized]
	public static int NowSuperTasteObjs;
	[System.NonSerialized]
	public static SuperTasteObj[] NowSuperTasteObj = new SuperTasteObj[50];
	[System.NonSerialized]
	public static int[] nowrunop2050 = new int[10];
	/// <summary>
	/// Busy flags: index 0 marks an address lookup, 1 a map image fetch and 2 a reverse lookup.
	/// </summary>
	[System.NonSerialized]
	public static int[] nowrun2050update = new int[10];
	[System.NonSerialized]
	public static string nowstatus = string.Empty;
	[System.NonSerialized]
	public static int gpsupdatestep;

	public GPSObj () {
		statusmsg = "no init";
		closed = true;
		waittime = 1;
	}

	public virtual void workupdate () {
		if(closed == false)
		{
			// From 1000 up only the stored failure text remains in statusmsg.
			if(InitStep < 1000)
				statusmsg = ("GPS init "+InitStep);
			if ((InitStep == 0))
			{
				UnityEngine.Input.location.Start();
				begininittime = gametime.nowgametime;
				InitStep++;
				UnityEngine.Debug.Log("gps start");
			}
			else 
				if ((InitStep == 1)) {
				// If the user has turned location off, step 1 becomes 1001 and the sequence ends.
				if ((UnityEngine.Input.location.isEnabledByUser == false))
				{
					statusmsg = "GPS Disible";
					InitStep = (InitStep + 1000);
				}
				else 
				{
					UnityEngine.Debug.Log(("gps isEnabledByUser:"+UnityEngine.Input.location.isEnabledByUser));
					InitStep++;
				}
			}
			else 
				if ((InitStep == 2)) {
				if ((UnityEngine.Input.location.status == UnityEngine.LocationServiceStatus.Running))
				{
					statusmsg = "GPS INIT ok!!";
					InitStep++;
				}
				else 
				{
					statusmsg = ("GPS "+UnityEngine.Input.location.status);
					if ((UnityEngine.Input.location.status == UnityEngine.LocationServiceStatus.Failed))
					{
						statusmsg = "GPS Failed";
						InitStep = 1010;
					}
					else 
						if ((UnityEngine.Input.location.status == UnityEngine.LocationServiceStatus.Stopped)) {
						statusmsg = "GPS Stopped";
						InitStep = 1011;
					}
					else 
						if((gametime.nowgametime - begininittime) >= 20) {
						statusmsg = "GPS INIT more than 20sec,try running!!";
						UnityEngine.Input.location.Stop();
						InitStep = 1000;
					}
				}
			}
			else 
				if ((InitStep == 3)) {
				if ((UnityEngine.Input.location.status == UnityEngine.LocationServiceStatus.Failed)) {
					statusmsg = ("GPS "+"User denied access to device location");
					InitStep = (InitStep + 1000);
				}
				else {
					InitStep++;
				}
			}
			else 
				if ((InitStep == 4)) {
				statusmsg = ((("GPS "+"Location: ")+UnityEngine.Input.location.lastData.latitude)+" "+UnityEngine.Input.location.lastData.longitude);
			}
		}
	}

	/// <summary>
	/// Only clears closed; InitStep is left as it is, so a run after Stop starts again from step 0.
	/// </summary>
	public virtual void Start () {
		bool ckstart = true;
		UnityEngine.Debug.Log("GPS start");
		statusmsg = "GPS start";
		if (closed == ckstart)
			closed = false;
	}
	public virtual void Stop () {
		statusmsg = "Wait Stop";
		UnityEngine.Debug.Log(statusmsg);
		UnityEngine.Input.location.Stop();
		// Resetting the stage lets the next Start and workupdate calls restart the service from
		// step 0.
		InitStep = 0;
		statusmsg = "Stop End";
		closed = true;
		UnityEngine.Debug.Log(statusmsg);
	}

	/// <summary>
	/// Turns a lat/lon offset into screen pixels around the centre. The x part is scaled by
	/// 130/0.00506 and the y part by 86/0.0036967, then the axes swap: the scaled y becomes screen
	/// x and the scaled x is subtracted from the centre for screen y, both times 1.28. Example:
	/// offset (0.00506, 0) gives x at half width and y at half width minus 166.4.
	/// </summary>
	public static Vector2 LatLonToPixelXY (Vector2 latlonoffset) {
		int mappixelx = ((int)(gamedata.standardResolutionX));
		int mappixely = ((int)(gamedata.standardResolutionX));
		Vector2 retvec2 = new Vector2(0,0);
		float scale = 130;
		retvec2.x = latlonoffset.x * scale;
		retvec2.x = retvec2.x / 0.00506f;
		scale = 86;
		retvec2.y = latlonoffset.y * scale;
		retvec2.y = retvec2.y / 0.0036967f;
		scale = retvec2.x;
		retvec2.x = mappixelx / 2 + retvec2.y * 1.28f;
		retvec2.y = mappixely / 2 - scale * 1.28f;
		return retvec2;
	}

	/// <summary>
	/// Returns 0 on every path; results are read from the static fields instead.
	/// </summary>
	public static int GPSObjUpdate () {
		int waitcount = 0;
		string url = string.Empty;
		WWW www = null;
		if(needlatlonaddress != string.Empty)
		{
			waitcount = 0;
			// If another run still holds the flag after 500 waits, this call gives up before
			// sending the request.
			while(nowrun2050update[0] != 0)
			{
				System.Threading.Thread.Sleep(10);
				waitcount = waitcount + 1;
				if(waitcount >= 500)
				{
					Debug.Log("19 waitcount:"+waitcount);
					return 0;
				}
			}
			// Busy flags 0 to 2 keep each request kind to one runner. A timed-out wait after this
			// point clears the flag again before it returns.
			nowrun2050update[0] = 1;
			needlatlon = new Vector2(0,0);
			url = "http://maps.google.com/maps/api/geocode/json?sensor=true&address="+needlatlonaddress;
			Debug.Log("2050 url:"+url);
			www = new WWW(url);
			waitcount = 0;
			while(!www.isDone)
			{
				System.Threading.Thread.Sleep(10);
				Debug.Log("while 5");
				waitcount = waitcount + 1;
				if(waitcount >= 500)
				{
					Debug.Log("13 waitcount:"+waitcount);
					nowrun2050update[0] = 0;
					return 0;
				}
			}
			needlatlon = googletool.GetLatLonFromAddress(www);
			nowstatus = "needlatlonx:"+needlatlon.x+",y:"+needlatlon.y+","+GoogleTool.retmsg+",ads:"+needlatlonaddress+","+url;
			Debug.Log("2050 needlatlon.x:"+needlatlon.x+" y:"+needlatlon.y+" needlatlonaddress:"+needlatlonaddress);
			// Clearing the address marks the lookup done so later calls skip this block.
			needlatlonaddress = string.Empty;
			nowrun2050update[0] = 0;
			gpsupdatestep = 1;
		}
		if(needpiclatlon.x!=0 && needpiclatlon.y!=0)
		{
			Debug.Log("getpic...1");
			waitcount = 0;
			while(nowrun2050update[1] != 0)
			{
				System.Threading.Thread.Sleep(10);
				waitcount = waitcount + 1;
				if(waitcount >= 500)
				{
					Debug.Log("14 waitcount:"+waitcount);
					return 0;
				}
			}
			nowrun2050update[1] = 1;
			Debug.Log("getpic...2");
			url = "http://maps.google.com/maps/api/staticmap?center="+needpiclatlon.x+","+needpiclatlon.y+"&markers=color:blue|label:U|"+needpiclatlon.x+","+needpiclatlon.y+"&markers=label:N|"+24.93839f+","+121.362976f+"&zoom=15&size=400x400&maptype=map&sensor=true&language=zh-TW";
			www = new WWW(url);
			waitcount = 0;
			while(!www.isDone)
			{
				System.Threading.Thread.Sleep(10);
				Debug.Log("while 6");
				waitcount = waitcount + 1;
				if(waitcount >= 500)
				{
					Debug.Log("15 waitcount:"+waitcount);
					nowrun2050update[1] = 0;
					return 0;
				}
			}
			if(needlatlonpic == null)
				needlatlonpic = new Texture2D(450,450,TextureFormat.ARGB32, false );
			www.LoadImageIntoTexture(needlatlonpic);
			// JPEG quality 75; encoding is polled like the download.
			JPGEncoder jpgencode = new JPGEncoder(needlatlonpic, 75f);
			waitcount = 0;
			while(!jpgencode.isDone)
			{
				System.Threading.Thread.Sleep(10);
				Debug.Log("while 7");
				waitcount = waitcount + 1;
				if(waitcount >= 500)
				{
					Debug.Log("16 waitcount:"+waitcount);
					nowrun2050update[1] = 0;
					return 0;
				}
			}
			retjpgbytes = jpgencode.GetBytes();
			nowstatus = "getpic:"+needpiclatlon.x+","+needpiclatlon.y+","+gametime.nowgametime;
			// Zeroing only y is enough to end the request, because both coordinates must be
			// nonzero.
			needpiclatlon.y = 0;
			Debug.Log("2050 retjpgbytes:"+retjpgbytes.Length+","+needpiclatlon.x+","+needpiclatlon.y+","+needlatlonaddress);
			nowrun2050update[1] = 0;
			gpsupdatestep = 2;
		}
		if(needaddresslatlon.x!=0 && needaddresslatlonaddress==string.Empty)
		{
			waitcount = 0;
			while(nowrun2050update[2] != 0)
			{
				System.Threading.Thread.Sleep(10);
				waitcount = waitcount + 1;
				if(waitcount >= 500)
				{
					Debug.Log("17 waitcount:"+waitcount);
					return 0;
				}
			}
			nowrun2050update[2] = 1;
			url = "http://maps.google.com/maps/api/geocode/json?latlng="+needaddresslatlon.x+","+needaddresslatlon.y+"&sensor=true&language=zh-TW";
			Debug.Log("2050 url:"+url);
			www = new WWW(url);
			waitcount = 0;
			while(!www.isDone)
			{
				System.Threading.Thread.Sleep(10);
				Debug.Log("while 10");
				waitcount = waitcount + 1;
				if(waitcount >= 500)
				{
					Debug.Log("18 waitcount:"+waitcount);
					nowrun2050update[2] = 0;
					return 0;
				}
			}
			// Filling this string ends the request; it must be emptied again before another
			// reverse lookup runs.
			needaddresslatlonaddress = googletool.GetAddressFromlatlon(www);
			Debug.Log("2050 needaddresslatlon.x:"+needaddresslatlon.x+" y:"+needaddresslatlon.y+" needaddresslatlonaddress:"+needaddresslatlonaddress);
			nowrun2050update[2] = 0;
			gpsupdatestep = 3;
		}
		return 0;
	}
	public virtual void Main () {}
}
