/*
 * Plays the whole game through Host.Do as a person would, restarting the host with no saved
 * settings before each test. The tests then read back the printed text, the scene objects and the
 * saved preferences. All printed text goes into one StringWriter, and Type empties it first, so
 * each call returns only what its own commands printed. Host, PlayerPrefs, the scene list and the
 * console are shared statics, so the tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as README does, with no saved settings, and types the host's commands.
public class JobTests
{
	readonly StringWriter output = new StringWriter();

	public JobTests()
	{
		// Set before Host.Start, so the start-up lines, such as the first-run message, stay in the
		// buffer for a test to read.
		Console.SetOut(output);
		// With no saved settings, each test meets a first run, which stores the defaults (six
		// dice, scale 100).
		PlayerPrefs.DeleteAll();
		Host.Start();
	}

	string Type(params string[] commands)
	{
		// Only the text is cleared; the writer stays the console's output.
		output.GetStringBuilder().Clear();
		foreach (var c in commands)
			Host.Do(c);
		return output.ToString();
	}

	static GameObject Find(string name) => GameObject.Find(name);
	/// <summary>
	/// Dice are found by tag, since each die gets a numbered name such as dice0.
	/// </summary>
	static GameObject[] Dice() => GameObject.scene.Where(g => g.tag == "dice").ToArray();

	// Taps the first die that is seen (one may lie on another) and returns it.
	GameObject TapDie() => Dice().First(d => !Type("tap " + d.name).Contains("not seen"));

	GameObject FreezeADie()
	{
		// The thrown dice get ten seconds before one is tapped.
		Type("tap btnStart", "wait 10");
		var die = TapDie();
		// A free die's menu appears only after the half-second wait, so Freeze is tapped after it.
		Type("wait 0.5", "tap Freeze");
		Assert.Equal(Color.gray, die.renderer.material.color);
		Assert.Equal(RigidbodyConstraints.FreezeAll, die.rigidbody.constraints);
		return die;
	}

	[Fact]
	public void StartScreenStoresTheDefaultsOnTheFirstRunOnlyAndOpensTheTable()
	{
		// This matches a whole line, so "NOT first run" would not pass here. The buffer still
		// holds the start-up output because Type has not yet run.
		Assert.Contains("first run", output.ToString().Split('\n'));
		Assert.Equal(100, PlayerPrefs.GetFloat("Scale"));
		// Tapping the background leaves the start screen on level 0.
		Type("tap Background");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("No. of Die: 6", Type("tap btnStart"));
		Assert.Equal(1, Application.loadedLevel);
		PlayerPrefs.SetInt("NumberOfDie", 3);
		// A restart without DeleteAll is not a first run, so the stored 3 is kept.
		Host.Start();
		Assert.Contains("NOT first run", output.ToString());
		Assert.Equal(3, PlayerPrefs.GetInt("NumberOfDie"));
	}

	[Fact]
	public void TableOpensWithTheSavedSettingsAndThrowsEachDie()
	{
		PlayerPrefs.SetInt("NumberOfDie", 4);
		PlayerPrefs.SetInt("TextureIndex", 2);
		PlayerPrefs.SetInt("BgTextureIndex", 3);
		PlayerPrefs.SetFloat("Scale", 150);
		PlayerPrefs.SetFloat("Audio", 0.25f);
		// The stub banner prints this when AdmobAds loads it on the table.
		Assert.Contains("Banner at Bottom: loaded and shown", Type("tap btnStart"));
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal(0.25f, AudioListener.volume);
		Assert.Equal("bgTexture3", Find("Table").renderer.material.mainTexture.name);
		Assert.Equal(new[] { "dice0", "dice1", "dice2", "dice3" }, Dice().Select(d => d.name));
		Assert.All(Dice(), d => Assert.Equal("diceTexture2", d.renderer.material.mainTexture.name));
		// The saved scale of 150 is applied to each axis of each die.
		Assert.All(Dice(), d => Assert.Equal(new Vector3(150, 150, 150), d.transform.localScale));
		Assert.All(Dice(), d => Assert.NotEqual(Vector3.zero, d.rigidbody.angularVelocity));
		// At least one die leaves at 5 or more along z, so it was thrown.
		Assert.Contains(Dice(), d => Math.Abs(d.rigidbody.velocity.z) >= 5);
	}

	[Fact]
	public void TiltPushesAndLiftsTheFreeDiceAndLeavesTheFrozenOne()
	{
		var frozen = FreezeADie();
		var at = frozen.transform.position;
		// A half-second tilt must move the free dice and leave the frozen one where it was.
		Type("tilt 1 0 -1", "wait 0.5");
		Assert.Equal(at, frozen.transform.position);
		Assert.All(Dice().Where(d => d != frozen), d => Assert.True(d.rigidbody.angularVelocity.x > 10));
		Assert.Contains(Dice(), d => d.transform.position.y > 5);
	}

	[Fact]
	public void TappedDieOpensItsMenuWhoseRollAndCancelWork()
	{
		// Tapping the table itself opens no menu.
		Type("tap btnStart", "wait 10", "tap Table", "wait 0.5");
		Assert.Null(Find("PopupMenu(Clone)"));
		var die = TapDie();
		// Right after the tap there is still no menu; it appears after the next half second.
		Assert.Null(Find("PopupMenu(Clone)"));
		Type("wait 0.5");
		Assert.Equal(new Vector3(19, 30, -1), Find("PopupMenu(Clone)").transform.position);
		Assert.Equal(die.name, PlayerPrefs.GetString("Selected"));
		Type("tap Roll");
		Assert.Null(Find("PopupMenu(Clone)"));
		Assert.True(die.rigidbody.velocity.y > 1);
		TapDie();
		Type("wait 0.5", "tap Cancel");
		Assert.Null(Find("PopupMenu(Clone)"));
	}

	[Fact]
	public void DeleteRemovesTheDieAndRollAllSkipsIt()
	{
		Type("tap btnStart", "wait 10");
		var deleted = TapDie();
		Type("wait 0.5", "tap Delete");
		Assert.Null(Find(deleted.name));
		Assert.Null(Find("PopupMenu(Clone)"));
		// The roll must print no exception and raise each of the five dice left from the default
		// six.
		var rolled = Type("tap btnRollAll");
		Assert.DoesNotContain("Exception", rolled);
		Assert.Equal(5, Dice().Length);
		Assert.All(Dice(), d => Assert.True(d.rigidbody.velocity.y > 1));
	}

	[Fact]
	public void FrozenDieOpensTheFrozenMenuAtOnceAndUnFreezes()
	{
		var die = FreezeADie();
		// Unlike a free die, a frozen one opens its menu on the tap itself, with no wait.
		Type("tap " + die.name);
		Assert.Equal(new Vector3(19, 30, -1), Find("PopupMenuFrozen(Clone)").transform.position);
		Type("tap CancelFrozen");
		Assert.Null(Find("PopupMenuFrozen(Clone)"));
		Type("tap " + die.name, "tap UnFreeze");
		Assert.Null(Find("PopupMenuFrozen(Clone)"));
		Assert.Equal(Color.white, die.renderer.material.color);
		Assert.Equal(RigidbodyConstraints.None, die.rigidbody.constraints);
	}

	[Fact]
	public void ChangeColorOpensTheSelectorAndWhiteGivesTexture5()
	{
		Type("tap btnStart", "wait 10");
		var die = TapDie();
		Type("wait 0.5", "tap ChangeColor");
		// Choosing ChangeColor replaces the popup with the colour selector.
		Assert.Null(Find("PopupMenu(Clone)"));
		Assert.Equal(new Vector3(0, 32, -2), Find("ColorSelector(Clone)").transform.position);
		Type("tap white");
		Assert.Null(Find("ColorSelector(Clone)"));
		// White, the fifth selector button, gives texture 5.
		Assert.Equal("diceTexture5", die.renderer.material.mainTexture.name);
	}

	[Fact]
	public void QuitAndTheBackKeyShowMoreAppsAndQuitWhenItCloses()
	{
		// The output holds didCacheMoreApps, and the app has quit by the end.
		Assert.Contains("didCacheMoreApps", Type("tap btnStart", "tap btnQuit"));
		Assert.True(Application.quit);
		// Start clears the quit flag, so the back key can be tried on a fresh table.
		Host.Start();
		Type("tap btnStart", "key Escape");
		Assert.True(Application.quit);
	}

	[Fact]
	public void DiceSoundOnMeetingADieOrAWall()
	{
		// Dice meeting each other as they are thrown play dice2dice. A tilt held for two seconds
		// plays snd, the wall sound.
		Assert.Contains("sound: dice2dice", Type("tap btnStart"));
		Assert.Contains("sound: snd", Type("tilt 0.5 0 -1", "wait 2"));
	}

	[Fact]
	public void SettingsChangeAndSaveWhatTheTableShows()
	{
		Assert.Contains("Banner at Bottom: hidden", Type("tap btnStart", "tap btnSettings"));
		Assert.Equal(2, Application.loadedLevel);
		// Six clicks from the default of 6 end at 1, not 0.
		for (int i = 0; i < 6; i++)
			Type("click 195 92");
		Assert.Contains("TextField \"1\" at (232, 67, 60x50)", GUI.drawn);
		// Twenty clicks from 1 end at 20, not 21.
		for (int i = 0; i < 20; i++)
			Type("click 330 92");
		Assert.Contains("TextField \"20\" at (232, 67, 60x50)", GUI.drawn);
		var drawn = GUI.drawn.ToList();
		// A click on no control leaves the drawn GUI unchanged.
		Type("click 470 790");
		Assert.Equal(drawn, GUI.drawn);
		// Together these clicks pick dice texture 3, background 2 and a volume of 0.8, which is
		// checked to three places.
		Type("click 303 165", "click 288 325", "click 202 540");
		Assert.Equal(0.8f, AudioListener.volume, 3);
		// This click saves the settings and returns to the table, which then holds 20 dice.
		Type("click 75 615");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(20, Dice().Length);
		Assert.Equal("diceTexture3", Dice()[0].renderer.material.mainTexture.name);
		Assert.Equal("bgTexture2", Find("Table").renderer.material.mainTexture.name);
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("Audio"), 3);
	}

	[Fact]
	public void DiceSizeSliderResizesAndSaveGivesTheTableThatSize()
	{
		// btnSettings and then this click open the dice size scene, level 3.
		Type("tap btnStart", "tap btnSettings", "click 120 680");
		Assert.Equal(3, Application.loadedLevel);
		var die = Find("dice");
		Assert.Equal(new Vector3(100, 100, 100), die.transform.localScale);
		Assert.NotEqual(Vector3.zero, die.rigidbody.angularVelocity);
		// This slider click takes the die from scale 100 to 200.
		Type("click 240 566");
		Assert.Equal(200, die.transform.localScale.x, 3);
		Type("click 75 625");
		Assert.Equal(1, Application.loadedLevel);
		Assert.All(Dice(), d => Assert.Equal(200, d.transform.localScale.x, 3));
	}

	[Fact]
	public void HelpHidesTheBannerAndDoneReturnsThroughOneInterstitial()
	{
		Assert.Contains("Banner at Bottom: hidden", Type("tap btnStart", "tap btnHelp"));
		Assert.Equal(4, Application.loadedLevel);
		var done = Type("tap btnDone");
		// Exactly one interstitial is displayed on the way back, and one is cached.
		Assert.Single(done.Split('\n'), l => l.StartsWith("didDisplayInterstitial"));
		Assert.Contains("didCacheInterstitial", done);
		Assert.Equal(1, Application.loadedLevel);
	}
}
