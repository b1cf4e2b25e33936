/*
 * Wraps an IDbConnection, forwards the IDbConnection members to it, and adds the KeepOpen and
 * ThrowException flags that the controller reads. Open and Close check the state first, so
 * repeated calls do nothing. Open swallows connection errors unless ThrowException is true, and
 * Dispose disposes the wrapped connection.
 */
using System;
using System.Data;

namespace SellaVia.DataBase
{
    public class DbDataSource : IDbConnection, IDataSource
    {
        private readonly IDbConnection m_connection;

        public DbDataSource(IDbConnection connection)
        {
            // A null connection is rejected at once, so every later member can use Connection
            // without a check.
            m_connection = connection ?? throw new ArgumentNullException("connection");
        }

        public string ConnectionString
        {
            get { return Connection.ConnectionString; }
            set { Connection.ConnectionString = value; }
        }

        public ConnectionState State
        {
            get { return Connection.State; }
        }

        public int ConnectionTimeout
        {
            get { return Connection.ConnectionTimeout; }
        }

        public string Database
        {
            get { return Connection.Database; }
        }

        /// <summary>
        /// KeepOpen is only stored here; the controller decides when to close.
        /// </summary>
        public bool KeepOpen { get; set; }
        public bool ThrowException { get; set; }
        public IDbConnection Connection
        {
            get { return m_connection; }
        }

        public void Dispose()
        {
            Connection.Dispose();
        }

        public IDbTransaction BeginTransaction(IsolationLevel il)
        {
            return Connection.BeginTransaction(il);
        }

        public IDbTransaction BeginTransaction()
        {
            return Connection.BeginTransaction();
        }

        public void ChangeDatabase(string databaseName)
        {
            Connection.ChangeDatabase(databaseName);
        }

        public void Close()
        {
            if (IsOpen())
                Connection.Close();
        }

        public IDbCommand CreateCommand()
        {
            return Connection.CreateCommand();
        }

        public void Open()
        {
            try
            {
                if (!IsOpen())
                    Connection.Open();
            }
            catch (Exception)
            {
                // With ThrowException false, a failed open leaves the connection closed, and the
                // error surfaces later when a command runs.
                if (ThrowException) throw;
            }
        }

        public bool IsOpen()
        {
            return Equals(State, ConnectionState.Open);
        }

    }
}
