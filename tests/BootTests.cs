/*
 * Boots twice: with no saved "First" flag the start object loads NationChoose with the token at 3,
 * and once "First" is saved it loads MainMenu with the token still at the 7 set before.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void FirstLaunchOpensNationChooseThenMainMenuOnceFirstIsSaved()
    {
        Boot();
        Obj("Start").AddComponent<GoToMainMenu>();
        Assert.Equal("NationChoose", Loaded());
        Assert.Equal(3, RunTimeData.Instance.Token);

        RunTimeData.Instance.Token = 7;
        ES2.Save<bool>(true, "First");
        Host.Clear();
        Boot();
        Obj("Start").AddComponent<GoToMainMenu>();
        Assert.Equal("MainMenu", Loaded());
        Assert.Equal(7, RunTimeData.Instance.Token);
    }
}
