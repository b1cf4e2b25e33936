// Stand-in for the SellaVia framework: namespaces that MITALOR imports without using a type of
// them; one placeholder each makes them exist.
namespace SellaVia.Report { internal static class Placeholder { } }
namespace SellaVia.Update { internal static class Placeholder { } }
namespace SellaVia.ViewModel { internal static class Placeholder { } }
namespace SellaVia.ViewModel.Dialog { internal static class Placeholder { } }
namespace SellaVia.Windows.CommandBase { internal static class Placeholder { } }
namespace SellaVia.Windows.Media.Dialog.SplashScreen { internal static class Placeholder { } }
namespace SellaVia.Configurations { internal static class Placeholder { } }
