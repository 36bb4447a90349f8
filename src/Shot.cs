/*
 * A projectile that moves along forward at its travel speed each frame and destroys itself once
 * its lifetime, one second unless set in the inspector, runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shot : MonoBehaviour
{
	public float rechargeSpeed
	{
		get{
			return _rechargeSpeed;
		}
	}

	[SerializeField]
	private float _travelSpeed;
	[SerializeField]
	private float _rechargeSpeed;

	public Vector3 forward;

	[SerializeField]
	private float _timeRemaining = 1f;
	public int damage;
	public GameColor color;

	private void Awake()
	{
		
	}

	private void Update()
	{
		this.transform.position = this.transform.position + forward * Time.deltaTime * _travelSpeed;
		_timeRemaining -= Time.deltaTime;
		if (_timeRemaining < 0f)
		{
			Destroy(this.gameObject);
		}
	}
}
