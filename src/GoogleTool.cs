/*
 * Pulls latitude, longitude and address values out of the raw text of WWW responses by finding key
 * names and cutting substrings at fixed offsets. GetLocalLatLon makes its own request and blocks
 * the calling thread while it waits. The other methods take a request the caller has already made.
 * A missing delimiter makes Substring throw, and malformed numbers make float.Parse throw.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GoogleTool
{
	/// <summary>
	/// Static, so the last failing geocode response text is shared by every instance.
	/// </summary>
	[System.NonSerialized]
	public static string retmsg = string.Empty;
	public virtual Vector2 GetLocalLatLon ()
	{
		bool done = true;
		Vector2 LatLon = new Vector2 (0, 0);
		string url = "http://freegeoip.net/json/203.0.113.10";

		WWW www1 = new WWW (url);
		int find_count = 0;
		// Polls every 50 ms and gives up after the 21st sleep, roughly one second; the text check
		// below still runs on whatever has arrived.
		while (!www1.isDone) {
			System.Threading.Thread.Sleep (50);
			find_count = find_count + 1;
			if (find_count > 20) {
				Debug.Log ("GetLocalLatLon timeout");
				break;
			}
		}
	
		if (www1.isDone == done && www1.text.Contains ("lat:") && www1.text.Contains ("lon:")) {
			int first = www1.text.IndexOf ("lat:");
			int len = www1.text.IndexOf (",lon:");
			string str = www1.text.Substring (first + 4, len - first - 4);
			string str2 = www1.text.Substring (len + 5);
			Debug.Log ("latstr:" + str + ",lonstr:" + str2);
		}
		Debug.Log ("GetLocalLatLon:" + www1.text);
		return(LatLon);

	}

	//Latitude  Longitude

	
	public virtual Vector2 GetIPLatLon (WWW www)
	{
		bool done = true;
		Vector2 LatLon = new Vector2 (0, 0);
		
		if (www.isDone == done && www.text.Contains ("latitude") && www.text.Contains ("longitude")) {
			int i_latitude_first = www.text.IndexOf ("latitude");
			// Skipping 10 characters passes the key plus its closing quote and colon, so
			// "latitude":25.03, yields 25.03 after the cut at the next comma.
			string str_latitude = www.text.Substring (i_latitude_first + 10);
			int i_latitude_last = str_latitude.IndexOf (",");
			string str_latitude2 = str_latitude.Substring (0, i_latitude_last);
	
			int i_longitude_first = www.text.IndexOf ("longitude");
			string str_longitude = www.text.Substring (i_longitude_first + 11);
			int i_longitude_last = str_longitude.IndexOf (",");
			string str_longitude2 = str_longitude.Substring (0, i_longitude_last);
			LatLon.x = float.Parse (str_latitude2);
			LatLon.y = float.Parse (str_longitude2);
			
		}
		
		return(LatLon);
	}

	public virtual string GetAddressFromlatlon (WWW www)
	{
		bool done = true;
		string address = string.Empty;

		if (www.isDone == done && www.text.Contains ("formatted_address")) {
			int first = www.text.IndexOf ("formatted_address");
			// The offset 22 covers the 17-character key plus the quote, space, colon, space and
			// opening quote that follow it.
			string str = www.text.Substring (first + 22);
			// The cut stops at the closing quote, so commas inside the address are kept.
			int last = str.IndexOf ("\"");
			address = str.Substring (0, last);
		}
		
		return(address);
	}
	//http://code.google.com/intl/zh-TW/apis/maps/documentation/geocoding/index.html#JSON

			/*"location" : {
               "lat" : 37.4216886,
               "lng" : -122.0837444
            }*/
	public virtual Vector2 GetLatLonFromAddress (WWW www)
	{
		bool done = true;
		Vector2 LatLon = new Vector2 (-1, -1);


		if (www.isDone == done) {
			Debug.Log("GetLatLonFromAddress:"+www.text);
			int first = www.text.IndexOf ("location");
			if (www.text.Contains ("lat") && www.text.Contains ("lng") && first>=0) {
				string str = www.text.Substring (first);
	 	
				int i_latitude_first = str.IndexOf ("lat");
				// Offset 7 skips the key and its quote, space, colon and space; the first "lat"
				// after "location" is used.
				string str_latitude = str.Substring (i_latitude_first + 7);
				int i_latitude_last = str_latitude.IndexOf (",");
				string str_latitude2 = str_latitude.Substring (0, i_latitude_last);
	
				int i_longitude_first = str.IndexOf ("lng");
				string str_longitude = str.Substring (i_longitude_first + 7);
				// Longitude ends at the closing brace of the location block rather than at a
				// comma.
				int i_longitude_last = str_longitude.IndexOf ("},");
				string str_longitude2 = str_longitude.Substring (0, i_longitude_last);
	
				LatLon.x = float.Parse (str_latitude2);
				LatLon.y = float.Parse (str_longitude2);
			} else {
				// Failure codes: -2 means not done; otherwise -3, becoming -4 if "lat" appears,
				// minus 10 if "lng" appears, minus 100 if "location" appears, so lat and lng
				// without location gives -14.
				LatLon.x = -3;
				retmsg = www.text;
				if(www.text.Contains ("lat"))LatLon.x = -4;
				if(www.text.Contains ("lng"))LatLon.x = LatLon.x-10;
				if(first >=0)LatLon.x = LatLon.x-100;
			}
		} else
			LatLon.x = -2;
		
		return(LatLon);
	}
}
