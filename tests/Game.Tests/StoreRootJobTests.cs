/*
 * Drives the VIP store, root administration, punch reminder and information page jobs against the
 * server store from AppServerTest. Each test seeds companies, items or orders directly in
 * srv.store or over HTTP and boots with the terms already accepted. It logs in through menu 12,
 * then presses buttons by clicking the centres of their rects. Results are read from menu label
 * slots, the message box and the server's records, which Rec and Company look up so a test can
 * check what a press wrote.
 */
extern alias server;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;
using WorkServer = server::WorkServer;

/// Jobs 32 (VIP seats, top-up, store), 33 (root administration), 15 (punch reminders) and 16 (information page),
/// through the start, the sender, decodewww() and the replacement server.
[Collection("engine")]
public class StoreRootJobTests : AppServerTest
{
	/// <summary>
	/// Every test starts with two companies and a root password, so root logins list at least
	/// ACME01 and BETA02.
	/// </summary>
	public StoreRootJobTests()
	{
		srv.store.AddCompany("ACME01", "pw123", "Acme", "boss@mail.example");
		srv.store.AddCompany("BETA02", "pw456", "Beta", "beta@mail.example");
		srv.store.Setting("rootpassword", "r00t");
	}

	/// <summary>
	/// First throws when no record matches, so a missing store item fails the test at once.
	/// </summary>
	server::Rec Rec(int type, int id) { return srv.store.data.records.First(r => r.acc == "store" && r.type == type && r.id == id); }
	/// <summary>
	/// A company is the type-102 record whose field 0 is its code.
	/// </summary>
	server::Rec Company(string id) { return srv.store.data.records.First(r => r.type == 102 && r.Get(0) == id); }

	/// A fresh start of the scene of example/ with the saved values given.
	static void Boot(int bossmode, params string[] prefs)
	{
		// The accepted terms are always prepended, so the terms screen never opens before login.
		AppScene.Start(bossmode, new[] { "userrulestr", "accepted" }.Concat(prefs).ToArray());
	}

	static bool Until(Func<bool> cond) { return Engine.RunUntil(cond, 15); }
	static bool Idle() { return workdacar.RunWwwOpId == 0 && workdacar.WwwObject.nowwww == 0 && workdacar.needrecordtypedata == 0 && workdacar.userallrecvstr.Length == 0; }
	static bool Open(int menu) { return workdacar.gamemenuobj[menu].closetype == 1; }
	static string Label(int menu, int slot) { return workdacar.gamemenuobj[menu].labelstr[slot]; }
	/// A tap on a button's rect, message box closed (a row of menus 19, 20, 21 as the list shows it unscrolled).
	static void Press(int menu, int btn)
	{
		// Closing the message box and advancing 2 seconds keeps the box from taking the click and
		// lets the loading guard pass; btn is 1-based, since btnrect is indexed from 0.
		MapScreen.closeinfo(0);
		Engine.AdvanceTime(2);
		Rect r = workdacar.gamemenuobj[menu].btnrect[btn - 1];
		Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
	}

	/// Logs in on menu 12 with a login kind (slot 32), company id and password.
	static void Login(string kind, string company, string password)
	{
		// Waits for menu 12 and an idle app first, so fields written now are not cleared by
		// start-up.
		Assert.True(Until(() => Open(12) && Idle()));
		workdacar.gamemenuobj[12].labelstr[31] = company;
		workdacar.gamemenuobj[12].labelstr[32] = kind;
		workdacar.gamemenuobj[12].labelstr[33] = password;
		Press(12, 6);
	}

	/// <summary>
	/// Mode 1000 is the plain message box; matching the exact text keeps an earlier message from
	/// passing.
	/// </summary>
	static bool Says(string text) { return MapScreen.systeminfomode == 1000 && MapScreen.systeminfostr == text; }
	static void Ok() { MapScreen.closeinfo(0); }

	[Fact]
	public void Job32_StoreListBuysAnItemThatStaysUnpaid()
	{
		// The second item has 0 where the first has 1, and only the first may get a buy button.
		srv.store.AddItem("10人一月", "300", "30", "10", "1", "http://pay.example/buy?10");
		srv.store.AddItem("下架", "100", "30", "5", "0", "http://pay.example/buy?5");
		Boot(1, "phoneid", "boss@mail.example");
		Login("386", "ACME01", "pw123");
		Assert.True(Until(() => Open(10) && Idle()));
		Ok();
		Press(10, 14);
		Assert.True(Until(() => Open(22) && Idle() && Engine.LastScreen.Any(i => i.text == "10人一月")));
		Assert.Single(Engine.LastScreen, i => i.kind == "button" && i.text == "購買");
		MapScreen.closeinfo(0);
		Engine.AdvanceTime(2);
		Assert.True(Engine.ClickText("購買"));
		// Buying opens the item's pay link and adds a type-106 order holding company, item and
		// price, with field 5 "0" (unpaid); company field 26 stays empty until payment.
		Assert.True(Until(() => Says("新增訂單完成")));
		Assert.Contains("http://pay.example/buy?10", Application.openedURLs);
		var order = srv.store.data.records.Single(r => r.type == 106);
		Assert.Equal(new[] { "ACME01", "10人一月", "300" }, order.f.Take(3));
		Assert.Equal("0", order.Get(5));
		Assert.Equal("", Company("ACME01").Get(26));
	}

	[Fact]
	public void Job32_SeatOffersAndTopUpItems()
	{
		srv.store.AddItem("10人一月", "300", "30", "10", "1", "http://pay.example/buy?10");
		Boot(1, "phoneid", "boss@mail.example");
		Login("386", "ACME01", "pw123");
		Assert.True(Until(() => Open(10) && Idle()));
		Ok();
		Press(10, 15);
		Assert.True(Until(() => Open(23) && Label(23, 11).Length > 0));
		Assert.StartsWith("成為10人VIP,期限30天", Label(23, 11));
		Assert.StartsWith("成為100人VIP", Label(23, 51));
		MapScreen.closeinfo(0);
		Engine.AdvanceTime(2);
		Assert.True(Engine.ClickText("購買"));
		// Closing this confirmation with closeinfo(0) must add no order.
		Assert.True(Until(() => Says("確定要購買[10人VIP]?")));
		Ok();
		Engine.RunFrames(5);
		Assert.DoesNotContain(srv.store.data.records, r => r.type == 106);

		// Menu 45 opens only in a billing build (billinmode 1); this build answers L228.
		Press(23, 1);
		Engine.RunFrames(2);
		workdacar.bossmainmenuframepos = 2;
		Press(10, 7);
		Assert.True(Until(() => Says(workdacar.getlanguagestr(228))));
		Assert.False(Open(45));
		Ok();
		// billinmode is static state, so StaticState.Restore on the next boot puts it back; it is
		// reset here as well.
		workdacar.billinmode = 1;
		Press(10, 7);
		Assert.True(Until(() => Open(45) && Idle()));
		Assert.Equal("", Label(45, 5));
		// Button 19 fills slot 5 with the item's name, price and days.
		Press(45, 19);
		Engine.RunFrames(2);
		Assert.Equal("10人一月 300 30", Label(45, 5));
		Press(45, 6);
		Assert.True(Until(() => Says("新增訂單完成")));
		Assert.Equal("0", srv.store.data.records.Single(r => r.type == 106).Get(5));
		workdacar.billinmode = 0;
	}

	[Fact]
	public void Job33_RootListsLocksAndEntersCompanies()
	{
		Boot(1);
		// Root logs in with kind 000 and no company code.
		Login("000", "", "r00t");
		Assert.True(Until(() => Open(19) && Idle()));
		Assert.Equal(1, workdacar.isroot);
		// Company rows are 10 slots apart: row 1 starts at 20, row 2 at 30, and slot 22 is row 1's
		// status text.
		Assert.Equal("ACME01", Label(19, 20));
		Assert.Equal("BETA02", Label(19, 30));
		Assert.StartsWith("未鎖定[Free],人數,", Label(19, 22));
		Assert.Contains("認證email:boss@mail.example", Label(19, 22));

		// Button 22 toggles the lock in company field 25; while it is "1" the company login
		// answers nodata.
		Press(19, 22);
		Assert.True(Until(() => Company("ACME01").Get(25) == "1" && Idle()));
		Assert.StartsWith("鎖定[Free]", Label(19, 22));
		Assert.Equal("nodata", Get(W + "companylogin.php?ACME01&386&pw123&dev1&" + Uri.EscapeDataString(DateTime.Now.ToString("yyyy-M-d H:m:s"))));
		Press(19, 22);
		Assert.True(Until(() => Company("ACME01").Get(25) == "0" && Idle()));

		// Button 31 enters the second row's company as its boss, closing menu 19 and opening menu
		// 10.
		Press(19, 31);
		Assert.True(Until(() => Open(10) && Idle() && workdacar.bosscompanyid == "BETA02"));
		Assert.Equal("Beta", workdacar.companyname);
		Assert.False(Open(19));
	}

	[Fact]
	public void Job33_OrdersTakeEffectOnlyWhenPaid()
	{
		// The two extra item values must end up in company fields 31 and 32 once an order for it
		// is processed.
		srv.store.AddItem("10人一月", "300", "30", "10", "1", "http://pay.example/buy?10", "10", "2002003");
		Get(W + "addorder.php?ACME01&1&boss%40mail.example");
		Get(W + "addorder.php?BETA02&1&other%40mail.example");
		Boot(1);
		Login("000", "", "r00t");
		Assert.True(Until(() => Open(19) && Idle()));
		Press(19, 3);
		Assert.True(Until(() => Open(20) && Idle() && Label(20, 20) == "10人一月"));
		// Slot 21 is edited to 280 and button 21 saves it into store record 105, id 1, field 1.
		workdacar.gamemenuobj[20].labelstr[21] = "280";
		Press(20, 21);
		Assert.True(Until(() => Says("新增商品完成")));
		Assert.Equal("280", Rec(105, 1).Get(1));
		Ok();
		Press(20, 1);
		Engine.RunFrames(2);
		Press(19, 4);
		Assert.True(Until(() => Open(21) && Idle() && Label(21, 20) == "ACME01"));

		// An unpaid order is refused as no longer valid and changes nothing in the company.
		Press(21, 21);
		Assert.True(Until(() => Says("訂單已失效")));
		Assert.Equal("", Company("ACME01").Get(26));
		Ok();
		Assert.True(srv.store.MarkPaid(1));
		Press(21, 21);
		Assert.True(Until(() => Says("處理訂單完成")));
		// Field 28 gets 300, the price when the order was placed, not the 280 set since.
		Assert.Equal(new[] { "10", "300", "10", "2002003" }, new[] { 26, 28, 31, 32 }.Select(Company("ACME01").Get));
		Ok();
		srv.store.MarkPaid(2);
		Press(21, 31);
		// Order 2 is paid but its mail differs from BETA02's verified mail, so it is refused and
		// field 26 stays empty.
		Assert.True(Until(() => MapScreen.systeminfostr.StartsWith("認證Email與訂單Email不相同")));
		Assert.Equal("", Company("BETA02").Get(26));
	}

	[Fact]
	public void Job33_RootListsMoreCompaniesThanItsRowsHold()
	{
		// With ACME01, BETA02 and CO0 to CO39, CO35 is the 38th company; its row starts at 20 + 37
		// × 10 = 390, past what the rows on screen hold.
		for (int k = 0; k < 40; k++) srv.store.AddCompany("CO" + k, "pw", "Co" + k, "");
		Boot(1);
		Login("000", "", "r00t");
		Assert.True(Until(() => Open(19) && Idle()));
		Assert.Equal("ACME01", Label(19, 20));
		Assert.Equal("CO35", Label(19, 390));
	}

	[Fact]
	public void Job33_MonthlyAmountOnlyAtTheCompanyLevel()
	{
		srv.store.AddItem("10人一月", "300", "30", "10", "1", "http://pay.example/buy?10");
		Get(W + "addorder.php?ACME01&1&boss%40mail.example");
		Get(W + "addorder.php?ACME01&1&boss%40mail.example");
		srv.store.MarkPaid(2);
		Boot(1);
		Login("000", "", "r00t");
		Assert.True(Until(() => Open(19) && Idle()));
		// At the top level, button 5 is refused; button 23 steps into ACME01's level (isroot 2),
		// where button 5 sums the paid orders of the month: only order 2, so 300 from 1 row.
		Press(19, 5);
		Assert.True(Until(() => Says("本階層無法使用此功能")));
		Ok();
		Press(19, 23);
		Assert.True(Until(() => workdacar.isroot == 2 && Idle()));
		Assert.Equal("ACME01", Label(19, 20));
		Assert.Equal("下線", workdacar.gamemenuobj[19].btnstr[20]);
		Press(19, 5);
		Assert.True(Until(() => Says("本月金額:300 (1筆)")));
	}

	[Fact]
	public void EmptyStoreShowsNoBuyButton()
	{
		Boot(1, "phoneid", "boss@mail.example");
		Login("386", "ACME01", "pw123");
		Assert.True(Until(() => Open(10) && Idle()));
		Ok();
		Press(10, 14);
		Assert.True(Until(() => Open(22) && Idle()));
		Engine.RunFrames(2);
		// With no items the store draws no buy button and no order is made.
		Assert.DoesNotContain(Engine.LastScreen, i => i.text == "購買");
		Assert.DoesNotContain(srv.store.data.records, r => r.type == 106);
	}

	[Fact]
	public void LockedCompanyCannotLogIn()
	{
		// Field 25 set to "1" locks the company, so the login fails with language string 9 and
		// menu 10 stays closed.
		Company("ACME01").Set(25, "1");
		Boot(1);
		Login("386", "ACME01", "pw123");
		Assert.True(Until(() => Says(workdacar.getlanguagestr(9))));
		Assert.False(Open(10));
	}

	/// An employee of ACME01 started: the profile (record 101) has arrived.
	string Employee()
	{
		// The member is created but never verified by mail; saving the profile into ACME01 is
		// enough for the start below to load it.
		Get(W + "createmember.php?amy%40vendor.example&dev0");
		string code = StringCode.decodebase64str(Get(W + "getuserid.php?amy%40vendor.example&dev0"));
		Get(W + "saveuser.php?" + code + "&ACME01&E01&Amy&amy%40vendor.example&654321&0&dev0");
		Boot(0, "phoneid", "amy@vendor.example", "showhelpmenu3", "2", "showhelpmenu44", "2");
		// Label 7 slot 13 showing ACME01 means profile record 101 has arrived.
		Assert.True(Until(() => workdacar.userid == code && Idle() && Label(7, 13) == "ACME01"));
		return code;
	}

	[Fact]
	public void Job15_RemindersComeFromTheProfileAndAreSwitchedOff()
	{
		// Clock values are cleared so that the keys checked below come only from this start.
		usejar.clockvalues.Clear();
		Employee();
		// Slots 22 and 28 hold the first reminder's hour and minute, slot 23 the second's hour; "[
		// ]" is the unticked reminder button. Clock types 1 and 4 are set to 0, and type 0 is
		// never set.
		Assert.Equal("08", Label(4, 22));
		Assert.Equal("00", Label(4, 28));
		Assert.Equal("17", Label(4, 23));
		Assert.Equal("[   ]", workdacar.gamemenuobj[4].btnstr[10]);
		Assert.Equal(0, usejar.clockvalues[1]);
		Assert.Equal(0, usejar.clockvalues[4]);
		Assert.False(usejar.clockvalues.ContainsKey(0));
	}

	[Fact]
	public void Job15_AShortProfileSetsTheFirstFourClockTypes()
	{
		Get(W + "createmember.php?amy%40vendor.example&dev0");
		string code = StringCode.decodebase64str(Get(W + "getuserid.php?amy%40vendor.example&dev0"));
		server::Rec profile = srv.store.data.records.Single(r => r.type == 101);
		// The profile is cut to its first 8 fields, and the first four clock types must still give
		// 08 and 17.
		profile.f.RemoveRange(8, profile.f.Count - 8);    // user code, company, its name, four clock types, staff no.
		Boot(0, "phoneid", "amy@vendor.example", "showhelpmenu3", "2");
		Assert.True(Until(() => workdacar.userid == code && Idle()));
		Assert.Equal("08", Label(4, 22));
		Assert.Equal("17", Label(4, 23));
	}

	[Fact]
	public void Job16_InformationPageShowsCodesVersionAndBothPlaces()
	{
		Company("ACME01").Set(7, "121.5"); Company("ACME01").Set(8, "25.04");
		string code = Employee();
		Device.latitude = 25.03f;
		Device.longitude = 121.56f;
		Tap("選單");
		Tap("系統資訊");
		Assert.True(Open(44));
		Assert.Contains(Engine.LastScreen, i => i.text == code);
		Assert.Contains(Engine.LastScreen, i => i.text == "ACME01");
		Assert.Equal(workdacar.userandroidver, Label(44, 38));
		Tap(workdacar.getlanguagestr(79));
		Tap(workdacar.getlanguagestr(81));
		// The company's place opens first and the device's second, each as latitude then
		// longitude.
		Assert.Equal(new[] { "http://maps.google.com/maps?q=location@25.04,121.5", "http://maps.google.com/maps?q=location@25.03,121.56" }, Application.openedURLs.TakeLast(2));
		Tap("返回");
		Assert.True(Open(8) && !Open(44));
	}
}
