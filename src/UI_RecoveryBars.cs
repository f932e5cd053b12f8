/*
 * Shows up to three recovery-charge markers, driven by events from a GameEvent_Master fetched from
 * an assigned object. OnEnable fetches the master and subscribes, so OnDisable and Start both rely
 * on it having run first. The charge event does two things: the maximum sets how many markers are
 * visible, and the current count sets how many are lit white rather than spent grey. The menu
 * toggle hides every marker, or shows them again using the master's stored maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_RecoveryBars : MonoBehaviour
{
    //Recovery Charge Images
    public Image recoveryBar1;
    public Image recoveryBar2;
    public Image recoveryBar3;

    //Reference to the Game Event Master
    public GameObject gameEventObject;
    /// <summary>
    /// Set in OnEnable; every handler and the unsubscribes in OnDisable dereference it.
    /// </summary>
    private GameEvent_Master gameEventMaster;

    private void SetInitialReferences()
    {
         // If gameEventObject is unassigned this throws; if it has no GameEvent_Master the result
         // is null and the subscriptions below throw instead.
         gameEventMaster = gameEventObject.GetComponent<GameEvent_Master>();
    }

    private void OnEnable()
    {
        SetInitialReferences();
        gameEventMaster.PlayerSetRecoveryBarEvent += SetRecoveryBarValue;
        gameEventMaster.MenuToggleInputEvent += ToggleGameUI;
    }

    private void OnDisable()
    {
        gameEventMaster.PlayerSetRecoveryBarEvent -= SetRecoveryBarValue;
        gameEventMaster.MenuToggleInputEvent -= ToggleGameUI;
    }

    private void Start()
    {
        // Unity calls OnEnable before Start, so gameEventMaster is already set when ToggleGameUI
        // reads its maxRecoveryCharges.
        ToggleGameUI(true);
    }

    //Sets the value of the UI Recovery Charge bar images
    private void SetRecoveryBarValue(int curValue, int maxValue)
    {
        // Visibility comes from maxValue alone, and any value outside 0 to 3 falls to default and
        // leaves the markers as they were; maxValue 2 shows markers one and two and hides three.
        switch (maxValue)
        {
            case 0:
                recoveryBar1.enabled = false;
                recoveryBar2.enabled = false;
                recoveryBar3.enabled = false;
                break;
            case 1:
                recoveryBar1.enabled = true;
                recoveryBar2.enabled = false;
                recoveryBar3.enabled = false;
                break;
            case 2:
                recoveryBar1.enabled = true;
                recoveryBar2.enabled = true;
                recoveryBar3.enabled = false;
                break;
            case 3:
                recoveryBar1.enabled = true;
                recoveryBar2.enabled = true;
                recoveryBar3.enabled = true;
                break;
            default:
                break;
        }

        // Colour is set independently of visibility, so a hidden marker can still turn white;
        // curValue 1 with maxValue 3 gives one white marker and two grey.
        switch (curValue)
        {
            case 0:
                recoveryBar1.color = Color.grey;
                recoveryBar2.color = Color.grey;
                recoveryBar3.color = Color.grey;
                break;
            case 1:
                recoveryBar1.color = Color.white;
                recoveryBar2.color = Color.grey;
                recoveryBar3.color = Color.grey;
                break;
            case 2:
                recoveryBar1.color = Color.white;
                recoveryBar2.color = Color.white;
                recoveryBar3.color = Color.grey;
                break;
            case 3:
                recoveryBar1.color = Color.white;
                recoveryBar2.color = Color.white;
                recoveryBar3.color = Color.white;
                break;
            default:
                break;
        }
    }

    //Toggles the visibility of this UI object on the screen
    private void ToggleGameUI(bool value)
    {
        if (value)
        {
            // Showing reapplies only the visible count, read from the master rather than from the
            // last event, and leaves colours as they were.
            switch (gameEventMaster.maxRecoveryCharges)
            {
                case 0:
                    recoveryBar1.enabled = false;
                    recoveryBar2.enabled = false;
                    recoveryBar3.enabled = false;
                    break;
                case 1:
                    recoveryBar1.enabled = true;
                    recoveryBar2.enabled = false;
                    recoveryBar3.enabled = false;
                    break;
                case 2:
                    recoveryBar1.enabled = true;
                    recoveryBar2.enabled = true;
                    recoveryBar3.enabled = false;
                    break;
                case 3:
                    recoveryBar1.enabled = true;
                    recoveryBar2.enabled = true;
                    recoveryBar3.enabled = true;
                    break;
                default:
                    break;
            }
        }
        else
        {
            recoveryBar1.enabled = false;
            recoveryBar2.enabled = false;
            recoveryBar3.enabled = false;
        }
    }
}
