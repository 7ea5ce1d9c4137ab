/*
 * Menu scene controller. The uis panel shows only the first time a Menu wakes in a session,
 * because timesOpened is static and survives scene loads, and Start hides it after 2 seconds.
 * Start also builds one holder per level from LevelManager and one per candy set from
 * CandySetManager.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    [Header("Levels")]
    [SerializeField]
    private GameObject levelHolderPrefab;
    [SerializeField]
    private Transform levelHolderPanel;

    [Header("Candy Shop")]
    [SerializeField]
    private GameObject setHolderPrefab;
    [SerializeField]
    private Transform setPanel;
    
    public GameObject uis;

    public static int timesOpened = 0;

    void Awake()
    {
        if (timesOpened == 0)
        {
            uis.SetActive(true);
        }
        else
        {
            uis.SetActive(false);
        }
        timesOpened++;
    }

    public void closePanel()
    {
        uis.SetActive(false);
    }
    void Start()
    {
        // Invoke looks the method up by name, so renaming closePanel silently stops the panel from
        // closing.
        Invoke("closePanel",2);
        
        foreach(var data in LevelManager.instance.levelDataList)
        {
            Instantiate(levelHolderPrefab,levelHolderPanel).GetComponent<UILevelHolder>().SetData(data);
        }

        CreateSetHolders();
    }

    private void CreateSetHolders()
    {
        // The shop is optional; without both references, no set holders are built.
        if(setPanel == null || setHolderPrefab == null) return;

        foreach(var set in CandySetManager.instance.sets)
        {
            Instantiate(setHolderPrefab,setPanel).GetComponent<UISkinSetHolder>().SetCandySet(set);
        }
    }

    public void StartGame()
    {
        // Continues from the level that SaveProgress last stored.
        LevelManager.instance.LoadLastLevel();

    }


    public void UnlockRandomSet()
    {
        CandySetManager.instance.UnlockRandomSet();
    }
}
