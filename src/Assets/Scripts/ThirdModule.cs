/*
 * SQLite row holding one player's third-module result, a test percentage and a practice text,
 * found by GetModuleThirdData through ID_player.
 */
using SQLite4Unity3d;
using UnityEngine;

public class ModulThird : IModuleData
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
    public int TestProzent
    {
        get; set;
    }

    public string Practika
    {
        get; set;
    }

    public override string ToString()
    {
        return string.Format("[ModulThird: ID={0}, ID_player={1}, TestProzent={2}, Practika={3}]", ID, ID_player, TestProzent, Practika);
    }
}
