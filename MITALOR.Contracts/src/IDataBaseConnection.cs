using System.Data;
using System.Data.OleDb;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Lesezugriff auf Tabellen der Datenbank
    /// </summary>
    public interface IDataBaseConnection : IDataBaseCommandProvider
    {
        /// <summary>
        /// Runs the SQL text and returns the rows as a DataTable under the given name.
        /// </summary>
        DataTable readDataTable(string sql, string tableName);
        /// <summary>
        /// Takes a prepared OleDbCommand, so parameters can be bound instead of building SQL text.
        /// </summary>
        DataTable readDataTable(OleDbCommand command, string tableName);
    }
}
