using MITALOR.Contracts;
using MITALOR.Services;
using Xunit;

// The services, the commands, the settings and the document tree are static: the tests run one
// after another in one runtime, each beginning with a new project.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MITALOR.Tests
{
    internal static class Session
    {
        public static IViewController ViewController => ApplicationServices.getService<IViewController>();

        public static IDataElementService Elements => ApplicationServices.getService<IDataElementService>();

        public static IPosition Model => (IPosition)ViewController.Model;

        /// <summary>
        /// The New command: empty project, one position "1" with the defaults.
        /// </summary>
        public static void NewProject()
        {
            ViewController.Enabled = true;
            Elements.Root.Clear();
            ViewController.Clear();
        }
    }
}
