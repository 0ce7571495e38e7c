/*
 * Re-raises Unity's physics collision and trigger callbacks for the GameObject it sits on as C#
 * events. Other objects can then react to this object's contacts by subscribing, without their own
 * script on it. Each callback checks its event for null first, so a contact with no subscribers
 * does nothing.
 */
using UnityEngine;

public class CollisionDelegate : MonoBehaviour
{
    public delegate void CollisionHandler(Collision collision);
    public delegate void TriggerHandler(Collider other);

    public event CollisionHandler OnCollisionEntered;
    /// <summary>
    /// Unity calls the Stay callbacks again and again while a contact or overlap lasts, so handlers
    /// on the Stayed events run repeatedly.
    /// </summary>
    public event CollisionHandler OnCollisionStayed;
    public event CollisionHandler OnCollisionExited;
    public event TriggerHandler OnTriggerEntered;
    public event TriggerHandler OnTriggerStayed;
    public event TriggerHandler OnTriggerExited;

    void OnCollisionEnter(Collision collision)
    {
        if (OnCollisionEntered != null)
        {
            OnCollisionEntered(collision);
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (OnCollisionStayed != null)
        {
            OnCollisionStayed(collision);
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (OnCollisionExited != null)
        {
            OnCollisionExited(collision);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (OnTriggerEntered != null)
        {
            OnTriggerEntered(other);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (OnTriggerStayed != null)
        {
            OnTriggerStayed(other);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (OnTriggerExited != null)
        {
            OnTriggerExited(other);
        }
    }
}
