/*
 * A grid-bound fighter with a tile index, a color and health, which fires colored shots after a
 * recharge and is hurt by shots of another color. Controls move it through
 * GameManager.OnPlayerMove. At zero health it reports a player death if it has human controls, or
 * an enemy death otherwise, and then deactivates itself.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public GameObject shot;

	[SerializeField] Health _health;

	[SerializeField] float _movementCoolDownRate = 0.5f;

	[SerializeField] GameColor _color;
	[SerializeField] Material[] _characterMaterials;
	[SerializeField] Material[] _shotMaterials;

	[SerializeField] Renderer _meshRenderer;
	[SerializeField] float _shotRechargeRate;
	[SerializeField] Transform _shotStartingLocation;

	float _shootRecharge;

	public int tileIndex;

	public float movementCoolDownRate { get { return _movementCoolDownRate; } }
	public GameColor color { get { return _color; } }

	public float shootRecharge { get { return _shootRecharge; } }

	public void SetColor(GameColor newColor) {
		_color = newColor;
		// Material slots: 0 is default, 1 is red, 2 is blue. Any other color returns before the
		// renderer is touched.
		Material newMat = _characterMaterials[0];
		switch (newColor) {
			case GameColor.Red:
				newMat = _characterMaterials[1];
				break;
			case GameColor.Blue:
				newMat = _characterMaterials[2];
				break;
			default:
				newMat = _characterMaterials[0];
				return;
		}
		if (_meshRenderer == null) {
			_meshRenderer = GetComponentInChildren<MeshRenderer>();
		}
		if (_meshRenderer != null) {
			_meshRenderer.material = newMat;
		}
	}

	public void SetControls(PlayerControls newControls) {
		PlayerHumanControls controls = GetComponent<PlayerHumanControls>();
		if (controls != null) {
			controls.SetControls(newControls);
		}
	}

	public void OnPlayerShoot() {
		// Update counts _shootRecharge down, and each shot resets it to the shot's rechargeSpeed.
		// A new shot fires only once it reaches zero or below.
		if (_shootRecharge > 0) {
			return;
		}

		GameObject newShot = Instantiate(shot, transform.parent);
		if (_shotStartingLocation) {
			newShot.transform.position = _shotStartingLocation.position;
		} else {
			// Without a spawn point, the shot starts 5 units up and 5 units ahead.
			newShot.transform.position = transform.position + (transform.up * 5) + (transform.forward * 5);
		}
        newShot.transform.rotation = transform.rotation;
		Shot projectile = newShot.GetComponent<Shot>();
		projectile.color = _color;
		projectile.forward = transform.forward;

		_shootRecharge = projectile.rechargeSpeed;
	}

	public void Damage(int damageValue) {
		_health.Damage(damageValue);
		if (_health.currentHealth <= 0) {
			if (GetComponent<PlayerHumanControls>()) {
				GameManager.Instance.OnPlayerDeath(this);
			} else {
				GameManager.Instance.OnEnemyDeath(this);
			}
			gameObject.SetActive(false);
		}
	}
	void OnTriggerEnter(Collider other) {
		string otherTag = other.tag.ToLower();
		switch(otherTag) {
			case "hazard":
				// Objects tagged hazard are read as Shots. A shot of the same color passes through
				// without harm.
				if (other.gameObject.GetComponent<Shot>().color != _color) {
					Damage(other.gameObject.GetComponent<Shot>().damage);
					Destroy(other.gameObject);
				}
				break;
		}
	}

	/// <summary>
	/// A Health component is added if none is assigned, so this must run before Damage on such a
	/// player.
	/// </summary>
	public void SetProfile(CharacterProfile newProfile) {
		if (!_health) {
			_health = gameObject.AddComponent<Health>();
		}
		_health.healthBar = newProfile.healthBar;
	}

	public void SetLocation(int col, int row) {
		// For example, column 3, row 2 gives 3 + 2 × GameStage.COL.
		tileIndex = col + row * GameStage.COL;
	}

	public void SetLocation(int startingIndex) {
		tileIndex = startingIndex;
	}

	void Update() {
		_shootRecharge -= Time.deltaTime;
	}
}
