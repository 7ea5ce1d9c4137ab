/*
 * Runs one level of three stages. Start reads the current level from LevelManager, sets up the HUD
 * with three stars and places the first stage; each StageComplete places the next stage 50 units
 * further right. When the third stage is done, the stars left are saved and the win panel is
 * shown. The Stars setter drives the HUD, and at 0 it stops spawning and offers a revive. Revive
 * and SkipLevel request a rewarded ad, and ReviveCompleted and HandleSkipLevel act only on a
 * completed one. The static instance is set in Awake.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [SerializeField]
    private Player player;
    [SerializeField]
    private CameraController cameraController;

    private const int stagesInLevel = 3;
    // The stages stand in the frames that CameraController draws: x 0, 50 and 100.
    private const float stageDistance = 50;

    public int level;

    private int stars;
    private int currentStage;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // LevelManager's currentLevel must be set before a level scene starts.
        level = LevelManager.instance.currentLevel.levelID;

        UIManager.instance.InitLevelProgress(stagesInLevel);
        UIManager.instance.CurrentStage = 0;
        // Set through the setter, so the HUD lights all three stars.
        Stars = 3;
        UIManager.instance.ShowHUD();

        PlaceStage();
    }

    /// <summary>
    /// Lights that many stars on the HUD; reaching 0 loses the level and offers a revive.
    /// </summary>
    public int Stars
    {
        get
        {
            return stars;
        }
        set
        {
            stars = value;
            UIManager.instance.stars.SetActiveStars(stars);

            if (stars == 0)
            {
                player.StopSpawning();
                UIManager.instance.uITimer.Hide();
                SoundManager.instance.Lost();
                UIManager.instance.ShowRevivePanel();
                WLSDKManager.Instance.ShowFullReward(Constants.FULLAD_FAILED_AD_POSTION, null, 0);
            }
        }
    }

    private void PlaceStage()
    {
        // Stage 0 goes to x 0, stage 1 to 50 and stage 2 to 100.
        Vector3 position = new Vector3(currentStage * stageDistance, 0, 0);
        // The level's stage list is indexed by stage number, so it needs an entry for each of the
        // three stages.
        GameObject stagePrefab = LevelManager.instance.GetStage(LevelManager.instance.currentLevel.LevelStagesIDs[currentStage]);
        GameObject stage = Instantiate(stagePrefab, position, Quaternion.identity);

        cameraController.SetTarget(position);
        player.SetSpawners(stage.GetComponentsInChildren<Spawner>());
    }

    public void StageComplete()
    {
        player.StopSpawning();
        SoundManager.instance.StageComplete();

        // Counted before the check: completing the third stage makes it 3, which takes the win
        // path instead of placing another stage.
        currentStage++;
        UIManager.instance.CurrentStage = currentStage;

        if (currentStage < stagesInLevel)
        {
            PlaceStage();
            return;
        }

        SoundManager.instance.Won();
        // Saves the stars left at that moment.
        LevelManager.instance.SaveProgress(Stars);
        UIManager.instance.ShowWinPanel();
        WLSDKManager.Instance.ShowFullReward(Constants.FULLAD_SUCESS_AD_POSTION, null, 1);
    }

    public void Revive()
    {
        // Set before the ad call: 1 here, 2 in SkipLevel.
        WLSDKManager.Instance.AdRewardType = 1;
        WLSDKManager.Instance.ShowReward(Constants.REWARD_LEVEL_AD_POSTION, null);
    }

    public void DeclineRevive()
    {
        UIManager.instance.ShowLostPanel();
    }

    public void SkipLevel()
    {
        WLSDKManager.Instance.AdRewardType = 2;
        WLSDKManager.Instance.ShowReward(Constants.REWARD_LEVEL_AD_POSTION, null);
    }

    public void Restart()
    {
        LevelManager.instance.LoadLevelID(level);
        WLSDKManager.Instance.ShowInterstitial(Constants.INTERT_RESTART_AD_POSTION, null, delegate { });
    }

    public void NextLevel()
    {
        LevelManager.instance.LoadLastLevel();
        WLSDKManager.Instance.ShowInterstitial(Constants.INTERT_LEVELNEXT_AD_POSTION, null, delegate { });
    }

    public void Menu()
    {
        LevelManager.instance.LoadMenu();
    }

    public void ReviveCompleted(bool completed)
    {
        // Nothing happens unless completed is true.
        if (!completed) return;

        // Back to three stars through the setter, which relights the HUD.
        Stars = 3;
        UIManager.instance.ShowHUD();
    }

    public void HandleSkipLevel(bool completed)
    {
        if (!completed) return;

        player.StopSpawning();
        LevelManager.instance.SaveProgress(Stars);
        UIManager.instance.ShowRewardWinPanel();
    }
}
