/*
 * Faster enemy AI, with a 0.5 second default reset. It uses the same row-chasing rules as the easy
 * AI, but when it shares the opponent's row it also tries to step right. Its cooldown after
 * shooting follows the player's shot recharge, so its actions keep pace with its shots.
 */
using UnityEngine;

public class PlayerComputerLizerControls : MonoBehaviour {

	GameStage stage;

	Player _opponent;
	Player _player;

	float _movementCooldown;
	[SerializeField] float _timerResetTime = 0.5f;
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
		// Searching for the opponent every frame until found lets this AI run without a
		// StartControls message.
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
				// Read right after shooting, this is either the new shot's recharge or the time
				// left on an earlier one. Either way it is the wait until the next possible shot.
				_movementCooldown = _player.shootRecharge;
				// The right step is skipped in column 7. OnPlayerMove still refuses it if the
				// target is blocked or a different color.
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
