/*
 * Radial timer display: SetTime fills the image with current/max. It plays Show when the fraction
 * enters the open range (0.01, 1) and Hide when it leaves; isShowing keeps each trigger from
 * firing repeatedly.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITimer : MonoBehaviour
{
    [SerializeField] Image fillImage;
    [SerializeField] Animator anim;
    float fill;
    bool isShowing;

    public void SetTime(float current, float max)
    {
        fill = current / max;
        fillImage.fillAmount = fill;

        if (fill > 0.01f && fill < 1f)
        {
            if (!isShowing)
            {
                isShowing = true;
                anim.SetTrigger("Show");
            }
        }
        else if (isShowing)
        {
            isShowing = false;
            anim.SetTrigger("Hide");
        }
    }

    public void Hide()
    {
        if (isShowing)
        {
            isShowing = false;
            anim.SetTrigger("Hide");
        }
    }
}
