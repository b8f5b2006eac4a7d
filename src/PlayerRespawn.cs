/*
 * Tracks player lives as a count of heart objects and applies enemy hits with a knockback, a sound
 * and an invincibility window. Each accepted hit removes one heart and flashes the sprite. Losing
 * the last one shows the death effects and reloads the active scene after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerRespawn : MonoBehaviour
{
    public GameObject[] hearts;
    private int life;
    public GameObject transition;
    public GameObject BlueEssence;

    public float invincibilityDuration;
    private float invincibilityCounter;
    private float timer;

    private bool invincible;

    private Material mTransparent;
    private Material mDefault;
    private SpriteRenderer sr;

    public SpriteRenderer sprn;

    public GameObject HealthBar;

    public GameObject HitSound;

    // Start is called before the first frame update
    void Start()
    {
        // Lives start at the number of hearts, and CheckLife indexes hearts 0 to 2.
        life = hearts.Length;
        sr = GetComponent<SpriteRenderer>();
        mDefault = sr.material;
        mTransparent = Resources.Load("Transparent", typeof(Material)) as Material;
        sprn = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (invincibilityCounter > 0)
        {
            invincibilityCounter -= Time.deltaTime;
        }
    }

    void CheckLife()
    {
        // With three hearts, the first hit leaves life at 2 and removes hearts[2], and the second
        // removes hearts[1]. The third removes hearts[0] and starts the death sequence.
        if (life < 1)
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            BlueEssence.SetActive(true);
            HealthBar.SetActive(false);
            Destroy(hearts[0].gameObject);
            sprn.enabled = false;
            transition.SetActive(true);
            Invoke("ChangeScene", 1f);
        }

        else if (life < 2)
        {
            Destroy(hearts[1].gameObject);
            StartCoroutine("Flash");
        }

        else if (life < 3)
        {
            Destroy(hearts[2].gameObject);
            StartCoroutine("Flash");
        }
    }

    public void PlayerDamaged(float enemyPosX)
    {
        if (invincibilityCounter <= 0)
        {
            // SendMessage reaches KnockBack on any component of this GameObject, such as
            // PlayerController.
            SendMessage("KnockBack", enemyPosX);
            Instantiate(HitSound);
            life -= 1;
            CheckLife();
            // Hits are ignored until Update counts this back down to zero.
            invincibilityCounter = invincibilityDuration;
        }
    }

    IEnumerator Flash()
    {
        // Seven blinks, 0.25 seconds apart, each showing the transparent material for 0.1 seconds.
        for (int i = 0; i < 7; i++)
        {
            yield return new WaitForSeconds(0.25f);
            sr.material = mTransparent;
            Invoke("ResetMaterial", 0.1f);
        }
    }

    void ResetMaterial()
    {
        sr.material = mDefault;
    }

    public void ChangeScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }


}
