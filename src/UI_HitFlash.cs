/*
 * Flashes a red overlay when the player takes damage and fades its alpha from 1 to 0.
 * PlayerTakesDamageEvent starts the fade by recording the time. Update then recomputes the alpha
 * each frame until CurrentColor reports that the fade is complete.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_HitFlash : MonoBehaviour
{

    public GameObject playerObject;
    Player_Master playerMaster;
    public Image hitFlashImage;
    int startColor = 1;
    int endColor = 0;
    float lerpTime = 1f;
    bool isColorLerping;
    float startTime;
    public float percentageCompleted;
    public float result;
    public int roundResult;

    void SetInitialReferences()
    {
        // Finds the object tagged Player and listens to its Player_Master; any inspector value in
        // playerObject is overwritten.
        playerObject = GameObject.FindGameObjectWithTag("Player");
        playerMaster = playerObject.GetComponent<Player_Master>();
    }

    void OnEnable()
    {
        SetInitialReferences();
        playerMaster.PlayerTakesDamageEvent += StartLerping;
    }

    void OnDisable()
    {
        playerMaster.PlayerTakesDamageEvent -= StartLerping;
    }

    void StartLerping(int dummy)
    {
        isColorLerping = true;
        // A new hit restarts the fade from full alpha.
        startTime = Time.time;
    }

    void Update()
    {
        if (isColorLerping == true)
        {
            // The fade lasts 0.5 seconds, passed here rather than taken from the lerpTime field.
            CurrentColor(startColor, endColor, startTime, .5f);
            hitFlashImage.color = new Color(255, 0, 0, result);
        }
    }

    public void CurrentColor(int start, int end, float timeStartedLerping, float lerpTime)
    {
        float timeSinceStarted = Time.time - timeStartedLerping;
        // Example: 0.2 seconds after a hit, 0.2 / 0.5 = 0.4, so the alpha is 0.6. Mathf.Lerp
        // clamps values past 1, so the last frame sets the alpha to 0 before lerping stops.
        percentageCompleted = timeSinceStarted / lerpTime;
        result = Mathf.Lerp(start, end, percentageCompleted);
        if (percentageCompleted >= 1f)
        {
            isColorLerping = false;
            percentageCompleted = 0f;
        }
    }

    

}
