/*
 * Carries the result of a material form, re-opens the material editor when a caller is notified,
 * and builds grid columns and a base grid for material lists. A MaterialFormResult holds an
 * optional material number and class number; EditMaterialFormCaller takes such a result and hands
 * its material number to MaterialForm. The column classes make read-only text columns bound to a
 * data property, and MaterialBaseDGV lays them out, visible columns first, then loads a table from
 * its query with Nr as primary key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Datos.WTNT.Controls;
using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;

    #region supporter classes
namespace Datos.ZendaVia
{
    #region events and event handlers
    public class MaterialFormResult : EventArgs
    {
        public int? MatNr { get; set; }
        /// <summary>
        /// Gives 0 in place of a missing material number, so callers can't tell 0 from absent.
        /// </summary>
        public int MatNrAsInt { get { return MatNr ?? 0; } }

        public int? ClassNr { get; set; }
        public int ClassNrAsInt { get { return ClassNr ?? 0; } }

        /// <summary>
        /// True only when both numbers are null; a result with just a class number is not
        /// cancelled.
        /// </summary>
        public bool IsCancelled { get { return (MatNr == null && ClassNr == null); } }

        public MaterialFormResult()
            : this(null, null)
        { }

        public MaterialFormResult(int? matNr, int? classNr)

        {
            MatNr = matNr;
            ClassNr = classNr;
        }
    }

    public class EditMaterialFormCaller : Caller
    {
        private MaterialForm matForm;

        public EditMaterialFormCaller(object parentForm, MaterialForm mf)
            : base(parentForm)
        {
            matForm = mf;
        }

        public override void Update(object result)
        {
            // Expects a MaterialFormResult whose MatNr is set; Value throws
            // InvalidOperationException on a null MatNr, e.g. a cancelled result.
            matForm.showFormEditMaterial(((MaterialFormResult)result).MatNr.Value);
        }
    }
    #endregion events and event handlers

    #region dgv columns
    class DGVColumnBase : DataGridViewTextBoxColumn
    {
        protected internal virtual void Initialize(string name)
        {
            Initialize(name, name);
        }

        protected internal virtual void Initialize(string name, string dataPropertyName)
        {
            Name = name;
            // The header shows the data property name, not the column name.
            this.DataPropertyName = this.HeaderText = dataPropertyName;
            ReadOnly = true;
        }
    }

    class DGVColumnInvisible : DGVColumnBase
    {
        /// <summary>
        /// Calls the virtual two-argument Initialize through the base before hiding the column.
        /// </summary>
        protected internal override void Initialize(string name)
        {
            base.Initialize(name);
            Visible = false;
        }

        internal static DGVColumnInvisible GetDGVColumn(string name)
        {
            var dgvc = new DGVColumnInvisible();
            dgvc.Initialize(name);
            return dgvc;
        }
    }

    class DGVColumnNumeric : DGVColumnBase
    {
        protected internal override void Initialize(string name)
        {
            base.Initialize(name);
            Visible = true;
            AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        }

        internal static DGVColumnNumeric GetDGVColumn(string name)
        {
            var dgvc = new DGVColumnNumeric();
            dgvc.Initialize(name);
            return dgvc;
        }
    }

    class DGVColumnString : DGVColumnBase
    {
        protected internal override void Initialize(string name)
        {
            base.Initialize(name);
            Visible = true;
            AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        internal static DGVColumnString GetDGVColumn(string name)
        {
            // Goes through the two-argument Initialize, which this class does not override, so the
            // Visible and Fill settings in Initialize(name) are not applied to columns made by
            // either factory.
            return GetCustomDGVColumn(name, name);
        }

        internal static DGVColumnString GetCustomDGVColumn(string name, string dataPropertyName)
        {
            var dgvc = new DGVColumnString();
            dgvc.Initialize(name, dataPropertyName);
            return dgvc;
        }
    }
    #endregion dgv columns

    #region dgv classes
    class MaterialBaseDGV : WTDGVCriteriaSetDataGridView
    {
        protected virtual string DSQuery { get { return ""; } }

        internal MaterialBaseDGV() : base() { AutoGenerateColumns = false; }

        /// <summary>
        /// Returns -1 when no row is selected; the cast needs the Nr cell to hold an int.
        /// </summary>
        public int Nr { get { return (IsItemSelected()) ? (int)CurrentRow.Cells["Nr"].Value : -1; } }

        /// <summary>
        /// Visible columns keep their list order at the front and hidden ones go after them: for
        /// [Nr hidden, A, B] the grid gets A at 0, B at 1, Nr at 2.
        /// </summary>
        protected void FillColumns(List<DataGridViewColumn> colsList)
        {
            int visibleIndex = 0;

            foreach (DataGridViewColumn c in colsList)
            {
                if (c.Visible)
                    Columns.Insert(visibleIndex++, c);
                else
                    Columns.Add(c);
            }
        }

        protected internal void InitializeColumns()
        {
            // Clearing first lets this run again without duplicating columns.
            Columns.Clear();
            FillColumns(GetColumns());
        }

        protected virtual List<DataGridViewColumn> GetColumns()
        {
            // The base grid has only the hidden Nr column; subclasses return their own list.
            return new List<DataGridViewColumn>() { DGVColumnInvisible.GetDGVColumn("Nr") };
        }

        public override void LoadData(WTDataProvider wtdp)
        {
            var dt = wtdp.OpenDataTable(DSQuery);
            
            // The query must return an Nr column; it becomes the key the loaded table uses.
            dt.PrimaryKey = new DataColumn[] { dt.Columns["Nr"] };

            LoadData(dt);
        }
    }
    #endregion dgv classes
}
    #endregion supporter classes
