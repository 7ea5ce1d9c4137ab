/*
 * One stage marker in the level progress bar: SetLevel shows its number, and the state property
 * tints its background by stage status.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevel : MonoBehaviour
{
    [SerializeField] Image bgImage;
    [SerializeField] Text levelText;
    [Space]
    [SerializeField] Color inactiveColor;
    [SerializeField] Color activeColor,completedColor;
    State _state;
    

    /// <summary>
    /// Write-only: there is no getter, so the current state cannot be read back from outside.
    /// </summary>
    public State state
    {
        set
        {
            _state = value;

            switch (_state)
            {
                case State.active:
                    bgImage.color = activeColor;
                    break;

                case State.inactive:
                    bgImage.color = inactiveColor;
                    break;

                case State.completed:
                    bgImage.color = completedColor;
                    break;
            }
        }
    }

    public void SetLevel(int level)
    {
        levelText.text = level.ToString();
    }

    public enum State
    {
        inactive, active, completed
    }
}
