/*
 * Title menu that records the chosen opponent difficulty and keyboard layout in GameManager and
 * highlights the selected button green and the rest white. Start selects Easy and the first entry
 * of controlList as defaults. GoButton asks GameManager to spawn the stage and hides this screen
 * through ScreenManager by its object name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TitleScreen : BaseScreen
{
	public Button easyButton;
	public Button mediumButton;
	public Button hardButton;
	public Button vsHumanButton;

	public Button wasdButton;
	public Button zqsdButton;

	public List<PlayerControls> controlList;

	private void Start()
	{
		EasyOpponent();
		SetControls(controlList[0]);
	}

	public void EasyOpponent()
	{
		GameManager.Instance.SetDifficulty(Difficulty.Easy);
		easyButton.image.color = Color.green;
		mediumButton.image.color = Color.white;
		hardButton.image.color = Color.white;
		vsHumanButton.image.color = Color.white;
	}

	public void MediumOpponent()
	{
		GameManager.Instance.SetDifficulty(Difficulty.Medium);
		easyButton.image.color = Color.white;
		mediumButton.image.color = Color.green;
		hardButton.image.color = Color.white;
		vsHumanButton.image.color = Color.white;
	}

	public void HardOpponent()
	{
		GameManager.Instance.SetDifficulty(Difficulty.Hard);
		easyButton.image.color = Color.white;
		mediumButton.image.color = Color.white;
		hardButton.image.color = Color.green;
		vsHumanButton.image.color = Color.white;
	}

	public void VsHuman()
	{
		GameManager.Instance.SetDifficulty(Difficulty.VsHuman);
		easyButton.image.color = Color.white;
		mediumButton.image.color = Color.white;
		hardButton.image.color = Color.white;
		vsHumanButton.image.color = Color.green;
	}

	public void GoButton()
	{
		GameManager.Instance.SpawnStage();
		ScreenManager.Instance.Hide(this.name);
	}

	public void SetControls(PlayerControls controls)
	{
		// The position in controlList picks the button to highlight: index 0 is the wasd button
		// and 1 the zqsd one. A control not in the list gets index -1 and leaves both buttons
		// white.
		var index = controlList.IndexOf(controls);
		var buttonList = new Button[] { wasdButton, zqsdButton };

		for (int i = 0; i < buttonList.Length; i++)
		{
			buttonList[i].image.color = index != i ? Color.white : Color.green;
		}

		GameManager.Instance.SetPlayerKeyboard(controls);
	}
}
