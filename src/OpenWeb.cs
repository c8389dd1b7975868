/*
 * Opens the static openUrl when the scene starts, then loads the static returnScene ten frames
 * later.
 */
using UnityEngine;

public class OpenWeb : MonoBehaviour
{
	int wait = 10;
	public static string openUrl = string.Empty;
	public static string returnScene = string.Empty;

	void Start()
	{
		Application.OpenURL(openUrl);
		wait = 10;
	}



	void Update()
	{
		if (wait > 0) {
			wait--;
			if (wait <= 0) {
				Application.LoadLevel(returnScene);
			}
		}
	}
}
