/*
 * Moves this GameObject along the named iTween path, restarting every particleTimeThreshold
 * seconds, and each frame passes particlePathTransforms by index to pathToEdit.SetPath.
 */
using UnityEngine;

public class ParticleFollowPath : MonoBehaviour
{
    public float particleTimeThreshold = 1f;
    public string pathName;
    public float particleTimer;
    private int counter = 0;

    public Transform[] particlePathTransforms;
    public Vector3[] pathVectors;

    public iTweenPath pathToEdit;

    void Start()
    {
        TellParticleToFollowPath();
        EditPath();
    }

    // Update is called once per frame
    void Update()
    {
        EditPath();
        // Advances only while at or below the threshold; reaching it resets to 0 and starts a new
        // MoveTo lasting the threshold.
        if (particleTimer <= particleTimeThreshold)
        {
            particleTimer = particleTimer + Time.deltaTime;
            if (particleTimer >= particleTimeThreshold)
            {
                particleTimer = 0;
                TellParticleToFollowPath();
            }
        }
    }

    void EditPath()
    {
        pathVectors = iTweenPath.GetPath(pathName);

        foreach (var vector in pathVectors)
        {
            // Runs once per path point, so particlePathTransforms needs at least that many
            // entries.
            pathToEdit.SetPath(counter, particlePathTransforms[counter]);
            counter++;
        }
        counter = 0;

    }

    void TellParticleToFollowPath()
    {

        iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath(pathName), "easetype", iTween.EaseType.easeInOutSine, "time", particleTimeThreshold));
    }

}
