using UnityEngine;

/// <summary>
/// A plain enemy: loses the damage it takes and is destroyed at 0 HP or less.
/// </summary>
public class Enemy : MonoBehaviour
{
    public int maxHP = 100;
    int actualHP;

    void Start()
    {
        actualHP = maxHP;
    }

    public void TakeDamage(int damage)
    {
        actualHP -= damage;

        if (actualHP <= 0)
        {
            Destroy(gameObject);
        }
    }
}
