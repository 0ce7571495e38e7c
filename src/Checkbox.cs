using UnityEngine;

/// <summary>
/// This component wraps a UICheckbox script in a familiar manner.
/// </summary>
public class Checkbox : MonoBehaviour
{
	/// <summary>
	/// Raised from the OnActivate message with the new checked state.
	/// </summary>
	public delegate void ClickHandler(Checkbox checkbox, bool state);
	public event ClickHandler OnClicked;
	
	[SerializeField]
	private UICheckbox checkbox;
	[SerializeField]
	private string controlName = "checkbox";
	
	public string ControlName { get { return controlName; } }
	/// <summary>
	/// Reads and writes the wrapped UICheckbox directly.
	/// </summary>
	public bool State
	{
		get { return checkbox.isChecked; }
		set { checkbox.isChecked = value; }
	}
	
	private void OnActivate(bool state)
	{
		if (OnClicked != null) OnClicked(this, state);
	}
}
