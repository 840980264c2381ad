using SQLite4Unity3d;
using UnityEngine;

public class DB
{
    private SQLiteConnection _connection;

    public DB()
    {
        string databaseName = "RoboCourse.db";
        var filepath = string.Format("{0}/{1}", Application.persistentDataPath, databaseName);

        if (!System.IO.File.Exists(filepath))
        {
            Debug.Log("Database not in Persistent path");
            System.IO.File.Copy(Application.dataPath + "/StreamingAssets/" + databaseName, filepath);
            Debug.Log("Database written");
        }

        var dbPath = filepath;
        _connection = new SQLiteConnection(dbPath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create);
        Debug.Log("Final PATH: " + dbPath);
    }

    public SQLiteConnection GetConnection()
    {
        return _connection;
    }
}
