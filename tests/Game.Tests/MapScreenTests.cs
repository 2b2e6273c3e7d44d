/*
 * Exercises MapScreen's notice box and calendar through static fields. Scene resets the engine and
 * empties workdacar.gamemenuobj. It also zeroes the notice mode, close time, pressed mode,
 * calendar flag and RunWwwOpId, then adds a MapScreen and runs a frame. Each test sets a mode,
 * runs a frame to draw it, clicks by text and checks how the statics changed. The calendar writes
 * its pick into a label of whichever menu the test has open.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class MapScreenTests
{
    static void Scene()
    {
        Engine.Reset();
        // With every menu null, only MapScreen's own drawing appears, and the calendar can only
        // target menus the test adds itself.
        for (int i = 0; i < workdacar.gamemenuobj.Length; i++) workdacar.gamemenuobj[i] = null;
        MapScreen.systeminfomode = 0;
        MapScreen.systeminfoclosetime = 0;
        MapScreen.systeminfopushbtnmode = 0;
        MapScreen.setcalendar = 0;
        workdacar.RunWwwOpId = 0;
        new GameObject("MapScreen").AddComponent<MapScreen>();
        Engine.Frame();
    }

    [Fact]
    public void NoticeClosesOnOkAndAtItsCloseTime()
    {
        Scene();
        MapScreen.systeminfostr = "done";
        // Mode 1000 is a plain notice with an OK button; pressing OK sets the mode back to 0.
        MapScreen.systeminfomode = 1000;
        Engine.Frame();
        Assert.Contains(Engine.LastScreen, i => i.kind == "label" && i.text == "done");
        Assert.True(Engine.ClickText("OK"));
        Engine.Frame();
        Assert.Equal(0, MapScreen.systeminfomode);

        MapScreen.systeminfomode = 1000;
        // The close time is 3 seconds ahead, so the next frame keeps the notice. After the clock
        // advances 4 seconds, a frame closes it and zeroes the close time.
        MapScreen.systeminfoclosetime = gametime.getnowgametime() + 3;
        Engine.Frame();
        Assert.Equal(1000, MapScreen.systeminfomode);
        Engine.AdvanceTime(4);
        gametime.getnowgametime();
        Engine.Frame();
        Assert.Equal(0, MapScreen.systeminfomode);
        Assert.Equal(0, MapScreen.systeminfoclosetime);
    }

    [Fact]
    public void ForgotPasswordConfirmationSendsOnOkOnly()
    {
        Scene();
        // Mode 1008: Cancel closes it without a request. OK sets RunWwwOpId to 15 and records 1008
        // as the pressed mode.
        MapScreen.systeminfomode = 1008;
        Engine.Frame();
        Engine.ClickText("Cancel");
        Engine.Frame();
        Assert.Equal(0, MapScreen.systeminfomode);
        Assert.Equal(0, workdacar.RunWwwOpId);

        MapScreen.systeminfomode = 1008;
        Engine.Frame();
        Engine.ClickText("OK");
        Engine.Frame();
        Assert.Equal(15, workdacar.RunWwwOpId);
        Assert.Equal(1008, MapScreen.systeminfopushbtnmode);
    }

    [Fact]
    public void CalendarWritesThePickedDateBackToTheMenuThatAsked()
    {
        Scene();
        // Menu 35 is open (closetype 1), so it receives the pick. February 2024 has 29 days, so no
        // 30 is drawn, and tapping 29 writes "2024-2-29" into labelstr[16] and clears setcalendar.
        workdacar.gamemenuobj[35] = new GameMenuObj { closetype = 1 };
        MapScreen.setcalendar = 1;
        MapScreen.setcalendartype = 1;
        MapScreen.CalendarSetYear = 2024;
        MapScreen.CalendarSetMonth = 2;
        MapScreen.CalendarSetDay = 1;
        Engine.Frame();
        Assert.Contains(Engine.LastScreen, i => i.text == "2024-2");
        Assert.DoesNotContain(Engine.LastScreen, i => i.text == "30");
        Engine.ClickText("29");
        Engine.Frame();
        Assert.Equal("2024-2-29", workdacar.gamemenuobj[35].labelstr[16]);
        Assert.Equal(0, MapScreen.setcalendar);

        // A month pick (menu 16) moves on a month and writes year and month.
        workdacar.gamemenuobj[35].closetype = 2;
        // Menu 35 is now closed, so menu 16 receives the pick. From 2024-12, ">" moves to 2025-1,
        // and OK writes the year to labelstr[7] and the month to labelstr[8].
        workdacar.gamemenuobj[16] = new GameMenuObj { closetype = 1 };
        MapScreen.setcalendar = 1;
        MapScreen.CalendarSetYear = 2024;
        MapScreen.CalendarSetMonth = 12;
        Engine.Frame();
        Engine.ClickText(">");
        Engine.Frame();
        Engine.ClickText("OK");
        Engine.Frame();
        Assert.Equal("2025", workdacar.gamemenuobj[16].labelstr[7]);
        Assert.Equal("1", workdacar.gamemenuobj[16].labelstr[8]);
    }
}
