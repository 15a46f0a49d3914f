// Stand-in for SQL Server Compact (System.Data.SqlServerCe), which runs on Windows only: the
// database file is a SQLite file, handled by Mono.Data.Sqlite, and replication fetches the
// publication from the stand-in sync server (Serwer.cs). Only the members the program calls.
using System;
using System.Data.Common;
using System.IO;
using System.Net;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : DbException
    {
        public SqlCeException(string message, Exception inner) : base(message, inner) { }

        // Every SQLite error comes out as SqlCeException, as SQL Server Compact reports its own.
        internal static T Sqlite<T>(Func<T> work)
        {
            try { return work(); }
            catch (SqliteException e) { throw new SqlCeException(e.Message, e); }
        }
    }

    public class SqlCeConnection : IDisposable
    {
        internal readonly SqliteConnection sqlite;
        internal readonly string file;

        public SqlCeConnection(string connectionString)
        {
            DbConnectionStringBuilder parts = new DbConnectionStringBuilder();
            parts.ConnectionString = connectionString;
            file = (string)parts["Data Source"];
            sqlite = new SqliteConnection("Data Source=" + file);
        }

        // SQL Server Compact opens only an existing file; SQLite would create an empty one.
        public void Open()
        {
            if (!File.Exists(file))
                throw new SqlCeException("The database file cannot be found. [ Data Source = " + file + " ]", null);
            SqlCeException.Sqlite(() => { sqlite.Open(); return 0; });
        }

        public void Close() { sqlite.Close(); }
        public void Dispose() { sqlite.Dispose(); }
    }

    public class SqlCeCommand
    {
        private readonly SqliteCommand sqlite;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            sqlite = new SqliteCommand(commandText, connection.sqlite);
        }

        public SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(SqlCeException.Sqlite(() => sqlite.ExecuteReader()));
        }
    }

    public class SqlCeDataReader : IDisposable
    {
        private readonly SqliteDataReader sqlite;

        internal SqlCeDataReader(SqliteDataReader reader) { sqlite = reader; }

        public bool Read() { return SqlCeException.Sqlite(() => sqlite.Read()); }
        public string GetString(int i) { return SqlCeException.Sqlite(() => sqlite.GetString(i)); }
        public DateTime GetDateTime(int i) { return SqlCeException.Sqlite(() => sqlite.GetDateTime(i)); }
        public void Close() { sqlite.Close(); }
        public void Dispose() { sqlite.Dispose(); }
    }

    public enum SecurityType { DBAuthentication, NTAuthentication }

    public enum AddOption { ExistingDatabase, CreateDatabase }

    /// <summary>
    /// Merge replication reduced to what the program does: the agent at InternetUrl hands over
    /// the publication as lines "table;value1;value2;...", which replace the rows of those tables
    /// in the subscriber file, and the time of the sync is kept in __sysMergeSubscriptions.
    /// </summary>
    public class SqlCeReplication : IDisposable
    {
        public string InternetUrl { get; set; }
        public string Publisher { get; set; }
        public string PublisherDatabase { get; set; }
        public SecurityType PublisherSecurityMode { get; set; }
        public string Publication { get; set; }
        public string Subscriber { get; set; }
        public string SubscriberConnectionString { get; set; }

        public void AddSubscription(AddOption option)
        {
            if (option == AddOption.CreateDatabase)
            {
                SqlCeConnection subscriber = new SqlCeConnection(SubscriberConnectionString);
                SqlCeException.Sqlite(() => { SqliteConnection.CreateFile(subscriber.file); return 0; });
            }
        }

        public void Synchronize()
        {
            string publication;
            try
            {
                using (WebClient agent = new WebClient())
                    publication = agent.DownloadString(InternetUrl + "?publikacja=" + Uri.EscapeDataString(Publication));
            }
            catch (WebException e)
            {
                throw new SqlCeException("A request to send data to the computer running IIS has failed. " + e.Message, e);
            }
            using (SqlCeConnection subscriber = new SqlCeConnection(SubscriberConnectionString))
            {
                subscriber.Open();
                SqlCeException.Sqlite(() => { Write(subscriber.sqlite, publication); return 0; });
            }
        }

        private void Write(SqliteConnection subscriber, string publication)
        {
            using (SqliteTransaction transaction = subscriber.BeginTransaction())
            {
                foreach (string line in publication.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] fields = line.Split(';');
                    string table = "[" + fields[0] + "]", columns = "", values = "";
                    SqliteCommand insert = new SqliteCommand(subscriber);
                    for (int i = 1; i < fields.Length; i++)
                    {
                        columns += (i > 1 ? ", " : "") + "[" + i + "] text";
                        values += (i > 1 ? ", " : "") + "@p" + i;
                        insert.Parameters.AddWithValue("@p" + i, fields[i]);
                    }
                    Execute(subscriber, "create table if not exists " + table + " (" + columns + ")");
                    Execute(subscriber, "delete from " + table);
                    insert.CommandText = "insert into " + table + " values (" + values + ")";
                    insert.ExecuteNonQuery();
                }
                Execute(subscriber, "create table if not exists __sysMergeSubscriptions (Publication text, LastSuccessfulSync datetime)");
                SqliteCommand sync = new SqliteCommand("delete from __sysMergeSubscriptions where Publication = @publication; " +
                    "insert into __sysMergeSubscriptions values (@publication, @now)", subscriber);
                sync.Parameters.AddWithValue("@publication", Publication);
                sync.Parameters.AddWithValue("@now", DateTime.Now);
                sync.ExecuteNonQuery();
                transaction.Commit();
            }
        }

        private static void Execute(SqliteConnection connection, string sql)
        {
            new SqliteCommand(sql, connection).ExecuteNonQuery();
        }

        public void Dispose() { }
    }
}
