/*
 * Lets the player pick up and throw an object. Holding turns off its collider, makes its rigidbody
 * kinematic, and parents it to a hold point at a small fixed scale. Throwing restores physics and
 * the original scale and pushes the object toward a target point. A thrown object damages and
 * knocks down each enemy it collides with until it touches something tagged Environment.
 */
using UnityEngine;

public class ThrowableObject : MonoBehaviour
{

    private Transform heldPosition;
    private Vector3 holdingScale = new Vector3(0.0035f, 0.0035f, 0.0035f);
    private Vector3 myScale;

    private Collider myCollider;
    private Rigidbody myRigid;

    public int throwDamage = 0;

    private bool isAbleToDamage; 

    void SetInitialReferences()
    {
        // The scale read on each enable is the one a throw restores.
        myScale = transform.localScale;
        myCollider = GetComponent<Collider>();
        myRigid = GetComponent<Rigidbody>();
    }

    void OnEnable()
    {
        SetInitialReferences();
    }

    void OnDisable()
    {

    }

    void ToggleColliders(bool value)
    {
        if (value == true)
        {
            myCollider.enabled = true;
            myRigid.isKinematic = false;
        } else
        {
            myCollider.enabled = false;
            myRigid.isKinematic = true;
        }
    }

    public void CallPlayerHoldMe(Transform targetPosition, int damageValue)
    {
        ToggleColliders(false);
        // Parenting first, then snapping position and resetting local rotation, makes the object
        // follow the hold point.
        this.transform.SetParent(targetPosition);
        this.transform.position = targetPosition.position;
        this.transform.localScale = holdingScale;
        this.transform.localRotation = Quaternion.identity;
        throwDamage = damageValue;
    }

    public void CallPlayerThrowMe(Vector3 targetPosition)
    {
        ToggleColliders(true);
        this.transform.SetParent(null);
        this.transform.localScale = myScale;
        // The direction is normalised, so the force is always 850 along it: a target 10 units away
        // and one 100 units away get the same push.
        Vector3 thrownDirection = targetPosition - this.transform.position;
        thrownDirection = thrownDirection.normalized;
        isAbleToDamage = true;
        myRigid.AddForce(thrownDirection * 850);
    }

    

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.CompareTag("Enemy"))
        {
            if (isAbleToDamage == true)
            {
                // Both lookups search up from the collided transform, so the enemy or one of its
                // parents needs Enemy_Master and Enemy_Knockdown.
                collision.transform.GetComponentInParent<Enemy_Master>().CallEnemyDeductHealthEvent(throwDamage);
                collision.transform.GetComponentInParent<Enemy_Knockdown>().AddKnockdownCounter();
            }
        }

        if (collision.transform.CompareTag("Environment"))
        {
            // Touching Environment ends damage, so an object lying on the ground does not hurt
            // enemies that bump into it.
            isAbleToDamage = false;
        }
    }

}
