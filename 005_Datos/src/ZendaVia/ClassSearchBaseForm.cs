/*
 * Shows a three-level picker: choosing a first-level class group fills the second-level list, and
 * choosing a second-level group fills the class list. The form returns the chosen class number.
 * One shared form is reused through GetInstance, which clears earlier subscribers on each call. On
 * load the first list is filled, and the last saved class is selected again by looking up its two
 * parent groups. Select, Cancel and double-click all go through ApplyData, which saves the choice,
 * raises DataCommitted or Cancelled, and passes the number to CallerObject.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Threading;
using Datos.WTNT.Util;
using System.Data;
using System.Data.OleDb;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia
{
    public class ClassSearchBaseForm : WTForm
    {

        /// <summary>
        /// Single shared form handed out by GetInstance; it is replaced only once it is null or
        /// disposed.
        /// </summary>
        private static ClassSearchBaseForm instance;
        /// <summary>
        /// Backing delegate for DataCommitted; GetInstance sets it to null so handlers from an
        /// earlier caller never fire for a later one.
        /// </summary>
        private EventHandler<SearchValueEventArgs<int>> DataCommittedEvent;
        private EventHandler CancelledEvent;
        private IContainer components;
        protected Button btn_Cancel;
        protected Button btn_OK;
        protected ClassesListBox lbo_Classes;
        protected ClassGroups2ListBox lbo_ClassGroups2;
        protected ClassGroups1ListBox lbo_ClassGroups1;
        protected Label lbl_Lbos;

        /// <summary>
        /// Keeps the last committed class number, which RestoreSavedClassNr reads to preselect that
        /// class when the form opens again.
        /// </summary>
        private AppUserSelections AppUserSel = AppUserSelections.GetInstance();

        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Builds the controls only; the lists are not given a data provider here.
        /// </summary>
        protected ClassSearchBaseForm()
        {
            InitializeComponent();
        }

        protected ClassSearchBaseForm(WTDataProvider wtdp, WTLanguage wtl)
            : base(wtdp, wtl)
        {
            InitializeInstance();
        }

        /// <summary>
        /// Controls must exist before Initialize is called on them, so InitializeComponent runs
        /// first; each list then receives the provider it queries with.
        /// </summary>
        private void InitializeInstance()
        {
            InitializeComponent();
            lbo_ClassGroups2.Initialize(WTDP);
            lbo_Classes.Initialize(WTDP);
            lbo_ClassGroups1.Initialize(WTDP);
        }

        /// <summary>
        /// Reuses the open form when there is one; in that case the passed provider and language
        /// are not applied to it.
        /// </summary>
        public static ClassSearchBaseForm GetInstance(WTDataProvider wtdp, WTLanguage wtlang)
        {
            if ((instance == null) || instance.IsDisposed)
            {
                instance = new ClassSearchBaseForm(wtdp, wtlang);
            }
            instance.DataCommittedEvent = null;
            instance.CancelledEvent = null;
            return instance;
        }
        private void ClassSearchBaseForm_Load(object sender, EventArgs e)
        {
            // In the designer there is no data, so nothing is loaded.
            if (!IsDesignMode)
            {
                if (WTDP != null)
                {
                    lbo_ClassGroups1.ApplyData(new ClassGroups1List(WTDP));
                }
                // Runs after the first list is filled, because selecting a saved first-level group
                // needs its item to be present.
                RestoreSavedClassNr();
                btn_OK.Select();
            }
        }

        protected virtual void lbo_ClassGroups1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbo_ClassGroups1.IsItemSelected())
            {
                // The second-level items come from the selected group's own CG2List collection,
                // not from a query made here.
                lbo_ClassGroups2.ApplyData(((ClassGroup1)lbo_ClassGroups1.SelectedItem).CG2List);
            }
            else
            {
                // With nothing selected, the second list is given a list built for parent number 0
                // in place of the previous group's entries.
                lbo_ClassGroups2.ApplyData(new ClassGroups2List(WTDP, 0L));
            }
        }

        protected virtual void lbo_ClassGroups2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbo_ClassGroups2.IsItemSelected())
            {
                lbo_Classes.ApplyData(((ClassGroup2)lbo_ClassGroups2.SelectedItem).Classes);
            }
            else
            {
                // Same fallback as for the second list: with no second-level group selected, the
                // class list gets a list built for parent number 0.
                lbo_Classes.ApplyData(new ClassesList(WTDP, 0L));
            }
        }

        /// <summary>
        /// Empty hook that subclasses may override to react when the class selection changes.
        /// </summary>
        protected virtual void lbo_Classes_SelectedIndexChanged(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Each accessor reads the delegate, combines or removes the handler, and stores the result
        /// with Interlocked.CompareExchange; if another thread changed the field in between, the
        /// exchange fails and the loop retries with the newer value.
        /// </summary>
        public event EventHandler<SearchValueEventArgs<int>> DataCommitted
        {
            add
            {
                EventHandler<SearchValueEventArgs<int>> eventHandler = DataCommittedEvent;
                EventHandler<SearchValueEventArgs<int>> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<SearchValueEventArgs<int>> value2 = (EventHandler<SearchValueEventArgs<int>>)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<EventHandler<SearchValueEventArgs<int>>>(ref DataCommittedEvent, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler<SearchValueEventArgs<int>> eventHandler = DataCommittedEvent;
                EventHandler<SearchValueEventArgs<int>> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<SearchValueEventArgs<int>> value2 = (EventHandler<SearchValueEventArgs<int>>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<EventHandler<SearchValueEventArgs<int>>>(ref DataCommittedEvent, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Copies the delegate to a local first, so the null check and the call both use the same
        /// snapshot.
        /// </summary>
        protected void OnDataCommitted(int classNr)
        {
            EventHandler<SearchValueEventArgs<int>> dataCommittedEvent = DataCommittedEvent;
            if (dataCommittedEvent != null)
            {
                dataCommittedEvent(this, new SearchValueEventArgs<int>(classNr));
            }
        }

        /// <summary>
        /// Uses the same retrying compare-and-swap accessors as DataCommitted.
        /// </summary>
        public event EventHandler Cancelled
        {
            add
            {
                EventHandler eventHandler = CancelledEvent;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref CancelledEvent, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler eventHandler = CancelledEvent;
                EventHandler eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange<EventHandler>(ref CancelledEvent, value2, eventHandler2);
                }
                while (eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Handlers receive null as EventArgs, so they must not read e.
        /// </summary>
        protected void OnCancelled()
        {
            EventHandler cancelledEvent = CancelledEvent;
            if (cancelledEvent != null)
            {
                cancelledEvent(this, null);
            }
        }

        /// <summary>
        /// classNr stays 0 on Cancel or when no class is selected, and Cancelled is raised in both
        /// cases, even after Select. Example: Select with class 42 selected stores 42, raises
        /// DataCommitted(42) and calls CallerObject.Update(42); Cancel calls Update(0).
        /// </summary>
        private void ApplyData(bool aborted)
        {
            long classNr = 0L;
            if (!aborted && lbo_Classes.IsItemSelected())
            {
                // SelectedValue is unboxed as long; Convert.ToInt32 throws OverflowException for
                // numbers outside the int range.
                classNr = (long)lbo_Classes.SelectedValue;
                AppUserSel.SelClassNr = Convert.ToInt32(classNr);
                OnDataCommitted((int)classNr);
            }
            else
            {
                OnCancelled();
            }
            if (CallerObject != null)
            {
                CallerObject.Update(classNr);
            }
        }

        /// <summary>
        /// Only numbers above 0 are restored. The query finds the class's second-level group and
        /// that group's first-level group. The lists are then selected top-down, since each lower
        /// list is filled by the selection handler of the list above it.
        /// </summary>
        private void RestoreSavedClassNr()
        {
            int savedClassNr = AppUserSel.SelClassNr;
            if (savedClassNr > 0)
            {
                using (WTDataSet wtdataSet = WTDP.OpenDataset("SELECT Classes.Nr AS ClassNr, Classes.ClassGroup2Nr, ClassGroups2.ClassGroup1Nr FROM (Classes INNER JOIN ClassGroups2 ON ClassGroups2.Nr=Classes.ClassGroup2Nr) INNER JOIN ClassGroups1 ON ClassGroups2.ClassGroup1Nr=ClassGroups1.Nr WHERE Classes.Nr=@ClassNr;", new QueryParametersDefinition[]
				{
					new QueryParametersDefinition("@ClassNr", OleDbType.Integer, ColumnSize.System, "ClassNr", savedClassNr)
				}))
                {
                    ClassSearchBaseForm.log.Debug("Loading datasources by saved ClassNr={0}", new object[]
					{
						savedClassNr
					});
                    lbo_ClassGroups1.SetSelectedItemByNr(wtdataSet.GetFieldValueAsInt("ClassGroup1Nr"));
                    lbo_ClassGroups2.SetSelectedItemByNr(wtdataSet.GetFieldValueAsInt("ClassGroup2Nr"));
                    lbo_Classes.SetSelectedItemByNr(savedClassNr);
                }
            }
        }

        /// <summary>
        /// The choice is applied and its events are raised before the form closes.
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            ApplyData(false);
            Close();
            base.DialogResult = DialogResult.OK;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            ApplyData(true);
            Close();
            base.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Acts only when some class is selected, and then behaves exactly like pressing Select.
        /// </summary>
        private void lbo_Classes_DoubleClick(object sender, EventArgs e)
        {
            if (lbo_Classes.SelectedIndex >= 0)
            {
                btn_OK_Click(sender, e);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the three lists side by side, with first-level groups on the left and classes
        /// on the right. Select is the accept button and Cancel the cancel button, so Enter and
        /// Escape trigger them.
        /// </summary>
        private void InitializeComponent()
        {
            btn_Cancel = new Button();
            btn_OK = new Button();
            lbl_Lbos = new Label();
            lbo_Classes = new ClassesListBox();
            lbo_ClassGroups2 = new ClassGroups2ListBox();
            lbo_ClassGroups1 = new ClassGroups1ListBox();
            this.SuspendLayout();
            btn_Cancel.DialogResult = DialogResult.Cancel;
            btn_Cancel.Location = new Point(549, 325);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new Size(75, 23);
            btn_Cancel.TabIndex = 5;
            btn_Cancel.Tag = "/T";
            btn_Cancel.Text = "Cancel";
            btn_Cancel.UseVisualStyleBackColor = true;
            btn_Cancel.Click += new EventHandler(btn_Cancel_Click);
            btn_OK.Location = new Point(468, 325);
            btn_OK.Name = "btn_OK";
            btn_OK.Size = new Size(75, 23);
            btn_OK.TabIndex = 4;
            btn_OK.Tag = "/T";
            btn_OK.Text = "Select";
            btn_OK.UseVisualStyleBackColor = true;
            btn_OK.Click += new EventHandler(btn_OK_Click);
            lbl_Lbos.AutoSize = true;
            lbl_Lbos.ForeColor = SystemColors.Highlight;
            lbl_Lbos.Location = new Point(12, 9);
            lbl_Lbos.Name = "lbl_Lbos";
            lbl_Lbos.Size = new Size(46, 13);
            lbl_Lbos.TabIndex = 0;
            lbl_Lbos.Tag = "/T";
            lbl_Lbos.Text = "lbl_Lbos";
            lbo_Classes.FormattingEnabled = true;
            lbo_Classes.Location = new Point(424, 25);
            lbo_Classes.Name = "lbo_Classes";
            lbo_Classes.Size = new Size(200, 290);
            lbo_Classes.TabIndex = 3;
            lbo_Classes.SelectedIndexChanged += new EventHandler(lbo_Classes_SelectedIndexChanged);
            lbo_Classes.DoubleClick += new EventHandler(lbo_Classes_DoubleClick);
            lbo_ClassGroups2.FormattingEnabled = true;
            lbo_ClassGroups2.Location = new Point(218, 25);
            lbo_ClassGroups2.Name = "lbo_ClassGroups2";
            lbo_ClassGroups2.Size = new Size(200, 290);
            lbo_ClassGroups2.TabIndex = 2;
            lbo_ClassGroups2.SelectedIndexChanged += new EventHandler(lbo_ClassGroups2_SelectedIndexChanged);
            lbo_ClassGroups1.FormattingEnabled = true;
            lbo_ClassGroups1.Location = new Point(12, 25);
            lbo_ClassGroups1.Name = "lbo_ClassGroups1";
            lbo_ClassGroups1.Size = new Size(200, 290);
            lbo_ClassGroups1.TabIndex = 1;
            lbo_ClassGroups1.SelectedIndexChanged += new EventHandler(lbo_ClassGroups1_SelectedIndexChanged);
            this.AcceptButton = btn_OK;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = btn_Cancel;
            this.ClientSize = new Size(638, 363);
            this.Controls.Add(lbl_Lbos);
            this.Controls.Add(lbo_Classes);
            this.Controls.Add(lbo_ClassGroups2);
            this.Controls.Add(btn_Cancel);
            this.Controls.Add(lbo_ClassGroups1);
            this.Controls.Add(btn_OK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximumSize = new Size(817, 682);
            this.MinimumSize = new Size(364, 307);
            this.Name = "ClassSearchBaseForm";
            this.Tag = "/T";
            this.Text = "Class search";
            this.Load += new EventHandler(ClassSearchBaseForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
