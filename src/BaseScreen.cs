using UnityEngine;

/// <summary>
/// Base type that ScreenManager lists; screens are matched by GameObject name.
/// </summary>
public class BaseScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
