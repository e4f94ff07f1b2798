using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each job of shared/jobs.md played as the example host plays it: a scene loaded, then commands.
// One class, so the tests run one at a time over the static engine stand-in.
public class JobTests
{
    readonly StringWriter log = new StringWriter();

    public JobTests()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
    }

    static void Play(params string[] commands)
    {
        foreach (string command in commands)
            Program.Execute(command);
    }

    static GameObject Get(string name)
    {
        return Application.scene.Find(g => g.name == name);
    }

    static bool Shown(string name)
    {
        return Get(name).activeInHierarchy;
    }

    #region Demo

    [Fact]
    public void D3_SpinnerTurnsRotateSpeedAroundYEachFrame()
    {
        Program.Load("demo");
        Play("wait 10");
        Assert.Equal(22, Get("Spinner").transform.localEulerAngles.y, 3);
    }

    #endregion
}
