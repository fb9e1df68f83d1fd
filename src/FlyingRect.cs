/*
 * Raises RectHit with empty arguments when a collider named "FuseCollider" enters this object's
 * trigger.
 */
using Rewired;
using System;
using UnityEngine;
using UnityEngine.UI;


public class FlyingRect : MonoBehaviour
{
   
 
    public event EventHandler RectHit;

    void OnTriggerEnter(Collider other) {

        if (other.name == "FuseCollider")
            OnRectHit(EventArgs.Empty);

    }

    protected virtual void OnRectHit(EventArgs e)
    {
        // Nothing is raised when no handler is subscribed.
        if (RectHit != null)
            RectHit(this, e);
    }
}
