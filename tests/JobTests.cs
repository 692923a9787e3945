using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test runs a job from the start (the example's scenes and the player loop) with the lines a
/// player types. The engine is static, so the tests of this one class run one at a time.
/// </summary>
public class JobTests
{
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        File.Delete(Engine.prefsFile);
        SoundManager.instance = null;
        AdsManager.instance = null;
        Console.SetOut(output);
    }

    string Play(string lines, RuntimePlatform platform = RuntimePlatform.Android)
    {
        Program.Start(platform);
        return Then(lines);
    }

    string Then(string lines)
    {
        foreach (string line in lines.Split('\n'))
        {
            Program.Do(line);
        }
        return output.ToString();
    }

    [Fact]
    public void SplashLoadsTheMainMenuAfterFiveSeconds()
    {
        Assert.DoesNotContain("MainMenu", Play("wait 4.9"));
        Assert.Contains("scene loaded: MainMenu (1)", Then("wait 0.2"));
    }
}
