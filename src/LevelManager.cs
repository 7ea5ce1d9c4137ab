/*
 * Persistent singleton for level progress and the pool of stage prefabs. Awake loads the stage
 * prefabs from Resources "Stages", then builds one LevelData per level from PlayerPrefs.
 * LoadLevelID sets currentLevel and loads its scene, and SaveProgress then records stars for that
 * level and unlocks the next one, so it needs LoadLevelID to have run first. Level IDs start at 1,
 * while list indices start at 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    /// <summary>
    /// Level IDs up to this value load their own scene; higher IDs all load this build index.
    /// </summary>
    private const int endlessLevelID = 31;

    [Header("Levels")]
    public List<LevelData> levelDataList = new List<LevelData>();
    [SerializeField]
    private int levelsInTotal = 1;
    [SerializeField]
    private int firstLevelID = 1;
    [SerializeField]
    private int lastLevelID = 1;

    public LevelData currentLevel;

    [Header("Stages")]
    public List<StageAssset> stageAssets = new List<StageAssset>();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        
        DontDestroyOnLoad(gameObject);

        // Stages load first because each level draws its stage indices from stageAssets.Count.
        LoadStages();
        LoadLevelData();
    }

    private void LoadLevelData()
    {
        for(int i = 0; i < levelsInTotal; i++)
        {
            int newLevelID = i+1;
            // For example, with firstLevelID 1, level 1 uses build index 1, since LoadMenu treats
            // index 0 as the menu.
            int newSceneID = i + firstLevelID;

            int newStars = PlayerPrefs.GetInt("level"+newLevelID+"stars",0);
            // The first level is always unlocked, whatever is stored.
            bool newIsUnlocked = (i == 0 || PlayerPrefs.GetInt("level"+newLevelID+"isUnlocked",0) == 1) ;

            LevelData newData = new LevelData(newLevelID, newSceneID, newStars, newIsUnlocked);
            for(int x = 0; x <3; x++)
            {
                // Drawn again on every launch and never saved; with no stages, Random.Range(0,0)
                // gives 0.
                newData.LevelStagesIDs[x] = Random.Range(0,stageAssets.Count);
            }

            levelDataList.Add(newData);
        }

        // Defaults to 1 when nothing has been saved.
        lastLevelID = PlayerPrefs.GetInt("lastLevel",1);
    }

    private void LoadStages()
    {
        GameObject[] prefabsList = Resources.LoadAll<GameObject>("Stages");

        for(int i = 0; i < prefabsList.Length; i++)
        {
            StageAssset newAsset = new StageAssset(i, prefabsList[i]);
            stageAssets.Add(newAsset);
        }
    }

    public void SaveProgress(int stars)
    {
        // Keeps the best result, so a replay with fewer stars does not lower it.
        if(currentLevel.stars < stars) currentLevel.stars = stars;
        currentLevel.Save();

        // For example, finishing level 5 of 30 sets 6, while finishing level 30 stays at 30
        // because of the Min.
        lastLevelID = Mathf.Min(currentLevel.levelID + 1, levelDataList.Count);
        PlayerPrefs.SetInt("lastLevel", lastLevelID);

        // lastLevelID is 1-based, hence the -1 to get the list index.
        levelDataList[lastLevelID-1].isUnlocked = true;
        levelDataList[lastLevelID-1].Save();
    }

    public void LoadLastLevel()
    {
        LoadLevelID(lastLevelID);
    }

    public void LoadLevelID(int id)
    {
        currentLevel = levelDataList[id-1];

        // For example, with 40 levels, id 40 loads build index 31 instead of its own sceneID.
        if(id <= endlessLevelID) SceneManager.LoadScene(levelDataList[id-1].sceneID);
        else SceneManager.LoadScene(endlessLevelID);
    }

    public void LoadMenu()
    {
        currentLevel = null;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Picks uniformly from all loaded stages; this throws if none were loaded.
    /// </summary>
    public GameObject GetStage(int stageID)
    {
        return stageAssets[Random.Range(0, stageAssets.Count)].prefab;
    }

    /// <summary>
    /// Save writes the same keys that LoadLevelData reads, so both must change together.
    /// </summary>
    [System.Serializable]
    public class LevelData
    {
        public int levelID = 1;
        public int sceneID = 1;

        public int[] LevelStagesIDs = new int[3];

        public int stars = 0;
        public bool isUnlocked = false;


        public LevelData(int newLevelID, int newSceneID, int newStars, bool newIsUnlocked)
        {
            levelID = newLevelID;
            sceneID = newSceneID;
            stars = newStars;
            isUnlocked = newIsUnlocked;
        }

        public void Save()
        {
            PlayerPrefs.SetInt("level"+levelID+"stars", stars);
            PlayerPrefs.SetInt("level"+levelID+"isUnlocked", isUnlocked ? 1 : 0);
        }
    }

    [System.Serializable]
    public class StageAssset
    {
        public int ID;
        public GameObject prefab;
        /// <summary>
        /// Range and Tooltip affect only the Inspector; nothing clamps the value in code.
        /// </summary>
        [Tooltip("0 - very easy, 1 - very dificult"),Range(0f,1f)]
        public float dificulty = 0.5f;

        public StageAssset(int newID, GameObject newPrefab)
        {
            // Indices at or above 31 all share ID 31.
            if(newID < endlessLevelID) ID = newID;
            else ID = endlessLevelID;
            
            prefab = newPrefab;
        }
    }
}
