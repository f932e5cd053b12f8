using UnityEngine;

public class RotateMe : MonoBehaviour
{
    float rotateSpeed;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0f, 0f, 1f);
    }
}
