/*
 * Runs legacy WWW requests one at a time and can log them to PlayerPrefs. runwww and runwww2 start
 * a request when nowwww is 0 and otherwise queue the URL in wwwurllist. The caller polls
 * checkwwwfinish, which copies results into the wwwret fields and clears nowwww.
 * getcanrunwwwlisturl pops the next queued URL once idle. checkrerunwww flags failure on error or
 * timeout. With runurlrecord nonzero, attempts and errors are stored under keys prefixed by
 * urlrecordheadstr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class WebRequestHandle {

	public string initstepstr=string.Empty;
	
	public WWW answww=null;
	public int usewww=0;
	/// <summary>
	/// 1 while a request is in flight and 0 when a new one may start; this gate keeps requests one
	/// at a time.
	/// </summary>
	public int nowwww=0;
	public string errorstr=string.Empty;
	public string wwwretstr=string.Empty;
	public byte[] wwwretbytearray=null;
	/// <summary>
	/// Nonzero selects the binary mode of checkwwwfinish; 8 or more also loads the response as a
	/// texture.
	/// </summary>
	public int runwwwbyte=0;
	public Texture2D loadtexture=null;
	public int rerunwwwbyte=0;
	public AssetBundle wwwassetbundle=null;
	public string runwwwurl=string.Empty;
	/// <summary>
	/// realtimeSinceStartup when the current request began; 0 means nothing is being timed.
	/// </summary>
	public float runwwwtime=0;
	public int runwwws=0;
	public string status=string.Empty;
	public string debugstr=string.Empty;
	public List<string> wwwurllist=new List<string>();
	public string rerunwwwurl=string.Empty;
	public string runquitstr=string.Empty;
	
	public int urlrecords=0;
	public string urlrecordheadstr="wwwobj0_";
	public int runurlrecord=0;
	public List<string> urlrecordlist=new List<string>();
	/// <summary>
	/// Set to 1 by checkrerunwww on failure and not cleared anywhere in this class; while nonzero,
	/// getcanrunwwwlisturl releases nothing.
	/// </summary>
	public int nowrunurlfail=0;
	public string lastrunurlstr=string.Empty;
	public string lastrunurlerrorstr=string.Empty;
	public string runfailurl=string.Empty;
	public float begintime=0;
	
	
	
	/// <summary>
	/// Reloads entries prefix+0 to prefix+(count-1) into urlrecordlist, skipping empty ones, plus
	/// the last run URL and last error.
	/// </summary>
	public void getallurlrecord() {
		Debug.Log( "getallurlrecord:"+runurlrecord+","+urlrecordheadstr);
		if(runurlrecord==0){
			return;
		}
		urlrecordlist.Clear();
		geturlrecords();
		int i;
		for(i=0;i<urlrecords;i++){
			string recordstr=PlayerPrefs.GetString(""+urlrecordheadstr+""+i);
			if(recordstr!=null && recordstr.Length>0){
				urlrecordlist.Add(recordstr);
			}
		}
		lastrunurlstr=""+PlayerPrefs.GetString(""+urlrecordheadstr+"lastrun");
		lastrunurlerrorstr=""+PlayerPrefs.GetString(""+urlrecordheadstr+"error");
		Debug.Log( "urlrecords:"+urlrecords+","+urlrecordheadstr);
	}
	/// <summary>
	/// A missing or non-numeric count leaves urlrecords at 0, since TryParse writes 0 on failure.
	/// </summary>
	public int geturlrecords() {
		if(runurlrecord==0){
			return 0;
		}
		urlrecords=0;
		string recordsstr=PlayerPrefs.GetString(""+urlrecordheadstr+"records");
		if(recordsstr!=null && recordsstr.Length>0){
			int.TryParse(recordsstr,out urlrecords);
		}
		return urlrecords;
	}
	public void delallurlrecord() {
		if(runurlrecord==0){
			return;
		}
		geturlrecords();
		int i;
		for(i=0;i<urlrecords;i++){
			PlayerPrefs.DeleteKey(""+urlrecordheadstr+""+i);
		}
		PlayerPrefs.DeleteKey(""+urlrecordheadstr+"records");
		PlayerPrefs.DeleteKey(""+urlrecordheadstr+"lastrun");
		PlayerPrefs.DeleteKey(""+urlrecordheadstr+"error");
		urlrecords=0;
		urlrecordlist.Clear();
		Debug.Log( "urlrecordlist.Clear,"+urlrecordheadstr);
	}
	/// <summary>
	/// Writes "t:&lt;game time&gt;,&lt;url&gt;" at index count and bumps the count, e.g. with 3
	/// records the entry goes to prefix+3 and records becomes 4.
	/// </summary>
	public void addurlrecord(string addurl) {
		Debug.Log( "addurlrecordrunurlrecord:"+runurlrecord+","+urlrecordheadstr);
		if(runurlrecord==0){
			return;
		}
		geturlrecords();
		
		PlayerPrefs.SetString(""+urlrecordheadstr+""+urlrecords,"t:"+gametime.nowgametime+","+addurl);
		urlrecords++;
		PlayerPrefs.SetString(""+urlrecordheadstr+"records",""+urlrecords);
		PlayerPrefs.Save();
		urlrecordlist.Add("t:"+gametime.nowgametime+","+addurl);
		Debug.Log( "addurlrecord:"+addurl+","+urlrecordheadstr);
	}
	public void addlastrunurlrecord(string lastrunurl) {
		Debug.Log( "addlastrunurlrecord:"+runurlrecord+","+urlrecordheadstr);
		if(runurlrecord==0){
			return;
		}
		lastrunurlstr=""+lastrunurl;
		PlayerPrefs.SetString(""+urlrecordheadstr+"lastrun","t:"+gametime.nowgametime+","+lastrunurl);
		PlayerPrefs.Save();
		Debug.Log( "addlastrunurlrecord:"+lastrunurl+","+urlrecordheadstr);
	}
	/// <summary>
	/// The error is also appended as a normal entry naming the last run URL, so the entry list
	/// keeps attempts and failures in order.
	/// </summary>
	public void addlasturlerrorrecord(string errorstr) {
		if(runurlrecord==0){
			return;
		}
		lastrunurlerrorstr=""+errorstr;
		addurlrecord("err:"+lastrunurlerrorstr+",errurl:"+lastrunurlstr);
		PlayerPrefs.SetString(""+urlrecordheadstr+"error","t:"+gametime.nowgametime+","+errorstr);
		PlayerPrefs.Save();
		Debug.Log( "addlasturlerrorrecord:"+lastrunurlerrorstr+","+urlrecordheadstr);
	}
	public int initok() {
		return 1;
	}
	public void Start () {
		if(initstepstr.Length==0){
			initstepstr="usewwwclass";
			usewww=1;
		}
	}

	/// <summary>
	/// Coroutine: logs the attempt, then starts a request only if none is in flight, otherwise
	/// queues the URL. Yielding answww suspends it until the download ends.
	/// </summary>
	public IEnumerator runwww(string urlstr) {
		begintime=gametime.nowgametime;
		rerunwwwurl=string.Empty;
		rerunwwwbyte=0;
		addurlrecord("f:"+nowrunurlfail+",url:"+urlstr);
		Debug.Log( "WWWObj runwww nowwww:"+nowwww+",urlstr:"+urlstr);
		status="start runwww";
		// After a failure the URL is queued and one frame passes, then the checks below still run.
		if(nowrunurlfail>0){
			wwwurllist.Add(urlstr);
			yield return null;
		}
		if(nowwww==0){
			errorstr=string.Empty;
			wwwretstr=string.Empty;
			wwwretbytearray=null;
			wwwassetbundle=null;
		}
		
		if(nowwww==0){
			runwwwtime=Time.realtimeSinceStartup;
			// 0 would read as no request in checkrerunwww, so a start at exactly time 0 is stored
			// as 0.01.
			if(runwwwtime==0){
				runwwwtime=0.01f;
			}
			wwwassetbundle=null;
			
			runwwwurl=""+urlstr;
			nowwww=1;
			addlastrunurlrecord(urlstr);
			answww=new WWW(urlstr);
			Debug.Log( "runwww :"+urlstr+","+answww);
			debugstr="newWWW:"+urlstr;
			
			status="wwwnowwww:"+nowwww+",answww:"+answww;
			runwwws++;
			yield return answww;
		}else{
			Debug.Log( "add:"+urlstr);
			wwwurllist.Add(urlstr);
		}
		yield return null;
	}
	/// <summary>
	/// Same as runwww, but posts wwwform and leaves begintime alone.
	/// </summary>
	public IEnumerator runwww2(string urlstr, WWWForm wwwform) {
		rerunwwwurl=string.Empty;
		rerunwwwbyte=0;
		addurlrecord("f:"+nowrunurlfail+",url:"+urlstr);
		
		Debug.Log( "WWWObj runwww nowwww:"+nowwww+",urlstr:"+urlstr);
		status="start runwww";
		if(nowrunurlfail>0){
			wwwurllist.Add(urlstr);
			yield return null;
		}
		if(nowwww==0){
			errorstr=string.Empty;
			wwwretstr=string.Empty;
			wwwretbytearray=null;
			wwwassetbundle=null;
		}
		
		if(nowwww==0){
			runwwwtime=Time.realtimeSinceStartup;
			if(runwwwtime==0){
				runwwwtime=0.01f;
			}
			wwwassetbundle=null;
			
			runwwwurl=""+urlstr;
			nowwww=1;
			addlastrunurlrecord(urlstr);
			
			answww=new WWW(urlstr,wwwform);
			Debug.Log( "runwww :"+urlstr+","+answww);
			debugstr="newWWW:"+urlstr;
			
			status="wwwnowwww:"+nowwww+",answww:"+answww;
			runwwws++;
			yield return answww;
		}else{
			Debug.Log( "add:"+urlstr);
			wwwurllist.Add(urlstr);
		}
		yield return null;
	}
	/// <summary>
	/// Timeout is 60 s, 10 s for getupdatedata.php, and 600 s for URLs naming .psd, .png, .jpg,
	/// .dat or asset bundles; later checks win, so a getupdatedata.php URL with .png gets 600.
	/// </summary>
	public int checkrerunwww() {
		int dotime=60;
		int isstarttime=0;
			if(runwwwurl.Length>0 && answww!=null && answww.progress>0){
				isstarttime=1;
			}
				if(runwwwurl.IndexOf("getupdatedata.php")>=0){
					dotime=10;
				}
				if(runwwwurl.IndexOf(".psd")>=0){
					dotime=600;
				}else if(runwwwurl.IndexOf(".png")>=0){
					dotime=600;
				}else if(runwwwurl.IndexOf(".jpg")>=0){
					dotime=600;
				}else if(runwwwurl.IndexOf(".dat")>=0){
					dotime=600;
				}else if(runwwwurl.IndexOf("ssetbundle")>=0){
					dotime=600;
				}
				
				// status becomes five 0/1 flags (timing, error, timed out, progress, URL set) and
				// the URL, e.g. "1,0,1,0,1,<url>" for a stalled request.
				status=string.Empty;
				if(runwwwtime!=0){
					status="1";
				}else{
					status="0";
				}
				if(errorstr.Length>0){
					status+=",1";
				}else{
					status+=",0";
				}
				if((Time.realtimeSinceStartup-runwwwtime)>dotime){
					status+=",1";
				}else{
					status+=",0";
				}
				if(isstarttime==1){
					status+=",1";
				}else{
					status+=",0";
				}
				if(runwwwurl.Length>0){
					status+=",1";
				}else{
					status+=",0";
				}
				status+=","+runwwwurl;
				
				// Failure means an error string, or a timed request past its limit that never
				// showed progress; downloads with progress keep running. Resetting runwwwtime
				// restarts the timeout.
				if(errorstr.Length>0 || (runwwwtime!=0 && (Time.realtimeSinceStartup-runwwwtime)>dotime && isstarttime==0)){
					if(runwwwurl.Length>0){
						
						
						Debug.Log("checkrerunwww:"+errorstr+","+runwwwurl);
						if(errorstr.Length>0){
							addlasturlerrorrecord("runurlerr:"+errorstr);
						}else{
							addlasturlerrorrecord("runurlerr2");
						}
						nowrunurlfail=1;
						runfailurl=""+runwwwurl;
						runwwwtime=Time.realtimeSinceStartup;
					}
				}
			
		return nowrunurlfail;
	}
	/// <summary>
	/// With runwwwbyte above 0, results go only into the fields and the return is empty; otherwise
	/// the text is returned on success, and an empty string while pending, on error or for Graph
	/// redirects.
	/// </summary>
	public string checkwwwfinish() {
		if(runwwwbyte>0){
			if(answww!=null){
				if(!answww.isDone){
					Debug.Log("1progress:"+answww.progress);
				}
				if(answww.isDone && string.IsNullOrEmpty(answww.error)){
					Debug.Log("answww.isDone:"+answww.isDone+",bytes:"+answww.bytes+",assetBundle:"+answww.assetBundle+",text:"+answww.text);
					wwwretbytearray=answww.bytes;
					wwwassetbundle=answww.assetBundle;
		
					status="1 www isDone:"+answww.isDone;
					wwwretstr=""+answww.text;
					Debug.Log("answww.isDone:"+answww.isDone+","+wwwretbytearray+","+wwwretstr+","+wwwassetbundle);
					debugstr="d:"+answww.isDone+",b:"+answww.bytes+",a:"+answww.assetBundle+",t:"+answww.text;
					if(wwwretbytearray!=null){
						Debug.Log( "wwwretbytearray len:"+wwwretbytearray.Length+","+answww.assetBundle);
					}
					if(runwwwbyte>=8){
						loadtexture=answww.texture;
					}
					answww=null;
					nowwww=0;
		
					runwwwtime=0;
					
					// A response containing "exit game finish" quits the application.
					int haveexitcodeindex=wwwretstr.IndexOf("exit game finish");
					if(haveexitcodeindex>=0){
						Debug.Log( "Application.Quit2");
						runquitstr="Application.Quit2";
						Application.Quit();
					}
				}else if(!string.IsNullOrEmpty(answww.error)){
					// On error answww and nowwww stay set, so no queued URL starts; errorstr is
					// what makes checkrerunwww flag the failure.
					debugstr=""+answww.error;
					errorstr=""+answww.error;
					runwwwtime=0;
				}
			}
			return string.Empty;
		}
		if(answww!=null){
			if(!string.IsNullOrEmpty(answww.error)){
				debugstr=""+answww.error;
				errorstr=""+answww.error;
				status=""+errorstr;
				runwwwtime=0;
			}
			if(answww.isDone && string.IsNullOrEmpty(answww.error)){
				if(answww.text.Length>10240){
					Debug.Log( "big Length:"+answww.text.Length);
				}
				Debug.Log( debugstr);
				// For Facebook Graph requests with redirect=false, the body is not returned but
				// appended, with its length, to a fixed URL in rerunwwwurl, and nowwww is cleared.
				if(runwwwurl.IndexOf("graph.facebook.com")>=0){
					if(runwwwurl.IndexOf("redirect=false")>=0){
						wwwretstr=""+answww.text;
						wwwretbytearray=answww.bytes;
						wwwassetbundle=answww.assetBundle;
						wwwretstr="https://www.fruitgames.example/fruittool/echo.php?len="+answww.text.Length+"&"+answww.text;
						rerunwwwurl=""+wwwretstr;
						nowwww=0;
						runwwwtime=0;
					}
				}else{
					status="wwwisDone:"+answww.isDone;
					Debug.Log("answww.isDone:"+answww.isDone);
					wwwretstr=""+answww.text;
					wwwretbytearray=answww.bytes;
					wwwassetbundle=answww.assetBundle;
					loadtexture=answww.texture;
					
					if(answww.text.Length<10000){
						Debug.Log( "wwwretstr:"+wwwretstr+",runtime"+(gametime.nowgametime-begintime));
					}
					
					answww=null;
					nowwww=0;
		
					runwwwtime=0;
					
					int haveexitcodeindex=wwwretstr.IndexOf("exit game finish");
					if(haveexitcodeindex>=0){
						Debug.Log( "Application.Quit4");
						runquitstr="Application.Quit4";
						Application.Quit();
					}
					return wwwretstr;
				}
			}
		}
		return string.Empty;
	}
	/// <summary>
	/// Runs the failure check first, then pops the oldest queued URL only when idle and no failure
	/// is flagged; the caller must start it, and an empty string means nothing to run.
	/// </summary>
	public string getcanrunwwwlisturl() {
		string runwww=string.Empty;
		if(checkrerunwww()==0){
			if(nowwww==0 && wwwurllist.Count>0){
				runwww=""+wwwurllist[0];
				wwwurllist.RemoveAt(0);
			}
		}
		return runwww;
	}
}
