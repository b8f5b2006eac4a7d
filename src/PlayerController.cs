/*
 * Moves the 2D player with damped, speed-capped physics and jumps while grounded. It also runs NPC
 * conversations: touching an NPC copies its lines, F opens the chat and S steps through the lines.
 * ActivateMovement is the shared gate that talking, KnockBack and DisableMovement clear, and
 * FixedUpdate applies input only while it holds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public float maxSpeed = 5f;
    public float speed = 2f;
    public float jumpPower = 6.5f;
    public bool grounded = false;
    public GameObject chat;
    public Text chat_dialogue;
    public int ID;
    public List<string> dialogos = new List<string>();
    public GameObject JumpSound;
    public GameObject TalkSound;

    public bool ActivateMovement = true;

    private Rigidbody2D rb2d;
    private Animator anim;
    private bool jump;
    private bool talking;

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Ground"))
            grounded = true;

        if (col.gameObject.CompareTag("NPC"))
        {
            // Lines are appended, so touching two NPCs at once combines both lists.
            for(int i = 0; i<col.gameObject.GetComponent<NPC>().dialogos.Length;i++)
            {
                dialogos.Add(col.gameObject.GetComponent<NPC>().dialogos[i]);
            }
        }
    }

    private void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Ground"))
            grounded = false;

        if (col.gameObject.CompareTag("NPC"))
        {
            dialogos.Clear();
            chat.SetActive(false);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        AudioListener.volume = 1f;
    }
    // Update is called once per frame
    void Update()
    {

        anim.SetFloat("Speed", Mathf.Abs(rb2d.velocity.x));
        anim.SetBool("Grounded", grounded);


        if (Input.GetKeyDown(KeyCode.Space) && grounded)
        {
            jump = true;
            Instantiate(JumpSound);
        }

        if (Input.GetKeyDown(KeyCode.F) && dialogos.Count>0)
        {
            chat.SetActive(true);
            Instantiate(TalkSound);
            ActivateMovement = false;
        }

        if (chat.activeInHierarchy)
        {
            ActivateMovement = false;
            talking = true;

            if (Input.GetKeyDown(KeyCode.S))
            {
                    // The order matters here. After the close clears the list, Count - 1 is -1, so
                    // the second check fails and ID stays 0. With three lines, S moves ID from 0
                    // to 1 to 2, and the next S closes the chat.
                    if(ID == dialogos.Count - 1)
                    {
                       ID=0;
                        chat.SetActive(false);
                        Instantiate(TalkSound);
                        dialogos.Clear();
                        ActivateMovement = true;
                    }

                    if (ID < dialogos.Count - 1)
                    {
                        ID = ID + 1;
                        Instantiate(TalkSound);
                    }

            }
        }

        // Any closing of the chat elsewhere, such as on room exit, restores movement and the first
        // line here, once.
        if (!chat.activeInHierarchy && talking)
        {
            talking = false;
            ID = 0;
            ActivateMovement = true;
        }

        if (chat.activeInHierarchy)
        {
            // A close earlier in this frame makes activeInHierarchy false at once, so the cleared
            // list is not indexed here.
            chat_dialogue.text = dialogos[ID];
        }
    }

    void FixedUpdate()
    {
        if (ActivateMovement)
        {
            Vector3 fixedVelocity = rb2d.velocity;
            // While grounded, horizontal speed is cut to 75% each physics step as friction, so 4
            // becomes 3; airborne speed keeps its value.
            fixedVelocity.x *= 0.75f;

            if (grounded)
            {
                rb2d.velocity = fixedVelocity;
            }

            float h = Input.GetAxis("Horizontal");
            rb2d.AddForce(Vector2.right * speed * h);

            // After the input force, x speed is clamped to plus or minus maxSpeed, so with the
            // default 5 a value of 6.2 becomes 5.
            float limitedSpeed = Mathf.Clamp(rb2d.velocity.x, -maxSpeed, maxSpeed);
            rb2d.velocity = new Vector2(limitedSpeed, rb2d.velocity.y);

            if (h > 0.1f)
            {
                transform.localScale = new Vector3(1f,1f,1f);
            }

            if (h < -0.1f)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }

            if (jump)
            {
                // Vertical speed is zeroed first, so each jump gets the same impulse whatever the
                // fall speed.
                rb2d.velocity = new Vector2(rb2d.velocity.x, 0f);
                rb2d.AddForce(Vector2.up * jumpPower, ForceMode2D.Impulse);
                jump = false;
            }
        }
    }

    //Knock Back from enemies 
    public void KnockBack(float enemyPosX)
    {
        jump = true;

        // side is 1 when the enemy is to the right, or at the same x since Sign(0) is 1, so the
        // impulse pushes left, away from it.
        float side = Mathf.Sign(enemyPosX - transform.position.x);

        rb2d.AddForce(Vector2.left * side * jumpPower, ForceMode2D.Impulse);

        ActivateMovement = false;
        
        // Control returns 0.7 seconds later through EnableMovement, which is called by name.
        Invoke("EnableMovement",0.7f);
    }

    void EnableMovement()
    {
        ActivateMovement = true;
    }

    public void DisableMovement()
    {
        ActivateMovement = false;
        Debug.Log("Movement disabled");
    }

}
