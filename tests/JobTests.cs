using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job through the example's scenes and commands, as the program runs it.</summary>
public class JobTests
{
    readonly StringWriter output = new StringWriter();

    public JobTests() => Console.SetOut(output);

    int Printed(string line) => output.ToString().Split('\n').Count(l => l.TrimEnd() == line);

    [Fact]
    public void StartScreenTapOnTheButtonSavesTheIdAndLoadsTheLoadingScreen()
    {
        PlayerPrefs.DeleteAll();
        Program.Start("CardScreen");
        Program.Do("tap 100 100");
        Program.Do("frames 1");
        Assert.Equal("", PlayerPrefs.GetString("ScanARID"));
        Assert.Equal(0, Printed("level: loaded LoadingScene"));

        CardScreenManager.LScene = "";
        Program.Do("tap 540 850");
        Program.Do("frames 1");
        Assert.Equal("AR Photo Scan", PlayerPrefs.GetString("ScanARID"));
        Assert.Equal("U5-VirtualButtons", CardScreenManager.LScene);
        Assert.Equal(1, Printed("level: loaded LoadingScene"));

        // A later start reads the saved ID.
        PlayerPrefs.SetString("ScanARID", "Book 2");
        Program.Start("CardScreen");
        Program.Do("tap 540 850");
        Assert.Equal("Book 2", CardScreenManager.ABF_sID);
        Assert.Equal("Book 2", PlayerPrefs.GetString("ScanARID"));
    }

    [Fact]
    public void LoadingScreenTurnsTheSpinnerAndLoadsTheNextLevelOnce()
    {
        CardScreenManager.LScene = "NoSuchLevel";
        Program.Start("LoadingScene");
        var spinner = Assert.Single(Engine.Draws);
        Assert.Equal(new Rect(476, 896, 128, 128), spinner.rect);
        Assert.Equal((Time.frameCount - 1) * 4, spinner.rotation);

        Program.Do("frames 3");
        Assert.Equal(1, Printed("level: no scene named NoSuchLevel"));
        Assert.Equal(Time.frameCount - 1, Engine.Draws.Single().rotation / 4);
        CardScreenManager.LScene = "U5-VirtualButtons";
    }
}
