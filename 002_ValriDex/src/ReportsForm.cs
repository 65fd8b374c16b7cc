namespace ValriDex
{
   using System;
   using System.Drawing;
   using System.Globalization;
   using System.IO;
   using System.Threading;
   using System.Windows.Forms;
   using ReportDesigner;
   using ValriDex.Properties;

   /// <summary>
   /// The main window: designs a report layout, previews it filled with the host's XML data and exports
   /// it to PDF. With the PDF report switch it only writes the PDF and disposes itself, which Main
   /// takes as the end of the program.
   /// </summary>
   public class ReportsForm : Form
   {
      private readonly string xmlPath;
      private readonly string destination;
      private readonly bool verbose;
      private readonly Designer designer = new Designer { Dock = DockStyle.Fill };
      private readonly Viewer viewer = new Viewer { Dock = DockStyle.Fill };
      private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
      private readonly OpenFileDialog openFileDialog = new OpenFileDialog();
      private readonly SaveFileDialog saveFileDialog = new SaveFileDialog();
      private ToolStripMenuItem exportMenuItem;
      private ToolStripButton exportButton;

      /// <summary>
      /// Builds the window for the layout and data given by the host.
      /// </summary>
      /// <param name="expDestinationSelected">Write the PDF to the destination and end, without showing the window.</param>
      /// <param name="xmlPath">The XML data file the layout's data set is filled from.</param>
      /// <param name="rdlPath">The layout to open; a new one when empty.</param>
      /// <param name="destination">The PDF file or folder in batch mode; the default save target otherwise.</param>
      /// <param name="lang">The UI culture, e.g. "de-DE".</param>
      /// <param name="verbose">Trace the steps to the console.</param>
      public ReportsForm(bool expDestinationSelected, string xmlPath, string rdlPath, string destination, string lang, bool verbose)
      {
         this.xmlPath = xmlPath ?? "";
         this.destination = destination ?? "";
         this.verbose = verbose;
         SetLanguage(lang);
         InitializeComponent();
         ShowReport(RdlReport.New());
         bool loaded = string.IsNullOrEmpty(rdlPath) || OpenReport(rdlPath, !expDestinationSelected);
         if (expDestinationSelected)
         {
            if (loaded)
            {
               ExportBatch();
            }
            else
            {
               Console.Error.WriteLine(Resources.InvalidFileText + " " + rdlPath);
               Environment.ExitCode = 1;
            }

            Log("disposing the form");
            Dispose();
         }
      }

      /// <summary>
      /// Writes a trace line to the console in verbose mode.
      /// </summary>
      private void Log(string message)
      {
         if (verbose)
         {
            Console.WriteLine("ValriDex: " + message);
         }
      }

      /// <summary>
      /// Sets the UI culture, the culture and the resources' culture.
      /// </summary>
      private void SetLanguage(string lang)
      {
         if (string.IsNullOrEmpty(lang))
         {
            return;
         }

         try
         {
            CultureInfo culture = new CultureInfo(lang);
            Thread.CurrentThread.CurrentUICulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
            Resources.Culture = culture;
            Log("language " + culture.Name);
         }
         catch (CultureNotFoundException)
         {
            Log("unknown language " + lang);
         }
      }

      private void InitializeComponent()
      {
         Text = "ValriDex";
         Icon = Resources.reportlogo;
         Size = new Size(900, 600);
         designer.ToolBoxDataCategory = Resources.ToolBoxData;
         designer.LayoutChanged += (s, e) => UpdateTitle();
         TabPage designTab = new TabPage("Design");
         TabPage previewTab = new TabPage("Preview");
         designTab.Controls.Add(designer);
         previewTab.Controls.Add(viewer);
         tabs.TabPages.AddRange(new[] { designTab, previewTab });
         tabs.SelectedIndexChanged += Tabs_SelectedIndexChanged;

         exportMenuItem = new ToolStripMenuItem(Resources.ExportText, null, Export_Click) { ShortcutKeys = Keys.Control | Keys.E, Enabled = false };
         ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
         fileMenu.DropDownItems.AddRange(new ToolStripItem[]
         {
            new ToolStripMenuItem(Resources.NewText, Resources.CmdNewReport, New_Click) { ShortcutKeys = Keys.Control | Keys.N },
            new ToolStripMenuItem(Resources.OpenText, Resources.CmdOpen, Open_Click) { ShortcutKeys = Keys.Control | Keys.O },
            exportMenuItem,
            new ToolStripMenuItem(Resources.SaveText, Resources.CmdSave, Save_Click) { ShortcutKeys = Keys.Control | Keys.S },
            new ToolStripMenuItem(Resources.SaveAsText, Resources.CmdSaveAs, SaveAs_Click),
            new ToolStripSeparator(),
            new ToolStripMenuItem(Resources.ExitText, null, (s, e) => Close()),
         });
         MenuStrip menu = new MenuStrip();
         menu.Items.Add(fileMenu);
         exportButton = new ToolStripButton(Resources.ExportText, null, Export_Click) { DisplayStyle = ToolStripItemDisplayStyle.Text, Enabled = false };
         ToolStrip toolBar = new ToolStrip();
         toolBar.Items.AddRange(new ToolStripItem[]
         {
            new ToolStripButton(Resources.NewText, Resources.CmdNewReport, New_Click) { DisplayStyle = ToolStripItemDisplayStyle.Image },
            new ToolStripButton(Resources.OpenText, Resources.CmdOpen, Open_Click) { DisplayStyle = ToolStripItemDisplayStyle.Image },
            new ToolStripButton(Resources.SaveText, Resources.CmdSave, Save_Click) { DisplayStyle = ToolStripItemDisplayStyle.Image },
            exportButton,
         });
         Controls.Add(tabs);
         Controls.Add(toolBar);
         Controls.Add(menu);
         MainMenuStrip = menu;
         FormClosing += ReportsForm_FormClosing;
      }

      /// <summary>
      /// Shows a layout in the designer.
      /// </summary>
      private bool ShowReport(RdlReport report)
      {
         designer.Report = report;
         tabs.SelectedIndex = 0;
         UpdateTitle();
         return true;
      }

      /// <summary>
      /// Shows the layout's file name in the caption, with a star while it has unsaved changes.
      /// </summary>
      private void UpdateTitle()
      {
         Text = "ValriDex - " + (designer.IsDirty ? "*" : "") + Path.GetFileName(designer.FileName ?? "");
      }

      /// <summary>
      /// The layout as edited, its data set pointed at the host's XML data file.
      /// </summary>
      private RdlReport CurrentReport()
      {
         RdlReport report = designer.Report;
         if (xmlPath != "")
         {
            report.XmlDataPath = xmlPath;
         }

         return report;
      }

      /// <summary>
      /// Loads a layout file; a file that is no layout gives InvalidFileText and leaves the designer as it was.
      /// </summary>
      private bool OpenReport(string path, bool tellUser)
      {
         Log("loading " + path);
         try
         {
            return ShowReport(RdlReport.Load(path));
         }
         catch (Exception ex) when (ex is IOException || ex is InvalidDataException || ex is UnauthorizedAccessException)
         {
            Log(Resources.InvalidFileText + " " + ex.Message);
            if (tellUser)
            {
               MessageBox.Show(this, Resources.InvalidFileText, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
         }
      }

      /// <summary>
      /// Batch mode: writes the PDF to the destination file, or to PDFFileName in the destination folder or
      /// the current folder. A failure sets the exit code to 1.
      /// </summary>
      private void ExportBatch()
      {
         string target = destination == "" ? Resources.PDFFileName
            : Directory.Exists(destination) ? Path.Combine(destination, Resources.PDFFileName) : destination;
         try
         {
            Log("exporting PDF to " + target);
            CurrentReport().RenderPdf(target);
            Log("PDF written");
         }
         catch (Exception ex)
         {
            Console.Error.WriteLine("ValriDex: PDF export failed: " + ex.Message);
            Environment.ExitCode = 1;
         }
      }

      /// <summary>
      /// Asks whether to save a changed layout first; false when the user cancels or the save fails.
      /// </summary>
      private bool ConfirmDiscard()
      {
         if (!designer.IsDirty)
         {
            return true;
         }

         switch (MessageBox.Show(this, Resources.ReportDirtyMessage, Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
         {
            case DialogResult.Yes:
               return SaveReport(false);
            case DialogResult.No:
               return true;
            default:
               return false;
         }
      }

      /// <summary>
      /// Saves the layout under its name, or asks for one (Save As) when it has none, the file is gone or
      /// saveAs is set. The filter follows the report's kind.
      /// </summary>
      private bool SaveReport(bool saveAs)
      {
         RdlReport report;
         try
         {
            report = designer.Report;
         }
         catch (InvalidDataException ex)
         {
            Log(Resources.InvalidFileText + " " + ex.Message);
            MessageBox.Show(this, Resources.InvalidFileText, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
         }

         string path = report.FileName;
         if (saveAs || path == null || !File.Exists(path))
         {
            saveFileDialog.Filter = report.Kind == ReportKind.Page ? Resources.PageReportFilter
               : report.IsMaster ? Resources.RDLReportFilterMaster : Resources.RDLReportFilter;
            saveFileDialog.FileName = path ?? destination;
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
            {
               return false;
            }

            path = saveFileDialog.FileName;
         }

         Log("saving " + path);
         try
         {
            report.Save(path);
         }
         catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
         {
            MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
         }

         designer.FileName = path;
         designer.IsDirty = false;
         UpdateTitle();
         return true;
      }

      private void New_Click(object sender, EventArgs e)
      {
         if (ConfirmDiscard())
         {
            ShowReport(RdlReport.New());
         }
      }

      private void Open_Click(object sender, EventArgs e)
      {
         if (!ConfirmDiscard())
         {
            return;
         }

         openFileDialog.Filter = Resources.OpenFileFilter + "|" + Resources.RdlxFilter;
         if (openFileDialog.ShowDialog(this) == DialogResult.OK)
         {
            OpenReport(openFileDialog.FileName, true);
         }
      }

      private void Save_Click(object sender, EventArgs e)
      {
         SaveReport(false);
      }

      private void SaveAs_Click(object sender, EventArgs e)
      {
         SaveReport(true);
      }

      /// <summary>
      /// Fills the preview with the XML data when its tab is chosen; export is only offered there.
      /// </summary>
      private void Tabs_SelectedIndexChanged(object sender, EventArgs e)
      {
         bool preview = tabs.SelectedIndex == 1;
         exportMenuItem.Enabled = exportButton.Enabled = preview;
         if (!preview)
         {
            return;
         }

         try
         {
            Log("preview");
            viewer.LoadDocument(CurrentReport());
         }
         catch (Exception ex) when (ex is IOException || ex is InvalidDataException || ex is System.Xml.XmlException || ex is System.Xml.XPath.XPathException)
         {
            Log(Resources.InvalidFileText + " " + ex.Message);
            MessageBox.Show(this, Resources.InvalidFileText, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            tabs.SelectedIndex = 0;
         }
      }

      /// <summary>
      /// Exports the previewed report to a PDF file the user picks.
      /// </summary>
      private void Export_Click(object sender, EventArgs e)
      {
         saveFileDialog.Filter = Resources.PDFFilter;
         saveFileDialog.FileName = Resources.PDFFileName;
         if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
         {
            return;
         }

         Log("exporting PDF to " + saveFileDialog.FileName);
         try
         {
            CurrentReport().RenderPdf(saveFileDialog.FileName);
         }
         catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
         {
            MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
         }
         catch (System.Xml.XmlException ex)
         {
            Log(Resources.InvalidFileText + " " + ex.Message);
            MessageBox.Show(this, Resources.InvalidFileText, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
         }

         MessageBox.Show(this, Resources.ExportCompleteString, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }

      private void ReportsForm_FormClosing(object sender, FormClosingEventArgs e)
      {
         e.Cancel = !ConfirmDiscard();
      }
   }
}
