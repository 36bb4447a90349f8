using UnityEngine;

public class ShotRotates : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// A random starting orientation keeps shots from all spinning in step.
		this.transform.eulerAngles = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
	}
	
	// Update is called once per frame
	void Update () {
		// Rates are degrees per second on each axis.
		this.transform.Rotate(Time.deltaTime * 145, Time.deltaTime * 115, Time.deltaTime * 125);
	}
}
