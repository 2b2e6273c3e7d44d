/*
 * Drives GameMenuObj through the test engine. Each test builds menus with chosen close types,
 * buttons, labels or list settings and hands them to a host component whose OnGUI calls Show(0) on
 * each menu in array order. It then clicks, types or presses keys and runs frames before checking
 * pushbtnid, label text, scroll state or rects. Host resets the engine and runs one frame first,
 * so the menus have been laid out before any input. The editor tests install an EditGameMenuObj,
 * which the host's Update steps once per frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class GameMenuObjTests
{
	public class MenuHost : MonoBehaviour
	{
		/// <summary>
		/// Static because the host is created by AddComponent with no arguments and can only find
		/// the menus here; each Host call overwrites it.
		/// </summary>
		public static GameMenuObj[] menus = new GameMenuObj[0];
		public static EditGameMenuObj editor;
		/// <summary>
		/// Stays null in the plain menu tests, so Update does nothing until a test installs an
		/// editor.
		/// </summary>
		void Update() { if (editor != null) editor.DoUpdate(); }
		/// <summary>
		/// Draws in array order, so the last menu passed to Host is drawn after the others.
		/// </summary>
		void OnGUI() { foreach (GameMenuObj m in menus) m.Show(0); }
	}

	static GameMenuObj[] Host(params GameMenuObj[] menus)
	{
		Engine.Reset();
		MenuHost.menus = menus;
		// The editor is static and would otherwise carry over from an earlier test in the
		// collection.
		MenuHost.editor = null;
		new GameObject("menus").AddComponent<MenuHost>();
		Engine.Frame();
		return menus;
	}

	static GameMenuObj Menu(int closetype)
	{
		GameMenuObj m = new GameMenuObj();
		m.closetype = closetype;
		return m;
	}

	[Fact]
	public void PressOnOpenMenuSetsPushbtnidClosedMenuReportsNone()
	{
		// Both menus have the same button at 100,100,200,50, and the click at 150,120 falls inside
		// it. Only the menu with closetype 1 is expected to take the press.
		GameMenuObj closed = Menu(2), open = Menu(1);
		closed.btnstr[3] = "OK";
		closed.btnrect[3] = new Rect(100, 100, 200, 50);
		open.btnstr[3] = "OK";
		open.btnrect[3] = new Rect(100, 100, 200, 50);
		Host(closed, open);
		Engine.Click(150, 120);
		Engine.Frame();
		// pushbtnid is the button index plus one, so btnstr[3] reports 4.
		Assert.Equal(4, open.pushbtnid);
		Assert.Equal(0, closed.pushbtnid);
		Engine.Frame();
		Assert.Equal(4, open.pushbtnid); // Show never clears a press
	}

	[Fact]
	public void InertMenuLetsTheTapThroughToTheMenuAbove()
	{
		GameMenuObj below = Menu(1), above = Menu(1);
		below.btnstr[0] = "under";
		below.btnrect[0] = new Rect(0, 0, 640, 1024);
		// The full-screen button of the lower menu would cover the click. With alldontcheckbtn set
		// to 1 it is ignored, and the press reaches button 1 of the upper menu, reported as 2.
		below.alldontcheckbtn = 1;
		above.btnstr[1] = "pick";
		above.btnrect[1] = new Rect(100, 100, 200, 50);
		Host(below, above);
		Engine.ClickText("pick");
		Engine.Frame();
		Assert.Equal(0, below.pushbtnid);
		Assert.Equal(2, above.pushbtnid);
	}

	[Fact]
	public void TypingChangesFieldAndMaskedFieldKeepsItsText()
	{
		GameMenuObj m = Menu(1);
		// Label 5 is an input field (mode 8) and label 6 a masked field (mode -12). Ten typed
		// characters are expected to be cut to the first eight.
		m.labelmode[5] = 8;
		m.labelrect[5] = new Rect(10, 10, 300, 40);
		m.labelmode[6] = -12;
		m.labelstr[6] = "secret";
		m.labelrect[6] = new Rect(10, 60, 300, 40);
		Host(m);
		// The point 20,20 lies inside labelrect[5], so this click focuses the first field.
		Engine.Click(20, 20);
		Engine.Frame();
		Engine.Type("abcdefghij");
		Engine.Frame();
		Assert.Equal("abcdefgh", m.labelstr[5]);
		Assert.Equal("secret", m.labelstr[6]);
		Assert.DoesNotContain(Engine.LastScreen, g => g.text == "secret");
	}

	[Fact]
	public void ListScrollsToSetscrollPosition()
	{
		GameMenuObj m = Menu(1);
		// A list menu: rows occupy slots 20 to 49 (labarbegindatapos 20, labarbegindatas 30), each
		// 40 high, inside a 200-high view at y 100.
		m.menutype = 1;
		m.labarbegindatapos = 20;
		m.labarbegindatas = 30;
		m.labarviewrect = new Rect(0, 100, 640, 200);
		m.labarallrect = new Rect(0, 100, 600, 30 * 40);
		for (int j = 0; j < 30; j++)
		{
			m.labelstr[20 + j] = "row" + j;
			m.labelrect[20 + j] = m.btnrect[20 + j] = new Rect(0, 100 + j * 40, 600, 40);
			// Each row button gets a picture at slot (20+j)*3, the same three-per-button spacing
			// as btnpic[3] for button 1 in the editor test.
			m.btnpic[(20 + j) * 3] = new Texture2D(1, 1);
		}
		// The first frame applies setscrollPosition and zeroes it. Row 10 sits at content y 100 +
		// 10*40 = 500; after scrolling by 400 it is drawn at 100. A click at y 110 therefore hits
		// row 10, slot 30, which reports as 31.
		m.setscrollPosition = new Vector2(0, 400);
		Host(m);
		Assert.Equal(400f, m.scrollPosition.y);
		Assert.Equal(Vector2.zero, m.setscrollPosition);
		Assert.Equal(100f, Engine.LastScreen.First(g => g.kind == "label" && g.text == "row10").rect.y);
		Engine.Click(300, 110);
		Engine.Frame();
		Assert.Equal(31, m.pushbtnid);
	}

	[Fact]
	public void EditorMovesAndResizesAButtonRect()
	{
		GameMenuObj m = Menu(1);
		m.btnpic[3] = new Texture2D(1, 1);
		m.btnrect[1] = new Rect(10, 20, 100, 50);
		Host(m);
		MenuHost.editor = new EditGameMenuObj();
		MenuHost.editor.SetEditGameMenuObj(new[] { m });
		// Only the net result of the key sequence is checked: x +1, width +2, height -2, starting
		// from 10,20,100,50.
		foreach (KeyCode k in new[] { KeyCode.KeypadDivide, KeyCode.KeypadPlus, KeyCode.RightArrow, KeyCode.Home, KeyCode.D, KeyCode.W })
		{
			Engine.Key(k);
			Engine.Frame();
		}
		Assert.Equal(new Rect(11, 20, 102, 48), m.btnrect[1]);
	}

	[Fact]
	public void EditorPlusStopsAtTheLastBaseImage()
	{
		GameMenuObj m = Menu(1);
		m.basepic[9] = new Texture2D(1, 1);
		m.baserect[9] = new Rect(0, 0, 640, 1024);
		Host(m);
		MenuHost.editor = new EditGameMenuObj();
		MenuHost.editor.SetEditGameMenuObj(new[] { m });
		// Only basepic[9] has an image. Ten presses of KeypadPlus followed by RightArrow are
		// expected to move baserect[9] by one in x, so the selection stops on image 9.
		foreach (KeyCode k in Enumerable.Repeat(KeyCode.KeypadPlus, 10).Append(KeyCode.RightArrow))
		{
			Engine.Key(k);
			Engine.Frame();
		}
		Assert.Equal(new Rect(1, 0, 640, 1024), m.baserect[9]);
	}
}
