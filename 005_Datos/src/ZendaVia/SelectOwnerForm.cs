/*
 * Shows owners in a grid with two text columns and gives the chosen owner's Nr as the form's
 * selected value. It fits into WTSearchForm by handing over its grid through dgv_Entities and
 * overriding SelectedValue. It moves the inherited buttons and counter label and hides the print
 * button and counter.
 */
namespace Datos.ZendaVia {
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Data;
    using System.Windows.Forms;
    using Datos.WTNT.Util;
    using Datos.WTNT.Controls;
    using Datos.WTNT;
    
    public class SelectOwnerForm : Datos.WTNT.Controls.WTSearchForm {
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if ((disposing && (null != this.components))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {
            Datos.WTNT.Controls.WTDataGridViewCellStyle dataGridViewCellStyle1 = new Datos.WTNT.Controls.WTDataGridViewCellStyle();
            Datos.WTNT.Controls.WTDataGridViewCellStyle dataGridViewCellStyle2 = new Datos.WTNT.Controls.WTDataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(SelectOwnerForm));
            this.dgv_Owners = new OwnersDataGridView();
            this._Desription = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ReleaseDescription = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lbl_Copyright = new global::System.Windows.Forms.Label();
            ((global::System.ComponentModel.ISupportInitialize)(this.dgv_Owners)).BeginInit();
            this.SuspendLayout();
            // 
            // btnEsc
            // 
            this.btnEsc.Location = new global::System.Drawing.Point(234, 178);
            this.btnEsc.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new global::System.Drawing.Point(45, 178);
            this.btnOK.TabIndex = 1;
            // 
            // lbl_Counter
            // 
            this.lbl_Counter.Location = new global::System.Drawing.Point(325, 171);
            this.lbl_Counter.TabIndex = 4;
            this.lbl_Counter.Visible = false;
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new global::System.Drawing.Point(165, 174);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Visible = false;
            // 
            // dgv_Owners
            // 
            this.dgv_Owners.AllowUserToAddRows = false;
            this.dgv_Owners.AllowUserToDeleteRows = false;
            this.dgv_Owners.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) 
                        | global::System.Windows.Forms.AnchorStyles.Left) 
                        | global::System.Windows.Forms.AnchorStyles.Right)));
            this.dgv_Owners.AutoFilter = false;
            this.dgv_Owners.AutoGenerateColumns = false;
            this.dgv_Owners.BackgroundColor = global::System.Drawing.SystemColors.Window;
            this.dgv_Owners.CellBorderStyle = global::System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dgv_Owners.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Owners.ColumnHeadersVisible = false;
            this.dgv_Owners.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
                        this._Desription,
                        this._ReleaseDescription});
            this.dgv_Owners.Counter = 0;
            dataGridViewCellStyle1.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = global::System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = global::System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = global::System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = global::System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = global::System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_Owners.DefaultCellStyle = ((global::System.Windows.Forms.DataGridViewCellStyle)(dataGridViewCellStyle1));
            this.dgv_Owners.Location = new global::System.Drawing.Point(2, 2);
            this.dgv_Owners.Name = "dgv_Owners";
            this.dgv_Owners.RowHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = global::System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = global::System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new global::System.Drawing.Font("Microsoft Sans Serif", 8.25F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = global::System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = global::System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = global::System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = global::System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_Owners.RowsDefaultCellStyle = ((global::System.Windows.Forms.DataGridViewCellStyle)(dataGridViewCellStyle2));
            this.dgv_Owners.RowTemplate.Height = 18;
            this.dgv_Owners.RowTemplate.Resizable = global::System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_Owners.SelectedValue = null;
            this.dgv_Owners.SelectionMode = global::System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_Owners.ShowCellToolTips = false;
            this.dgv_Owners.Size = new global::System.Drawing.Size(348, 166);
            this.dgv_Owners.TabIndex = 0;
            this.dgv_Owners.ValueMember = null;
            // 
            // _Desription
            // 
            this._Desription.DataPropertyName = "Description";
            this._Desription.HeaderText = "Description";
            this._Desription.Name = "_Desription";
            this._Desription.Width = 174;
            // 
            // _ReleaseDescription
            // 
            this._ReleaseDescription.DataPropertyName = "ReleaseDescription";
            this._ReleaseDescription.HeaderText = "ReleaseDescription";
            this._ReleaseDescription.Name = "_ReleaseDescription";
            this._ReleaseDescription.Width = 174;
            // 
            // lbl_Copyright
            // 
            this.lbl_Copyright.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom;
            this.lbl_Copyright.ForeColor = global::System.Drawing.SystemColors.ActiveCaption;
            this.lbl_Copyright.Location = new global::System.Drawing.Point(12, 215);
            this.lbl_Copyright.Name = "lbl_Copyright";
            this.lbl_Copyright.Size = new global::System.Drawing.Size(322, 82);
            this.lbl_Copyright.TabIndex = 5;
            this.lbl_Copyright.Tag = "/T";
            this.lbl_Copyright.Text = resources.GetString("lbl_Copyright.Text");
            // 
            // SelectOwnerForm
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(350, 297);
            this.Controls.Add(this.dgv_Owners);
            this.Controls.Add(this.lbl_Copyright);
            this.Name = "SelectOwnerForm";
            this.Text = "Select Owner";
            this.Controls.SetChildIndex(this.btnEsc, 0);
            this.Controls.SetChildIndex(this.btnPrint, 0);
            this.Controls.SetChildIndex(this.lbl_Copyright, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.lbl_Counter, 0);
            this.Controls.SetChildIndex(this.dgv_Owners, 0);
            ((global::System.ComponentModel.ISupportInitialize)(this.dgv_Owners)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        public override WTDataBoundDataGridViewBase dgv_Entities {
            get {
                return this.dgv_Owners;
            }
            set {
                // Any grid assigned here must be an OwnersDataGridView, or the cast throws
                // InvalidCastException.
                this.dgv_Owners = ((OwnersDataGridView)(value));
            }
        }
        
        /// <summary>
        /// Reads the current SelectedOwner on each access and returns only its Nr, not the owner
        /// object.
        /// </summary>
        protected override object SelectedValue {
            get {
                return this.dgv_Owners.SelectedOwner.Nr;
            }
        }
        
        public SelectOwnerForm() {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// The base receives a new WTLanguage built from wtl.WTDP and "WTT", not the wtl instance
        /// passed in.
        /// </summary>
        public SelectOwnerForm(ICaller _caller, WTDataProvider wtdp, WTLanguage wtl) : 
                base(_caller, wtdp, new WTLanguage(wtl.WTDP, "WTT")) {
            this.InitializeComponent();
        }
        
        private System.ComponentModel.IContainer components = null;
        
        private OwnersDataGridView dgv_Owners;
        
        private System.Windows.Forms.Label lbl_Copyright;
        
        private System.Windows.Forms.DataGridViewTextBoxColumn _Desription;
        
        private System.Windows.Forms.DataGridViewTextBoxColumn _ReleaseDescription;
    }
}
