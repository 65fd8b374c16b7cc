// The 004 part of the global usings: the UI constant namespaces that 004 files name by their short
// names (UIConstants.Colors..., Colors.Forms, Fonts.DefaultFonts) without importing them, and the 004
// classes that 005 files call.
global using UIConstants = GalviDex.Shared.UIConstants;
global using Colors = GalviDex.Shared.UIConstants.Colors;
global using Fonts = GalviDex.Shared.UIConstants.Fonts;
global using WTPresettingAppLauncher = GalviDex.Base.WTPresettingAppLauncher;
global using IComInteropWTLanguage = Datos.WTNT.Util.COMInterop.IComInteropWTLanguage;
global using Datos.ZendaVia.WTEntities;
global using SimplestJobStepsList = GalviDex.Platform.WTEntities.SimplestJobStepsList;
global using ZendaViaApplication = Datos.ZendaVia.ZendaViaApplication;
global using NCMachinePath = GalviDex.Platform.WTEntities.NCMachinePath;
