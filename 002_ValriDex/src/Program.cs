/*
 * Parses command-line arguments into report settings and opens the Windows Forms reports window
 * with them. Arguments starting with '-' or '/' are named options, and the first other argument
 * becomes the designer destination. One pass fills the settings and a readable summary. Visual
 * styles and text rendering are then set, which Windows Forms needs before any window is created.
 */
namespace ValriDex
{
   using System;
   using System.Windows.Forms;

   /// <summary>
   /// The main program and entry point for the application.
   /// </summary>
   internal static class Program
   {
      /// <summary>
      /// The main entry point for the application.
      /// </summary>
      /// <param name="args">Arguments for the command.</param>
      [STAThread]
      private static void Main(string[] args)
      {
         bool expDestinationSelected = false;
         string strXmlPath = "";
         string strRdlPath = "";
         string strDesignerDestination = "";//To be populated with arguments
         string strLang = "";
         bool blVerbose = false;
         string argList = string.Empty;//For displaying the list of arguments passed
         try
         {
            int positionalCount = 0;
            foreach (string strCmdArg in args)
            {
               // An argument without a '-' or '/' prefix is positional. Only the first one is
               // kept; any later ones are skipped.
               if (strCmdArg[0] != '-' && strCmdArg[0] != '/')
               {
                  if (positionalCount == 0)
                  {
                     strDesignerDestination = strCmdArg;
                     positionalCount++;
                     argList = argList + " dst=" + strDesignerDestination;
                  }
                  continue;
               }

               string strCmdArgValue = strCmdArg.Substring(1);
               // The split is at the first '=', so "/xml=a=b" gives the name "xml" and the value
               // "a=b".
               int eq = strCmdArgValue.IndexOf("=");
               // An option with no '=' counts as switched on, so "-verbose" gives the value
               // "true".
               string strSlugValue = "true";
               string strCmdArgSlug = strCmdArgValue;
               if (eq >= 0)
               {
                  strCmdArgSlug = strCmdArgValue.Substring(0, eq);
                  strSlugValue = strCmdArgValue.Substring(eq + 1);
               }

               // Names are compared case-sensitively, and an unknown name matches no branch and is
               // ignored.
               if (strCmdArgSlug == "xml")
               {
                  strXmlPath = strSlugValue;
                  argList = argList + " xml=" + strSlugValue;
               }

               if (strCmdArgSlug == "rdl")
               {
                  strRdlPath = strSlugValue;
                  argList = argList + " rdl=" + strSlugValue;
               }

               if (strCmdArgSlug == "lang")
               {
                  strLang = strSlugValue;
                  argList = argList + " lang=" + strSlugValue;
               }

               // The verbose and pdfreport options set their flag whatever value follows '='.
               if (strCmdArgSlug == "verbose")
               {
                  blVerbose = true;
                  argList += " verbose";
               }

               if (strCmdArgSlug == "pdfreport")
               {
                  expDestinationSelected = true;
                  argList += " exp";
               }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (blVerbose)
            {
               Console.WriteLine("ValriDex arguments:" + argList);
            }

            // Run blocks until the form closes.
            Application.Run(new ReportsForm(expDestinationSelected, strXmlPath, strRdlPath, strDesignerDestination, strLang, blVerbose));
         }
         catch (ObjectDisposedException)
         {
            // Reached if the form or a control is used after disposal while starting up or
            // running.
            Console.WriteLine("ValriDex Exited");
         }
      }
   }
}
