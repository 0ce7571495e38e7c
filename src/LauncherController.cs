/*
 * Plays a splash sequence before the game scene loads. Start hides the loading UI and every logo,
 * then shows the first logo half a second later. Each AnimatedLogoDidFinished call advances to the
 * next logo. After the last logo the loading label and icon appear, and RunLevel loads the high or
 * low quality field scene a third of a second later.
 */
using UnityEngine;

public class LauncherController : MonoBehaviour {

	[SerializeField]
	private GameObject loadingLabel;
	[SerializeField]
	private GameObject loadingIcon;
	[SerializeField]
	private GameObject[] logos;
	
	private int logoIndex = -1;

	public void Start()
	{
		// Invoke delays use scaled time, so a timeScale left at 0 would stall the sequence.
		Time.timeScale = 1f;
		loadingLabel.SetActiveRecursively(false);
		loadingIcon.SetActiveRecursively(false);
		foreach(GameObject logo in logos)
			logo.SetActiveRecursively(false);
		
		Invoke("UpdateAnimatedLogos", 0.5f);
	}
	
	
	public void RunLevel()
	{
		const string levelName = "LacrosseField_";
		string levelSuffix;
		
		// High and Highest load LacrosseField_High and anything lower loads LacrosseField_Low;
		// DefaultController is set in QualitySettingsController.Awake.
		if (QualitySettingsController.DefaultController.CurrentQuality >= QualitySettingsController.Quality.High)
			levelSuffix = "High";
		else
			levelSuffix = "Low";
		
		Debug.Log("--> running level: " + levelName + levelSuffix);
		Application.LoadLevel(levelName + levelSuffix);
	}
	
	public void AnimatedLogoDidFinished()
	{
		UpdateAnimatedLogos();
	}
	
	
	#region private methods
	private void UpdateAnimatedLogos()
	{
		// With an empty logos array, the first call goes straight to loading.
		if (logoIndex < logos.Length - 1)
		{
			// deactivate current logo
			if (logoIndex >= 0)
				logos[logoIndex].SetActiveRecursively(false);
			
			// active new logo
			logoIndex++;
			logos[logoIndex].SetActiveRecursively(true);
		}
		else
		{
			loadingLabel.SetActiveRecursively(true);
			loadingIcon.SetActiveRecursively(true);
			
			//load game
			Invoke("RunLevel", 0.33f);
		}
	}
	#endregion
}
