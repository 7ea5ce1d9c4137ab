/*
 * Declares a win when every child CheckMark stays occupied for winTimer seconds. Each mark calls
 * Check when its overlap changes, which sets IsFull. Update accumulates time while IsFull, resets
 * it to 0 on any gap, and reports progress to the UI timer every frame.
 */
using UnityEngine;

public class CheckLine : MonoBehaviour
{
    [SerializeField]
    private float winTimer = 3;

    private float timer;

    private bool IsFull;

    private CheckMark[] checkMarks;

    void Awake()
    {
        checkMarks = GetComponentsInChildren<CheckMark>();
    }

    void Update()
    {
        if(IsFull)
        {
            timer+=Time.deltaTime;

            if (timer >= winTimer)
            {
                GameManager.instance.StageComplete();

                // Disabling stops Update, so StageComplete fires once.
                this.enabled = false;
            }
        }
        else
        {
            timer = 0;
        }

        UIManager.instance.uITimer.SetTime(timer,winTimer);
        
    }

    public void Check()
    {
        // With no child marks the loop never runs, so the line counts as full.
        bool isHolding = true;

        foreach(var ch in checkMarks)
        {
            if(!ch.active) isHolding = false;
        }

        IsFull = isHolding;
    }
}
