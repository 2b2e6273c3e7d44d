/*
 * Fills languagestr from the "language" text resource, clearing every entry first, so a missing
 * resource leaves all texts empty; language j of row id goes to j * maxlanguagestrs + id.
 */
using UnityEngine;

public partial class workdacar : MonoBehaviour {
	public static void loadlanguagestr() {
		int j;
		int id;
		for(j=0;j<languagestr.Length;j++) {
			languagestr[j] = string.Empty;
		}
		TextAsset languagetext = Resources.Load("language") as TextAsset;
		if (languagetext == null) {
			return;
		}
		string strSplit = "\r\n";
		char[] charSplit = strSplit.ToCharArray();
		foreach(string line in languagetext.text.Split(charSplit)) {
			// id<TAB>language 0<TAB>language 1<TAB>language 2
			string[] rowInfo = line.Split('\t');
			// Splitting on \r and \n leaves empty pieces, which are skipped like short rows and
			// out-of-range ids; a repeated id overwrites the earlier row.
			if(rowInfo.Length < 4 || !int.TryParse(rowInfo[0], out id) || id < 0 || id >= maxlanguagestrs) {
				continue;
			}
			for(j=0;j<3;j++) {
				languagestr[j * maxlanguagestrs + id] = rowInfo[j + 1];
			}
		}
	}
}
