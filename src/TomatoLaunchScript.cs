/*
 * Keeps its first child within x between -5 and 5 at that child's own height and depth. One second
 * later, if play is on, it spawns the tomato prefab 5 units toward -z, then destroys itself.
 */
using UnityEngine;



public class TomatoLaunchScript : MonoBehaviour
{
    public GameObject tomatePrefab;
    // Use this for initialization
    void Start()
    {
        if (transform.position.x < -5f)
        {
            transform.GetChild(0).transform.position = new Vector3(-5f, transform.position.y, transform.position.z);
        }

        if (transform.position.x > 5f)
        {
            transform.GetChild(0).transform.position = new Vector3(5f, transform.position.y, transform.position.z);
        }

        // Invoked by name, so renaming LaunchTomato breaks the delayed launch.
        Invoke("LaunchTomato", 1f);
    }

    void LaunchTomato()
    {
        if (PlayerScript.isPlaying)
        {
            Instantiate(tomatePrefab, transform.position - 5f * Vector3.forward, Quaternion.identity);
        }
        // Runs whether or not play is on, so each instance launches at most once.
        Destroy(gameObject);
    }
}
