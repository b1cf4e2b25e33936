/*
 * Adapts the base data-source controller to the connection and command-provider contracts, passing
 * all connection setup straight to the base constructor. It also builds the design-code command.
 */
using System.Data;
using System.Data.OleDb;

using SellaVia.DataBase;
using MITALOR.Contracts;

namespace MITALOR.Data
{
    internal class DataBaseConnection : DbDataSourceController, IDataBaseConnection, IDataBaseCommandProvider
    {
        public DataBaseConnection(
            string dataSource,
            DataBaseTypes type,
            DataBaseSecurityLevel securityInfo,
            UserInfo userinfo) : base(dataSource, type, securityInfo, userinfo)
        {

        }
        public OleDbCommand getDesignCodeQuery()
        {
            var cmd = new OleDbCommand("qryDesignCodes");
            // StoredProcedure makes OleDb run the named saved query instead of parsing the text as
            // SQL.
            cmd.CommandType = CommandType.StoredProcedure;
            return cmd;
        }
    }
}
