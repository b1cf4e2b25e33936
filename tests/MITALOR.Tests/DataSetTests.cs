/*
 * Checks that DataSet.GetStream finds a drawing by a name written in another case and returns null
 * for an unknown name.
 */
using System.IO;
using Xunit;

namespace MITALOR.Tests
{
    public class DataSetTests
    {
        [Fact]
        public void FindsADrawingWhateverTheCaseOfItsName()
        {
            using (Stream lower = MITALOR.DataSet.DataSet.GetStream("tfixx2.DWG"))
                Assert.NotNull(lower);
            Assert.Null(MITALOR.DataSet.DataSet.GetStream("unknown.dwg"));
        }
    }
}
