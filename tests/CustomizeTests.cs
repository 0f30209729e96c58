/*
 * UI tests for the customize screen, which drive the scene through Play and read the shown part
 * buttons and the detail window back through Program.Shown. They check the list paging per
 * category, the detail window's texts and grade icons, equipping a weapon and the model drag. The
 * helpers below look each object up again after every step rather than keeping references, because
 * taps can rebuild the list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CustomizeTests {
	/// <summary>
	/// Every part button currently shown, in the order Program.Shown returns them, which the
	/// assertions rely on for the flag order.
	/// </summary>
	private static PartsButtonParent[] PartsButtons() {
		return Program.Shown<PartsButtonParent>().ToArray();
	}

	/// <summary>
	/// The open detail window, or null when none is shown; SingleOrDefault also fails the test if
	/// two are open.
	/// </summary>
	private static PartsDetailWindow Detail() {
		return Program.Shown<PartsDetailWindow>().SingleOrDefault();
	}

	/// <summary>
	/// Head opens first with flags 3, 2, 1, 0, and the weapon category pages six buttons, so seven
	/// weapons give pages 1/2 and 2/2. The second page's lone button cannot open a detail, and Next
	/// on the last page wraps to 1/2.
	/// </summary>
	[Fact]
	public void TheListShowsACategoryAPageAtATimeInItsSavedStates() {
		Play.Start();
		Play.Tap("StartButton");
		Play.Tap("CustomizeButton");
		Assert.Equal(new[] { 3, 2, 1, 0 }, PartsButtons().Select(p => p.getFlag()));
		Assert.Equal("head_02", PartsButtons()[1].imageUIButtonObject.GetComponent<Renderer>().material.mainTexture.name);
		Play.Tap("WeaponButton");
		Assert.Equal("1/2", Play.Text("MainMenu", "PartsList/PartsPageText"));
		Assert.Equal(6, PartsButtons().Length);
		Play.Tap("PartsNextButton");
		Assert.Equal("2/2", Play.Text("MainMenu", "PartsList/PartsPageText"));
		Assert.Equal("weapon_07", PartsButtons().Single().getPartsData().getPartsIconName());
		Play.Tap("PartsTouch");
		Assert.Null(Detail());
		Play.Tap("PartsNextButton");
		Assert.Equal("1/2", Play.Text("MainMenu", "PartsList/PartsPageText"));
		Play.Tap("CustomizeBackButton");
		Assert.False(Play.Menu<Menu_MainMenu>("MainMenu").partsListContainer.gameObject.active);
	}

	/// <summary>
	/// Runs on a named save file so the second Start reloads what Equip wrote.
	/// </summary>
	[Fact]
	public void EquipMovesTheStatusesSavesThePlayerAndEndsTheTutorial() {
		string save = System.IO.Path.GetTempFileName();
		Play.Start(save: save);
		Play.Tap("StartButton");
		Play.Tap("CustomizeButton");
		Play.Tap("WeaponButton");
		Play.Tap("PartsTouch", 2);
		Assert.Equal("Steel Hammer", Detail().partsTitleText.Text);
		Assert.True(Detail().weaponTypeObject.GetComponent<WeaponTypeDisplay>().bluntObject.active);
		Assert.False(Detail().weaponTypeObject.GetComponent<WeaponTypeDisplay>().slashObject.active);
		Assert.False(Detail().slashDefObject.gameObject.active);
		// While the tutorial runs, other buttons cannot be tapped and Back leaves the detail open.
		Assert.False(Program.Tap("WeaponButton"));
		Play.Tap("BackButton");
		Assert.NotNull(Detail());

		Play.Tap("EquipButton");
		Assert.Null(Detail());
		// Equipping swaps the first two weapons' statuses from 3, 2 to 2, 3, matching 501 and 502
		// after the reload.
		Assert.Equal(new[] { 2, 3 }, PartsButtons().Take(2).Select(p => p.getFlag()));
		Assert.Equal("ATK 60", Play.Text("MainMenu", "ATKText"));
		Assert.Equal("weapon_02", Play.Menu<Menu_MainMenu>("MainMenu").partsModelObjects[4].GetComponent<Renderer>().material.mainTexture.name);
		Assert.DoesNotContain(Program.Shown<UIButton>(), b => b.name == "BlackBackground");

		Play.Start(save: save);
		Assert.Equal(GameData.TUTORIAL_FINISHED, GameData.GetTutorialStatus());
		Assert.Equal(502, GameData.currentPlayerData.weaponparts_id);
		Assert.Equal(60, GameData.currentPlayerData.atk);
		GameData data = EL_Singleton<GameData>.GetInstance();
		Assert.Equal(new[] { 2, 3 }, new[] { data.getPartsData(501).getCollectStatus(), data.getPartsData(502).getCollectStatus() });
		Assert.Null(Program.Shown<UITutorial>().FirstOrDefault());

		Play.Tap("StartButton");
		Play.Tap("CustomizeButton");
		// With the tutorial finished, the same Back tap now closes the detail.
		Play.Tap("PartsTouch", 2);
		Play.Tap("BackButton");
		Assert.Null(Detail());
	}

	/// <summary>
	/// Each difference shows the current value, then the new one in one colour tag when lower (HP
	/// 120 to 118) and in another when higher (ATK 55 to 63). It shows no second tag when equal (25
	/// to 25).
	/// </summary>
	[Fact]
	public void TheDetailColoursEachDifferenceAndShowsTheGrades() {
		Play.Start();
		Play.Tap("StartButton");
		Play.Tap("CustomizeButton");
		Play.Tap("ArmButton");
		Play.Tap("PartsTouch", 2);
		Assert.Equal("[#3B2213]120 -> [#0000FF]118", Detail().HPDifferenceText.Text);
		Assert.Equal("[#3B2213]55 -> [#FF0000]63", Detail().ATKDifferenceText.Text);
		Assert.Equal("[#3B2213]25 -> 25", Detail().BARDifferenceText.Text);
		// The grade appears as the single child under each defence object, read by its name.
		Assert.Equal("SlashDefC", Program.Shown<Transform>().Single(t => t.parent == Detail().slashDefObject.transform).name);
		Assert.Equal("BluntDefA", Program.Shown<Transform>().Single(t => t.parent == Detail().bluntDefObject.transform).name);
		Assert.False(Detail().weaponTypeObject.active);
	}

	/// <summary>
	/// A drag of 40 is expected to leave the model at -20 degrees on y, half the distance in the
	/// opposite direction.
	/// </summary>
	[Fact]
	public void ADragTurnsTheModel() {
		Play.Start();
		Play.Tap("StartButton");
		Play.Drag(40);
		Assert.Equal(-20f, Play.Menu<Transform>("MainMenu").Find("PlayerModel").localEulerAngles.y);
	}
}
