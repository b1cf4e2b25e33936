/*
 * Implements the reader and writer interfaces on top of a DbDataSource, so the same calls can run
 * against an OLE DB or SQLite connection. The second constructor picks SQLiteConnection for the
 * SQLite type and OleDbConnection for the others, both fed by DataBaseProperties. KeepOpen and
 * ThrowException are stored on the source. Each method opens the source, runs the command and
 * closes it again unless KeepOpen is set. readDataSet(sql), execute(sql) and the OleDbCommand
 * overloads throw NotSupportedException.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Linq;

namespace SellaVia.DataBase
{
    public class DbDataSourceController :IDataSourceReader, IDataSourceWriter
    {
        private readonly DbDataSource m_source;

        public DbDataSourceController(DbDataSource source)
        {
            m_source = source ?? throw new ArgumentNullException("source");
        }

        public DbDataSourceController(string dataSource, DataBaseTypes type, DataBaseSecurityLevel securityInfo = DataBaseSecurityLevel.STANDARD, UserInfo userinfo = null)
        {
            var properties = new DataBaseProperties(dataSource, type, securityInfo, userinfo);
            IDbConnection connection;

            if (type == DataBaseTypes.SQLite)
            {
                // For SQLite, DataBaseProperties yields only "Data Source=path;", which the SQLite
                // provider reads as the database file.
                connection = new SQLiteConnection(properties.getConnectionString());
            }
            else
                connection = new OleDbConnection(properties.getConnectionString());

            m_source = new DbDataSource(connection);
        }

        public bool KeepOpen
        {
            get { return m_source.KeepOpen; }
            set { m_source.KeepOpen = value; }
        }

        public bool ThrowException
        {
            get { return m_source.ThrowException; }
            set { m_source.ThrowException = value; }
        }

        public DataSet readDataSet(string sql)
        {
            throw new NotSupportedException();
        }

        public DataSet readDataSet(string sql, string table)
        {
            DataSet dsReturn = new DataSet();

            try
            {
                if (m_source.State != ConnectionState.Open)
                    m_source.Open();
                // The adapter is chosen from the concrete connection type; a connection of any
                // other type leaves the DataSet empty.
                var oleDbConnection = m_source.Connection as OleDbConnection;
                if (oleDbConnection != null)
                {
                    OleDbCommand cmd = new OleDbCommand(sql, oleDbConnection);
                    OleDbDataAdapter adapter = new OleDbDataAdapter();
                    adapter.SelectCommand = cmd;
                    adapter.Fill(dsReturn, table);
                }
                else
                {
                    var sqLiteConnection = m_source.Connection as SQLiteConnection;
                    if (sqLiteConnection != null)
                    {
                        SQLiteCommand cmd = new SQLiteCommand(sql, sqLiteConnection);
                        var adapter = new SQLiteDataAdapter()
                        {
                            SelectCommand = cmd
                        };

                        adapter.Fill(dsReturn, table);
                    }
                }
            }
            catch (Exception e)
            {
                Console.Write("DataBaseReader:readDataSet:\t{0}\n", e);
                if (ThrowException) throw;
            }
            finally
            {
                // Closing goes through DbDataSource.Close, which does nothing when the connection
                // is already closed.
                if (!KeepOpen)
                    m_source.Close();
            }

            return dsReturn;
        }

        public DataSet readDataSet(OleDbCommand cmd, string table)
        {
            throw new NotSupportedException();
        }

        public DataTable readDataTable(string sql, string tableName)
        {
            DataSet ds = readDataSet(sql, tableName);

            // A missing table after a logged failure, or an empty DataSet from an unknown
            // connection type, gives null.
            if (ds == null || !ds.Tables.Contains(tableName))
                return null;

            return ds.Tables[tableName];
        }

        public DataTable readDataTable(OleDbCommand command, string tableName)
        {
            throw new NotSupportedException();
        }
        public IDataReader Query(string query)
        {
            // CommandText is set on a command from the wrapped connection.
            return Query(cmd => cmd.CommandText = query);
        }
        public IDataReader Query(Action<IDbCommand> commandSetupCallback)
        {
            if (commandSetupCallback == null)
                throw new ArgumentNullException("commandSetupCallback");

            IDataReader retVal = null;
            try
            {
               // Open checks the state itself, so no state test is needed here; with
               // ThrowException false a failed open is swallowed and ExecuteReader then throws.
               m_source.Open();

                IDbCommand result = m_source.CreateCommand();
                commandSetupCallback(result);
                // With KeepOpen false the connection is closed when the returned reader is closed.
                retVal = KeepOpen ? result.ExecuteReader() : result.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception)
            {
                // Unlike readDataSet, failures here are not logged; the method returns null unless
                // ThrowException is set.
                if (ThrowException) throw;
            }
            finally
            {
                // On success without KeepOpen the reader is responsible for closing the
                // connection, so it is closed here only when no reader exists.
                if (!KeepOpen && retVal == null)
                    m_source.Close();
            }

            return retVal;
        }
        public int execute(string sql)
        {
            throw new NotSupportedException();
        }

        public int Execute(string command)
        {
            return Execute(cmd => cmd.CommandText = command);
        }
        public int Execute(Action<IDbCommand> commandSetupCallback)
        {
            // Stays -1 when the command fails and the exception is swallowed.
            int recordsAffected = -1;
            try
            {
                m_source.Open();
                
                IDbCommand cmd = m_source.CreateCommand();
                // The callback sets text and parameters on the command before it runs; it is not
                // checked for null, so a null callback throws inside the try and is handled like
                // any other failure.
                commandSetupCallback(cmd);
                recordsAffected = cmd.ExecuteNonQuery();
            }
            catch (Exception)
            {
                if (ThrowException) throw;
            }
            finally
            {
                if (!KeepOpen)
                    m_source.Close();
            }

            return recordsAffected;
        }
    }
}
