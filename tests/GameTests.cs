/*
 * Plays the game through the example host under xUnit. Play restarts it by running Main over an
 * empty input, which loads scene 0 and returns, then feeds each line to Frame and captures what
 * that frame printed. The assertions look for pieces of that printed text, so f[i] is the output
 * of the i-th line. The host and stubs keep their state in static fields, so every test begins
 * with Play, which reloads the scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// one class: the stand-in is static like Unity, so these run one after another
public class GameTests
{
    // starts the game through the example, then plays these lines; what each frame printed
    static string[] Play(params string[] lines)
    {
        Console.SetIn(new StringReader(""));
        Example.Main();
        return lines.Select(Frame).ToArray();
    }

    static string Frame(string line)
    {
        var output = new StringWriter();
        // Each frame writes to a fresh writer, so one frame's text holds nothing from earlier
        // frames.
        Console.SetOut(output);
        Example.Frame(line);
        return output.ToString();
    }

    [Fact]
    public void MenuButtonsSwitchPanels()
    {
        var f = Play("ShowOptions", "ShowMain", "ShowInstructions");
        Assert.Contains("sound: Click high\ntime 0; cursor None, mouse look locked; shown: Options menu,", f[0]);
        Assert.Contains("sound: Click low\ntime 0; cursor None, mouse look locked; shown: Main menu,", f[1]);
        Assert.Contains("shown: Instructions menu,", f[2]);
    }

    [Fact]
    public void PlayStartsTheGame()
    {
        Assert.Contains("time 1; cursor None, mouse look locked; shown: HUD, Player\n", Play("Play")[0]);
    }

    [Fact]
    public void TakeAndScrollTheInventory()
    {
        var f = Play("Play", "Interact", "walk 2 0", "Interact", "Scroll 1", "Scroll 1", "show crowbar");
        // At the start the camera at (0, 1.6, 0) looks along z at the crowbar, whose box begins
        // 1.0 ahead.
        Assert.Contains("crosshair: [E] Take crowbar", f[0]);
        Assert.Contains("sound: crowbar", f[1]);
        Assert.Contains("inventory: crowbar, > keycard", f[4]);
        // The second scroll is expected to wrap back to the first item.
        Assert.Contains("inventory: > crowbar, keycard", f[5]);
        Assert.Contains("crowbar: active False", f[6]);
    }

    [Fact]
    public void DropGoesShortOfWhatIsInTheWay()
    {
        var f = Play("Play", "Interact", "Drop", "show crowbar", "Interact", "walk 6 0", "Drop", "show crowbar");
        Assert.Contains("sound: crowbar", f[2]);
        Assert.Contains("crowbar: active True, at (0.00, 1.60, 1.00)", f[3]);
        // At x 6 the near face of the hinge's box is at z 1.0, and the crowbar is expected half a
        // unit short of it.
        Assert.Contains("crowbar: active True, at (6.00, 1.60, 0.50)", f[7]);
    }

    [Fact]
    public void ItemsOpenTheWay()
    {
        var f = Play("Play", "Interact", "walk 2 0", "Interact", "walk 4 0", "Interact", "walk 6 0", "Interact", "",
            "walk 8 0", "Interact", "walk 10 0", "Interact", "show Door hinge", "show Placed ladder");
        Assert.Contains("crosshair: [E] Use crowbar > Door", f[6]);
        Assert.Contains("sound: Door\n", f[7]);
        Assert.Contains("message: The door has been forced open", f[7]);
        // f[8] is the empty line, a frame with no command.
        Assert.Contains("crosshair: \n", f[8]);
        Assert.Contains("message: The door has been unlocked", f[10]);
        Assert.Contains("message: I can escape through here now", f[12]);
        Assert.Contains("limits -90..90, velocity (-0.20, 0.48, 1.20)", f[13]); // away from the player
        Assert.Contains("Placed ladder: active True", f[14]);
    }

    [Fact]
    public void ExamineSpeaksOnce()
    {
        var f = Play("Play", "walk 12 0", "Interact");
        Assert.Contains("sound: Barrier voiceover", f[1]);
        Assert.Contains("message: No way past this", f[1]);
        Assert.DoesNotContain("sound", f[2]);
    }

    [Fact]
    public void PauseStopsTimeAndResumes()
    {
        var f = Play("Play", "Pause", "Pause");
        Assert.Contains("log: esc\ntime 0; cursor None, mouse look free; shown: Pause menu", f[1]);
        Assert.Contains("log: esc\ntime 1; cursor Confined, mouse look locked; shown: HUD, Player\n", f[2]);
    }

    [Fact]
    public void RespawnZonePutsThePlayerBack()
    {
        // Walking off first moves the player away, so the expected (0, 1, 0) shows the player was
        // put back after entering the zone at (0, 1, -3).
        Assert.Contains("Player: active True, at (0.00, 1.00, 0.00)", Play("Play", "walk 3 -1", "walk 0 -3", "show Player")[3]);
    }

    [Fact]
    public void WinShowsTheEndThenReloadStartsAfresh()
    {
        var f = Play("Play", "Interact", "walk 14 0", "show Menu camera", "Reload", "show crowbar");
        Assert.Contains("log: end\ntime 0; cursor None, mouse look locked; shown: End screen, Menu camera\n", f[2]);
        // The menu camera is expected where the player camera was, 1.6 up at x 14.
        Assert.Contains("at (14.00, 1.60, 0.00)", f[3]);
        Assert.Contains("shown: Main menu, Menu camera\n", f[4]);
        Assert.Contains("crowbar: active True", f[5]);
    }

    [Fact]
    public void WeatherFollowsAndWindDrifts()
    {
        var f = Play(new[] { "Play", "walk 4 0", "show Weather" }.Concat(Enumerable.Repeat("show Wind", 30)).ToArray());
        Assert.Contains("Weather: active True, at (4.00, 51.00, 0.00)", f[2]);
        // Reads the five characters after "volume", as the 0.000 format writes them, for each of
        // the thirty Wind frames.
        var volumes = f.Skip(3).Select(s => float.Parse(s.Split("volume ")[1][..5])).ToList();
        Assert.All(volumes, v => Assert.InRange(v, 0, 0.5f));
        Assert.True(volumes.Distinct().Count() > 1);
    }

    [Fact]
    public void NothingHappensWithoutAUsableItemOrTarget()
    {
        // Two half turns: the first faces -z, away from the items and doors, and the second brings
        // the rotation to (0, 0, 0, -1), the same facing as at the start.
        var f = Play("Play", "turn 180", "Interact", "Drop", "Scroll 1", "turn 180", "walk 6 0", "Interact", "show Door hinge");
        Assert.DoesNotContain("sound", f[2] + f[3] + f[4] + f[7]);
        Assert.Contains("crosshair: \n", f[6]);
        Assert.Contains("limits 0..0", f[8]);
    }

    [Fact]
    public void InteractableTagWithoutInteractableLogsNull()
    {
        Play("Play");
        // The sign is added after the scene is built and stays until the next Play reloads.
        // Walking to -2 0 puts it straight ahead of the camera.
        new GameObject("Sign") { tag = "Interactable" }.AddComponent<Collider>().transform.localPosition = new Vector3(-2, 1.6f, 1.5f);
        Assert.Contains("log: null", Frame("walk -2 0"));
    }
}
