/*
 * A Window that shows a title, its shadow copy and a message. Its back button pops it off the
 * MenuManager stack, then raises onClickedButton.
 */
using UnityEngine;

public class MessageBox : Window
{
	[SerializeField]
	private UILabel labelTitle;
	[SerializeField]
	private UILabel labelTitleShadow;
	[SerializeField]
	private UILabel labelMessage;
	[SerializeField]
	private Button buttonBack;

    public delegate void OnClickedButtonDelegate();
    public event OnClickedButtonDelegate onClickedButton;

    private void Awake()
    {
		buttonBack.OnClicked += OnBackButtonClicked;
    }
	
	public void SetMessage(string title, string message)
	{
		labelTitle.text = title;
		labelTitleShadow.text = title;
		labelMessage.text = message;
	}
    
	private void OnBackButtonClicked(Button button)
	{
        // Popping happens first, so onClickedButton handlers run with the previous window already
        // shown again.
        SingletonBehaviour<MenuManager>.Instance.PopWindow();
		
        if (onClickedButton != null) onClickedButton();
    }
}
