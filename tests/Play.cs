using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as a player would and reads what the scene shows.</summary>
static class Play
{
    /// <summary>Starts at Home; the rater is kept away (as after Rate It) unless a test asks for it.</summary>
    public static GameHost Start(bool touch = false, int width = 1280, int height = 720, bool rated = true)
    {
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        if (rated)
        {
            PlayerPrefs.SetString("FirstTimeRater", "no");
            PlayerPrefs.SetString("CounterRater", "100000");
        }
        return new GameHost(touch, width, height, null);
    }

    /// <summary>The screen pixel of a world point at 1280x720 (72 pixels a unit, origin at the centre).</summary>
    public static string Px(Vector3 p)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0} {1}", 640 + 72 * p.x, 360 + 72 * p.y);
    }

    public static string Px(float x, float y) { return Px(new Vector3(x, y, 0)); }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static string Sprite(GameObject g) { return g.GetComponent<SpriteRenderer>().sprite.name; }

    /// <summary>The active grey outline that takes the given picture.</summary>
    public static GameObject OutlineOf(GameObject picture)
    {
        return new[] { "AnsOne", "AnsTwo", "AnsThree" }.Select(Find).Single(a => a && Sprite(a) == Sprite(picture));
    }

    /// <summary>An active outline that does not take the given picture.</summary>
    public static GameObject WrongOutline(GameObject picture)
    {
        return new[] { "AnsOne", "AnsTwo", "AnsThree" }.Select(Find).First(a => a && Sprite(a) != Sprite(picture));
    }

    public static int Count(GameHost host, string line) { return host.Log.Count(l => l == line); }
}
