using System;

namespace MITALOR.Windows
{
    /// <summary>
    /// Start of the program: creates Program and runs its Main on the STA thread WPF needs.
    /// </summary>
    static class Start
    {
        [STAThread]
        static void Main(string[] args)
        {
            new Program().Main(args);
        }
    }
}
