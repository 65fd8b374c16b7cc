/*
 * Extends the base revision control settings dialog with four check boxes that mirror the parts,
 * tools and tool list tracking flags and the AutoDoc flag of a WTEntities.RevisionControlSettings
 * object. Refresh copies the flags into the boxes and UpdateRCSettings copies them back, each
 * before handing on to the base form. GetInstance keeps one shared form until it is disposed.
 */
using System.Windows.Forms;

using Datos.WTNT.Util;

namespace Datos.ZendaVia
{
    public partial class RCSettingsForm: RCWinNCSettingsForm
    {
        #region Fields

        private static RCSettingsForm instance;

        #endregion

        #region Constructors

        public RCSettingsForm()
            : base()
        {
            InitializeComponent();
        }

        public RCSettingsForm(WTDataProvider wtdp, WTLanguage wtlang, WTEntities.RevisionControlSettings rcs)
            : base(wtdp, wtlang, rcs)
        {
            InitializeComponent();
        }

        public RCSettingsForm(Caller caller, WTDataProvider wtdp, WTLanguage wtlang, WTEntities.RevisionControlSettings rcs)
            :this(wtdp, wtlang, rcs)
        {
            CallerObject = new DummyCaller();
        }

        #endregion

        /// <summary>
        /// Returns the stored form while it exists and is not disposed, so a closed and disposed
        /// form is replaced by a new one; when the form is reused, the arguments of this call are
        /// not applied to it.
        /// </summary>
        public static RCSettingsForm GetInstance(Caller caller, WTDataProvider wtdp, WTLanguage wtlang, WTEntities.RevisionControlSettings rcs)
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new RCSettingsForm(caller, wtdp, wtlang, rcs);
            }

            return instance;
        }

        #region Public methods

        public override void Refresh()
        {
            // Each cast needs RCSettings to hold a WTEntities.RevisionControlSettings, otherwise
            // an InvalidCastException is thrown; UpdateRCSettings relies on the same.
            chk_Parts.Checked = ((WTEntities.RevisionControlSettings)this.RCSettings).TrackParts;
            chk_Tools.Checked = ((WTEntities.RevisionControlSettings)this.RCSettings).TrackTools;
            chk_Toollists.Checked = ((WTEntities.RevisionControlSettings)this.RCSettings).TrackToolLists;
            chk_Autodoc.Checked = ((WTEntities.RevisionControlSettings)this.RCSettings).AutoDoc;
            base.Refresh();
        }

        protected override void UpdateRCSettings()
        {
            ((WTEntities.RevisionControlSettings)this.RCSettings).TrackParts = chk_Parts.Checked;
            ((WTEntities.RevisionControlSettings)this.RCSettings).TrackTools = chk_Tools.Checked;
            ((WTEntities.RevisionControlSettings)this.RCSettings).TrackToolLists = chk_Toollists.Checked;
            ((WTEntities.RevisionControlSettings)this.RCSettings).AutoDoc = chk_Autodoc.Checked;
            base.UpdateRCSettings();
        }

        #endregion

    }
}
