/*
 * Checks each rule in isolation by calling GameManager, GameStage tiles, Health, screens and UI
 * directly, without going through the menu. Tests set tiles, colours and positions by hand so that
 * only the rule under test can decide the outcome. One frame is run where a result only shows
 * after an update, such as a win, a destroyed shot or a manager resolving a duplicate.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, grouped by the part that holds them.
/// </summary>
public class RuleTests : GameTest {

	[Fact]
	public void MovesKeepToFreeTilesOfTheOwnColourWithinTheRow() {
		Click("go");
		var manager = GameManager.Instance;
		var left = Left;
		left.SetLocation(19);
		// Each refused move rules out one thing: 20 is not the player's colour, 18 is taken by the
		// red player, 27 below has vanished, and 15 is on the row above.
		Assert.False(manager.OnPlayerMove(left, Direction.RIGHT));
		Reds.Single().SetLocation(18);
		Assert.False(manager.OnPlayerMove(left, Direction.LEFT));
		scene.stage.GetIndex(27).SetGameColor(GameColor.None);
		Assert.False(manager.OnPlayerMove(left, Direction.DOWN));
		left.SetLocation(16);
		// Tile 15 is made blue so that only the row edge can block the move left from 16.
		scene.stage.GetIndex(15).SetGameColor(GameColor.Blue);
		Assert.False(manager.OnPlayerMove(left, Direction.LEFT));
		Assert.True(manager.OnPlayerMove(left, Direction.UP));
		Assert.Equal(8, left.tileIndex);
	}

	[Fact]
	public void ABlinkingTileKeepsItsColourUntilItVanishesUnderThePlayer() {
		Click("go");
		var left = Left;
		var tile = scene.stage.GetIndex(16);
		tile.SetToRemove();
		Scene.Run(0.3f);
		// While blinking, the renderer shows the None material but the tile still counts as Blue.
		Assert.Equal("None", tile.GetComponent<MeshRenderer>().materials[0].name);
		Assert.Equal(GameColor.Blue, tile.gameColor);
		Scene.Run(2.2f);
		Assert.Equal(GameColor.None, tile.gameColor);
		// Once the tile under the player vanishes, the player's health drops to 0 and the game is
		// lost.
		Assert.Equal(0, HealthOf(left));
		Assert.Equal("LoseScreen", Shown());
	}

	[Fact]
	public void StoppingABlinkRestoresTheTilesColour() {
		var tile = scene.stage.GetIndex(3);
		tile.SetToRemove();
		Scene.Run(0.3f);
		// Stopping after 0.3 s leaves the tile Blue both in its material and in its colour, even 3
		// s later.
		tile.StopChanging();
		Scene.Run(3);
		Assert.Equal("Blue", tile.GetComponent<MeshRenderer>().materials[0].name);
		Assert.Equal(GameColor.Blue, tile.gameColor);
	}

	[Fact]
	public void AWaveSkipsEnemiesWhoseStartTileIsGone() {
		Click("go");
		// With tile 13 gone, the second wave spawns only its enemy on tile 39.
		scene.stage.GetIndex(13).SetGameColor(GameColor.None);
		Reds.Single().Damage(100);
		Assert.Equal(new[] { 39 }, Reds.Select(p => p.tileIndex));
		Reds.Single().Damage(100);
		// Killing that single survivor is enough to win.
		Engine.RunFrame(Scene.FRAME);
		Assert.Equal("WinScreen", Shown());
	}

	[Fact]
	public void ShotsOfTheOwnColourPassAndOthersHurt() {
		Click("go");
		var left = Left;
		var shot = Object.Instantiate(left.shot, scene.stage.transform).GetComponent<Shot>();
		shot.color = GameColor.Blue;
		shot.transform.position = left.transform.position;
		Engine.RunFrame(Scene.FRAME);
		// A blue shot on the blue player neither hurts nor disappears.
		Assert.True(shot);
		Assert.Equal(100, HealthOf(left));
		shot.color = GameColor.Red;
		shot.transform.position = left.transform.position + new Vector3(0, 20, 0);
		// The shot is moved 20 units away for a frame, then back onto the player as a red shot.
		Engine.RunFrame(Scene.FRAME);
		shot.transform.position = left.transform.position;
		Engine.RunFrame(Scene.FRAME);
		// A hit destroys the shot and costs 25 health.
		Assert.False(shot);
		Assert.Equal(75, HealthOf(left));
	}

	[Fact]
	public void HealthStopsAtZeroAndTheBarShowsTheFraction() {
		Click("go");
		var health = Reds.Single().GetComponent<Health>();
		health.Damage(30);
		// 30 damage leaves 70 of 100, a bar of 0.7 within three decimals; 200 more damage stops at
		// 0, not below.
		Assert.Equal(0.7f, Bars()[1], 3);
		health.Damage(200);
		Assert.Equal(0, health.currentHealth);
		Assert.Equal(0, Bars()[1]);
	}

	[Fact]
	public void ASecondManagerDestroysItselfAndLeavesTheFirstInCharge() {
		var first = GameManager.Instance;
		new GameObject("GameManager").AddComponent<GameManager>();
		Engine.RunFrame(Scene.FRAME);
		// The added manager goes away within one frame, and Instance still points at the first.
		Assert.Same(first, GameManager.Instance);
	}

	[Fact]
	public void TheScreenManagerShowsOneScreenOrNone() {
		scene.screens.Show("WinScreen");
		Assert.Equal("WinScreen", Shown());
		scene.screens.Show("Missing");
		// An unknown name hides every screen instead of leaving the last one shown.
		Assert.DoesNotContain(new BaseScreen[] { scene.title, scene.winScreen, scene.loseScreen }, s => s.gameObject.activeSelf);
	}

	[Fact]
	public void ProfilesStackFromBothSidesAndTheCountdownTurnsRedAtFive() {
		var ui = scene.ui;
		ui.ResetProfiles();
		var x = Enumerable.Range(0, 3).Select(i => ui.CreateProfile().transform.localPosition.x).ToArray();
		// Profiles alternate sides: the first at the left edge, the second at the right, the third
		// 130 units inward from the right.
		Assert.Equal(new[] { -311.6f, 311.63f, 181.63f }, x);
		ui.ClearRightProfiles();
		ui.gameObject.SetActive(true);
		Engine.RunFrame(Scene.FRAME);
		Assert.Single(Bars());
		ui.UpdateTime(5.9f);
		// The time is truncated, so 5.9 shows "5", still white; red starts at 5 itself.
		Assert.Equal(("5", Color.white), (Countdown.text, Countdown.color));
		ui.UpdateTime(5);
		Assert.Equal(Color.red, Countdown.color);
	}

	[Fact]
	public void AnEnemysBlendShapePingPongs() {
		Click("go");
		var body = Reds.Single().GetComponent<SkinnedMeshRenderer>();
		// Thirty frames of the first blend shape weight are sampled.
		var weights = Enumerable.Range(0, 30).Select(i => { Engine.RunFrame(Scene.FRAME); return body.GetBlendShapeWeight(0); }).ToList();
		int top = weights.IndexOf(100);
		// Weights must rise without dropping until they reach 100, then come back to 0 later on.
		Assert.True(top > 0 && weights.Take(top).SequenceEqual(weights.Take(top).OrderBy(w => w)));
		Assert.Contains(0, weights.Skip(top));
	}
}
