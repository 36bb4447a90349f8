/*
 * Turns a human player's key presses into GameManager.OnPlayerMove calls and shots. Keys default
 * to WASD until SetControls copies them from a PlayerControls asset. The attack key stays
 * KeyCode.None until then.
 */
using UnityEngine;

[RequireComponent(typeof(Player))]
public class PlayerHumanControls : MonoBehaviour {

	Player _player;

	[SerializeField] KeyCode _up = KeyCode.W;
	[SerializeField] KeyCode _down = KeyCode.S;
	[SerializeField] KeyCode _left = KeyCode.A;
	[SerializeField] KeyCode _right = KeyCode.D;
	KeyCode _attackKey;

	/// <summary>
	/// The large starting value blocks movement until StartControls sets it to zero.
	/// </summary>
	float _movementCooldown = 9999;

	public GameColor color { get { return _player.color; } }

	void Awake() {
		_player = GetComponent<Player>();
	}
	void OnEnable() {
		_player = GetComponent<Player>();
	}

	// Update is called once per frame
	void Update () {
		_movementCooldown -= Time.deltaTime;
		// At most one move per frame, checked in the order up, down, right, left. The cooldown
		// resets even when OnPlayerMove refuses the move.
		if (_movementCooldown < 0) {
			if (Input.GetKeyDown(_up)) {
				GameManager.Instance.OnPlayerMove(_player, Direction.UP);
				_movementCooldown = _player.movementCoolDownRate;
			} else if (Input.GetKeyDown(_down)) {
				GameManager.Instance.OnPlayerMove(_player, Direction.DOWN);
				_movementCooldown = _player.movementCoolDownRate;
			} else if (Input.GetKeyDown(_right)) {
				GameManager.Instance.OnPlayerMove(_player, Direction.RIGHT);
				_movementCooldown = _player.movementCoolDownRate;
			} else if (Input.GetKeyDown(_left)) {
				GameManager.Instance.OnPlayerMove(_player, Direction.LEFT);
				_movementCooldown = _player.movementCoolDownRate;
			}
		}

		// Shooting ignores the movement cooldown. Player.OnPlayerShoot applies its own recharge.
		if (Input.GetKeyDown(_attackKey)) {
			_player.OnPlayerShoot();
		}
	}

	public void SetControls(PlayerControls movementControls) {
		_up = movementControls.up;
		_down = movementControls.down;
		_left = movementControls.left;
		_right = movementControls.right;
		_attackKey = movementControls.attack1;
	}

	public void StartControls() {
		_movementCooldown = 0;
		enabled = true;
	}

	public void StopMoving() {
		enabled = false;
	}
}
