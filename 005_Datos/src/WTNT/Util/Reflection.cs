using System;
using System.Linq;
using System.Diagnostics;  
namespace Datos.WTNT.Util
{
   public static class Reflection
    {

       public static string GetCallerProcName(int depth=1)//depth!=0 starts from caller, depth>0 goes deeper
       {
           string result = "";
           StackTrace stackTrace = new StackTrace();           // get call stack
           // Frame 0 is this method, so scope starts at 1, and the count is capped by the frames
           // available. Depth 2 gives "Caller/CallersCaller".
           for (int scope = 1; scope < Math.Min(depth,stackTrace.FrameCount-1)+1; scope++)
           {
               StackFrame stackFrame = stackTrace.GetFrame(scope);  // get method info
               result += stackFrame.GetMethod().Name + '/';
           }
           return result.TrimEnd('/');

       }
    }
}
