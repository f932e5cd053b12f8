/*
 * Sets the attached Rigidbody's centre of mass to the inspector value each time the component is
 * enabled; it needs a Rigidbody on this object.
 */
using UnityEngine;

public class RotationClamper : MonoBehaviour
{
    public float eulerAngleX;
    public float eulerAngleZ;
    public Vector3 centerOfMass;
    private Rigidbody rb;

    private void SetInitialReferences()
    {
        rb = GetComponent<Rigidbody>();
        rb.centerOfMass = centerOfMass;
    }
    private void OnEnable()
    {
        SetInitialReferences();
    }

    private void OnDisable()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
