/*
 * SQLite row for a prepod account: three name parts plus the Email and Pass that
 * RoboCourseService.FindPrepod matches exactly at login.
 */
using SQLite4Unity3d;
using UnityEngine;

public class prepods
{
    [PrimaryKey, AutoIncrement]
    public int ID
    {
        get; set;
    }

    public string FullName
    {
        get; set;
    }

    public string Name
    {
        get; set;
    }

    public string OtName
    {
        get; set;
    }

    public string Email
    {
        get; set;
    }

    public string Pass
    {
        get; set;
    }

    public override string ToString()
    {
        // The output includes Pass along with every other column.
        return string.Format("[prepods: ID={0}, FullName={1},  Name={2}, OtName={3}, Email={4}, Pass={5}]", ID, FullName, Name, OtName, Email, Pass);
    }
}
