using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts down from timeStart seconds and displays the rounded remaining value.
/// </summary>
public class Stopwatch : MonoBehaviour
{
    public float timeStart = 300;
    public Text timer;

    // Start is called before the first frame update
    void Start()
    {
        timer.text = timeStart.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        timeStart = Mathf.Max(timeStart - Time.deltaTime, 0f);
        timer.text = Mathf.Round(timeStart).ToString();
    }
}
