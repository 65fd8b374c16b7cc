using System.Runtime.InteropServices;

namespace GalviDex.Base.UI.Forms
{
    /// <summary>
    /// Base of the settings and menu windows: the child form frame with its view container shown.
    /// </summary>
    [ComVisible(false)]
    public class WTMasterDataSettingsForm : WTChildForm
    {
        protected WTMasterDataSettingsForm()
        {
            WTViewContainer.Visible = true;
            WTViewContainer.BackColor = UIConstants.Colors.Forms.MainMenuBackgroundColor;
        }
    }
}
