/*
 * Runs a match on a tiled stage. SpawnStage resets tiles, shots and profiles, spawns the left
 * human, then either a second human or the first enemy wave on the right, and starts play. While
 * removal is active, Update counts down a timer and removes a pair of tiles each time it runs out.
 * Controls move players through OnPlayerMove. Enemy deaths shrink the right-side list, and an
 * empty list advances to the next wave or the win screen; a human-controlled death shows the lose
 * screen, and both end screens return to the title after five seconds. Awake keeps a single
 * instance, exposed through a static field.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour {
	float EXTRA_TIME;
	public static GameManager Instance;

	public GameUI ui;
	public ScreenManager screenManager;

	public GameStage gameStage;

	[SerializeField] PlayerControls leftPlayerControls;
	[SerializeField] PlayerControls rightPlayerControls;

	[SerializeField] Player[] playerSpawns;

	[SerializeField] ChangeSpeed _removalSpeed;
	/// <summary>
	/// Seconds between tile removals for each ChangeSpeed, picked in SpawnStage from _removalSpeed.
	/// </summary>
	float SLOW_REMOVAL_TIME = 10;
	float MEDIUM_REMOVAL_TIME = 5;
	float FRANTIC_REMOVAL_TIME = 5;
	
	[SerializeField] GameObject blueExplosion;
	[SerializeField] GameObject redExplosion;

	public Material[] materialColors;

	Difficulty _difficulty;
	float _timeToRemoval;
	/// <summary>
	/// Wave sets per difficulty. AddRightPlayer copies one into _selectedWaveSet, which is then
	/// read at _waveIndex.
	/// </summary>
	[SerializeField] EnemyWaves[] easyWaves, mediumWaves, hardWaves, playerWave;
	EnemyWaves[] _selectedWaveSet;

	float _resetRemovalTime = 5;
	int _waveIndex;

	/// <summary>
	/// Stage tile indices where the left human and a VsHuman right player are spawned.
	/// </summary>
	int _leftStartingBlock = 16;
	int _rightStartingBlock = 23;

	bool _gameActive;
	bool _removeActive;

	/// <summary>
	/// Position in the two removal paths in OnRemoveTileTime. SpawnNewWave steps it back by one.
	/// </summary>
	int _removeIndex;

	List<Player> _leftPlayers;
	List<Player> _rightPlayers;
	bool _vsHuman;

	public bool gameActive{ get { return _gameActive; }}

	void Awake() {
		if (Instance != null) {
			Destroy(gameObject);
			return;
		} else {
			Instance = this;
		}
		Screen.SetResolution(950, 540, false);
	}

	void OnEnable() {
		// Re-enabling takes Instance only when no manager holds it, so a duplicate that destroys
		// itself in Awake leaves the first one in charge.
		if (Instance == null) Instance = this;
	}

	// Use this for initialization
	void Start () {
		// The UI stays hidden until SpawnStage turns it on.
		ui.gameObject.SetActive(false);

	}
	
	// Update is called once per frame
	void Update () {
		if (_gameActive && _removeActive) {
			_timeToRemoval -= Time.deltaTime;
			// Adding the reset time, rather than assigning it, carries any overshoot forward. For
			// example, -0.02 with a 5 second reset becomes 4.98. OnStartWave sets the timer to 0,
			// so the first removal happens on the next frame.
			if (_timeToRemoval < 0) {
				_timeToRemoval += _resetRemovalTime;
				OnRemoveTileTime();
			}
			ui.UpdateTime(_timeToRemoval);
		}
	}

	/// <summary>
	/// Only the left side's keys are replaced. They are applied to a player at the next
	/// AddLeftPlayer.
	/// </summary>
	public void SetPlayerKeyboard(PlayerControls control) {
		leftPlayerControls = control;
	}

	/// <summary>
	/// Stores the difficulty that AddRightPlayer reads on the next SpawnStage.
	/// </summary>
	public void SetDifficulty(Difficulty newDifficulty) {
		_difficulty = newDifficulty;
		if (newDifficulty == Difficulty.VsHuman) {
			_vsHuman = true;
		} else {
			_vsHuman = false;
		}
	}

	public void SpawnStage() {
		_waveIndex = 0;
		Shot[] shots = GetComponentsInChildren<Shot>();
		for (int i = shots.Length - 1; i >= 0; i--) {
			Destroy(shots[i].gameObject);
		}
		_removeIndex = 0;
		gameStage.ResetTiles();
		ui.ResetProfiles();

		// The old list is replaced, not cleared. Players from an earlier match are destroyed
		// through the lists in ReturnToTitle.
		_leftPlayers = new List<Player>();
		AddLeftPlayer();
		AddRightPlayer();

		// AddRightPlayer must run before this switch, because it sets _removalSpeed for the AI
		// difficulties. In VsHuman the previous or serialized value is used.
		switch (_removalSpeed) {
			case ChangeSpeed.Slow:
				_resetRemovalTime = SLOW_REMOVAL_TIME;
				break;
			case ChangeSpeed.Medium:
				_resetRemovalTime = MEDIUM_REMOVAL_TIME;
				break;
			case ChangeSpeed.Frantic:
				_resetRemovalTime = FRANTIC_REMOVAL_TIME;
				break;
		}

		ui.gameObject.SetActive(true);
		OnStartWave();
	}

	public void AddLeftPlayer() {
		GameObject p1 = SpawnPlayer(playerSpawns[0], _leftStartingBlock, GameColor.Blue);
		// The AI controls find their opponent by this exact object name, through
		// GameObject.Find("Left").
		p1.name = "Left";
		p1.transform.localEulerAngles = new Vector3(0, 90, 0);
		// The controls component is added before SetControls, because Player.SetControls only
		// forwards keys to an existing PlayerHumanControls.
		p1.AddComponent<PlayerHumanControls>();
		Player player = p1.GetComponent<Player>();
		player.SetControls(leftPlayerControls);
		player.SetProfile(ui.CreateProfile());
		_leftPlayers.Add(player);
	}

	public void AddRightPlayer() {
		_rightPlayers = new List<Player>();
		switch(_difficulty) {
			case Difficulty.Easy:
				_selectedWaveSet = easyWaves;
				_removalSpeed = ChangeSpeed.Slow;
				SpawnNewWave();
				break;
			case Difficulty.Medium:
				_selectedWaveSet = mediumWaves;
				_removalSpeed = ChangeSpeed.Medium;
				SpawnNewWave();
				break;
			case Difficulty.Hard:
				_selectedWaveSet = hardWaves;
				_removalSpeed = ChangeSpeed.Frantic;
				SpawnNewWave();
				break;
			case Difficulty.VsHuman:
				GameObject right = SpawnPlayer(playerSpawns[0], _rightStartingBlock, GameColor.Red);
				right.GetComponent<Player>().SetProfile(ui.CreateProfile());
				right.transform.localEulerAngles = new Vector3(0, -90, 0);
				right.AddComponent<PlayerHumanControls>();
				right.GetComponent<Player>().SetControls(rightPlayerControls);
				_rightPlayers.Add(right.GetComponent<Player>());
				// No wave is spawned in VsHuman. Here _selectedWaveSet only matters for
				// OnEndWave's length check.
				_selectedWaveSet = playerWave;
				break;
		}
	}

	public GameObject SpawnPlayer(Player playerType, int startingIndex, GameColor startUpColor) {
		// Parenting under the stage lets the GetComponentsInChildren<Player> calls on gameStage
		// find this player. Its position is one unit above its tile.
		Player player = Instantiate(playerType, gameStage.transform);
		player.SetLocation(startingIndex);
		player.transform.localPosition = gameStage.GetIndex(startingIndex).transform.localPosition + Vector3.up;
		player.SetColor(startUpColor);
		return player.gameObject;
	}

	/// <summary>
	/// The direction's int value is added to tileIndex as an offset. The move is refused if an
	/// active player already stands on the target, if the target tile is missing or differs from
	/// the player's color, or if the row/col distance, rounded up, exceeds 1. That last check
	/// rejects a step that wraps from the end of one row onto the next row. Returns true only when
	/// the player was moved.
	/// </summary>
	public bool OnPlayerMove(Player player, Direction direction) {
		bool canMove = false;

		GameTile desiredTile = gameStage.GetIndex(player.tileIndex + (int)direction);
		GameTile currentTile = gameStage.GetIndex(player.tileIndex);

		Player[] enemies = gameStage.GetComponentsInChildren<Player>();
		foreach(Player enemy in enemies) {
			if (enemy.tileIndex == player.tileIndex + (int)direction) {
				return false;
			}
		}

		if (desiredTile != null && desiredTile.gameColor == player.color) {
			int distance = Mathf.CeilToInt(Vector2.Distance(
				new Vector2(desiredTile.row, desiredTile.col),
				new Vector2(currentTile.row, currentTile.col)));
			if (distance > 1) {
				canMove = false;
			} else {
				canMove = true;
			}
		}

		if (canMove) {
			player.transform.localPosition = desiredTile.transform.localPosition + Vector3.up;
			player.SetLocation(player.tileIndex + (int)direction);
		}
		return canMove;
	}

	/// <summary>
	/// Removes one tile from each fixed path at _removeIndex. At the end, the index is pulled back
	/// to the last entry, so later calls repeat the final pair. For example, at 19 it removes
	/// entries 19, moves to 20, then returns to 19.
	/// </summary>
	public void OnRemoveTileTime() {
		int[] easyCalculatedPath = new int[] {0, 1, 2, 3, 8, 9, 10, 11, 16, 17, 18, 19, 21, 22, 23, 24, 29, 30, 31, 32};
		int[] easyInversePath = new int[] {7, 6, 5, 4, 15, 14, 13, 12, 23, 22, 21, 20, 25, 26, 27, 28, 33, 34, 35, 36};

		gameStage.RemoveTile(easyCalculatedPath[_removeIndex]);
		gameStage.RemoveTile(easyInversePath[_removeIndex]);

		_removeIndex++;
		if (_removeIndex >= easyCalculatedPath.Length || _removeIndex >= easyInversePath.Length) {
			_removeIndex -= 1;
		}
	}

	/// <summary>
	/// Reached from Player.Damage for players without human controls. The explosion uses the
	/// player's color and appears 5 units above the player.
	/// </summary>
	public void OnEnemyDeath(Player player) {
		GameObject explosion = Instantiate(player.color == GameColor.Blue ? blueExplosion : redExplosion);
		explosion.transform.position = player.transform.position + Vector3.up * 5;
		if (_rightPlayers.IndexOf(player) != -1) {
			_rightPlayers.RemoveAt(_rightPlayers.IndexOf(player));
		}

		// Once the last right-side player is gone, the wave ends.
		if (_rightPlayers.Count < 1) {
			_timeToRemoval += EXTRA_TIME;
			OnEndWave();
		}
	}

	/// <summary>
	/// Stepping _removeIndex back (never below 0) makes the next removal use the previous path
	/// position again.
	/// </summary>
	void SpawnNewWave() {
		_removeIndex -= 1;
		if (_removeIndex < 0) {
			_removeIndex = 0;
		}
		ui.ClearRightProfiles();
		EnemyWaves selectedWave = _selectedWaveSet[_waveIndex];

		for (int i = 0; i < selectedWave.enemy.Count; i++) {
			Enemy enemy = selectedWave.enemy[i];
			GameTile check = gameStage.GetIndex(enemy.startingCol, enemy.startingRow);
			// Enemies whose start tile is missing or not red are skipped and never added to
			// _rightPlayers.
			if (check == null || check.gameColor != GameColor.Red) {
				continue;
			}
			Player spawnedPlayer = Instantiate(enemy.enemy, gameStage.transform);
			spawnedPlayer.transform.localEulerAngles = new Vector3(0, -90, 0);
			// The column/row overload turns the start cell into a tile index, which then places
			// the enemy one unit above its tile.
			spawnedPlayer.SetLocation(enemy.startingCol, enemy.startingRow);
			spawnedPlayer.transform.localPosition = gameStage.GetIndex(spawnedPlayer.tileIndex).transform.localPosition + Vector3.up;
			spawnedPlayer.SetColor(GameColor.Red);
			spawnedPlayer.SetProfile(ui.CreateProfile());

			// An AI type not listed here leaves the enemy with no controller.
			switch (enemy.ai) {
				case AiType.AiBasic:
					spawnedPlayer.gameObject.AddComponent<PlayerComputerEasyControls>();
					break;
				case AiType.Lizer:
					spawnedPlayer.gameObject.AddComponent<PlayerComputerLizerControls>();
					break;
				case AiType.MrTroy:
					spawnedPlayer.gameObject.AddComponent<PlayerComputerMrTroyControls>();
					break;
			}

			_rightPlayers.Add(spawnedPlayer);
		}
	}

	void OnStartWave() {
		_gameActive = true;
		_removeActive = true;
		_timeToRemoval = 0;

		Player[] players = gameStage.GetComponentsInChildren<Player>();

		foreach(Player player in players) {
			// SendMessage reaches every component on the player object, so whichever controls are
			// attached run their StartControls.
			player.SendMessage("StartControls");
		}
	}

	void OnEndWave() {
		// The tiles stop and the wave counter advances even when the game is already inactive.
		// Only spawning and winning are skipped.
		gameStage.StopChangingTiles();
		_waveIndex += 1;

		if (!_gameActive) {
			return;
		}
		if (_waveIndex >= _selectedWaveSet.Length) {
			OnWinComplete();
		} else {
			SpawnNewWave();
		}
	}

	/// <summary>
	/// Shots found under this manager are only disabled, not destroyed.
	/// </summary>
	void Cleanup() {
		Shot[] shots = GetComponentsInChildren<Shot>();
		foreach(Shot shot in shots) {
			shot.enabled = false;
		}
		gameStage.StopChangingTiles();
	}

	void OnWinComplete() {
		ui.ClearTime();
		// Clearing _removeActive alone halts Update's countdown, while _gameActive stays true.
		_removeActive = false;
		Cleanup();
		ScreenManager.Instance.Show("WinScreen");

		foreach(Player player in _leftPlayers) {
			player.GetComponent<PlayerHumanControls>().enabled = false;
		}
		foreach(Player player in _rightPlayers) {
			player.GetComponent<PlayerHumanControls>().enabled = false;
		}

		// Invoke calls ReturnToTitle by name after 5 seconds, which gives the win screen time to
		// show.
		this.Invoke("ReturnToTitle", 5f);
	}

	public void OnPlayerDeath(Player player) {
		GameObject explosion = Instantiate(player.color == GameColor.Blue ? blueExplosion : redExplosion);
		explosion.transform.position = player.transform.position + Vector3.up * 5;
		// Clearing both flags stops Update's countdown and makes OnEndWave return before spawning
		// or winning.
		_removeActive = false;
		_gameActive = false;

		foreach(Player p in _rightPlayers) {
			// StopMoving disables each right-side controls component.
			p.SendMessage("StopMoving");

		}

		Cleanup();

		OnLoseComplete();
	}

	void OnLoseComplete() {
		ScreenManager.Instance.Show("LoseScreen");
		this.Invoke("ReturnToTitle", 5f);
	}

	/// <summary>
	/// Destroys every player still tracked in either list, including deactivated ones, then resets
	/// the lists and profiles and shows the title panel.
	/// </summary>
	void ReturnToTitle() {
		for (int i = _leftPlayers.Count - 1; i >= 0; i--) {
			Destroy(_leftPlayers[i].gameObject);
		}
		for (int i = _rightPlayers.Count - 1; i >= 0; i--) {
			Destroy(_rightPlayers[i].gameObject);
		}
		_leftPlayers = new List<Player>();
		_rightPlayers = new List<Player>();
		ui.ResetProfiles();
		ScreenManager.Instance.Show("TitlePanel");
	}

	/// <summary>
	/// Every active player on the removed tile takes 100 damage, which equals Health's default
	/// maximum.
	/// </summary>
	public void CheckTile(GameTile removedTile) {
		int indexCheck = gameStage.indexOf(removedTile);
		

		Player[] players = gameStage.GetComponentsInChildren<Player>();
		foreach(Player player in players) {
			if (player.tileIndex == indexCheck) {
				player.Damage(100);
			}
		}
	}

	void OnApplicationQuit() {
	}

	void OnDestroy() {
		// Clearing the static field only for the registered instance lets a later manager
		// register.
		if (Instance == this) {
			Instance = null;
		}
	}
}
