using UnityEngine;

/// <summary>
/// Carries no behaviour of its own beyond BaseScreen.
/// </summary>
public class LoseScreen : BaseScreen {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
