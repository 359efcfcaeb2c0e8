// The game's jobs, played as the program plays them: the host's scenes and typed commands, read from what
// it prints and from the objects' state. The engine stand-in is one static world, so these run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// All tests share the Engine's one static world and PlayerPrefs, and each one loads its own scene
/// before checking anything.
/// </summary>
public class GameTests {
	/// <summary>
	/// Drops both pieces of litter, then waits 2 s for the room to show its tools or items.
	/// </summary>
	static readonly string[] litterInDustbin = { "drag paper dustbin", "drag can dustbin", "wait 2" };

	/// <summary>
	/// Game.Start runs once, before the first test.
	/// </summary>
	static GameTests() => Game.Start();

	// Loads scene, unless null, then types the commands; returns what the game printed meanwhile.
	static string Play(string scene, params string[] commands) {
		var printed = new StringWriter();
		// Each Play points Console at a fresh writer, so the text it returns covers only that
		// call.
		Console.SetOut(printed);
		// A null scene keeps playing in whatever scene is current.
		if (scene != null) {
			SceneManager.LoadScene(scene);
			Engine.Step();
		}
		foreach (var command in commands) Game.Command(command);
		return printed.ToString();
	}

	/// <summary>
	/// Find sees only active objects, so "shown" means active in the hierarchy.
	/// </summary>
	static bool Shown(string name) => GameObject.Find(name) != null;

	static string MusicIcon() => GameObject.Find("music").GetComponent<Image>().overrideSprite.name;

	[Fact]
	public void MenuMusicPlaysAndTheMusicButtonSwitchesItOffAndOn() {
		// The menu reads this setting when it loads, so it must be set before Play loads the
		// scene.
		PlayerPrefs.SetInt("Sound", 1);
		Assert.Contains("sound: music plays", Play("mainmenu"));
		Assert.Contains("sound: music paused", Play(null, "click music"));
		Assert.Equal("music_off", MusicIcon());
		// The default of 1 means a 0 here can only have been written by the click.
		Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
		Assert.Contains("sound: music plays", Play(null, "click music"));
		Assert.Equal("music_on", MusicIcon());

		PlayerPrefs.SetInt("Sound", 0);
		Assert.DoesNotContain("music plays", Play("mainmenu"));
		Assert.Equal("music_off", MusicIcon());
		// Setting it back to 1 leaves music on for the tests that follow.
		PlayerPrefs.SetInt("Sound", 1);
	}

	[Fact]
	public void RateUsOpensTheAppsStorePageOnYesOnly() {
		Play("mainmenu", "click rateUs");
		Assert.True(Shown("rateNo"));
		Assert.Contains("open market://details?id=com.example.cleanrooms", Play(null, "click rateYes"));
		// Both clicks run in one Play, so neither the reopening nor the no may print an open line.
		Assert.DoesNotContain("open ", Play(null, "click rateUs", "click rateNo"));
		Assert.False(Shown("rateNo"));
	}

	[Fact]
	public void MoreAppsOpensTheDeveloperPageOnYesOnly() {
		Assert.Contains("open https://play.google.com/store/apps/developer?id=", Play("mainmenu", "click moreApps", "click moreYes"));
		Assert.DoesNotContain("open ", Play(null, "click moreApps", "click moreNo"));
		Assert.False(Shown("moreNo"));
	}

	[Fact]
	public void ClassroomLitterThenBroomThenNextLeadsToTheLaboratory() {
		Play("classroom", litterInDustbin);
		Assert.True(Shown("broom"));
		// Each 4 s hold gives the broom time to clean a spot before it is let go.
		Play(null, "drag broom dust1 4", "drag broom dust2 4");
		Assert.False(Shown("dust1") || Shown("dust2"));
		Assert.Contains("scene: labortary", Play(null, "click next"));
	}

	[Fact]
	public void LitterLetGoAwayFromTheDustbinGoesBackAndTheToolsWaitForAllOfIt() {
		Play("classroom", "drag paper hand");
		// (0.5, -2) is where Litter put the paper, so the dropped paper went back to its start.
		Assert.Equal("(0.5, -2)", GameObject.Find("paper").transform.position.ToString());
		Play(null, "drag paper dustbin", "wait 2");
		// The tools stay hidden while the can is still out.
		Assert.False(Shown("tools"));
	}

	[Fact]
	public void CleaningSoundPlaysWhileAToolRubsItsDirtAndPausesOnLetGo() {
		// A 1 s hold ends the rub early, so the play line must be followed by a pause line; (?s)
		// lets the match run across lines.
		string printed = Play("classroom", litterInDustbin.Append("drag broom dust1 1").ToArray());
		Assert.Matches("(?s)broomCleaningClip plays.*broomCleaningClip paused", printed);
	}

	[Fact]
	public void LaboratoryLitterItemsThenWebAndDusterThenNextLeadsToTheLibraryAndBackToTheClassroom() {
		Play("labortary", litterInDustbin);
		Assert.True(Shown("placeHand"));
		Play(null, "drag flask flaskPlace", "drag tube tubePlace", "wait 1.5");
		Assert.True(Shown("web"));
		Assert.Contains("scene: library", Play(null, "drag web cobweb1 4", "drag web cobweb2 4", "drag duster stain1 4", "drag duster stain2 4", "click next"));
		Assert.Contains("scene: classroom", Play("labortary", "click back"));
	}

	[Fact]
	public void WrongPlacesAndWrongDirtLeaveTheLaboratoryAsItWas() {
		// The flask dropped on the tube's place returns to its start at (-5.5, 3.2), and the tray
		// stays hidden.
		Play("labortary", litterInDustbin.Append("drag flask tubePlace").Append("wait 1.5").ToArray());
		Assert.Equal("(-5.5, 3.2)", GameObject.Find("flask").transform.position.ToString());
		Assert.False(Shown("tools"));

		string printed = Play(null, "drag flask flaskPlace", "drag tube tubePlace", "wait 1.5", "drag web stain1 4");
		Assert.DoesNotContain("webCleaningClip", printed);
		// The web is type 1 and the stain is type 2, so the stain's alpha stays at 1.
		Assert.Equal(1, GameObject.Find("stain1").GetComponent<SpriteRenderer>().color.a);
	}

	[Fact]
	public void LibraryLitterThenDusterThenItemsThenNextLeadsToTheMenuAndBackToTheLaboratory() {
		Play("library", litterInDustbin);
		Assert.True(Shown("duster"));
		// The wait of 1.5 s lets the cleaning finish before the items are shown.
		Play(null, "drag duster dust1 4", "drag duster dust2 4", "wait 1.5");
		Assert.True(Shown("placeHand"));
		Assert.Contains("scene: mainmenu", Play(null, "drag book bookPlace", "drag globe globePlace", "wait 1.5", "click next"));
		Assert.Contains("scene: labortary", Play("library", "click back"));
	}
}
