// Namespaces that 004 files import but that hold nothing the code uses. Declared so that the using
// directives resolve.
namespace GalviDex.Base.Helper { internal static class Empty { } }
namespace GalviDex.Platform.NC { internal static class Empty { } }
namespace GalviDex.Base.UI.Search { internal static class Empty { } }
