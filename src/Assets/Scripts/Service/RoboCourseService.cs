/*
 * Wraps the connection from DB with queries. Login lookups match players and prepods on exact
 * email and password. A prepod's students are returned ordered by ID. For each of the three module
 * tables, it returns the first row for a given player.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RoboCourseService
{
    private DB db;

    public RoboCourseService()
    {
        // Each service instance opens its own connection through a new DB.
        db = new DB();
    }

    /// <summary>
    /// Returns null when no row matches; MenuScene relies on that to try the next role.
    /// </summary>
    public players FindPlayer(string email, string password)
    {
        return db.GetConnection().Table<players>()
            .Where(p => p.Email == email && p.Pass == password)
            .FirstOrDefault();
    }

    public prepods FindPrepod(string email, string password)
    {
        return db.GetConnection().Table<prepods>()
            .Where(p => p.Email == email && p.Pass == password)
            .FirstOrDefault();
    }

    // Получение списка студентов преподавателя
    public List<players> GetStudentsByPrepodId(int prepodId)
    {
        // Явно указываем, что функция будет далее IEnumerable<players>
        var students = db.GetConnection().Table<players>()
                         .Where(p => p.ID_prepod == prepodId) as IEnumerable<players>;

        // Работаем с коллекцией через LINQ
        return students.OrderBy(p => p.ID).ToList(); // Упорядочиваем по ID и возвращаем список
    }

    /// <summary>
    /// If a player has several rows, only the first one SQLite returns is used; null if none exist.
    /// </summary>
    public ModulFirst GetModuleFirstData(int studentId)
    {
        return db.GetConnection().Table<ModulFirst>()
            .FirstOrDefault(m => m.ID_player == studentId);
    }

    public ModulTwo GetModuleSecondData(int studentId)
    {
        return db.GetConnection().Table<ModulTwo>()
            .FirstOrDefault(m => m.ID_player == studentId);
    }

    public ModulThird GetModuleThirdData(int studentId)
    {
        return db.GetConnection().Table<ModulThird>()
            .FirstOrDefault(m => m.ID_player == studentId);
    }
}
