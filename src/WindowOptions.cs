/*
 * Options window that binds a music checkbox and a volume slider to MusicManager and links to the
 * instruction and credits windows. Handlers are attached in OnShow and detached in OnHide, so they
 * run only while the window is shown. Each Show/Hide pair leaves no extra subscription behind.
 */
using UnityEngine;

public class WindowOptions : Window
{
    [SerializeField] private Checkbox checkboxMusic;
    
    [SerializeField] private Slider sliderVolume;
    
    [SerializeField] private Button buttonInstructions;
    
    [SerializeField] private Button buttonCredits;
    
    [SerializeField] private Button buttonBack;

    [SerializeField] private PurchaseButtonController purchaseButtonController;
    
    protected override void OnShow()
    {
        // The controls are set from the current music state before the handlers are attached, so
        // the window reopens showing the current values.
        checkboxMusic.State = MusicManager.Instance.IsPlaying;
        sliderVolume.Value = MusicManager.Instance.Volume;
        
        checkboxMusic.OnClicked += OnMusicCheckboxClicked;
        sliderVolume.OnSliderChanged += OnVolumeSliderChanged;
        buttonInstructions.OnClicked += OnInstructionsButtonClicked;
        buttonCredits.OnClicked += OnCreditsButtonClicked;
        buttonBack.OnClicked += OnButtonBackClicked;

        if (purchaseButtonController)
        {
            purchaseButtonController.Show();
        }
    }

    protected override void OnHide()
    {
        checkboxMusic.OnClicked -= OnMusicCheckboxClicked;
        sliderVolume.OnSliderChanged -= OnVolumeSliderChanged;
        buttonInstructions.OnClicked -= OnInstructionsButtonClicked;
        buttonCredits.OnClicked -= OnCreditsButtonClicked;
        buttonBack.OnClicked -= OnButtonBackClicked;
    }

    /// <summary>
    /// Play and Stop set MusicManager's playing flag, which it saves to PlayerPrefs when destroyed.
    /// </summary>
    private void OnMusicCheckboxClicked(Checkbox checkbox, bool state)
    {
        if(state)
        {
            MusicManager.Instance.Play();
        }
        else
        {
            MusicManager.Instance.Stop();
        }
    }

    private void OnVolumeSliderChanged(Slider slider, float value)
    {
        // The new multiplier takes effect at once, without a fade.
        MusicManager.Instance.Volume = value;
    }

    private void OnInstructionsButtonClicked(Button button)
    {
        MenuManager.Instance.PushWindow(MenuManager.MenuState.Instruction);
    }

    private void OnCreditsButtonClicked(Button button)
    {
        MenuManager.Instance.PushWindow(MenuManager.MenuState.Credits);
    }

    private void OnButtonBackClicked(Button button)
    {
        MenuManager.Instance.PopWindow();
    }
}
