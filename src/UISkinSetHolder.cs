/*
 * Shows one candy set in the skin picker. It keeps the icon, lock state and selection mark in sync
 * by subscribing to the set's OnChange event and unsubscribes on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISkinSetHolder : MonoBehaviour
{
    public CandySetDATA set;
    [SerializeField] Image iconImage;
    [SerializeField] GameObject selector;
    [SerializeField] GameObject locked;
    [SerializeField] GameObject unlocked;

    public void SetCandySet(CandySetDATA newSet)
    {
        set = newSet;
        UpdateSetInfo();
        set.OnChange += UpdateSetInfo;
    }

    void UpdateSetInfo()
    {
        iconImage.sprite = set.icon;
        iconImage.SetNativeSize();
        locked.SetActive(!set.IsUnlocked);
        unlocked.SetActive(set.IsUnlocked);
        selector.SetActive(set.IsActive);
    }

    public void Select()
    {
        if (set.IsUnlocked)
        {
            // Prevents deselecting the last active set, so at least one set stays active.
            if (set.IsActive && CandySetManager.instance.activeSets.Count == 1)
                return;

            set.IsActive = !set.IsActive;
        }
    }

    void OnDestroy()
    {
        set.OnChange -= UpdateSetInfo;
    }
}
