// Stand-in for SQL Server's System.Data.SqlClient, which cannot run here. These classes stand in the
// global namespace, so the pages bind to them before the framework's, and hand every command to
// Mono.Data.Sqlite on the database that the connection string names. A stored procedure runs the SQL
// kept in App_Data/<procedure name>.sql with the command's parameters.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

public class SqlConnection : IDisposable
{
    internal readonly SqliteConnection Connection;

    public SqlConnection(string connectionString)
    {
        Connection = new SqliteConnection(connectionString);
    }

    public void Open()
    {
        Connection.Open();
    }

    public void Close()
    {
        Connection.Close();
    }

    public void Dispose()
    {
        Connection.Dispose();
    }
}

public class SqlParameterCollection
{
    private readonly SqliteParameterCollection parameters;

    internal SqlParameterCollection(SqliteParameterCollection parameters)
    {
        this.parameters = parameters;
    }

    public DbParameter AddWithValue(string parameterName, object value)
    {
        return parameters.AddWithValue(parameterName, value);
    }

    // SQLite keeps each value's own type, so the declared one is not needed.
    public DbParameter Add(string parameterName, SqlDbType sqlDbType)
    {
        return parameters.AddWithValue(parameterName, null);
    }
}

public class SqlCommand
{
    internal readonly SqliteCommand Command;

    public SqlCommand(string cmdText, SqlConnection connection)
    {
        Command = new SqliteCommand(cmdText, connection.Connection);
        Parameters = new SqlParameterCollection(Command.Parameters);
    }

    public SqlParameterCollection Parameters { get; private set; }

    public CommandType CommandType
    {
        set
        {
            if (value == CommandType.StoredProcedure)
            {
                string folder = (string)AppDomain.CurrentDomain.GetData("DataDirectory");
                Command.CommandText = File.ReadAllText(Path.Combine(folder, Command.CommandText + ".sql"));
            }
        }
    }

    public int ExecuteNonQuery()
    {
        return Command.ExecuteNonQuery();
    }

    public SqlDataReader ExecuteReader()
    {
        return new SqlDataReader(Command.ExecuteReader());
    }
}

public class SqlDataReader : IDisposable
{
    private readonly SqliteDataReader reader;

    internal SqlDataReader(SqliteDataReader reader)
    {
        this.reader = reader;
    }

    public object this[string name]
    {
        get { return reader[name]; }
    }

    public bool Read()
    {
        return reader.Read();
    }

    public void Dispose()
    {
        reader.Dispose();
    }
}

public class SqlDataAdapter
{
    public SqlCommand SelectCommand { get; set; }

    public int Fill(DataSet dataSet)
    {
        return new SqliteDataAdapter(SelectCommand.Command).Fill(dataSet);
    }
}
