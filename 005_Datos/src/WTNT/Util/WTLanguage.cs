using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// Caption, tool tip and help id of one object in the language table.
    /// </summary>
    public class WTLanguageEntry
    {
        public string Caption;
        public string ToolTip;
        public int HelpContextId;
    }

    /// <summary>
    /// The texts of one application in the database's language (WTData.Language), read once from
    /// the table LangTexts (App, Lang, Obj, Name, Caption, ToolTip, HelpContextId). Messages are the
    /// rows with Obj "Msg" (box messages "BoxMsg") and the number as Name, three digits at least
    /// ("002"). Where no text exists the caller's default is used.
    /// </summary>
    public class WTLanguage
    {
        public const string TEXT_TABLE = "LangTexts";
        private static readonly Dictionary<string, WTLanguage> instances = new Dictionary<string, WTLanguage>();
        private readonly Dictionary<string, WTLanguageEntry> entries = new Dictionary<string, WTLanguageEntry>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> loadedApps = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public WTLanguage(WTDataProvider wtdp, string appId)
        {
            Initialize(wtdp, appId);
        }

        protected WTLanguage() { }

        /// <summary>
        /// (Re)binds the texts to a database and an application.
        /// </summary>
        public void Initialize(WTDataProvider wtdp, string appId)
        {
            WTDP = wtdp;
            AppId = appId;
            entries.Clear();
            loadedApps.Clear();
            Load(appId);
        }

        /// <summary>
        /// As GetInstance(appId); reload drops the kept texts first.
        /// </summary>
        public static WTLanguage GetInstance(string appId, bool reload)
        {
            if (reload)
                lock (instances)
                    instances.Remove(appId);
            return GetInstance(appId);
        }

        /// <summary>
        /// One instance per application, over WTApplication.WTDP.
        /// </summary>
        public static WTLanguage GetInstance(string appId)
        {
            lock (instances)
            {
                WTLanguage wtl;
                if (!instances.TryGetValue(appId, out wtl) || wtl.WTDP != WTApplication.WTDP)
                {
                    wtl = new WTLanguage(WTApplication.WTDP, appId);
                    instances[appId] = wtl;
                }
                return wtl;
            }
        }

        public WTDataProvider WTDP { get; private set; }

        public string AppId { get; private set; }

        public string AppName
        {
            get { return GetText(AppId, "App", "Name", AppId); }
        }

        private void Load(string app)
        {
            if (!loadedApps.Add(app) || WTDP == null)
                return;
            try
            {
                var cmd = new OleDbCommand("SELECT Obj, Name, Caption, ToolTip, HelpContextId FROM " + TEXT_TABLE + " WHERE App=? AND Lang=?", WTDP.WTConnection);
                cmd.Parameters.AddWithValue("App", app);
                cmd.Parameters.AddWithValue("Lang", WTDP.Language ?? "");
                using (WTDataSet wtds = WTDP.OpenDataset(cmd))
                {
                    foreach (DataRow dr in wtds.GetDefaultTable().Rows)
                    {
                        entries[Key(app, dr["Obj"].ToString(), dr["Name"].ToString())] = new WTLanguageEntry
                        {
                            Caption = dr["Caption"] as string,
                            ToolTip = dr["ToolTip"] as string ?? "",
                            HelpContextId = dr["HelpContextId"] == DBNull.Value ? 0 : Convert.ToInt32(dr["HelpContextId"])
                        };
                    }
                }
            }
            catch (Exception)
            {
                // no texts: every caller gets its default
            }
        }

        private static string Key(string app, string obj, string name)
        {
            return app + "|" + obj + "|" + name;
        }

        private static string MsgName(int msgNo)
        {
            return msgNo.ToString("000");
        }

        private string GetText(string app, string obj, string name, string defaultText)
        {
            Load(app);
            WTLanguageEntry e;
            return entries.TryGetValue(Key(app, obj, name), out e) && !string.IsNullOrEmpty(e.Caption) ? e.Caption : defaultText;
        }

        public WTLanguageEntry GetEntry(string application, string obj, string name, bool useNameAsDefault)
        {
            Load(application);
            WTLanguageEntry e;
            if (entries.TryGetValue(Key(application, obj, name), out e))
                return e;
            return new WTLanguageEntry { Caption = useNameAsDefault ? name : "", ToolTip = "" };
        }

        public WTLanguageEntry GetEntry(string application, string obj, string name)
        {
            return GetEntry(application, obj, name, true);
        }

        public WTLanguageEntry GetEntry(string obj, string name)
        {
            return GetEntry(AppId, obj, name, true);
        }

        public string GetCaptionSafe(string application, string obj, string name, string defaultText)
        {
            return GetText(application, obj, name, defaultText);
        }

        public string GetMsg(int msgNo)
        {
            return GetText(AppId, "Msg", MsgName(msgNo), "#" + msgNo);
        }

        public string GetMsgSafe(int msgNo, string defaultText)
        {
            return GetText(AppId, "Msg", MsgName(msgNo), defaultText);
        }

        public string GetBoxMsg(int msgNo)
        {
            return GetText(AppId, "BoxMsg", MsgName(msgNo), "#" + msgNo);
        }

        public string GetBoxMsgSafe(int msgNo, string defaultText)
        {
            return GetText(AppId, "BoxMsg", MsgName(msgNo), defaultText);
        }

        /// <summary>
        /// The header of the message boxes: the application's name.
        /// </summary>
        public string GetMessageHeader()
        {
            return AppName;
        }
    }

    /// <summary>
    /// Messages of an enum of message numbers, each with the default text given by AddMsg.
    /// </summary>
    public class WTLanguageHelper<T> where T : struct
    {
        private readonly Dictionary<T, string> defaults = new Dictionary<T, string>();

        public WTLanguageHelper(WTLanguage wtl)
        {
            WTLang = wtl;
        }

        public WTLanguage WTLang { get; private set; }

        public void AddMsg(T msgId, string defaultText)
        {
            defaults[msgId] = defaultText;
        }

        public string GetMsg(T msgId, params object[] args)
        {
            string defaultText;
            if (!defaults.TryGetValue(msgId, out defaultText))
                defaultText = msgId.ToString();
            string text = WTLang == null ? defaultText : WTLang.GetMsgSafe(Convert.ToInt32(msgId), defaultText);
            return args == null || args.Length == 0 ? text : string.Format(text, args);
        }
    }
}
