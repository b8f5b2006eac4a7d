using UnityEngine;

/// <summary>
/// The boss: takes several hits; at 0 HP or less it shows its transition, which VictoryFFVII
/// watches, and is destroyed.
/// </summary>
public class SQ03Attack : MonoBehaviour
{
    public int maxHP = 300;
    int actualHP;
    public GameObject transition;

    void Start()
    {
        actualHP = maxHP;
    }

    public void Damaged(int dam)
    {
        actualHP -= dam;

        if (actualHP <= 0)
        {
            transition.SetActive(true);
            Destroy(gameObject);
        }
    }
}
