/*
 * Base menu window. Show and Hide switch the whole GameObject hierarchy on or off and only then
 * call the subclass hooks OnShow and OnHide.
 */
using UnityEngine;

public class Window : MonoBehaviour
{
    public void Show()
    {
        this.gameObject.SetActiveRecursively(true);
        OnShow();
    }
    
    protected virtual void OnShow() { }

    public void Hide()
    {
        this.gameObject.SetActiveRecursively(false);
        OnHide();
    }

    protected virtual void OnHide() { }

    public virtual void Update() { }
}
