/*
 * Tracks hit points, resets them to the maximum on Start, and floors them at zero when damaged.
 * The remaining fraction is sent to a health bar if one is set.
 */
using UnityEngine;

public class Health : MonoBehaviour {

	public HealthBar healthBar;

	[SerializeField] float _maxHealth = 100;
	[SerializeField] float _currentHealth = 100;

	public float maxHealth{ get { return _maxHealth; }}
	public float currentHealth{ get { return _currentHealth; }}
	public float healthPercent {
		get {
			// For example, 25 out of 100 gives 0.25.
			return _currentHealth / _maxHealth;
		}
	}

	// Use this for initialization
	void Start () {
		_currentHealth = _maxHealth;
	}

	public void Damage(int damage) {
		_currentHealth -= damage;
		if (_currentHealth < 0) {
			_currentHealth = 0;
		}

		if (healthBar) {
			healthBar.SetBar(healthPercent);
		}
	}
}
