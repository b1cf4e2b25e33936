// Namespaces that the report files import without using a type of them; one placeholder each
// makes them exist.
namespace MITALOR.Common { internal static class Placeholder { } }
namespace MITALOR.Contracts.ViewModel { internal static class Placeholder { } }
namespace MITALOR.Contracts.ViewModels { internal static class Placeholder { } }
namespace MITALOR.Windows.Interfaces { internal static class Placeholder { } }
namespace MITALOR.ViewModel.Commands { internal static class Placeholder { } }
