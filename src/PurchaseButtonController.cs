/*
 * Shows a purchase button that pulses in scale while the item is unbought and opens the purchase
 * window when clicked. Show runs Init on first use, resets the target's scale and starts a
 * ping-pong NGUI TweenScale toward the initial scale times blink. Hide stops that tween, restores
 * the scale and hides the button.
 */
using UnityEngine;

public class PurchaseButtonController : MonoBehaviour
{
	[SerializeField]
	private Button purchaseButton;
	
	public Transform tweenTarget;
	public Vector3 blink = new Vector3(1.1f, 1.1f, 1.1f);
	public float duration = 0.7f;
	
	private Vector3 _initialScale;
	
	private bool _initDone = false;
	
	
	private void Init()
	{
		// Runs once, on the first Show, so the initial scale is captured before any tween changes
		// it and the click handler is added only once.
		if (!_initDone)
		{
			_initDone = true;
            if (tweenTarget == null)
			{
				tweenTarget = transform;
			}
			_initialScale = tweenTarget.localScale;
			purchaseButton.OnClicked += OnPurchaseButtonClicked;
		}
	}
	
	private void OnPurchaseButtonClicked (Button button)
	{
		SingletonBehaviour<MenuManager>.Instance.PushWindow (MenuManager.MenuState.Purchase);
	}
	
	public void Show ()
	{
		if (purchaseButton)
		{
			purchaseButton.gameObject.SetActiveRecursively (!SingletonBehaviour<PurchaseManager>.Instance.IsPurchased);
			
			Init();
			tweenTarget.gameObject.transform.localScale = _initialScale;
			// For example, an initial scale of 1 with blink 1.1 pulses between 1 and 1.1, each leg
			// taking 0.7 seconds.
			TweenScale tween = TweenScale.Begin (tweenTarget.gameObject, duration, Vector3.Scale (_initialScale, blink));
			tween.method = UITweener.Method.EaseInOut;
			tween.style = UITweener.Style.PingPong;

		}
	}
	
	public void Hide ()
	{
		if (purchaseButton)
		{
			if (tweenTarget != null)
			{
				TweenScale tween = tweenTarget.GetComponent<TweenScale>();
				
				if (tween != null)
	            {
                    // Restores the starting scale through the tween, then stops the pulse.
                    tween.scale = _initialScale;
	                tween.enabled = false;
	            }
            }
			
			purchaseButton.gameObject.SetActiveRecursively (false);
		}
	}
}
