// Stand-in for the Unity engine's input and devices (no phone here): keys and taps come from the Engine's queue
// (the console or a test), the location service and Wi-Fi read the values in Device, which a console command or a
// test sets.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds what the scripts read: released keys in keysUp, a location service that steps from
    /// Initializing to Running or Failed by frame count, and a Java bridge that answers from
    /// Device.
    /// </summary>
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter,
        UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown
    }

    /// <summary>The values of this machine's stand-in devices.</summary>
    public static class Device
    {
        public static bool locationEnabled = true;
        public static float latitude;
        public static float longitude;
        public static string wifiBSSID = "";
        public static string wifiSSID = "";
        public static string wifiMac = "";
        public static int ipAddress = 0;
        public static string phoneNumber = "";
    }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude;
        public float longitude;
        public double timestamp;
    }

    public class LocationService
    {
        internal LocationServiceStatus state = LocationServiceStatus.Stopped;
        internal int startFrame;

        public bool isEnabledByUser { get { return Device.locationEnabled; } }

        /// <summary>Initializing on the frame it starts, running from the next frame on (failed when switched off).</summary>
        public LocationServiceStatus status
        {
            get
            {
                if (state == LocationServiceStatus.Initializing && Time.frameCount > startFrame)
                    state = Device.locationEnabled ? LocationServiceStatus.Running : LocationServiceStatus.Failed;
                return state;
            }
        }

        public LocationInfo lastData
        {
            get
            {
                LocationInfo l = new LocationInfo();
                if (status == LocationServiceStatus.Running)
                {
                    l.latitude = Device.latitude;
                    l.longitude = Device.longitude;
                    l.timestamp = Time.realtimeSinceStartup;
                }
                return l;
            }
        }

        public void Start() { Start(10, 10); }
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters)
        {
            // Both arguments are ignored here; Unity uses them for the accuracy and update
            // distance of its fixes.
            if (state == LocationServiceStatus.Running) return;
            state = LocationServiceStatus.Initializing;
            startFrame = Time.frameCount;
        }

        public void Stop() { state = LocationServiceStatus.Stopped; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static int touchCount;
        public static readonly LocationService location = new LocationService();

        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
    }

    public struct WebCamDevice
    {
        public string name { get; set; }
        public bool isFrontFacing { get; set; }
    }

    /// <summary>A camera with no sensor: it plays a grey picture of the requested size.</summary>
    public class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices = { new WebCamDevice { name = "Camera 0", isFrontFacing = true } };
        public string deviceName;
        public bool isPlaying;

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
        {
            this.deviceName = deviceName;
            width = requestedWidth;
            height = requestedHeight;
        }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>The Android Java bridge: answers the few system calls the scripts make from the Device values.</summary>
    public class AndroidJavaObject : System.IDisposable
    {
        protected string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T Call<T>(string methodName, params object[] args)
        {
            object r = null;
            switch (methodName)
            {
                case "getSystemService": r = new AndroidJavaObject("android.net.wifi.WifiManager"); break;
                case "getConnectionInfo": r = new AndroidJavaObject("android.net.wifi.WifiInfo"); break;
                case "getMacAddress": r = Device.wifiMac; break;
                case "getBSSID": r = Device.wifiBSSID; break;
                case "getSSID": r = Device.wifiSSID; break;
                case "getIpAddress": r = Device.ipAddress; break;
                case "toString": r = "SSID: " + Device.wifiSSID + ", BSSID: " + Device.wifiBSSID + ", MAC: " + Device.wifiMac; break;
                case "getLine1Number": r = Device.phoneNumber; break;
            }
            // A method name not listed gives default(T), null or 0, where Unity would call the
            // Java method and throw if it is missing.
            return r is T t ? t : default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            object r = fieldName == "currentActivity" ? new AndroidJavaObject("android.app.Activity") : null;
            return r is T t ? t : default(T);
        }

        /// <summary>
        /// Unity frees the Java reference here; this stub holds none.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
