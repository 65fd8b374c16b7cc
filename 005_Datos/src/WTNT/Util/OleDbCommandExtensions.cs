/*
 * Renders an OleDbCommand for logging as its quoted command text, followed by name=value pairs for
 * its parameters in collection order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;

namespace Datos.WTNT.Util
{
    public static class OleDbCommandExtensions
    {
        public static string HumanReadableToString(this OleDbCommand cmd)
        {
            List<string> parList = new List<string>(cmd.Parameters.Count);
            foreach (OleDbParameter p in cmd.Parameters)
            {
                parList.Add(string.Format("{0}={1}", p.ParameterName, p.Value));
            }
            // For example, text SELECT 1 with parameter p=5 gives 'SELECT 1' with (p=5); with no
            // parameters only the quoted text remains.
            if (cmd.Parameters.Count > 0)
                return string.Format("'{0}' with ({1})",
                    cmd.CommandText, string.Join(", ", parList.ToArray()));
            else
                return string.Format("'{0}'",cmd.CommandText);
        }
    }
}
