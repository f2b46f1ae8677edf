using UnityEngine;

using System.Collections;

using System.Collections.Generic;




public class TomatoScript : MonoBehaviour
{
    private Transform player;

    [Range(1,100)]
    public float damage; 

    public AudioClip launchSound;
    public AudioClip splashSound;
    public AudioClip freddieCry;


    public GameObject splashParticles;

    // Use this for initialization
    void Start () {
        // Requires a scene object named "CHARACTER"; a tomato that hits the face is parented to
        // it.
        player = GameObject.Find("CHARACTER").transform;

        // VelocityChange ignores mass, so the tomato always starts at 16 units/s forward and 3 up.
        GetComponent<Rigidbody>().AddForce(Vector3.forward * 16f + Vector3.up * 3f, ForceMode.VelocityChange);
        if (launchSound)
        {
            AudioSource.PlayClipAtPoint(launchSound, Camera.main.transform.position);
        }
        
    }

    private void OnTriggerEnter(Collider objetTouche)
    {
        //on detecte si on a touché le sol:
        if (objetTouche.tag == "SceneFloor")
        {
            CrashOnFloor();
        }
        //on detecte si on a touché le joueur
        if (objetTouche.tag =="Player")
        {
            SplashFace();
        }

    }

    //methode si on touche le sol
    void CrashOnFloor()
    {
        if (splashSound)
        {
            AudioSource.PlayClipAtPoint(splashSound, Camera.main.transform.position);
        }

        Vector3 pos = transform.position;
        // Pins the splash at a fixed floor height rather than at the contact point.
        pos.y = -0.95f;
        transform.position = pos;
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().velocity = Vector3.zero;

        //on recupere l'enfant, tomate2D
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
        //desactive son collider pour que la tomate ne touche plus rien
        GetComponent<SphereCollider>().enabled = false;

        // Instanciating particule
        // if particles are set
        if (splashParticles)
        {
            GameObject particle = Instantiate(splashParticles, transform.position, Quaternion.identity);
            // Turns the particles 90 degrees about X so they spread along the floor.
            particle.transform.Rotate(Vector3.right, 90);
        }
       
    }

    //methode si on touche le personnage
    void SplashFace()
    {
        if (splashSound)
        {
            AudioSource.PlayClipAtPoint(splashSound, Camera.main.transform.position);
        }
        if (freddieCry)
        {
            AudioSource.PlayClipAtPoint(freddieCry, Camera.main.transform.position);
        }

        // Instanciating particule
        // if particles are set
        if (splashParticles)
        {
            // Requires a scene object named "SplashTomato"; the particles spawn there, not at the
            // tomato.
            Instantiate(splashParticles, GameObject.Find("SplashTomato").transform.position, Quaternion.identity);
        }


        //on envoie au joueur un message pour lui retirer des points

        player.SendMessage("AddScore", -damage, SendMessageOptions.DontRequireReceiver);
        
        // Stops further trigger hits, so one tomato takes points once.
        GetComponent < SphereCollider >().enabled = false;
        transform.parent = player;
        // Local to the character, so the splash moves with it.
        transform.localPosition = new Vector3(0f, 0.6f, -0.1f);

        //on recupere l'enfant, splash
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(1).Rotate(transform.right, 90f);

        //on arrete son mouvement
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        //on le detruit au bout d'un certain temps
        StartCoroutine(Shrink());
    }


    /// <summary>
    /// Waits 1 s, then scales by 0.95 each frame until X is at most 0.05; from scale 1 that takes
    /// 59 frames, so the duration depends on frame rate.
    /// </summary>
    IEnumerator Shrink()
    {
        yield return new WaitForSeconds(1f);
        while (transform.localScale.x > 0.05f)
        {
            transform.localScale *= 0.95f;
            yield return null;
        }
        Destroy(gameObject);
    }
}
