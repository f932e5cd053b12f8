/*
 * Damages enemies that enter a trigger collider on the fighter, using the punchDamage value that
 * Punch.SetDamage copies in. The BoxCollider is switched off on each enable and is switched only
 * by Player_Master's attack-collider toggle event. Each Enemy that enters gets ProcessDamage and a
 * knockdown count when those components exist.
 */
using UnityEngine;

public class PunchDamage : MonoBehaviour
{
    public int punchDamage;
    private BoxCollider attackCollider;
    private Player_Master playerMaster;

    void SetInitialReferences()
    {
        playerMaster = GetComponentInParent<Player_Master>();

        attackCollider = GetComponent<BoxCollider>();

        // Starts disabled, so nothing is hit until the toggle event turns it on.
        ToggleAttackCollider(false);
    }

    private void OnEnable()
    {
        SetInitialReferences();
        playerMaster.PlayerAttackColliderToggleEvent += ToggleAttackCollider;
    }

    private void OnDisable()
    {
        playerMaster.PlayerAttackColliderToggleEvent -= ToggleAttackCollider;
    }
    private void ToggleAttackCollider(bool value)
    {
        attackCollider.enabled = value;
    }

    private void OnTriggerEnter(Collider collider)
    {
        
       // Damage is dealt once per entering collider, so an enemy that stays inside is not hit
       // again until it leaves and re-enters.
       if(collider.tag == "Enemy")
        {
            if(collider.transform.CompareTag("Enemy"))
            {
                if (collider.transform.GetComponent<Enemy_TakeDamage>() != null)
                {
                    collider.transform.GetComponent<Enemy_TakeDamage>().ProcessDamage(punchDamage);
                }
                
                if (collider.transform.GetComponentInParent<Enemy_Knockdown>() != null)
                {
                    collider.transform.GetComponentInParent<Enemy_Knockdown>().AddKnockdownCounter();
                }
            }
       }
    }
}
