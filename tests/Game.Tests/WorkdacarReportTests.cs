/*
 * Feeds comma-separated record replies into gamedata2's shared tables, then runs the workdacar
 * report builders and checks the label and button strings they write into the static gamemenuobj
 * menus. Because the builders read and write static fields only, the constructor seeds every menu
 * and the fields the builders read, and Dispose clears or sets them again so no test sees
 * another's data. The helpers Rec, Punch and Visit build replies in recvrecord's field order.
 * Serve and the last test point http_proxy at loopback to watch the file export request.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The report builders of workdacar.Reports.cs over record replies parsed by gamedata2, the distances,
// the MAC form of fixwifistr, and the export through MyObject.
[Collection("engine")]
public class WorkdacarReportTests : IDisposable
{
    /// <summary>
    /// Captured once, so every record built with day and every date the reports compute refer to
    /// the same calendar day.
    /// </summary>
    static readonly DateTime today = DateTime.Now;
    /// <summary>
    /// Year, month and day joined with dashes and no zero padding, the form the record dates must
    /// match for the reports to pick them.
    /// </summary>
    static readonly string day = today.Year + "-" + today.Month + "-" + today.Day;

    public WorkdacarReportTests()
    {
        // Engine.Reset runs before any static is seeded, so the seeding below is not wiped.
        Engine.Reset();
        gamedata2.allrecord.Clear();
        gamedata2.allrecordname.Clear();
        // Reports write into menus up to index 45 and index labelstr and btnstr directly, so all
        // 100 slots get a fresh object before a builder runs.
        for (int i = 0; i < 100; i++) workdacar.gamemenuobj[i] = new GameMenuObj();
        workdacar.languagestr[58] = "上班";
        workdacar.languagestr[59] = "下班";
        workdacar.get103userid = "";
        workdacar.get103companyusername = "";
        workdacar.addsales110url = "";
        workdacar.bossaccountid = "7";
        workdacar.bosscompanyid = "ACME01";
        workdacar.bossmode = 0;
        workdacar.monthreporttype = 0;
        workdacar.todayreportframepos = workdacar.monthreportframepos = workdacar.bossnotemenuframepos = 0;
        workdacar.salesareaframepos = workdacar.salesuserreportframepos = workdacar.salestodayreportframepos = workdacar.vipstoreframepos = 0;
        // Menu 7 label 11 holds the current user's id, which matches the user field of every Visit
        // record and appears in the exported file name.
        workdacar.gamemenuobj[7].labelstr[11] = "KB0001";
        workdacar.TodayReportDateTime = workdacar.SalesUserReportDateTime = workdacar.SalesTodayReportDateTime = today;
    }

    public void Dispose()
    {
        gamedata2.allrecord.Clear();
        gamedata2.allrecordname.Clear();
        // Tests in the "engine" collection run one after another but share these statics, so each
        // one a builder or test writes is cleared or set here.
        for (int i = 0; i < 100; i++) workdacar.gamemenuobj[i] = null;
        workdacar.languagestr[58] = workdacar.languagestr[59] = null;
        workdacar.get103userid = workdacar.get103companyusername = workdacar.addsales110url = workdacar.bossaccountid = workdacar.bosscompanyid = "";
        workdacar.selfcreatecompanyconfirmemail = "";
        // renewcompanymenu writes these counters, so they are zeroed here.
        workdacar.bossmode = workdacar.VIPType = workdacar.DoAddVacation = workdacar.Beacons = workdacar.Wifis = workdacar.Specs = 0;
        workdacar.companyusers = 10;
        workdacar.companyvipdays = 0;
        workdacar.maxgpslen = workdacar.salesmaxgpslen = 100;
        workdacar.allcompnydacarpoint.Clear();
        workdacar.allcompnydacarpoint2.Clear();
        workdacar.allsalesdacardata.Clear();
        Device.latitude = Device.longitude = 0;
        Engine.Reset();
    }

    // A records reply in the wire format of gamedata2.recvrecord: type, record id, field, value.
    static string Rec(int type, int id, params string[] fields)
    {
        List<string> t = new List<string>();
        // Each field becomes four items, type, id, field index, value; Rec(103, 1, "a", "b") gives
        // "103,1,0,a,103,1,1,b".
        for (int f = 0; f < fields.Length; f++) t.AddRange(new[] { "" + type, "" + id, "" + f, fields[f] });
        return string.Join(",", t);
    }

    static string Punch(int type, int id, string user, string name, string date, string time, string kind, string lon = "121.5", string lat = "25.0", string leave = "")
    {
        // Field order: 0 company, 1 user id, 2 "E" plus the id, 3 name, 4 date, 5 time, 6 punch
        // kind, 7 longitude, 8 latitude, 9 empty, 10 leave length.
        return Rec(type, id, "ACME01", user, "E" + id, name, date, time, kind, lon, lat, "", leave);
    }

    static string Visit(int id, string time, string kind, string lon, string lat)
    {
        // A type 109 record for user KB0001 on today, with longitude in field 8 and latitude in
        // field 9.
        return Rec(109, id, "ACME01", "KB0001", "Alice", day, time, kind, "", lon, lat, "");
    }

    static string[] Labels(int menu) { return workdacar.gamemenuobj[menu].labelstr; }

    [Fact]
    public void TodayReportListsThePunchesOfTheChosenTypeAndDay()
    {
        // Built like day, so the record dated here falls on another day and is left out of the
        // report.
        string yesterday = today.AddDays(-1).Year + "-" + today.AddDays(-1).Month + "-" + today.AddDays(-1).Day;
        gamedata2.recvrecord(string.Join(",", Punch(103, 1, "KB0001", "Alice", day, "08:59:30", "上班A"),
            Punch(103, 2, "KB0002", "Bob", day, "09:01:00", "上班A"), Punch(103, 3, "KB0001", "Alice", day, "18:00:00", "下班A"),
            Punch(103, 4, "KB0003", "Carol", yesterday, "08:00:00", "上班A")));
        workdacar.get103userid = "上班A";
        workdacar.settodayreport();
        string[] l = Labels(13);
        // Rows start at label 20 and take ten labels each: user id, employee code, name, time and
        // "lat,lon". The off-duty punch and the punch of another day are filtered out, so row 3 at
        // label 40 is empty.
        Assert.Equal(new[] { "KB0001", "E1", "Alice", "08:59:30", "25.0,121.5" }, new[] { l[20], l[21], l[22], l[23], l[24] });
        Assert.Equal("Bob", l[32]);
        Assert.Equal("", l[40]);
        Assert.Equal(day, l[9]);
        Assert.Equal(1, workdacar.todayreportframes);
    }

    [Fact]
    public void MonthReportShowsOneEmployeesPunchesLeaveOrAllOfTheMonth()
    {
        DateTime last = today.AddMonths(-1);
        gamedata2.recvrecord(string.Join(",", Punch(103, 1, "KB0001", "Alice", day, "08:59:30", "上班A"),
            Punch(103, 2, "KB0001", "Alice", day, "", "事假", "", "", "4小時"),
            Punch(103, 3, "KB0001", "Alice", last.Year + "-" + last.Month + "-1", "09:00:00", "上班A"),
            Punch(103, 4, "KB0002", "Bob", day, "09:00:00", "上班A")));
        workdacar.setusermonthreport();
        // Type 0 lists only this month's punches of the menu 7 user: the leave entry, last month's
        // punch and the other user's punch are dropped, leaving row 2 at label 30 empty.
        Assert.Equal(new[] { day, "08:59:30", "上班A", "" }, new[] { Labels(5)[20], Labels(5)[21], Labels(5)[22], Labels(5)[30] });
        workdacar.monthreporttype = 1;
        workdacar.setusermonthreport();
        // Type 1 keeps the leave entry alone, with its kind at label 22 and its length at label
        // 23.
        Assert.Equal(new[] { "事假", "4小時", "" }, new[] { Labels(5)[22], Labels(5)[23], Labels(5)[30] });
        workdacar.monthreporttype = 2;
        workdacar.setusermonthreport();
        // Type 2 lists punches and leave together, so the leave entry comes second at label 32.
        Assert.Equal("事假", Labels(5)[32]);

        // The boss sees the month picked in menu 16, for the employee picked in menu 17.
        workdacar.bossmode = 1;
        workdacar.get103userid = "KB0001";
        workdacar.gamemenuobj[16].labelstr[7] = "" + last.Year;
        workdacar.gamemenuobj[16].labelstr[8] = "" + last.Month;
        workdacar.setusermonthreport();
        // With bossmode set, the year and month come from menu 16 and the user from get103userid,
        // so only last month's single punch is listed.
        Assert.Equal(new[] { "09:00:00", "" }, new[] { Labels(5)[21], Labels(5)[31] });
        Assert.StartsWith(last.Year + "-" + last.Month + " KB0001", Labels(5)[17]);
    }

    [Fact]
    public void LeaveEntriesFillTheNotesListAndANodataReplyEmptiesIt()
    {
        List<string> parts = new List<string> { Punch(103, 1, "KB0002", "Bob", day, "08:00:00", "上班A") };
        // Six leave entries with record ids 10 to 15 after one ordinary punch.
        for (int n = 0; n < 6; n++) parts.Add(Punch(103, 10 + n, "KB0002", "Bob", day, "", "事假", "", "", "4小時"));
        gamedata2.recvrecord(string.Join(",", parts));
        workdacar.get103userid = "KB0002";
        workdacar.setusermonthvacationreport();
        Assert.Equal(day + " 事假 4小時", workdacar.vacationlisttime[0]);
        // The sixth entry keeps its record id as a string, so a delete button can find the record
        // it belongs to.
        Assert.Equal("15", workdacar.vacationlistrecordid[5]);
        // The six entries take two frames of the notes menu.
        Assert.Equal(2, workdacar.bossnotemenuframes);
        Assert.Equal(day + " 事假 4小時", Labels(35)[21]);
        Assert.Equal("刪除", workdacar.gamemenuobj[35].btnstr[20]);

        // Once the type 103 records are removed, rebuilding the notes menu blanks both the lists
        // and the labels and delete buttons of menu 35.
        gamedata2.delrecord(103);
        workdacar.setusermonthnotemenu();
        Assert.Equal("", workdacar.vacationlisttime[0]);
        Assert.Equal("", Labels(35)[21]);
        Assert.Equal("", workdacar.gamemenuobj[35].btnstr[20]);
    }

    [Fact]
    public void SalesReportsPairArrivalsWithTheFollowingLeave()
    {
        gamedata2.recvrecord(string.Join(",", Visit(1, "09:00:00", "到達", "121.50", "25.01"),
            Visit(2, "10:00:00", "離開", "121.51", "25.02"), Visit(3, "11:00:00", "到達", "121.52", "25.03")));
        workdacar.setusersalesreport();
        // Each arrival opens an entry and a following leave closes it: arrival, leave, arrival
        // give two entries, and the second has no leave time.
        Assert.Equal(2, workdacar.allsalesdacardata.Count);
        Assert.Equal(new[] { "09:00:00", "10:00:00" }, workdacar.allsalesdacardata[0].datatime);
        // Index 1 of the entry arrays holds the leave record's values, so the latitude is the
        // leave's 25.02.
        Assert.Equal("25.02", workdacar.allsalesdacardata[0].datalat[1]);
        Assert.Equal("", workdacar.allsalesdacardata[1].datatime[1]);
        string[] b = workdacar.gamemenuobj[43].btnstr;
        // Map buttons sit at 32 for an arrival and 35 for a leave, ten per row; the open second
        // entry gets no leave button at 45.
        Assert.Equal(new[] { "地圖", "地圖", "地圖", "" }, new[] { b[32], b[35], b[42], b[45] });
        Assert.Equal("", b[38]);

        workdacar.get103userid = "KB0001";
        workdacar.settodaysalesreport();
        Assert.Equal("加入", workdacar.gamemenuobj[40].btnstr[38]);
        Assert.Equal("", workdacar.gamemenuobj[40].btnstr[58]);
    }

    [Fact]
    public void SalesPointsListEditDeleteAndAdd()
    {
        // The third field packs longitude, "x", latitude, "x", then an optional Wi-Fi address.
        gamedata2.recvrecord(string.Join(",", Rec(110, 1, "ACME01", "Shop A", "121.5x25.03xx"), Rec(110, 2, "ACME01", "Shop B", "121.6x25.1xx")));
        workdacar.setsalesdacarpoint();
        string[] l = Labels(37);
        // Each point takes five labels from 101: "lat,lon" first, then the name; label 111 starts
        // an unused third slot.
        Assert.Equal(new[] { "25.03,121.5", "Shop A", "25.1,121.6", "Shop B" }, new[] { l[101], l[102], l[106], l[107] });
        Assert.Equal("", l[111]);

        l[102] = "Shop A2";
        l[106] = l[107] = "";
        workdacar.updatesalesdacarpoint();
        // One group of five items per changed field: account id, type, record id, field index,
        // value. The renamed point sends field 1, the cleared point sends its empty name and
        // location.
        Assert.EndsWith("/workdacar/addrecord.php?7&110&1&1&Shop A2&7&110&2&1&&7&110&2&2&", workdacar.addsales110url);

        workdacar.addsales110url = "";
        workdacar.salesmaxgpslen = 100;
        workdacar.get103companyusername = "Alice";
        // This point lies roughly 30 m from the first stored point, inside the 100 m
        // salesmaxgpslen, and is refused.
        Assert.Equal(0, workdacar.addsalesdacarpoint("121.5003x25.0301xx"));
        // A location string without both coordinates is refused.
        Assert.Equal(0, workdacar.addsalesdacarpoint("x"));
        Assert.Equal(1, workdacar.addsalesdacarpoint("121.7x25.2xxa:1b:2c:3d:4e:5f"));
        // Record id -1 asks for a new record, written as company, user name and the location
        // string as given.
        Assert.EndsWith("?7&110&-1&0&ACME01&7&110&-1&1&Alice&7&110&-1&2&121.7x25.2xxa:1b:2c:3d:4e:5f", workdacar.addsales110url);
        // A point far from every stored one returns 0 here too, after the previous add filled
        // addsales110url.
        Assert.Equal(0, workdacar.addsalesdacarpoint("121.9x25.9xx"));
    }

    [Fact]
    public void NearestSalesPointWithinTheRadius()
    {
        gamedata2.recvrecord(string.Join(",", Rec(110, 1, "ACME01", "Shop A", "121.5x25.03xx"), Rec(110, 2, "ACME01", "Shop B", "121.5005x25.03xx")));
        Input.location.Start();
        // The location service is started and one frame run before the device coordinates are set.
        Engine.Frame();
        Device.latitude = 25.03f; Device.longitude = 121.5004f;
        // 0.0001 degree of longitude at latitude 25.03 is about 10 m, so the second point, about
        // 40 m nearer than the first, is returned as its rounded distance plus "m".
        Assert.Equal(Math.Round(workdacar.GetGPSLenM(Device.latitude, Device.longitude, 25.03f, 121.5005f)) + "m", workdacar.getsalesdacarpoint(100));
        Assert.Equal("Shop B", workdacar.getsalesdacarpointlastname);
        // About 10 m exceeds a 5 m radius, so nothing is found and the last name is cleared too.
        Assert.Equal("", workdacar.getsalesdacarpoint(5));
        Assert.Equal("", workdacar.getsalesdacarpointlastname);
    }

    [Fact]
    public void VipMenuPagesTheStoreItemsFiveAPage()
    {
        List<string> parts = new List<string>();
        // Item n costs n times 300, so item 6 shows 1800NTD.
        for (int n = 1; n <= 7; n++) parts.Add(Rec(105, n, "Item" + n, "30 days", (n * 300) + "NTD"));
        gamedata2.recvrecord(string.Join(",", parts));
        workdacar.vipstoreframepos = 1;
        // Frame position 1 is the second page: items 6 and 7 fill labels 5 and 6, and slot 7 stays
        // blank with no button.
        workdacar.setvipmenu();
        Assert.Equal(2, workdacar.vipstoreframes);
        Assert.Equal("Item6 30 days 1800NTD", Labels(45)[5]);
        Assert.Equal("Item7 30 days 2100NTD", Labels(45)[6]);
        Assert.Equal("", Labels(45)[7]);
        Assert.Equal("", workdacar.gamemenuobj[45].btnstr[7]);
        Assert.Equal("2", Labels(45)[19]);
    }

    [Fact]
    public void CompanyRecordFillsMenu1TheSeatsVipAndPunchSites()
    {
        List<string> names = new List<string>();
        List<string> f = new List<string>();
        // Each name entry is type, field index, name and an empty item, registering 42 field names
        // for type 102.
        for (int n = 0; n < 42; n++) { names.Add("102," + n + ",F" + n + ","); f.Add(""); }
        gamedata2.recvrecordname(string.Join(",", names));
        f[0] = "ACME01"; f[1] = "Acme"; f[7] = "121.5"; f[8] = "25.0"; f[9] = "00-1B-2C-3D-4E-5F"; f[10] = "1";
        f[12] = "50:300"; f[26] = "20"; f[27] = day; f[28] = "600"; f[29] = "boss@mail.example";
        f[31] = "10"; f[32] = "2003001"; f[33] = "1:0"; f[35] = "Head"; f[36] = "Branch"; f[37] = "121.6"; f[38] = "25.1";
        gamedata2.recvrecord(Rec(102, 1, f.ToArray()));
        workdacar.bossmode = 1;
        workdacar.renewcompanymenu();
        // Field 12 is copied to label 43 as typed, while maxgpslen stays 100 and salesmaxgpslen
        // becomes 300.
        Assert.Equal(new[] { "ACME01", "Acme", "50:300" }, new[] { Labels(1)[31], Labels(1)[32], Labels(1)[43] });
        Assert.Equal(20, workdacar.companyusers);
        Assert.Equal(30, workdacar.companyvipdays);
        Assert.Equal("boss@mail.example", workdacar.selfcreatecompanyconfirmemail);
        Assert.Equal(new[] { 100, 300 }, new[] { workdacar.maxgpslen, workdacar.salesmaxgpslen });
        Assert.Equal(new[] { 10, 0, 3, 2 }, new[] { workdacar.VIPType, workdacar.Beacons, workdacar.Wifis, workdacar.Specs });
        Assert.Equal("1:0", Labels(14)[40]);
        compnydacarpoint head = workdacar.allcompnydacarpoint[0];
        // The dashed upper-case address in field 9 is stored in fixwifistr's form, with each
        // byte's leading zero dropped.
        Assert.Equal(("0:1b:2c:3d:4e:5f", 1, "Head", 25.0f), (head.wifi, head.gpslock, head.storename, head.gpslat));
        Assert.Equal(("Branch", 121.6f), (workdacar.allcompnydacarpoint[1].storename, workdacar.allcompnydacarpoint[1].gpslon));
    }

    [Fact]
    public void PunchTypeNamesAndTheLastPunchTime()
    {
        // Indexes 0, 1 and 4 have names here, and index 6 gives an empty string.
        Assert.Equal(new[] { "上班A", "下班A", "上班C", "" }, new[] { workdacar.getbtnshowstr2(0), workdacar.getbtnshowstr2(1), workdacar.getbtnshowstr2(4), workdacar.getbtnshowstr2(6) });
        Assert.Equal("", workdacar.GetLastDaCarTime());
        gamedata2.recvrecord(string.Join(",", Punch(103, 1, "KB0001", "Alice", "2017-5-2", "08:59:30", "上班A"), Punch(103, 2, "KB0001", "Alice", "2017-5-2", "18:00:01", "下班A")));
        // The later of the two punches is returned as date, a space, then time.
        Assert.Equal("2017-5-2 18:00:01", workdacar.GetLastDaCarTime());
        gamedata2.recvrecord(Visit(1, "10:00:00", "到達", "121.5", "25.0"));
        workdacar.dacarshowmsg = "到達";
        // With dacarshowmsg set, the time comes from the type 109 visit record instead of the
        // punches; the field is static, so it is cleared afterwards.
        Assert.Equal(day + " 10:00:00", workdacar.GetLastDaCarTime());
        workdacar.dacarshowmsg = "";
    }

    [Theory]
    [InlineData("0a:1b:2c:3d:4e:5f", "a:1b:2c:3d:4e:5f")]
    [InlineData("0A-1B-2C-3D-4E-5F", "a:1b:2c:3d:4e:5f")]
    [InlineData("0A1B2C3D4E5F", "a:1b:2c:3d:4e:5f")]
    [InlineData("a:1b:2c:3d:4e:5f", "a:1b:2c:3d:4e:5f")]
    [InlineData("00:00:00:00:00:00", "0:0:0:0:0:0")]
    [InlineData("02:00:00:00:00:00", "2:0:0:0:0:0")]
    [InlineData("", "")]
    [InlineData("<unknown ssid>", "")]
    [InlineData("0a:1b:2c:3d:4e", "")]
    [InlineData("0g:1b:2c:3d:4e:5f", "")]
    public void FixWifiStrGivesOneFormForEveryDeviceAndServerForm(string mac, string fixedmac)
    {
        Assert.Equal(fixedmac, workdacar.fixwifistr(mac));
    }

    [Fact]
    public void DistancesAreGreatCircleDistances()
    {
        CoordinateUtility cu = new CoordinateUtility();
        // One degree of longitude on the equator is 2*pi*R/360.
        Assert.Equal(111.3195, cu.GetDistance_Google(0, 0, 0, 1), 4);
        Assert.Equal(111.2907, cu.GetDistance_MSDN(0, 0, 0, 1), 3);
        // distance returns metres, and 111194.93 m per degree matches a 6371 km radius.
        Assert.Equal(111194.93, cu.distance(0, 0, 0, 1), 1);
        // Taipei 101 to Taipei Main Station, about 4.5 km; all three agree within 0.2 %.
        double g = cu.GetDistance_Google(25.0340, 121.5645, 25.0478, 121.5170) * 1000;
        Assert.InRange(g, 4950, 5050);
        Assert.InRange(cu.GetDistance_MSDN(25.0340, 121.5645, 25.0478, 121.5170) * 1000 / g, 0.998, 1.002);
        Assert.InRange(cu.distance(25.0340, 121.5645, 25.0478, 121.5170) / g, 0.998, 1.002);
        Assert.Equal(0, cu.distance(24.935992, 121.369084, 24.935992, 121.369084));
        // GetGPSLenM equals the Google result in metres exactly, not just within a tolerance.
        Assert.Equal(g, workdacar.GetGPSLenM(25.0340, 121.5645, 25.0478, 121.5170));
        Assert.InRange(workdacar.DistanceOfTwoPointsM(25.0340, 121.5645, 25.0478, 121.5170) / g, 0.998, 1.002);
    }

    // A one-request HTTP server on loopback that the http_proxy setting points the app's hosts at.
    static string Serve(Action run)
    {
        // Port 0 lets the system pick a free port, which is then read back for the proxy setting.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        string old = Environment.GetEnvironmentVariable("http_proxy");
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        string requestline = null;
        Thread t = new Thread(() =>
        {
            using (TcpClient c = server.AcceptTcpClient())
            {
                byte[] buf = new byte[8192];
                int n = c.GetStream().Read(buf, 0, buf.Length);
                // Only the first line of the request is kept; through a proxy it carries the full
                // target URL and query.
                requestline = Encoding.ASCII.GetString(buf, 0, n).Split("\r\n")[0];
                byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                c.GetStream().Write(reply, 0, reply.Length);
            }
        });
        t.Start();
        try
        {
            run();
            // The export opens its link only after the server replies, so the test waits up to 10
            // for Application.openedURLs to fill.
            Assert.True(Engine.RunUntil(() => Application.openedURLs.Count > 0, 10));
        }
        finally
        {
            // http_proxy is process-wide, so it is set back even when the run or the wait fails.
            Environment.SetEnvironmentVariable("http_proxy", old);
            server.Stop();
        }
        return requestline;
    }

    [Fact]
    public void SaveMonthReportAsksTheServerForTheFileThenOpensItsLink()
    {
        // The character table is filled before decodebase64str reads the query.
        StringCode.initcharrndtable();
        workdacar.gamemenuobj[7].labelstr[13] = "acme01";
        // Company, user id, year and zero-padded month, e.g. month 3 gives "03".
        string idstr = "ACME01_KB0001_" + today.Year + string.Format("{0:00}", today.Month) + ".csv";
        string line = Serve(() => workdacar.saveusermonthreportfile());
        string query = line.Split(' ')[1].Split('?')[1];
        Assert.StartsWith("GET " + gamedata.workurl + "/workdacar/saverecordfile3.php?", line);
        // The query decodes to company, file name and user id joined by "&".
        Assert.Equal("ACME01&" + idstr + "&KB0001", StringCode.decodebase64str(query));
        Assert.Equal(gamedata.workurl + "/workdacar/" + idstr, Application.openedURLs[0]);
    }

    [Fact]
    public void SaveAndDownLoadFileOpensNoLinkWhenTheRequestFails()
    {
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        string old = Environment.GetEnvironmentVariable("http_proxy");
        // The port of a listener that is stopped right away, so the proxy connection is refused.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
        closed.Stop();
        try
        {
            MyObject.SaveAndDownLoadFile(gamedata.workurl + "/workdacar/saverecordfile4.php?x", "x.csv", gamedata.workurl + "/workdacar/x.csv");
            // The failed request opens no link within 2.
            Assert.False(Engine.RunUntil(() => Application.openedURLs.Count > 0, 2));
        }
        finally
        {
            Environment.SetEnvironmentVariable("http_proxy", old);
        }
    }
}
