/*
 * Student scene tests after login: greeting and per-module results from the seeded rows, buttons
 * that swap objects, a timed warning, exit to the menu, and capsule movement, jumping and a menu
 * opened with E. Capsule looks up the object tagged Player on every call, so it reflects the state
 * after the last Run.
 */
using UnityEngine;

public class PlayerSceneTests : GameTest
{
    private static Vector3 Capsule => GameObject.FindGameObjectWithTag("Player").transform.position;

    [Fact]
    public void StudentLoginShowsGreetingNameAndModuleResults()
    {
        StartWithAccounts();
        var shown = LogIn("ivanov@robo.ru", "qwe");
        // Иванов has rows in all three modules: 80% and 60% come from the ModulFirst and
        // ModulThird rows, and незачёт from the ModulTwo row.
        Assert.Contains("greetingText: \"Здравствуйте, Иванов Иван\"", shown);
        Assert.Contains("fullNameText: \"ФИО: Иванов Иван Иванович\"", shown);
        Assert.Contains("theoryText1: \"Теоретическая часть: 80%\"", shown);
        Assert.Contains("practiceText2: \"Практическая часть: незачёт\"", shown);
        Assert.Contains("theoryText3: \"Теоретическая часть: 60%\"", shown);

        Run("click exitButton");
        shown = LogIn("alekseeva@robo.ru", "asd");
        Assert.Contains("theoryText1: \"Теоретическая часть: 95%\"", shown);
        // Алексеева has no ModulTwo row, so that text is empty rather than left over from the
        // previous student.
        Assert.Contains("theoryText2: \"\"", shown);
    }

    [Fact]
    public void ButtonsSwitchObjectsShowWarningsAndExitToMenu()
    {
        StartWithAccounts();
        LogIn("ivanov@robo.ru", "qwe");
        var shown = Run("click firstButton", "show");
        Assert.Contains("secondObject", shown);
        Assert.DoesNotContain("firstObject", shown);
        shown = Run("click secondButton", "show");
        Assert.Contains("thirdObject", shown);
        Assert.DoesNotContain("secondObject", shown);

        // Clicks at 0 s and 2 s and a show at 4 s are still within three seconds of the last
        // click, and the next 1.1 s ends the warning.
        Assert.Contains("warningObject", Run("click buttonLoginM2", "wait 2", "click buttonLoginM3", "wait 2", "show"));
        Assert.DoesNotContain("warningObject", Run("wait 1.1", "show"));

        Assert.Contains("Сцена: MenuScene", Run("click exitButton", "show"));
        Assert.Null(SessionData.GetUserData<players>());
    }

    [Fact]
    public void AxesMoveAndTurnTheCapsuleAndSpaceJumpsOnlyFromTheGround()
    {
        StartWithAccounts();
        LogIn("ivanov@robo.ru", "qwe");
        // move takes the horizontal axis, the vertical axis and seconds; 1 s of vertical input
        // gives z 5, so 5 units per second.
        Assert.Contains("Capsule: позиция (0.00, 1.00, 5.00), поворот 0°", Run("move 0 1 1", "show"));
        // 0.5 s of horizontal input moves x by 2.5 and turns 50°, which is 100° per second.
        Assert.Contains("Capsule: позиция (2.50, 1.00, 5.00), поворот 50°", Run("move 1 0 0.5", "show"));

        Run("key Space", "wait 0.3");
        Assert.True(Capsule.y > 1.5f);
        // The second Space comes mid-air and adds nothing, so 1.02 s after the first jump the
        // capsule is back on the ground at y 1.
        Run("key Space", "wait 0.72");
        Assert.Equal(1f, Capsule.y);
    }

    [Fact]
    public void NearPlayerMenuEOpensItAndEscapeClosesIt()
    {
        StartWithAccounts();
        LogIn("ivanov@robo.ru", "qwe");
        Assert.DoesNotContain("menuCanvas", Run("key E", "show"));

        // 0.2 s forward at 5 units per second takes z from 0 to 1, which is close enough for E;
        // the second move is ignored while the menu is open, so z stays 1.
        var shown = Run("move 0 1 0.2", "key E", "move 0 1 0.2", "show");
        Assert.Contains("menuCanvas", shown);
        Assert.DoesNotContain("greetingText", shown);
        Assert.Equal(1f, Capsule.z, 3);

        // Escape restores movement, so backing off for 0.2 s returns z to 0.
        shown = Run("key Escape", "move 0 -1 0.2", "show");
        Assert.DoesNotContain("menuCanvas", shown);
        Assert.Contains("greetingText", shown);
        Assert.Equal(0f, Capsule.z, 3);
    }
}
