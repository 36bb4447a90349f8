/*
 * Base for xUnit tests. xUnit makes a fresh instance for each test, so every test starts from a
 * cleared engine and a new scene that has run one frame, and the helpers read players, shots, the
 * countdown, bar scales and the shown screen. The engine keeps its state in static fields, which
 * is why the tests run one at a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene afresh and plays it as the start does: title buttons, keys, frames.
/// </summary>
public abstract class GameTest {

	protected readonly Scene scene;

	protected GameTest () {
		Engine.Clear();
		scene = new Scene();
		Engine.RunFrame(Scene.FRAME);
	}

	protected void Click(string button) {
		scene.buttons[button]();
		Engine.RunFrame(Scene.FRAME);
	}

	protected void Press(KeyCode key) {
		Engine.PressKey(key);
		Engine.RunFrame(Scene.FRAME);
	}

	protected Player Left { get { return GameObject.Find("Left").GetComponent<Player>(); } }
	protected Player[] Reds { get { return scene.stage.GetComponentsInChildren<Player>().Where(p => p.color == GameColor.Red).ToArray(); } }
	protected Shot[] Shots { get { return scene.stage.GetComponentsInChildren<Shot>(); } }
	protected Text Countdown { get { return scene.ui.GetComponentInChildren<Text>(); } }

	protected float[] Bars() {
		return scene.ui.GetComponentsInChildren<Image>().Select(i => i.rectTransform.localScale.x).ToArray();
	}

	protected string Shown() {
		// Single throws unless exactly one of the three panels is active.
		return new BaseScreen[] { scene.title, scene.winScreen, scene.loseScreen }.Single(s => s.gameObject.activeSelf).name;
	}

	protected static float HealthOf(Player player) {
		return player.GetComponent<Health>().currentHealth;
	}
}
