/*
 * Runs the slot board, number and HP-bar pictures, typewriter text, offset tweens, FPS counter,
 * small engine scripts, slider and network info through simulated frames and checks what they draw
 * or move. A test usually resets Engine, moves its clock with AdvanceTime and calls Engine.Frame,
 * which runs the scene's scripts and GUI pass; what that pass drew is read back from
 * Engine.LastScreen. The static gametime clocks are set by hand or by gametime.DoUpdate, so each
 * clock step has to come before the update it should affect. The shared collection keeps these
 * tests from running alongside others that use the same statics.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Framework jobs that draw or move things on the engine stand-in: the fruit slot board (F5), the GUI helpers (F10),
// the small engine scripts (F11) and the device identity (F13).
[Collection("engine")]
public class FrameworkScreenTests
{
    /// <summary>
    /// One-pixel texture whose name is what the screen record shows for a drawn picture, so
    /// assertions can tell fruits and digits apart.
    /// </summary>
    static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }

    /// <summary>
    /// Builds a 3x3 board of nine cells, each with seven fruit pictures and its answer index; the
    /// cells are started before they go into the board, and the board is started last.
    /// </summary>
    static ShowFruit Board(params int[] answers)
    {
        ShowFruit board = new ShowFruit { showfruitobj = new ShowFruitObj[9] };
        for (int i = 0; i < 9; i++)
        {
            // Cell i sits in column i % 3 and row i / 3 on a 110-pixel pitch from (40, 430); cell
            // 5, for example, gets column 2 and row 1, so it starts at (260, 540).
            ShowFruitObj cell = new ShowFruitObj { anspos = answers[i], startpos = new Vector2(40 + (i % 3) * 110, 430 + (i / 3) * 110) };
            cell.drawtexture = Enumerable.Range(0, 7).Select(k => Tex("fruit" + k)).ToArray();
            cell.DoStart();
            board.showfruitobj[i] = cell;
        }
        board.DoStart();
        return board;
    }

    [Fact]
    public void F5_spinning_reels_land_on_their_answers_and_the_winning_line_is_drawn()
    {
        // Clears engine objects, clock and last screen left behind by earlier tests.
        Engine.Reset();
        int[] answers = { 2, 2, 2, 1, 1, 3, 0, 5, 6 };
        ShowFruit board = Board(answers);
        gametime.DoUpdate();
        // Every reel is kicked at once: each gets a 250 offset and a start time taken from the
        // clock that was just updated, so all of them begin spinning in the first frame.
        foreach (ShowFruitObj cell in board.showfruitobj) { cell.startoffsety = 250; cell.startmovetime = gametime.nowgametime; }
        // Up to 600 frames of 1/60 s, which is ten simulated seconds, stopping early once GetStops
        // counts all nine reels; the cap keeps a reel that never stops from hanging the test.
        for (int f = 0; f < 600 && board.GetStops() < 9; f++)
        {
            Engine.AdvanceTime(1 / 60f);
            gametime.DoUpdate();
            board.DoUpdate();
        }
        // Each reel ends on its answer with its offset at 100 per fruit step, so an answer of 6
        // rests at 600.
        Assert.Equal(answers, board.showfruitobj.Select(c => c.getbeginlistpos()).ToArray());
        Assert.Equal(answers.Select(a => a * 100).ToArray(), board.showfruitobj.Select(c => c.offsety).ToArray());

        // A line pays 300 plus the fruit index when its three cells match (the top row of 2s gives
        // 302) and 100 when its leading cell shows fruit 0; any other line gives -1.
        int[] wins = Enumerable.Range(0, 8).Select(board.CheckLineAns).ToArray();
        Assert.Equal(new[] { 100, 100, -1, 302, -1, -1, -1, -1 }, wins);
        // GuiHost runs the board's drawing inside the GUI pass so that its pictures and lines land
        // in LastScreen.
        GuiHost g = new GameObject("gui").AddComponent<GuiHost>();
        g.draw = board.DoOnGUI;
        Engine.Frame();
        Assert.Equal("fruit2", Engine.LastScreen.First(i => i.text.StartsWith("fruit")).text);
        // Line 3 (top row) is horizontal at mid-height, from cell 0's left to cell 2's right edge.
        Assert.Contains(Engine.LastScreen, i => i.kind == "line" && i.rect.x == 40 && i.rect.y == 480 && i.rect.width == 320 && i.rect.height == 0);
    }

    [Fact]
    public void F5_a_line_pays_three_alike_or_a_leading_zero()
    {
        // This board never spins; only line checking and lighting are tested.
        ShowFruit board = Board(4, 0, 4, 1, 4, 3, 4, 5, 4);
        Assert.Equal(new[] { 304, -1, -1, -1, 304, -1, 100, -1 }, Enumerable.Range(0, 8).Select(board.CheckLineAns).ToArray());
        // Once the lines are checked, the lit cells are the five showing 4 and the one showing 0,
        // and the three others stay dark.
        Assert.Equal(new[] { 1, 1, 1, 0, 1, 0, 1, 0, 1 }, board.showfruitobj.Select(c => c.showlightbox).ToArray());
    }

    [Fact]
    public void F10_number_pictures_take_one_slot_per_character()
    {
        Engine.Reset();
        NumberPic n = new NumberPic();
        // Slots 0 to 9 hold the digits and slot 10 the picture used for the minus sign.
        for (int i = 0; i <= 10; i++) n.numberpic[i] = Tex("n" + i);
        int ret = 0, none = 0;
        GuiHost g = new GameObject("gui").AddComponent<GuiHost>();
        // Both calls run inside one GUI pass, so the first call's pictures are the only ones on
        // screen; text with no drawable character returns -1.
        g.draw = () => { ret = n.show(new Vector2(10, 20), "-1.2"); none = n.show(new Vector2(0, 0), "x"); };
        Engine.Frame();
        Assert.Equal((3, -1), (ret, none));
        // Each character takes a 16-pixel slot whether or not it is drawn: '-' at 10, '1' at 26,
        // the '.' slot at 42 left empty, and '2' at 58, which gives three pictures and the return
        // of 3.
        Assert.Equal(new[] { "n10@10", "n1@26", "n2@58" }, Engine.LastScreen.Select(i => i.text + "@" + i.rect.x).ToArray());
    }

    [Fact]
    public void F10_hp_bar_slides_to_its_new_value_over_one_second_and_labels_it()
    {
        Engine.Reset();
        ShowHPObj hp = new ShowHPObj();
        hp.hppic = new[] { Tex("bg"), Tex("front"), Tex("trail") };
        // The flag 1 sets 100 as the bar's full value; the 500 that follows is held to that 100.
        hp.SetHP(100, 1);
        gametime.nowgametime2 = 10;
        hp.SetHP(500, 0);
        Assert.Equal(100, hp.deshp);
        // Asking for 40 at clock 10 starts a one-second slide from 100 down to 40.
        hp.SetHP(40, 0);
        GuiHost g = new GameObject("gui").AddComponent<GuiHost>();
        g.draw = hp.ShowHP;
        gametime.nowgametime2 = 10.25f;
        // A quarter second in, the bar shows 100 - 60 × 0.25 = 85, and the label already gives the
        // target over the full value.
        Engine.Frame();
        Assert.Equal(85, hp.nowhp);
        Assert.Contains(Engine.LastScreen, i => i.kind == "label" && i.text == "40 / 100");
        gametime.nowgametime2 = 11.5f;
        // Past the one-second slide, the bar rests exactly on the target.
        Engine.Frame();
        Assert.Equal(40, hp.nowhp);
    }

    [Fact]
    public void F10_typewriter_text_and_offset_tween_follow_the_game_clock()
    {
        gametime.nowgametime = 10;
        ShowTimeStr s = new ShowTimeStr();
        // The 2 is the time in seconds to reveal all five characters: after one second 2.5 are due
        // and 2 are shown, and after two seconds the whole text is shown.
        s.Start("abcde", 2);
        gametime.nowgametime = 11;
        s.DoUpdate();
        Assert.Equal("ab", s.showstr);
        gametime.nowgametime = 12;
        s.DoUpdate();
        Assert.Equal("abcde", s.showstr);

        moveoffseobj linear = new moveoffseobj { mode = 1 };
        moveoffseobj overshoot = new moveoffseobj();
        gametime.nowgametime = 10;
        // Start takes a start value, a change and a duration, so both tweens head from 100 to 150
        // over two seconds.
        linear.Start(100, 50, 2);
        overshoot.Start(100, 50, 2);
        // Overshoot mode sampled at 0.6, 1.5 and 2.1 s: it passes the end to 154 and then settles
        // on 150 once the two seconds are over.
        int[] seen = new[] { 10.6f, 11.5f, 12.1f }.Select(t => { gametime.nowgametime = t; overshoot.Update(); return overshoot.nowoffset; }).ToArray();
        Assert.Equal(new[] { 125, 154, 150 }, seen);
        gametime.nowgametime = 11;
        linear.Update();
        // Linear mode is halfway at one second: 100 + 50 × 0.5 = 125.
        Assert.Equal(125, linear.nowoffset);
        // With zero duration the tween goes straight to 7 + 3.
        overshoot.Start(7, 3, 0);
        Assert.Equal(10, overshoot.nowoffset);
        // Puts the shared clock back on real time for later tests.
        gametime.DoUpdate();
    }

    [Fact]
    public void F10_fps_counter_counts_the_frames_of_each_second()
    {
        Engine.Reset();
        Engine.Frame();
        ShowFPS fps = new ShowFPS();
        fps.Start();
        // Twelve frames 0.1 s apart cover 1.2 s; depending on where the one-second boundary falls,
        // the finished second counts 10 or 11 frames.
        for (int i = 0; i < 12; i++)
        {
            Engine.AdvanceTime(0.1f);
            Engine.Frame();
            fps.Update();
        }
        Assert.InRange(fps.lastFPS, 10, 11);
    }

    [Fact]
    public void F11_engine_scripts_move_their_transforms_and_materials_over_frames()
    {
        Engine.Reset();
        Engine.Frame();
        Rotator rot = new GameObject("rot").AddComponent<Rotator>();
        Scroller scroll = new GameObject("scroll").AddComponent<Scroller>();
        SpriteScroller slide = new GameObject("sprite").AddComponent<SpriteScroller>();
        skybox sky = new GameObject("sky").AddComponent<skybox>();
        sprite white = new GameObject("white").AddComponent<sprite>();
        // First frame after creation, so every script runs its setup before the ten timed frames.
        Engine.Frame();
        for (int i = 0; i < 10; i++)
        {
            Engine.AdvanceTime(0.1f);
            Engine.Frame();
        }
        Assert.NotEqual(Quaternion.identity, rot.transform.rotation);
        Assert.InRange(scroll.GetComponent<Renderer>().material.mainTextureOffset.y, 0.39f, 0.6f);
        Assert.Equal(new Vector3(-0.1f, 0, 0), slide.GetComponent<Rigidbody>().velocity);
        // 11 GUI passes of 0.01 degrees about y.
        Assert.InRange(2 * System.Math.Asin(sky.transform.rotation.y) * 180 / System.Math.PI, 0.105, 0.115);
        Assert.Equal("Custom/White", white.GetComponent<Renderer>().material.shader.name);

        // Pushed past -4000 on x, the sprite is put back at the origin by the next frame.
        slide.transform.localPosition = new Vector3(-4001, 5, 0);
        Engine.Frame();
        Assert.Equal(Vector3.zero, slide.transform.localPosition);
    }

    [Fact]
    public void F11_slider_scales_its_bar_by_a_value_clamped_to_0_1()
    {
        Engine.Reset();
        Transform bar = new GameObject("bar").transform;
        bar.localScale = new Vector3(2, 3, 1);
        Slider s = new GameObject("slider").AddComponent<Slider>();
        s.bar = bar;
        // The frame runs the slider's setup, which takes the bar's width of 2 as its full length
        // before any value is set.
        Engine.Frame();
        // Setting the value rescales the bar at once: 2 × 0.25 = 0.5 on x, with y and z left
        // alone.
        s.sliderValue = 0.25f;
        Assert.Equal(new Vector3(0.5f, 3, 1), bar.localScale);
        // Values above 1 are held to 1, so the bar returns to its full width of 2.
        s.sliderValue = 7;
        Assert.Equal((1f, 2f), (s.sliderValue, bar.localScale.x));
    }

    [Fact]
    public void F13_network_info_reads_the_wifi_identity_through_the_Android_bridge_and_follows_reachability()
    {
        Engine.Reset();
        Device.wifiBSSID = "00:11:22:33:44:55";
        Device.wifiSSID = "\"office\"";
        Device.wifiMac = "02:aa:bb:cc:dd:ee";
        // Cleared so the check below sees the value read from the device during this frame and not
        // one left by an earlier test.
        NetWorkInfo.physicalAddress = "";
        new GameObject("net").AddComponent<NetWorkInfo>();
        // On its first frame the component copies BSSID and SSID into wifiinfo and the MAC into
        // physicalAddress, and reports a connection.
        Engine.Frame();
        Assert.Equal(("00:11:22:33:44:55", "\"office\"", "02:aa:bb:cc:dd:ee"), (NetWorkInfo.wifiinfo[0], NetWorkInfo.wifiinfo[1], NetWorkInfo.physicalAddress));
        Assert.True(NetWorkInfo.isConnectedToInternet);

        Device.wifiBSSID = "66:77:88:99:aa:bb";
        Application.internetReachability = NetworkReachability.NotReachable;
        try
        {
            // After 3.5 s the component reads again: it sees the new BSSID and the lost
            // reachability, and the notified flag is raised only on the frame after that.
            Engine.AdvanceTime(3.5f);
            Engine.Frame();
            Assert.Equal("66:77:88:99:aa:bb", NetWorkInfo.wifiinfo[0]);
            Assert.False(NetWorkInfo.isConnectedToInternet);
            Assert.False(NetWorkInfo.wasNotifiedNetwork);
            Engine.Frame();
            Assert.True(NetWorkInfo.wasNotifiedNetwork);
        }
        finally
        {
            // The shared device statics are restored even if an assertion fails, so later tests
            // see a reachable network and empty identifiers.
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Device.wifiBSSID = Device.wifiSSID = Device.wifiMac = "";
        }
    }
}
