/*
 * Declares the error-reporting callback delegate and the flags that state how often a command-line
 * argument may appear.
 */
#region Using directives

using System;
using System.Resources;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

#endregion

namespace Datos.WTNT.Util.CommandLineParser
{
	#region Series3 CommandLineParser Only
	public delegate void ErrorReporter(string message);
	#endregion for Series3 Only

	#region ArgumentType Enum
#region Series3 CommandLineParser Only

	[Obfuscation(Exclude = true)]
	[Flags]
	public enum ArgumentType
	{
		Required = 0x0001,

		Multiple = 0x0004,
		Unique = 0x0002,
		/// <summary>
		/// AtMostOnce is zero, so it is what remains when neither Multiple nor Unique is set;
		/// MultipleUnique is 4 + 2 = 6.
		/// </summary>
		AtMostOnce = 0x0000,

		LastOccurenceWins = Multiple,
		MultipleUnique = Multiple + Unique,
	}
#endregion for Series3 CommandLineParser Only
#endregion
}
