using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Vuforia;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the app does, through the example's scenes and commands, as the program runs it.</summary>
public class SceneTests
{
    readonly StringWriter output = new StringWriter();

    public SceneTests() => Console.SetOut(output);

    /// <summary>
    /// Counts whole lines equal to the text; TrimEnd drops a trailing carriage return, so either
    /// line ending matches.
    /// </summary>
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
        // The tap's frame only marks the level as pending; this extra frame loads it and prints
        // the 'level: loaded' line.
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
        // The 128-pixel spinner is centred on the 1080 by 1920 screen: (1080 - 128) / 2 = 476 and
        // (1920 - 128) / 2 = 896.
        Assert.Equal(new Rect(476, 896, 128, 128), spinner.rect);
        // Frame raises frameCount at its end, so the frame that drew this was number frameCount -
        // 1, and the test expects 4 degrees for each frame.
        Assert.Equal((Time.frameCount - 1) * 4, spinner.rotation);

        Program.Do("frames 3");
        // The scene is unknown, so the load fails and the loading screen stays, yet the load is
        // tried only once in three frames.
        Assert.Equal(1, Printed("level: no scene named NoSuchLevel"));
        Assert.Equal(Time.frameCount - 1, Engine.Draws.Single().rotation / 4);
        // LScene is static, so it is put back for the other tests.
        CardScreenManager.LScene = "U5-VirtualButtons";
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static bool Playing(string name) => Find(name).GetComponent<AudioSource>().isPlaying;

    [Fact]
    public void VirtualButtonsPlayTheirClipAndParkOrBringTheCharacters()
    {
        Program.Start("U5-VirtualButtons");
        Program.Do("press vb12");
        Program.Do("press vb11");
        Assert.True(Playing("e11"));
        Assert.False(Playing("e12") || Playing("e13"));
        Assert.Equal(new Vector3(0.15f, 0, 0.2f), Find("D1").transform.localPosition);
        Assert.Equal(new Vector3(0, 20, 0), Find("Boy_Standard_pose").transform.localPosition);

        Program.Do("press vb13");
        Assert.Equal(new Vector3(0, 20, 0), Find("D1").transform.localPosition);
        Assert.False(Playing("e11") || Playing("e12"));
        Assert.True(Playing("e13"));
        Assert.Equal(new Vector3(0, 0, 0.15f), Find("Boy_Standard_pose").transform.localPosition);
        Assert.Equal("boy_dance", Find("Boy_Standard_pose").GetComponent<Animation>().clip);

        Program.Do("press vb23");
        Assert.Equal(1.6f, Find("Robot_Standard_pose").GetComponent<Animation>()["robot_jump"].speed);

        string before = output.ToString();
        Program.Do("press vb71");
        // There is no target 7, so vb71 reaches no handler and nothing is printed.
        Assert.Equal(before, output.ToString());
    }

    [Fact]
    public void SelfieMenuSwitchesTheCameraSavesAScreenshotAndPlaysTrackedPages()
    {
        Program.Start("U5-VirtualButtons");
        Program.Do("tap 700 1800");
        Assert.Contains("camera: stopped\ncamera: deinitialised\ncamera: CAMERA_FRONT\ncamera: started\n", output.ToString());
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_FRONT, CameraDevice.Instance.Direction);
        Program.Do("tap 700 1800");
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_BACK, CameraDevice.Instance.Direction);
        Assert.True(CameraDevice.Instance.Running);

        if (Directory.Exists("ScreenshotApp")) Directory.Delete("ScreenshotApp", true);
        Program.Do("tap 540 1800");
        Assert.Equal(1, Printed("screenshot finished saving to ScreenshotApp/MyScreenshot.png"));
        var png = File.ReadAllBytes("ScreenshotApp/MyScreenshot.png");
        // The PNG signature's first four bytes, then the IHDR width and height from offset 16,
        // big-endian: 0 0 4 56 is 4 × 256 + 56 = 1080 and 0 0 7 128 is 7 × 256 + 128 = 1920.
        Assert.Equal(new byte[] { 137, 80, 78, 71, 0, 0, 4, 56, 0, 0, 7, 128 }, png.Take(4).Concat(png.Skip(16).Take(8)));

        // Three taps at one spot: before t2 is found, while it is found and after it is lost; only
        // the middle one plays t21.
        Program.Do("tap 300 1800");
        Program.Do("found t2");
        Assert.True(DefaultTrackableEventHandler.tm2);
        Program.Do("tap 300 1800");
        Program.Do("lost t2");
        Assert.False(DefaultTrackableEventHandler.tm2);
        Program.Do("tap 300 1800");
        Assert.Equal(1, Printed("audio: t21 plays"));
        Assert.Equal(0, Printed("audio: t11 plays"));
    }

    [Fact]
    public void OneFingerTurnsTheCharacterAndTwoFingersZoomIt()
    {
        Program.Start("U5-VirtualButtons");
        var boy = Find("Boy_Standard_pose").transform;
        string Scale() => string.Join(" ", new[] { boy.localScale.x, boy.localScale.y, boy.localScale.z }.Select(v => v.ToString("0.###")));
        Program.Do("touch 100 100 30 0");
        // The test expects one finger moved 30 right to turn the character by -30 × 5 / 60 = -2.5
        // degrees about y; a pure y rotation has y = sin(angle / 2), so asin(y) × 360 / π gives
        // the angle in degrees.
        Assert.Equal(-30 * 5 / 60.0, Math.Asin(boy.localRotation.y) * 360 / Math.PI, 4);

        // A pinch shrinks and a spread grows, whichever finger is lower.
        Program.Do("touch 100 100 10 0 200 300 -10 0");
        Assert.Equal("0.6 0.6 0.6", Scale());
        Program.Do("touch 100 100 10 0 100 300 -10 0");
        Assert.Equal("0.6 0.6 0.6", Scale());
        Program.Do("touch 200 100 10 0 100 300 -10 0");
        Assert.Equal("1 1 1", Scale());
        Program.Do("touch 100 300 -100 0 200 100 0 0");
        Assert.Equal("1.8 1.8 1.8", Scale());
        Program.Do("touch 100 100 100 0 200 300 0 0");
        Assert.Equal("0.4 0.4 0.4", Scale());
    }

    [Fact]
    public void PhotoListFromTheTextFileDrawsFourPairsARowAndATapLoadsTheLoadingScreen()
    {
        Program.Start("PhotoList");
        Assert.Equal(12, Engine.Draws.Count);
        Assert.Equal(new GUI.Draw("button", "Photo 1", new Rect(30, 157.5f, 255, 255), 0), Engine.Draws[0]);
        Assert.Equal(new GUI.Draw("label", "Boy", new Rect(30, 412.5f, 255, 255), 0), Engine.Draws[1]);
        Assert.Equal(new Rect(795, 157.5f, 255, 255), Engine.Draws[6].rect);
        Assert.Equal(new Rect(30, 540, 255, 255), Engine.Draws[8].rect);

        LandscapeLayoutAndATapOnTheFirstButton();
    }

    /// <summary>Turned to landscape, the four columns fill the new width; the first button loads the loading screen.</summary>
    void LandscapeLayoutAndATapOnTheFirstButton()
    {
        // Screen is static, so landscape stays until the next Program.Start restores portrait.
        Screen.SetResolution(1920, 1080, true);
        Program.Do("frames 1");
        Assert.Equal(new Rect(30, 262.5f, 465, 465), Engine.Draws[0].rect);
        Program.Do("tap 100 300");
        Program.Do("frames 1");
        Assert.Equal(1, Printed("level: loaded LoadingScene"));
    }

    [Fact]
    public void PhotoListFromThePhpPageDrawsTheDownloadedPairsAndNothingWhenItFails()
    {
        // Binding port 0 lets the system pick a free port, which is released for SelfieDb to take.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        // WWW builds a new HttpClient for each request, and that client uses DefaultProxy, so the
        // app's fixed URL reaches SelfieDb; finally puts the proxy back for other tests.
        var proxy = HttpClient.DefaultProxy;
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        try
        {
            using (SelfieDb.Serve(port))
            {
                Program.Start("PhotoListPHP");
                // Nothing is drawn on the first frame; the engine resumes a yielded WWW only on
                // the next one.
                Assert.Empty(Engine.Draws);
                Program.Do("frames 1");
                Assert.Equal(10, Engine.Draws.Count);
                Assert.Equal(new GUI.Draw("label", "Anna", new Rect(30, 412.5f, 255, 255), 0), Engine.Draws[1]);
                Assert.Equal(new GUI.Draw("button", "Selfie 5", new Rect(30, 540, 255, 255), 0), Engine.Draws[8]);
                LandscapeLayoutAndATapOnTheFirstButton();
            }
            // With the server disposed the connection fails, WWW sets error, and the list draws
            // nothing even after two frames.
            Program.Start("PhotoListPHP");
            Program.Do("frames 2");
            Assert.Empty(Engine.Draws);
        }
        finally
        {
            HttpClient.DefaultProxy = proxy;
        }
    }
}
