/*
 * Fills one credits row's name and role labels from a data record, and opens that record's URL
 * when the row's website button is clicked.
 */
using UnityEngine;

public class CreditsEntry : MonoBehaviour
{
	[SerializeField] private UILabel labelName;
	[SerializeField] private UILabel labelRole;
	[SerializeField] private Button buttonWebsite;
	
	private string url;
	
	public void SetInfo (WindowCredits.CreditsEntryData data)
	{
		labelName.text = data.Name;
		labelRole.text = data.Role;
		url = data.Url;
		// Each call adds another handler, and the handler reads url at click time.
		buttonWebsite.OnClicked += OnWebsiteButtonClicked;
	}
	
	private void OnWebsiteButtonClicked (Button button)
	{
		Application.OpenURL(url);
	}
}
