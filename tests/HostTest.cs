/*
 * Base for tests that drive the game through Host. Run feeds command lines such as click, press
 * and wait, while Label and Shown read the scene back through GameObject.Find paths built from the
 * root prefixes. Player, Walls, Obstacles and Next look their objects up by tag each time they are
 * read, so they follow scene loads. Fly steers the player through obstacle gaps, and FlyToScore
 * repeats it until the score label matches.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>Tests that play the game through the host, as a player reaches each job.</summary>
public abstract class HostTest : GameTest
{
    protected const string Home = "UI_Root_Home(Clone)/";
    protected const string Battle = "UI_Root_Battle(Clone)/";
    protected const string Dialog = "UI_Root_Message(Clone)/OKCANCEL/";

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    protected static string Label(string path)
    {
        GameObject go = GameObject.Find(path);
        // A missing object gives null, so a test can assert that a label is absent.
        return go == null ? null : go.GetComponent<UILabel>().text;
    }

    protected static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    /// <summary>Starts on sceneHome and goes to the round through the Start button.</summary>
    protected static void StartRound()
    {
        Host.Start(RuntimePlatform.WindowsPlayer);
        Run("click " + Home + "Page/Play/Start", "wait 1");
    }

    protected static Transform Player { get { return GameObject.FindGameObjectWithTag("Player").transform; } }
    protected static WallControl Walls { get { return GameObject.FindGameObjectWithTag("Scene").GetComponent<WallControl>(); } }
    protected static List<ZhuziControl> Obstacles { get { return Walls.ZhuziControlSubList; } }

    protected static string PrefsFile { get { return System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

    /// <summary>The first obstacle still ahead of the player.</summary>
    protected static ZhuziControl Next { get { return Obstacles.Find(o => o.Trans.position.x > Player.position.x + 0.2f); } }

    protected static void FlyToScore(int score)
    {
        // Tries at most 200 steps of 0.1 seconds, about 20 seconds of play. It then asserts, so a
        // target that is never reached fails showing the last score.
        for (int i = 0; i < 200 && Label(Battle + "Score") != score.ToString(); i++) Fly(0.1f);
        Xunit.Assert.Equal(score.ToString(), Label(Battle + "Score"));
    }

    /// <summary>Flies for a while, touching whenever the player falls below the centre of the next gap.</summary>
    protected static void Fly(float seconds)
    {
        Transform player = Player;
        List<ZhuziControl> obstacles = Obstacles;
        float last = player.position.y;
        // Takes (int)(seconds × 60) steps, for example 6 for 0.1 seconds, each either a press or
        // one frame.
        for (int i = (int)(seconds * 60f); i > 0; i--)
        {
            // With no obstacle ahead, the player holds near height 0.05.
            float gap = 0.05f;
            float next = float.MaxValue;
            float y = player.position.y;
            foreach (ZhuziControl obstacle in obstacles)
            {
                Vector3 p = obstacle.Trans.position;
                // Picks the nearest obstacle whose x is above the player's x minus 0.15, so the
                // one being passed still guides. Its y is taken as the gap centre.
                if (p.x > player.position.x - 0.15f && p.x < next)
                {
                    next = p.x;
                    gap = p.y;
                }
            }
            // Presses only when more than 0.08 below the gap and still falling compared with the
            // previous step, so each dip triggers a single touch.
            if (y < gap - 0.08f && y < last) Run("press " + Battle + "Touch");
            else Engine.Frame();
            last = y;
        }
    }
}
