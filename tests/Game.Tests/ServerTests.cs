/*
 * Drives the app's start-up and sign-in jobs end to end. Each test seeds the server store held by
 * the AppServerTest base (srv), restarts the scene with chosen saved values through Boot, then
 * steps the simulated engine. It waits with Until and Later until the static state in workdacar,
 * gamedata, gamedata2 and MapScreen shows the expected result. Helpers either tap drawn screen
 * items or write straight into a menu's pushbtnid or labelstr slots, which the app reads on a
 * later frame. Accounts are made over HTTP against the same server and verified by fetching the
 * link in the outbox mail. The "engine" collection keeps xUnit from running these tests in
 * parallel with others that share the engine's static state.
 */
extern alias server;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Net;
using System.Net.Http;
using Xunit;
using WorkServer = server::WorkServer;

/// One test per job of start-up and sign-in, through the start, the sender, decodewww() and the server.
[Collection("engine")]
public class ServerJobTests : AppServerTest
{
	/// <summary>
	/// xUnit builds a new instance per test, so every test starts with this one company in the
	/// store, and its id and password are what the join and login tests use.
	/// </summary>
	public ServerJobTests()
	{
		srv.store.AddCompany("ACME01", "pw123", "Acme", "boss@mail.example");
	}

	/// A verified account with its user code, as a person makes it through the mail link.
	string Account(string email)
	{
		// The address is escaped so its @ survives the query string; the request is expected to
		// leave a verification mail in the outbox folder.
		Get(W + "createmember.php?" + Uri.EscapeDataString(email) + "&dev0");
		// Reads the outbox file whose name sorts last, taken here to be the mail this call just
		// caused.
		string mail = File.ReadAllText(Directory.GetFiles(srv.store.OutboxFolder).OrderBy(f => f).Last());
		Get(mail.Split('\n').Single(l => l.StartsWith("http://")).Trim());
		// The server answers with the user code base64-encoded, so it is decoded before being
		// returned or pasted into later queries.
		return StringCode.decodebase64str(Get(W + "getuserid.php?" + Uri.EscapeDataString(email) + "&dev0"));
	}

	/// A fresh start of one build (the scene of example/), with the saved values given.
	static void Boot(int bossmode, params string[] prefs)
	{
		// AppScene.Start resets the engine and puts back the static state first, so only the
		// server store and the prefs given here carry over between boots.
		AppScene.Start(bossmode, prefs);
	}

	/// <summary>
	/// Steps the engine until cond holds or RunUntil's limit of 15 runs out; callers wrap it in
	/// Assert.True so a timeout fails the test instead of hanging.
	/// </summary>
	static bool Until(Func<bool> cond) { return UnityEngine.Engine.RunUntil(cond, 15); }
	/// Presses count only a second after the start or a request (DoOnGUI's loading guard): a person is never quicker.
	static void Later() { UnityEngine.Engine.AdvanceTime(1.5f); UnityEngine.Engine.RunFrames(2); }
	/// <summary>
	/// Idle needs all four at once: no queued operation, no request in flight, no record type still
	/// wanted, no received text waiting to be decoded. Tests wait for it so a late reply cannot
	/// change values after the asserts.
	/// </summary>
	static bool Idle() { return workdacar.RunWwwOpId == 0 && workdacar.WwwObject.nowwww == 0 && workdacar.needrecordtypedata == 0 && workdacar.userallrecvstr.Length == 0; }
	/// <summary>
	/// Sets the id the menu reads as its pushed button, with no click on the drawn screen.
	/// </summary>
	static void Press(int menu, int btn) { workdacar.gamemenuobj[menu].pushbtnid = btn; }

	/// Fills a field drawn last pass (n-th field from the top) by a tap and typing.
	static void TypeInto(int n, string text)
	{
		// Only text and password fields count, sorted top to bottom by rect y, so n = 0 is the
		// topmost field; an n past the last field throws.
		var f = UnityEngine.Engine.LastScreen.Where(i => i.kind == "field" || i.kind == "password").OrderBy(i => i.rect.y).ToList()[n];
		// Clicks the field's centre, and one frame passes so the tap is handled before any text is
		// typed.
		UnityEngine.Engine.Click(f.rect.x + f.rect.width / 2, f.rect.y + f.rect.height / 2);
		UnityEngine.Engine.RunFrames(1);
		UnityEngine.Engine.Type(text);
		UnityEngine.Engine.RunFrames(2);
	}

	/// <summary>
	/// Makes a verified account and saves its profile into ACME01 as staff E01 named Amy, returning
	/// the decoded user code for tests that need an employee already in a company.
	/// </summary>
	string Joined()
	{
		string code = Account("amy@mail.example");
		Get(W + "saveuser.php?" + code + "&ACME01&E01&Amy&amy%40mail.example&654321&0&dev0");
		return code;
	}

	[Fact]
	public void Job1_StartUpChecksVersionAndSyncsTheRecords()
	{
		string code = Joined();
		Boot(0, "phoneid", "amy@mail.example", "userrulestr", "accepted");
		// Count > 104 is waited for so that index 104 below exists; getverid 1 means the version
		// check passed and the saved phoneid resolved to the user code.
		Assert.True(Until(() => workdacar.getverid == 1 && workdacar.userid == code && Idle() && gamedata2.allrecord.Count > 104));
		Assert.Equal(113, workdacar.maxrecordtype);
		Assert.Equal("ACME01", workdacar.gamemenuobj[7].labelstr[13]);
		Assert.Equal("Acme", workdacar.gamemenuobj[7].labelstr[15]);
		// The synced record 104's first row holds the joined user code in field 1.
		Assert.Equal(code, gamedata2.allrecord[104].recorddata[0].fielddata[1]);
		Assert.Equal(1, workdacar.gamemenuobj[3].closetype);

		// A newer version string on the server makes the next start end with getverid -1 and show
		// that version in the system message. Twenty more frames with no record names loaded show
		// that no sync follows.
		srv.store.Setting("verUA", "ver20990101a");
		Boot(0);
		Assert.True(Until(() => workdacar.getverid == -1));
		Assert.Contains("ver20990101a", MapScreen.systeminfostr);
		UnityEngine.Engine.RunFrames(20);
		Assert.Equal(0, gamedata2.allrecordname.Count);
	}

	[Fact]
	public void Job2_TermsOfUseAreShownUntilAccepted()
	{
		Boot(1);
		// With no userrulestr saved, menu 2 shows the terms; the wait also needs the privacy title
		// drawn, since its click target must exist.
		Assert.True(Until(() => workdacar.gamemenuobj[2].closetype == 1 && UnityEngine.Engine.LastScreen.Any(i => i.text == "隱私權政策") && Idle()));
		// Later lets the loading guard pass; a click sooner after the start would be ignored.
		Later();
		Assert.True(UnityEngine.Engine.ClickText("我接受"));
		Assert.True(Until(() => workdacar.gamemenuobj[12].closetype == 1));
		// The accepted rules are saved URL-escaped, so they are unescaped before looking for the
		// privacy page.
		Assert.Contains("privacy.html", UnityEngine.WWW.UnEscapeURL(UnityEngine.PlayerPrefs.GetString("userrulestr")));
		Boot(1);
		// On the next start the saved acceptance must keep menu 2 closed once start-up has moved
		// past record step 102.
		Assert.True(Until(() => workdacar.getverid == 1 && Idle() && workdacar.getrecordstep > 102));
		Assert.NotEqual(1, workdacar.gamemenuobj[2].closetype);
	}

	[Fact]
	public void Job2_ATrailingTitleWithoutItsPageIsListedAndOpensNothing()
	{
		// The setting ends with a title that has no page after it; the test checks the title is
		// still drawn and that clicking it opens no URL.
		srv.store.Setting("rules", "使用者規範#rules.html#附註");
		Boot(1);
		Assert.True(Until(() => UnityEngine.Engine.LastScreen.Any(i => i.text == "附註") && Idle()));
		Later();
		Assert.True(UnityEngine.Engine.ClickText("附註"));
		UnityEngine.Engine.RunFrames(3);
		Assert.Empty(UnityEngine.Application.openedURLs);
	}

	[Fact]
	public void Job1_ABusyServerIsToldAndItsReplyIsNotShown()
	{
		// A rules reply of error:serverclose must raise the busy message in mode 2000 and leave
		// menu 2's slot 10 empty rather than showing the reply.
		srv.store.Setting("rules", "error:serverclose");
		Boot(1);
		Assert.True(Until(() => MapScreen.systeminfomode == 2000));
		Assert.Equal("伺服器忙碌,請退出程式後重新執行", MapScreen.systeminfostr);
		Assert.Equal("", workdacar.gamemenuobj[2].labelstr[10]);
	}

	[Fact]
	public void Job3_AccountIsCreatedAndVerifiedByMail()
	{
		// No phoneid is saved, so start-up opens menu 25, where the account is made.
		Boot(0, "userrulestr", "accepted");
		Assert.True(Until(() => workdacar.gamemenuobj[25].closetype == 1 && Idle()));
		TypeInto(0, "bob@mail.example");
		Later();
		Assert.True(UnityEngine.Engine.ClickText("認證"));
		// LogInAccountID > 0 with type 0 marks an account created but not yet verified.
		Assert.True(Until(() => MapScreen.systeminfostr == "請收取email並點選連結完成認證" && gamedata.LogInAccountID > 0));
		Assert.Equal(0, gamedata.LogInAccountType);
		// Single also proves exactly one mail was sent.
		string mail = File.ReadAllText(Directory.GetFiles(srv.store.OutboxFolder).Single());
		Assert.StartsWith("To: bob@mail.example", mail);
		Get(mail.Split('\n').Single(l => l.StartsWith("http://")).Trim());
		// After the link is followed and the clock moves on 6 seconds, the app must reach account
		// type 1 with a code starting KB, save it in PlayerPrefs and switch from menu 25 to menu
		// 3.
		UnityEngine.Engine.AdvanceTime(6);
		Assert.True(Until(() => gamedata.LogInAccountType == 1 && workdacar.userid.StartsWith("KB") && Idle()));
		Assert.Equal(workdacar.userid, UnityEngine.PlayerPrefs.GetString("userid"));
		Assert.Equal(1, workdacar.gamemenuobj[3].closetype);
		Assert.NotEqual(1, workdacar.gamemenuobj[25].closetype);

		// Operation 31 is run directly with the user code as input; it must echo that code back
		// into the system message.
		MapScreen.systeminfostr = "";
		MapScreen.systeminfoinputstr = workdacar.userid;
		workdacar.RunWwwOpId = 31;
		Assert.True(Until(() => MapScreen.systeminfostr == workdacar.userid && Idle()));
	}

	[Fact]
	public void Job3_BossWithoutAccountStartsOnMenu24AndMakesTheAccountFirst()
	{
		// The empty phoneid overrides the one AppScene.Start saves for boss builds, so start-up
		// lands on menu 24, not the login menu 12.
		Boot(1, "userrulestr", "accepted", "phoneid", "");
		Assert.True(Until(() => workdacar.gamemenuobj[24].closetype == 1 && Idle()));
		Later();
		Assert.NotEqual(1, workdacar.gamemenuobj[12].closetype);
		Press(24, 2);
		Assert.True(Until(() => workdacar.gamemenuobj[25].closetype == 1));
		// The address is written straight into slot 9 instead of typed.
		workdacar.gamemenuobj[25].labelstr[9] = "carl@mail.example";
		Later();
		Press(25, 1);
		Assert.True(Until(() => gamedata.LogInAccountID > 0 && Idle()));
		string mail = File.ReadAllText(Directory.GetFiles(srv.store.OutboxFolder).Single());
		Get(mail.Split('\n').Single(l => l.StartsWith("http://")).Trim());
		UnityEngine.Engine.AdvanceTime(6);
		// Once verified, the boss is back on menu 24, and the same button 2 now opens menu 46
		// instead of 25.
		Assert.True(Until(() => gamedata.LogInAccountType == 1 && workdacar.gamemenuobj[24].closetype == 1 && Idle()));
		Later();
		Press(24, 2);
		Assert.True(Until(() => workdacar.gamemenuobj[46].closetype == 1));
	}

	[Fact]
	public void Job4_LanguageChoiceIsKept()
	{
		Joined();
		// A value of "2" for showhelpmenu3 and showhelpmenu7 marks those help pages as seen (see
		// Job5), so they do not cover the menus tapped below.
		Boot(0, "phoneid", "amy@mail.example", "userrulestr", "accepted", "showhelpmenu3", "2", "showhelpmenu7", "2");
		Assert.True(Until(() => workdacar.userid.Length > 0 && Idle()));
		Tap("選單");
		Tap("個人資料");
		string before = workdacar.gamemenuobj[7].labelstr[20];
		// Button 84 of menu 7 must switch to language position 1, save it as the string "1" and
		// change the text in slot 20.
		Press(7, 84);
		UnityEngine.Engine.RunFrames(3);
		Assert.Equal(1, workdacar.languagepos);
		Assert.Equal("1", UnityEngine.PlayerPrefs.GetString("languagepos"));
		Assert.NotEqual(before, workdacar.gamemenuobj[7].labelstr[20]);
	}

	[Fact]
	public void Job5_HelpPageIsShownOnceThenMarkedSeen()
	{
		Joined();
		Boot(0, "phoneid", "amy@mail.example", "userrulestr", "accepted");
		Assert.True(Until(() => workdacar.gamemenuobj[3].closetype == 1 && Idle()));
		// The help page opens only after time passes with menu 3 shown; pressing its button 1 must
		// save "2" so it is not shown again.
		UnityEngine.Engine.AdvanceTime(2);
		Assert.True(Until(() => workdacar.gamemenuobj[99].closetype == 1));
		Press(99, 1);
		Assert.True(Until(() => UnityEngine.PlayerPrefs.GetString("showhelpmenu3") == "2"));
	}

	[Fact]
	public void Job6_WebPortalShowsThePasswordOfTheJoinAndChangesIt()
	{
		string code = Account("amy@mail.example");
		Boot(0, "phoneid", "amy@mail.example", "userrulestr", "accepted", "showhelpmenu3", "2", "showhelpmenu7", "2");
		Assert.True(Until(() => workdacar.userid == code && Idle()));
		Tap("選單");
		Tap("個人資料");
		TypeInto(1, "acme01");
		// The log captured while joining is checked below for how the web password is printed.
		string log = Logged(() => Tap("加入公司"));
		Tap("首頁");
		Tap("網頁帳號");
		server::Rec staff = srv.store.data.records.Single(r => r.type == 104);
		// The web password in staff field 5 is six digits whose first is 1 to 8.
		Assert.Matches("^[1-8][0-9]{5}$", staff.Get(5));
		Assert.Contains("網頁密碼: ***", log);
		// The raw password must not appear after the 7:18, prefix in the log, only the masked
		// form.
		Assert.DoesNotContain("7:18," + staff.Get(5), log);
		// Menu 60 shows the user code in slot 3 and the web password in slot 5.
		Assert.Equal(new[] { code, staff.Get(5) }, new[] { 3, 5 }.Select(k => workdacar.gamemenuobj[60].labelstr[k]));
		TypeInto(0, "777888");
		Tap("修改密碼");
		Assert.Equal("修改完成", MapScreen.systeminfostr);
		// A changed password must reach both the staff record's field 5 and field 18 of profile
		// record 101.
		Assert.Equal(new[] { "777888", "777888" }, new[] { staff.Get(5), srv.store.data.records.Single(r => r.type == 101).Get(18) });
		Tap("開啟網頁");
		Assert.Contains("http://portal.example/user.html", UnityEngine.Application.openedURLs);
	}

	[Fact]
	public void Job7_EmployeeJoinsACompany()
	{
		string code = Account("amy@mail.example");
		Boot(0, "phoneid", "amy@mail.example", "userrulestr", "accepted", "showhelpmenu3", "2", "showhelpmenu7", "2");
		Assert.True(Until(() => workdacar.userid == code && Idle()));
		Tap("選單");
		Tap("個人資料");
		// Slot 41 holds the company code to join; an unknown code gives the no-company message and
		// leaves slot 13 empty.
		workdacar.gamemenuobj[7].labelstr[41] = "NOPE01";
		Press(7, 14);
		Assert.True(Until(() => MapScreen.systeminfostr == "無此公司資料=>NOPE01"));
		Assert.Equal("", workdacar.gamemenuobj[7].labelstr[13]);
		MapScreen.systeminfomode = 0;
		// The lower-case code still joins ACME01, so the lookup ignores case.
		workdacar.gamemenuobj[7].labelstr[41] = "acme01";
		workdacar.gamemenuobj[7].labelstr[19] = "Amy";
		Press(7, 14);
		Assert.True(Until(() => workdacar.gamemenuobj[7].labelstr[15] == "Acme" && Idle()));
		// The server's staff list for ACME01 must now hold a row for Amy.
		Assert.Contains("104,1,3,Amy", StringCode.decodebase64str(Get(W + "getrecord.php?104&&ACME01&1")));
	}

	[Fact]
	public void Job17_BossLogsInAndIsRemembered()
	{
		// With passwordsave set to 1, a successful login is remembered, and the later boot without
		// that pref must refill slots 31 and 33.
		Boot(1, "userrulestr", "accepted", "passwordsave", "1");
		Assert.True(Until(() => workdacar.gamemenuobj[12].closetype == 1 && Idle() && workdacar.getrecordstep > 102));
		Later();
		TypeInto(0, "ACME01");
		TypeInto(1, "wrong");
		Assert.True(UnityEngine.Engine.ClickText("登入"));
		// A wrong password answers with language string 9.
		Assert.True(Until(() => MapScreen.systeminfostr == workdacar.getlanguagestr(9)));
		Assert.True(UnityEngine.Engine.ClickText("OK"));
		Later();
		workdacar.gamemenuobj[12].labelstr[31] = "NOPE01";
		Press(12, 6);
		Assert.True(Until(() => MapScreen.systeminfostr == "無客戶資料"));
		MapScreen.systeminfomode = 0;
		workdacar.gamemenuobj[12].labelstr[31] = "ACME01";
		workdacar.gamemenuobj[12].labelstr[33] = "pw123";
		Press(12, 6);
		Assert.True(Until(() => workdacar.gamemenuobj[10].closetype == 1 && Idle()));
		Assert.Equal("ACME01", workdacar.bosscompanyid);
		Assert.Equal("Acme", workdacar.companyname);
		Boot(1, "userrulestr", "accepted");
		Assert.True(Until(() => workdacar.gamemenuobj[12].closetype == 1));
		Assert.Equal("ACME01", workdacar.gamemenuobj[12].labelstr[31]);
		Assert.Equal("pw123", workdacar.gamemenuobj[12].labelstr[33]);
	}

	[Fact]
	public void Job17_EachLoginKindOpensItsScreen()
	{
		// Kinds 001, 002 and 000 must open menus 17, 15 and 19; closetype is forced back to 1 each
		// round because a successful login closes menu 12, and kind 000 takes the root password.
		srv.store.Setting("rootpassword", "r00t");
		Boot(1, "userrulestr", "accepted");
		Assert.True(Until(() => workdacar.gamemenuobj[12].closetype == 1 && Idle() && workdacar.getrecordstep > 102));
		Later();
		string[] kinds = { "001", "002", "000" };
		int[] menus = { 17, 15, 19 };
		for (int k = 0; k < kinds.Length; k++) {
			workdacar.gamemenuobj[12].closetype = 1;
			workdacar.gamemenuobj[12].labelstr[31] = "ACME01";
			workdacar.gamemenuobj[12].labelstr[32] = kinds[k];
			workdacar.gamemenuobj[12].labelstr[33] = kinds[k] == "000" ? "r00t" : "pw123";
			Press(12, 6);
			Assert.True(Until(() => workdacar.gamemenuobj[menus[k]].closetype == 1 && Idle()), kinds[k]);
			Assert.True(UnityEngine.Engine.ClickText("OK"));
			Later();
		}
		Assert.Equal(1, workdacar.isroot);
		Assert.Contains("ACME01", workdacar.allcompanyinfostr);
	}

	[Fact]
	public void Job18_ForgottenPasswordIsReplacedByMail()
	{
		Boot(1, "userrulestr", "accepted");
		Assert.True(Until(() => workdacar.gamemenuobj[12].closetype == 1 && Idle()));
		Later();
		workdacar.gamemenuobj[12].labelstr[31] = "acme01";
		Press(12, 8);
		Assert.True(Until(() => MapScreen.systeminfomode == 1008));
		Assert.True(UnityEngine.Engine.ClickText("OK"));
		Assert.True(Until(() => MapScreen.systeminfostr == "Email已送出"));
		Assert.Equal("boss@mail.example", workdacar.forgetcreatecompanyconfirmemail);
		string mail = File.ReadAllText(Directory.GetFiles(srv.store.OutboxFolder).Single());
		Assert.Contains(workdacar.forgetcreatecompanynewpassword, mail);
		// After the reset the old password no longer logs in; the server answers nodata.
		Assert.Equal("nodata", Get(W + "companylogin.php?ACME01&386&pw123&dev0&x"));

		Assert.True(UnityEngine.Engine.ClickText("OK"));
		Later();
		// An unknown code gets the same confirmation box (mode 1008), but after OK it shows the
		// error instead of sending mail.
		workdacar.gamemenuobj[12].labelstr[31] = "NOPE01";
		Press(12, 8);
		Assert.True(Until(() => MapScreen.systeminfomode == 1008));
		Assert.True(UnityEngine.Engine.ClickText("OK"));
		Assert.True(Until(() => MapScreen.systeminfostr == "請填入正確的公司代碼或公司註冊的聯絡手機號碼"));
	}
}
