/*
 * Wraps an NGUI UISlider: exposes its value and re-raises OnSliderChange as the OnSliderChanged
 * event, with this wrapper as the sender.
 */
using UnityEngine;

public class Slider : MonoBehaviour
{
    [SerializeField] private UISlider slider;
    
    [SerializeField] private string controlName = "slider";

    public delegate void SliderChangeHandler(Slider slider, float value);

    public event SliderChangeHandler OnSliderChanged;

    public string ControlName
    {
        get { return controlName; }
    }

    public float Value
    {
        get { return slider.sliderValue; }
        set { slider.sliderValue = value; }
    }

    void OnSliderChange(float value)
    {
        if(OnSliderChanged != null)
        {
            OnSliderChanged(this, value);
        }
    }
}
