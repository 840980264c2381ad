/*
 * SQLite row of a stastika record. It ties a player (ID_player) to a Natchalo value and three
 * module columns, all stored as strings.
 */
using SQLite4Unity3d;
using UnityEngine;

public class stastika
{
    [PrimaryKey, AutoIncrement]
    public int ID
    {
        get; set;
    }

    public int ID_player
    {
        get; set;
    }
    public string Natchalo
    {
        get; set;
    }

    public string ID_firstModule
    {
        get; set;
    }

    public string ID_twoModule
    {
        get; set;
    }

    public string ID_thirdModule
    {
        get; set;
    }

    /// <summary>
    /// Lists every column in one line, in declaration order.
    /// </summary>
    public override string ToString()
    {
        return string.Format("[stastika: ID={0}, ID_player={1}, Natchalo={2}, ID_firstModule={3}, ID_twoModule={4}, ID_thirdModule={5}]", ID, ID_player, Natchalo, ID_firstModule, ID_twoModule, ID_thirdModule);
    }
}
