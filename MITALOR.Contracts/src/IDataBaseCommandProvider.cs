using System.Data.OleDb;

namespace MITALOR.Contracts
{
    /// <summary>
    /// Prepared commands of the database
    /// </summary>
    public interface IDataBaseCommandProvider
    {
        /// <summary>
        /// Command of the stored query with the design codes.
        /// </summary>
        OleDbCommand getDesignCodeQuery();
    }
}
