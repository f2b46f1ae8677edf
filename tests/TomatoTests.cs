/*
 * Checks the launch cycle through Program's scene helpers. An announcement appears with its
 * marker, and no tomato appears for about 0.9 seconds. The tomato then appears 5 units behind the
 * announcement on the z axis, with a set velocity. A hit on the player or on the floor splashes
 * it. While isPlaying is false, nothing is announced or thrown. Each test rebuilds the scene
 * first.
 */
using UnityEngine;
using Xunit;
using static Program;

// One class, as the stand-in's scene is static.
public class TomatoTests
{
    [Fact]
    public void IdlePlayerGetsAnnouncedTomatoASecondLater()
    {
        BuildScene();
        Transform announce = Run(5f, "Announce");
        Assert.Equal(5f, announce.GetChild(0).position.x);
        // With its closing step, this runs about 0.92 seconds of frames.
        Run(0.9f);
        Assert.Null(GameObject.Find("Tomato"));
        Transform tomato = Run(5f, "Tomato");
        Assert.Equal(announce.position - 5f * Vector3.forward, tomato.position);
        Assert.Equal(new Vector3(0f, 3f, 16f), tomato.GetComponent<Rigidbody>().velocity);
        Assert.False(announce.gameObject);
    }

    [Fact]
    public void TomatoInTheFaceCostsDamageThenShrinksAway()
    {
        Transform tomato = Splash("CHARACTER");
        Assert.Equal(-tomato.GetComponent<TomatoScript>().damage, Score());
        Assert.Equal(GameObject.Find("CHARACTER").transform.position + new Vector3(0f, 0.6f, -0.1f), tomato.position);
        Run(3f);
        Assert.False(tomato.gameObject);
    }

    [Fact]
    public void TomatoOnTheFloorSplashesFlat()
    {
        Transform tomato = Splash("Floor");
        Assert.Equal(-0.95f, tomato.position.y);
        Assert.Equal(new Vector3(90f, 0f, 0f), GameObject.Find("Particles").transform.eulerAngles);
    }

    [Fact]
    public void NothingIsAnnouncedOrThrownWhileNotPlaying()
    {
        BuildScene();
        Run(5f, "Announce");
        PlayerScript.isPlaying = false;
        Run(3f);
        // The flag is static and shared by every test, so it is restored before the asserts, which
        // can throw.
        PlayerScript.isPlaying = true;
        Assert.Null(GameObject.Find("Announce"));
        Assert.Null(GameObject.Find("Tomato"));
    }

    // Both splashes turn the collider off and show child 1.
    static Transform Splash(string target)
    {
        BuildScene();
        Transform tomato = Run(5f, "Tomato");
        Hit(tomato, target);
        Assert.False(tomato.GetComponent<SphereCollider>().enabled);
        Assert.True(tomato.GetChild(1).gameObject.activeSelf);
        return tomato;
    }
}
