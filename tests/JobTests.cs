using System.IO;
using UnityEngine;
using Xunit;

public class JobTests
{
    [Fact]
    public void SplashLoadsTheMainMenuAfterFiveSeconds()
    {
        File.Delete(Engine.prefsFile);
        Engine.scenes.Clear();
        Engine.scenes.Add(("Splash", () => new GameObject("SplashManager").AddComponent<SplashManager>()));
        Engine.scenes.Add(("MainMenu", () => { }));
        Engine.Start();
        Engine.Run(4.9f);
        Assert.NotNull(GameObject.Find("SplashManager"));
        Engine.Run(0.2f);
        Assert.Null(GameObject.Find("SplashManager"));
    }
}
