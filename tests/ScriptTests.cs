/*
 * Drives each script of src/ through the stubbed frame loop, then checks what it leaves in the
 * stub components: door angle, sound, animator state and texture offset. Build makes the same
 * object as the example program, Trigger sends a trigger message with a fresh collider of the
 * given tag, and Run plays 1/60 s frames with keys released in the first frame only. The scene,
 * the clock and the waiting coroutines are static and shared, so parallel runs are switched off.
 * Every object stays in the scene and keeps getting Update in later tests.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    private static GameObject Build(Type scriptType)
    {
        var gameObject = new GameObject();
        gameObject.AddComponent<AudioSource>();
        gameObject.AddComponent<Animator>();
        gameObject.AddComponent<Renderer>();
        gameObject.AddComponent(scriptType);
        return gameObject;
    }

    private static void Trigger(GameObject gameObject, string message, string tag)
    {
        var other = new GameObject();
        other.tag = tag;
        gameObject.SendMessage(message, other.AddComponent<Collider>());
    }

    /// <summary>
    /// Frames are counted from 1, so Run(2) plays 120 frames and Run(1f / 60f) plays only the first
    /// one.
    /// </summary>
    private static void Run(float seconds, params KeyCode[] releasedKeys)
    {
        PlayerLoop.Frame(1f / 60f, releasedKeys);
        for (int i = 1; i < seconds * 60; i++)
        {
            PlayerLoop.Frame(1f / 60f);
        }
    }

    [Theory]
    [InlineData(typeof(Door), -90f)]
    [InlineData(typeof(Door2), 90f)]
    [InlineData(typeof(Door3), 90f)]
    [InlineData(typeof(Door4), 90f)]
    [InlineData(typeof(Door5), -90f)]
    [InlineData(typeof(Door6), -90f)]
    [InlineData(typeof(Door7), 90f)]
    [InlineData(typeof(Door8), 90f)]
    [InlineData(typeof(Door9), 90f)]
    [InlineData(typeof(Door10), 90f)]
    [InlineData(typeof(Door11), -90f)]
    [InlineData(typeof(Door12), -90f)]
    [InlineData(typeof(Door13), -90f)]
    [InlineData(typeof(Door14), 90f)]
    [InlineData(typeof(Door15), 90f)]
    [InlineData(typeof(Door16), -90f)]
    [InlineData(typeof(Door17), 90f)]
    [InlineData(typeof(Door18), 90f)]
    [InlineData(typeof(Door19), 90f)]
    [InlineData(typeof(Door20), 90f)]
    [InlineData(typeof(Door21), -90f)]
    [InlineData(typeof(Door22), -90f)]
    public void SwingingDoorOpensAndClosesWithE(Type doorType, float openAngle)
    {
        var gameObject = Build(doorType);
        // dynamic resolves IsOpen at run time on whichever class doorType names.
        dynamic door = gameObject.GetComponent<MonoBehaviour>();
        var audio = gameObject.GetComponent<AudioSource>();
        Trigger(gameObject, "OnTriggerEnter", "Player");

        Run(2, KeyCode.E);
        Assert.True(door.IsOpen);
        // The expected angle is the raw sum kept by the stub's Rotate, so a door turning the other
        // way ends at -90 rather than 270.
        Assert.Equal(openAngle, gameObject.transform.localEulerAngles.y, 0.01f);
        Assert.True(audio.isPlaying);
        Assert.Equal(0.5f, audio.volume);

        // Stopping the sound here lets the next asserts show that the closing press started it
        // again. A time near 2 means Play ran in about the first of the 120 frames.
        audio.Stop();
        Run(2, KeyCode.E);
        Assert.False(door.IsOpen);
        Assert.Equal(0f, gameObject.transform.localEulerAngles.y, 0.01f);
        Assert.True(audio.isPlaying);
        Assert.Equal(2f, audio.time, 0.05f);
    }

    [Theory]
    [InlineData(typeof(Buitendeur_acces_denied))]
    [InlineData(typeof(Rookdeur_acces_denied))]
    public void AccessDeniedDoorSoundsButStaysShut(Type doorType)
    {
        var gameObject = Build(doorType);
        dynamic door = gameObject.GetComponent<MonoBehaviour>();
        Trigger(gameObject, "OnTriggerEnter", "Player");

        Run(2, KeyCode.E);
        Assert.True(door.IsOpen);
        Assert.True(gameObject.GetComponent<AudioSource>().isPlaying);
        // These doors report IsOpen and play a sound but never rotate.
        Assert.Equal(new Vector3(0, 0, 0), gameObject.transform.localEulerAngles);

        Run(2, KeyCode.E);
        Assert.False(door.IsOpen);
        Assert.Equal(2f, gameObject.GetComponent<AudioSource>().time, 0.05f);
    }

    [Fact]
    public void ScrollUVScrollsHalfATexturePerSecond()
    {
        var material = Build(typeof(ScrollUV)).GetComponent<Renderer>().material;
        // One frame runs first so Start is done before the offset is read. The next 120 frames at
        // half a texture per second should add 1 on each axis, within one frame's movement of
        // 1/120.
        Run(1f / 60f);
        var start = material.mainTextureOffset;

        Run(2);
        Assert.Equal(start.x + 1f, material.mainTextureOffset.x, 1f / 120f);
        Assert.Equal(start.y + 1f, material.mainTextureOffset.y, 1f / 120f);
    }

    [Fact]
    public void GarageDoorOpensForPlayerAndOtherTagStopsSound()
    {
        var gameObject = Build(typeof(garagedeursound));
        var audio = gameObject.GetComponent<AudioSource>();

        // No frames run here, so the script has to react inside the trigger message itself.
        Trigger(gameObject, "OnTriggerEnter", "Player");
        Assert.True(audio.isPlaying);
        Assert.Equal("Garage deur Open", gameObject.GetComponent<Animator>().state);

        Trigger(gameObject, "OnTriggerEnter", "Untagged");
        Assert.False(audio.isPlaying);
    }

    [Fact]
    public void EDoesNothingWhileNoPlayerIsInside()
    {
        var gameObject = Build(typeof(Door));
        var door = gameObject.GetComponent<Door>();

        // An untagged enter, and a Player enter followed by an exit, both leave no player inside,
        // so releasing E must change nothing.
        Trigger(gameObject, "OnTriggerEnter", "Untagged");
        Run(2, KeyCode.E);
        Assert.False(door.IsOpen);

        Trigger(gameObject, "OnTriggerEnter", "Player");
        Trigger(gameObject, "OnTriggerExit", "Player");
        Run(2, KeyCode.E);
        Assert.False(door.IsOpen);
        Assert.Equal(0f, gameObject.transform.localEulerAngles.y);
        Assert.False(gameObject.GetComponent<AudioSource>().isPlaying);
    }
}
