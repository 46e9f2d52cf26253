/*
 * Plays the puzzle scenes by dragging pictures onto grey outlines and checks snapping, hidden
 * outlines, sounds, animations and the celebration that starts a new round. StartPuzzle stores the
 * mode in PlayerPrefs and taps Play. Match finds a picture's outline by comparing sprite names
 * through Play, drags between their screen pixels and waits. After three matches,
 * AssertCelebrationThenNewRound checks the celebration and the fresh round.
 */
using UnityEngine;
using Xunit;

public class PuzzleTests
{
    static readonly string[] Pictures = { "QueOne", "QueTwo", "QueThree" };

    /// <summary>
    /// Mode 1 must load PuzzleOne, and any other mode must load PuzzleThree.
    /// </summary>
    static GameHost StartPuzzle(int mode, bool touch = false)
    {
        GameHost host = Play.Start(touch);
        // PlayerPrefs carry over between tests, so the mode is set each time before Play is
        // tapped.
        PlayerPrefs.SetInt("SelectionMode", mode);
        host.Run("tap " + Play.Px(0, 0));
        Assert.Equal(mode == 1 ? "PuzzleOne" : "PuzzleThree", Application.loadedLevelName);
        return host;
    }

    /// <summary>Drags the picture onto its outline and checks that it snaps there.</summary>
    static void Match(GameHost host, GameObject picture)
    {
        GameObject outline = Play.OutlineOf(picture);
        Vector3 target = outline.transform.position;
        host.Run("drag " + Play.Px(picture.transform.position) + " " + Play.Px(target));
        Assert.Equal(target.x, picture.transform.position.x);
        Assert.Equal(target.y, picture.transform.position.y);
        // A matched outline is deactivated, so the same outline cannot be used again.
        Assert.False(outline.activeSelf);
        // Time passes before the next drag or check.
        host.Run("wait 1.5");
    }

    static void AssertCelebrationThenNewRound(GameHost host)
    {
        // With Match's own wait, 3 seconds have passed since the last match when the shield and
        // PS1 are checked.
        host.Run("wait 1.5");
        Assert.True(Play.Find("Shield") && Play.Find("PS1"));
        // Each count is exactly 1, because one round must celebrate only once.
        Assert.Equal(1, Play.Count(host, "animation ShieldAnimation state 0"));
        Assert.Equal(1, Play.Count(host, "sound SmallClapping"));
        host.Run("wait 4.5");
        // After 4.5 more seconds the shield is gone and all three outlines are active again for
        // the new round.
        Assert.Null(Play.Find("Shield"));
        foreach (string outline in new[] { "AnsOne", "AnsTwo", "AnsThree" }) Assert.True(Play.Find(outline));
    }

    [Fact]
    public void PuzzleOneShowsOnePictureAtATimeAndCelebratesAfterTheThird()
    {
        GameHost host = StartPuzzle(1);
        foreach (string name in Pictures)
        {
            // PuzzleOne has exactly one of the three pictures active and tagged Draggable at a
            // time.
            Assert.Single(Pictures, p => Play.Find(p) && Play.Find(p).tag == "Draggable");
            GameObject picture = Play.Find(name);
            Assert.Equal(new Vector3(-4.69f, -1.69f, -2).ToString(), picture.transform.position.ToString());
            // The outline's suffix gives the clip number; for example, AnsTwo gives AnsClip2.
            string slot = Play.OutlineOf(picture).name.Replace("Ans", "");
            Match(host, picture);
            Assert.Contains("animation " + name + " AnsClip" + (slot == "One" ? 1 : slot == "Two" ? 2 : 3), host.Log);
        }
        // One Completion sound plays for each of the three matches.
        Assert.Equal(3, Play.Count(host, "sound Completion"));
        AssertCelebrationThenNewRound(host);
        Assert.Equal("Draggable", Play.Find("QueOne").tag);
        Assert.Equal(new Vector3(-4.69f, -1.69f, -2).ToString(), Play.Find("QueOne").transform.position.ToString());
    }

    [Fact]
    public void PuzzleThreeTakesThePicturesInAnyOrderByTouch()
    {
        GameHost host = StartPuzzle(3, touch: true);
        // PuzzleThree lays out all three pictures at once on the line y = -2.2.
        foreach (string name in Pictures) Assert.Equal(-2.2f, Play.Find(name).transform.position.y);
        // Matching out of name order shows that order does not matter.
        foreach (string name in new[] { "QueThree", "QueOne", "QueTwo" })
        {
            Match(host, Play.Find(name));
        }
        Assert.Equal(3, Play.Count(host, "sound Completion"));
        AssertCelebrationThenNewRound(host);
        foreach (string name in Pictures) Assert.Equal(-2.2f, Play.Find(name).transform.position.y);
    }

    [Fact]
    public void AWrongOutlineSendsThePictureHomeWithFunny1()
    {
        GameHost host = StartPuzzle(1);
        GameObject picture = Play.Find("QueOne");
        GameObject wrong = Play.WrongOutline(picture);
        host.Run("drag " + Play.Px(picture.transform.position) + " " + Play.Px(wrong.transform.position));
        // A drop on a wrong outline puts the picture back at its start point and leaves that
        // outline active.
        Assert.Equal(new Vector3(-4.69f, -1.69f, -2).ToString(), picture.transform.position.ToString());
        Assert.True(wrong.activeSelf);
        Assert.Equal(1, Play.Count(host, "sound funny1"));
        Assert.Equal(0, Play.Count(host, "sound Completion"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(3)]
    public void ATouchReleasedAwayFromTheOutlineSendsThePictureHomeWithFunny1(int mode)
    {
        GameHost host = StartPuzzle(mode, touch: true);
        GameObject picture = Play.Find("QueOne");
        Vector3 home = picture.transform.position;
        // The drop point is 1.5 units right of home at y = 0, off the picture's outline.
        host.Run("drag " + Play.Px(home) + " " + Play.Px(home.x + 1.5f, 0));
        Assert.Equal(home.x, picture.transform.position.x);
        Assert.Equal(home.y, picture.transform.position.y);
        Assert.Equal(1, Play.Count(host, "sound funny1"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(3)]
    public void ASecondVisitStillMatches(int mode)
    {
        GameHost host = StartPuzzle(mode);
        // Escaping and tapping Play again reloads the puzzle, so matching is checked on a second
        // visit.
        host.Run("escape");
        Assert.Equal("Home", Application.loadedLevelName);
        host.Run("tap " + Play.Px(0, 0));
        Match(host, Play.Find("QueOne"));
        Assert.Equal(1, Play.Count(host, "sound Completion"));
    }
}
