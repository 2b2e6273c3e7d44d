/*
 * Builds every menu with createallmenu and drives them through workdacar.DoOnGUI, which a test
 * component calls from its OnGUI. Start points PlayerPrefs at a fresh temporary file and loads
 * time zones and language text before creating the menus. It also pads the help lists to 100
 * entries and puts the game clock 100 seconds past loadingtime so presses are accepted. Tap clicks
 * the centre of a button's rect and runs one frame.
 */
using System.IO;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class MenuTests
{
    class Screens : MonoBehaviour
    {
        void OnGUI() { workdacar.DoOnGUI(); }
    }

    static void Start()
    {
        Engine.Reset();
        // A new file name per start, so preferences saved by another test cannot leak in.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "menus" + System.Guid.NewGuid().ToString("N") + ".json");
        workdacar.loadtimezonestr();
        workdacar.loadlanguagestr();
        workdacar.createallmenu();
        while (workdacar.showhelpmenu.Count < 100) workdacar.showhelpmenu.Add(0);
        while (workdacar.showhelpmenutime.Count < 100) workdacar.showhelpmenutime.Add(0);
        // presses within 1 s of loadingtime are dropped
        gametime.nowgametime = 100;
        workdacar.loadingtime = 0;
        new GameObject("screens").AddComponent<Screens>();
    }

    static void Tap(int menu, int pushbtnid)
    {
        // Button ids are one-based, so the rect is at index id-1.
        Rect r = workdacar.gamemenuobj[menu].btnrect[pushbtnid - 1];
        Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
        Engine.Frame();
    }

    [Fact]
    public void MenusExistAndAPressReachesItsHandler()
    {
        Start();
        // Exactly slots 0 to 53, slot 60 and slots 98 to 99 are filled.
        for (int k = 0; k < 100; k++) Assert.Equal(k <= 53 || k == 60 || k >= 98, workdacar.gamemenuobj[k] != null);
        for (int k = 0; k < 100; k++) workdacar.SetmenuLanguage(k);

        workdacar.gamemenuobj[8].closetype = 1;
        Engine.Frame();                       // DoOnGUI draws menu 8 and DrawInfo
        Tap(8, 9);                            // profile
        Assert.Equal(1, workdacar.gamemenuobj[7].closetype);
        Assert.Equal(2, workdacar.gamemenuobj[8].closetype);
    }

    [Fact]
    public void LanguageFlagMovesTheMarker()
    {
        Start();
        workdacar.gamemenuobj[24].closetype = 1;
        Engine.Frame();
        Tap(24, 4);                           // second flag
        Assert.Equal(1, workdacar.languagepos);
        // The choice is saved as the string "1".
        Assert.Equal("1", PlayerPrefs.GetString("languagepos"));
        // The marker rect, btnrect[5], is moved onto the second flag's rect.
        Assert.Equal(workdacar.gamemenuobj[24].btnrect[3], workdacar.gamemenuobj[24].btnrect[5]);
    }
}
