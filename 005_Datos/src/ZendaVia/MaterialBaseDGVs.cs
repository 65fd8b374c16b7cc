/*
 * Defines grid views over the material hierarchy, each supplying the SQL query that fills it and
 * the columns it shows on top of MaterialBaseDGV. Subclasses extend their parent by calling
 * base.GetColumns and appending, so columns appear in inheritance order. MatGroups2DGV shows the
 * group columns plus a hidden parent key, and MaterialsDGV shows everything MCMaterialsDGV shows
 * plus a hidden User column. The material grids take three data columns from a caller-supplied
 * name array, so InitializeColumns must run before their query or columns are built.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia
{
    internal class MatGroupsDGV : MaterialBaseDGV
    {
        protected override string DSQuery
        {
            get
            {
                // Rows come in Pos order, and the selected Pos and Description feed the two
                // columns added in GetColumns.
                return "SELECT Nr, Pos, Description FROM MatGroups1 ORDER BY MatGroups1.Pos;";
            }
        }

        protected override List<DataGridViewColumn> GetColumns()
        {
            var columns = base.GetColumns();
            columns.Add(DGVColumnNumeric.GetDGVColumn("Pos"));
            columns.Add(DGVColumnString.GetDGVColumn("Description"));
            return columns;
        }
    }


    internal class MatGroups2DGV : MatGroupsDGV
    {
        protected override string DSQuery
        {
            get
            {
                // Same shape as the first-level query plus MatGroup1Nr, which links each row to
                // its first-level group and is kept as a hidden column.
                return "SELECT Nr, Pos, Description, MatGroup1Nr FROM MatGroups2 ORDER BY MatGroups2.Pos;";
            }
        }

        protected override List<DataGridViewColumn> GetColumns()
        {
            var columns = base.GetColumns();
            // The visible Pos and Description columns are inherited from MatGroupsDGV, so only the
            // link column is added here.
            columns.Add(DGVColumnInvisible.GetDGVColumn("MatGroup1Nr"));
            return columns;
        }
    }


    internal class MatClassesDGV : MaterialBaseDGV
    {
        protected override string DSQuery
        {
            get
            {
                return "SELECT Nr, MatGroup2Nr, Pos, Description, Quality, DMC FROM MatClasses ORDER BY Pos;";
            }
        }

        public int? MatClassNr
        {
            get
            {
                // Any value of -1 or below is reported as null: -1 gives null and 7 gives 7.
                return (this.Nr <= -1 ? (int?)null : this.Nr);
            }
        }

        protected override List<DataGridViewColumn> GetColumns()
        {
            var columns = base.GetColumns();
            // Only Pos and Quality are visible. Description, DMC and the parent key MatGroup2Nr
            // are loaded but hidden.
            columns.Add(DGVColumnNumeric.GetDGVColumn("Pos"));
            columns.Add(DGVColumnString.GetDGVColumn("Quality"));
            columns.Add(DGVColumnInvisible.GetDGVColumn("Description"));
            columns.Add(DGVColumnInvisible.GetDGVColumn("DMC"));
            columns.Add(DGVColumnInvisible.GetDGVColumn("MatGroup2Nr"));
            return columns;
        }
    }


    internal class MCMaterialsDGV : MaterialBaseDGV
    {
        /// <summary>
        /// Holds the column names supplied by InitializeColumns. DSQuery and GetColumns index
        /// entries 0 to 2, so an unset or shorter array makes them throw.
        /// </summary>
        protected string[] CustomColumns;

        protected override string DSQuery
        {
            get
            {
                // The first custom column also sets the sort order, and parentMatClassNr limits
                // rows to one class. With columns A, B, C and class 12, the query ends in WHERE
                // MatClassNr=12 ORDER BY A;.
                return string.Format("SELECT Nr, MatClassNr, {0}, {1}, {2}, Description, Quality FROM Materials WHERE MatClassNr={3} ORDER BY {0};",
                                     this.CustomColumns[0], this.CustomColumns[1], this.CustomColumns[2], this.parentMatClassNr);
            }
        }

        public int? MatNr
        {
            get
            {
                return (this.Nr <= -1 ? (int?)null : this.Nr);
            }
        }

        public int? MatClassNr
        {
            get
            {
                // Taken from the hidden MatClassNr cell of the current row, or null when
                // IsItemSelected reports no selection.
                return (!this.IsItemSelected() ? (int?)null :
                        (int?)this.CurrentRow.Cells["MatClassNr"].Value);
            }
        }

        /// <summary>
        /// DSQuery reads this value, so it must be set before the grid is filled. Otherwise its
        /// default of 0 goes into the WHERE clause.
        /// </summary>
        public int parentMatClassNr { get; set; }

        protected internal void InitializeColumns(string[] customColumns)
        {
            // The names are stored first because GetColumns, called next, reads them.
            this.CustomColumns = customColumns;
            this.FillColumns(this.GetColumns());
        }

        protected override List<DataGridViewColumn> GetColumns()
        {
            var columns = base.GetColumns();

            // The three custom columns come first in display order, ahead of Description and
            // Quality.
            columns.Add(DGVColumnString.GetCustomDGVColumn("Custom0", this.CustomColumns[0]));
            columns.Add(DGVColumnString.GetCustomDGVColumn("Custom1", this.CustomColumns[1]));
            columns.Add(DGVColumnString.GetCustomDGVColumn("Custom2", this.CustomColumns[2]));
            columns.Add(DGVColumnString.GetDGVColumn("Description"));
            columns.Add(DGVColumnString.GetDGVColumn("Quality"));
            columns.Add(DGVColumnInvisible.GetDGVColumn("MatClassNr"));

            return columns;
        }
    }

    internal class MaterialsDGV : MCMaterialsDGV
    {
        protected override string DSQuery
        {
            get
            {
                // Same columns as the class-bound query plus User, but without the MatClassNr
                // filter, so every material is listed and parentMatClassNr is ignored. Only this
                // query selects User, the column named in MineOnlyCriterion's filter text.
                return string.Format("SELECT Nr, MatClassNr, {0}, {1}, {2}, Description, Quality, User FROM Materials ORDER BY {0};",
                                     this.CustomColumns[0], this.CustomColumns[1], this.CustomColumns[2]);
            }
        }

        protected override List<DataGridViewColumn> GetColumns()
        {
            var columns = base.GetColumns();

            // Added after all columns from MCMaterialsDGV, including the three custom ones, so
            // InitializeColumns is still required.
            columns.Add(DGVColumnInvisible.GetDGVColumn("User"));

            return columns;
        }
    }
}
