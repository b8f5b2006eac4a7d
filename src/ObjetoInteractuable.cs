/*
 * Clicking this object sends its texts to the scene's DialogManager.
 */
using UnityEngine;

public class ObjetoInteractuable : MonoBehaviour
{
    public Textos textos;


    void OnMouseDown()
    {
        FindObjectOfType<DialogManager>().ActivarCartel(textos);
    }
}
