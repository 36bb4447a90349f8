/*
 * Reads commands from standard input: each trimmed line is tried as a title button name in any
 * letter case, then as "wait" with a number of seconds, then as a key name, and anything else gets
 * a usage message instead of the board. A button or key is followed by exactly one frame, so a
 * pressed key is seen only by that frame's Updates, while a wait runs as many frames as its
 * seconds cover.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scene, runs frames, takes typed buttons and keys from standard
/// input, one a line, and prints what the screen would show.
/// </summary>
public static class Program {

	public static void Main () {
		var scene = new Scene();
		Engine.RunFrame(Scene.FRAME);
		Console.WriteLine(Show(scene));
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine(Run(scene, line.Trim()));
		}
	}

	static string Run(Scene scene, string command) {
		var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds;
		KeyCode key;
		if (scene.buttons.ContainsKey(command.ToLower())) {
			if (!scene.title.gameObject.activeInHierarchy) {
				return "The title is hidden: no button to click.";
			}
			scene.buttons[command.ToLower()]();
			Engine.RunFrame(Scene.FRAME);
		} else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			Scene.Run(seconds);
		} else if (Enum.TryParse(command, out key) && Enum.IsDefined(key)) {
			Engine.PressKey(key);
			Engine.RunFrame(Scene.FRAME);
		} else {
			return "Unknown command: " + command + " (buttons: easy medium hard vshuman wasd zqsd go; a key name; wait SECONDS)";
		}
		return Show(scene);
	}

	/// <summary>
	/// The renderer's stand-in: the screen up, the title's green buttons, the countdown, the board
	/// (tiles . b r as drawn, players B R, shots *) and each profile's health-bar fraction.
	/// </summary>
	static string Show(Scene scene) {
		var text = new StringBuilder();
		// If none of the three panels is active, this gives null, which reads as false and prints
		// "game".
		var screen = new[] { scene.title, scene.winScreen, scene.loseScreen }.FirstOrDefault(s => s.gameObject.activeSelf);
		text.AppendLine("screen: " + (screen ? screen.name : "game"));
		if (screen == scene.title) {
			var green = scene.title.GetComponentsInChildren<Button>().Where(b => b.image.color.Equals(Color.green));
			text.AppendLine("green: " + string.Join(" ", green.Select(b => b.name)));
		}
		if (!scene.ui.gameObject.activeSelf) {
			return text.ToString().TrimEnd();
		}
		var time = scene.ui.GetComponentInChildren<Text>();
		text.AppendLine("countdown: " + time.text + (time.color.Equals(Color.red) ? " (red)" : " (white)"));
		var board = new char[GameStage.ROW * GameStage.COL];
		for (int i = 0; i < board.Length; i++) {
			// A tile's letter is the first letter of its first material's name, so None, Red and
			// Blue give n, r and b, and n becomes a dot below; a player's letter is the first
			// letter of its colour's name, written over its tile.
			board[i] = char.ToLower(scene.stage.GetIndex(i).GetComponent<MeshRenderer>().materials[0].name[0]);
		}
		foreach (var player in scene.stage.GetComponentsInChildren<Player>()) {
			board[player.tileIndex] = player.color.ToString()[0];
		}
		foreach (var shot in scene.stage.GetComponentsInChildren<Shot>().Where(s => s.enabled)) {
			// Cells are 10 units apart and centred at x = 10·col − 15 and z = 15 − 10·row, so a
			// shot at x 5, z −5 rounds to column 2, row 2; shots are drawn last, over players, and
			// one past the edge is left off.
			int col = (int)Math.Round((shot.transform.localPosition.x + 15) / 10);
			int row = (int)Math.Round((15 - shot.transform.localPosition.z) / 10);
			if (col >= 0 && col < GameStage.COL && row >= 0 && row < GameStage.ROW) {
				board[row * GameStage.COL + col] = '*';
			}
		}
		for (int row = 0; row < GameStage.ROW; row++) {
			text.AppendLine(" " + string.Join(" ", board.Skip(row * GameStage.COL).Take(GameStage.COL)).Replace('n', '.'));
		}
		var bars = scene.ui.GetComponentsInChildren<Image>().Select(i => i.rectTransform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture));
		text.Append("health: " + string.Join(" ", bars));
		return text.ToString();
	}
}
