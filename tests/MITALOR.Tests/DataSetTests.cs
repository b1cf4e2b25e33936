using System.IO;
using Xunit;

namespace MITALOR.Tests
{
    public class DataSetTests
    {
        [Fact]
        public void FindsADrawingWhateverTheCaseOfItsName()
        {
            using (Stream upper = MITALOR.DataSet.DataSet.GetStream("TFIXX2.dwg"))
            using (Stream lower = MITALOR.DataSet.DataSet.GetStream("tfixx2.DWG"))
            {
                Assert.NotEqual(0, upper.Length);
                Assert.Equal(upper.Length, lower.Length);
            }
            Assert.Null(MITALOR.DataSet.DataSet.GetStream("unknown.dwg"));
        }
    }
}
