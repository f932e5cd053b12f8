/*
 * Downloads the leaderboard once when the scene starts and writes up to ten rows into fixed Text
 * slots. Start runs as a coroutine, so the table fills only after the download has finished. The
 * reply is split on ';' into records, each a run of Key:value pairs joined by '|'. Every row
 * method pulls out the name and score with GetDataValue and turns the class number and the time in
 * seconds into display text. Rows without a record keep whatever text their slot already had.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DataLoader : MonoBehaviour
{
    // array to store scores names + class + score.
    public string[] scores;

    // Text variables for each score slot. 
    public Text scoreTextOne;
    public Text scoreTextTwo;
    public Text scoreTextThree;
    public Text scoreTextFour;
    public Text scoreTextFive;
    public Text scoreTextSix;
    public Text scoreTextSeven;
    public Text scoreTextEight;
    public Text scoreTextNine;
    public Text scoreTextTen;

    // How many scores are there/are being pulled from the database.
    private int counter;

    // The url where the php script is located that gives the scores.
    public string ScoresDataURL = "https://scores-server.example/ScoresData.php";

    // Starts the coroutine to load data.
    IEnumerator Start()
    {
        // www takes version of the users info from the triggers website.
        WWW scoresData = new WWW(ScoresDataURL);

        // Once the script on the webpage is done. Start this function.
        yield return scoresData;

        // Gets data of userInfo from the shared website.
        string scoreDataString = scoresData.text;

        // Splits string into pieces after each ;
        scores = scoreDataString.Split(';');

        // Example of incoming data
        // Name:PlayerA|Class:1|Score:469;Name:PlayerB|Class:2|Score:261; ... etc

        FillScoreTextBoxes();
    }

    /// <summary>
    /// Each row is filled on its own, so a short reply leaves the later rows untouched and does not
    /// stop the earlier ones.
    /// </summary>
    void FillScoreTextBoxes()
    {
        FillScoreTextBoxOne();
        FillScoreTextBoxTwo();
        FillScoreTextBoxThree();
        FillScoreTextBoxFour();
        FillScoreTextBoxFive();

        FillScoreTextBoxSix();
        FillScoreTextBoxSeven();
        FillScoreTextBoxEight();
        FillScoreTextBoxNine();
        FillScoreTextBoxTen();
    }

    void FillScoreTextBoxOne()
    {
        // Row n is filled only when the split gave at least n+1 pieces: "A;B;" splits into "A",
        // "B" and an empty last piece, so rows one and two fill, while an empty reply gives one
        // empty piece and fills none.
        if (scores.Length - 1 >= 1)
        {
            if (scores[0] != null)
            {
                // Row text is rank, name, class name, score and mm : ss time, separated by runs of
                // spaces, e.g. "1    PlayerA      Fighter       469      02 : 15".
                scoreTextOne.text = "1    " + GetDataValue(scores[0], "Name:") + "      " + ChangeClassFormat(0) + "       " + GetDataValue(scores[0], "Score:") + "      " + ChangeTimeFormat(0);
            }
        }
    }

    void FillScoreTextBoxTwo()
    {
        if (scores.Length - 1 >= 2)
        {
            if (scores[1] != null)
            {
                scoreTextTwo.text = "2    " + GetDataValue(scores[1], "Name:") + "      " + ChangeClassFormat(1) + "       " + GetDataValue(scores[1], "Score:") + "      " + ChangeTimeFormat(1);
            }
        }
    }

    void FillScoreTextBoxThree()
    {
        if (scores.Length - 1 >= 3)
        {
            if (scores[2] != null)
            {
                scoreTextThree.text = "3    " + GetDataValue(scores[2], "Name:") + "      " + ChangeClassFormat(2) + "       " + GetDataValue(scores[2], "Score:") + "      " + ChangeTimeFormat(2);
            }
        }
    }

    void FillScoreTextBoxFour()
    {
        if (scores.Length - 1 >= 4)
        {
            if (scores[3] != null)
            {
                scoreTextFour.text = "4    " + GetDataValue(scores[3], "Name:") + "      " + ChangeClassFormat(3) + "       " + GetDataValue(scores[3], "Score:") + "      " + ChangeTimeFormat(3);
            }
        }
    }

    void FillScoreTextBoxFive()
    {
        if (scores.Length - 1 >= 5)
        {
            if (scores[4] != null)
            {
                scoreTextFive.text = "5    " + GetDataValue(scores[4], "Name:") + "      " + ChangeClassFormat(4) + "       " + GetDataValue(scores[4], "Score:") + "      " + ChangeTimeFormat(4);
            }
        }
    }

    void FillScoreTextBoxSix()
    {
        if (scores.Length - 1 >= 6)
        {
            if (scores[5] != null)
            {
                scoreTextSix.text = "6    " + GetDataValue(scores[5], "Name:") + "      " + ChangeClassFormat(5) + "       " + GetDataValue(scores[5], "Score:") + "      " + ChangeTimeFormat(5);
            }
        }
    }

    void FillScoreTextBoxSeven()
    {
        if (scores.Length - 1 >= 7)
        {
            if (scores[6] != null)
            {
                scoreTextSeven.text = "7    " + GetDataValue(scores[6], "Name:") + "      " + ChangeClassFormat(6) + "       " + GetDataValue(scores[6], "Score:") + "      " + ChangeTimeFormat(6);
            }
        }
    }

    void FillScoreTextBoxEight()
    {
        if (scores.Length - 1 >= 8)
        {
            if (scores[7] != null)
            {
                scoreTextEight.text = "8    " + GetDataValue(scores[7], "Name:") + "      " + ChangeClassFormat(7) + "       " + GetDataValue(scores[7], "Score:") + "      " + ChangeTimeFormat(7);
            }
        }
    }

    void FillScoreTextBoxNine()
    {
        if (scores.Length - 1 >= 9)
        {
            if (scores[8] != null)
            {
                scoreTextNine.text = "9    " + GetDataValue(scores[8], "Name:") + "      " + ChangeClassFormat(8) + "       " + GetDataValue(scores[8], "Score:") + "      " + ChangeTimeFormat(8);
            }
        }
    }

    void FillScoreTextBoxTen()
    {
        if (scores.Length - 1 >= 10)
        {
            if (scores[9] != null)
            {
                scoreTextTen.text = "10    " + GetDataValue(scores[9], "Name:") + "      " + ChangeClassFormat(9) + "       " + GetDataValue(scores[9], "Score:") + "      " + ChangeTimeFormat(9);
            }
        }
    }

    string GetDataValue(string data, string key)
    {
        // Takes the text after the first occurrence of the key and cuts it at the next '|': in
        // "Name:PlayerA|Class:1|Score:469", "Score:" gives "469" and "Name:" gives "PlayerA". The
        // last pair of a record has no '|' after it and runs to the end of the piece.
        string value = data.Substring(data.IndexOf(key) + key.Length);
        if (value.Contains("|"))
        {
            value = value.Remove(value.IndexOf("|"));
        }
        return value;
    }

    string ChangeTimeFormat(int index)
    {
        int seconds;
        string secTwo;
        string minTwo;
        int totalMin = 0;
        // int.Parse throws a FormatException if the Time value is not a whole number, and the
        // exception stops the remaining rows from being filled.
        seconds = int.Parse(GetDataValue(scores[index], "Time:"));

        // Takes 60 off per whole minute: 135 seconds runs the loop twice, leaving 15 seconds and 2
        // minutes; under 60 the loop does not run.
        for (int i = seconds; i >= 60; i -= 60)
        {
            seconds -= 60;
            totalMin++;
        }

        // Both parts are padded to two digits, so 135 seconds shows as "02 : 15"; 100 minutes or
        // more shows three digits.
        if (seconds <= 9)
        {
            secTwo = "0" + seconds;
        }
        else
        {
            secTwo = "" + seconds;
        }

        if (totalMin <= 9)
        {
            minTwo = "0" + totalMin;
        }
        else
        {
            minTwo = "" + totalMin;
        }
        return minTwo + " : " + secTwo;
    }

    string ChangeClassFormat(int index)
    {
        // Maps 1 to Fighter, 2 to Caster, 3 to Hunter and any other number to an empty string; a
        // non-numeric value makes int.Parse throw.
        int classNumber = int.Parse(GetDataValue(scores[index], "Class:"));

        if (classNumber == 1)
        {
            return "Fighter";
        }
        else if (classNumber == 2)
        {
            return "Caster";
        }
        else if (classNumber == 3)
        {
            return "Hunter";
        }
        else
        {
            return "";
        }

    }
}
