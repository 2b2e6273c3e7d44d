/*
 * Shows a camera feed on a plane for a ten-second window, preferring front-facing devices, and
 * lets the user take a picture or skip. It can also post a downscaled screen capture, with
 * recipient, subject and message fields, to a server. StartCam opens the window and picks a
 * question, OnGUI drives the countdown, buttons and capture each frame, TakeScreenshot0 grabs and
 * shrinks the frame, and StopCam hides the plane. State lives in static fields shared by all of
 * these, so Start must run first to set nowwebcam, camplane and CamTexture. A send requested
 * through sendworkdacar is carried out on the next OnGUI pass.
 */
using UnityEngine;
using System.Collections;
using System;
public class WebCam : MonoBehaviour {
	 public static string messagestr="";
	 public static string messagestr2="";
	 public static string takecamquestionstr="";
	 /// <summary>
	 /// Sends the capture to the address in emailto, appending messagestr to the body and using
	 /// messagestr2 as the attachment's file name.
	 /// </summary>
	 private void SendWorkDaCar(Texture2D w)
	{
		 Debug.Log("SendWorkDaCar:"+emailto);
		 SendPostEmail(emailto,"386打卡資訊:代打卡通知","員工代打卡,附件為代打者照相圖\r\n"+messagestr,w,messagestr2);
	}
	 public static string emailto="";
	/// <summary>
	/// The request runs in WaitForRequest, so this returns at once; a null texture sends only the
	/// text fields.
	/// </summary>
	public void SendPostEmail(string emailtostr,string subject,string message,Texture2D w,string message2="")

    {
        WWWForm form = new WWWForm();
        if (w != null)
        {
            // JPEG quality 50 keeps the upload small.
            byte[] bytes = w.EncodeToJPG(50);
            Debug.Log("jpgbyte:" + bytes + ",Length:" + bytes.Length);

            // The file name slot carries message2, and the part is labelled text/plain although
            // the bytes are JPEG.
            form.AddBinaryData("jpgfile", bytes, message2, "text/plain");
        }

        form.AddField("emailto", emailtostr);
        form.AddField("subject", subject);
        form.AddField("message", message);
        form.AddField("message2", message2);
        string posturl = gamedata.sendemailurl + MapScreen.dbpos + "/workdacar/sendpostemail.php";
        posturl = "http://www.clockin-mail.example" + MapScreen.dbpos + "/workdacar/sendpostemail.php";
        Debug.Log(posturl);
        // Passing a form makes WWW send a POST.
        WWW www = new WWW(posturl, form);
        StartCoroutine(WaitForRequest(www));
    }
	/// <summary>
	/// Only logs the outcome; no caller learns whether the send succeeded.
	/// </summary>
	IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            Debug.Log("WWW Ok! - result: " + www.data);
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }
    }
    public GameObject TextureTarget;
 public static WebCamTexture CamTexture;
 public WWW webcamwww;

 /// <summary>
 /// View state: 0 hidden, 1 opened without permission, 2 playing, 3 playing with a question shown.
 /// </summary>
 public static int camview;

 /// <summary>
 /// If permission is granted while the view is still open, shows the plane and plays the feed,
 /// covering a StartCam call made before permission existed.
 /// </summary>
 IEnumerator CheckWebCam()
 {
   if (!Application.HasUserAuthorization(UserAuthorization.WebCam))
     {
        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
     }
   if (Application.HasUserAuthorization(UserAuthorization.WebCam))
	 {
        hasauthor=2;
		 if(camview>0)
		 {
		  camplane.transform.position=camplanepos;
          CamTexture.Play();
		 }
     }
   yield return null;
  }
 /// <summary>
 /// Hides the plane by moving it to x -5000 after saving its position, so StartCam can put it back.
 /// </summary>
 void Start()
 {
	 nowwebcam=this;
	  camplane=GameObject.Find("ExeCamPlane");
	 Debug.Log("camview:"+camview);
	 if(camplane!=null)
	 {
	  camplanepos=camplane.transform.position;
	  camplane.transform.position=new Vector3(-5000,0,0);
     }
   if (WebCamTexture.devices != null && WebCamTexture.devices.Length > 0)
   {
	   WebCamDevice[] devices =WebCamTexture.devices;
	   int devicecount=-1;
	   // Each front-facing device replaces CamTexture, so the last one listed wins; devicecount
	   // only tells whether any was found.
	   foreach (WebCamDevice dev in devices)
		{
			
			if(dev.isFrontFacing)
			{
				devicecount+=1;
		   CamTexture = new WebCamTexture(dev.name,Screen.width,Screen.height);
			   CamTexture.deviceName=dev.name;
			Debug.Log("c.deviceName:"+CamTexture.deviceName);
		}
		}
		if(devicecount<0)
		{
		  devicecount=0;
		  CamTexture = new WebCamTexture(WebCamTexture.devices [0].name,Screen.width,Screen.height);
		   CamTexture.deviceName=WebCamTexture.devices [0].name;
		    Debug.Log("2c.deviceName:"+CamTexture.deviceName);
        }
   }
   if(CamTexture!=null)
	{
   GetComponent<Renderer>().material.mainTexture = CamTexture;
   // Bound to this object's material but left stopped until StartCam or CheckWebCam plays it.
   CamTexture.Stop();
   }
   int rndvalue=System.DateTime.Now.Millisecond+UnityEngine.Random.Range(0,500)+UnityEngine.Random.Range(0,500);
   Debug.Log("rndvalue:"+rndvalue+","+System.DateTime.Now.Millisecond);

 }
 /// <summary>
 /// Global font sizes and label alignment are changed for drawing and restored before the view
 /// branch ends.
 /// </summary>
 void OnGUI() {
   gamedata.SetRenderScale();
   if(camview>0)
   {
    // Moving hasauthor to 1 starts the permission coroutine only once.
    if(hasauthor==0)
	 {
	  hasauthor=1;
	  StartCoroutine(CheckWebCam());
     }
    int oldbuttonsize=GUI.skin.button.fontSize;
	int oldlabelsize=GUI.skin.label.fontSize;
	 GUI.skin.button.fontSize=32;
     GUI.skin.label.fontSize =32;
	GUIStyle labelstyle =GUI.skin.GetStyle("Label");
    TextAnchor myalign=labelstyle.alignment;
    labelstyle.alignment=TextAnchor.MiddleCenter;
    if(startgetpic==0)
	{
	 int buttonw=(int)gamedata.standardResolutionX/3;
     int buttonh=(int)gamedata.standardResolutionY/15;
	  if(GUI.Button(new Rect(40,gamedata.standardResolutionY-buttonh*3/2,buttonw,buttonh),""+workdacar.getlanguagestr(147)))
	 {
	  startgetpic=1;
	 }
	   if(GUI.Button(new Rect(gamedata.standardResolutionX-(buttonw+40),gamedata.standardResolutionY-buttonh*3/2,buttonw,buttonh),""+workdacar.getlanguagestr(146)))
	 {
	  startgetpic=2;
	  Screenshot=null;
	  GC.Collect();
      StopCam();
	 }
	  // Seconds left; started at 100.0 and now 103.7 gives 10-3 = 7.
	  int showlefttime=10-(int)(gametime.nowgametime-webcamstarttime);
	   // On timeout the camera closes, any pending send is cancelled and shared menu state is
	   // reset.
	   if(showlefttime<=0)
	   {
        showlefttime=0;
	   sendworkdacar=0;
       StopCam();
       MapScreen.systeminfopushbtnmode=0;
       MapScreen.systeminfomode=0;
       MapScreen.systeminfostr="";
       workdacar.absdacar9btnid=0;
       workdacar.gamemenuobj[9].pushbtnid=0;
	   }
      GUI.skin.label.fontSize =32;

	  if(takecamquestionstr.Length>0)
	  {
	    GUI.Label(new Rect(0,gamedata.standardResolutionY-buttonh*2-50,gamedata.standardResolutionX,50),""+workdacar.getlanguagestr(159)+takecamquestionstr,labelstyle);

	  }
      GUI.skin.label.fontSize =60;
      GUI.Label(new Rect(0,gamedata.standardResolutionY-buttonh*3/2,gamedata.standardResolutionX,buttonh),""+showlefttime,labelstyle);
    
    }
   else
	if(startgetpic==1)
	{
	 // Moving to 3 before starting the coroutine stops later passes from starting a second
	 // capture.
	 startgetpic=3;
	 
	StartCoroutine(TakeScreenshot0());
	}

    labelstyle.alignment=myalign;
    GUI.skin.button.fontSize=oldbuttonsize;
	GUI.skin.label.fontSize=oldlabelsize;
	
   }
   // The flag is cleared before sending, so one request gives at most one send.
   if(sendworkdacar>0)
   {
	sendworkdacar=0;
    if(Screenshot!=null)SendWorkDaCar(Screenshot);
   }
  gamedata.SetRenderScaleEnd();
 }
 public static int sendworkdacar=0;
 /// <summary>
 /// Permission state: 0 not asked, 1 request running, 2 granted.
 /// </summary>
 public static int hasauthor=0;
  public static Texture2D Screenshot;
 public static GameObject camplane=null;
 public static Vector3 camplanepos;
/// <summary>
/// Without permission camview stays 1 and CheckWebCam, started from OnGUI, plays the feed later.
/// </summary>
static public void StartCam()
{
   if(CamTexture!=null)
 {
    Debug.Log("StartCam t:"+Screenshot);
    if(nowwebcam.TextureTarget!=null&&gmainTexture!=null)
    {
     nowwebcam.TextureTarget.GetComponent<Renderer>().material.mainTexture=gmainTexture;
    }
   camview=1;
   webcamstarttime=gametime.nowgametime;
   if (Application.HasUserAuthorization(UserAuthorization.WebCam))
   {
	   camplane.transform.position=camplanepos;
	  CamTexture.Play();
	   camview=2;
	   startgetpic=0;
      webcamstarttime=gametime.nowgametime;
      takecamquestionstr="";
      if(workdacar.rulestrs!=null&&workdacar.rulestrs.Length>=2)
      {
       // Integer Random.Range excludes its upper bound, so with Length 5 q is 0 to 2 and the index
       // 1 to 3; with three or more entries the first and last are never picked.
       int q=UnityEngine.Random.Range(0,workdacar.rulestrs.Length-2);
       takecamquestionstr=workdacar.rulestrs[1+q];
       camview=3;
      }
   }
 }
}
public static float webcamstarttime=0;
/// <summary>
/// Assumes Start found the plane whenever a camera texture exists.
/// </summary>
static public void StopCam()
{
 if(CamTexture!=null)
 {
	 
	 camplane.transform.position=new Vector3(-5000,0,0);
   camview=0;
   CamTexture.Stop();
   webcamstarttime=0;
 }
}
/// <summary>
/// Capture state: 0 waiting for the user, 1 requested, 3 running, 2 finished or skipped.
/// </summary>
public static int startgetpic=0;
public static WebCam nowwebcam;
/// <summary>
/// Saved the first time a capture replaces TextureTarget's texture, so StartCam can restore it.
/// </summary>
public static Texture gmainTexture;
 public IEnumerator TakeScreenshot0() {
  System.GC.Collect();
    // ReadPixels needs the finished frame, so reading waits for the end of the frame.
    yield return new WaitForEndOfFrame ();
int width=Screen.width;
 int height=Screen.height;
Debug.Log("TakeScreenshot0 t:"+Screenshot);
if(Screenshot!=null)Destroy(Screenshot);
Screenshot = new Texture2D (width,height);
 Screenshot.ReadPixels(new Rect(0,0,width,height),0,0);
 Screenshot.Apply();
 Color32[] sourcepixels=Screenshot.GetPixels32();
 int resizescale=1;
 int newwidth=width/resizescale;
 int newheight=height/resizescale;
 int maxresizepixels=512;
 // Doubles the step until both sides are below 512; 1920x1080 gives 960x540 at step 2, still too
 // large, then 480x270 at step 4.
 while(newwidth>=maxresizepixels||newheight>=maxresizepixels)
 {
  resizescale=resizescale*2;
  newwidth=width/resizescale;
  newheight=height/resizescale;
 }
 Color32[] newpixels=new Color32[newwidth*newheight];
 int newx=0;
 int newy=0;
 for(newy=0;newy<newheight;newy++)
 {
 for(newx=0;newx<newwidth;newx++)
 {
   // Nearest-neighbour sampling: each new pixel copies the source pixel at (newx*step, newy*step).
   newpixels[newy*newwidth+newx]=sourcepixels[newy*resizescale*width+(newx*resizescale)];
 }	 
 }
 Texture2D newt=new Texture2D(newwidth,newheight,TextureFormat.RGB24,false);
 if(newt!=null)
 {
  Debug.Log("Resize ok!");
newt.SetPixels32(newpixels);
 newt.Apply();
 Destroy(Screenshot);
 Screenshot=newt;
System.GC.Collect();
 }
 
 if(TextureTarget!=null)
 {
  if(gmainTexture==null)
  {
   gmainTexture=TextureTarget.GetComponent<Renderer>().material.mainTexture;
  }
  TextureTarget.GetComponent<Renderer>().material.mainTexture=Screenshot;
 }
 System.GC.Collect();
 WebCam.StopCam();
 WebCam.startgetpic=0;
startgetpic=2;
System.GC.Collect();
WebCam.StopCam();
 }
}
