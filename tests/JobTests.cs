/*
 * Drives whole game features through the title menu and the keyboard, then checks what the player
 * would see: tile indexes, health, bars, the countdown and which screen is up. Each test starts
 * from the title and uses the shared helpers of GameTest to click buttons, press keys and advance
 * time with Scene.Run. Timing steps matter: several checks sit just before or after a cooldown, a
 * blink or the five second return to the title.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, played as a user plays it.
/// </summary>
public class JobTests : GameTest {

	[Fact]
	public void TitleButtonsTurnGreenOneAtATime() {
		// Names of the title buttons whose image is green, which is how the menu marks a choice.
		string[] Green() {
			return scene.title.GetComponentsInChildren<Button>().Where(b => b.image.color.Equals(Color.green)).Select(b => b.name).ToArray();
		}
		// Only one difficulty and one key scheme are marked at once; Easy and WASD are the
		// defaults.
		Assert.Equal(new[] { "Easy", "WASD" }, Green());
		Click("zqsd");
		foreach (var button in new[] { "Medium", "Hard", "VsHuman", "Easy" }) {
			Click(button.ToLower());
			Assert.Equal(new[] { button, "ZQSD" }, Green());
		}
	}

	[Fact]
	public void GoSpawnsThePlayerAndTheFirstWave() {
		Click("go");
		// The player starts on tile 16, and the single first-wave enemy on tile 6; the countdown
		// begins at "9".
		Assert.Equal(16, Left.tileIndex);
		Assert.Equal(new[] { 6 }, Reds.Select(p => p.tileIndex));
		Assert.Equal(2, Bars().Length);
		Assert.False(scene.title.gameObject.activeSelf);
		Assert.Equal("9", Countdown.text);
	}

	[Fact]
	public void ChosenKeysMoveOneTileAPressAfterACooldown() {
		Click("zqsd");
		Click("go");
		Press(KeyCode.Z);
		Assert.Equal(8, Left.tileIndex);
		Press(KeyCode.S);
		// S right after Z is ignored because the move cooldown is still running; after 0.5 s D
		// moves one tile, 8 to 9.
		Assert.Equal(8, Left.tileIndex);
		Scene.Run(0.5f);
		Press(KeyCode.D);
		Assert.Equal(9, Left.tileIndex);
	}

	[Fact]
	public void AShotHitsTheOtherColourOnceItsRechargeAllows() {
		Click("go");
		Scene.Run(3.1f);
		var enemy = Reds.Single();
		Assert.Equal(22, enemy.tileIndex);
		Press(KeyCode.Space);
		// The second Space is within the recharge, so only one shot exists.
		Press(KeyCode.Space);
		Assert.Single(Shots);
		Scene.Run(0.8f);
		// One hit takes 25 of 100, so the red bar reads 0.75 while the blue one stays full.
		Assert.Equal(75, HealthOf(enemy));
		Assert.Equal(new[] { 1, 0.75f }, Bars());
		Assert.Empty(Shots);
	}

	[Fact]
	public void TilesBlinkThenVanishOnTheCountdown() {
		Click("go");
		Assert.True(scene.stage.GetIndex(0).changing && scene.stage.GetIndex(7).changing);
		Scene.Run(2.5f);
		Assert.Equal(GameColor.None, scene.stage.GetIndex(0).gameColor);
		Assert.Equal(GameColor.None, scene.stage.GetIndex(7).gameColor);
		// After 2.5 s the blinking corner tiles 0 and 7 are gone; after 5 s the countdown shows
		// "4" in red; after 10 s the next pair inward, 1 and 6, starts blinking.
		Assert.Equal(Color.white, Countdown.color);
		Scene.Run(2.5f);
		Assert.Equal(("4", Color.red), (Countdown.text, Countdown.color));
		Scene.Run(5);
		Assert.True(scene.stage.GetIndex(1).changing && scene.stage.GetIndex(6).changing);
	}

	[Theory]
	[InlineData("easy", 6)]
	[InlineData("medium", 3)]
	[InlineData("hard", 2.4f)]
	public void EnemiesWalkToThePlayersRowAndShootAtTheirPace(string difficulty, float seconds) {
		Click(difficulty);
		Click("go");
		Scene.Run(seconds);
		// Eight tiles a row, so tile 16 is row 2; each difficulty must reach that row and land a
		// hit within its time.
		Assert.Equal(2, Reds.Single().tileIndex / GameStage.COL);
		Assert.True(HealthOf(Left) < 100);
	}

	[Fact]
	public void ClearingEveryWaveWinsAndReturnsToTheTitle() {
		Click("go");
		Reds.Single().Damage(100);
		// Killing the lone first enemy brings a second wave of two.
		Assert.Equal(2, Reds.Length);
		foreach (var enemy in Reds) {
			enemy.Damage(100);
		}
		// The win screen appears only after a frame has run.
		Engine.RunFrame(Scene.FRAME);
		Assert.Equal("WinScreen", Shown());
		Scene.Run(5);
		Assert.Equal("TitlePanel", Shown());
		Assert.Empty(scene.stage.GetComponentsInChildren<Player>());
		Click("go");
		// A new game starts fresh: full health and the first wave back on tile 6.
		Assert.Equal(100, HealthOf(Left));
		Assert.Equal(new[] { 6 }, Reds.Select(p => p.tileIndex));
	}

	[Fact]
	public void ThePlayersDeathExplodesStopsTheEnemiesAndLoses() {
		Click("go");
		var enemy = Reds.Single();
		Left.Damage(100);
		Engine.RunFrame(Scene.FRAME);
		Assert.Equal("LoseScreen", Shown());
		Assert.False(enemy.GetComponent<PlayerComputerEasyControls>().enabled);
		Assert.True(GameObject.Find("BlueExplosion(Clone)"));
		Scene.Run(5);
		Assert.Equal("TitlePanel", Shown());
		// The destroyed enemy compares as false under Unity's object check.
		Assert.False(enemy);
		Scene.Run(0.5f);
		Assert.False(GameObject.Find("BlueExplosion(Clone)"));
	}

	[Fact]
	public void VsHumanPitsTwoHumansAgainstEachOther() {
		Click("vshuman");
		Click("go");
		var right = Reds.Single();
		// In VsHuman the right player is a second human on tile 23, firing with Return and moving
		// with the arrows.
		Assert.Equal(23, right.tileIndex);
		Press(KeyCode.Return);
		Scene.Run(1);
		Assert.Equal(75, HealthOf(Left));
		Press(KeyCode.LeftArrow);
		Assert.Equal(22, right.tileIndex);
		Press(KeyCode.Space);
		Scene.Run(1);
		Assert.Equal(75, HealthOf(right));
	}
}
