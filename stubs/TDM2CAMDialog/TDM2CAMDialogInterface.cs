// Stand-in for the TDM host's interface assembly TDM2CAMDialogInterface: the interfaces a CAM plug-in
// implements, with the members the plug-in has. The real assembly ships with TDM and is not to be had here.
using System.Collections.Generic;
using System.Configuration;
using System.Text;

namespace TDM2CAMDialogInterface
{
    public interface ITDM2CAMAccess
    {
        void SetCAMObject(ref object iCAMObject);
        object GetCAMObject();
        void SetConfiguration(ref Configuration iConfig);
        void GetTempDirectory(ref string sTempDir);
        void GetModuleName(ref string sCAMModule, ref string sOptCADModule);
        int CreateCAMTool(string sToolId, string sCADId, string XMLFilename, string sSolidDir);
    }

    public interface ITDM2CAMRotationalToolHandler
    {
        void GetListOfMillDrillClasses(ref List<string> listMillDrillClasses);
        void GetMillDrillToolColumns(ref List<string> MillDrillToolColums);
    }

    public interface ITDM2CAMTurnToolHandler
    {
        void GetListOfTurnClasses(ref List<string> listTurnClasses);
        void GetTurnToolColumns(ref List<string> TurnToolColums);
    }

    public interface ITDM2CAMFeedsAndSpeedsHandler
    {
        void GetFriendClasses(string sToolClass, ref List<string> FriendToolClasses);
        bool showFeedsAndSpeedsDialogInToolCreationDialog();
        void GetFeedAndSpeedColumns(string CAMClass, string CAMSubClass, ref List<string> FeedsAndSpeedsColums);
        void GetToolFromOperation(ref string sToolID);
        void GetPartMaterial(ref string sPartMat, ref string sPartMat2, ref string sPartMat3);
        void ApplyFeedsAndSpeedsToCAMOperation(List<KeyValuePair<string, string>> listParameters);
    }

    public interface ITDM2CAMUserInterface
    {
        System.Drawing.Image GetClassIcon(string sClass);
    }

    public interface ITDM2CAMToolListImportHandler
    {
        void GetToolListImportColumns(ref List<string> ToolListColums);
    }

    public interface ITDM2CAMToolListHandler
    {
        void GetToolListColumns(ref List<string> ToolListColums);
        void GetNCProgramName(ref StringBuilder sNCProgramName);
        void GetToolsUsedInProgram(ref List<string> listToolIds, ref List<int> iToolNumberList, ref List<double> dTimeList);
    }
}
