/*
 * Shows this NPC's first child when the player touches it, and hides it when any collision ends.
 * PlayerController reads dialogos.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{
    public string[] dialogos;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.CompareTag("Player"))
        {
           gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    private void OnCollisionExit2D(Collision2D col)
    {
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }
}
