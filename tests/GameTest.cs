/*
 * Base class for the scene tests. Each test builds a fresh Game whose persistent data folder is a
 * new temporary directory, and can seed the SQLite database there with teachers, students and
 * module results. The game is then driven through text commands, and the assertions search the
 * concatenated outputs. Start must run before Run or LogIn, since both use the Game it creates,
 * and StartWithAccounts calls Start before opening the database file. Tests run one at a time
 * because they set static state such as Application.persistentDataPath and Screen.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SQLite;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    /// <summary>
    /// A new directory for each test-class instance, so every test begins with no database and no
    /// saved settings.
    /// </summary>
    protected readonly string folder = Directory.CreateTempSubdirectory("robocourse").FullName;
    private Game game;

    protected void Start()
    {
        Application.persistentDataPath = folder;
        game = new Game();
    }

    protected void StartWithAccounts()
    {
        Start();
        // Rows get ids 1, 2, … in insertion order, and the foreign keys depend on that: ID_prepod
        // = 1 is Петров, and ID_player = 4 is Борисов.
        using var db = new SQLiteConnection(Path.Combine(folder, "RoboCourse.db"));
        db.InsertAll(new object[]
        {
            new prepods { FullName = "Петров", Name = "Пётр", OtName = "Петрович", Email = "petrov@robo.ru", Pass = "123" },
            new prepods { FullName = "Сидорова", Name = "Мария", OtName = "Ивановна", Email = "sidorova@robo.ru", Pass = "456" },
            new players { FullName = "Иванов", Name = "Иван", OtName = "Иванович", Email = "ivanov@robo.ru", Pass = "qwe", ID_prepod = 1 },
            new players { FullName = "Алексеева", Name = "Анна", OtName = "Сергеевна", Email = "alekseeva@robo.ru", Pass = "asd", ID_prepod = 1 },
            new players { FullName = "Смирнов", Name = "Олег", OtName = "Павлович", Email = "smirnov@robo.ru", Pass = "zxc", ID_prepod = 2 },
            new players { FullName = "Борисов", Name = "Борис", OtName = "Борисович", Email = "borisov@robo.ru", Pass = "rty", ID_prepod = 1 },
            new ModulFirst { ID_player = 1, TestProzent = 80, Practika = "зачёт" },
            new ModulFirst { ID_player = 2, TestProzent = 95, Practika = "зачёт" },
            new ModulFirst { ID_player = 3, TestProzent = 50, Practika = "незачёт" },
            new ModulTwo { ID_player = 1, TestProzent = 70, Practika = "незачёт" },
            new ModulTwo { ID_player = 4, TestProzent = 90, Practika = "зачёт" },
            new ModulThird { ID_player = 1, TestProzent = 60, Practika = "зачёт" }
        });
    }

    protected string Run(params string[] commands)
    {
        // Concat enumerates the lazy Select in order, so the commands run one after another and
        // their outputs join in the same order.
        return string.Concat(commands.Select(game.Execute));
    }

    protected string LogIn(string email, string password)
    {
        return Run($"type emailInput {email}", $"type passwordInput {password}", "click loginButton", "show");
    }

    protected static string[] Column(string shown, string text)
    {
        // Drops the first match, so four theoryText lines give three values; the greedy (.*) still
        // stops at the end of its line.
        return Regex.Matches(shown, text + ": \"(.*)\"").Select(m => m.Groups[1].Value).Skip(1).ToArray();
    }
}
