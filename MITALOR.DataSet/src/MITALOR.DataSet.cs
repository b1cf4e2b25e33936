/*
 * Serves drawing files and a bitmap stored as assembly resources: GetStream matches a name against
 * six fixed file names, ignoring case, and wraps the matching bytes in a new MemoryStream.
 */
using System.IO;
using System.Drawing;

namespace MITALOR.DataSet
{
    public class DataSet
    {
        public DataSet() { }
        public static Bitmap GetBeton() { return Resources.txBeton; }

        public static Stream GetStream(string fileName)
        {
            bool cp(string x, string y)
            {
                // Ignores case, so "tfixx.dwg" matches "TFIXX.dwg".
                return string.Compare(x, y, true) == 0;
            }

            // Each call builds a new stream, which the caller owns and should dispose.
            if (cp(fileName, "MITALOR3.dwg")) { return new MemoryStream(Resources.MITALOR3); }
            else if (cp(fileName, "MITALOR2.dwg")) { return new MemoryStream(Resources.MITALOR2); }
            else if (cp(fileName, "TFIXX.dwg")) { return new MemoryStream(Resources.TFIXX); }
            else if (cp(fileName, "TFIXX2.dwg")) { return new MemoryStream(Resources.TFIXX2); }
            else if (cp(fileName, "1988.dwg")) { return new MemoryStream(Resources._1988); }
            else if (cp(fileName, "1980.dwg")) { return new MemoryStream(Resources._1980); }
            // Any other name, including null, yields null, so callers must check the result.
            return null;
        }
    }
}
