/*
 * Keeps a running integer score that add, reduce and reset events change, rewriting the Text after
 * each change. It hides or shows that Text on menu toggle, and looks up the event master by object
 * name when enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Score : MonoBehaviour
{
    //Reference to the Text UI object
    public Text gameScoreText;

    /// <summary>
    /// Starts at 0 and has no lower bound, so ReduceScore can take it below zero; the Text is not
    /// written until the first event arrives.
    /// </summary>
    private int score;

    //Reference to the Game Event Master
    private GameEvent_Master gameEventMaster;

    private void SetInitialReferences()
    {
        // If no object is named GameEventObject, Find returns null and this throws, so none of the
        // events get subscribed.
        gameEventMaster = GameObject.Find("GameEventObject").GetComponent<GameEvent_Master>();
    }

    private void OnEnable()
    {
        SetInitialReferences();
        gameEventMaster.PlayerAddScore += AddScore;
        gameEventMaster.PlayerReduceScore += ReduceScore;
        gameEventMaster.PlayerResetScoreEvent += ResetScore;
        gameEventMaster.MenuToggleInputEvent += ToggleGameUI;
    }

    private void OnDisable()
    {
        gameEventMaster.PlayerAddScore -= AddScore;
        gameEventMaster.PlayerReduceScore -= ReduceScore;
        gameEventMaster.PlayerResetScoreEvent -= ResetScore;
        gameEventMaster.MenuToggleInputEvent -= ToggleGameUI;
    }


    //Adds an amount to the Score
    private void AddScore(int value)
    {
        score += value;
        DisplayScore();
    }

    //Reduces the players Score
    private void ReduceScore(int value)
    {
        score -= value;
        DisplayScore();
    }

    //Resets the player Score to 0
    private void ResetScore()
    {
        score = 0;
        DisplayScore();
    }
  
    //Displays the score to the UI text object
    private void DisplayScore()
    {
        gameScoreText.text = score.ToString();
    }

    //Toggles the visibility of this UI object on the screen
    private void ToggleGameUI(bool value)
    {
        if (value)
        {
            gameScoreText.enabled = true;
        }
        else
        {
            gameScoreText.enabled = false;
        }

    }

}
