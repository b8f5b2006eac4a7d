/*
 * An enemy that damages the player on contact and can spawn bullets with a sound. Any call to
 * Damage removes the soldier and leaves its children behind.
 */
using UnityEngine;

public class SoldierAttack : MonoBehaviour
{
    [SerializeField]
    GameObject bullet;

    public int maxHP = 100;
    int actualHP;
    public GameObject blueessence;

    public SpriteRenderer sr;
    public BoxCollider2D hitbox;

    private Rigidbody2D rb;

    public GameObject ShootSound;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        actualHP = maxHP;
        
    }

    public void Damage(int dam)
    {
        actualHP -= dam;
        // Children are detached because destroying a GameObject also destroys its children. The
        // first child is shown before that.
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        transform.DetachChildren();
        Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.transform.CompareTag("Player"))
        {
            Debug.Log("Player Damaged");
            // The soldier's x position lets the player be knocked away from it.
            col.transform.GetComponent<PlayerRespawn>().PlayerDamaged(transform.position.x);
        }
    }

    void Fire()
    {
        if(gameObject != null)
        {
            Instantiate(bullet, transform.position, Quaternion.identity);
            Instantiate(ShootSound);
            Invoke("Destroy",2.5f);
            
        }    
    }
}
