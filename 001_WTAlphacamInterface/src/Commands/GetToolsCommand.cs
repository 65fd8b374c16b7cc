/*
 * Imports tool assemblies produced by an external export program into Alphacam as saved .amt tool
 * files, then reports what was imported. The menu handler calls Run, which checks the licence and
 * then calls GetTools. GetTools starts the exporter, waits for it to finish, reads the exchange
 * XML and passes each assembly to ImportTool while a progress box is shown. ImportTool turns the
 * assembly's DXF profile into geometry through a second external program (ConvertDXFToGeo), builds
 * tool and holder paths, then creates, saves and appends one or more MillTool objects to a list
 * shared with GetTools. That list decides the final message, which shows names from
 * GetRelativeToolName; when exactly one tool was imported, the message also offers to open that
 * tool.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using AlphaCAMMill;
using MWAddIns;
using MWAddIns.Extensions;
using WTAlphacamInterface.Data;
using Path = System.IO.Path;

namespace WTAlphacamInterface.Commands
{
    public partial class GetToolsCommand : MWAddIns.Interfaces.ICommand
    {
        public const string ImageName = "GetTools.png";
        /// <summary>
        /// Returned through the Version property.
        /// </summary>
        internal static readonly Version CommandVersion = new Version(1, 0);
        /// <summary>
        /// Alphacam application handle taken once at construction; every call to the host in this
        /// class goes through it.
        /// </summary>
        private readonly App acam;

        private const string name = "GetTools";
        private static readonly Guid guid = Guid.Parse("779673C5-AFE0-4AC8-8B8D-C9AF8519B383");

        private CommandItem commandItem;
        /// <summary>
        /// Localized title from add-in text entry (3,1), used as the caption of the error boxes.
        /// </summary>
        private string commandName;
        private readonly MWAddIns.Common.AcamModuleType module;

        public int MenuCommandID { get; private set; }
        public string Name => name;
        public Guid Guid => guid;
        public Version Version => CommandVersion;

        /// <summary>
        /// acam, module and commandName are assigned before CreateMenuItems is called, so they are
        /// already set when it runs.
        /// </summary>
        public GetToolsCommand()
        {
            acam = AddInsManager.AlphacamApp;
            module = AlphacamEvents.Module;

            commandName = AlphacamEvents.GetAddInText(3, 1);

            CreateMenuItems();
        }

        /// <summary>
        /// Top-level handler: any exception escaping Run is logged when a logger exists and
        /// reported with the generic error text (20,1), so it does not propagate into the host.
        /// </summary>
        private void commandItem_OnCommand()
        {
            try

            {
                Run();
            }
            catch (Exception e)
            {
                if (AlphacamEvents.Logger != null) {AlphacamEvents.Logger.Log(e);}
                acam.ShowMessageBox(AlphacamEvents.GetAddInText(20, 1),
                    commandName,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Always enabled regardless of drawing state, unlike PutToolsCommand, which needs at least
        /// one tool path.
        /// </summary>
        private AcamOnUpdateReturn commandItem_OnUpdate()
        {
            return AcamOnUpdateReturn.acamOnUpdateEnable;
        }

        /// <summary>
        /// Licence gate: with an invalid licence it logs, shows text (20,7) and returns null
        /// without starting any process; otherwise it returns what GetTools returns, which is
        /// always null.
        /// </summary>
        public object Run()
        {
            if (!Utils.IsLicenseValid())
            {
                if (AlphacamEvents.Logger != null) {AlphacamEvents.Logger.Error(this.GetType().Name, "The operation can not be performed because the license is invalid.");}
                acam.ShowMessageBox(AlphacamEvents.GetAddInText(20, 7),
                                                AlphacamEvents.GetAddInText(1, 1),
                                                System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Error);
                return null;
            }

            return GetTools();
        }

        /// <summary>
        /// The steps behind the licence check.
        /// </summary>
        internal object GetTools()
        {
            // Makes sure the user data directory exists before any external program runs or any
            // file is read in this run.
            Utils.EnsureUserDataDirectoryExists();

            // The exporter is started from the add-in's own assembly directory with no arguments;
            // if Process.Start returns null, the method does nothing and shows no message.
            Process prc = Process.Start(Path.Combine(Utils.GetAssemblyDirectory(), "OBRETIX-ToolExport.exe"));
            if (prc != null)
            {
                // Blocks until the exporter exits; a non-zero exit code or a missing exchange XML
                // ends the command silently.
                prc.WaitForExit();
                if (prc.ExitCode == 0)
                {
                    // The exporter's output file has a fixed name in the exchange directory;
                    // ImportTool builds the same path again for its backup zip.
                    string filePath = Path.Combine(Utils.GetExchangeDirectory(), "OBRETIX-Alphacam-Interface.xml");
                    if (File.Exists(filePath))
                    {
                        // The foreach sits inside this try, so an exception in one assembly stops
                        // all remaining ones. Tools already saved stay on disk, but no summary is
                        // shown, only the generic error box.
                        try
                        {
                            WTAlphacamInterfaceReader reader = new WTAlphacamInterfaceReader(filePath);
                            // When Load returns false, nothing is imported and no message appears.
                            if (reader.Load(out WTAlphacamInterfaceFile file))
                            {
                                List<ToolAssembly> toolAssemblies = file.ToolAssemblies;
                                // Collects every MillTool that ImportTool creates and saves,
                                // across all assemblies, in import order.
                                List<MillTool> importedTools = new List<MillTool>();
                                try
                                {
                                    // The finally closes the progress box even when an import
                                    // throws, before the catch below shows its error box.
                                    acam.Frame.ShowProgressBox(AlphacamEvents.GetAddInText(1, 1), AlphacamEvents.GetAddInText(20, 6));
                                    foreach (ToolAssembly toolAssembly in toolAssemblies)
                                    {
                                        ImportTool(toolAssembly, file.Materials, ref importedTools);
                                    }
                                }
                                finally
                                {
                                    acam.Frame.CloseProgressBox();
                                }

                                string message;
                                System.Windows.Forms.MessageBoxIcon msgIcon;
                                System.Windows.Forms.MessageBoxButtons msgButtons; 
                                // The count selects the message: 0 gives a warning with OK, 1
                                // gives the tool name plus a Yes/No question, and more gives a
                                // header with the count followed by each relative name on its own
                                // line. For example, three tools produce text (20,3) formatted
                                // with 3, then three lines of names.
                                int cnt = importedTools.Count;
                                if (cnt == 0)
                                {
                                    message = AlphacamEvents.GetAddInText(20, 4);
                                    msgIcon = System.Windows.Forms.MessageBoxIcon.Warning;
                                    msgButtons = System.Windows.Forms.MessageBoxButtons.OK;
                                }
                                else if (cnt == 1)
                                {
                                    // Tool name, a blank line, then question text (20,5); this is
                                    // the only branch that uses YesNo buttons.
                                    message = String.Format(AlphacamEvents.GetAddInText(20, 2), GetRelativeToolName(importedTools[0]));
                                    message = $"{message}{Environment.NewLine}{Environment.NewLine}";
                                    message += $"{AlphacamEvents.GetAddInText(20, 5)}";
                                    msgIcon = System.Windows.Forms.MessageBoxIcon.Information;
                                    msgButtons = System.Windows.Forms.MessageBoxButtons.YesNo;
                                }
                                else
                                {
                                    StringBuilder sb = new StringBuilder();
                                    foreach (MillTool importedTool in importedTools)
                                    {
                                        sb.AppendLine(GetRelativeToolName(importedTool));
                                    }

                                    message = String.Format(AlphacamEvents.GetAddInText(20, 3), cnt);
                                    message = $"{message}{Environment.NewLine}{Environment.NewLine}{sb.ToString()}";
                                    msgIcon = System.Windows.Forms.MessageBoxIcon.Information;
                                    msgButtons = System.Windows.Forms.MessageBoxButtons.OK;
                                }

                                // A Yes result can come only from the YesNo buttons, which means
                                // exactly one tool was imported, so importedTools[0] exists.
                                if (acam.ShowMessageBox(message,
                                                        AlphacamEvents.GetAddInText(1, 1),
                                                        msgButtons,
                                                        msgIcon) == System.Windows.Forms.DialogResult.Yes)
                                {
                                    // Reopens the tool from its saved file rather than using the
                                    // in-memory object, and selects it only when UserConfirm
                                    // returns true.
                                    MillTool tool = acam.OpenTool(importedTools[0].FileName);
                                    if (tool.UserConfirm())
                                    {
                                        tool.Select();
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            if (AlphacamEvents.Logger != null) {AlphacamEvents.Logger.Log(e);}
                            acam.ShowMessageBox(AlphacamEvents.GetAddInText(20, 1),
                                commandName,
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Creates and saves the Alphacam tools for one assembly and appends them to tools. Returns
        /// true only when DXF conversion and tool creation both finish; an Ignore type or a failed
        /// conversion returns false. The import mode, the cut data choice and the backup setting
        /// come from the config object created here.
        /// </summary>
        private bool ImportTool(ToolAssembly toolAssembly, WTMaterials wtMaterials, ref List<MillTool> tools)
        {
            bool ret = false;
            Dictionary<string, DataField> fields = toolAssembly.DataFields;
            CutDataSet cutDataSet = toolAssembly.CutDataSet;
            string userModelsDir = Utils.GetUserModelsDirectory();
            WTAlphacamInterfaceConfigFile configFile = new WTAlphacamInterfaceConfigFile();

            // ToolTypeID is cast straight to ToolType. A missing field gives 0 (Ignore), which
            // skips the assembly, including its backup. A value that matches no enum member passes
            // this check, but none of the type branches below sets its Type, Diameter or Length.
            ToolType toolType = (ToolType)(fields.GetInt32Value("ToolTypeID", 0));
            int assemblyID = fields.GetInt32Value("ID", 0);
            if (toolType != ToolType.Ignore)
            {
                // The profile DXF is expected in the user models directory and named after the
                // assembly ID; for example, ID 42 gives "42.dxf".
                string dxfFileName = Path.Combine(userModelsDir, $"{assemblyID}.dxf");
                // If conversion fails, only a warning is logged and no tool is created; the backup
                // below still runs when it is enabled.
                if (ConvertDXFToGeo(dxfFileName, out Geo geo))
                {
                    try
                    {
                        // Screen updating is switched off while paths are built and moved; the
                        // finally turns it back on and redraws, even when an exception occurs.
                        acam.ActiveDrawing.ScreenUpdating = false;
                        string toolBaseDir = Utils.GetProjectToolDirectory();
                        // The class name becomes the subfolder under the project tool directory,
                        // with "000 Unknown" when the field is missing. Replace collapses
                        // non-overlapping pairs of spaces only once, so four spaces become two,
                        // not one.
                        string className = fields.GetStringValue("ClassesName", "000 Unknown").Replace("  ", " ");
                        string toolDir = Path.Combine(toolBaseDir, className);
                        Utils.EnsureDirectoryExists(toolDir);
                        // Tool and holder paths are both built from the converted profile;
                        // CreateToolPath receives whether the type is UserDefined.
                        ToolProfilePathBuilder profilePathBuilder = new ToolProfilePathBuilder(new ToolProfile(geo));
                        AlphaCAMMill.Path toolPath = profilePathBuilder.CreateToolPath(toolType == ToolType.UserDefined);
                        AlphaCAMMill.Path holderPath = profilePathBuilder.CreateToolHolderPath();
                        // Field defaults: diameter 0, teeth 1 (used as a divisor later), Sense 2.
                        // NonMetric true sets Units to 1, and a Sense of 2 or less sets Rotation
                        // to -1.
                        double diameter = fields.GetDoubleValue("DMC", 0);
                        double len = 0;
                        double overallLen = fields.GetDoubleValue("CLength", 0);
                        double coneAngle = fields.GetDoubleValue("CArc", 0);
                        int teethNum = fields.GetInt32Value("Teeth", 1);
                        bool nonMetric = fields.GetBooleanValue("NonMetric", false);
                        int sense = fields.GetInt32Value("Sense", 2);

                        // The length is the profile's vertical extent when a tool path exists; for
                        // example, MinYL 0 and MaxYL 85 give 85. Otherwise the LColl field is
                        // used.
                        if (toolPath != null)
                        {
                            len = toolPath.MaxYL - toolPath.MinYL;
                        }
                        else
                        {
                            len = fields.GetDoubleValue("LColl", 0);
                        }
                        
                        Drawing solidGeometryTmpDrawing = null;
                        // For every type except UserDefined, the profile is rotated by 90 degrees,
                        // its GeoAxis attributes are set to an axis from the origin along +Z, and
                        // it is moved into a temporary drawing. That drawing is later passed to
                        // SetSolidGeometry for every tool created from this assembly.
                        if (toolType != ToolType.UserDefined)
                        {
                            toolPath.RotateG(90, 0, 0, 0, 1, 0, 0);
                            toolPath.set_Attribute(Attributes.GeoAxisX1, 0.0);
                            toolPath.set_Attribute(Attributes.GeoAxisY1, 0.0);
                            toolPath.set_Attribute(Attributes.GeoAxisZ1, 0.0);
                            toolPath.set_Attribute(Attributes.GeoAxisX2, 0.0);
                            toolPath.set_Attribute(Attributes.GeoAxisY2, 0.0);
                            toolPath.set_Attribute(Attributes.GeoAxisZ2, 1.0);

                            solidGeometryTmpDrawing = acam.CreateTempDrawing();
                            toolPath.MoveToDrawing(solidGeometryTmpDrawing);
                        }

                        // Standard mode creates one tool, and has data only when materials exist.
                        // Alternative mode creates one tool per cut data entry; for example, 3
                        // entries give 3 tools, each in its own Vc folder. With 0 entries it still
                        // creates one tool, marked as having no data.
                        int iterations = 1;
                        bool isDataAvail = true;
                        if (configFile.ImportMode == ImportMode.Standard)
                        {
                            isDataAvail = wtMaterials.Count > 0;
                        }
                        else
                        {
                            iterations = cutDataSet.Count;
                            if (iterations == 0)
                            {
                                iterations = 1;
                                isDataAvail = false;
                            }
                        }

                        for (int iter = 0; iter < iterations; iter++)
                        {
                            // Each pass creates a fresh tool that shares the geometry and fields
                            // read above; TNumber defaults to 1.
                            AlphaCAMMill.MillTool newTool = acam.CreateTool();
                            newTool.Number = fields.GetInt32Value("TNumber", 1);
                            newTool.Units = (short)(nonMetric ? 1 : 0);
                            newTool.Rotation = (sense <= 2) ? (short)(-1) : (short)0;
                            newTool.set_Attribute(Attributes.ToolSimProfile, 1);

                            // LanriNorID stores the assembly ID as a string; PutToolsCommand reads
                            // this attribute back to recognise imported tools in operations. The
                            // version attribute holds the executing assembly's version.
                            newTool.set_Attribute(Attributes.LanriNorID, fields.GetStringValue("ID", ""));
                            newTool.set_Attribute(Attributes.LanriNorVersion, Assembly.GetExecutingAssembly().GetName().Version.ToString()
                            );

                            string fileName;
                            if (isDataAvail)
                            {
                                if (configFile.ImportMode == ImportMode.Standard)
                                {
                                    // With SelectCutData on, the first cut data set is used when
                                    // there is one.
                                    if (configFile.SelectCutData)
                                    {
                                        if (cutDataSet.Count > 0)
                                        {
                                            SetToolCuttingCondition(newTool, cutDataSet[0]);
                                        }
                                    }
                                    else
                                    {
                                        // The drawing's material name is compared with
                                        // MatClassDesc ignoring case. The first match stops the
                                        // search, and its Nr is then looked up among the cut data
                                        // MatNr values. When nothing matches, no feed data is set
                                        // here and the tool keeps its defaults from CreateTool.
                                        AlphaCAMMill.Material material = acam.ActiveDrawing.GetMaterial();

                                        foreach (WTMaterial wtMaterial in wtMaterials)
                                        {
                                            if (wtMaterial.DataFields.GetStringValue("MatClassDesc", "")
                                                .Equals(material.Name, StringComparison.InvariantCultureIgnoreCase))
                                            {
                                                // Nr and MatNr both default to -1, so a material
                                                // without Nr matches the first cut data entry that
                                                // has no MatNr.
                                                int wtMaterialNr = wtMaterial.DataFields.GetInt32Value("Nr", -1);
                                                foreach (CutData cutData in cutDataSet)
                                                {
                                                    int matNr = cutData.DataFields.GetInt32Value("MatNr", -1);
                                                    if (wtMaterialNr == matNr)
                                                    {
                                                        SetToolCuttingCondition(newTool, cutData);
                                                        break;
                                                    }
                                                }

                                                break;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Takes the cut data entry for this pass and fixes feed and
                                    // speed from its F and S values. A drill uses F only as the
                                    // down feed. Other types use F as the feed and F divided by
                                    // the teeth count as the down feed; for example, F 1200 with 4
                                    // teeth gives 300. Because this is float division, 0 teeth
                                    // give an infinite down feed rather than an exception.
                                    CutData cutData = cutDataSet[iter];
                                    float cutSpeed = cutData.DataFields.GetSingleValue("S", 0.0f);
                                    float feedRate = cutData.DataFields.GetSingleValue("F", 0.0f);
                                    newTool.FixedFeedAndSpeed = true;
                                    if (toolType == ToolType.Drill)
                                    {
                                        newTool.FixedDownFeed = feedRate;
                                    }
                                    else
                                    {
                                        newTool.FixedFeed = feedRate;
                                        newTool.FixedDownFeed = feedRate / teethNum;
                                    }

                                    newTool.FixedSpeed = cutSpeed;
                                }
                            }
                            else
                            {
                                // Without data, feed and speed stay unfixed and only a feed per
                                // tooth of 0.01 is set.
                                newTool.FixedFeedAndSpeed = false;
                                newTool.FeedPerTooth = 0.01f;
                            }

                            // UserDefined tools take the profile path itself as their geometry and
                            // get no Length.
                            if (toolType == ToolType.UserDefined)
                            {
                                newTool.Type = AcamToolType.acamToolUser;
                                newTool.SetGeometry(toolPath);
                                newTool.Diameter = (float)diameter;
                                newTool.MaximumDepth = (float)overallLen;
                            }
                            else if (toolType == ToolType.Drill)
                            {
                                newTool.Type = AcamToolType.acamToolDrill;
                                newTool.Diameter = (float)diameter;
                                newTool.Length = (float)len;
                                newTool.MaximumDepth = (float)overallLen;
                                newTool.ConeAngle = (float)coneAngle; 
                            }
                            else if (toolType == ToolType.FlatEnd)
                            {
                                newTool.Type = AcamToolType.acamToolFlat;
                                newTool.Diameter = (float)diameter;
                                newTool.Length = (float)len;
                                newTool.MaximumDepth = (float)overallLen;
                            }
                            else if (toolType == ToolType.TaperFlatEnd)
                            {
                                // Taper tools use Da as the main diameter and CMainArc as the
                                // taper angle, while the DMC diameter becomes the taper end
                                // diameter.
                                double mainDia = fields.GetDoubleValue("Da", 0);
                                double taper = fields.GetDoubleValue("CMainArc", 0);
                                newTool.Type = AcamToolType.acamToolFlat;
                                newTool.Diameter = (float)mainDia;
                                newTool.Length = (float)len;
                                newTool.MaximumDepth = (float)overallLen;
                                newTool.Taper = true;
                                newTool.TaperAngle = (float)taper;
                                newTool.TaperEndDia = (float)diameter;
                            }
                            else if (toolType == ToolType.BallEnd)
                            {
                                newTool.Type = AcamToolType.acamToolBallNose;
                                newTool.Diameter = (float)diameter;
                                newTool.Length = (float)len;
                                newTool.MaximumDepth = (float)overallLen;
                            }
                            else if (toolType == ToolType.LollipopBallEnd)
                            {
                                // The neck diameter is read from PartCutDataFields rather than
                                // DataFields, and becomes the shank diameter.
                                double neckDia = toolAssembly.PartCutDataFields.GetDoubleValue("NeckDia", 0);
                                newTool.Type = AcamToolType.acamToolLollipop;
                                newTool.Diameter = (float)diameter;
                                newTool.Length = (float)len;
                                newTool.MaximumDepth = (float)overallLen;
                                newTool.ShankDiameter = (float)neckDia;
                            }
                            else if (toolType == ToolType.BullEnd)
                            {
                                double cornerRadius = fields.GetDoubleValue("CRadius", 0);
                                newTool.Type = AcamToolType.acamToolCornerRadius;
                                newTool.Diameter = (float)diameter;
                                newTool.Length = (float)len;
                                newTool.CornerRadius = (float)cornerRadius;
                                newTool.MaximumDepth = (float)overallLen;
                            }

                            // Set only when the temporary drawing was created, that is, for types
                            // other than UserDefined; every pass reuses the same drawing.
                            if (toolType != ToolType.UserDefined && solidGeometryTmpDrawing != null)
                            {
                                newTool.SetSolidGeometry(solidGeometryTmpDrawing);
                            }

                            newTool.NumberOfTeeth = teethNum;
                            if (holderPath != null)
                            {
                                // The single holder path is wrapped in a one-element path
                                // collection for SetHolderGeometry.
                                Paths holderPaths = acam.ActiveDrawing.CreatePathCollection();
                                holderPaths.Add(holderPath);
                                newTool.SetHolderGeometry(holderPaths);
                            }
                            // Standard mode names the file from ConfiguredDescription with invalid
                            // file-name characters removed, so "Cutter 10/20" becomes "Cutter
                            // 1020", and an empty description yields just ".amt". Alternative mode
                            // uses "Nr - Descript" without removing characters.
                            string subDir = toolDir;
                            if(configFile.ImportMode == ImportMode.Standard)
                            {
                                fileName = fields.GetStringValue("ConfiguredDescription", "");
                                foreach(char invChar in Path.GetInvalidFileNameChars())
                                {
                                    fileName = fileName.Replace(invChar.ToString(), "");
                                }
                            }
                            else
                            {
                                fileName = $"{fields.GetStringValue("Nr", "")} - {fields.GetStringValue("Descript", "")}";
                                if (isDataAvail)
                                {
                                    // Vc is rounded to 3 decimals with to-even midpoint handling,
                                    // then formatted in the current culture; for example,
                                    // 123.45678 gives the folder "Vc=123.457", whose decimal
                                    // separator depends on the culture.
                                    subDir = Path.Combine(toolDir, $"Vc={Math.Round(cutDataSet[iter].DataFields.GetDoubleValue("Vc", 0), 3)}");
                                    Utils.EnsureDirectoryExists(subDir);
                                }
                            }
                            fileName += ".amt";
                            newTool.SaveAs(Path.Combine(subDir, fileName));

                            // Added after saving; GetRelativeToolName and OpenTool later read its
                            // FileName.
                            tools.Add(newTool);
                        }

                        // Outside debug mode, the temporary profile and holder paths are deleted;
                        // in debug mode, a copy of the profile is moved into the active drawing
                        // instead.
                        if (!Utils.IsDebugMode())
                        {
                            if (toolPath != null)
                            {
                                toolPath.Delete();
                            }
                            if (holderPath != null)
                            {
                                holderPath.Delete();
                            }
                        }
                        else
                        {
                            toolPath.Copy().MoveToDrawing(acam.ActiveDrawing);
                        }

                        ret = true;
                    }
                    finally
                    {
                        acam.ActiveDrawing.ScreenUpdating = true;
                        acam.ActiveDrawing.Redraw();
                    }
                }
                else
                {
                    if (AlphacamEvents.Logger != null) {AlphacamEvents.Logger.Warning(this.GetType().Name, "Cannot convert DXF to Geo");}
                }

                // The zip name holds Nr and an invariant-culture timestamp to the second. It
                // contains the DXF when it exists and always lists the exchange XML path.
                if (configFile.AutoBackupImportedAssets)
                {
                    string backupDir = Utils.GetImportedToolFilesBackupDirectory();
                    Utils.EnsureDirectoryExists(backupDir);
                    string backupFileOutName = Path.Combine(backupDir, $"Tool_{fields.GetStringValue("Nr", "")}_backup_{DateTime.Now.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture)}.zip");

                    List<string> files = new List<string>();
                    if (File.Exists(dxfFileName))
                    {
                        files.Add(dxfFileName);
                    }
                    files.Add(Path.Combine(Utils.GetExchangeDirectory(), "OBRETIX-Alphacam-Interface.xml"));

                    Utils.CompressFiles(backupFileOutName, files.ToArray());
                }
            }
            
            return ret;
        }

        /// <summary>
        /// Only fz is applied, as the feed per tooth; a missing value sets 0.
        /// </summary>
        private void SetToolCuttingCondition(AlphaCAMMill.MillTool tool, CutData cutData)
        {
            float fz = cutData.DataFields.GetSingleValue("fz", 0.0f);
            tool.FeedPerTooth = fz;
        }

        /// <summary>
        /// Runs the external converter with quoted /dxf and /geo paths, writing the .geo file next
        /// to the DXF under the same base name; for example, "42.dxf" gives "42.geo". Success
        /// requires exit code 0 and a non-null loaded geo. Outside debug mode the .geo file is
        /// deleted afterwards. Any exception is logged and returns false with geo null.
        /// </summary>
        private bool ConvertDXFToGeo(string dxfFileName, out Geo geo)
        {
            bool ret = false;
            geo = null;
            
            try
            {
                string fileName = Path.GetFileNameWithoutExtension(dxfFileName);
                string geoFileName = Path.Combine(Path.GetDirectoryName(dxfFileName), fileName + ".geo");
                string arg = $"/dxf \"{dxfFileName}\" /geo \"{geoFileName}\"";
                Process prc = Process.Start(Path.Combine(Utils.GetAssemblyDirectory(), "OBRETIX-DXF2GEOApp.exe"), arg);
                if (prc != null)
                {
                    prc.WaitForExit();
                    if (prc.ExitCode == 0)
                    {
                        GeoFileReader geoReader = new GeoFileReader();
                        geo = geoReader.Load(geoFileName);
                        ret = geo != null;
                        if (!Utils.IsDebugMode())
                        {
                            File.Delete(geoFileName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (AlphacamEvents.Logger != null) {AlphacamEvents.Logger.Log(e);}
            }

            return ret;
        }

        /// <summary>
        /// Removes the project tool directory, with a trailing separator ensured, from the file
        /// name using an escaped, case-insensitive regex, which removes every occurrence and not
        /// only the prefix. It then cuts at the last ".amt". For example, "X:\Tools\Drills\17 -
        /// Drill.amt" with tool directory "X:\Tools" gives "Drills\17 - Drill".
        /// </summary>
        private string GetRelativeToolName(MillTool tool)
        {
            string toolDir = Utils.GetProjectToolDirectory();
            if (!toolDir.EndsWith(@"\") && !toolDir.EndsWith(@"/"))
            {
                toolDir += @"\";
            }

            string name = System.Text.RegularExpressions.Regex.Replace(tool.FileName, System.Text.RegularExpressions.Regex.Escape(toolDir),
                string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            int ind = name.LastIndexOf(".amt", StringComparison.CurrentCultureIgnoreCase);
            if (ind >= 0)
            {
                name = name.Substring(0, ind);
            }

            return name;
        }
    }
}
