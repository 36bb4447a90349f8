using UnityEngine;

/// <summary>
/// Holds the health bar for one character's on-screen profile.
/// </summary>
public class CharacterProfile : MonoBehaviour
{
	[SerializeField]
	private HealthBar _healthBar;

	public HealthBar healthBar
	{
		get{
			return _healthBar;
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
