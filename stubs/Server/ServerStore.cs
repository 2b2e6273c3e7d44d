// Stand-in for the app's web server: the replacement's data and its endpoints. Companies, staff, accounts,
// punches and every other record are kept as generic records (owner account, type, record id, fields) in
// data.json; replies are built from them in the formats that workdacar.decodewww() parses, wrapped in the
// StringCode envelope where the client decodes one. E-mails are written as files to <data>/outbox.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

public class Account
{
	public long id;
	public string phoneid = "";
	public int type;
	public string token = "";
	public string mobileid = "";
	public string usercode = "";
}

public class Rec
{
	public string acc = "";
	public int type;
	public int id;
	public List<string> f = new List<string>();
	public string Get(int i) { return i < f.Count ? f[i] : ""; }
	public void Set(int i, string v) { while (f.Count <= i) f.Add(""); f[i] = (v ?? "").Replace(',', '，'); }
}

public class StoredData
{
	public Dictionary<string, string> settings = new Dictionary<string, string>();
	public List<Account> accounts = new List<Account>();
	public List<Rec> records = new List<Rec>();
	public long nextid = 1000;
}

public class ServerStore
{
	static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
	readonly string folder, file;
	public StoredData data;
	int mails;

	public ServerStore(string dataFolder)
	{
		folder = dataFolder;
		Directory.CreateDirectory(folder);
		file = Path.Combine(folder, "data.json");
		data = File.Exists(file) ? JsonSerializer.Deserialize<StoredData>(File.ReadAllText(file), json) : new StoredData();
		Default("verBA", "ver20160313a");
		Default("verUA", "ver20160313a");
		Default("rules", "使用者規範#rules.html#隱私權政策#privacy.html");
		Default("freeseats", "5");
		Default("rootpassword", "");
		StringCode.initcharrndtable();
		Save();
	}

	void Default(string key, string value) { if (!data.settings.ContainsKey(key)) data.settings[key] = value; }
	void Save() { File.WriteAllText(file, JsonSerializer.Serialize(data, json)); }
	public string OutboxFolder { get { return Path.Combine(folder, "outbox"); } }

	static string Env(string s) { return StringCode.encodebase64str(s); }

	/// Field names per record type (op 6): the server's table layout.
	static readonly Dictionary<int, string> names = new Dictionary<int, string> {
		{101, "PersonalData:UserCode,CompanyId,CompanyName,Clock0,Clock1,Clock2,Clock3,StaffNo,Name,Lon,Lat,Wifi,LockCompanyId,Clock4,Clock5,Title,Flags,Email,WebPassword"},
		{102, "Company:CompanyId,Name,LoginEmail,Phone,TaxId,Address,ConfirmEmail,Lon,Lat,Wifi,F10,F11,GpsDistance,Password,F14,VerifyCode,TimeZone,F17,F18,F19,F20,F21,F22,F23,F24,Lock,Seats,TopUpDate,Points,VerifiedEmail,BoundDevice,F31,F32,F33,F34,F35"
			// punch sites 1 to 29 after site 0 (fields 35, 7-11): the 30 that menu 27 pages to (getvipstores)
			+ string.Concat(Enumerable.Range(1, 29).Select(k => ",P" + k + "Name,P" + k + "Lon,P" + k + "Lat,P" + k + "Wifi,P" + k + "Gps,P" + k + "Lock"))},
		{103, "Punch:CompanyId,UserCode,CompanyUserId,Name,Date,Time,Type,Lon,Lat,Wifi,Note"},
		{104, "Staff:CompanyId,UserCode,StaffNo,Name,Email,WebPassword"},
		{105, "Item:Name,Price,Days,Seats,Note,Stock,BuyLink,VIPType,Checkpoints"},
		{106, "Order:CompanyId,ItemName,Price,Date,Email,State"},
		{107, "Reserved:Value"},
		{108, "Leave:CompanyId,UserCode,CompanyUserId,Name,SendDate,Date,ConfirmDate,Type,Hours,Text2,Text3,Answer"},
		{109, "SalesVisit:CompanyId,UserCode,Name,Date,Time,Kind,Point,Lon,Lat,Note"},
		{110, "SalesPoint:CompanyId,Name,Position,Note"},
		{111, "Beacon:Id,Name,Code"},
		{112, "Wifi:Id,Name,Mac"},
		{113, "Spot:Id,Name,Code"},
	};

	/// Answers one request; path is the URL path, query the raw query text.
	public string Answer(string method, string path, string query, Dictionary<string, string> form, byte[] jpg)
	{
		lock (this) {
			string name = path.Substring(path.LastIndexOf('/') + 1);
			string[] t = Tokens(query);
			string reply;
			try { reply = Run(name, path, t, form, jpg); }
			catch (Exception e) { Console.Error.WriteLine(name + ": " + e); reply = "nodata"; }
			Console.WriteLine(method + " " + path + "?" + query + " -> " + (reply.Length > 120 ? reply.Substring(0, 120) + "..." : reply));
			return reply;
		}
	}

	static string[] Tokens(string query)
	{
		string[] t = query.Split('&').Select(Uri.UnescapeDataString).ToArray();
		if (t.Length == 1 && t[0].Length >= 9) {
			try {
				string d = StringCode.decodebase64str(t[0]);
				if (d != "nodata") return d.Split('&');
			}
			catch (FormatException) { }
		}
		return t;
	}

	static string At(string[] t, int i) { return i < t.Length ? t[i] : ""; }

	string Run(string name, string path, string[] t, Dictionary<string, string> form, byte[] jpg)
	{
		switch (name) {
		case "getveridstr.php": return Version(path.Contains("/BA/") ? "BA" : "UA", At(t, 0));
		case "getrecordname.php": return Env(RecordNames());
		case "getuserrule.php": return data.settings["rules"];
		case "accountlogin.php": return AccountLogin(At(t, 0), At(t, 1));
		case "createmember.php": return CreateMember(At(t, 0), At(t, 1));
		case "sendconfirmemail.php": return SendConfirm(FindAccount(At(t, 0), ""));
		case "verifyaccount.php": return VerifyAccount(At(t, 0), At(t, 1));
		case "getuserid.php": return GetUserId(At(t, 0), At(t, 1));
		case "getuserall.php": return UserAll(At(t, 0));
		case "getrecord.php": return GetRecord(t);
		case "saveuser.php": return SaveUser(t);
		case "getcompanybyemail.php": return CompanyByEmail(At(t, 0));
		case "companylogin.php": return CompanyLogin(At(t, 0), At(t, 1), At(t, 2), At(t, 3), At(t, 4));
		case "forgetpassword.php": return ForgetPassword(At(t, 0));
		case "sendnewpassword.php": return SendNewPassword(At(t, 0), At(t, 1));
		case "verifyusercode.php": return VerifyUserCode(At(t, 0), At(t, 1));
		case "suggest.php": Mail("service@worksite.example", "問題或建議", string.Join("&", t)); return "已收到:" + string.Join("&", t);
		case "delrecord.php": return DelRecord(At(t, 0), At(t, 1), At(t, 2));
		case "punch.php": return Punch(t);
		case "bindcompany.php": return BindCompany(At(t, 0), At(t, 1), At(t, 2));
		case "addrecord.php" when At(t, 1) == "108": return AddLeave(t);
		case "addorder.php": return AddOrder(At(t, 0), At(t, 1), At(t, 2));
		case "processorder.php": return ProcessOrder(At(t, 0), At(t, 1));
		case "monthamount.php": return MonthAmount(At(t, 0), At(t, 1));
		case "sendpostemail.php":
			if (form == null) return "nodata";
			form.TryGetValue("emailto", out string to);
			form.TryGetValue("subject", out string subject);
			form.TryGetValue("message", out string m1);
			form.TryGetValue("message2", out string m2);
			string mailfile = Mail(to, subject, m1 + "\r\n" + m2);
			if (jpg != null) File.WriteAllBytes(Path.ChangeExtension(mailfile, ".jpg"), jpg);
			return "ok";
		case "saverecordfile3.php": return SaveReport(103, At(t, 0), At(t, 1), At(t, 2));
		case "saverecordfile4.php": return SaveReport(103, At(t, 0), At(t, 1), "");
		case "saverecordfile5.php": return SaveReport(109, At(t, 0), At(t, 1), "");
		case "sendreportemail.php": return SendReport(false, At(t, 0), At(t, 1), At(t, 2));
		case "sendreportemail2.php": return SendReport(true, At(t, 0), At(t, 1), At(t, 2));
		case "addrecord102.php": return SaveCompany(t);
		case "addrecord104.php": return SaveStaff(t);
		case "delrecord104.php": return DelStaff(At(t, 0), At(t, 1));
		case "verifycompanyemail.php": return VerifyCompanyEmail(At(t, 0), At(t, 1));
		}
		if (name.EndsWith(".csv")) return ReportFile(path.Contains("/sales/"), name);
		if (name == "addrecord.php" && At(t, 1) == "110") return SaveSalesPoints(t);
		if (name.StartsWith("addrecord")) return AddRecord(t);
		return "nodata";
	}

	// ---- op 1, 6, 2 ----
	string Version(string ostype, string clienttime)
	{
		long skew = 0;
		if (DateTime.TryParseExact(clienttime.Replace('+', ' '), "yyyy-M-d H:m:s", null, System.Globalization.DateTimeStyles.None, out DateTime ct))
			skew = (long)Math.Abs((DateTime.Now - ct).TotalSeconds);
		return Env(data.settings["ver" + ostype] + ":" + skew);
	}

	static string RecordNames()
	{
		var sb = new List<string>();
		foreach (var kv in names) {
			string[] p = kv.Value.Split(':');
			sb.Add(kv.Key + ",-1," + p[0] + ",");
			string[] fields = p[1].Split(',');
			for (int i = 0; i < fields.Length; i++) sb.Add(kv.Key + "," + i + "," + fields[i] + ",");
		}
		return string.Join(",", sb);
	}

	// ---- accounts (ops 14, 3, 31/32 and the account login) ----
	Account FindAccount(string phoneid, string mobileid)
	{
		if (phoneid.Length == 0) return null;
		if (phoneid == "newuser@vendor.example")
			return data.accounts.FirstOrDefault(a => a.phoneid == phoneid && a.mobileid == mobileid);
		return data.accounts.FirstOrDefault(a => string.Equals(a.phoneid, phoneid, StringComparison.OrdinalIgnoreCase));
	}

	string AccountLogin(string phoneid, string mobileid)
	{
		Account a = FindAccount(phoneid, mobileid);
		if (a == null) return "nodata";
		a.mobileid = mobileid;
		Save();
		return a.id + ";" + a.type;
	}

	string CreateMember(string phoneid, string mobileid)
	{
		if (phoneid.IndexOf('@') < 0) return "nodata";
		Account a = FindAccount(phoneid, mobileid);
		if (a == null) {
			a = new Account { id = ++data.nextid, phoneid = phoneid, mobileid = mobileid, token = new Random().Next(100000, 999999).ToString() };
			// Addresses of the app's own domain cannot receive mail: they are verified at once.
			if (phoneid.EndsWith("@vendor.example")) a.type = 1;
			data.accounts.Add(a);
			Save();
		}
		return a.type == 0 ? SendConfirm(a) : "ok";
	}

	string SendConfirm(Account a)
	{
		if (a == null) return "nodata";
		if (a.type == 0)
			Mail(a.phoneid, "帳號認證", "請點選連結完成認證:\r\nhttp://www.worksite.example/workdacar/verifyaccount.php?" +
				Uri.EscapeDataString(a.phoneid) + "&" + a.token);
		return "ok";
	}

	string VerifyAccount(string phoneid, string token)
	{
		Account a = FindAccount(phoneid, "");
		if (a == null || a.token != token) return "nodata";
		a.type = 1;
		Save();
		return "認證完成 " + a.phoneid;
	}

	string GetUserId(string phoneid, string mobileid)
	{
		Account a = FindAccount(phoneid, mobileid);
		if (a == null) return "nodata";
		if (a.usercode.Length == 0) {
			int n = data.accounts.Count(x => x.usercode.Length > 0) + 1;
			while (data.accounts.Any(x => x.usercode == "KB" + n.ToString("0000"))) n++;
			a.usercode = "KB" + n.ToString("0000");
			Profile(a.usercode);
			Save();
		}
		return Env(a.usercode);
	}

	string VerifyUserCode(string code, string phoneid)
	{
		code = code.ToUpper();
		Account owner = data.accounts.FirstOrDefault(x => x.usercode == code);
		Account a = FindAccount(phoneid, "");
		if (owner == null || a == null) return "nodata;";
		if (owner != a) { owner.usercode = ""; a.usercode = code; Save(); }
		return code + ";" + owner.phoneid + ";";
	}

	// ---- records ----
	IEnumerable<Rec> Rows(string acc, int type) { return data.records.Where(r => r.acc == acc && r.type == type).OrderBy(r => r.id); }

	static string Tuples(IEnumerable<Rec> rows)
	{
		var sb = new List<string>();
		foreach (Rec r in rows)
			for (int i = 0; i < r.f.Count; i++) sb.Add(r.type + "," + r.id + "," + i + "," + r.f[i]);
		return string.Join(",", sb);
	}

	static string EnvOrNodata(IEnumerable<Rec> rows)
	{
		string s = Tuples(rows);
		return s.Length == 0 ? "nodata" : Env(s);
	}

	Rec Company(string companyid)
	{
		if (companyid.Length == 0) return null;
		return data.records.FirstOrDefault(r => r.type == 102 && (string.Equals(r.Get(0), companyid, StringComparison.OrdinalIgnoreCase)
			|| (r.Get(2).Length > 0 && r.Get(2) == companyid)));
	}

	int Seats(Rec c)
	{
		int.TryParse(c.Get(26), out int seats);
		if (seats <= 0) int.TryParse(data.settings["freeseats"], out seats);
		return seats;
	}

	/// The profile (record 101) of a user code; created when missing.
	Rec Profile(string usercode)
	{
		Rec p = data.records.FirstOrDefault(r => r.type == 101 && r.acc == usercode);
		if (p == null) {
			p = new Rec { acc = usercode, type = 101, id = 1 };
			p.Set(0, usercode);
			string[] clocks = { "", "", "", "08:00:V", "17:00:V", "00:00:V", "00:00:V" };
			for (int i = 3; i <= 6; i++) p.Set(i, clocks[i]);
			p.Set(13, "00:00:V");
			p.Set(14, "00:00:V");
			p.Set(18, "");
			data.records.Add(p);
		}
		return p;
	}

	/// Copies the company's values that the profile carries (name, flags, lock) into a profile.
	void ProfileFromCompany(Rec p, Rec c, string mobileid)
	{
		p.Set(1, c.Get(0));
		p.Set(2, c.Get(1));
		p.Set(15, c.Get(1));
		p.Set(9, c.Get(7));
		p.Set(10, c.Get(8));
		p.Set(11, c.Get(9));
		if (mobileid.Length > 0) p.Set(12, c.Get(30) == mobileid ? c.Get(0) : "");
		string dist = c.Get(12).Length > 0 ? c.Get(12) : "100";
		p.f[16] = c.Get(10) + ";" + c.Get(11) + ";" + c.Get(32) + ";" + c.Get(31) + ";" + c.Get(29) + ";" + c.acc + ";" + dist;
	}

	string UserAll(string usercode)
	{
		Rec p = data.records.FirstOrDefault(r => r.type == 101 && r.acc == usercode);
		if (p == null) return "nodata";
		Rec c = Company(p.Get(1));
		if (c != null) ProfileFromCompany(p, c, "");
		var segs = new List<string> { "userall" };
		for (int type = 101; type <= 113; type++) {
			IEnumerable<Rec> rows;
			if (type == 101) rows = new[] { p };
			else if (c == null) rows = new Rec[0];
			else if (type == 103 || type == 108 || type == 109) rows = Rows(c.acc, type).Where(r => r.f.Contains(usercode));
			else if (type == 105 || type == 106 || type == 107) rows = new Rec[0];
			else rows = Rows(c.acc, type);
			segs.Add(EnvOrNodata(rows));
		}
		return string.Join("&", segs);
	}

	/// getrecord.php?type&usercode&companyid&bossmode&filter...: rows of the company (101: of the user),
	/// each filter token matching the start of some field.
	string GetRecord(string[] t)
	{
		int.TryParse(At(t, 0), out int type);
		string usercode = At(t, 1);
		Rec c = Company(At(t, 2));
		IEnumerable<Rec> rows;
		if (type == 101) rows = data.records.Where(r => r.type == 101 && r.acc == usercode);
		else if (type == 105 || type == 106) rows = data.records.Where(r => r.type == type);
		else if (c == null) rows = new Rec[0];
		else if (type == 102) rows = new[] { c };
		else rows = Rows(c.acc, type);
		for (int i = 4; i < t.Length; i++) {
			string filter = t[i];
			if (filter.Length > 0) rows = rows.Where(r => r.f.Any(v => v.StartsWith(filter, StringComparison.OrdinalIgnoreCase)));
		}
		return EnvOrNodata(rows.ToList());
	}

	/// saveuser.php?usercode&companycode&staffno&name&email&webpassword&docompanybind&mobileid (op 8).
	string SaveUser(string[] t)
	{
		string usercode = At(t, 0).ToUpper(), companyid = At(t, 1);
		if (usercode.Length == 0) return "nodata";
		Rec c = null;
		if (companyid.Length > 0) {
			c = Company(companyid);
			if (c == null) return "nodata";
			var staff = Rows(c.acc, 104).ToList();
			Rec s = staff.FirstOrDefault(r => r.Get(1) == usercode);
			if (s == null) {
				if (staff.Count >= Seats(c)) return "nodata;companyusersfull";
				s = new Rec { acc = c.acc, type = 104, id = NextId(c.acc, 104) };
				data.records.Add(s);
			}
			s.Set(0, c.Get(0)); s.Set(1, usercode); s.Set(2, At(t, 2)); s.Set(3, At(t, 3)); s.Set(4, At(t, 4)); s.Set(5, At(t, 5));
			if (At(t, 6) == "2") c.Set(30, At(t, 7));
		}
		Rec p = Profile(usercode);
		p.Set(7, At(t, 2)); p.Set(8, At(t, 3)); p.Set(17, At(t, 4)); p.Set(18, At(t, 5));
		if (c != null) ProfileFromCompany(p, c, At(t, 7));
		Save();
		return Env(Tuples(new[] { p }));
	}

	string CompanyByEmail(string email)
	{
		if (email.Length == 0) return "nodata";
		Rec c = data.records.FirstOrDefault(r => r.type == 102 && (string.Equals(r.Get(2), email, StringComparison.OrdinalIgnoreCase)
			|| string.Equals(r.Get(6), email, StringComparison.OrdinalIgnoreCase)));
		return c == null ? "nodata" : Env(Tuples(new[] { c }));
	}

	/// companylogin.php?companyid&kind&password&mobileid&clienttime (op 12).
	string CompanyLogin(string companyid, string kind, string password, string mobileid, string clienttime)
	{
		if (kind.Contains("100") || kind.Contains("000")) return RootLogin(companyid, kind, password, mobileid);
		Rec c = Company(companyid);
		if (c == null) return Env("nodata100");
		if (password.Length == 0 || password != c.Get(13) || c.Get(25) == "1") return "nodata";
		string skew = Version("BA", clienttime);
		skew = StringCode.decodebase64str(skew).Split(':')[1];
		string lockid = mobileid.Length > 0 && c.Get(30) == mobileid ? c.Get(0) : "";
		return Env(c.Get(1) + "," + lockid + "," + c.Get(2) + "," + c.acc + "," + skew + "," + c.Get(0));
	}

	string ForgetPassword(string companyid)
	{
		Rec c = Company(companyid);
		if (c == null || c.Get(29).Length == 0) return "nodata";
		return "ok:" + c.Get(29);
	}

	string SendNewPassword(string companyid, string password)
	{
		Rec c = Company(companyid);
		if (c == null || c.Get(29).Length == 0 || password.Length == 0) return "nodata";
		c.Set(13, password);
		Save();
		Mail(c.Get(29), "新密碼", "公司代碼:" + c.Get(0) + "\r\n新密碼:" + password);
		return "ok";
	}

	int NextId(string acc, int type)
	{
		var rows = Rows(acc, type).ToList();
		return rows.Count == 0 ? 1 : rows.Max(r => r.id) + 1;
	}

	/// addrecord*.php?acc&type&recordid&field&value&... (record id -1 = one new row per owner and type).
	string AddRecord(string[] t)
	{
		t = NoPaidWrites(t);
		var fresh = new Dictionary<string, Rec>();
		var written = new List<Rec>();
		for (int i = 0; i + 4 < t.Length; i += 5) {
			string acc = t[i];
			if (!int.TryParse(t[i + 1], out int type) || !int.TryParse(t[i + 2], out int id) || !int.TryParse(t[i + 3], out int field) || field < 0) continue;
			Rec r;
			if (id < 0) {
				if (!fresh.TryGetValue(acc + "/" + type, out r)) {
					r = new Rec { acc = acc, type = type, id = NextId(acc, type) };
					data.records.Add(r);
					fresh[acc + "/" + type] = r;
				}
			}
			else {
				r = data.records.FirstOrDefault(x => x.acc == acc && x.type == type && x.id == id);
				if (r == null) { r = new Rec { acc = acc, type = type, id = id }; data.records.Add(r); }
			}
			r.Set(field, t[i + 4]);
			if (!written.Contains(r)) written.Add(r);
		}
		if (written.Count == 0) return "nodata";
		Save();
		return Env(Tuples(written));
	}

	string DelRecord(string acc, string type, string id)
	{
		data.records.RemoveAll(r => r.acc == acc && r.type.ToString() == type && r.id.ToString() == id);
		Save();
		return "nodata";
	}

	/// "Sends" an e-mail: writes it to the outbox folder and returns the file.
	public string Mail(string to, string subject, string body)
	{
		Directory.CreateDirectory(OutboxFolder);
		string name = Path.Combine(OutboxFolder, DateTime.Now.ToString("yyyyMMdd-HHmmss") + "-" + (++mails).ToString("000") + ".txt");
		while (File.Exists(name)) name = Path.Combine(OutboxFolder, DateTime.Now.ToString("yyyyMMdd-HHmmss") + "-" + (++mails).ToString("000") + ".txt");
		File.WriteAllText(name, "To: " + to + "\r\nSubject: " + subject + "\r\n\r\n" + body + "\r\n");
		return name;
	}

	/// Adds a company (record 102 under a new owner account) — the server console's "company" command and tests.
	public Rec AddCompany(string companyid, string password, string name, string verifiedemail)
	{
		lock (this) {
			var c = new Rec { acc = "" + (++data.nextid), type = 102, id = 1 };
			c.Set(0, companyid.ToUpper()); c.Set(1, name); c.Set(13, password); c.Set(6, verifiedemail); c.Set(29, verifiedemail);
			c.Set(35, "");
			data.records.Add(c);
			Save();
			return c;
		}
	}

	public void Setting(string key, string value) { lock (this) { data.settings[key] = value; Save(); } }

	// ---- report files: saverecordfile3/4/5.php, sendreportemail(2).php, GET of a report's .csv ----
	string ReportPath(bool sales, string file) { return Path.Combine(folder, "reports", sales ? "sales" : "old", file); }

	static bool SafeFile(string file) { return file.EndsWith(".csv") && file.IndexOfAny(new[] { '/', '\\' }) < 0 && !file.StartsWith("."); }

	/// "Y-M-D" (or "Y-M-D H:M:S") as yyyymmdd, 0 when it is no date.
	static int DayNum(string date)
	{
		string[] p = date.Trim().Split(' ')[0].Split('-');
		if (p.Length < 3 || !int.TryParse(p[0], out int y) || !int.TryParse(p[1], out int m) || !int.TryParse(p[2], out int d)) return 0;
		return y * 10000 + m * 100 + d;
	}

	static string SortKey(Rec r, int datefield)
	{
		string[] t = r.Get(datefield + 1).Split(':');
		int secs = 0;
		for (int i = 0; i < 3; i++) secs = secs * 60 + (i < t.Length && int.TryParse(t[i], out int v) ? v : 0);
		return DayNum(r.Get(datefield)).ToString("00000000") + secs.ToString("000000");
	}

	/// saverecordfile3/4/5.php?ENV(companyid&COMPANY[_USER]_PERIOD.csv[&usercode]): writes the CSV of the
	/// company's punches (103) or sales visits (109) of the day (yyyymmdd) or month (yyyymm) that ends the file
	/// name, of one employee when a user code is given; the reply names the file and its rows.
	string SaveReport(int type, string companyid, string file, string usercode)
	{
		Rec c = Company(companyid);
		string period = Path.GetFileNameWithoutExtension(file);
		period = period.Substring(period.LastIndexOf('_') + 1);
		if (c == null || !SafeFile(file) || !file.StartsWith(c.Get(0) + "_", StringComparison.OrdinalIgnoreCase)
			|| (period.Length != 6 && period.Length != 8) || !int.TryParse(period, out int when)) return "nodata";
		int datefield = type == 109 ? 3 : 4;
		var rows = Rows(c.acc, type).Where(r => usercode.Length == 0 || string.Equals(r.Get(1), usercode, StringComparison.OrdinalIgnoreCase))
			.Where(r => (period.Length == 8 ? DayNum(r.Get(datefield)) : DayNum(r.Get(datefield)) / 100) == when)
			.OrderBy(r => SortKey(r, datefield)).ToList();
		var lines = new List<string>();
		if (type == 109) {
			lines.Add("日期,時間,使用者代碼,姓名,類別,地點,經度,緯度,備註");
			foreach (Rec r in rows) lines.Add(string.Join(",", r.Get(3), r.Get(4), r.Get(1), r.Get(2), r.Get(5), r.Get(6), r.Get(7), r.Get(8), r.Get(9)));
		}
		else {
			lines.Add("日期,時間,使用者代碼,員工編號,姓名,類別,經度,緯度,Wi-Fi,備註");
			foreach (Rec r in rows) lines.Add(string.Join(",", r.Get(4), r.Get(5), r.Get(1), r.Get(2), r.Get(3), r.Get(6), r.Get(7), r.Get(8), r.Get(9), r.Get(10)));
		}
		string path = ReportPath(type == 109, file);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");
		return file + "," + rows.Count;
	}

	/// sendreportemail(2).php?file&link&email: mails the link of a written report to the company's verified e-mail.
	string SendReport(bool sales, string file, string link, string email)
	{
		Rec c = SafeFile(file) && file.IndexOf('_') > 0 ? Company(file.Substring(0, file.IndexOf('_'))) : null;
		string path = c == null ? "" : ReportPath(sales, file);
		if (c == null || c.Get(29).Length == 0 || !string.Equals(c.Get(29), email, StringComparison.OrdinalIgnoreCase)
			|| !File.Exists(path) || !link.EndsWith("/" + file)) return "nodata";
		int rows = File.ReadAllLines(path).Length - 1;
		Mail(email, (sales ? "業務報表 " : "出勤報表 ") + file, c.Get(1) + " " + file + " (" + rows + ")\r\n" + (link.Contains("://") ? "" : "http://") + link);
		return "ok";
	}

	/// GET of a report's path: the CSV text.
	string ReportFile(bool sales, string file)
	{
		string path = ReportPath(sales, file);
		return SafeFile(file) && File.Exists(path) ? File.ReadAllText(path) : "nodata";
	}

	// ---- company setup (issue 8): the company form, staff, sales points ----

	/// The field/value pairs of the groups acc&amp;type&amp;id&amp;field&amp;value written for one account and type.
	static Dictionary<int, string> Fields(string[] t, string acc, string type)
	{
		var values = new Dictionary<int, string>();
		for (int i = 0; i + 4 < t.Length; i += 5)
			if (t[i] == acc && t[i + 1] == type && int.TryParse(t[i + 3], out int f) && f >= 0) values[f] = t[i + 4];
		return values;
	}

	/// addrecord102.php?acc&amp;102&amp;1&amp;field&amp;value... (menu 1 press 121): the company form and its punch sites.
	/// Account -1 creates the company (new company id, owner account and the free seats); a login e-mail that
	/// already has a company is refused. Fields 0 and 25-32 (id, lock, seats, top-up, points, verified
	/// e-mail, bound device, VIP type, point counts) are the server's own. A confirmation e-mail that is
	/// not verified yet gets a link by mail; the staff profiles take the new values.
	string SaveCompany(string[] t)
	{
		string acc = At(t, 0);
		var values = Fields(t, acc, "102");
		Rec c = data.records.FirstOrDefault(r => r.type == 102 && r.acc == acc);
		if (c == null) {
			values.TryGetValue(2, out string login);
			if (acc != "-1" || login == null || login.IndexOf('@') < 0
				|| data.records.Any(r => r.type == 102 && string.Equals(r.Get(2), login, StringComparison.OrdinalIgnoreCase))) return "nodata";
			int n = data.records.Count(r => r.type == 102) + 1;
			while (Company("CA" + n.ToString("0000")) != null) n++;
			c = new Rec { acc = "" + (++data.nextid), type = 102, id = 1 };
			c.Set(0, "CA" + n.ToString("0000"));
			c.Set(26, data.settings["freeseats"]);
			data.records.Add(c);
		}
		foreach (var kv in values)
			if (kv.Key > 0 && (kv.Key < 25 || kv.Key > 32)) c.Set(kv.Key, kv.Value);
		string mail = c.Get(6);
		if (mail.Length > 0 && !string.Equals(mail, c.Get(29), StringComparison.OrdinalIgnoreCase)) {
			Account a = FindAccount(mail, "");
			if (a != null && a.type == 1) c.Set(29, mail);
			else {
				string token = new Random().Next(100000, 999999).ToString();
				data.settings["companymail:" + c.Get(0)] = token + ";" + mail;
				Mail(mail, "公司認證Email", "請點選連結完成認證:\r\nhttp://www.worksite.example/workdacar/verifycompanyemail.php?" + c.Get(0) + "&" + token);
			}
		}
		foreach (Rec p in data.records.Where(r => r.type == 101 && r.Get(1) == c.Get(0)).ToList()) ProfileFromCompany(p, c, "");
		Save();
		return Env(Tuples(new[] { c }));
	}

	string VerifyCompanyEmail(string companyid, string token)
	{
		Rec c = Company(companyid);
		if (c == null || !data.settings.TryGetValue("companymail:" + c.Get(0), out string v) || v.Split(';')[0] != token) return "nodata";
		c.Set(29, v.Substring(v.IndexOf(';') + 1));
		data.settings.Remove("companymail:" + c.Get(0));
		Save();
		return "認證完成 " + c.Get(29);
	}

	/// addrecord104.php?acc&amp;104&amp;id&amp;field&amp;value... (menu 11, op 10): record id -1 adds the employee of the
	/// user code in field 1 (an existing one, not yet staff, within the seats); otherwise staff no. (2) and
	/// name (3) of the row change. The employee's profile joins the company.
	string SaveStaff(string[] t)
	{
		string acc = At(t, 0);
		Rec c = data.records.FirstOrDefault(r => r.type == 102 && r.acc == acc);
		if (c == null) return "nodata";
		var values = Fields(t, acc, "104");
		int.TryParse(At(t, 2), out int id);
		var staff = Rows(acc, 104).ToList();
		Rec s = staff.FirstOrDefault(r => r.id == id);
		if (s == null) {
			string code = values.TryGetValue(1, out string v) ? v.ToUpper() : "";
			Rec p = data.records.FirstOrDefault(r => r.type == 101 && r.acc == code);
			if (p == null || staff.Any(r => r.Get(1) == code)) return "nodata";
			if (staff.Count >= Seats(c)) return "nodata;companyusersfull";
			s = new Rec { acc = acc, type = 104, id = NextId(acc, 104) };
			s.Set(0, c.Get(0)); s.Set(1, code); s.Set(2, p.Get(7)); s.Set(3, p.Get(8)); s.Set(4, p.Get(17)); s.Set(5, p.Get(18));
			data.records.Add(s);
		}
		foreach (int f in new[] { 2, 3 })
			if (values.TryGetValue(f, out string v)) s.Set(f, v);
		Rec prof = Profile(s.Get(1));
		prof.Set(7, s.Get(2)); prof.Set(8, s.Get(3));
		ProfileFromCompany(prof, c, "");
		Save();
		return Env(Tuples(new[] { s }));
	}

	/// delrecord104.php?acc&amp;id: the employee leaves the company (the row and the profile's company).
	string DelStaff(string acc, string id)
	{
		Rec s = data.records.FirstOrDefault(r => r.type == 104 && r.acc == acc && r.id.ToString() == id);
		if (s == null) return "nodata";
		data.records.Remove(s);
		Rec p = data.records.FirstOrDefault(r => r.type == 101 && r.acc == s.Get(1));
		if (p != null && p.Get(1) == s.Get(0)) { p.Set(1, ""); p.Set(2, ""); }
		Save();
		return "nodata";
	}

	/// addrecord.php groups of record 110 (sales points): written as any record; a point whose position
	/// (field 2) is written empty is deleted.
	string SaveSalesPoints(string[] t)
	{
		string reply = AddRecord(t);
		data.records.RemoveAll(r => r.type == 110 && r.acc == At(t, 0) && r.Get(2).Length == 0);
		Save();
		return reply;
	}

	// ---- punches (op 9), leave (record 108, op 29), the company punch device (menu 15) ----
	static DateTime Day(string date) { DateTime.TryParse(date, out DateTime d); return d.Date; }

	/// punch.php?kind&usercode&companyid&type&date&time&lon&lat&place&note&mobileid&bossmode (op 9): kind 0 own punch,
	/// 1 attendance note / leave entry, 2 sales visit, 3 missed punch, 4 proxy punch. Writes record 103 (109 for a
	/// visit) of a staff member; a proxy punch needs this device bound to the company ("nolock"). Daily limits:
	/// a punch type three times a day, and an own punch once ("nodata32"); three notes a day; settings "salesdaylimit"
	/// visits a day ("nodata3"). Replies "nodata;date time".
	string Punch(string[] t)
	{
		string kind = At(t, 0), user = At(t, 1).ToUpper(), type = At(t, 3), date = At(t, 4), time = At(t, 5);
		Rec c = Company(At(t, 2));
		Rec s = c == null ? null : Rows(c.acc, 104).FirstOrDefault(r => r.Get(1) == user);
		if (s == null || type.Length == 0 || (kind == "1" && (At(t, 9).Length == 0 || Day(date) == DateTime.MinValue))) return "nodata";
		if (kind == "4" && (At(t, 10).Length == 0 || c.Get(30) != At(t, 10))) return "nolock";
		if (kind == "3" && (Day(date) == DateTime.MinValue || !TimeSpan.TryParse(time, out TimeSpan _))) return "nodata";
		if (kind != "1" && kind != "3") date = DateTime.Now.ToString("yyyy-M-d");
		if (kind != "3") time = DateTime.Now.ToString("HH:mm:ss");
		int rt = kind == "2" ? 109 : 103, df = kind == "2" ? 3 : 4;
		var today = Rows(c.acc, rt).Where(r => r.Get(1) == user && Day(r.Get(df)) == Day(date)).ToList();
		int.TryParse(data.settings.TryGetValue("salesdaylimit", out string limit) ? limit : "30", out int salesday);
		int same = today.Count(r => r.Get(10).Length == 0 && r.Get(6) == type);
		if (kind == "2" ? today.Count >= salesday : kind == "1" ? today.Count(r => r.Get(10).Length > 0) >= 3 : same >= 3) return "nodata3";
		if (kind == "0" && same > 0) return "nodata32";
		var p = new Rec { acc = c.acc, type = rt, id = NextId(c.acc, rt) };
		string[] f = rt == 109
			? new[] { c.Get(0), user, s.Get(3), date, time, type, At(t, 9), At(t, 6), At(t, 7), "", At(t, 8), "" }
			: new[] { c.Get(0), user, s.Get(2), s.Get(3), date, time, type, At(t, 6), At(t, 7), At(t, 8), kind == "1" ? At(t, 9) : "" };
		for (int i = 0; i < f.Length; i++) p.Set(i, f[i]);
		data.records.Add(p);
		Save();
		return "nodata;" + date + " " + time;
	}

	/// bindcompany.php?companyid&mobileid&usercode (menu 15, op 8): this device becomes the company's punch device;
	/// the reply is the profile row (101) whose field 12 names the company it is bound to.
	string BindCompany(string companyid, string mobileid, string usercode)
	{
		Rec c = Company(companyid);
		if (c == null || mobileid.Length == 0) return "nodata";
		c.Set(30, mobileid);
		Save();
		var p = new Rec { acc = "", type = 101, id = 1 };
		p.Set(0, usercode); p.Set(1, c.Get(0)); p.Set(2, c.Get(1)); p.Set(12, c.Get(0));
		return Env(Tuples(new[] { p }));
	}

	/// addrecord.php of record 108 (op 29): a new leave request needs its user code, date and leave type (fields
	/// 1, 5, 7); a decision (field 11: 1 approved, 2 rejected) needs the request to exist.
	string AddLeave(string[] t)
	{
		if (At(t, 2) == "-1") {
			for (int i = 0; i + 4 < t.Length; i += 5)
				if ((t[i + 3] == "1" || t[i + 3] == "5" || t[i + 3] == "7") && t[i + 4].Trim().Length == 0) return "nodata";
		}
		else if (!data.records.Any(r => r.acc == At(t, 0) && r.type == 108 && r.id.ToString() == At(t, 2))) return "nodata";
		return AddRecord(t);
	}

	// ---- root administration, store and orders (jobs 32, 33) ----
	// Items (105) and orders (106) are kept under the owner "store". Order field 5 is the billing state:
	// "0" unpaid, "1" paid (only MarkPaid, the billing service's answer, sets it), "2" applied to the company.

	bool RootDevice(string mobileid) { return mobileid.Length > 0 && data.settings.TryGetValue("rootdevice", out string d) && d == mobileid; }

	/// Kind "000": every company, with the root password (or "000" from the device that gave it). Kind "100": the
	/// companies of one owner account, with that company's password (or "100" from the root device).
	string RootLogin(string companyid, string kind, string password, string mobileid)
	{
		IEnumerable<Rec> rows;
		if (kind.Contains("000")) {
			string root = data.settings["rootpassword"];
			if (!(root.Length > 0 && password == root) && !(password == "000" && RootDevice(mobileid))) return "nodata";
			data.settings["rootdevice"] = mobileid;
			Save();
			rows = data.records.Where(r => r.type == 102);
		}
		else {
			Rec c = Company(companyid);
			if (c == null) return Env("nodata100");
			if (!(password.Length > 0 && password == c.Get(13) && c.Get(25) != "1") && !(password == "100" && RootDevice(mobileid))) return "nodata";
			rows = data.records.Where(r => r.type == 102 && r.acc == c.acc);
		}
		var list = new List<string>();
		foreach (Rec r in rows) {
			list.Add("-1"); list.Add(r.acc);
			for (int i = 0; i < Math.Max(r.f.Count, 31); i++) { list.Add("" + i); list.Add(r.Get(i)); }
		}
		return list.Count == 0 ? Env("nodata100") : Env(string.Join(",", list));
	}

	/// Record writes may not make or change orders, nor a company's seats, top-up date, points, VIP type or
	/// checkpoint counts.
	static string[] NoPaidWrites(string[] t)
	{
		var keep = new List<string>();
		for (int i = 0; i + 4 < t.Length; i += 5)
			if (t[i + 1] != "106" && !(t[i + 1] == "102" && (t[i + 3] == "26" || t[i + 3] == "27" || t[i + 3] == "28" || t[i + 3] == "31" || t[i + 3] == "32")))
				keep.AddRange(t.Skip(i).Take(5));
		return keep.ToArray();
	}

	/// addorder.php?companyid&itemrecordid&email (op 19): an unpaid order of an item, for the buyer's account
	/// e-mail or else the company's verified e-mail.
	string AddOrder(string companyid, string itemid, string email)
	{
		Rec c = Company(companyid);
		Rec item = data.records.FirstOrDefault(r => r.type == 105 && r.id.ToString() == itemid);
		if (c != null && email.Length == 0) email = c.Get(29);
		if (c == null || item == null || email.Length == 0) return "nodata";
		var o = new Rec { acc = "store", type = 106, id = NextId("store", 106) };
		o.Set(0, c.Get(0)); o.Set(1, item.Get(0)); o.Set(2, item.Get(1)); o.Set(3, DateTime.Now.ToString("yyyy-M-d")); o.Set(4, email); o.Set(5, "0");
		data.records.Add(o);
		Save();
		return Env(Tuples(new[] { o }));
	}

	/// The billing service's answer for an order: paid. Nothing in a request calls it.
	public bool MarkPaid(int orderid)
	{
		lock (this) {
			Rec o = data.records.FirstOrDefault(r => r.acc == "store" && r.type == 106 && r.id == orderid);
			if (o == null || o.Get(5) != "0") return false;
			o.Set(5, "1");
			Save();
			return true;
		}
	}

	/// processorder.php?orderid&mobileid (op 20, root device only): a paid order's item gives its company the
	/// item's seats (field 3) for its days (field 2), the seat-days left over added, and the VIP type (field 7)
	/// and packed checkpoint counts (field 8) that it names; "nodata6" when the order's e-mail is not the
	/// company's verified e-mail.
	string ProcessOrder(string orderid, string mobileid)
	{
		Rec o = data.records.FirstOrDefault(r => r.acc == "store" && r.type == 106 && r.id.ToString() == orderid);
		if (!RootDevice(mobileid) || o == null || o.Get(5) != "1") return "nodata";
		Rec c = Company(o.Get(0));
		Rec item = data.records.FirstOrDefault(r => r.type == 105 && r.Get(0) == o.Get(1));
		if (c == null || item == null) return "nodata";
		if (!string.Equals(c.Get(29), o.Get(4), StringComparison.OrdinalIgnoreCase)) return "nodata6";
		int.TryParse(item.Get(3), out int seats);
		int.TryParse(item.Get(2), out int days);
		int.TryParse(c.Get(26), out int oldseats);
		int.TryParse(c.Get(28), out int points);
		int left = 0;
		if (DateTime.TryParse(c.Get(27), out DateTime since) && oldseats > 0) left = Math.Max(0, points - oldseats * (DateTime.Today - since.Date).Days);
		c.Set(26, "" + seats); c.Set(27, DateTime.Now.ToString("yyyy-M-d")); c.Set(28, "" + (seats * days + left));
		if (item.Get(7).Length > 0) c.Set(31, item.Get(7));
		if (item.Get(8).Length > 0) c.Set(32, item.Get(8));
		o.Set(5, "2");
		Save();
		return Env(Tuples(new[] { c }));
	}

	/// monthamount.php?companyid&mobileid (op 25, answered as 26): the amount of this month's paid orders of the
	/// companies of that company's owner.
	string MonthAmount(string companyid, string mobileid)
	{
		Rec c = Company(companyid);
		if (c == null) return "nodata";
		var ids = data.records.Where(r => r.type == 102 && r.acc == c.acc).Select(r => r.Get(0)).ToList();
		string month = DateTime.Now.ToString("yyyy-M-");
		var paid = data.records.Where(r => r.acc == "store" && r.type == 106 && ids.Contains(r.Get(0)) && r.Get(3).StartsWith(month) && r.Get(5) != "0").ToList();
		return Env("本月金額:" + paid.Sum(r => { int.TryParse(r.Get(2), out int p); return p; }) + " (" + paid.Count + "筆)");
	}

	/// Adds an item of the store (record 105 under "store") — the server console's "item" command and tests.
	public Rec AddItem(string name, string price, string days, string seats, string stock, string buylink, string viptype = "", string checkpoints = "")
	{
		lock (this) {
			var r = new Rec { acc = "store", type = 105, id = NextId("store", 105) };
			string[] v = { name, price, days, seats, "", stock, buylink, viptype, checkpoints };
			for (int i = 0; i < v.Length; i++) r.Set(i, v[i]);
			data.records.Add(r);
			Save();
			return r;
		}
	}
}
