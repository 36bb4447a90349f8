/*
 * Fastest enemy AI, with a 0.25 second default reset. When it is on the opponent's row it fires
 * and tries to step right, then waits out its shot recharge. Otherwise it climbs toward the
 * opponent's row when the tile above matches its color, moves left, or drops down.
 */
using UnityEngine;

public class PlayerComputerMrTroyControls : MonoBehaviour {

	GameStage stage;

	Player _opponent;
	Player _player;

	float _movementCooldown;
	[SerializeField] float _timerResetTime = 0.25f;
	// Use this for initialization
	void Start () {
		stage = GameManager.Instance.gameStage;
		_movementCooldown = 1;
	}

	void OnEnable() {
		_player = GetComponent<Player>();
		stage = GameManager.Instance.gameStage;
	}

	public void StartControls () {
		// Writes ":D" to the console each time controls start.
		print (":D");
		_movementCooldown = 1;
		_opponent = GameObject.Find("Left").GetComponent<Player>();
		_player = GetComponent<Player>();
		stage = GameManager.Instance.gameStage;
	}

	void StopMoving() {
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Until the "Left" object is found, each frame only searches for it. This also covers
		// enemies that never received StartControls.
		if (_opponent == null) {
			GameObject search = GameObject.Find("Left");
			if (search) {
				_opponent = search.GetComponent<Player>();
			}
			return;
		}

		_movementCooldown -= Time.deltaTime;
		if (_movementCooldown < 0) {
			GameTile playerTile = stage.GetIndex(_player.tileIndex);
			GameTile opponentTile = stage.GetIndex(_opponent.tileIndex);

			GameTile checkTile = null;

			if (opponentTile.row == playerTile.row) {
				_player.OnPlayerShoot();
				// The cooldown follows the remaining shot recharge, so the AI's next action comes
				// when it could fire again.
				_movementCooldown = _player.shootRecharge;
				// In column 7 the right step is not attempted.
				if (playerTile.col != 7) {
					GameManager.Instance.OnPlayerMove(_player, Direction.RIGHT);
				}
			} else if (opponentTile.row < playerTile.row) {
				checkTile = stage.GetIndex(_player.tileIndex + (int)Direction.UP);
				if (checkTile != null && checkTile.gameColor == _player.color) {
					GameManager.Instance.OnPlayerMove(_player, Direction.UP);
					_movementCooldown = _timerResetTime;
				} else {
					GameManager.Instance.OnPlayerMove(_player, Direction.LEFT);
					_movementCooldown = _timerResetTime / 2;
				}
			} else {
				GameManager.Instance.OnPlayerMove(_player, Direction.DOWN);
				_movementCooldown = _timerResetTime;
			}
		}
	}
}
