using UnityEngine;

/// <summary>
/// This component wraps a Button script in a familiar manner.
/// </summary>
public class Button : MonoBehaviour
{
	/// <summary>
	/// Forwards the OnClick message to subscribers along with the sender.
	/// </summary>
	public delegate void ClickHandler(Button button);
	public event ClickHandler OnClicked;
	
	[SerializeField]
	private string controlName = "button";
	public string ControlName { get { return controlName; } }
	
	/// <summary>
	/// Unity calls this through a message, which is why it is private.
	/// </summary>
	private void OnClick()
	{
		if (OnClicked != null) OnClicked(this);
	}
}
