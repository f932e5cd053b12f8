/*
 * Posts one finished run to the leaderboard server as four form fields, NamePost, ClassPost,
 * ScorePost and TimePost, then waits for the reply and logs the status code and any error. After
 * that it loads the first scene in the build. The scene load happens whether or not the post
 * succeeded, so a failed upload shows only in the log.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class DataInserter : MonoBehaviour
{
    public string nameName;
    public string className;
    public string score;
    public string timeScore;

    // The url where the php script is located to create new users.
    public string CreateUserURL = "https://scores-server.example/InsertUser.php";


    // Creates a new user that gets stored in the database.
    public IEnumerator CreateUser(string usernameValue, string classNameValue, string scoreValue, string timeScoreValue)
    {
        // Keys and values to be passed to the script
        // This is what is going to be passed to the script
        var verifyinfo = new System.Collections.Generic.List<IMultipartFormSection>();
        verifyinfo.Add(new MultipartFormDataSection("NamePost", usernameValue));
        verifyinfo.Add(new MultipartFormDataSection("ClassPost", classNameValue));
        verifyinfo.Add(new MultipartFormDataSection("ScorePost", scoreValue));
        verifyinfo.Add(new MultipartFormDataSection("TimePost", timeScoreValue));

        // Creates a instance of the keys and able to add fields.
        WWWForm formValues = new WWWForm();
        formValues.AddField("NamePost", usernameValue);
        formValues.AddField("ClassPost", classNameValue);
        formValues.AddField("ScorePost", scoreValue);
        formValues.AddField("TimePost", timeScoreValue);
        // Converts the info to a string type.
        System.Text.Encoding.UTF8.GetBytes(verifyinfo.ToString());

        // www is going to be used so that it will save the sent information.
        // as well as provide a result if it worked.
        UnityWebRequest www;
        // CreateUser is an iterator, so this request is built and sent only when the caller runs
        // it as a coroutine, for example with StartCoroutine; a plain call does nothing.
        www = UnityWebRequest.Post(CreateUserURL, formValues);
        // Un-Chunk values
        www.chunkedTransfer = false;
        // Sends the body at once without the Expect: 100-continue handshake; together with the
        // line above, the body goes with a fixed length rather than in chunks.
        www.useHttpContinue = false;

        // Wait for a response.
        yield return www.SendWebRequest();

        Debug.Log(www.responseCode);

        // Checks if there is a network or HTTP error if so it logs it.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log(www.error);
        }

        SceneManager.LoadScene(0);
    }
}
