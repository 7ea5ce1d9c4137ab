/*
 * Scene-wide UI controller reached through the static instance. It switches between the HUD,
 * revive, win and lost panels so that only one is visible, fills the win panel and HUD from the
 * game manager's level and stars, and keeps a row of stage markers. InitLevelProgress must run
 * before CurrentStage is set, because the setter indexes the marker list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;

    [SerializeField] Text currentLevelTextWin;
    [SerializeField] UIStars starsWin;

    [Header("Level progress"),SerializeField] Text currentLevelTextHUD;
    [SerializeField] Transform levelProgressPanel;
    [SerializeField] UILevel levelPrefab;

    public UIStars stars;
    public UITimer uITimer;

    [Header("Panels")]
    [SerializeField] GameObject HUDPanel;
    [SerializeField] GameObject revivePanel, winPanel, lostPanel;
    int currentStage;

    List<UILevel> stageUIList = new List<UILevel>();
    void Awake()
    {
        // Every Awake overwrites the instance, so the last UIManager to wake wins.
        instance = this;
    }

    void SetStageNumber()
    {
        for (int i = 0; i < stageUIList.Count; i++)
        {
            stageUIList[i].SetLevel(i + 1);
        }
    }

    public void InitLevelProgress(int stages)
    {
        // Grows by instantiating markers under the progress panel, or shrinks by destroying
        // markers from the front, until the count matches; then all markers are renumbered from 1.
        // Example: 5 existing markers and 3 stages removes two and labels the rest 1, 2, 3.
        if (stageUIList.Count < stages)
        {
            while (stageUIList.Count < stages)
            {
                stageUIList.Add(Instantiate(levelPrefab.gameObject, levelProgressPanel).GetComponent<UILevel>());
            }
        }
        else if (stageUIList.Count > stages)
        {
            while (stageUIList.Count > stages)
            {
                var first = stageUIList[0];
                stageUIList.RemoveAt(0);
                Destroy(first.gameObject);
            }
        }

        SetStageNumber();
    }

    public int CurrentStage
    {
        get
        {
            return currentStage;
        }
        set
        {
            currentStage = value;

            // Values above the marker count throw in this first loop. The final loop then sets
            // every marker, so with value 2 and 4 markers: markers 0 and 1 are completed, 2 is
            // active and 3 is inactive.
            for (int i = 0; i < currentStage; i++)
            {
                stageUIList[i].state = UILevel.State.completed;
            }

            if (currentStage < stageUIList.Count)
            {
                stageUIList[currentStage].state = UILevel.State.active;
            }

            for (int i = 0; i < stageUIList.Count; i++)
            {
                if (i < currentStage)
                {
                    stageUIList[i].state = UILevel.State.completed;
                }
                else if (i == currentStage)
                {
                    stageUIList[i].state = UILevel.State.active;
                }
                else
                {
                    stageUIList[i].state = UILevel.State.inactive;
                }
            }
        }
    }

    public void ShowRevivePanel()
    {
        HUDPanel.SetActive(false);
        revivePanel.SetActive(true);
        winPanel.SetActive(false);
        lostPanel.SetActive(false);
    }

    public void ShowWinPanel()
    {
        HUDPanel.SetActive(false);
        revivePanel.SetActive(false);
        winPanel.SetActive(true);
        lostPanel.SetActive(false);

        currentLevelTextWin.text = GameManager.instance.level.ToString();
        starsWin.SetActiveStars(GameManager.instance.Stars);
    }

    /// <summary>
    /// Shows the same panel and values as ShowWinPanel.
    /// </summary>
    public void ShowRewardWinPanel()
    {
        HUDPanel.SetActive(false);
        revivePanel.SetActive(false);
        winPanel.SetActive(true);
        lostPanel.SetActive(false);

        currentLevelTextWin.text = GameManager.instance.level.ToString();
        starsWin.SetActiveStars(GameManager.instance.Stars);
    }

    public void ShowLostPanel()
    {
        HUDPanel.SetActive(false);
        revivePanel.SetActive(false);
        winPanel.SetActive(false);
        lostPanel.SetActive(true);
    }

    public void ShowHUD()
    {
        HUDPanel.SetActive(true);
        revivePanel.SetActive(false);
        winPanel.SetActive(false);
        lostPanel.SetActive(false);

        // Builds the label as the fixed prefix, a space, then the level number.
        currentLevelTextHUD.text = "关卡 " + GameManager.instance.level;
    }
}
