using System.Windows.Forms.Design;

namespace GalviDex.Base.UI.Controls.Designers
{
    /// <summary>Design-time support: the ribbon panel holds controls dropped on it.</summary>
    public class RibbonPanelDesigner : ParentControlDesigner { }

    /// <summary>Design-time support: the settings menu holds controls dropped on it.</summary>
    public class SettingsMenuDesigner : ParentControlDesigner { }
}
