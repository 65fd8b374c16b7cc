/*
 * Extends the flow layout panel so it can compute its own width from its visible children when
 * AutoSize is on. For left-to-right flow it splits the children into at most NumberOfAllowedRows
 * rows and takes the widest row. For top-down flow it stacks children into columns by the panel
 * height and sums the column widths. SetWidth reruns whenever AutoSize, FlowDirection, the row
 * count, the child set, a child's visibility or the panel size changes.
 */
namespace GalviDex.Base.UI.Controls
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    [ComVisible(false)]
    public class RowlayoutPanel : FlowLayoutPanel
    {
        #region Fields

        [Browsable(false)]
        public AutoSizeMode AutoSizeMode;

        /// <summary>
        /// Kept here rather than in the base; base AutoSize is never set, so only SetWidth acts on
        /// this flag.
        /// </summary>
        private bool _autoSize;

        private int _numberOfAllowedRows;

        #endregion

        #region Public Properties

        public override bool AutoSize
        {
            get
            {
                return this._autoSize;
            }

            set
            {
                this._autoSize = value;
                this.SetWidth();
            }
        }

        /// <summary>
        /// Hides the base property so that changing direction also recomputes the width; setting it
        /// through a FlowLayoutPanel reference goes straight to the base.
        /// </summary>
        new public FlowDirection FlowDirection
        {
            get { return base.FlowDirection; }

            set
            {
                base.FlowDirection = value;
                this.SetWidth();
            }
        }

        public int NumberOfAllowedRows
        {
            get { return this._numberOfAllowedRows; }
            set
            {
                // Clamped to the range 1 to 3, so 0 becomes 1 and 5 becomes 3; the lower bound
                // keeps the divisor in the horizontal pass above 0.
                if (value <= 0)
                {
                    value = 1;
                }
                if (value > 3)
                {
                    value = 3;
                }
                this._numberOfAllowedRows = value;
                this.SetWidth();
            }
        }

        #endregion

        #region Constructors and Destructors

        public RowlayoutPanel()
        {
            this.FlowDirection = FlowDirection.LeftToRight;
            this.ControlAdded += this.NewControlAdded;
            this.ControlRemoved += this.OldControlRemoved;
            // Sets the row count before any auto-size pass can divide by it, since the field
            // starts at 0.
            this.NumberOfAllowedRows = 1;
        }

        #endregion

        #region Methods

        private void ControlVisbilityChanged(object sender, EventArgs e)
        {
            this.SetWidth();
        }

        /// <summary>
        /// Outer size including margins, used by both width passes except for the first control of
        /// a column, which subtracts only its bare Height.
        /// </summary>
        public int GetTotalControlHeight(Control ctrl)
        {
            return ctrl.Height + ctrl.Margin.Top + ctrl.Margin.Bottom;
        }

        public int GetTotalControlWidth(Control ctrl)
        {
            return ctrl.Width + ctrl.Margin.Left + ctrl.Margin.Right;
        }

        /// <summary>
        /// Subscribes to the child's VisibleChanged so that showing or hiding it reruns SetWidth;
        /// OldControlRemoved undoes this.
        /// </summary>
        private void NewControlAdded(object sender, ControlEventArgs e)
        {
            if (e.Control != null)
            {
                e.Control.VisibleChanged += this.ControlVisbilityChanged;
            }
            this.SetWidth();
        }

        private void OldControlRemoved(object sender, ControlEventArgs e)
        {
            if (e.Control != null)
            {
                e.Control.VisibleChanged -= this.ControlVisbilityChanged;
            }
            this.SetWidth();
        }

        protected override void OnResize(EventArgs eventargs)
        {   
            base.OnResize(eventargs);
            this.SetWidth();
        }

        /// <summary>
        /// Sorts by child index, the order the panel flows them in. Control.Visible reads false
        /// while the panel or a parent is hidden, so no width change happens then. Other flow
        /// directions, or AutoSize off, leave Width untouched.
        /// </summary>
        public void SetWidth()
        {
            var visibleControls =
                this.Controls.Cast<Control>()
                   .Where(x => x.Visible)
                   .OrderBy(x => this.Controls.GetChildIndex(x))
                   .ToList();

            if (this.AutoSize && this.FlowDirection == FlowDirection.LeftToRight)
            {
                if (visibleControls.Any())
                {
                    this.SetWidthInRelationToControlsForHorizontalFlow(visibleControls);
                }
            }
            else if (this.AutoSize && this.FlowDirection == FlowDirection.TopDown)
            {
                if (visibleControls.Any())
                {
                    this.SetWidthInRelationToControlsForVerticalFlow(visibleControls); 
                }
            }

            // Update makes any pending repaint happen right away.
            this.Update();
        }

        /// <summary>
        /// Greedy split: each row takes controls until the next would pass total width divided by
        /// rows. The first control of a row always fits, and the last row takes all the rest.
        /// Example: three controls 40 wide with margins and two rows give a limit of 60, rows of 40
        /// and 80, and width 82.
        /// </summary>
        private void SetWidthInRelationToControlsForHorizontalFlow(System.Collections.Generic.List<Control> visibleControls)
        {
            int largestControlWidth = visibleControls.Max(this.GetTotalControlWidth);
            int maxWidth = visibleControls.Sum(this.GetTotalControlWidth) / this.NumberOfAllowedRows;
            int itemIndex = 0;
            var rows = new System.Collections.Generic.List<int>();
            for (int i = 1; i <= this.NumberOfAllowedRows; i++)
            {
                int rowWidth = 0;
                for (; itemIndex < visibleControls.Count; itemIndex++)
                {
                    if (rowWidth == 0)
                    {
                        rowWidth += this.GetTotalControlWidth(visibleControls[itemIndex]);
                    }
                    else
                    {
                        if ((maxWidth < rowWidth + this.GetTotalControlWidth(visibleControls[itemIndex])) && (i != this.NumberOfAllowedRows))
                        {
                            break;
                        }

                        rowWidth += this.GetTotalControlWidth(visibleControls[itemIndex]);
                    }
                }

                rows.Add(rowWidth);
            }

            var rowWidthToSet = rows.Max();
            // Two pixels are added to the chosen width.
            this.Width = largestControlWidth > rowWidthToSet ? largestControlWidth+2 : rowWidthToSet+2;
        }

        /// <summary>
        /// Example: panel height 100, each child Height 24 with 3-pixel top and bottom margins (30
        /// outer) and 50 outer width. Three children fit (100 - 24 = 76, then 46, then 16), and the
        /// fourth does not fit in 16, so the column closes at 50. The fourth then starts a new
        /// column, giving width 100.
        /// </summary>
        private void SetWidthInRelationToControlsForVerticalFlow(System.Collections.Generic.List<Control> visibleControls)
        {
            int widthToSet = 0;
            int heightLeft = this.Height;
            bool startingNewColumn = false;
            int widthOfCurrentColumn = 0;
            for (var i = 0; i < visibleControls.Count; i++)
            {
                Control c = visibleControls[i];
                if (!startingNewColumn)
                {
                    startingNewColumn = true;
                    heightLeft -= c.Height;
                    heightLeft = heightLeft <= 0 ? 0 : heightLeft;
                    widthOfCurrentColumn = this.GetTotalControlWidth(c);
                    // The last control closes its column here, since no later step will.
                    if (i == visibleControls.Count - 1)
                    {
                        widthToSet += widthOfCurrentColumn;
                    }
                }
                else if (heightLeft > this.GetTotalControlHeight(c)) 
                {
                    heightLeft -= this.GetTotalControlHeight(c);
                    heightLeft = heightLeft <= 0 ? 0 : heightLeft;
                    widthOfCurrentColumn = widthOfCurrentColumn > this.GetTotalControlWidth(c) ? widthOfCurrentColumn : this.GetTotalControlWidth(c);
                    if (i == visibleControls.Count - 1)
                    {
                        widthToSet += widthOfCurrentColumn;
                    }
                }
                else
                {
                    startingNewColumn = false;
                    heightLeft = this.Height;
                    // Steps back so the control that did not fit is retried as the first of the
                    // new column.
                    i--;
                    widthToSet += widthOfCurrentColumn;
                }
            }

            this.Width = widthToSet;
        }
        #endregion
    }
}
