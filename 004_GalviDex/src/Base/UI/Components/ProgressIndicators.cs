/*
 * Declares the progress display contract: Init takes the range, step and start value, PerformStep
 * advances, SetText, Show and Hide update the display, and a Cancelled event is exposed. The
 * extended form adds steps that carry text and an icon mood, and ProgressIndicator_Operation names
 * four of these operations.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Components
{
    [ComVisible(false)]
    public interface IProgressIndicator : IDisposable
    {
        void Show();
        void Hide();
        void Init(int minValue, int maxValue, int step, int initValue);
        void Init(int maxValue);
        void PerformStep(int stepSize = 1);
        void SetText(string text);
        int Step { get; set; }
        event EventHandler Cancelled;
    }

    [ComVisible(false)]
    public interface IExtendedProgressIndicator : IProgressIndicator, IDisposable
    {
        void PerformStep(string stepDescription);
        void PerformStep(MessageBoxIcon stepMood, string stepDescription);
        void AnnounceStep(string stepDescription);
        void AnnounceStep(MessageBoxIcon stepMood, string stepDescription);
        /// <summary>
        /// A call with only a description binds to the non-params overload above, since C# prefers
        /// a method that applies without expanding params.
        /// </summary>
        void AnnounceStep(string stepDescription, params object[] args);
        void AnnounceStep(MessageBoxIcon stepMood, string stepDescription, params object[] args);
    }

    [ComVisible(false)]
    public enum ProgressIndicator_Operation : short
    {
        Init = 0,
        Show = 1,
        Hide = 2,
        PerformStep = 3
    }
}
