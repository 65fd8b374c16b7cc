/*
 * Declares contracts for saving and restoring a user selection keyed by SelPropertyName, and for a
 * named search criterion exposing its filter text and a FilterChanged event.
 */
using System;
using System.Runtime.InteropServices;

namespace GalviDex.Base.UI.Search
{
    [ComVisible(false)]
    public interface IAppUserSelectable
    {
        bool AppUserSelectionOperationsEnabled { get; set; }
        string SelPropertyName { get; set; }
        void SaveAppUserSelection();
        void RestoreAppUserSelection();
    }

    [ComVisible(false)]
    public interface ICriterion
    {
        string Name { get; set; }
        bool HasValue { get; }
        string FilterString { get; }
        event EventHandler FilterChanged;
    }
}
