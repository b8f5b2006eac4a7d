/*
 * Activates the room's virtual camera while the player's solid collider is inside this trigger. On
 * exit it turns the camera off and closes the player's chat.
 */
using UnityEngine;

public class RoomManager : MonoBehaviour
{
    public GameObject virtualCam;
    public GameObject virtualCam2;

    private void OnTriggerEnter2D(Collider2D other)
    {

        if (other.CompareTag("Player") && !other.isTrigger)
        {
                virtualCam.SetActive(true);
        }

    }

    private void Update()
    {
        if(!virtualCam && !virtualCam2)
        {
            virtualCam.SetActive(true);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player") && !other.isTrigger)
        {
            virtualCam.SetActive(false);
            Debug.Log("EXIT");
            // Closing the chat here lets PlayerController restore movement on its next Update.
            other.transform.GetComponent<PlayerController>().chat.SetActive(false);
        }
    }

}
