// Stand-in for SQL Server, which can't be had here: an ADO.NET provider that runs the T-SQL that
// LINQ to SQL writes on SQLite (Mono.Data.Sqlite), rewriting only what it really sends.
// "Data Source" is a folder below the site; database NAME is the file NAME.db in it, made by CREATE DATABASE.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection() => new StandInConnection();
    }

    public class StandInConnection : DbConnection
    {
        private string connectionString, folder, database;
        private bool open;
        internal SqliteConnection Inner;

        public override string ConnectionString
        {
            get => connectionString;
            set
            {
                var builder = new DbConnectionStringBuilder { ConnectionString = value };
                folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (string)builder["Data Source"]);
                database = builder.TryGetValue("Initial Catalog", out object name) ? (string)name : null;
                connectionString = value;
            }
        }

        public override string Database => database;
        public override string DataSource => folder;
        /// <summary>
        /// This stub gives a fixed version string, unlike SqlConnection, which reports the version
        /// of the server it is connected to.
        /// </summary>
        public override string ServerVersion => "10.00.0000";
        public override ConnectionState State => open ? ConnectionState.Open : ConnectionState.Closed;

        internal string File(string name) => Path.Combine(folder, name + ".db");

        public override void Open()
        {
            // With no Initial Catalog this stub opens no database, unlike SqlConnection, which
            // connects to the login's default database.
            if (database != null) ChangeDatabase(database);
            open = true;
        }

        public override void ChangeDatabase(string name)
        {
            var connection = new SqliteConnection("Data Source=" + File(name) + ";FailIfMissing=True");
            connection.Open();
            Inner?.Dispose();
            Inner = connection;
            database = name;
        }

        public override void Close()
        {
            Inner?.Dispose();
            Inner = null;
            open = false;
        }

        /// <summary>
        /// The isolation level asked for is ignored here, unlike SqlConnection, which starts the
        /// transaction at that level.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel level) => new StandInTransaction(this);
        protected override DbCommand CreateDbCommand() => new StandInCommand { Connection = this };
    }

    public class StandInTransaction : DbTransaction
    {
        private readonly StandInConnection connection;
        internal readonly SqliteTransaction Inner;

        public StandInTransaction(StandInConnection connection)
        {
            this.connection = connection;
            Inner = connection.Inner.BeginTransaction();
        }

        protected override DbConnection DbConnection => connection;
        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        public override void Commit() => Inner.Commit();
        public override void Rollback() => Inner.Rollback();
    }

    public class StandInCommand : DbCommand
    {
        private readonly SqliteCommand inner = new SqliteCommand();
        private StandInConnection connection;
        private StandInTransaction transaction;

        public override string CommandText { get; set; }
        /// <summary>
        /// The timeout is stored but never passed on, unlike SqlCommand, which enforces it.
        /// </summary>
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get => connection; set => connection = (StandInConnection)value; }
        protected override DbParameterCollection DbParameterCollection => inner.Parameters;
        protected override DbTransaction DbTransaction { get => transaction; set => transaction = (StandInTransaction)value; }

        public override void Cancel() => inner.Cancel();
        /// <summary>
        /// Prepare does nothing in this stub, unlike SqlCommand, which prepares the command on the
        /// server.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => inner.CreateParameter();

        public override int ExecuteNonQuery()
        {
            Match create = Regex.Match(CommandText, @"^CREATE DATABASE \[(.+)\]$");
            if (!create.Success) return Ready().ExecuteNonQuery();
            Directory.CreateDirectory(connection.DataSource);
            SqliteConnection.CreateFile(connection.File(create.Groups[1].Value));
            return -1;
        }

        public override object ExecuteScalar() => Ready().ExecuteScalar();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Ready().ExecuteReader(behavior);

        private SqliteCommand Ready()
        {
            inner.Connection = connection.Inner;
            inner.Transaction = transaction?.Inner;
            inner.CommandText = Translate(CommandText);
            return inner;
        }

        // T-SQL that SQLite reads otherwise or not at all.
        private static string Translate(string sql)
        {
            sql = sql.Replace("[dbo].", "").Replace("SET ARITHABORT ON", "")
                .Replace("Int NOT NULL IDENTITY", "INTEGER NOT NULL")
                .Replace("SELECT CONVERT(Int,SCOPE_IDENTITY()) AS [value]", ";SELECT last_insert_rowid() AS [value]");
            sql = Regex.Replace(sql, @"CONSTRAINT \[(?:[^\]]|\]\])*\] ", "");
            sql = sql.Replace("CREATE TABLE", ";CREATE TABLE");
            Match top = Regex.Match(sql, @"^SELECT TOP \((\d+)\) ");
            return top.Success ? "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value : sql;
        }
    }
}
