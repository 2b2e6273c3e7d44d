using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a server export: the request at url makes the server write the file, and once that
/// request has finished the download link of the file is opened.
/// </summary>
public class MyObject : MonoBehaviour {

	public static void SaveAndDownLoadFile(string url, string filename, string downloadurl) {
		Debug.Log("SaveAndDownLoadFile:" + url + "," + filename + "," + downloadurl);
		GameObject obj = new GameObject("MyObject");
		MyObject myobject = obj.AddComponent<MyObject>();
		myobject.StartCoroutine(myobject.WaitForSave(new WWW(url), filename, downloadurl));
	}

	IEnumerator WaitForSave(WWW www, string filename, string downloadurl) {
		yield return www;
		// The link is opened only when the server answered; a failed request leaves nothing to
		// download.
		if (www.error == null || www.error.Length == 0) {
			Debug.Log("save " + filename + " ok:" + www.text);
			Application.OpenURL(downloadurl);
		} else {
			Debug.Log("save " + filename + " error:" + www.error);
		}
	}
}
