using System.Configuration;
using System.Collections.Generic;

using System.Windows.Forms;
using TDM2CAMDialogInterface;
using System.IO;

namespace TDM2CAMUtil
{
    /// <summary>
    /// Every list getter appends to the caller's list without clearing it, so each list must be
    /// non-null, and a repeated call adds duplicates.
    /// </summary>
    public class CAMUtility: ITDM2CAMAccess, ITDM2CAMRotationalToolHandler, ITDM2CAMTurnToolHandler, ITDM2CAMToolListImportHandler,
        ITDM2CAMFeedsAndSpeedsHandler, ITDM2CAMUserInterface, ITDM2CAMToolListHandler
    {
        private  object _CAMObject;
        private Configuration _config;
      
        public CAMUtility() 
        {
            _CAMObject = null;
        }

        public void SetCAMObject(ref object iCAMOject){
        _CAMObject = iCAMOject;
        }

        public object GetCAMObject()
        {
            return _CAMObject;
        }

        /// <summary>
        /// Set the configuration object.
        /// </summary>
        /// <param name="iConfig">The configuration object</param>
        public void SetConfiguration(ref Configuration iConfig)
        {
            _config = iConfig;
        }

        /// <summary>
        /// Returns the temp directory from the configuration setting "TempDir",
        /// or the system temp path if the setting is empty.
        /// </summary>
        /// <param name="sTempDir">The temp directory</param>
        public void GetTempDirectory(ref string sTempDir)
        {
            // SetConfiguration must be called first, since GetAppSetting reads from the stored
            // configuration.
            sTempDir = GetAppSetting(_config, "TempDir");
            // A missing key and an empty value both come back as string.Empty, so both fall back
            // to the system temp path.
            if (sTempDir == string.Empty)
            {
                sTempDir = Path.GetTempPath();
            }
        }

        /// <summary>
        /// Specify the modules CAM system and Optimized CAD System
        /// </summary>
        /// <param name="sCAMModule">The CAM module</param>
        /// <param name="sOptCADModule">The optimized CAD module</param>
        public void GetModuleName(ref string sCAMModule, ref string sOptCADModule)
        {
            sCAMModule = "iMEUR";
            sOptCADModule = "iCEUR";

        }

        public int CreateCAMTool(string sToolId, string sCADId,
            string XMLFilename, string sSolidDir)
        {    
            // A null object casts without error, but any other type than InterfaceImplementation
            // throws here. SetCAMObject must only receive that type or null.
            InterfaceImplementation implementation = (InterfaceImplementation)_CAMObject;
            if (_CAMObject != null)
            {
                implementation.FireEvents(sToolId, sCADId, XMLFilename, sSolidDir);
            }

            // Returns 0 whether or not an event was fired.
            return 0;
        }

        #region ITDM2CAMRotationalHandler
       public void GetListOfMillDrillClasses(ref List<string> listMillDrillClasses)
        {
            listMillDrillClasses.Add("Mill");
            listMillDrillClasses.Add("Drill");
            listMillDrillClasses.Add("Tap");
        }
        public void GetMillDrillToolColumns(ref List<string> MillDrillToolColums)
        {
        
            MillDrillToolColums.Add("Comment");
            MillDrillToolColums.Add("Diameter");
            MillDrillToolColums.Add("ToolNumber");
            MillDrillToolColums.Add("TotalLength");
        }
        #endregion

        #region ITDM2CAMTurnHandler
        public void GetListOfTurnClasses(ref List<string> listTurnClasses)
        {
        
            listTurnClasses.Add("Turning");

        }
        public void GetTurnToolColumns(ref List<string> TurnToolColums)
        {
            TurnToolColums.Add("Comment");
            TurnToolColums.Add("ToolNumber");
            TurnToolColums.Add("TotalLength");
        }
        #endregion

        #region ITDM2CAMFeedsAndSpeedsHandler
 
         /// <summary>
         /// If the CAM System supports Feeds and Speeds this function returns the list of CAM tool classes
         /// which are related to the given class.
         /// </summary>
         /// <param name="sToolClass">CAM Class</param>
         /// <param name="FriendToolClasses">A list of related tool classes</param>
         public void GetFriendClasses(string sToolClass, ref List<string> FriendToolClasses)
        {
            // Only an exact match adds a related class; any other class leaves the list unchanged.
            if ("xxxxx" == sToolClass)
                FriendToolClasses.Add("yyyyy");
        }

        public bool showFeedsAndSpeedsDialogInToolCreationDialog()
        {
            return true;
        }
       
         /// <summary>
         /// This function returns a list of (CAM Tool) Class dependent Feeds&Speed columns.
         /// all columns which are listed here are use in addition to the general Feeds and Speeds columns
        ///  such as:
        ///  AG,DNC,VC,VF,TESEQ,DEBIT
        /// </summary>
        /// <param name="CAMClass">The cam tool class.</param>
        /// <param name="CAMSubClass">The cam tool sub class.</param>
        /// <param name="FeedsAndSpeedsColums">The feeds and speeds colums.</param>
        public void GetFeedAndSpeedColumns(string CAMClass, string CAMSubClass, ref List<string> FeedsAndSpeedsColums)
        {
            // CAMClass and CAMSubClass are not read, so every class gets the same columns.
            FeedsAndSpeedsColums.Add("TechIndex");
            FeedsAndSpeedsColums.Add("TechStep");
            FeedsAndSpeedsColums.Add("Material");
            FeedsAndSpeedsColums.Add("SpindleSpeed");// G
            FeedsAndSpeedsColums.Add("FeedRate");// v
            FeedsAndSpeedsColums.Add("CutDepth");// d
        }

        // The tool ID is retrieved by the current operation
        public void GetToolFromOperation(ref string sToolID)
        {
            // The message shows a fallback text when no CAM object is set, and sToolID is assigned
            // in either case.
            string sCAMObjectText = "no CAM Object defined";
            if (_CAMObject != null)
                sCAMObjectText = _CAMObject.ToString();

            MessageBox.Show("Please query tool selected in current CAM Operation. \nCAM Object:" + sCAMObjectText, "ITDM2CAMFeedsAndSpeedsHandler::GetToolFromOperation()");

            sToolID = "CLGR-D0006-HOLECENTERDRILL"; 
        }

        public void GetPartMaterial(ref string sPartMat, ref string sPartMat2, ref string sPartMat3)
        {
            string sCAMObjectText = "no CAM Object defined";
            if (_CAMObject != null)
                sCAMObjectText = _CAMObject.ToString();

            MessageBox.Show("Please retrieve Part Material from loaded Document. \nCAM Object:" + sCAMObjectText, "ITDM2CAMFeedsAndSpeedsHandler::GetPartMaterial()");

            sPartMat = "Material not defined";
            sPartMat2 = "PartMat Info 1";
            sPartMat3 = "PartMat Info 2";
        }
        public void ApplyFeedsAndSpeedsToCAMOperation(List<KeyValuePair<string, string>> listParameters)
        {
            if (_CAMObject != null)
                _CAMObject.ToString();

            string ParameterString = "";
            // Each pair becomes one "Key = Value" line, e.g. ("VC", "120") gives "VC = 120\n". An
            // empty list shows only the heading.
            for (int i = 0; i < listParameters.Count; ++i)
            {
                ParameterString = ParameterString + listParameters[i].Key + " = " +
                                    listParameters[i].Value + "\n";
            }
            MessageBox.Show("Apply Feeds and Sppeds to Operation \n" + ParameterString,
                "ITDM2CAMFeedsAndSpeedsHandler::ApplyFeedsAndSpeedsToCAMOperation()");
        }

        #endregion

        #region ITDM2CAMUserInterface

        /// <summary>
        /// Specifies Class Icons which shall be used in the Classification window for a class.
        /// loads default Tool Icons
        /// </summary>
        /// <param name="sClass">The class.</param>
        /// <returns></returns>
        public System.Drawing.Image GetClassIcon(string sClass)
        {

            // Load Default Tool Icons
            switch (sClass)
            {
                // Case-sensitive match against the names from GetListOfMillDrillClasses and
                // GetListOfTurnClasses. Renaming a class there without changing it here gives that
                // class the default icon.
                case "Mill":
                    return Properties.Resources.BallMill;
                case "Drill":
                    return Properties.Resources.Drill;
                case "Tap":
                    return Properties.Resources.Tap;
                case "Turning":
                    return Properties.Resources.btnTurn1;
                default:
                    // Default Tool Icon
                    return Properties.Resources.btnRotQ;
            }
        }

        #endregion
        #region ITDM2CAMToolListImport

        public void GetToolListImportColumns(ref List<string> ToolListColums)
        {
            ToolListColums.Add("LISTLISTPOS");
            ToolListColums.Add("TOOLNUMBER");
            ToolListColums.Add("TechIndex");
            }
    
        public void GetToolListColumns(ref List<string> ToolListColums)
        {
            ToolListColums.Add("Comment");
            ToolListColums.Add("ToolNB");
            ToolListColums.Add("ToolCutTime");
            ToolListColums.Add("Diameter");
            ToolListColums.Add("xxx");
            ToolListColums.Add("FluteLength"); 
        }
        
        // The name of the NC Program generated for this Work Plan
        public void GetNCProgramName(ref System.Text.StringBuilder sNCProgramName)
        {
            string sCAMObjectText = "no CAM Object defined";
            if (_CAMObject != null)
                sCAMObjectText = _CAMObject.ToString();

            MessageBox.Show("Please query current NC Program Name from CAM Application. \nCAM Object:" + sCAMObjectText, "ITDM2CAMToolListHandler::GetNCProgramName()");

            // Append keeps any text already in the builder rather than replacing it.
            sNCProgramName.Append("My CAM NC Programname");
      }

        // Returns the Tool Names, Tool Times and Tool ids retrieved from the CAM System
        public void GetToolsUsedInProgram(ref List<string> listToolIds,ref List<int> iToolNumberList,
            ref List<double> dTimeList)
        {
            string sCAMObjectText = "no CAM Object defined";
            if (_CAMObject != null)
                sCAMObjectText = _CAMObject.ToString();

            MessageBox.Show("Please query retrieve all Tools from  Program using CAM Application. \nCAM Object:" + sCAMObjectText, "ITDM2CAMToolListHandler::GetToolsUsedInProgram()");

            // The three lists are parallel: the same index in each describes one tool. For
            // example, index 0 is "CLGR-D0001-HOLEDRILL", number 4177, time 4.177. All three must
            // keep the same count and order.
            listToolIds.Add("CLGR-D0001-HOLEDRILL");
            listToolIds.Add("MyToolId2");
            listToolIds.Add("MyToolId3");
            iToolNumberList.Add(4177);
            iToolNumberList.Add(815);
            iToolNumberList.Add(4711);
            dTimeList.Add(4.177);
            dTimeList.Add(4.711);
            dTimeList.Add(0.815);		
            // return back to TDM
            
        }
        
        #endregion

        /// <summary>
        /// Returns string.Empty for a missing key or a null or empty value, so callers never get
        /// null.
        /// </summary>
        private string GetAppSetting(Configuration config, string key)
        {
            KeyValueConfigurationElement element = config.AppSettings.Settings[key];
            if (element != null)
            {
                string value = element.Value;
                if (!string.IsNullOrEmpty(value))
                    return value;
            }
            return string.Empty;
        }

    }
}
