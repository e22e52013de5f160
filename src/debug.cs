/*
 * Pressing Space slows the game to 0.3 of normal speed, and nothing here restores it.
 */
using UnityEngine;

public class debug : MonoBehaviour
{
    float timeScale = 0.3f;
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Time.timeScale = timeScale;
        }
    }
}
