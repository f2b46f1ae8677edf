// Plays the engine's part: builds the scene, runs frames and sends the calls of Unity's physics.
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Scripts one session on a single scene: it waits for an announcement and then a tomato, fakes
    /// a hit on the player, waits three seconds, then waits for a new tomato and fakes a hit on the
    /// floor.
    /// </summary>
    public static void Main()
    {
        BuildScene();
        Transform announce = Run(5f, "Announce");
        Log($"announcement at {announce.position}, marker at {announce.GetChild(0).position}");
        Transform tomato = Run(5f, "Tomato");
        Log($"tomato at {tomato.position}, {tomato.GetComponent<Rigidbody>().velocity}");
        Hit(tomato, "CHARACTER");
        Log($"face hit: score {Score()}, tomato at local {tomato.localPosition}");
        // No object is named with an empty string, so this runs about 150 frames and returns null.
        Run(3f);
        // The bool conversion is false once Destroy has taken the object out of the scene list.
        Log($"shrunk and gone: {!tomato.gameObject}");
        // Find returns the last match in the list, so this is the newest active Tomato.
        tomato = Run(5f, "Tomato");
        Hit(tomato, "Floor");
        // Child 1 is the Splash copy, because Instantiate adds Whole's copy to the scene list
        // before Splash's.
        Log($"floor hit: {tomato.position}, {tomato.GetComponent<Rigidbody>().velocity}, splash shown: " +
            $"{tomato.GetChild(1).gameObject.activeSelf}, particles turned {GameObject.Find("Particles").transform.eulerAngles}");
    }

    /// <summary>
    /// Every named object here is reached later by GameObject.Find, so its name matters.
    /// </summary>
    public static void BuildScene()
    {
        Scene.Clear();
        new GameObject("Main Camera").AddComponent<Camera>();
        var player = new GameObject("CHARACTER") { tag = "Player", transform = { position = new Vector3(7f, 0f, 0f) } };
        player.AddComponent<PlayerScript>();
        player.AddComponent<Collider>();
        Make("SplashTomato", player);
        new GameObject("Floor") { tag = "SceneFloor" }.AddComponent<Collider>();

        // Prefabs: only their copies run.
        var prefabs = new GameObject("Prefabs");
        // An inactive parent makes every prefab inactive in the hierarchy, so Step runs none of
        // their scripts and Find skips them. Instantiate gives each copy no parent, so copies run.
        prefabs.SetActive(false);
        GameObject tomato = Make("Tomato", prefabs);
        TomatoScript script = tomato.AddComponent<TomatoScript>();
        script.damage = 10f;
        script.launchSound = new AudioClip { name = "launch" };
        script.splashSound = new AudioClip { name = "splash" };
        script.freddieCry = new AudioClip { name = "cry" };
        script.splashParticles = Make("Particles", prefabs);
        tomato.AddComponent<Rigidbody>();
        tomato.AddComponent<SphereCollider>();
        Make("Whole", tomato);
        // Instantiate copies activeSelf, so each tomato copy starts with its Splash child hidden.
        Make("Splash", tomato).SetActive(false);
        GameObject announce = Make("Announce", prefabs);
        announce.AddComponent<TomatoLaunchScript>().tomatePrefab = tomato;
        Make("Marker", announce);
        new GameObject("Launcher").AddComponent<TomatoLauncherScript>().tomatoAnnonce = announce;
    }

    // Frames till the time is up or the named object is there, then one to start it.
    public static Transform Run(float seconds, string name = "")
    {
        for (float t = 0f; t < seconds && !GameObject.Find(name); t += 0.02f)
        {
            Scene.Step(0.02f);
        }
        // Objects instantiated during a step get Awake, Start and their first Update only in a
        // later step, so this extra step starts whatever was just found.
        Scene.Step(0.02f);
        return GameObject.Find(name)?.transform;
    }

    /// <summary>
    /// There is no physics here: OnTriggerEnter goes by reflection to every component on the
    /// tomato, with the target's Collider as the argument. An unknown target throws.
    /// </summary>
    public static void Hit(Transform tomato, string target) =>
        tomato.SendMessage("OnTriggerEnter", GameObject.Find(target).GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);

    public static float Score() => GameObject.Find("CHARACTER").GetComponent<PlayerScript>().score;

    /// <summary>
    /// The child keeps a zero local position, so it sits exactly at its parent.
    /// </summary>
    static GameObject Make(string name, GameObject parent) => new GameObject(name) { transform = { parent = parent.transform } };

    static void Log(string line) => System.Console.WriteLine(line);
}
