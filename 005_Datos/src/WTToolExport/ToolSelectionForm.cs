/*
 * Shows a searchable grid of tools and, for the current tool, a drawing, tool data with parts, or
 * cut data, depending on which detail tab is selected. Text boxes, combo boxes and "All"
 * checkboxes are each bound to a criterion in one criteria set on the grid. The material class is
 * not bound to a control; it is chosen in a modal material dialog and written into an
 * IntValueCriterion. Only one form is kept, handed out by GetInstance. InitializeComponent has to
 * run before the criteria set is installed and filled, and the combo data is loaded only once per
 * instance.
 */
using System.Collections.Generic;
using System.Drawing;
using System;
using System.Windows.Forms;
using System.Reflection;
using Datos.WTNT;
using Datos.WTNT.Controls;
using Datos.WTNT.Util;
using Datos.WTNT.Util.Controls;
using Datos.ZendaVia.Controls;
using Datos.ZendaVia;
using System.Data.OleDb;
using Datos.WTNT.Util.Design.Controls;

namespace Datos.WTToolExport
{
	/// <summary>
	///		This form lets users select tools.  See the base class for a description of how
	///		selection forms work.
	/// </summary>
	public class ToolSelectionForm : SelectionForm
	{
		#region static fields

		private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Nr is aliased to ID so that the grid's ID column, SingleRowByIDQuery and the other
		/// queries all use the same key column.
		/// </summary>
		internal const string ToolsQuery = "SELECT DISTINCT Nr as ID, Nr, DMC, CLength, " +
		                                   "CRadius, CArc, LColl, Descript, Design, ClassNr, MachineNr, Preferred " +
		                                   "FROM Tools ORDER BY Tools.Nr;";

		/// <summary>
		/// The inner join drops tools with no CutData rows. Because MatClassNr is part of the
		/// DISTINCT, a tool with cut data for three material classes comes back as three rows.
		/// </summary>
		internal const string MatClassToolsQuery = "SELECT DISTINCT Tools.Nr as ID, Tools.Nr, DMC, CLength, CRadius, CArc, LColl, Descript, Design, ClassNr, MachineNr, Preferred, CutData.MatClassNr " +
			"FROM Tools INNER JOIN CutData ON Tools.Nr=CutData.ToolNr ORDER BY Tools.Nr;";

		/// <summary>
		/// The innermost subquery finds each tool's highest revision, and RCTools is joined back to
		/// get that revision's ChangeToState. For example, revisions 1, 2 and 3 of tool 7 yield the
		/// state of revision 3. The left outer join keeps tools that have no RCTools rows, with
		/// RCState null.
		/// </summary>
		internal const string RCStateToolsQuery = "SELECT DISTINCT Nr as ID, Nr, DMC, CLength, CRadius, CArc, LColl, Descript, Design, ClassNr, MachineNr, RCState, Preferred " +
		                                          "FROM Tools LEFT OUTER JOIN " +
		                                          "(SELECT ID, ToolsNr, Revision, ChangeToState AS RCState FROM RCTools, " +
		                                          "(SELECT ToolsNr AS TNr, Max(Revision) AS MaxRevision FROM RCTools GROUP BY ToolsNr) AS MaxRevsT " +
		                                          "WHERE RCTools.ToolsNr=TNr AND Revision=MaxRevision) AS RevTools " +
		                                          "ON Tools.Nr=RevTools.ToolsNr ORDER BY Tools.Nr;";

		/// <summary>
		/// Takes the same latest-revision state as RCStateToolsQuery, but a tool with no RCTools
		/// row gets RCState 1 through IIF(IsNull(...)). Left-joining CutData keeps tools without
		/// cut data, with MatClassNr null.
		/// </summary>
		internal const string AllFiltersToolsQuery = "SELECT DISTINCT Tools.Nr as ID, Tools.Nr, DMC, CLength, CRadius, CArc, LColl, Descript, Design, ClassNr, MachineNr, Preferred, CutData.MatClassNr, " +
		                                             "IIF(IsNull(RCToolTable.ChangeToState),1,RCToolTable.ChangeToState) AS RCState " +
		                                             "FROM (Tools LEFT JOIN " +
		                                             "( SELECT RCTools.ToolsNr, RCTools.ChangeToState " + // Get: All RCTools records (ToolsNr, ChangeToState),
		                                             "FROM " + // for the latest revision:
		                                             "(SELECT ToolsNr, Max(RCTools.Revision) AS MaxRCTRev FROM RCTools GROUP BY ToolsNr) AS RCMaxRevTable " +
		                                             "INNER JOIN RCTools " +
		                                             "ON RCTools.ToolsNr = RCMaxRevTable.ToolsNr " +
		                                             "AND RCTools.Revision = RCMaxRevTable.MaxRCTRev) AS RCToolTable " +
		                                             "ON Tools.Nr = RCToolTable.ToolsNr) " +
		                                             "LEFT JOIN CutData ON CutData.ToolNr=Tools.Nr;";

		#endregion


		#region instance member and property declarations

		/// <summary>
		/// Set by the MatClassNr setter and by chkAllMaterials_CheckedChanged, and Reset when "All"
		/// materials is ticked. No control owns it.
		/// </summary>
		internal IntValueCriterion CurrentMatClassNrCriterion;

		/// <summary>
		/// Shared by every GetInstance call. It is replaced only when it is null or has been
		/// disposed.
		/// </summary>
		private static ToolSelectionForm single_instance;

		// holds the selected class Nr.
		private int _MatClassNr;

		/// <summary>
		/// The tool whose drawing is currently loaded, starting at 0. DisplayToolPicture skips the
		/// database read while this equals the grid's current tool.
		/// </summary>
		private int CurrentlyDisplayedPictureToolNr;

		private System.ComponentModel.IContainer components;
		private ClassesComboBox cboClasses;
		private System.Windows.Forms.Button btnClassTree;
		private AppUserSelectableCheckBox chkAllClasses;
		private System.Windows.Forms.Label lblMachineType;
		private System.Windows.Forms.Label lblState;
		private ToolsMachinesComboBox cboMachineTypes;
		private StatesComboBox cboStates;
		private AppUserSelectableCheckBox chkAllMachineTypes;
		private AppUserSelectableCheckBox chkAllStates;
		private System.Windows.Forms.Label lblCuttingConditions;
		private System.Windows.Forms.TextBox txtMatClassDMC;
		private System.Windows.Forms.TextBox txtMatClassDescription;
		private System.Windows.Forms.TextBox txtMatClassQuality;
		private System.Windows.Forms.Button btnSearchMaterial;
		private AppUserSelectableCheckBox chkAllMaterials;
		private CriterionTextBox txtDMC;
		private CriterionTextBox txtCLength;
		private CriterionTextBox txtCRadius;
		private CriterionTextBox txtCArc;
		private CriterionTextBox txtID;
		private CriterionTextBox txtDescript;
		private System.Windows.Forms.TableLayoutPanel pnlTableMain;
		private System.Windows.Forms.Panel pnlSearchCriteria;
		private WTExportDataGridView dgvTools;
		private System.Windows.Forms.Panel pnlToolDetails;
		private System.Windows.Forms.TabControl tabsToolDetails;
		private System.Windows.Forms.TabPage tabToolImage;
		private System.Windows.Forms.TabPage tabToolData;
		private System.Windows.Forms.TabPage tabCutData;
		private System.Windows.Forms.Panel pnlSubmitActions;
		private AxWTComp picToolDrawing;
		private CriterionTextBox txtLColl;
		private ToolDataPanel pnlToolData;
		private WTExpCutDataGridView dgvCutData;
		private SupportedValuesToolTip TTip_SupportedValues;
		private AppUserSelectableCheckBox chkPreferredOnly;
		private WTToolPartsDataGridView dgvToolParts;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvToolParts_Nbr;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvToolParts_UNr;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvToolParts_Descript;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvToolParts_Design;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvToolParts_MID;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvToolParts_L;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvToolParts_D;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvEntities_DMC;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvEntities_CLength;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvEntities_CRadius;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvEntities_CArc;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvEntities_LColl;
		private System.Windows.Forms.DataGridViewTextBoxColumn colID;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvEntities_Descript;
		private System.Windows.Forms.DataGridViewTextBoxColumn dgvEntities_Design;


		protected override string StartMode
		{
			get { return "T"; }
		}


		protected override int StartValue
		{
			get { return dgvTools.CurrentNr; }
		}


		protected override SupportedValuesToolTip SVToolTip
		{
			get { return TTip_SupportedValues; }
		}


		protected override string SingleRowByIDQuery
		{
			get { return "SELECT Nr as ID FROM Tools WHERE Nr=@ID;"; }
		}


		public override WTDataBoundDataGridViewBase dgv_Entities
		{
			get { return dgvTools; }
		}
		
		
		/// <summary>
		/// Builds a new array on each access. These are the three combo boxes that LoadDataSources
		/// loads and RestoreUserSelectableControls resets.
		/// </summary>
		private CriterionComboBox[] CriterionComboboxes
		{
			get { return new CriterionComboBox[] {cboClasses, cboMachineTypes, cboStates}; }
		}

		#endregion


		#region construction, event handling, and initialization

		private ToolSelectionForm()
		{
			InitializeInstance();
		}

		
		/// <summary>
		/// The constructor is private, so callers get the form only through GetInstance.
		/// </summary>
		private ToolSelectionForm(WTDataProvider wtdp, WTLanguage wtlang, string initialValue) :
			base(wtdp, wtlang, initialValue)
		{
			InitializeInstance();
		}

		
		/// <summary>
		/// When an existing form is reused, wtdp and wtlang are not applied to it; only
		/// initialValue is refreshed on each call.
		/// </summary>
		public static ToolSelectionForm GetInstance(WTDataProvider wtdp, WTLanguage wtlang, string initialValue)
		{
			if (single_instance == null || single_instance.IsDisposed)
			{
				single_instance = new ToolSelectionForm(wtdp, wtlang, initialValue);
			}

			single_instance.InitialValue = initialValue;

			return single_instance;
		}


		/// <summary>
		/// InitializeComponent assigns a generic criteria set to the grid. That set is replaced
		/// here, and InitializeCriteria must run afterwards because it adds its criteria to the new
		/// set.
		/// </summary>
		private void InitializeInstance()
		{
			InitializeComponent();

			dgvTools.DVCriteriaSet = new ToolSelectionCriteriaSet();

			InitializeCriteria();
		}


		/// <summary>
		/// Each AddCriterion returns the criterion it added, and that criterion is handed to the
		/// matching control. Text-box criteria pass false as the second argument; the combo,
		/// checkbox and material criteria pass true.
		/// </summary>
		private void InitializeCriteria()
		{
			txtID.Criterion = dgvTools.DVCriteriaSet.AddCriterion(new IntTextCriterion("Tools.Nr"), false);
			txtDMC.Criterion = dgvTools.DVCriteriaSet.AddCriterion(new FloatTextCriterion("DMC"), false);
			txtCLength.Criterion = dgvTools.DVCriteriaSet.AddCriterion(new FloatTextCriterion("CLength"), false);
			txtCRadius.Criterion = dgvTools.DVCriteriaSet.AddCriterion(new FloatTextCriterion("CRadius"), false);
			txtCArc.Criterion = dgvTools.DVCriteriaSet.AddCriterion(new FloatTextCriterion("CArc"), false);
			txtLColl.Criterion = dgvTools.DVCriteriaSet.AddCriterion(new FloatTextCriterion("LColl"), false);
			txtDescript.Criterion = dgvTools.DVCriteriaSet.AddCriterion(new StringTextCriterion("Descript", "%"), false);

			cboMachineTypes.Criterion =
				dgvTools.DVCriteriaSet.AddCriterion(new LimitedIntCriterion("MachineNr"), true);

			chkPreferredOnly.Criterion = dgvTools.DVCriteriaSet.AddCriterion(new SubsetBoolCriterion("Preferred"), true);

			cboClasses.Criterion = dgvTools.DVCriteriaSet.AddCriterion(new LimitedIntCriterion("ClassNr"), true);

			cboClasses.Criterion.FilterChanged += ClassChanged;

			// No control is bound to this criterion; MatClassNr and the material "All" checkbox
			// drive it.
			CurrentMatClassNrCriterion = new IntValueCriterion("MatClassNr");
			dgvTools.DVCriteriaSet.AddCriterion(CurrentMatClassNrCriterion, true);

			cboStates.Criterion = dgvTools.DVCriteriaSet.AddCriterion(new RCStateCriterion("RCState"), true);

			// update tabs whenever grid is filtered
			dgvTools.FilteringCompleted += dgvTools_FilteringCompleted;
		}


		/// <summary>
		/// After each filter run the current row may have changed, so the visible tab is refreshed.
		/// </summary>
		private void dgvTools_FilteringCompleted(object sender, EventArgs e)
		{
			UpdateTabPanelContent();
		}
		
		
		/// <summary>
		/// The class number is always stored and its text always shown, but it reaches the
		/// criterion only while "All" is unticked. If "All" is ticked, the value waits until the
		/// box is unticked, when chkAllMaterials_CheckedChanged applies it.
		/// </summary>
		internal int MatClassNr
		{
			get { return _MatClassNr; }

			set
			{
				_MatClassNr = value;

				SetTextForMatClass(value);

				// change filtering setting to new class... 
				if (!chkAllMaterials.Checked) { CurrentMatClassNrCriterion.Set(value); }
			}
		}


		/// <summary>
		/// Reads the class's DMC, description and quality through a parameterized query and copies
		/// them by field name into the three read-only boxes.
		/// </summary>
		private void SetTextForMatClass(int matClassNr)
		{
			using (WTDataSet ds = WTDP.OpenDataset("SELECT DMC, Description, Quality FROM MatClasses WHERE Nr=@Nr",
				new QueryParametersDefinition("@Nr", OleDbType.Integer, 0, "Nr", matClassNr)))
			{
				txtMatClassDescription.Text = ds.GetFieldValueAsString("Description");
				txtMatClassDMC.Text = ds.GetFieldValueAsString("DMC");
				txtMatClassQuality.Text = ds.GetFieldValueAsString("Quality");
			}
		}


		/// <summary>
		/// Clears the two boxes that ProcessIntInitialValue and ProcessStringInitialValue fill.
		/// </summary>
		protected override void ResetInitialValues()
		{
			txtDescript.Text = txtID.Text = "";
		}


		/// <summary>
		/// A numeric initial value is taken as a tool number filter.
		/// </summary>
		protected override void ProcessIntInitialValue()
		{
			txtID.Text = InitialValue;
		}


		/// <summary>
		/// A text initial value is taken as a description filter.
		/// </summary>
		protected override void ProcessStringInitialValue()
		{
			txtDescript.Text = InitialValue;
		}


		/// <summary>
		/// The classes combo is used as the marker for all three combos, since LoadDataSources
		/// loads them together.
		/// </summary>
		private bool ControlsDSLoaded
		{
			get { return cboClasses.DataSource != null; }
		}


		/// <summary>
		/// Fills the default tab for the row that is current when the form first shows.
		/// </summary>
		private void ToolSelectionForm_Load(object sender, EventArgs e)
		{
			UpdateTabPanelContent();
		}


		/// <summary>
		/// Nothing is loaded when ProcessInitialValue returns false. The material and state
		/// checkbox handlers are attached here rather than in InitializeComponent, so they are
		/// attached once, after the combo data exists.
		/// </summary>
		protected override void LoadDataSources()
		{
			// Only if data source is not already loaded (shared instance), initialize data source and map user selected fields
			// to form controls. 
			if (ProcessInitialValue() && !ControlsDSLoaded)
			{
				foreach (CriterionComboBox comboBox in CriterionComboboxes)
				{
					comboBox.LoadData(WTDP);
				}

                chkAllMaterials.CheckedChanged += chkAllMaterials_CheckedChanged;
                chkAllStates.CheckedChanged += chkAllStates_CheckedChanged;
			}
			
			// enforce focus on Nr and Descript filters when form is invoked
			txtID.ApplyTextChanges();
			txtDescript.ApplyTextChanges();
		}


		/// <summary>
		/// The combos are reset and all "All" boxes cleared first. MatClassNr is then assigned
		/// while chkAllMaterials is unticked, so the setter applies the stored class to the
		/// criterion. After that the saved selections are restored, and chkAllMaterials may be
		/// ticked again.
		/// </summary>
		protected override void RestoreUserSelectableControls()
		{
			foreach (CriterionComboBox comboBox in CriterionComboboxes) { comboBox.Reset(); }

			chkAllClasses.Checked = chkAllMachineTypes.Checked = chkAllMaterials.Checked = chkAllStates.Checked = false;

			// initialize classNr, must accord checkbox value!
			MatClassNr = WTSearchFormBase.AppUserSel.SelMatClassNr;

			foreach (IAppUserSelectable control in new IAppUserSelectable[]
			{
				chkAllMaterials, cboClasses, chkAllClasses, cboMachineTypes, chkAllMachineTypes, cboStates, chkAllStates
			})
			{
				control.RestoreAppUserSelection();
			}
		}


		private bool IsMaterialFilterOn
		{
			get { return !chkAllMaterials.Checked & MatClassNr > 0; }
		}


		/// <summary>
		/// The argument is not used; this always reruns the filter with the current criteria.
		/// </summary>
		protected override void PreloadRelevantData(bool applyRequestedDataImmediately)
		{
			Filter(null);
		}


		private void ClassChanged(object sender, EventArgs e)
		{
		}


		/// <summary>
		/// Moving to another row reloads the selected tab, in the same way as switching tabs.
		/// </summary>
		private void dgvTool_CurrentCellChanged(object sender, EventArgs e)
		{
			UpdateTabPanelContent();
		}


		/// <summary>
		/// Pressing Enter in any criterion text box runs the filter, whatever the auto-filter
		/// setting is.
		/// </summary>
		private void CriterionTextBox_EnterPressed(object sender, EventArgs e)
		{
			Filter(null);
		}
		

		/// <summary>
		///		Called directly after the currently displayed tool in the select list is changed (on CurrentCellChanged), 
		///		or when the currently selected tab (showing tool graphic) has been selected.  
		/// </summary>
		/// <remarks>
		///		The picture is only reloaded when the tool Nr. differs from the one that is currently displayed.
		/// </remarks>
		private void DisplayToolPicture(int nr)
		{
			if (CurrentlyDisplayedPictureToolNr != dgvTools.CurrentNr)
			{
				if (nr == 0)
				{
					// Show default graphic for ID
					picToolDrawing.Value = null;
				}
				else
				{
					using (WTDataSet ds = WTDP.OpenDataset("SELECT Drawing FROM Tools WHERE Nr=@Nr",
						new QueryParametersDefinition("@Nr", OleDbType.Integer, 0, "Nr", nr)))
					{
						if (ds.GetRows().Count > 0)
						{
							picToolDrawing.Value = ds.GetRows()[0]["Drawing"];
						}
					}
				}

				CurrentlyDisplayedPictureToolNr = dgvTools.CurrentNr;
			}
		}


		private void tabsToolDetails_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateTabPanelContent();
		}


		/// <summary>
		///     Updates the content of the currently displayed tab for the currently selected tool Nr.
		/// </summary>
		private void UpdateTabPanelContent()
		{
			if (tabToolImage == tabsToolDetails.SelectedTab)
			{
				DisplayToolPicture(dgvTools.CurrentNr);
			}
			else if (tabToolData == tabsToolDetails.SelectedTab)
			{
				pnlToolData.LoadData(WTDP, dgvTools.CurrentNr);
				dgvToolParts.LoadData(WTDP, dgvTools.CurrentNr);
			}
			else if (tabCutData == tabsToolDetails.SelectedTab)
			{
				dgvCutData.LoadData(WTDP, dgvTools.CurrentNr);
			}
		}


		/// <summary>
		/// The combo is disabled while "All" is ticked, and the filter is rerun at once.
		/// </summary>
		private void chkAllClasses_CheckedChanged(object sender, EventArgs e)
		{
			(cboClasses.Criterion as LimitedIntCriterion).All = chkAllClasses.Checked;
			ClassChanged(cboClasses.Criterion, null);
			cboClasses.Enabled = !chkAllClasses.Checked;
			Filter(null);
		}


		private void chkAllMachineTypes_CheckedChanged(object sender, EventArgs e)
		{
			(cboMachineTypes.Criterion as LimitedIntCriterion).All = chkAllMachineTypes.Checked;
			cboMachineTypes.Enabled = !chkAllMachineTypes.Checked;  // lock combo box if search for 'all' is requested.
			Filter(null);
		}


		/// <summary>
		/// Unticking "All" first, and saving it, means the class coming back from the tree dialog
		/// is used as a filter. The combo's current class, if any, is passed to the tree as its
		/// start value.
		/// </summary>
		private void btnClassTree_Click(object sender, EventArgs e)
		{
			chkAllClasses.SetCheckedAndSave(false);

			if (cboClasses.IsItemSelected)
			{
				// this submits the app-user-selected value as initial value for the Class Tree form.
				WTSearchFormBase.AppUserSel.SelClassNr = (int)cboClasses.SelectedValue;   
			}

			// show modal, this way parent messages are blocked while child form is active.  
			// This way, the undefined behaviour that arises when the operation is not yet complete is avoided.
			ClassSearchBaseForm cForm = ClassSearchBaseForm.GetInstance(WTDP, WTLang);
			cForm.DataCommitted += ClassNr_Committed;
			cForm.ShowDialog();
		}


		private void ClassNr_Committed(object sender, SearchValueEventArgs<int> e)
		{
			SetActiveClassNr(e.ValueAsInt);
		}


		/// <summary>
		/// A class number of 0 means the tree returned no class, so "All" is ticked and saved
		/// instead.
		/// </summary>
		internal void SetActiveClassNr(int classNr)
		{
			cboClasses.SelectedValue = classNr;

			// check "All" checkbox if no class was chosen
			if (classNr == 0)
			{
				chkAllClasses.SetCheckedAndSave(true);
			}
		}


		/// <summary>
		/// AllStates makes the state criterion match every state. PreloadRelevantData then reruns
		/// the filter.
		/// </summary>
		private void chkAllStates_CheckedChanged(object sender, EventArgs e)
		{
			// tell the filter control to filter everything, just as if the filter was set and changed to no-selection
			(cboStates.Criterion as RCStateCriterion).AllStates = chkAllStates.Checked;

			// lock combo box if search for 'all' is requested.
			cboStates.Enabled = !chkAllStates.Checked;

			PreloadRelevantData(false);
		}


		/// <summary>
		/// Either branch ends by rerunning the filter, so ticking or unticking the box always
		/// refreshes the grid.
		/// </summary>
		private void chkAllMaterials_CheckedChanged(object sender, EventArgs e)
		{
			if (chkAllMaterials.Checked)
			{
				// this will cause selected materials to ignore the selected class while same time loading tool list
				CurrentMatClassNrCriterion.Reset();
			}
			else
			{
				CurrentMatClassNrCriterion.Set(MatClassNr);  // this keeps the tool list filtered by same class as selected 
				// previously via <Select button>
			}

			txtMatClassDescription.Enabled = txtMatClassDMC.Enabled = txtMatClassQuality.Enabled = !chkAllMaterials.Checked;  // lock text boxes if search for 'all' is requested.

			PreloadRelevantData(false);
		}
		

		/// <summary>
		/// Ticking the box runs chkAllMaterials_CheckedChanged once that handler has been attached.
		/// It resets the criterion and filters, and MatClassNr keeps its value.
		/// </summary>
		internal void ResetActiveMatClassNr()
		{	    
            chkAllMaterials.Checked = true;		
		}


		/// <summary>
		/// "All" is unticked and saved before the dialog opens, so a class returned by the dialog
		/// is applied by the MatClassNr setter. The current DMC is passed as the dialog's start
		/// value only when the box is not empty.
		/// </summary>
		private void btnSearchMaterial_Click(object sender, EventArgs e)
		{
			chkAllMaterials.SetCheckedAndSave(false);

			// if DMC is already selected, set it as initial value for the material form.
			if (txtMatClassDMC.Text.Length > 0) { WTSearchFormBase.AppUserSel.SelMatFormDMC = txtMatClassDMC.Text; }
			
			// show modal, this way parent messages are blocked while child form is active.  
			// This way, the undefined behaviour that arises when the operation is not yet complete is avoided.
			MaterialForm mf = MaterialForm.GetInstance(new DummyCaller(),
			                                           WTDP, SelectMaterialFormMode.SelectClassification,
			                                           MaterialFormPreviewMode.SelectOnly);
			mf.DataCommitted += mf_DataCommitted;
			mf.ShowInTaskbar = false;
			mf.ShowDialog();
		}


		/// <summary>
		/// The chained assignment stores the class both as the saved user selection and in
		/// MatClassNr, whose setter fills the text boxes and sets the criterion.
		/// </summary>
		private void mf_DataCommitted(object sender, MaterialFormResult e)
		{
			// A null ClassNr from the material dialog switches the material filter back to "All".
			// The class picked is kept for the next start, as the unticked "All" already is.
			if (e.ClassNr != null) { MatClassNr = WTSearchFormBase.AppUserSel.SelMatClassNr = e.ClassNr.Value; }
			else { ResetActiveMatClassNr(); }
		}
		

		/// <summary>
		/// Disposes the designer's component container, which owns the tooltip, before the base
		/// form cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion


		#region component designer infos
		
		/// <summary>
		/// The grid row takes whatever height is left in the 612-pixel client area: 612 − 117 − 343
		/// − 32 = 120, which matches the grid's designed height. The minimum and maximum sizes fix
		/// the form width at 724. chkAllMaterials and chkAllStates get no CheckedChanged handler
		/// here.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolSelectionForm));
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat3 = new System.Drawing.StringFormat();
            Datos.WTNT.Controls.DGVSelectionCriteriaSet dgvSelectionCriteriaSet1 = new Datos.WTNT.Controls.DGVSelectionCriteriaSet();
            Datos.WTNT.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle1 = new Datos.WTNT.Controls.WTDataGridViewCellStyle();
            Datos.WTNT.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle2 = new Datos.WTNT.Controls.WTDataGridViewCellStyle();
            Datos.WTNT.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle3 = new Datos.WTNT.Controls.WTDataGridViewCellStyle();
            Datos.WTNT.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle4 = new Datos.WTNT.Controls.WTDataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            Datos.WTNT.Controls.WTDataGridViewCellStyle wtDataGridViewCellStyle5 = new Datos.WTNT.Controls.WTDataGridViewCellStyle();
            this.cboClasses = new Datos.ZendaVia.Controls.ClassesComboBox();
            this.btnClassTree = new System.Windows.Forms.Button();
            this.chkAllClasses = new Datos.WTNT.Controls.AppUserSelectableCheckBox();
            this.lblMachineType = new System.Windows.Forms.Label();
            this.lblState = new System.Windows.Forms.Label();
            this.cboMachineTypes = new Datos.ZendaVia.Controls.ToolsMachinesComboBox();
            this.cboStates = new Datos.ZendaVia.Controls.StatesComboBox();
            this.chkAllMachineTypes = new Datos.WTNT.Controls.AppUserSelectableCheckBox();
            this.chkAllStates = new Datos.WTNT.Controls.AppUserSelectableCheckBox();
            this.lblCuttingConditions = new System.Windows.Forms.Label();
            this.txtMatClassDMC = new System.Windows.Forms.TextBox();
            this.txtMatClassDescription = new System.Windows.Forms.TextBox();
            this.txtMatClassQuality = new System.Windows.Forms.TextBox();
            this.btnSearchMaterial = new System.Windows.Forms.Button();
            this.chkAllMaterials = new Datos.WTNT.Controls.AppUserSelectableCheckBox();
            this.txtDMC = new Datos.WTNT.Controls.CriterionTextBox();
            this.txtCLength = new Datos.WTNT.Controls.CriterionTextBox();
            this.txtCRadius = new Datos.WTNT.Controls.CriterionTextBox();
            this.txtCArc = new Datos.WTNT.Controls.CriterionTextBox();
            this.txtID = new Datos.WTNT.Controls.CriterionTextBox();
            this.txtDescript = new Datos.WTNT.Controls.CriterionTextBox();
            this.pnlTableMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlSearchCriteria = new System.Windows.Forms.Panel();
            this.chkPreferredOnly = new Datos.WTNT.Controls.AppUserSelectableCheckBox();
            this.txtLColl = new Datos.WTNT.Controls.CriterionTextBox();
            this.dgvTools = new Datos.WTToolExport.WTExportDataGridView();
            this.dgvEntities_DMC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvEntities_CLength = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvEntities_CRadius = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvEntities_CArc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvEntities_LColl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvEntities_Descript = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvEntities_Design = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlToolDetails = new System.Windows.Forms.Panel();
            this.tabsToolDetails = new System.Windows.Forms.TabControl();
            this.tabToolImage = new System.Windows.Forms.TabPage();
            this.picToolDrawing = new Datos.WTNT.Util.Controls.AxWTComp();
            this.tabToolData = new System.Windows.Forms.TabPage();
            this.dgvToolParts = new Datos.WTToolExport.WTToolPartsDataGridView();
            this.dgvToolParts_Nbr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvToolParts_UNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvToolParts_Descript = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvToolParts_Design = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvToolParts_MID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvToolParts_L = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvToolParts_D = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlToolData = new Datos.WTToolExport.ToolDataPanel();
            this.tabCutData = new System.Windows.Forms.TabPage();
            this.dgvCutData = new Datos.WTToolExport.WTExpCutDataGridView();
            this.pnlSubmitActions = new System.Windows.Forms.Panel();
            this.TTip_SupportedValues = new SupportedValuesToolTip(this.components);
            this.pnlTableMain.SuspendLayout();
            this.pnlSearchCriteria.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTools)).BeginInit();
            this.pnlToolDetails.SuspendLayout();
            this.tabsToolDetails.SuspendLayout();
            this.tabToolImage.SuspendLayout();
            this.tabToolData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvToolParts)).BeginInit();
            this.tabCutData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCutData)).BeginInit();
            this.pnlSubmitActions.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkAutoFilter
            // 
            this.chkAutoFilter.Image = ((System.Drawing.Image)(resources.GetObject("chkAutoFilter.Image")));
            this.chkAutoFilter.Location = new System.Drawing.Point(685, 87);
            this.chkAutoFilter.TabIndex = 24;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(523, 87);
            this.btnSearch.TabIndex = 21;
            // 
            // btnEsc
            // 
            this.btnEsc.Location = new System.Drawing.Point(628, 3);
            this.btnEsc.Size = new System.Drawing.Size(75, 23);
            this.btnEsc.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(543, 3);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            // 
            // lbl_Counter
            // 
            this.lbl_Counter.Location = new System.Drawing.Point(572, 0);
            this.lbl_Counter.TabIndex = 0;
            // 
            // cboClasses
            // 
            this.cboClasses.AppUserSelectionOperationsEnabled = false;
            this.cboClasses.BackColor = System.Drawing.Color.White;
            this.cboClasses.ColumnPadding = 6;
            this.cboClasses.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.cboClasses.DropDownHeight = 200;
            this.cboClasses.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboClasses.DropDownWidth = 217;
            this.cboClasses.FormattingEnabled = true;
            this.cboClasses.IsDroppedDown = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.Character;
            this.cboClasses.ItemStringFormat = stringFormat1;
            this.cboClasses.Location = new System.Drawing.Point(8, 9);
            this.cboClasses.MasterCheckBox = null;
            this.cboClasses.MaxDropDownItems = 8;
            this.cboClasses.Name = "cboClasses";
            this.cboClasses.NullValueEnabled = false;
            this.cboClasses.ReadOnly = true;
            this.cboClasses.RowPadding = 4;
            this.cboClasses.SelectedIndex = -1;
            this.cboClasses.SelectedItem = null;
            this.cboClasses.SelPropertyName = "SelClassNr";
            this.cboClasses.Size = new System.Drawing.Size(217, 21);
            this.cboClasses.Sorted = false;
            this.cboClasses.TabIndex = 0;
            this.cboClasses.TabStop = false;
            this.cboClasses.Tag = "/T";
            this.cboClasses.TextAreaBorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            // 
            // btnClassTree
            // 
            this.btnClassTree.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClassTree.BackgroundImage")));
            this.btnClassTree.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClassTree.Location = new System.Drawing.Point(227, 8);
            this.btnClassTree.Name = "btnClassTree";
            this.btnClassTree.Size = new System.Drawing.Size(25, 23);
            this.btnClassTree.TabIndex = 1;
            this.btnClassTree.Tag = "/T";
            this.btnClassTree.UseVisualStyleBackColor = true;
            this.btnClassTree.Click += new System.EventHandler(this.btnClassTree_Click);
            // 
            // chkAllClasses
            // 
            this.chkAllClasses.AppUserSelectionOperationsEnabled = true;
            this.chkAllClasses.AutoSize = true;
            this.chkAllClasses.Criterion = null;
            this.chkAllClasses.Location = new System.Drawing.Point(258, 12);
            this.chkAllClasses.Name = "chkAllClasses";
            this.chkAllClasses.ReverseLogic = false;
            this.chkAllClasses.SelPropertyName = "SelClassesAll";
            this.chkAllClasses.Size = new System.Drawing.Size(37, 17);
            this.chkAllClasses.TabIndex = 2;
            this.chkAllClasses.Tag = "/T";
            this.chkAllClasses.Text = "All";
            this.chkAllClasses.UseVisualStyleBackColor = true;
            this.chkAllClasses.CheckedChanged += new System.EventHandler(this.chkAllClasses_CheckedChanged);
            // 
            // lblMachineType
            // 
            this.lblMachineType.Location = new System.Drawing.Point(275, 13);
            this.lblMachineType.Name = "lblMachineType";
            this.lblMachineType.Size = new System.Drawing.Size(150, 13);
            this.lblMachineType.TabIndex = 0;
            this.lblMachineType.Tag = "/T";
            this.lblMachineType.Text = "MachineType";
            this.lblMachineType.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblState
            // 
            this.lblState.Location = new System.Drawing.Point(315, 36);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(110, 13);
            this.lblState.TabIndex = 4;
            this.lblState.Tag = "/T";
            this.lblState.Text = "State";
            this.lblState.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cboMachineTypes
            // 
            this.cboMachineTypes.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.cboMachineTypes.AppUserSelectionOperationsEnabled = false;
            this.cboMachineTypes.BackColor = System.Drawing.Color.White;
            this.cboMachineTypes.ColumnPadding = 6;
            this.cboMachineTypes.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.cboMachineTypes.DropDownHeight = 200;
            this.cboMachineTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMachineTypes.DropDownWidth = 238;
            this.cboMachineTypes.FormattingEnabled = true;
            this.cboMachineTypes.IsDroppedDown = false;
            stringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat2.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat2.Trimming = System.Drawing.StringTrimming.Character;
            this.cboMachineTypes.ItemStringFormat = stringFormat2;
            this.cboMachineTypes.Location = new System.Drawing.Point(431, 9);
            this.cboMachineTypes.MasterCheckBox = null;
            this.cboMachineTypes.MaxDropDownItems = 8;
            this.cboMachineTypes.Name = "cboMachineTypes";
            this.cboMachineTypes.NullValueEnabled = false;
            this.cboMachineTypes.ReadOnly = true;
            this.cboMachineTypes.RowPadding = 4;
            this.cboMachineTypes.SelectedIndex = -1;
            this.cboMachineTypes.SelectedItem = null;
            this.cboMachineTypes.SelPropertyName = "SelMachineNrT";
            this.cboMachineTypes.Size = new System.Drawing.Size(238, 21);
            this.cboMachineTypes.Sorted = false;
            this.cboMachineTypes.TabIndex = 5;
            this.cboMachineTypes.TabStop = false;
            this.cboMachineTypes.TextAreaBorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            // 
            // cboStates
            // 
            this.cboStates.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.cboStates.AppUserSelectionOperationsEnabled = false;
            this.cboStates.BackColor = System.Drawing.Color.White;
            this.cboStates.ColumnPadding = 6;
            this.cboStates.DrawMode = System.Windows.Forms.DrawMode.Normal;
            this.cboStates.DropDownHeight = 200;
            this.cboStates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStates.DropDownWidth = 238;
            this.cboStates.FormattingEnabled = true;
            this.cboStates.IsDroppedDown = false;
            stringFormat3.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat3.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
            stringFormat3.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat3.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat3.Trimming = System.Drawing.StringTrimming.Character;
            this.cboStates.ItemStringFormat = stringFormat3;
            this.cboStates.Location = new System.Drawing.Point(431, 33);
            this.cboStates.MasterCheckBox = null;
            this.cboStates.MaxDropDownItems = 8;
            this.cboStates.Name = "cboStates";
            this.cboStates.NullValueEnabled = false;
            this.cboStates.ReadOnly = true;
            this.cboStates.RowPadding = 4;
            this.cboStates.SelectedIndex = -1;
            this.cboStates.SelectedItem = null;
            this.cboStates.SelPropertyName = "SelStatusNr";
            this.cboStates.Size = new System.Drawing.Size(238, 21);
            this.cboStates.Sorted = false;
            this.cboStates.TabIndex = 6;
            this.cboStates.TabStop = false;
            this.cboStates.TextAreaBorderStyle = System.Windows.Forms.ButtonBorderStyle.Solid;
            // 
            // chkAllMachineTypes
            // 
            this.chkAllMachineTypes.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.chkAllMachineTypes.AppUserSelectionOperationsEnabled = true;
            this.chkAllMachineTypes.AutoSize = true;
            this.chkAllMachineTypes.Criterion = null;
            this.chkAllMachineTypes.Location = new System.Drawing.Point(675, 12);
            this.chkAllMachineTypes.Name = "chkAllMachineTypes";
            this.chkAllMachineTypes.ReverseLogic = false;
            this.chkAllMachineTypes.SelPropertyName = "SelMachinesAllT";
            this.chkAllMachineTypes.Size = new System.Drawing.Size(37, 17);
            this.chkAllMachineTypes.TabIndex = 7;
            this.chkAllMachineTypes.Tag = "/T";
            this.chkAllMachineTypes.Text = "All";
            this.chkAllMachineTypes.UseVisualStyleBackColor = true;
            this.chkAllMachineTypes.CheckedChanged += new System.EventHandler(this.chkAllMachineTypes_CheckedChanged);
            // 
            // chkAllStates
            // 
            this.chkAllStates.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.chkAllStates.AppUserSelectionOperationsEnabled = true;
            this.chkAllStates.AutoSize = true;
            this.chkAllStates.Criterion = null;
            this.chkAllStates.Location = new System.Drawing.Point(675, 35);
            this.chkAllStates.Name = "chkAllStates";
            this.chkAllStates.ReverseLogic = false;
            this.chkAllStates.SelPropertyName = "SelRCStatesAll";
            this.chkAllStates.Size = new System.Drawing.Size(37, 17);
            this.chkAllStates.TabIndex = 8;
            this.chkAllStates.Tag = "/T";
            this.chkAllStates.Text = "All";
            this.chkAllStates.UseVisualStyleBackColor = true;
            // 
            // lblCuttingConditions
            // 
            this.lblCuttingConditions.Location = new System.Drawing.Point(12, 60);
            this.lblCuttingConditions.Name = "lblCuttingConditions";
            this.lblCuttingConditions.Size = new System.Drawing.Size(145, 13);
            this.lblCuttingConditions.TabIndex = 9;
            this.lblCuttingConditions.Tag = "/T";
            this.lblCuttingConditions.Text = "With cutting conditions for";
            this.lblCuttingConditions.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtMatClassDMC
            // 
            this.txtMatClassDMC.Location = new System.Drawing.Point(163, 57);
            this.txtMatClassDMC.Name = "txtMatClassDMC";
            this.txtMatClassDMC.ReadOnly = true;
            this.txtMatClassDMC.Size = new System.Drawing.Size(68, 20);
            this.txtMatClassDMC.TabIndex = 10;
            // 
            // txtMatClassDescription
            // 
            this.txtMatClassDescription.Location = new System.Drawing.Point(234, 57);
            this.txtMatClassDescription.Name = "txtMatClassDescription";
            this.txtMatClassDescription.ReadOnly = true;
            this.txtMatClassDescription.Size = new System.Drawing.Size(194, 20);
            this.txtMatClassDescription.TabIndex = 11;
            // 
            // txtMatClassQuality
            // 
            this.txtMatClassQuality.Location = new System.Drawing.Point(431, 57);
            this.txtMatClassQuality.Name = "txtMatClassQuality";
            this.txtMatClassQuality.ReadOnly = true;
            this.txtMatClassQuality.Size = new System.Drawing.Size(199, 20);
            this.txtMatClassQuality.TabIndex = 12;
            // 
            // btnSearchMaterial
            // 
            this.btnSearchMaterial.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnSearchMaterial.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSearchMaterial.BackgroundImage")));
            this.btnSearchMaterial.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSearchMaterial.Location = new System.Drawing.Point(644, 55);
            this.btnSearchMaterial.Name = "btnSearchMaterial";
            this.btnSearchMaterial.Size = new System.Drawing.Size(25, 23);
            this.btnSearchMaterial.TabIndex = 13;
            this.btnSearchMaterial.Tag = "/T";
            this.btnSearchMaterial.UseVisualStyleBackColor = true;
            this.btnSearchMaterial.Click += new System.EventHandler(this.btnSearchMaterial_Click);
            // 
            // chkAllMaterials
            // 
            this.chkAllMaterials.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.chkAllMaterials.AppUserSelectionOperationsEnabled = true;
            this.chkAllMaterials.AutoSize = true;
            this.chkAllMaterials.Criterion = null;
            this.chkAllMaterials.Location = new System.Drawing.Point(675, 59);
            this.chkAllMaterials.Name = "chkAllMaterials";
            this.chkAllMaterials.ReverseLogic = false;
            this.chkAllMaterials.SelPropertyName = "SelMaterialsAll";
            this.chkAllMaterials.Size = new System.Drawing.Size(37, 17);
            this.chkAllMaterials.TabIndex = 14;
            this.chkAllMaterials.Tag = "/T";
            this.chkAllMaterials.Text = "All";
            this.chkAllMaterials.UseVisualStyleBackColor = true;
            // 
            // txtDMC
            // 
            this.txtDMC.Location = new System.Drawing.Point(8, 89);
            this.txtDMC.Name = "txtDMC";
            this.txtDMC.Size = new System.Drawing.Size(56, 20);
            this.txtDMC.TabIndex = 15;
            this.txtDMC.Tag = "/T";
            this.TTip_SupportedValues.SetToolTip(this.txtDMC, "Digits, >, <, =\r\nExamples: \r\n        >=12\r\n       <1000\r\n        145");
            this.txtDMC.EnterPressed += new System.EventHandler(this.CriterionTextBox_EnterPressed);
            // 
            // txtCLength
            // 
            this.txtCLength.Location = new System.Drawing.Point(66, 89);
            this.txtCLength.Name = "txtCLength";
            this.txtCLength.Size = new System.Drawing.Size(53, 20);
            this.txtCLength.TabIndex = 16;
            this.txtCLength.Tag = "/T";
            this.TTip_SupportedValues.SetToolTip(this.txtCLength, "Digits, >, <, =\r\nExamples: \r\n        >=12\r\n       <1000\r\n        145");
            this.txtCLength.EnterPressed += new System.EventHandler(this.CriterionTextBox_EnterPressed);
            // 
            // txtCRadius
            // 
            this.txtCRadius.Location = new System.Drawing.Point(121, 89);
            this.txtCRadius.Name = "txtCRadius";
            this.txtCRadius.Size = new System.Drawing.Size(53, 20);
            this.txtCRadius.TabIndex = 17;
            this.txtCRadius.Tag = "/T";
            this.TTip_SupportedValues.SetToolTip(this.txtCRadius, "Digits, >, <, =\r\nExamples: \r\n        >=12\r\n       <1000\r\n        145");
            this.txtCRadius.EnterPressed += new System.EventHandler(this.CriterionTextBox_EnterPressed);
            // 
            // txtCArc
            // 
            this.txtCArc.Location = new System.Drawing.Point(176, 89);
            this.txtCArc.Name = "txtCArc";
            this.txtCArc.Size = new System.Drawing.Size(53, 20);
            this.txtCArc.TabIndex = 18;
            this.txtCArc.Tag = "/T";
            this.TTip_SupportedValues.SetToolTip(this.txtCArc, "Digits, >, <, =\r\nExamples: \r\n        >=12\r\n       <1000\r\n        145");
            this.txtCArc.EnterPressed += new System.EventHandler(this.CriterionTextBox_EnterPressed);
            // 
            // txtID
            // 
            this.txtID.Location = new System.Drawing.Point(286, 89);
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(71, 20);
            this.txtID.TabIndex = 19;
            this.txtID.Tag = "/T";
            this.TTip_SupportedValues.SetToolTip(this.txtID, "Digits, >, <, =\r\nExamples: \r\n        >=12\r\n       <1000\r\n        145");
            this.txtID.EnterPressed += new System.EventHandler(this.CriterionTextBox_EnterPressed);
            // 
            // txtDescript
            // 
            this.txtDescript.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.txtDescript.Location = new System.Drawing.Point(359, 89);
            this.txtDescript.Name = "txtDescript";
            this.txtDescript.Size = new System.Drawing.Size(159, 20);
            this.txtDescript.TabIndex = 20;
            this.txtDescript.Tag = "/T";
            this.TTip_SupportedValues.SetToolTip(this.txtDescript, "Any chars. Starting and trailing wildcards (*) are supported. \r\nExamples: \r\n     " +
        "   ABB\r\n        A*");
            this.txtDescript.EnterPressed += new System.EventHandler(this.CriterionTextBox_EnterPressed);
            // 
            // pnlTableMain
            // 
            this.pnlTableMain.ColumnCount = 1;
            this.pnlTableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlTableMain.Controls.Add(this.pnlSearchCriteria, 0, 0);
            this.pnlTableMain.Controls.Add(this.dgvTools, 0, 1);
            this.pnlTableMain.Controls.Add(this.pnlToolDetails, 0, 2);
            this.pnlTableMain.Controls.Add(this.pnlSubmitActions, 0, 3);
            this.pnlTableMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTableMain.Location = new System.Drawing.Point(0, 0);
            this.pnlTableMain.Margin = new System.Windows.Forms.Padding(0);
            this.pnlTableMain.Name = "pnlTableMain";
            this.pnlTableMain.RowCount = 4;
            this.pnlTableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.pnlTableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlTableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 343F));
            this.pnlTableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.pnlTableMain.Size = new System.Drawing.Size(718, 612);
            this.pnlTableMain.TabIndex = 23;
            // 
            // pnlSearchCriteria
            // 
            this.pnlSearchCriteria.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.pnlSearchCriteria.AutoSize = true;
            this.pnlSearchCriteria.Controls.Add(this.chkPreferredOnly);
            this.pnlSearchCriteria.Controls.Add(this.txtLColl);
            this.pnlSearchCriteria.Controls.Add(this.chkAutoFilter);
            this.pnlSearchCriteria.Controls.Add(this.cboClasses);
            this.pnlSearchCriteria.Controls.Add(this.btnClassTree);
            this.pnlSearchCriteria.Controls.Add(this.chkAllClasses);
            this.pnlSearchCriteria.Controls.Add(this.btnSearch);
            this.pnlSearchCriteria.Controls.Add(this.txtDescript);
            this.pnlSearchCriteria.Controls.Add(this.lblMachineType);
            this.pnlSearchCriteria.Controls.Add(this.txtID);
            this.pnlSearchCriteria.Controls.Add(this.lblState);
            this.pnlSearchCriteria.Controls.Add(this.txtCArc);
            this.pnlSearchCriteria.Controls.Add(this.cboMachineTypes);
            this.pnlSearchCriteria.Controls.Add(this.cboStates);
            this.pnlSearchCriteria.Controls.Add(this.txtCRadius);
            this.pnlSearchCriteria.Controls.Add(this.txtCLength);
            this.pnlSearchCriteria.Controls.Add(this.chkAllMachineTypes);
            this.pnlSearchCriteria.Controls.Add(this.txtDMC);
            this.pnlSearchCriteria.Controls.Add(this.chkAllStates);
            this.pnlSearchCriteria.Controls.Add(this.chkAllMaterials);
            this.pnlSearchCriteria.Controls.Add(this.lblCuttingConditions);
            this.pnlSearchCriteria.Controls.Add(this.btnSearchMaterial);
            this.pnlSearchCriteria.Controls.Add(this.txtMatClassDMC);
            this.pnlSearchCriteria.Controls.Add(this.txtMatClassQuality);
            this.pnlSearchCriteria.Controls.Add(this.txtMatClassDescription);
            this.pnlSearchCriteria.Location = new System.Drawing.Point(0, 0);
            this.pnlSearchCriteria.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSearchCriteria.Name = "pnlSearchCriteria";
            this.pnlSearchCriteria.Size = new System.Drawing.Size(718, 117);
            this.pnlSearchCriteria.TabIndex = 0;
            this.pnlSearchCriteria.Controls.SetChildIndex(this.txtMatClassDescription, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.txtMatClassQuality, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.txtMatClassDMC, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.btnSearchMaterial, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.lblCuttingConditions, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.chkAllMaterials, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.chkAllStates, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.txtDMC, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.chkAllMachineTypes, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.txtCLength, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.txtCRadius, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.cboStates, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.cboMachineTypes, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.txtCArc, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.lblState, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.txtID, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.lblMachineType, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.txtDescript, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.btnSearch, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.chkAllClasses, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.btnClassTree, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.cboClasses, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.chkAutoFilter, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.txtLColl, 0);
            this.pnlSearchCriteria.Controls.SetChildIndex(this.chkPreferredOnly, 0);
            // 
            // chkPreferredOnly
            // 
            this.chkPreferredOnly.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.chkPreferredOnly.AppUserSelectionOperationsEnabled = true;
            this.chkPreferredOnly.Criterion = null;
            this.chkPreferredOnly.Location = new System.Drawing.Point(604, 84);
            this.chkPreferredOnly.Name = "chkPreferredOnly";
            this.chkPreferredOnly.ReverseLogic = false;
            this.chkPreferredOnly.SelPropertyName = "SelPreferred";
            this.chkPreferredOnly.Size = new System.Drawing.Size(80, 30);
            this.chkPreferredOnly.TabIndex = 25;
            this.chkPreferredOnly.Tag = "/T";
            this.chkPreferredOnly.Text = "Preferred\r\nonly";
            this.chkPreferredOnly.UseVisualStyleBackColor = true;
            // 
            // txtLColl
            // 
            this.txtLColl.Location = new System.Drawing.Point(231, 89);
            this.txtLColl.Name = "txtLColl";
            this.txtLColl.Size = new System.Drawing.Size(53, 20);
            this.txtLColl.TabIndex = 23;
            this.txtLColl.Tag = "/T";
            this.TTip_SupportedValues.SetToolTip(this.txtLColl, "Digits, >, <, =\r\nExamples: \r\n        >=12\r\n       <1000\r\n        145");
            this.txtLColl.EnterPressed += new System.EventHandler(this.CriterionTextBox_EnterPressed);
            // 
            // dgvTools
            // 
            this.dgvTools.AllowUserToAddRows = false;
            this.dgvTools.AllowUserToDeleteRows = false;
            this.dgvTools.AllowUserToResizeColumns = false;
            this.dgvTools.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left);
            this.dgvTools.AutoFilter = false;
            this.dgvTools.AutoGenerateColumns = false;
            this.dgvTools.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvTools.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dgvTools.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTools.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvEntities_DMC,
            this.dgvEntities_CLength,
            this.dgvEntities_CRadius,
            this.dgvEntities_CArc,
            this.dgvEntities_LColl,
            this.colID,
            this.dgvEntities_Descript,
            this.dgvEntities_Design});
            this.dgvTools.Counter = 0;
            this.dgvTools.CriteriaSet = dgvSelectionCriteriaSet1;
            wtDataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            wtDataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            wtDataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTools.DefaultCellStyle = wtDataGridViewCellStyle1;
            this.dgvTools.DT = null;
            this.dgvTools.DVCriteriaSet = dgvSelectionCriteriaSet1;
            this.dgvTools.Location = new System.Drawing.Point(9, 117);
            this.dgvTools.Margin = new System.Windows.Forms.Padding(9, 0, 9, 0);
            this.dgvTools.MultiSelect = false;
            this.dgvTools.Name = "dgvTools";
            this.dgvTools.RowHeadersVisible = false;
            wtDataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            wtDataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            wtDataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTools.RowsDefaultCellStyle = wtDataGridViewCellStyle2;
            this.dgvTools.RowTemplate.Height = 18;
            this.dgvTools.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTools.SelectedValue = null;
            this.dgvTools.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTools.ShowCellToolTips = false;
            this.dgvTools.Size = new System.Drawing.Size(690, 120);
            this.dgvTools.SortBy = "";
            this.dgvTools.SQL = "";
            this.dgvTools.TabIndex = 1;
            this.dgvTools.Tag = "/T";
            this.dgvTools.ValueMember = null;
            this.dgvTools.CurrentCellChanged += new System.EventHandler(this.dgvTool_CurrentCellChanged);
            // 
            // dgvEntities_DMC
            // 
            this.dgvEntities_DMC.DataPropertyName = "DMC";
            this.dgvEntities_DMC.HeaderText = "DMC";
            this.dgvEntities_DMC.Name = "dgvEntities_DMC";
            this.dgvEntities_DMC.Width = 55;
            // 
            // dgvEntities_CLength
            // 
            this.dgvEntities_CLength.DataPropertyName = "CLength";
            this.dgvEntities_CLength.HeaderText = "CLength";
            this.dgvEntities_CLength.Name = "dgvEntities_CLength";
            this.dgvEntities_CLength.Width = 55;
            // 
            // dgvEntities_CRadius
            // 
            this.dgvEntities_CRadius.DataPropertyName = "CRadius";
            this.dgvEntities_CRadius.HeaderText = "CRadius";
            this.dgvEntities_CRadius.Name = "dgvEntities_CRadius";
            this.dgvEntities_CRadius.Width = 55;
            // 
            // dgvEntities_CArc
            // 
            this.dgvEntities_CArc.DataPropertyName = "CArc";
            this.dgvEntities_CArc.HeaderText = "CArc";
            this.dgvEntities_CArc.Name = "dgvEntities_CArc";
            this.dgvEntities_CArc.Width = 55;
            // 
            // dgvEntities_LColl
            // 
            this.dgvEntities_LColl.DataPropertyName = "LColl";
            this.dgvEntities_LColl.HeaderText = "LColl";
            this.dgvEntities_LColl.Name = "dgvEntities_LColl";
            this.dgvEntities_LColl.Width = 55;
            // 
            // colID
            // 
            this.colID.DataPropertyName = "ID";
            this.colID.HeaderText = "ID";
            this.colID.Name = "colID";
            this.colID.Width = 72;
            // 
            // dgvEntities_Descript
            // 
            this.dgvEntities_Descript.DataPropertyName = "Descript";
            this.dgvEntities_Descript.FillWeight = 153F;
            this.dgvEntities_Descript.HeaderText = "Descript";
            this.dgvEntities_Descript.Name = "dgvEntities_Descript";
            this.dgvEntities_Descript.Width = 153;
            // 
            // dgvEntities_Design
            // 
            this.dgvEntities_Design.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvEntities_Design.DataPropertyName = "Design";
            this.dgvEntities_Design.FillWeight = 198F;
            this.dgvEntities_Design.HeaderText = "Design";
            this.dgvEntities_Design.Name = "dgvEntities_Design";
            // 
            // pnlToolDetails
            // 
            this.pnlToolDetails.Controls.Add(this.lbl_Counter);
            this.pnlToolDetails.Controls.Add(this.tabsToolDetails);
            this.pnlToolDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlToolDetails.Location = new System.Drawing.Point(0, 237);
            this.pnlToolDetails.Margin = new System.Windows.Forms.Padding(0);
            this.pnlToolDetails.Name = "pnlToolDetails";
            this.pnlToolDetails.Size = new System.Drawing.Size(718, 343);
            this.pnlToolDetails.TabIndex = 2;
            this.pnlToolDetails.Controls.SetChildIndex(this.tabsToolDetails, 0);
            this.pnlToolDetails.Controls.SetChildIndex(this.lbl_Counter, 0);
            // 
            // tabsToolDetails
            // 
            this.tabsToolDetails.Controls.Add(this.tabToolImage);
            this.tabsToolDetails.Controls.Add(this.tabToolData);
            this.tabsToolDetails.Controls.Add(this.tabCutData);
            this.tabsToolDetails.Location = new System.Drawing.Point(8, 7);
            this.tabsToolDetails.Name = "tabsToolDetails";
            this.tabsToolDetails.SelectedIndex = 0;
            this.tabsToolDetails.Size = new System.Drawing.Size(693, 331);
            this.tabsToolDetails.TabIndex = 1;
            this.tabsToolDetails.Tag = "/T";
            this.tabsToolDetails.SelectedIndexChanged += new System.EventHandler(this.tabsToolDetails_SelectedIndexChanged);
            // 
            // tabToolImage
            // 
            this.tabToolImage.Controls.Add(this.picToolDrawing);
            this.tabToolImage.Location = new System.Drawing.Point(4, 22);
            this.tabToolImage.Margin = new System.Windows.Forms.Padding(0);
            this.tabToolImage.Name = "tabToolImage";
            this.tabToolImage.Padding = new System.Windows.Forms.Padding(10);
            this.tabToolImage.Size = new System.Drawing.Size(685, 305);
            this.tabToolImage.TabIndex = 0;
            this.tabToolImage.Tag = "/T";
            this.tabToolImage.Text = "Graphic";
            this.tabToolImage.UseVisualStyleBackColor = true;
            // 
            // picToolDrawing
            // 
            this.picToolDrawing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picToolDrawing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picToolDrawing.Enabled = false;
            this.picToolDrawing.isDirty = false;
            this.picToolDrawing.Location = new System.Drawing.Point(10, 10);
            this.picToolDrawing.Name = "picToolDrawing";
            this.picToolDrawing.Size = new System.Drawing.Size(665, 285);
            this.picToolDrawing.TabIndex = 0;
            this.picToolDrawing.Value = new byte[0];
            // 
            // tabToolData
            // 
            this.tabToolData.Controls.Add(this.dgvToolParts);
            this.tabToolData.Controls.Add(this.pnlToolData);
            this.tabToolData.Location = new System.Drawing.Point(4, 22);
            this.tabToolData.Name = "tabToolData";
            this.tabToolData.Size = new System.Drawing.Size(685, 305);
            this.tabToolData.TabIndex = 1;
            this.tabToolData.Tag = "/T";
            this.tabToolData.Text = "Tool Data";
            this.tabToolData.UseVisualStyleBackColor = true;
            // 
            // dgvToolParts
            // 
            this.dgvToolParts.AllowUserToAddRows = false;
            this.dgvToolParts.AllowUserToDeleteRows = false;
            this.dgvToolParts.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.dgvToolParts.AutoFilter = false;
            this.dgvToolParts.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvToolParts.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.dgvToolParts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvToolParts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvToolParts_Nbr,
            this.dgvToolParts_UNr,
            this.dgvToolParts_Descript,
            this.dgvToolParts_Design,
            this.dgvToolParts_MID,
            this.dgvToolParts_L,
            this.dgvToolParts_D});
            this.dgvToolParts.Counter = 0;
            wtDataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            wtDataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            wtDataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvToolParts.DefaultCellStyle = wtDataGridViewCellStyle3;
            this.dgvToolParts.Location = new System.Drawing.Point(10, 139);
            this.dgvToolParts.Name = "dgvToolParts";
            this.dgvToolParts.ReadOnly = true;
            this.dgvToolParts.RowHeadersVisible = false;
            wtDataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            wtDataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            wtDataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvToolParts.RowsDefaultCellStyle = wtDataGridViewCellStyle4;
            this.dgvToolParts.RowTemplate.Height = 18;
            this.dgvToolParts.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvToolParts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvToolParts.ShowCellToolTips = false;
            this.dgvToolParts.Size = new System.Drawing.Size(665, 156);
            this.dgvToolParts.TabIndex = 1;
            // 
            // dgvToolParts_Nbr
            // 
            this.dgvToolParts_Nbr.DataPropertyName = "Nbr";
            this.dgvToolParts_Nbr.HeaderText = "Nbr";
            this.dgvToolParts_Nbr.Name = "dgvToolParts_Nbr";
            this.dgvToolParts_Nbr.ReadOnly = true;
            this.dgvToolParts_Nbr.Width = 40;
            // 
            // dgvToolParts_UNr
            // 
            this.dgvToolParts_UNr.DataPropertyName = "UNr";
            this.dgvToolParts_UNr.HeaderText = "UNr";
            this.dgvToolParts_UNr.Name = "dgvToolParts_UNr";
            this.dgvToolParts_UNr.ReadOnly = true;
            this.dgvToolParts_UNr.Width = 60;
            // 
            // dgvToolParts_Descript
            // 
            this.dgvToolParts_Descript.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvToolParts_Descript.DataPropertyName = "Descript";
            this.dgvToolParts_Descript.FillWeight = 150F;
            this.dgvToolParts_Descript.HeaderText = "Descript";
            this.dgvToolParts_Descript.Name = "dgvToolParts_Descript";
            this.dgvToolParts_Descript.ReadOnly = true;
            // 
            // dgvToolParts_Design
            // 
            this.dgvToolParts_Design.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvToolParts_Design.DataPropertyName = "Design";
            this.dgvToolParts_Design.HeaderText = "Design";
            this.dgvToolParts_Design.Name = "dgvToolParts_Design";
            this.dgvToolParts_Design.ReadOnly = true;
            // 
            // dgvToolParts_MID
            // 
            this.dgvToolParts_MID.DataPropertyName = "MID";
            this.dgvToolParts_MID.HeaderText = "MID";
            this.dgvToolParts_MID.Name = "dgvToolParts_MID";
            this.dgvToolParts_MID.ReadOnly = true;
            this.dgvToolParts_MID.Width = 120;
            // 
            // dgvToolParts_L
            // 
            this.dgvToolParts_L.DataPropertyName = "L";
            this.dgvToolParts_L.HeaderText = "L";
            this.dgvToolParts_L.Name = "dgvToolParts_L";
            this.dgvToolParts_L.ReadOnly = true;
            this.dgvToolParts_L.Width = 50;
            // 
            // dgvToolParts_D
            // 
            this.dgvToolParts_D.DataPropertyName = "D";
            this.dgvToolParts_D.HeaderText = "D";
            this.dgvToolParts_D.Name = "dgvToolParts_D";
            this.dgvToolParts_D.ReadOnly = true;
            this.dgvToolParts_D.Width = 50;
            // 
            // pnlToolData
            // 
            this.pnlToolData.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.pnlToolData.Location = new System.Drawing.Point(1, 1);
            this.pnlToolData.Name = "pnlToolData";
            this.pnlToolData.Size = new System.Drawing.Size(681, 137);
            this.pnlToolData.TabIndex = 0;
            this.pnlToolData.Tag = "/T";
            // 
            // tabCutData
            // 
            this.tabCutData.Controls.Add(this.dgvCutData);
            this.tabCutData.Location = new System.Drawing.Point(4, 22);
            this.tabCutData.Name = "tabCutData";
            this.tabCutData.Padding = new System.Windows.Forms.Padding(10);
            this.tabCutData.Size = new System.Drawing.Size(685, 305);
            this.tabCutData.TabIndex = 2;
            this.tabCutData.Tag = "/T";
            this.tabCutData.Text = "Cut Data";
            this.tabCutData.UseVisualStyleBackColor = true;
            // 
            // dgvCutData
            // 
            this.dgvCutData.AllowUserToAddRows = false;
            this.dgvCutData.AllowUserToDeleteRows = false;
            this.dgvCutData.AllowUserToResizeRows = false;
            this.dgvCutData.AutoFilter = false;
            this.dgvCutData.AutoGenerateColumns = false;
            this.dgvCutData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvCutData.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvCutData.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle21.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            dataGridViewCellStyle21.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle21.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle21.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle21.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCutData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle21;
            this.dgvCutData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCutData.Counter = 0;
            wtDataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            wtDataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            wtDataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            wtDataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            wtDataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            wtDataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            wtDataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvCutData.DefaultCellStyle = wtDataGridViewCellStyle5;
            this.dgvCutData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCutData.Location = new System.Drawing.Point(10, 10);
            this.dgvCutData.MultiSelect = false;
            this.dgvCutData.Name = "dgvCutData";
            this.dgvCutData.ReadOnly = true;
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle22.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            dataGridViewCellStyle22.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle22.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle22.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle22.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvCutData.RowHeadersDefaultCellStyle = dataGridViewCellStyle22;
            this.dgvCutData.RowHeadersVisible = false;
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle23.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle23.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle23.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle23.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle23.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle23.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvCutData.RowsDefaultCellStyle = dataGridViewCellStyle23;
            this.dgvCutData.RowTemplate.Height = 18;
            this.dgvCutData.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvCutData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCutData.ShowCellToolTips = false;
            this.dgvCutData.Size = new System.Drawing.Size(665, 285);
            this.dgvCutData.TabIndex = 1;
            this.dgvCutData.Tag = "/T";
            // 
            // pnlSubmitActions
            // 
            this.pnlSubmitActions.Controls.Add(this.btnEsc);
            this.pnlSubmitActions.Controls.Add(this.btnOK);
            this.pnlSubmitActions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSubmitActions.Location = new System.Drawing.Point(0, 580);
            this.pnlSubmitActions.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSubmitActions.Name = "pnlSubmitActions";
            this.pnlSubmitActions.Size = new System.Drawing.Size(718, 32);
            this.pnlSubmitActions.TabIndex = 3;
            // 
            // ToolSelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(718, 612);
            this.Controls.Add(this.pnlTableMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(724, 10000);
            this.MinimumSize = new System.Drawing.Size(724, 600);
            this.Name = "ToolSelectionForm";
            this.Text = "Search for assemblies";
            this.Load += new System.EventHandler(this.ToolSelectionForm_Load);
            this.Controls.SetChildIndex(this.pnlTableMain, 0);
            this.Controls.SetChildIndex(this.btnPrint, 0);
            this.pnlTableMain.ResumeLayout(false);
            this.pnlTableMain.PerformLayout();
            this.pnlSearchCriteria.ResumeLayout(false);
            this.pnlSearchCriteria.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTools)).EndInit();
            this.pnlToolDetails.ResumeLayout(false);
            this.tabsToolDetails.ResumeLayout(false);
            this.tabToolImage.ResumeLayout(false);
            this.tabToolData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvToolParts)).EndInit();
            this.tabCutData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCutData)).EndInit();
            this.pnlSubmitActions.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion
	}
}
