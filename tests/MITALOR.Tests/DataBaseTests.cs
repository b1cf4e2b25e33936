/*
 * Reads one row of TAB_N_Rks through the data base service from ApplicationServices and checks its
 * N_Rk,s and GammaMs values; the query quotes its text values in double quotes.
 */
using System.Data;
using MITALOR.Contracts;
using MITALOR.Services;
using Xunit;

namespace MITALOR.Tests
{
    public class DataBaseTests
    {
        [Fact]
        public void ReadsTheSteelRowWithTheCalculationsSql()
        {
            IDataBaseService dataBase = ApplicationServices.getService<IDataBaseService>();

            DataTable table = dataBase.readDataTable("select * from TAB_N_Rks where TYP = \"Bolt\" AND M = \"M16\" AND Screw_Class = \"4.6\"", "TAB_N_Rks");

            Assert.Single(table.Rows);
            Assert.Equal(62.8, (double)table.Rows[0]["N_Rk,s"]);
            Assert.Equal(2.0, (double)table.Rows[0]["GammaMs"]);
        }
    }
}
