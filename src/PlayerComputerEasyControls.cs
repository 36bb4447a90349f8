/*
 * Simple enemy AI that targets the player object named "Left". Whenever its cooldown runs out, it
 * shoots if it shares the opponent's row. Otherwise it heads toward that row: up when the tile
 * above has its color, else left, or down. Every action resets the cooldown to _timerResetTime, or
 * half of it after a left step. Moves go through GameManager.OnPlayerMove, so a refused step still
 * uses up the cooldown.
 */
using UnityEngine;

public class PlayerComputerEasyControls : MonoBehaviour {

	GameStage stage;

	Player _opponent;
	Player _player;

	float _movementCooldown;
	[SerializeField] float _timerResetTime = 2;
	// Use this for initialization
	void Start () {
		stage = GameManager.Instance.gameStage;
	}

	void OnEnable() {
		_player = GetComponent<Player>();
		stage = GameManager.Instance.gameStage;
	}

	public void StartControls () {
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
		// The opponent is also searched for here, once per frame until found. This lets the AI
		// start even without a StartControls message, such as for enemies spawned in later waves.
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
                _movementCooldown = _timerResetTime;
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
