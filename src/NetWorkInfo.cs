/*
 * Gathers device network identity and connectivity state into static fields that every caller
 * shares. On Android it asks the current activity's wifi service for the MAC, BSSID, SSID,
 * connection text and IP. If no wifi info is found, it falls back to the .NET network interfaces.
 * Start fills physicalAddress once if it is empty, and Update repeats the lookup every three
 * seconds of real time and polls reachability each frame. runstep records how far the lookup got,
 * so a Java call that throws leaves the last step reached visible.
 */
using UnityEngine;

public class NetWorkInfo : MonoBehaviour 
{
	/// <summary>
	/// The lastIsConnectedToInternet
	/// </summary>
    public static bool lastIsConnectedToInternet = false;
	/// <summary>
	/// The isConnectedToInternet
	/// </summary>
	public static bool isConnectedToInternet = false;
	/// <summary>
	/// Set true by every CheckConnect call and cleared only when reachability differs from the
	/// previous call, so false marks a fresh transition.
	/// </summary>
	public static bool wasNotifiedNetwork = false;

	public static string physicalAddress = "";
	/// <summary>
	/// GetMacAddress fills slots 0 to 4; the rest stay empty strings after Awake or Start.
	/// </summary>
	public static string[] wifiinfo = new string[10];
	public static string showmsg = "";
	public static string showmsg2 = "";
	public static int runstep = -1; 

	public static string imeistr = "";

	/// <summary>
	/// Real time of the last lookup in Update; because it starts at zero, the first repeat comes
	/// once more than three seconds have passed since startup.
	/// </summary>
	public static float checktime = 0;

	/// <summary>
	/// Awake this instance.
	/// </summary>
    void Awake()
    {
		int i = 0; 
		for (i = 0; i < NetWorkInfo.wifiinfo.Length; i++) {
			NetWorkInfo.wifiinfo[i] = "";
		}
		
    }
	// Use this for initialization
	void Start () {
		int i = 0; 
		for (i = 0; i < NetWorkInfo.wifiinfo.Length; i++) {
			NetWorkInfo.wifiinfo[i] = "";
		}
		
		// The lookup runs here only when no address is cached yet; Update repeats it later either
		// way.
		if (NetWorkInfo.physicalAddress.Length == 0) {
			NetWorkInfo.GetMacAddress ();
		}
		
		Debug.Log(physicalAddress);
	}
	public static string getimeistr() {
		// Asks the current Unity activity for the phone system service through the Android bridge.
		AndroidJavaObject telephonyManager = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getSystemService", "phone"); 
		if (telephonyManager != null) {
		    imeistr = telephonyManager.Call<string>("getLine1Number");
			// A null from Java becomes an empty string, so the returned value is not null once the
			// service was found.
			if (imeistr == null) {
				imeistr = "";
			}
		}
		
		return NetWorkInfo.imeistr;
	}
	public static void CheckConnect() {
		// The previous state is saved before the reset. For example, connected then NotReachable
		// gives last true, current false and wasNotifiedNetwork false.
		lastIsConnectedToInternet	= isConnectedToInternet;
		isConnectedToInternet	= false;
		wasNotifiedNetwork = true;
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			isConnectedToInternet = true;
		}
		if (lastIsConnectedToInternet != isConnectedToInternet) {
			wasNotifiedNetwork = false;
		}
	}


	public static string GetMacAddress() 
	{
		int findwifiinfo = 0;
		NetWorkInfo.wifiinfo[0] = "";
		
		NetWorkInfo.runstep = 0;  
		AndroidJavaObject wifiManager = null;
		if (wifiManager == null) {
 	      NetWorkInfo.runstep = 1;
          using (AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"))
          {
 	          NetWorkInfo.runstep = 2;
	          wifiManager = jo.Call<AndroidJavaObject>("getSystemService", "wifi");
          }
		}
		if (wifiManager != null) {
			NetWorkInfo.runstep = 3;
		  // Prefixing with an empty string turns a null Java result into an empty string rather
		  // than null.
		  physicalAddress = "" + wifiManager.Call<AndroidJavaObject>("getConnectionInfo").Call<string>("getMacAddress");
		  NetWorkInfo.runstep = 4; 
		  NetWorkInfo.wifiinfo[0] = "" + wifiManager.Call<AndroidJavaObject>("getConnectionInfo").Call<string>("getBSSID");
		  NetWorkInfo.runstep = 5; 
		  NetWorkInfo.wifiinfo[1] = "" + wifiManager.Call<AndroidJavaObject>("getConnectionInfo").Call<string>("getSSID");
		  NetWorkInfo.runstep = 6;  
          NetWorkInfo.wifiinfo[2] = "toString:" + wifiManager.Call<AndroidJavaObject>("getConnectionInfo").Call<string>("toString");
		  NetWorkInfo.runstep = 7;
		  NetWorkInfo.wifiinfo[3] = "imei:" + SystemInfo.deviceUniqueIdentifier;
		  NetWorkInfo.runstep = 8;
		  NetWorkInfo.wifiinfo[4] = "getIpAddress:" + wifiManager.Call<AndroidJavaObject>("getConnectionInfo").Call<int>("getIpAddress");
		  NetWorkInfo.runstep = 9;
		  
		  // Only a non-empty BSSID counts as finding wifi info. Otherwise the wifi MAC is
		  // discarded below and the interface fallback runs.
		  if (NetWorkInfo.wifiinfo[0].Length > 0) {
		      findwifiinfo = 1;
		  }
		}
		if (findwifiinfo == 0) {
			NetWorkInfo.physicalAddress = "";
		    NetWorkInfo.wifiinfo[0] = NetWorkInfo.physicalAddress;
		}
		
		// The interfaces are walked in enumeration order, and the first one yielding a non-empty
		// address string ends the search, whether or not its description is en0.
		if (physicalAddress.Length == 0) {
		   NetWorkInfo.runstep = 10;
		   System.Net.NetworkInformation.NetworkInterface[] networkcards = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
		   if (networkcards != null && networkcards.Length > 0) 
		   {
				System.Net.NetworkInformation.PhysicalAddress physicalAdd =null;
				foreach ( System.Net.NetworkInformation.NetworkInterface netcard in networkcards)
				{
			        NetWorkInfo.runstep = 11;
				
				    physicalAdd = netcard.GetPhysicalAddress();
				    if (physicalAdd != null) {
					    Debug.Log("" + netcard.Description + ","+ netcard.GetPhysicalAddress());
					    if (netcard.Description == "en0") {
						   NetWorkInfo.physicalAddress = netcard.GetPhysicalAddress().ToString();
						   if (NetWorkInfo.physicalAddress != "") {
				              NetWorkInfo.showmsg2 = NetWorkInfo.physicalAddress;
				              NetWorkInfo.runstep = 12;
				              NetWorkInfo.physicalAddress = netcard.GetPhysicalAddress().ToString();
					          Debug.Log("physicalAddress:" + NetWorkInfo.physicalAddress);
						      break;
						   }
					    }
					    else
					    {
						   NetWorkInfo.physicalAddress = netcard.GetPhysicalAddress().ToString();
						   NetWorkInfo.runstep = 13;
				           if (NetWorkInfo.physicalAddress != "") {
				              NetWorkInfo.showmsg2 = NetWorkInfo.physicalAddress;
				              NetWorkInfo.runstep = 14;
						      break;
				           }
					
					    }
				    }
				    // physicalAdd is reset after each card that did not end the loop, so it stays
				    // set only when the loop broke on a match.
				    physicalAdd = null;
			    }
			    // Reformats the matched address as uppercase hex pairs joined by dashes; for
			    // example, bytes 0A 1B 2C become 0A-1B-2C.
			    if (physicalAdd != null) {
				    if (NetWorkInfo.physicalAddress.Length > 0) {
					    byte[] address = physicalAdd.GetAddressBytes();
					    if (address.Length > 0) {
						   NetWorkInfo.physicalAddress = "";
						   for (int i = 0; i < address.Length; i++) {
							   NetWorkInfo.physicalAddress += string.Format("{0}", address[i].ToString("X2"));
							   if (i != address.Length-1) {
									    NetWorkInfo.physicalAddress += "-";
							   }
						   }
					    }
				    }
			    }
		    }
	   }
		
		// An address containing this pattern is treated as absent and cleared along with
		// wifiinfo[0].
		if (NetWorkInfo.physicalAddress.IndexOf("0:0:0:0:0:0") >= 0) {
			NetWorkInfo.physicalAddress = "";
		    NetWorkInfo.wifiinfo[0] = NetWorkInfo.physicalAddress;
		}
		return NetWorkInfo.physicalAddress;
    }

	// Update is called once per frame
	void Update () {
		// The lookup is throttled to once per three seconds of real time, while reachability is
		// polled every frame.
		if (Time.realtimeSinceStartup - checktime > 3)
		{
			checktime = Time.realtimeSinceStartup;
			GetMacAddress ();
		}
		CheckConnect ();
	}
    void OnGUI()
    {

    }
}
