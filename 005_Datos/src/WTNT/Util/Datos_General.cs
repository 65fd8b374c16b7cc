/*
 * Declares the shared contracts for main forms, progress indicators, translators and settings
 * stores. It adds enums for command order, data sources, connection and license modes, and
 * P/Invoke entry points into the native DATOSLib licensing library.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Data.SqlClient;
using Datos.WTNT.Controls;
using System.Security.Principal;
using DataSetClientToClient;
using WT_Tools;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Xml.XPath;
using WT_General_1;

namespace Datos.WTNT.Util
{
    public interface IWTMainForm
    {


        void CloseAllSubforms(Form except);
        bool MenuLocked { get; set; }
    }

    /// <summary>
    /// The short base type keeps each value in two bytes; Init through PerformStep are 0 to 3.
    /// </summary>
    public enum ProgressIndicator_Operation : short
    {
        Init,
        Show,
        Hide,
        PerformStep
    }

    public interface IExtendedProgressIndicator : IProgressIndicator
    {
        void PerformStep(string stepDescription);
        void PerformStep(MessageBoxIcon stepMood, string stepDescription);
        void AnnounceStep(string stepDescription);
        void AnnounceStep(MessageBoxIcon stepMood, string stepDescription);
        /// <summary>
        /// A call with only a description binds to the non-params overload above, because the
        /// compiler prefers a method that needs no expanded params form.
        /// </summary>
        void AnnounceStep(string stepDescription, params object[] args);
        void AnnounceStep(MessageBoxIcon stepMood, string stepDescription, params object[] args);
    }

    public interface IProgressIndicator : IDisposable
    {
        void Show();
        void Hide();
        void Init(int minValue, int maxValue, int step, int initValue);
        void Init(int maxValue);
        /// <summary>
        /// A call without an argument advances by 1.
        /// </summary>
        void PerformStep(int stepSize = 1);
        void SetText(string text);
    }

    public interface ITranslator
    {
        void Translate();
        void Translate(Control ctrl);
        void Translate(Control ctrl, bool translateChildren);
    }

    public interface IFormTranslator : ITranslator
    {
        ContainerControl _containerControl { get; set; }
    }

    public interface ISettingsContainer
    {
        void SetSetting(string settingName, object value);
        /// <summary>
        /// defaultValue lets a caller read a setting without first calling SettingExists.
        /// </summary>
        object GetSetting(string settingName, object defaultValue);
        bool SettingExists(string settingName);
    }

    /// <summary>
    /// The values are fixed explicitly as 0 to 3, so they stay stable if members are reordered.
    /// </summary>
    public enum CommandsOrder
    {
        Select = 0,
        Update = 1,
        Delete = 2,
        Insert = 3
    }

    public enum DataSourceTypes
    {
        Unknown = 0,
        MSAccess = 1,
        MSSQL = 2
    }

    public enum ConnectionTypes
    {
        MSJet = 0,
        ODBC = 1,
        OleDb = 2
    }

    /// <summary>
    /// Constants describing DATOSLib flags
    /// </summary>
    [FlagsAttribute]
    public enum LicenseMode
    {
        /// <summary>
        /// Compact and Professional are separate bits, so both can be set together, giving 3, while
        /// None is 0.
        /// </summary>
        None = 0,
        Compact = 1,
        Professional = 2
    }

    public enum SelFormatPartSelectGroupEnum
    {
        Details,
        List
    }

    #region Imported classes of datos.dll ( Marshal solution )

    [Flags]
    public enum Permissions { None = 0x00, Read = 0x01, Write = 0x02, Execute = 0x04 };

    /// <summary>
    /// Each call loads the native library DATOSLib on first use and throws DllNotFoundException or
    /// EntryPointNotFoundException if the library or export is missing.
    /// </summary>
    public static class DATOSLib
    {
        /// <summary>
        /// The bool return is marshalled as a 4-byte Win32 BOOL by default. Each ref int is passed
        /// as a pointer, so the native side can write Rnd1, Rnd2 and Check, and callers must
        /// initialise them first.
        /// </summary>
        [DllImport("DATOSLib")]
        public static extern bool CheckApp(int ClientIdentification, int AppCode,
            int PortType, int PortNr, ref int Rnd1, ref int Rnd2, ref int Check);

        [DllImport("DATOSLib")]
        public static extern bool ReleaseApp(int ClientIdentification, int AppCode);

        [DllImport("DATOSLib")]
        public static extern bool GetSerialNo(
            int ClientIdentification, ref int SerialNo);

        /// <summary>
        /// The four version numbers come back only through the ref parameters.
        /// </summary>
        [DllImport("DATOSLib")]
        public static extern bool GetVersionInfo(
           int ClientIdentification, ref int major, ref int minor, ref int rev, ref int driver);

        /// <summary>
        /// Total and Used are written through pointers.
        /// </summary>
        [DllImport("DATOSLib")]
        public static extern bool QueryAppLicenses(
           int ClientIdentification,
            int AppCode, ref int Total, ref int Used);
    }
    #endregion
}
