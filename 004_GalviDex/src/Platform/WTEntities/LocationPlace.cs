/*
 * Maps a row of LocationPlaces: a place inside the location given by LocationId, with three
 * dimension values, a name, and a default tool and duplo number. ID is an alias for the base Nr
 * and is generated by the database. Every setter raises PropertyChanged on each assignment,
 * including when the value does not change. The ToString output lists the key fields.
 */
using System;
using System.Runtime.InteropServices;
using GalviDex.Base;

namespace GalviDex.Platform.WTEntities
{
    [DBTable("LocationPlaces", "ID")]
    [ComVisible(false)]
    public class LocationPlace : WTEntity
    {
        [DBFieldLong(Autonumber = true)]
        public long ID
        {
            get { return Nr; }
            set { Nr = value; }
        }

        private long _LocationId;
        [DBFieldLong]
        public long LocationId
        {
            get { return _LocationId; }
            // The notification fires on every assignment, so bound views refresh even when the
            // same id is set again.
            set { _LocationId = value; OnPropertyChanged("LocationId"); }
        }

        /// <summary>
        /// Dim1 to Dim3 are stored as plain ints with no range check.
        /// </summary>
        private int _Dim1;
        [DBFieldInt]
        public int Dim1
        {
            get { return _Dim1; }
            set { _Dim1 = value; OnPropertyChanged("Dim1"); }
        }

        private int _Dim2;
        [DBFieldInt]
        public int Dim2
        {
            get { return _Dim2; }
            set { _Dim2 = value; OnPropertyChanged("Dim2"); }
        }

        private int _Dim3;
        [DBFieldInt]
        public int Dim3
        {
            get { return _Dim3; }
            set { _Dim3 = value; OnPropertyChanged("Dim3"); }
        }

        private string _Name;
        [DBFieldString]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; OnPropertyChanged("Name"); }
        }

        private long _DefTool;
        [DBFieldLong]
        public long DefTool
        {
            get { return _DefTool; }
            set { _DefTool = value; OnPropertyChanged("DefTool"); }
        }

        private long _DefDuploNr;
        [DBFieldLong]
        public long DefDuploNr
        {
            get { return _DefDuploNr; }
            set { _DefDuploNr = value; OnPropertyChanged("DefDuploNr"); }
        }

        public LocationPlace() : base() { }
        public LocationPlace(WTDataProvider _wtdp, long _activeNr) : base(_wtdp, _activeNr) { }

        public override string ToString()
        {
            return String.Format("{0} instance: Id={1}, LocationId='{2}', Name={3}, DefTool={4}, DefDuplo={5} ...", GetType().Name, ID, LocationId, Name, DefTool, DefDuploNr);
        }
    }
}
