/*
 * Runs SQL against a single OleDbConnection built in the constructor, either from a legacy Jet
 * path plus extra properties or from DataBaseProperties. Every read and write method follows one
 * pattern: open the connection if it is not open, run the command, write any exception to the
 * console, rethrow it only when throwExceptions is set, then close the connection unless keepOpen
 * is set. A failure therefore returns a fallback value instead: an empty DataSet, 0, -1 or null.
 * Close, Dispose and the static Close and Destroy helpers all end in the same instance Close.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;

namespace SellaVia.DataBase
{
    [Obsolete("IDataSourceReader verwenden")]
    public class DataBaseReader:IDisposable, IDataSourceWriter, IDataSourceReader
    {
        private const string connectionString0 = "Provider=Microsoft.Jet.OLEDB.4.0;" +
                                       "Data Source=";
        /// <summary>
        /// The legacy connection string is connectionString0 + path + connectionString1 +
        /// exProperties, so exProperties is appended after the semicolon that ends the path.
        /// </summary>
        private const string connectionString1 = ";";
 

        /// <summary>
        /// When true, methods leave the connection open after they finish and Query returns a
        /// reader that does not close it; the caller then ends the connection with Close or
        /// Dispose.
        /// </summary>
        private bool keepOpen = false;

        /// <summary>
        /// When false, caught exceptions are only logged and the method returns its fallback value.
        /// </summary>
        private bool throwExceptions = false;

        private string path = "";

        private string exProperties = "";

        /// <summary>
        /// Stays null for the two legacy constructors.
        /// </summary>
        private DataBaseProperties properties = null;

        private OleDbConnection conn = null;
        
        [Obsolete]
        public DataBaseReader(string path, string exProperties, bool throwExceptions)
        {
            try
            {
                // throwExceptions is assigned before init so that a failure in init can be
                // rethrown here.
                this.throwExceptions = throwExceptions;
                this.path = path;
                this.exProperties = exProperties;
                init();
            }
            catch (Exception e)
            {
                Console.Write("DataBaseReader:DataBaseReader:\t{0}\n", e);
                if(throwExceptions) throw;
            }

        }

        [Obsolete]
        public DataBaseReader(string path, string exProperties)
          : this(path, exProperties, false)
        {
        }

        public DataBaseReader(string dataSource, DataBaseTypes type)
        {
            try
            {
                // throwExceptions still has its field value of false here, so an exception from
                // init is only logged and not rethrown.
                init(dataSource, type);
            }
            catch (Exception e)
            {
                Console.Write("DataBaseReader:DataBaseReader:\t{0}\n", e);
                if (throwExceptions) throw;
            }

        }

        public DataBaseReader(string dataSource, DataBaseTypes type,
                DataBaseSecurityLevel securityInfo)
        {
            try
            {
                init(dataSource, type, securityInfo);
            }
            catch (Exception e)
            {
                Console.Write("DataBaseReader:DataBaseReader:\t{0}\n", e);
                if (throwExceptions) throw;
            }

        }


        public DataBaseReader(string dataSource, DataBaseTypes type,
                DataBaseSecurityLevel securityInfo, UserInfo userinfo)
        {
            try
            {
                init(dataSource, type, securityInfo, userinfo);
            }
            catch (Exception e)
            {
                Console.Write("DataBaseReader:DataBaseReader:\t{0}\n", e);
                if (throwExceptions) throw;
            }


        }

        public DataBaseReader(DataBaseProperties properties)
        {
            try
            {
                // init rejects a null properties object with an ArgumentException, which is
                // handled here like any other failure.
                init(properties);
            }
            catch (Exception e)
            {
                Console.Write("DataBaseReader:DataBaseReader:\t{0}\n", e);
                if (throwExceptions) throw;
            }

        }


        public bool KeepOpen
        {
            get { return keepOpen; }
            set { keepOpen = value; }
        }

        public bool ThrowException
        {
            get { return throwExceptions; }
            set { throwExceptions = value; }
        }



        [Obsolete]
        public string getConnectionString()
        {
            // Example: path "db.mdb" and exProperties "" give
            // Provider=Microsoft.Jet.OLEDB.4.0;Data Source=db.mdb;.
            return connectionString0 + path + connectionString1 + exProperties;
        }

        [Obsolete]
        private void init()
        {

            conn = new OleDbConnection(getConnectionString());

        }


        private void init(string dataSource, DataBaseTypes type)
        {
            properties = new DataBaseProperties(dataSource, type);
            // Every overload builds an OleDbConnection whatever the type, using the string from
            // DataBaseProperties; the connection is not opened here.
            conn = new OleDbConnection(properties.getConnectionString());
        }


        private void init(string dataSource, DataBaseTypes type,
               DataBaseSecurityLevel securityInfo)
        {
            properties = new DataBaseProperties(dataSource, type, securityInfo);
            conn = new OleDbConnection(properties.getConnectionString());
        }

        private void init(string dataSource, DataBaseTypes type,
               DataBaseSecurityLevel securityInfo, UserInfo userinfo)
        {
            properties = new DataBaseProperties(dataSource, type, securityInfo, userinfo);
            conn = new OleDbConnection(properties.getConnectionString());
        }

        private void init(DataBaseProperties prop)
        {
            if (prop == null) throw new ArgumentException("Eigenschaften sind leer","prop");
            properties = prop;
            conn = new OleDbConnection(properties.getConnectionString());
        }

        /// <summary>
        /// Returns false for a null reader, otherwise whether the connection was open before
        /// closing.
        /// </summary>
        public static bool Close(DataBaseReader obj)
        {
            if (obj == null) return false;
            return obj.Close();
        }

        public static void Destroy(DataBaseReader obj)
        {
            Close(obj);
        }

        public void Dispose()
        {
            Close();
        }

    
        public DataSet readDataSet(string sql)
        {
            DataSet dsReturn = new DataSet();

            try
            {
                // The open check lets several calls share one connection while keepOpen is true.
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                OleDbCommand cmd = new OleDbCommand(sql, conn);
                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = cmd;
                // With no table name given, Fill adds the result under its default table name,
                // Table.
                adapter.Fill(dsReturn);
            }
            catch (Exception e)
            {
                Console.Write("DataBaseReader:readDataSet:\t{0}\n", e);
                if (throwExceptions) throw;
            }
            finally
            {
                if (!keepOpen)
                    conn.Close();
            }

                return dsReturn;
        }


        public DataSet readDataSet(string sql, string table)
        {
            DataSet dsReturn = new DataSet();

            try
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                OleDbDataAdapter adapter = new OleDbDataAdapter();
                adapter.SelectCommand = cmd;
                // The result table gets the name passed in table, which readDataTable relies on to
                // find it.
                adapter.Fill(dsReturn, table);
            }
            catch (Exception e)
            {
                Console.Write("DataBaseReader:readDataSet:\t{0}\n", e);
                if (throwExceptions) throw;
            }
            finally
            {
                if (!keepOpen)
                    conn.Close();
            }

            return dsReturn;
        }



        public int  readID(string table, string where)
        {
            // The table name and where clause are joined into the SQL text unchanged, so where
            // must be a complete condition such as "Name = 'x'".
            string sql = "SELECT ID FROM " + table + " WHERE " + where;
            int retVal = 0;
            OleDbDataReader reader = null;

            try
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();
                OleDbCommand cmd = new OleDbCommand(sql, conn);

                reader = cmd.ExecuteReader();
                // Only the first column of the first row is read; with no row the result stays 0.
                if (reader.Read())
                {
                    if (reader[0] != null)
                    {
                        retVal = Convert.ToInt32(reader[0]);
                    }
                    
                }
                
            }
            catch (Exception e)
            {
                Console.Write("DataBaseReader:readID:\t{0}\n", e);
                if (throwExceptions) throw;
            }
            finally
            {

                // reader is null when opening the connection or creating the reader failed, so it
                // is closed only when it exists.
                if (reader == null) { }
                else
                    reader.Close();

                if (!keepOpen)
                    conn.Close();
            }
             
            return retVal;

        }

        public DataSet readDataSet(OleDbCommand cmd, string table)
        {
            DataSet dsReturn = new DataSet();

            try
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                // The caller's command is rebound to this reader's connection, replacing any
                // connection it had.
                cmd.Connection = conn;

                OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);
                adapter.Fill(dsReturn, table);
            }
            catch (Exception e)
            {
                Console.Write("DataBaseReader:readDataSet:\t{0}\n", e);
                if (throwExceptions) throw;
            }
            finally
            {
                if (!keepOpen)
                    conn.Close();
            }

            return dsReturn;
        }

  
        public DataTable readDataTable(string sql, string tableName)
        {
            DataSet ds = readDataSet(sql, tableName);

            // readDataSet never returns null, but after a logged failure the named table is
            // missing and null is returned.
            if (ds == null || !ds.Tables.Contains(tableName))
                return null;

            return ds.Tables[tableName];
        }

        public DataTable readDataTable(OleDbCommand command, string tableName)
        {
            // Same lookup as the SQL overload, for a prepared command.
            DataSet ds = readDataSet(command, tableName);
            if (ds == null || !ds.Tables.Contains(tableName))
                return null;

            return ds.Tables[tableName];
        }
        public IDataReader Query(string query)
        {
            // The callback only sets CommandText on a command created from this connection.
            return Query(cmd => cmd.CommandText = query);
        }
        /// <summary>
        /// With KeepOpen false, the connection is closed when the returned reader is closed.
        /// </summary>
        public IDataReader Query(Action<IDbCommand> commandSetupCallback)
        {
            // This check runs before the try, so a null callback throws even when throwExceptions
            // is false.
            if (commandSetupCallback == null)
                throw new ArgumentNullException("commandSetupCallback");

            IDataReader retVal = null;
            try
            {

                if (conn.State != ConnectionState.Open)
                    conn.Open();

                OleDbCommand result = conn.CreateCommand();
                commandSetupCallback(result);
                retVal = keepOpen ? result.ExecuteReader() : result.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                Console.Write("DataBaseReader:readDataSet:\t{0}\n", e);
                if (throwExceptions) throw;
            }
            finally
            {
                // The connection is closed here only when no reader was returned; otherwise
                // closing is left to the reader or, with keepOpen, to the caller.
                if (!keepOpen && retVal == null)
                    conn.Close();
            }

            return retVal;
        }
        public int execute(string sql)
        {
        
            // -1 is returned when the command fails and the exception is not rethrown.
            int recordsAffected = -1;
            try
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                OleDbCommand cmd = new OleDbCommand(sql, conn);
                // ExecuteNonQuery returns the number of rows changed by an INSERT, UPDATE or
                // DELETE.
                recordsAffected = cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Console.Write("DataBaseReader:execute:\t{0}\n", e);
                if (throwExceptions) throw;
            }
            finally
            {
                if (!keepOpen)
                    conn.Close();
            }

            return recordsAffected;
        }

        public int Execute(string command)
        {
            return Execute(cmd => cmd.CommandText = command);
        }
        /// <summary>
        /// Same flow as execute, but the command comes from conn.CreateCommand and the callback
        /// sets its text and parameters.
        /// </summary>
        public int Execute(Action<IDbCommand> commandSetupCallback)
        {
            int recordsAffected = -1;
            try
            {
                if (conn.State != ConnectionState.Open)
                    conn.Open();

                OleDbCommand cmd = conn.CreateCommand();
                commandSetupCallback(cmd);
                recordsAffected = cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Console.Write("DataBaseReader:execute:\t{0}\n", e);
                if (throwExceptions) throw;
            }
            finally
            {
                if (!keepOpen)
                    conn.Close();
            }

            return recordsAffected;
        }

        public bool Close()
        {
            // Returns true only when the connection was open and has now been closed.
            bool retVal = conn.State == ConnectionState.Open;
            if (retVal)
                conn.Close();
            return retVal;
        }
    }
}
