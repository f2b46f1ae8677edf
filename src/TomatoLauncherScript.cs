/*
 * Drops a tomato warning at the player's x whenever the player stays idle past a random threshold,
 * then resets the player's idle timer.
 */
using UnityEngine;



public class TomatoLauncherScript : MonoBehaviour
{
    private PlayerScript player;
    private float desiredTomatoTimer;
    public GameObject tomatoAnnonce;
    private GameObject lastAnnonce;

    void Awake()
    {
        player = GameObject.Find("CHARACTER").GetComponent<PlayerScript>();
    }

    // Update is called once per frame
    void Update()
    {
        // The threshold starts at 0, so the first warning comes after 0 to 1 s idle; later ones
        // need 1 to 2 s.
        if (player.idleTimer > (desiredTomatoTimer + 1f * Random.value))
        {
            Vector3 pos = transform.position;
            pos.x = player.transform.position.x;
            transform.position  = pos;

            desiredTomatoTimer = 1f;

            TomatoLaunch();
            // Clearing the timer makes the next launch wait a full new threshold.
            player.idleTimer = 0;
        }
    }

    void TomatoLaunch()
    {
        if (PlayerScript.isPlaying)
        {
            Instantiate(tomatoAnnonce, transform.position, Quaternion.identity);
        }
    }
}
