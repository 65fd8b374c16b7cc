/*
 * Exposes revision-tracking settings as typed properties that read and write the object returned
 * by AppSettings.GetInstance(), so every holder of that object sees the same values. The base
 * class holds the track mode and decides on Windows authorization; the subclass adds per-kind
 * tracking switches.
 */
using System;
using System.Windows.Forms;
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    public class RevisionControlSettingsBase
    {
        protected AppSettings AppSettings;

        /// <summary>
        /// Stored as an int in AppSettings and cast to TrackModes on each read.
        /// </summary>
        public TrackModes TrackMode { get { return (TrackModes)AppSettings.TrackMode; } set { AppSettings.TrackMode = (int)value; } }

        public RevisionControlSettingsBase(WTDataProvider wtdp)
        {
            AppSettings = AppSettings.GetInstance();
        }

        public virtual bool IsWindowsAuthorizationRequired()
        {
            // Windows authorization is required only in FDA mode.
            return TrackMode == TrackModes.FDA;
        }

        public virtual bool IsEvaluationMethod()
        {
            return false;
        }

        public static RevisionControlSettingsBase LoadRCSettings(RevisionControlSettingsBase rcsb)
        {
            // Returns the given object unchanged.
            return rcsb;
        }
    }

    public class RevisionControlSettings : RevisionControlSettingsBase
    {
        public bool TrackParts
        {
            get
            {
                return AppSettings.TrackParts;
            }
            set
            {
                AppSettings.TrackParts = value;
            }
        }

        public bool TrackTools
        {
            get
            {
                return AppSettings.TrackTools;
            }
            set
            {
                AppSettings.TrackTools = value;
            }
        }

        public bool TrackToolLists
        {
            get
            {
                return AppSettings.TrackToolLists;
            }
            set
            {
                AppSettings.TrackToolLists = value;
            }
        }

        [Obsolete("ref: xyz, #2217")]
        public bool AutoDoc { get; set; }

        [Obsolete("ref: xyz, #2217")]
        public string AutoDocPath { get; set; }

        public TrackMethods TrackMethod
        {
            // Reads and writes the same stored integer as TrackMode, so setting either changes
            // both.
            get { return (TrackMethods)AppSettings.TrackMode; }
            set { AppSettings.TrackMode = (int)value; }
        }

        public RevisionControlSettings(WTDataProvider wtdp)
            : base(wtdp)
        { }

        public override bool IsWindowsAuthorizationRequired()
        {
            // Same check as the base: true only for FDA mode.
            return this.TrackMode == TrackModes.FDA;
        }
    }
}
