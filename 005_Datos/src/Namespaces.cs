// Namespaces that first-commit files import but that hold nothing the code uses (left from old
// references). Declared so that the using directives resolve.
namespace DMSLib { internal static class Empty { } }
namespace DataSetClientToClient { internal static class Empty { } }
namespace WT_Tools { internal static class Empty { } }
namespace WT_General_1 { internal static class Empty { } }
namespace Datos.WTCommons { internal static class Empty { } }
namespace Datos.WTNT.Reporting { internal static class Empty { } }
namespace Datos.WTNT.Exceptions { internal static class Empty { } }
namespace Datos.WTNT.Controls.Grids { internal static class Empty { } }
namespace Datos.WTNT.Util.Design.Controls { internal static class Empty { } }
namespace Datos.ZendaVia.UserRoles { internal static class Empty { } }
