using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in's objects, input, scenes and time are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts in an empty level 0 of a two-level build, with the console in m_Log.
public abstract class Level
{
    protected readonly StringWriter m_Log = new StringWriter();

    protected Level()
    {
        Console.SetOut(m_Log);
        SceneManager.scenesInBuild = new[] { "Assets/Scenes/Level0.unity", "Assets/Scenes/Level1.unity" };
        SceneManager.LoadScene(0);
        Input.keysHeld.Clear();
    }

    protected static GameObject Make(string tag, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(tag) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    // The player as a scene joins it, after its first frame.
    protected static handleDeath Player(int lives = 3)
    {
        handleDeath death = Make("Player").AddComponent<handleDeath>();
        death.player = death.gameObject;
        death.camera = Make("MainCamera");
        death.livesText = Make("Lives").AddComponent<Text>();
        death.pointsText = Make("Points").AddComponent<Text>();
        death.defaultBlock = new Sprite();
        death.lives = lives;
        Engine.Frame(0.1f);
        return death;
    }

    protected static void Hit(Component receiver, GameObject other)
    {
        receiver.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(other));
    }
}
