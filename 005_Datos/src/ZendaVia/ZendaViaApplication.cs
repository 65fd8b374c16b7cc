/*
 * Extends WTApplication with static access to the settings singletons and with a start-up step
 * that resolves the current application user. Initialize must run before appUser is used. It
 * initialises the base application, prepares message lookup, then loads the AppUser whose name
 * matches the data provider's user, and throws if there is none.
 */
using System.Windows.Forms;
using Datos.ZendaVia.WTEntities;
using Datos.WTNT.Util;
using Datos.WTNT.Forms;

namespace Datos.ZendaVia
{
    public class ZendaViaApplication : WTApplication
    {
        public static LocalUserSettings LocalUserSettings
        {
            // Each of these properties returns the type's GetInstance result on every read, with
            // no caching in this class.
            get { return LocalUserSettings.GetInstance(); }
        }

        public static AppUserSettings AppUserSettings
        {
            get { return AppUserSettings.GetInstance(); }
        }

        public static TempSettings TempSettings
        {
            get { return TempSettings.GetInstance(); }
        }

        public static AppUserSelections AppUserSelections
        {
            get { return AppUserSelections.GetInstance(); }
        }

        public static WTEntities.AppUser appUser;

        private static WTLanguageHelper<MsgIds> WTLHelper;

        public static void Initialize(string user, string dbpath, string culture, string appId, string langAppId)
        {
            WTApplication.Initialize(user, dbpath, culture, appId, langAppId);
            // Created after WTApplication.Initialize because it needs WTLang, and the lookup below
            // needs WTDP from that same call.
            WTLHelper = new WTLanguageHelper<MsgIds>(WTLang);
            // Registers text with a {0} slot, which the thrown message fills with the user name.
            WTLHelper.AddMsg(MsgIds.UserNotFound, "User {0} is not found.");
            // The user is looked up by WTDP.WTUser rather than by the user argument itself.
            appUser = WTEntities.AppUser.GetUserByName(WTDP, WTDP.WTUser);
            // A missing user stops start-up with WTException, and appUser stays null.
            if (appUser == null) throw new WTException(WTLHelper.GetMsg(MsgIds.UserNotFound, WTDP.WTUser));
        }

        public static void Initialize(WTAppArguments appArgs, string appId, string langAppId)
        {
            // Unpacks the argument object and forwards to the full overload.
            Initialize(appArgs.user, appArgs.dbpath, appArgs.culture, appId, langAppId);
        }
    }
}
