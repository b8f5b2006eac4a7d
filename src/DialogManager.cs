using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a clicked object's texts on the sign panel; S shows the next text and closes the panel
/// after the last.
/// </summary>
public class DialogManager : MonoBehaviour
{
    public GameObject cartel;
    public Text textoCartel;

    private Textos textos;
    private int indice;

    public void ActivarCartel(Textos textosObjeto)
    {
        textos = textosObjeto;
        indice = 0;
        cartel.SetActive(true);
        textoCartel.text = textos.arrayTextos[indice];
    }

    void Update()
    {
        if (cartel.activeInHierarchy && Input.GetKeyDown(KeyCode.S))
        {
            indice = indice + 1;

            if (indice < textos.arrayTextos.Length)
            {
                textoCartel.text = textos.arrayTextos[indice];
            }
            else
            {
                cartel.SetActive(false);
            }
        }
    }
}
