/*
 * A trigger zone that is active while at least one collider overlaps it. Each enter or exit
 * updates the list, recolours the sprite, and makes the parent CheckLine re-evaluate all of its
 * marks.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckMark : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer sprite;
    [SerializeField]
    private Color normalColor;
    [SerializeField]
    private Color activeColor;

    [HideInInspector]
    public bool active;

    private CheckLine myLine;

    /// <summary>
    /// Holds one entry per enter event; Remove drops one matching entry on exit, so counts stay
    /// balanced.
    /// </summary>
    private List<Collider2D> colliders = new List<Collider2D>{};

    void Awake()
    {
        // A CheckLine must exist on this object or a parent, since CheckIfActive calls it on every
        // change.
        myLine = GetComponentInParent<CheckLine>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        colliders.Add(collision);
        CheckIfActive();
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        colliders.Remove(collision);
        CheckIfActive();
    }

    private void CheckIfActive()
    {
        active = colliders.Count > 0;

        if(active)
        {
            sprite.color = activeColor;
        }
        else
        {
            sprite.color = normalColor;
        }

        myLine.Check();
    }
}
