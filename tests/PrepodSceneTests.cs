/*
 * Teacher scene tests: the greeting, navigation to statistics and logout, and the statistics table
 * with per-module results, sorting and search, all checked against the seeded rows.
 */
using UnityEngine;

public class PrepodSceneTests : GameTest
{
    [Fact]
    public void TeacherLoginOpensPrepodSceneWithGreeting()
    {
        StartWithAccounts();
        var shown = LogIn("petrov@robo.ru", "123");
        Assert.Contains("Сцена: PrepodScene", shown);
        // The greeting uses the first name and patronymic, not the surname.
        Assert.Contains("greetingText: \"Здравствуйте, Пётр Петрович!\"", shown);
    }

    [Fact]
    public void StatistikaButtonOpensStatisticsAndLogoutReturnsToMenu()
    {
        StartWithAccounts();
        LogIn("petrov@robo.ru", "123");
        Assert.Contains("Сцена: StatistikaScene", Run("click statistikaButton", "show"));
        Assert.Contains("Сцена: PrepodScene", Run("click backButton", "show"));
        Assert.Contains("Сцена: MenuScene", Run("click logoutButton", "show"));
        // Logout clears the teacher from SessionData.
        Assert.Null(SessionData.GetUserData<prepods>());
    }

    [Fact]
    public void StatisticsListOwnStudentsWithResultsOfTheChosenModule()
    {
        StartWithAccounts();
        LogIn("petrov@robo.ru", "123");
        var shown = Run("click statistikaButton", "show");
        // Only students with ID_prepod 1 appear, numbered in id order; Смирнов belongs to teacher
        // 2.
        Assert.Equal(new[] { "1", "2", "3" }, Column(shown, "numberText"));
        Assert.Equal(new[] { "Иванов Иван Иванович", "Алексеева Анна Сергеевна", "Борисов Борис Борисович" }, Column(shown, "fullNameText"));
        // Борисов (id 4) has no ModulFirst row, so his result shows as н/д.
        Assert.Equal(new[] { "80%", "95%", "н/д" }, Column(shown, "theoryText"));
        Assert.Equal(new[] { "зачёт", "зачёт", "н/д" }, Column(shown, "practiceText"));

        shown = Run("click module2Button", "show");
        // Module 2 rows exist only for ids 1 and 4, so Алексеева gets н/д.
        Assert.Equal(new[] { "70%", "н/д", "90%" }, Column(shown, "theoryText"));
        Assert.Equal(new[] { "60%", "н/д", "н/д" }, Column(Run("click module3Button", "show"), "theoryText"));
    }

    [Fact]
    public void SortsOrderByTheoryAndByNameAndRebuildTheTable()
    {
        StartWithAccounts();
        LogIn("petrov@robo.ru", "123");
        Run("click statistikaButton");
        // н/д sorts below any percentage: it comes last when descending and first when ascending.
        Assert.Equal(new[] { "95%", "80%", "н/д" }, Column(Run("click sortDescendingButton", "show"), "theoryText"));
        Assert.Equal(new[] { "н/д", "80%", "95%" }, Column(Run("click sortAscendingButton", "show"), "theoryText"));
        var shown = Run("click sortAlphabeticalButton", "show");
        Assert.Equal(new[] { "Алексеева Анна Сергеевна", "Борисов Борис Борисович", "Иванов Иван Иванович" }, Column(shown, "fullNameText"));
        // Numbers are reassigned after sorting, and the header row remains.
        Assert.Equal(new[] { "1", "2", "3" }, Column(shown, "numberText"));
        Assert.Contains("header", shown);
    }

    [Fact]
    public void SearchKeepsRowsWhoseNameHoldsTheTextInAnyCase()
    {
        StartWithAccounts();
        LogIn("petrov@robo.ru", "123");
        Run("click statistikaButton");
        // The search ignores case: АН matches ан in Иванов and Ан in Анна, while Борисов contains
        // neither.
        Assert.Equal(new[] { "Иванов Иван Иванович", "Алексеева Анна Сергеевна" }, Column(Run("type searchInputField АН", "show"), "fullNameText"));
        Assert.Equal(new[] { "Борисов Борис Борисович" }, Column(Run("type searchInputField борисович", "show"), "fullNameText"));
        // An empty search brings back all three rows.
        Assert.Equal(3, Column(Run("type searchInputField", "show"), "fullNameText").Length);
    }
}
