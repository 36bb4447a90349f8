/*
 * A board tile that shows its color through a swapped material and, once flagged, blinks before
 * turning colorless and reporting to GameManager. SetToRemove starts the countdown that Update
 * runs each frame, and StopChanging cancels it and restores the stored color. SetGameColor with
 * setIt false changes only the look, so blinking can return to the stored color.
 */
using UnityEngine;

public class GameTile : MonoBehaviour {

	[Range(0, 4)]
	public int row;
	[Range(0, 9)]
	public int col;
	[SerializeField]
	private MeshRenderer _mesRenderer;
	[SerializeField]
	private GameColor _gameColor;
	[SerializeField]
	private Material[] _materialList;
	private bool _changing = false;
	private float _blinkTimer;
	private float _blinkCount;
	private float BLINK_SLOW_COOLDOWN = .2f;
	private float BLINK_FAST_COOLDOWN = .1f;
	private float BLINK_COUNT = 15f;
	private float BLINK_FAST_START = 5f;

	public bool changing
	{
		get{
			return _changing;
		}
	}
	public GameColor gameColor
	{
		get{
			return _gameColor;
		}
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (_changing)
		{
			_blinkTimer -= Time.deltaTime;
			if (_blinkTimer < 0)
			{
				_blinkCount--;
				if (_blinkCount <= 0)
				{
					RemoveFromValid();
					return;
				}
				// After the decrement, counts 14 down to 5 wait 0.2 s and counts 4 down to 1 wait
				// 0.1 s, so blinking quickens before removal at 0.
				_blinkTimer += (_blinkCount >= BLINK_FAST_START) ? BLINK_SLOW_COOLDOWN : BLINK_FAST_COOLDOWN;
				SetGameColor((_blinkCount % 2 == 0) ? _gameColor : GameColor.None, false);
			}
		}
	}

	public void SetToRemove()
	{
		_changing = true;
		_blinkCount = BLINK_COUNT;
	}

	public void RemoveFromValid()
	{
		_changing = false;
		SetGameColor(GameColor.None, true);
		GameManager.Instance.CheckTile(this);
	}

	public void SetGameColor(GameColor newColor, bool setIt = true)
	{
		var resultColor = _materialList[0];
		switch (newColor)
		{
			case GameColor.Red: {
				resultColor = _materialList[1];
				break;
			}
			case GameColor.Blue: {
				resultColor = _materialList[2];
				break;
			}
			case GameColor.None:
			default: {
				resultColor = _materialList[0];
				break;
			}
		}
		// Replaces only the first material slot; the second is kept from the renderer's shared
		// materials.
		_mesRenderer.materials = new Material[] { resultColor, _mesRenderer.sharedMaterials[1] };
		if (setIt) _gameColor = newColor;
	}

	public void StopChanging()
	{
		_changing = false;
		SetGameColor(_gameColor, false);
	}
}
