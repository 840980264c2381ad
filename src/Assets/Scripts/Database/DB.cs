/*
 * Opens a read-write SQLite connection to RoboCourse.db in the persistent data path. When no file
 * exists there yet, it first copies the database from StreamingAssets.
 */
using SQLite4Unity3d;
using UnityEngine;

public class DB
{
    private SQLiteConnection _connection;

    public DB()
    {
        string databaseName = "RoboCourse.db";
        var filepath = string.Format("{0}/{1}", Application.persistentDataPath, databaseName);

        // The copy runs only when the persistent file is absent, so later launches keep their
        // written data.
        if (!System.IO.File.Exists(filepath))
        {
            Debug.Log("Database not in Persistent path");
            System.IO.File.Copy(Application.dataPath + "/StreamingAssets/" + databaseName, filepath);
            Debug.Log("Database written");
        }

        // The Create flag lets SQLite make an empty file if the path is still missing.
        _connection = new SQLiteConnection(filepath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create);
        Debug.Log("Final PATH: " + filepath);
    }

    public SQLiteConnection GetConnection()
    {
        return _connection;
    }
}
