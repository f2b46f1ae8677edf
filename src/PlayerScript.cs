/*
 * Keeps the player's score, which changes only through the AddScore message, and an idle timer
 * that grows by each frame's time.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public static bool isPlaying = true;
    public float idleTimer;
    public float score;

    void Update()
    {
        idleTimer += Time.deltaTime;
    }

    void AddScore(float points)
    {
        score += points;
    }
}
