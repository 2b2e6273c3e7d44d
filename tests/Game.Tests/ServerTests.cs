extern alias server;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Xunit;
using WorkServer = server::WorkServer;

/// The replacement server's rules, over HTTP through a proxy setting as the app reaches it.
[Collection("engine")]
public class ServerTests : IDisposable
{
	readonly WorkServer srv = new WorkServer();
	readonly string folder = Path.Combine(Path.GetTempPath(), "srvtest" + Guid.NewGuid().ToString("N"));
	readonly HttpClient http;
	const string W = "http://www.worksite.example/workdacar/";

	public ServerTests()
	{
		StringCode.initcharrndtable();
		int port = srv.Start(0, folder);
		http = new HttpClient(new HttpClientHandler { Proxy = new WebProxy("http://127.0.0.1:" + port), UseProxy = true });
		srv.store.AddCompany("ACME01", "pw123", "Acme", "boss@mail.example");
	}

	public void Dispose() { srv.Stop(); Directory.Delete(folder, true); }

	string Get(string url) { return http.GetStringAsync(url).Result; }
	static string Dec(string env) { return StringCode.decodebase64str(env); }
	string Now() { return Uri.EscapeDataString(DateTime.Now.ToString("yyyy-M-d H:m:s")); }

	[Fact]
	public void VersionReplyCarriesVersionAndClockSkew()
	{
		Assert.Equal("ver20160313a:0", Dec(Get(W + "UA/getveridstr.php?" + Now())));
		Assert.StartsWith("ver20160313a:360", Dec(Get(W + "BA/getveridstr.php?" + Uri.EscapeDataString(DateTime.Now.AddHours(-1).ToString("yyyy-M-d H:m:s")))));
		srv.store.Setting("verUA", "ver20990101a");
		Assert.StartsWith("ver20990101a:", Dec(Get(W + "UA/getveridstr.php?" + Now())));
	}

	[Fact]
	public void CompanyLoginChecksCompanyPasswordAndLock()
	{
		string[] f = Dec(Get(W + "companylogin.php?ACME01&386&pw123&dev1&" + Now())).Split(',');
		Assert.Equal(new[] { "Acme", "", "", f[3], f[4], "ACME01" }, f);
		Assert.True(int.Parse(f[4]) < 2);
		Assert.Equal("nodata", Get(W + "companylogin.php?ACME01&386&wrong&dev1&" + Now()));
		Assert.Equal("nodata100", Dec(Get(W + "companylogin.php?NOPE01&386&pw123&dev1&" + Now())));
		Get(W + "addrecord.php?" + f[3] + "&102&1&25&1");
		Assert.Equal("nodata", Get(W + "companylogin.php?ACME01&386&pw123&dev1&" + Now()));
	}

	[Fact]
	public void RootLoginListsCompaniesOnlyWithRootPassword()
	{
		Assert.Equal("nodata", Get(W + "companylogin.php?&000&x&dev1&" + Now()));
		srv.store.Setting("rootpassword", "r00t");
		string[] list = Dec(Get(W + "companylogin.php?&000&r00t&dev1&" + Now())).Split(',');
		Assert.Equal("-1", list[0]);
		Assert.Equal("ACME01", list[3]);
	}

	[Fact]
	public void AccountIsVerifiedByTheLinkInTheMail()
	{
		Assert.Equal("ok", Get(W + "createmember.php?amy%40mail.example&dev1"));
		Assert.EndsWith(";0", Get(W + "accountlogin.php?amy%40mail.example&dev1"));
		string mail = File.ReadAllText(Directory.GetFiles(srv.store.OutboxFolder).Single());
		string link = mail.Split('\n').Single(l => l.StartsWith("http://")).Trim();
		Assert.Equal("nodata", Get(link.Substring(0, link.Length - 1)));
		Get(link);
		Assert.EndsWith(";1", Get(W + "accountlogin.php?amy%40mail.example&dev1"));
		Assert.Equal("UC0001", Dec(Get(W + "getuserid.php?amy%40mail.example&dev1")));
		Assert.Equal("nodata", Get(W + "accountlogin.php?nobody%40mail.example&dev1"));
	}

	[Fact]
	public void JoiningChecksCompanyAndSeats()
	{
		Assert.Equal("nodata", Get(W + "saveuser.php?UC0001&NOPE01&E1&Amy&&123456&0&dev1"));
		string p = Dec(Get(W + "saveuser.php?UC0001&acme01&E1&Amy&&123456&0&dev1"));
		Assert.StartsWith("101,1,0,UC0001,101,1,1,ACME01,101,1,2,Acme,", p);
		Assert.Contains("104,1,1,UC0001", Dec(Get(W + "getrecord.php?104&&ACME01&1")));
		srv.store.Setting("freeseats", "1");
		Assert.Equal("nodata;companyusersfull", Get(W + "saveuser.php?UC0002&ACME01&E2&Bob&&1&0&dev2"));
		Assert.StartsWith("101,1,0,UC0001", Dec(Get(W + "saveuser.php?UC0001&ACME01&E1&Amy2&&1&0&dev1")));
	}

	[Fact]
	public void ForgottenPasswordIsMailedAndReplacesTheOld()
	{
		Assert.Equal("ok:boss@mail.example", Get(W + "forgetpassword.php?ACME01"));
		Assert.Equal("nodata", Get(W + "forgetpassword.php?NOPE01"));
		Assert.Equal("ok", Get("http://www.gamesite.example/workdacar/sendnewpassword.php?ACME01&654321"));
		Assert.Contains("654321", File.ReadAllText(Directory.GetFiles(srv.store.OutboxFolder).Single()));
		Assert.Equal("nodata", Get(W + "companylogin.php?ACME01&386&pw123&dev1&" + Now()));
		Assert.Equal("Acme", Dec(Get(W + "companylogin.php?ACME01&386&654321&dev1&" + Now())).Split(',')[0]);
	}

	[Fact]
	public void RecordWritesAddRowsAndUserAllHasASegmentPerType()
	{
		Get(W + "saveuser.php?UC0001&ACME01&E1&Amy&&1&0&dev1");
		string acc = Dec(Get(W + "companylogin.php?ACME01&386&pw123&dev1&" + Now())).Split(',')[3];
		string rows = Dec(Get(W + "addrecord.php?" + acc + "&108&-1&0&ACME01&" + acc + "&108&-1&1&UC0001&" + acc + "&108&-1&11&0"));
		Assert.StartsWith("108,1,0,ACME01,108,1,1,UC0001,108,1,2,,", rows);
		Get(W + "addrecord.php?" + acc + "&108&-1&0&ACME01&" + acc + "&108&-1&1&UC0009");
		Assert.DoesNotContain("UC0009", Dec(Get(W + "getrecord.php?108&UC0001&ACME01&0&UC0001")));
		string[] segs = Get(W + "getuserall.php?UC0001&dev1").Split('&');
		Assert.Equal(14, segs.Length);
		Assert.Equal("userall", segs[0]);
		Assert.Contains("UC0001", Dec(segs[8]));
		Assert.Equal("nodata", Get(W + "delrecord.php?" + acc + "&108&1"));
		Assert.Equal("nodata", Get(W + "getrecord.php?108&UC0001&ACME01&0&UC0001"));
	}
}
