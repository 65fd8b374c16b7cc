/*
 * Extends Tool with a drawing stored as a BLOB, a modified flag, and a modification date and sign,
 * each mapped to a database field by its attribute.
 */
using Datos.WTNT.Util;
using System;

namespace Datos.ZendaVia.WTEntities
{
    /// <summary>
    /// Adds a drawing to tool
    /// </summary>
    public class ToolWithDrawing : Tool
    {
        private byte[] _Drawing;
        [DBFieldBLOB(DefaultValue = null)]
        public virtual byte[] Drawing
        {
            get { return _Drawing; }
            set {
                // The byte arrays are compared by reference. Changing bytes inside the current
                // array raises no notification, while assigning a new array with equal contents
                // does.
                if (value != _Drawing)
                {
                    _Drawing = value;
                    OnPropertyChanged("Drawing");
                }
            }
        }

        private bool _DModified;
        [DBFieldBool]
        public bool DModified
        {
            get { return _DModified; }
            set
            {
                if (value != _DModified)
                {
                    _DModified = value;
                    OnPropertyChanged("DModified");
                }
            }
        }

        /// <summary>
        /// MDate and MSign are plain auto-properties and, unlike Drawing and DModified, raise no
        /// property-changed notification.
        /// </summary>
        [DBFieldDateTime(DefaultValue = null)]
        public virtual DateTime? MDate
        {
            get;set;
        }

        [DBFieldString(DefaultValue = null)]
        public virtual string MSign
        {
            get;set;
        }

        public ToolWithDrawing() { }
        public ToolWithDrawing(WTDataProvider wtdp, long activeNr) : base(wtdp, activeNr) {}
    }
}
