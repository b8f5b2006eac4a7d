/*
 * Pressing E, at most once per cooldown, plays a sound, triggers the attack animation and damages
 * every collider on enemyLayers within attackRange of attackPoint. Each hit is routed by its exact
 * GameObject name to the damage method of that enemy type.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    public Animator animator;

    public Transform attackPoint;
    public float attackRange = 0.75f;
    public int attackDamage = 100;

    public float attackRate = 0.5f;
    private float nextAttackTime = 0f;

    public LayerMask enemyLayers;

    public GameObject TailSound;

    void Update()
    {
        if (Time.time >= nextAttackTime)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                Instantiate(TailSound);
                Attack();
                // The cooldown is the inverse of attackRate, so with 0.5 the next attack is
                // allowed 2 seconds later.
                nextAttackTime = Time.time + 1f / attackRate;
            }
        }

    }

    void Attack()
    {
        animator.SetTrigger("Attack");
        Collider2D[] hitEnemies = Physics2D.OverlapCircleAll(attackPoint.position, attackRange, enemyLayers);

        foreach (Collider2D enemy in hitEnemies)
        {
            Debug.Log(enemy.name);

            // Names must match exactly; a collider with any other name is only logged.
            if(enemy.name == "Soldier")
            {
              Debug.Log("Soldier");
              enemy.GetComponent<SoldierAttack>().Damage(attackDamage);
            }

            if (enemy.name == "Sqwabble")
            {
              Debug.Log("Sqwabble");
                enemy.GetComponent<Enemy>().TakeDamage(attackDamage);
            }

            if (enemy.name == "SQ-03")
            {
                Debug.Log("Boss");
                enemy.GetComponent<SQ03Attack>().Damaged(attackDamage);
            }
        }
    }


    void OnDrawGizmosSelected()
    {
        if (attackPoint == null)
            return;

        Gizmos.DrawWireSphere(attackPoint.position, attackRange);

    }
}
