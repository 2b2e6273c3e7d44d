/*
 * Exercises framework code that computes values from its input: the comma-separated record parser,
 * the two StringCode text codings, the gametime clocks, fixed-layout byte decoders, gamedata
 * helpers, the gametext table and ByteArray. Most of this code keeps static state (record
 * dictionaries, the substitution table, decodesendid, the clocks, the PlayerPrefs path, the screen
 * size), so tests clear it first or restore it in finally blocks. The shared collection runs them
 * one at a time with the screen tests that use the same statics. GuiHost at the end lets a test
 * put drawing code inside the engine's GUI pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

// Framework jobs that compute from their input: records (F1), transport encoding (F2), the game clock (F4),
// binary decoders (F9), gamedata helpers (F15), the text table (F16) and the byte buffer (F17).
[Collection("engine")]
public class FrameworkTests
{
    /// <summary>
    /// The parser writes into static tables shared by every test, so each record test starts empty;
    /// footrecordtype goes back to -2 because reading a name table whose run type is -2 stores that
    /// table's type there.
    /// </summary>
    static void ClearRecords()
    {
        gamedata2.allrecord.Clear();
        gamedata2.allrecordname.Clear();
        gamedata2.footrecordtype = -2;
    }

    [Fact]
    public void F1_record_store_files_field_names_and_rows_and_drops_a_table()
    {
        ClearRecords();
        // Groups of four: type, field index, text, unit. A negative index makes its group the
        // table header, whose text is the table name and whose index becomes runtype; the other
        // groups fill the field names and units in index order.
        gamedata2.recvrecordname("3,-1,Staff,,3,0,Name,,3,1,Hours,h");
        // Groups of four: type, record id, field index, value; groups that share an id fill the
        // fields of one row in order.
        gamedata2.recvrecord("5,1,0,Alice,5,1,1,09:00,5,2,0,Bob,5,2,1,18:00");

        recordnameclass staff = gamedata2.allrecordname[3];
        Assert.Equal(("Staff", -1), (staff.recordname, staff.runtype));
        Assert.Equal(new[] { "Name", "Hours" }, staff.fieldname);
        Assert.Equal(new[] { "", "h" }, staff.unit);
        List<recorddataclass> rows = gamedata2.allrecord[5].recorddata;
        Assert.Equal((1, "Alice,09:00"), (rows[0].recordid, string.Join(",", rows[0].fielddata)));
        Assert.Equal((2, "Bob,18:00"), (rows[1].recordid, string.Join(",", rows[1].fielddata)));

        // Deleting leaves the type mapped to null, and the next reply for that type builds a new
        // table whose only row is id 3.
        gamedata2.delrecord(5);
        Assert.Null(gamedata2.allrecord[5]);
        gamedata2.recvrecord("5,3,0,Carol");
        Assert.Equal(3, gamedata2.allrecord[5].recorddata[0].recordid);
    }

    [Fact]
    public void F1_a_leading_BOM_is_stripped_from_the_table_type_of_names_and_rows()
    {
        ClearRecords();
        // A byte-order mark in front of the first type number is dropped before it is read, so the
        // type comes out as 102; a run type of -2 also stores 102 in footrecordtype.
        gamedata2.recvrecordname("\uFEFF102,-2,Points,,102,0,Place,");
        gamedata2.recvrecord("\uFEFF102,4,0,Gate A");

        Assert.Equal("Points", gamedata2.allrecordname[102].recordname);
        Assert.Equal("Place", gamedata2.allrecordname[102].fieldname[0]);
        Assert.Equal(102, gamedata2.footrecordtype);
        Assert.Equal("Gate A", gamedata2.allrecord[102].recorddata[0].fielddata[0]);
    }

    [Fact]
    public void F1_the_same_id_again_from_field_0_starts_a_new_row_and_a_negative_type_stops_reading()
    {
        ClearRecords();
        // Field 0 arriving again under id 1 opens a second row and does not overwrite the first;
        // the group with type -1 ends reading, so the later group for type 5 is never stored.
        gamedata2.recvrecord("5,1,0,Alice,5,1,1,09:00,5,1,0,Alice,5,1,1,18:00,-1,9,0,x,5,9,0,never");
        List<recorddataclass> rows = gamedata2.allrecord[5].recorddata;
        Assert.Equal(2, rows.Count);
        Assert.Equal("18:00", rows[1].fielddata[1]);
    }

    [Fact]
    public void F1_a_reply_that_ends_in_a_short_tuple_keeps_what_came_before()
    {
        ClearRecords();
        // The last group has no unit, yet its field name is kept.
        gamedata2.recvrecordname("3,-1,Staff,,3,0,Name,,3,1,Hours");
        // The trailing empty value starts a group that is never completed; it is dropped and the
        // row read so far stays.
        gamedata2.recvrecord("5,1,0,Alice,5,1,1,09:00,");
        Assert.Equal(new[] { "Name", "Hours" }, gamedata2.allrecordname[3].fieldname);
        Assert.Equal("Alice,09:00", string.Join(",", gamedata2.allrecord[5].recorddata[0].fielddata));
        // A later name reply adds field 2 to the existing table 3 instead of replacing it, and its
        // lone trailing value is ignored.
        gamedata2.recvrecordname("3,2,Note,,3");
        Assert.Equal("Note", gamedata2.allrecordname[3].fieldname[2]);
    }

    [Fact]
    public void F2_transport_encoding_round_trips_and_rejects_a_changed_text()
    {
        // The substitution table has to be built before anything is encoded; the substitutes are
        // chosen at random, so the same text can encode differently each time and still decode.
        StringCode.initcharrndtable();
        string text = "ABC123&ABC123_202401.csv;打卡";
        string sent = StringCode.encodebase64str(text);
        Assert.DoesNotContain("ABC123", sent);
        Assert.Equal(text, StringCode.decodebase64str(sent));
        // A worked example from the notes, whichever substitutes were picked.
        Assert.Equal("abc", StringCode.decodebase64str("KLIFKLICWYjJ"));
        // One changed character fails the check, and the decoder returns "nodata" instead of a
        // partly decoded text; text containing ';' or too short to decode gets the same answer.
        Assert.Equal("nodata", StringCode.decodebase64str("KLIFKLICWYjK"));
        Assert.Equal("nodata", StringCode.decodebase64str("nodata;12:00"));
        Assert.Equal("nodata", StringCode.decodebase64str("short"));
    }

    [Fact]
    public void F2_command_encoding_round_trips_with_its_send_count_and_checks_its_checksum()
    {
        StringCode.initcharrndtable();
        string sent = StringCode.encodestr("name=ann lee&pct=50%&str=Hello World", 123456789);
        // Decoding gives the text back in lower case and leaves the send id in the static
        // decodesendid, overwritten by every decode.
        Assert.Equal("name=ann lee&pct=50%&str=hello world", StringCode.decodestr(sent));
        Assert.Equal(123456789, StringCode.decodesendid);

        Assert.Equal("getdata&id=5", StringCode.decodestr("z2zzzzg0zzEzHwIzzEzg4ABwG"));
        Assert.Equal(7, StringCode.decodesendid);
        // With one character changed, the checksum fails and the result is empty; the test also
        // fixes the value left in decodesafecode[1].
        Assert.Equal("", StringCode.decodestr("z2zzzzg0zzEzHwIzzEzg4ABwH"));
        Assert.Equal(4037, StringCode.decodesafecode[1]);
        Assert.Equal("error:no parser", StringCode.decodestr(""));
    }

    [Fact]
    public void F4_game_clock_packs_the_local_time_and_measures_a_gap_either_way()
    {
        gametime.DoUpdate();
        // nowgametimevalue packs local time as the digits yyyyMMddHHmmss in one number, so it
        // parses back as a date.
        DateTime packed = DateTime.ParseExact(gametime.nowgametimevalue.ToString(), "yyyyMMddHHmmss", null);
        Assert.InRange((DateTime.Now - packed).TotalSeconds, 0, 2);

        long Pack(DateTime t) => long.Parse(t.ToString("yyyyMMddHHmmss"));
        // The gap is in seconds and is positive in both directions: 90061 s in the past gives
        // about 90061, and one hour in the future gives about 3600.
        Assert.InRange(gametime.GetSubTimeSec(Pack(DateTime.Now.AddSeconds(-90061))), 90060, 90062);
        Assert.InRange(gametime.GetSubTimeSec(Pack(DateTime.Now.AddHours(1))), 3598, 3600);
        // An impossible date such as 30 February throws rather than being rolled over.
        Assert.Throws<FormatException>(() => gametime.GetSubTimeSec(20120230120000));
    }

    [Fact]
    public void F4_the_second_clock_runs_at_its_set_speed_from_the_moment_it_is_changed()
    {
        Engine.Reset();
        gametime.DoUpdate();
        // The new speed applies from this moment, so ten engine seconds add about thirty to
        // nowgametime2; the speed is set back to 1 for later tests.
        gametime.setnowgametime2speed(3);
        float t2 = gametime.nowgametime2;
        Engine.AdvanceTime(10);
        gametime.DoUpdate();
        Assert.InRange(gametime.nowgametime2 - t2, 29.9f, 30.5f);
        gametime.setnowgametime2speed(1);
    }

    /// <summary>
    /// Writes text as UTF-16LE into a zero-filled field of fixed size, as the decoders expect; the
    /// assertions trim the zero padding.
    /// </summary>
    static byte[] Utf16(string s, int size)
    {
        byte[] b = new byte[size];
        Encoding.Unicode.GetBytes(s).CopyTo(b, 0);
        return b;
    }

    [Fact]
    public void F9_player_index_friend_and_shop_records_decode_from_their_bytes()
    {
        // Index layout: ints at 0, 4 and 8, a 124-byte name at 12 and the game type at 136.
        byte[] index = new byte[142];
        BitConverter.GetBytes(501).CopyTo(index, 0);
        BitConverter.GetBytes(7).CopyTo(index, 4);
        BitConverter.GetBytes(12).CopyTo(index, 8);
        Utf16("Amy", 124).CopyTo(index, 12);
        BitConverter.GetBytes(3).CopyTo(index, 136);
        PlayerIndex p = new PlayerIndex();
        p.recvdata(index, 0);
        Assert.Equal((501, 7, 12, "Amy", 3), (p.charid, p.guildid, p.nicepoint, p.playername.TrimEnd('\0'), p.nowgametype));

        byte[] friend = new byte[150];
        BitConverter.GetBytes(2002).CopyTo(friend, 10);
        Utf16("Bo", 128).CopyTo(friend, 14);
        BitConverter.GetBytes(2).CopyTo(friend, 146);
        PlayerIndex f = new PlayerIndex();
        // Offsets count from the start argument: the id at +0, a 128-byte name at +4 and the
        // status at +136; this decoder also sets isfriend to 1.
        f.recvfrienddata(friend, 10);
        Assert.Equal((2002, "Bo", 2, 1), (f.charid, f.playername.TrimEnd('\0'), f.playstatus, f.isfriend));

        // Shop layout: id at 0, zipcode at 4, then 128-, 32- and 256-byte texts at 8, 136 and 168,
        // opening time at 680 and the two floats at 808 and 812.
        byte[] shop = new byte[816];
        BitConverter.GetBytes(12).CopyTo(shop, 0);
        BitConverter.GetBytes(100).CopyTo(shop, 4);
        Utf16("牛肉麵", 128).CopyTo(shop, 8);
        Utf16("02-1234", 32).CopyTo(shop, 136);
        Utf16("台北市中正區", 256).CopyTo(shop, 168);
        Utf16("11:00-21:00", 128).CopyTo(shop, 680);
        BitConverter.GetBytes(25.0478f).CopyTo(shop, 808);
        BitConverter.GetBytes(121.5318f).CopyTo(shop, 812);
        SuperTasteObj s = new SuperTasteObj();
        // The return value is the number of bytes read, which equals the 816-byte record size.
        Assert.Equal(816, s.recvdata(shop, 0));
        Assert.Equal((12, 100, "牛肉麵", "02-1234", "台北市中正區", "11:00-21:00"),
            (s.id, s.zipcode, s.name.TrimEnd('\0'), s.tel.TrimEnd('\0'), s.address.TrimEnd('\0'), s.opentime.TrimEnd('\0')));
        Assert.Equal((25.0478f, 121.5318f), (s.lat, s.lon));
    }

    [Fact]
    public void F9_full_player_record_decodes_every_field_at_its_offset()
    {
        // The 664-byte layout includes two doubles at 392 and 400, an int array from 464 (entry 29
        // at 580), and a ushort array from 600, whose entry 31 sits at 600 + 31 × 2 = 662.
        byte[] b = new byte[664];
        BitConverter.GetBytes(77).CopyTo(b, 0);
        Utf16("acc", 128).CopyTo(b, 4);
        Utf16("Player", 128).CopyTo(b, 132);
        BitConverter.GetBytes(9).CopyTo(b, 260);
        Utf16("Nick", 128).CopyTo(b, 264);
        BitConverter.GetBytes(1234.5).CopyTo(b, 392);
        BitConverter.GetBytes(99999.0).CopyTo(b, 400);
        BitConverter.GetBytes(3).CopyTo(b, 412);
        BitConverter.GetBytes(-1).CopyTo(b, 440);
        BitConverter.GetBytes(50).CopyTo(b, 448);
        BitConverter.GetBytes(8).CopyTo(b, 464 + 29 * 4);
        // 65535 reads back unchanged, so the ushort field is read unsigned.
        BitConverter.GetBytes((ushort)65535).CopyTo(b, 600);
        BitConverter.GetBytes((ushort)7).CopyTo(b, 662);
        PlayerData d = new PlayerData();
        d.recvdata(b, 0);
        Assert.Equal((77, "acc", "Player", 9u, "Nick"), (d.charid, d.accountname.TrimEnd('\0'), d.playername.TrimEnd('\0'), d.lv, d.nickname.TrimEnd('\0')));
        Assert.Equal((1234.5, 99999.0, 3u, -1), (d.expvalue, d.money, d.wincount, d.flashsocketpos));
        Assert.Equal((50, 8, (ushort)65535, (ushort)7), (d.bonusmoney[0], d.savevalue1[29], d.savevalue3[0], d.savevalue3[31]));
    }

    [Fact]
    public void F15_device_id_comes_from_prefs_else_the_device_and_is_saved_without_dashes()
    {
        // A throwaway prefs file, so the saved id never touches the shared one; the finally block
        // deletes it and restores the default path.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "fw-prefs-" + Guid.NewGuid().ToString("N") + ".json");
        try
        {
            // With nothing saved, the device's id is returned without dashes and in lower case,
            // and that same value is saved.
            string device = SystemInfo.deviceUniqueIdentifier.Replace("-", "").ToLower();
            Assert.Equal(device, gamedata.getmobileid());
            Assert.Equal(device, PlayerPrefs.GetString("mobileid"));

            // A saved id is returned without dashes and in lower case, but what is stored stays as
            // it was written.
            PlayerPrefs.SetString("mobileid", "Dev-ICE-id-1234");
            Assert.Equal("deviceid1234", gamedata.getmobileid());
            Assert.Equal("Dev-ICE-id-1234", PlayerPrefs.GetString("mobileid"));

            // A saved value like "abc" is not used, and the device id is returned instead.
            PlayerPrefs.SetString("mobileid", "abc");
            Assert.Equal(device, gamedata.getmobileid());
        }
        finally
        {
            File.Delete(PlayerPrefs.path);
            PlayerPrefs.path = "playerprefs.json";
        }
    }

    [Fact]
    public void F15_screen_scaling_maps_screen_pixels_to_the_640_by_1024_canvas()
    {
        Engine.Reset();
        int w = Screen.width, h = Screen.height;
        // 1080 × 1920 pixels onto the 640 × 1024 canvas: x scales by 640/1080, so 540 becomes 320;
        // y is also flipped, so 1920 maps to 0 and 0 to 1024.
        Screen.width = 1080;
        Screen.height = 1920;
        try
        {
            GuiHost g = new GameObject("gui").AddComponent<GuiHost>();
            // Between SetRenderScale and SetRenderScaleEnd, canvas rectangles are drawn scaled:
            // 320 × 1080/640 = 540 and 512 × 1920/1024 = 960.
            g.draw = () => { gamedata.SetRenderScale(); GUI.Label(new Rect(320, 512, 64, 32), "centre"); gamedata.SetRenderScaleEnd(); };
            Engine.Frame();
            Assert.Equal(640, gamedata.standardResolutionX);
            Assert.Equal(320, gamedata.GetScaleX(540), 3);
            Assert.Equal(0, gamedata.GetScaleY(1920), 3);
            Assert.Equal(1024, gamedata.GetScaleY(0), 3);
            GUIItem centre = Engine.LastScreen.Find(i => i.text == "centre");
            Assert.Equal((540f, 960f), (centre.rect.x, centre.rect.y));
        }
        finally
        {
            // The screen size is static and shared, so it is restored even on failure.
            Screen.width = w;
            Screen.height = h;
        }
    }

    [Fact]
    public void F15_colours_and_reply_trimming()
    {
        // Each 0-255 channel is divided by 255: 220/255 gives 0.863.
        Color c = gamedata.GetColor(220, 210, 50, 255);
        Assert.Equal((0.863f, 0.824f, 0.196f, 1f), ((float)Math.Round(c.r, 3), (float)Math.Round(c.g, 3), (float)Math.Round(c.b, 3), c.a));
        // Leading byte-order marks are dropped and the text is cut at the first NUL; text made
        // only of marks comes back empty.
        Assert.Equal("ab", gamedata.getokstr("\uFEFF\uFEFFab\0cd"));
        Assert.Equal("abc", gamedata.getokstr("abc"));
        Assert.Equal("", gamedata.getokstr("\uFEFF\uFEFF"));
    }

    [Fact]
    public void F16_text_table_fills_once_in_Traditional_Chinese()
    {
        gametext.languagetype = "TW";
        // The TW table fills 397 entries, 0 to 396.
        gametext.InitGameText();
        Assert.Equal("是否要離開?", gametext.allgametext[0]);
        Assert.Equal("藍玉神弓術3式", gametext.allgametext[396]);
        Assert.Equal(397, gametext.allgametext.length);
        gametext.languagetype = "EN";
        // Once filled, the table is not refilled after a language change, so entry 3 stays in
        // Chinese; the language is set back to TW afterwards.
        gametext.InitGameText();
        Assert.Equal("劍士", gametext.allgametext[3]);
        gametext.languagetype = "TW";
    }

    [Fact]
    public void F17_byte_buffer_returns_a_copy_and_later_writes_append()
    {
        ByteArray a = new ByteArray();
        a.writeByte(41);
        a.writeByte(42);
        // GetAllBytes hands back a copy: a later write extends the buffer but does not change the
        // array already returned.
        byte[] first = a.GetAllBytes();
        a.writeByte(43);
        Assert.Equal(new byte[] { 41, 42 }, first);
        Assert.Equal(new byte[] { 41, 42, 43 }, a.GetAllBytes());
    }
}

/// <summary>A scene object whose OnGUI runs the test's drawing code in the engine's GUI pass.</summary>
public class GuiHost : MonoBehaviour
{
    /// <summary>
    /// Drawing code set by a test; while it is null, the GUI pass draws nothing for this object.
    /// </summary>
    public Action draw;
    void OnGUI() { if (draw != null) draw(); }
}
