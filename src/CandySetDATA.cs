/*
 * A ScriptableObject asset for one candy set whose active and unlocked flags live in PlayerPrefs
 * under the asset name plus "IsActive" or "IsUnlocked". Setting IsActive also keeps
 * CandySetManager.activeSets in step when a manager exists, and both setters raise OnChange.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New CandySet", menuName = "New CandySet")]
public class CandySetDATA : ScriptableObject
{
    public GameObject[] prefabs;
    public Sprite icon;

    [SerializeField]
    private bool isPreunlocked = false;
    [SerializeField]
    private bool isPreactive = false;

    public bool IsActive
    {
        get 
        {
            // isPreactive only picks the default for when no key is stored; a stored 0 still reads
            // as inactive.
            if(isPreactive) 
            {
                return PlayerPrefs.GetInt(name+"IsActive",1) == 1;
            }
            else
            {
                return PlayerPrefs.GetInt(name+"IsActive",0) == 1;
            }
        }

        set 
        {
            if(value)
            {
                PlayerPrefs.SetInt(name+"IsActive",1);
                // List.Add does not check membership, so assigning true to a set that is already
                // active adds a second entry and doubles its weight in GetCandy's pick.
                if(CandySetManager.instance != null) CandySetManager.instance.activeSets.Add(this);
            }
            else
            {
                PlayerPrefs.SetInt(name+"IsActive",0);
                if(CandySetManager.instance != null) CandySetManager.instance.activeSets.Remove(this);
            }
            
            OnChange?.Invoke();
        }
    }

    public bool IsUnlocked
    {
        get 
        {
            // A preunlocked set ignores the stored value, so assigning false still reads back as
            // unlocked.
            if(isPreunlocked) return true;
            return PlayerPrefs.GetInt(name+"IsUnlocked",0) == 1;
        }

        set 
        {
            PlayerPrefs.SetInt(name+"IsUnlocked",value ? 1 : 0);
            OnChange?.Invoke();
        }
    }

    public delegate void OnChangeAcition();
    public event OnChangeAcition OnChange;
}
