/*
 * Persistent singleton that loads every CandySetDATA from the Resources folder "Candy Sets" and
 * sorts the sets into active and locked lists on Awake. GetCandy picks a random active set, then a
 * random prefab from it. Unlocking goes through a rewarded ad: UnlockRandomSet sets
 * WLSDKManager.AdRewardType to 3, and when the reward arrives WLSDKManager calls HandleUnlockSet.
 */
using System.Collections.Generic;
using UnityEngine;

public class CandySetManager : MonoBehaviour
{
    public static CandySetManager instance;

    public CandySetDATA[] sets;
    public List<CandySetDATA> activeSets = new List<CandySetDATA>();
    public List<CandySetDATA> lockedSets = new List<CandySetDATA>();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // Destroy is deferred, so the rest of Awake still runs on the duplicate.
            Destroy(gameObject);
        }
        
        DontDestroyOnLoad(gameObject);

        sets = Resources.LoadAll<CandySetDATA>("Candy Sets");
    
        foreach(var set in sets)
        {
            if(set.IsActive) activeSets.Add(set);
            if(!set.IsUnlocked) lockedSets.Add(set);
        }
    }

    public GameObject GetCandy
    {
        get 
        {
            // The int overload of Random.Range excludes its max, so the index stays in range; with
            // no active sets it returns 0 and the indexer throws.
            CandySetDATA data = activeSets[Random.Range(0,activeSets.Count)];
            return data.prefabs[Random.Range(0,data.prefabs.Length)];
        }
    }

    public void UnlockRandomSet()
    {
        // Must be set before the ad is shown, because AndroidCallUnity routes the reward by this
        // value.
        WLSDKManager.Instance.AdRewardType=3;
        WLSDKManager.Instance.ShowReward("1",null);
    }

    public void HandleUnlockSet(bool completed)
    {
        if (completed)
        {
            // When every set is unlocked the reward is consumed with no effect.
            if (lockedSets.Count < 1) return;
            int index = Random.Range(0, lockedSets.Count);
            CandySetDATA data = lockedSets[index];
            // Unlocking does not activate the set; IsActive stays as stored.
            data.IsUnlocked = true;
            lockedSets.Remove(data);
            GameTools.AndroidToastAgain("随机解锁一个物品！");
        }
    }
}
