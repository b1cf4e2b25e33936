/*
 * Compacts an Access database file in place: an old name.BAK is deleted, the JRO engine writes a
 * compacted copy to name.BAK, and that copy is then moved over the original path.
 */
using JRO;
using System.IO;

namespace SellaVia.DataBase
{
    public class AccessDataBaseCompress
    {
        public static void CompactAndRepairDatabase(string name)
        {
            JetEngine engine = new JetEngineClass();
         
            
            if (File.Exists(name + ".BAK"))
            {
                File.Delete(name + ".BAK");
            }
            engine.CompactDatabase("Data Source=" + name, "Data Source=" + name + ".BAK");
            if (File.Exists(name + ".BAK"))
            {
                File.Delete(name);
            }
            File.Move(name + ".BAK", name);


        }
    }
}
