/*
 * Picks a database file in a Data folder beside the running assembly, based on a configured type,
 * and wraps a single connection to it. Table reads and the design-code command are passed through
 * to that connection. The connection is built once in the constructor, kept open and set to throw
 * on errors, so every call shares it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using SellaVia;
using SellaVia.DataBase;
using SellaVia.Common;
using MITALOR.Contracts;

namespace MITALOR.Data
{
    internal class DataBaseService : IDataBaseService, IDataBaseConnection, IDataBaseCommandProvider
    {
        #region private fields
        /// <summary>
        /// These credentials are used only when the Access file is selected; the SQLite branch
        /// passes null instead.
        /// </summary>
        private static UserInfo m_sUserinfo = new UserInfo("Admin", "PASSWORD_PLACEHOLDER");
        private readonly DataBaseConnection m_dbConnection;

        #endregion

        #region constructor
        public DataBaseService()
        {
            string filePath = Assembly.GetExecutingAssembly().Location;
            filePath = Path.GetDirectoryName(filePath);
            // SQLite is given as the default here. Any value other than exactly "SQLite" selects
            // the Access file.
            string database = Setting.GetValue<string>("DataSource", "DataBaseType", "SQLite");
            if (database == "SQLite")
            {
                m_dbConnection = new DataBaseConnection(Path.Combine(filePath, "Data", "GARSARIX.db"), DataBaseTypes.SQLite, DataBaseSecurityLevel.Lock, null)
                {
                    KeepOpen = true,
                    ThrowException = true,
                };
            }
            else
            {
                m_dbConnection = new DataBaseConnection(Path.Combine(filePath, "Data", "GARSARIX.DB.mdb"), DataBaseTypes.Access2003, DataBaseSecurityLevel.Password, m_sUserinfo)
                {
                    KeepOpen = true,
                    ThrowException = true,
                };
            }
        }

        public string Name => GetType().FullName;

        public void Dispose()
        {
            
        }

        public void OnApplicationServiceLoadFinished(IApplicationService sender)
        {
            
        }
        #endregion

        #region Interface Inplementation

        /// <summary>
        /// Both overloads delegate directly, so failures surface as exceptions from the shared
        /// connection, because ThrowException is set.
        /// </summary>
        public DataTable readDataTable(OleDbCommand command, string tableName)
        {
            return m_dbConnection.readDataTable(command, tableName);
        }

        public DataTable readDataTable(string sql, string tableName)
        {
            return m_dbConnection.readDataTable(sql, tableName);
        }


        [DebuggerStepThrough]
        public OleDbCommand getDesignCodeQuery() => m_dbConnection.getDesignCodeQuery();


        #endregion
    }
}
