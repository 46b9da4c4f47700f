// Stand-in for the screenshot plug-in: Save captures the (stand-in, so blank) screen at the end of
// the frame and writes it as <albumName>/<fileName>.png.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
    public static event Action<string> ScreenshotFinishedSaving;
#pragma warning disable CS0067 // raised by the plug-in's saving of existing images, which no script calls
    public static event Action<string> ImageFinishedSaving;
#pragma warning restore CS0067

    public static IEnumerator Save(string fileName, string albumName, bool callback)
    {
        yield return new WaitForEndOfFrame();
        var screen = new Texture2D(Screen.width, Screen.height);
        screen.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        Directory.CreateDirectory(albumName);
        string path = albumName + "/" + fileName + ".png";
        File.WriteAllBytes(path, screen.EncodeToPNG());
        if (callback) ScreenshotFinishedSaving?.Invoke(path);
    }
}
