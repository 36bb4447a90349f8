/*
 * Keeps one instance that switches screens by GameObject name. Show hides every listed screen and
 * then activates each one whose name matches. Awake starts on "TitlePanel".
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour {

	public static ScreenManager Instance;

	[SerializeField] BaseScreen[] screenList;

	void Awake() {
		if (Instance != null) {
			Destroy(gameObject);
			return;
		} else {
			Instance = this;
		}

		foreach(BaseScreen screen in screenList) {
			Hide(screen.name);
		}
		Show("TitlePanel");
	}

	public void Hide(string screenTitle) {
		foreach(BaseScreen screen in screenList) {
			if (screen.name == screenTitle) {
				screen.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// An unknown name leaves every screen hidden.
	/// </summary>
	public void Show(string screenTitle) {
		foreach(BaseScreen screen in screenList) {
			Hide(screen.name);
		}
		foreach(BaseScreen screen in screenList) {
			if (screen.name == screenTitle) {
				screen.gameObject.SetActive(true);
			}
		}
	}
}
