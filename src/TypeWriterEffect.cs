using UnityEngine;

/// <summary>
/// Has no behaviour yet; Start is empty.
/// </summary>
public class TypeWriterEffect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
