/*
 * Lists every owner flagged as an expert, ordered by Nr, and splits them into two list boxes by
 * whether the expert's file is found under the data provider's server path. Found experts go to
 * lboInstalled and the rest to lboMissing. Both lists bind ExpertView objects that show OName and
 * carry Nr as the value. Use the three-argument constructor, which supplies the provider and
 * language used on Load and the parent form that is closed together with this one.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia
{
    public class ExpertHandlingForm : WTForm
    {
        /// <summary>
        /// Parent form that FormClosed also closes. Only the three-argument constructor sets it.
        /// </summary>
        private System.Windows.Forms.Form parentESForm = null;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListBox lboMissing;
        private System.Windows.Forms.ListBox lboInstalled;
        private System.Windows.Forms.Label lbl_lboMissing;
        private System.Windows.Forms.Label lbl_lboInstalled;
        private System.Windows.Forms.Button btnOk;

        public ExpertHandlingForm()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Runs the designer setup through this(), then hands the provider and language to
        /// Initialize before remembering the parent.
        /// </summary>
        public ExpertHandlingForm(WTDataProvider _wtDP, WTLanguage _wtLang, Form parent)
            : this()
        {
            Initialize(_wtDP, _wtLang);
            parentESForm = parent;
        }
        
        private void ExpertHandlingForm_Load(object sender, EventArgs e)
        {
            // Skips the database query while the form is hosted in the designer.
            if (this.Site != null && this.Site.DesignMode == true)
                return;
            WTDataSet ds_Expert = WTDP.OpenDataset("SELECT * FROM Owner WHERE (Owner.Expert = True) ORDER BY Owner.Nr");

            ArrayList arrLstInstalled = new ArrayList();
            ArrayList arrLstMissing = new ArrayList();

            foreach (System.Data.DataRow ExpertRow in ds_Expert.GetRows())
            {
                int Nr = WTDataProvider.GetFieldValueAsInt(ExpertRow, "Nr");
                // Each expert is built from its Nr and filled before FindFile looks under the
                // server path. The result decides which list receives the row.
                Expert ESExpert = new Expert(WTDP, Nr);
                ESExpert.FillData(true);
                if (ESExpert.FindFile(WTDP.ServerPath))
                {
                    // Nr is converted to the short ExpertView takes; OName must be a non-null
                    // string, DBNull throws.
                    arrLstInstalled.Add(new ExpertView(Convert.ToInt16(ExpertRow["Nr"]), (String)ExpertRow["OName"]));
                }
                else
                {
                    arrLstMissing.Add(new ExpertView(Convert.ToInt16(ExpertRow["Nr"]), (String)ExpertRow["OName"]));
                }
            }
            // Binding uses the property names "OName" and "Nr", so ExpertView must expose both
            // under exactly these names.
            lboInstalled.DataSource = arrLstInstalled;
            lboInstalled.DisplayMember = "OName";
            lboInstalled.ValueMember = "Nr";

            lboMissing.DataSource = arrLstMissing;
            lboMissing.DisplayMember = "OName";
            lboMissing.ValueMember = "Nr";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {

            // Closing raises FormClosed, which closes the parent form as well.
            this.Close();
        }

        private void ExpertHandlingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs for every close, whether from the button or the title bar, so the parent form
            // always closes with this one.
            parentESForm.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lboMissing = new System.Windows.Forms.ListBox();
            this.lboInstalled = new System.Windows.Forms.ListBox();
            this.lbl_lboMissing = new System.Windows.Forms.Label();
            this.lbl_lboInstalled = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lboMissing
            // 
            this.lboMissing.FormattingEnabled = true;
            this.lboMissing.Location = new System.Drawing.Point(9, 40);
            this.lboMissing.Name = "lboMissing";
            this.lboMissing.Size = new System.Drawing.Size(250, 134);
            this.lboMissing.TabIndex = 1;
            // 
            // lboInstalled
            // 
            this.lboInstalled.FormattingEnabled = true;
            this.lboInstalled.Location = new System.Drawing.Point(9, 219);
            this.lboInstalled.Name = "lboInstalled";
            this.lboInstalled.Size = new System.Drawing.Size(250, 134);
            this.lboInstalled.TabIndex = 3;
            // 
            // lbl_lboMissing
            // 
            this.lbl_lboMissing.ForeColor = System.Drawing.Color.Blue;
            this.lbl_lboMissing.Location = new System.Drawing.Point(9, 9);
            this.lbl_lboMissing.Name = "lbl_lboMissing";
            this.lbl_lboMissing.Size = new System.Drawing.Size(250, 28);
            this.lbl_lboMissing.TabIndex = 0;
            this.lbl_lboMissing.Tag = "/T";
            this.lbl_lboMissing.Text = "Auf der Festplatte nicht vorhandene, aber lieferbare Experten";
            // 
            // lbl_lboInstalled
            // 
            this.lbl_lboInstalled.ForeColor = System.Drawing.Color.Blue;
            this.lbl_lboInstalled.Location = new System.Drawing.Point(9, 188);
            this.lbl_lboInstalled.Name = "lbl_lboInstalled";
            this.lbl_lboInstalled.Size = new System.Drawing.Size(250, 28);
            this.lbl_lboInstalled.TabIndex = 2;
            this.lbl_lboInstalled.Tag = "/T";
            this.lbl_lboInstalled.Text = "Auf der Festplatte bereits vorhandene Experten";
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnOk.Location = new System.Drawing.Point(165, 359);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(94, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Tag = "/T";
            this.btnOk.Text = "Schliessen";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ExpertHandlingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 392);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lbl_lboInstalled);
            this.Controls.Add(this.lbl_lboMissing);
            this.Controls.Add(this.lboInstalled);
            this.Controls.Add(this.lboMissing);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ExpertHandlingForm";
            this.Tag = "/T";
            this.Text = "Expert Handling";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExpertHandlingForm_FormClosed);
            this.Load += new System.EventHandler(this.ExpertHandlingForm_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
