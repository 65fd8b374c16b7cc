/*
 * A base search dialog that hands a chosen value to listeners through three events: data changed,
 * next or previous, and select. Derived forms supply the value by overriding SelectedValue and
 * call ChangeData, which marks the dialog result OK and then raises DataChanged. Quit either hides
 * or closes the form according to HideOnQuit. Every constructor runs the same fixed-size layout
 * setup.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Datos.WTNT.Util;

namespace Datos.WTNT.Controls
{
    public class WTSearchFormBase : WTForm
    {
        private IContainer components = null;
        /// <summary>
        /// Both fields are static, so every search form shares one instance of each, fetched when
        /// the class is first used.
        /// </summary>
        protected static TempSettings gTS = TempSettings.GetInstance();
        protected static AppUserSelections AppUserSel = AppUserSelections.GetInstance();

        public event EventHandler<SearchValueEventArgs<object>> DataChanged;

        public event EventHandler<SearchValueEventArgs<object>> NextOrPrevClicked;

        public event EventHandler<SearchValueEventArgs<object>> SelectClicked;

        /// <summary>
        /// Handlers run only when at least one is subscribed; with none, the call does nothing.
        /// </summary>
        protected void OnDataChanged(SearchValueEventArgs<object> e)
        {
            if (this.DataChanged != null)
            {
                this.DataChanged(this, e);
            }
        }
        protected void OnNextOrPrevClicked(SearchValueEventArgs<object> e)
        {
            if (this.NextOrPrevClicked != null)
            {
                this.NextOrPrevClicked(this, e);
            }
        }
        protected void OnSelectClicked(SearchValueEventArgs<object> e)
        {
            if (this.SelectClicked != null)
            {
                this.SelectClicked(this, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The base returns null, so ChangeData reports null unless a derived form overrides this.
        /// </summary>
        protected virtual object SelectedValue { get { return null; } }

        public WTSearchFormBase()
        {
            InitializeComponent();
        }

        public WTSearchFormBase(WTDataProvider wtdp, WTLanguage wtl)
            : base(wtdp, wtl)
        {
            InitializeComponent();
        }

        public WTSearchFormBase(ICaller _caller, WTDataProvider wtdp, WTLanguage wtl)
            : base(_caller, wtdp, wtl)
        {
            InitializeComponent();
        }

        protected virtual void ChangeData()
        {
            // The result is set before the event is raised, so a ShowDialog caller sees OK when
            // the form returns.
            this.DialogResult = DialogResult.OK;
            this.OnDataChanged(new SearchValueEventArgs<object>(this.SelectedValue));
        }

        protected void Quit()
        {
            if (this.HideOnQuit)
            {
                this.Hide();
            }
            else
            {
                this.Close();
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.SuspendLayout();

            this.ClientSize = new System.Drawing.Size(355, 248);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WTSearchFormBase";
            this.Tag = "/T";

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Defaults to false, so Quit closes the form unless a caller sets this.
        /// </summary>
        public bool HideOnQuit { get; set; }

    }
}
