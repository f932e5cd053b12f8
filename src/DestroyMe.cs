/*
 * Destroys its GameObject destroyTime seconds after it starts, three seconds unless set in the
 * Inspector.
 */
using UnityEngine;

public class DestroyMe : MonoBehaviour
{

    public float destroyTime = 3.0f;
    
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, destroyTime);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
