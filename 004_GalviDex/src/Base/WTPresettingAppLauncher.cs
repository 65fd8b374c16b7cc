/*
 * Starts WTPresettingTool.exe from the application root, passing a tool list number, a preset
 * definition file and the directory part of the database path. LaunchWithErrorRep runs the tool
 * with waitForExit set to true. On a non-zero return code it picks a message from the WTPS
 * language set and shows it in an error box.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace GalviDex.Base
{
    [ ComVisible( false ) ]
    public class WTPresettingAppLauncher : WTAppLauncher
    {
        private int ToolListNr { get; set; }
        private string PresetFileDef { get; set; }
        /// <summary>
        /// Example: PresetFileDef "Std" gives WTDataPaths.PresetDefs directly followed by
        /// WTPS-Std.xml, with no separator inserted; the empty default gives WTPS-.xml.
        /// </summary>
        private string FullPresetFileDef => $"{WTDataPaths.PresetDefs}" + $"WTPS-{PresetFileDef}.xml";


        public WTPresettingAppLauncher( int toolListNr = 0 , string presetFileDef = "" ) : base( Path.Combine( WTIO.WTApplicationRootDirectory , "WTPresettingTool.exe" ) )
        {
            ToolListNr = toolListNr;
            PresetFileDef = presetFileDef;
        }


        public override string CmdLine
        {
            get
            {
                // This replaces the /dbpath, /culture and /user switches of WTAppLauncher. Only
                // the directory of DBPath is passed, and DBPath comes from WTIO.LanriNorMDEPath
                // because the constructor passes no dbPath to the base.
                return $" -l {ToolListNr}" + $" -PresetFormat \"{FullPresetFileDef}\"" + $" -LanriNorAppPath \"{System.IO.Path.GetDirectoryName( DBPath )}\"";
            }
        }


        public void LaunchWithErrorRep()
        {
            // The empty user and culture never reach the tool, because this CmdLine override
            // leaves them out.
            int iRCode = LaunchWTApp( "" , "" , "" , true );

            if( iRCode != 0 )
            {
                WTLanguage oLang = WTLanguage.GetInstance( "WTPS" , false );
                String szErrorCode = "Error";

                // Codes -2 and -3 include the full preset file name in the message. Any other
                // non-zero code, positive codes included, gets message number 1.
                switch( iRCode )
                {
                    case -2:
                        szErrorCode = String.Format( oLang.GetMsgSafe( 2 , "Preset definition\n{0}\n not found!" ) , FullPresetFileDef );
                        break;
                    case -3:
                        szErrorCode = String.Format( oLang.GetMsgSafe( 3 , "Preset definition reading error!\n({0})" ) , FullPresetFileDef );
                        break;
                    case -4:
                        szErrorCode = oLang.GetMsgSafe( 4 , "Presetting output error!" );
                        break;
                    case -5:
                        szErrorCode = oLang.GetMsgSafe( 5 , "DB access error!" );
                        break;
                    case -6:
                        szErrorCode = oLang.GetMsgSafe( 6 , "DB data error!" );
                        break;
                    case -7:
                        szErrorCode = oLang.GetMsgSafe( 7 , "Postprocessing command error!" );
                        break;
                    default:
                        szErrorCode = oLang.GetMsgSafe( 1 , "Undefined general error!" );
                        break;
                }

                WTForms.ShowErrorMessageBox( szErrorCode , (string)null );
            }
        }
    }
}
