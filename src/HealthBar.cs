/*
 * Shows a fill fraction by scaling the image horizontally; 1 is full and 0 is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
	[SerializeField]
	private Image image;

	// Use this for initialization
	void Start () {
		
	}

	public void SetBar(float percentage)
	{
		image.rectTransform.localScale = new Vector2(percentage, 1);
	}
}
