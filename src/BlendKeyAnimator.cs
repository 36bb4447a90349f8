/*
 * Plays blend shape 0 of a skinned mesh back and forth between weight 0 and 100, bouncing a timer
 * between 0 and _animationSpeed.
 */
using UnityEngine;

public class BlendKeyAnimator : MonoBehaviour {

	[SerializeField] SkinnedMeshRenderer _skinnedMeshRenderer;
	float _animationTime;
	float _animationSpeed = 0.25f;
	bool _forwardAnimation  = true;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		_animationTime += !_forwardAnimation ? -Time.deltaTime : Time.deltaTime;
		if (_animationTime < 0) {
			_animationTime = 0;
			_forwardAnimation = true;
		} else if (_animationTime > _animationSpeed) {
			_animationTime = _animationSpeed;
			_forwardAnimation = false;
		}
		// For example, with _animationSpeed 0.25 and a timer of 0.125, the weight is 50.
		_skinnedMeshRenderer.SetBlendShapeWeight(0, Mathf.Lerp(0, 100, _animationTime / _animationSpeed));
	}
}
