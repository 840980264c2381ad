/*
 * Menu scene tests: the database file after the first start and its accounts after a restart,
 * error-panel timing, password masking, quitting, and resolution and fullscreen settings that
 * survive a restart only when applied.
 */
using System.IO;
using UnityEngine;

public class MenuSceneTests : GameTest
{
    [Fact]
    public void FirstStartCopiesDatabaseAndLaterStartsKeepIt()
    {
        StartWithAccounts();
        Assert.True(File.Exists(Path.Combine(folder, "RoboCourse.db")));
        // A second Start over the same folder must keep the seeded rows, since the login below
        // depends on them.
        Start();
        Assert.Contains("Сцена: PlayerScene", LogIn("ivanov@robo.ru", "qwe"));
    }

    [Fact]
    public void LoginErrorsShowInErrorPanelForThreeSecondsAfterTheLast()
    {
        StartWithAccounts();
        Assert.Contains("errorText: \"Пожалуйста, заполните все поля\"", Run("click loginButton", "show"));
        // The second error comes at 2 s and the show at 4 s, only 2 s after that error, so the
        // panel is still up.
        Assert.Contains("errorText: \"Пожалуйста, заполните все поля\"", Run("wait 2", "type emailInput ivanov@robo.ru", "click loginButton", "wait 2", "show"));
        // At 3.1 s after the last error the panel is gone, so its three seconds restart with each
        // new error.
        Assert.DoesNotContain("errorPanel", Run("wait 1.1", "show"));
        // A wrong password for an existing email gives a different message from the empty-field
        // one.
        Assert.Contains("errorText: \"Неверный email или пароль\"", LogIn("ivanov@robo.ru", "123"));
    }

    [Fact]
    public void ShowPasswordButtonShowsAndHidesThePassword()
    {
        Start();
        Assert.Contains("passwordInput: [***]", Run("type passwordInput qwe", "show"));
        Assert.Contains("passwordInput: [qwe]", Run("click showPasswordButton", "show"));
        Assert.Contains("passwordInput: [***]", Run("click showPasswordButton", "show"));
    }

    [Fact]
    public void ExitButtonQuits()
    {
        Start();
        Run("click exitApplicationButton");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void SettingsListDistinctResolutionsAndApplyIsKeptForTheNextStart()
    {
        Start();
        var shown = Run("click settingsButton", "show");
        // Angle brackets mark the selected entry.
        Assert.Contains("resolutionDropdown: 1024x768 | 1280x720 | 1600x900 | <1920x1080>", shown);
        Assert.Contains("fullscreenToggle: [x]", shown);
        // Closing without apply discards the choice of index 0, so the width stays 1920.
        Assert.DoesNotContain("settingsPanel", Run("choose resolutionDropdown 0", "click closeButton", "show"));
        Assert.Equal(1920, Screen.currentResolution.width);

        Assert.DoesNotContain("settingsPanel", Run("click settingsButton", "choose resolutionDropdown 1", "toggle fullscreenToggle", "click applyButton", "show"));
        Assert.Equal((1280, 720, false), (Screen.currentResolution.width, Screen.currentResolution.height, Screen.fullScreen));
        // A new Game reads back the applied values instead of the defaults.
        Start();
        Assert.Equal((1280, 720, false), (Screen.currentResolution.width, Screen.currentResolution.height, Screen.fullScreen));
        Assert.Contains("fullscreenToggle: [ ]", Run("click settingsButton", "show"));
    }
}
