using UnityEngine;

public class RotateSkybox : MonoBehaviour
{
    float rotationSpeed=1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
