/*
 * Defines the contracts shared by DataBaseReader and DbDataSourceController. IDataSource holds the
 * two flags, IDataSourceReader adds DataSet and IDataReader queries, and IDataSourceWriter adds
 * non-query commands. Members marked Obsolete stay only until callers move to Query and Execute;
 * DbDataSourceController throws NotSupportedException from most of them.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace SellaVia.DataBase
{
    public interface IDataSourceReader : IDataSource
    {
        [Obsolete("Wird nur unterstützt, bis das Umstellen von DataBaseReader auf IDataSourceReader abgeschlossen ist")]
        DataSet readDataSet(string sql);
        [Obsolete("Wird nur unterstützt, bis das Umstellen von DataBaseReader auf IDataSourceReader abgeschlossen ist")]
        DataSet readDataSet(string sql, string table);
        [Obsolete("Wird nur unterstützt, bis das Umstellen von DataBaseReader auf IDataSourceReader abgeschlossen ist")]
        DataSet readDataSet(OleDbCommand cmd, string table);
        [Obsolete("Wird nur unterstützt, bis das Umstellen von DataBaseReader auf IDataSourceReader abgeschlossen ist")]
        System.Data.DataTable readDataTable(string sql, string tableName);
        [Obsolete("Wird nur unterstützt, bis das Umstellen von DataBaseReader auf IDataSourceReader abgeschlossen ist")]
        System.Data.DataTable readDataTable(OleDbCommand command, string tableName);
        System.Data.IDataReader Query(string query);
        System.Data.IDataReader Query(Action<System.Data.IDbCommand> commandSetupCallback);
    }


    public interface IDataSourceWriter : IDataSource
    {
        [Obsolete("Wird nur unterstützt, bis das Umstellen von DataBaseReader auf IDataSourceWriter abgeschlossen ist")]
        int execute(string sql);
        int Execute(string command);
        int Execute(Action<System.Data.IDbCommand> commandSetupCallback);
    }

    public interface IDataSource
    {
        /// <summary>
        /// When true, implementations leave the connection open after a call instead of closing it.
        /// </summary>
        bool KeepOpen { get; set; }

        /// <summary>
        /// When false, implementations swallow exceptions and return a fallback value such as null
        /// or -1.
        /// </summary>
        bool ThrowException { get; set; }
    }
}
