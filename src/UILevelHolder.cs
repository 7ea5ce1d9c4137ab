/*
 * A level-select button: SetData shows a level's number, stars and lock state, and LoadLevel asks
 * the level manager to load that level only when it is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelHolder : MonoBehaviour
{
    [SerializeField] Text levelIDText;
    [SerializeField] UIStars uIStars;
    [SerializeField] GameObject unlocked;
    [SerializeField] GameObject locked;

    LevelManager.LevelData myLevelData;

    public void SetData(LevelManager.LevelData lvlData)
    {
        myLevelData = lvlData;

        levelIDText.text = myLevelData.levelID.ToString();
        uIStars.SetActiveStars(myLevelData.stars);
        unlocked.SetActive(myLevelData.isUnlocked);
        locked.SetActive(!myLevelData.isUnlocked);
    }
    
    public void LoadLevel()
    {
        // Clicks on a locked level do nothing.
        if (myLevelData.isUnlocked)
        {
            LevelManager.instance.LoadLevelID(myLevelData.levelID);
        }
    }
}
