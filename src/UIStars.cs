/*
 * Colours a row of three star images so the first given number show the active colour and the rest
 * show the inactive one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStars : MonoBehaviour
{
    [SerializeField] private Image[] stars;
    [SerializeField] private Color activeColor;
    [SerializeField] private Color inactiveColor;

    public void SetActiveStars(int amount)
    {
        // Always loops three times, so stars needs at least three entries; an amount of zero or
        // less greys every star, and three or more lights them all.
        for (int i = 0; i < 3; i++)
        {
            if (i < amount)
            {
                stars[i].color = activeColor;
            }
            else
            {
                stars[i].color = inactiveColor;
            }
        }
    }
}
