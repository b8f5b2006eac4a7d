/*
 * Serializable, so the string array can be edited in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Textos
{
    [TextArea(2,6)]
    public string[] arrayTextos;


}
