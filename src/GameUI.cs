/*
 * Drives the in-game HUD: the countdown text and a row of character profile panels. ResetProfiles
 * must run before CreateProfile, since it creates the list that CreateProfile adds to. The first
 * profile sits on the left, and later ones go on the right, each 130 units further left.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour {

	[SerializeField]
	private Text _displayTime;
	[SerializeField]
	private CharacterProfile profilePrefab;
	[SerializeField]
	private Transform characterProfileContainer;
	private Vector3 _playerLeftStarting = new Vector3(-311.6f, -35, 0);
	private Vector3 _playerRightStarting = new Vector3(311.63f, -35, 0);
	private List<CharacterProfile> _profiles;
	[SerializeField]
	private Vector3 _profileDestination;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void UpdateTime(float newValue)
	{
		_displayTime.text = ((int)newValue).ToString();
		_displayTime.color = (newValue <= 5) ? Color.red : Color.white;
	}

	public void ClearRightProfiles()
	{
		if (_profiles != null)
		{
			// Stops at index 1, keeping the first, left-hand profile and removing all others.
			for (int i = _profiles.Count - 1; i >= 1; i--)
			{
				Destroy(_profiles[i].gameObject);
				_profiles.RemoveAt(i);
			}
		}
	}

	public void ResetProfiles()
	{
		if (_profiles != null)
		{
			for (int i = _profiles.Count - 1; i >= 0; i--)
			{
				Destroy(_profiles[i].gameObject);
			}
		}
		_profiles = new List<CharacterProfile>();
	}

	public void ClearTime()
	{
		_displayTime.text = string.Empty;
	}

	public CharacterProfile CreateProfile()
	{
		var profile = Instantiate(profilePrefab, characterProfileContainer);

		if (_profiles.Count > 0)
		{
			// Example: the third profile (Count 2) lands 130 units left of the right-hand start.
			profile.transform.localPosition = _playerRightStarting + new Vector3((_profiles.Count - 1) * -130, 0, 0);
		}
		else
		{
			profile.transform.localPosition = _playerLeftStarting;
		}

		_profiles.Add(profile);

		return profile;
	}
}
