using System;

namespace Datos.TALLANOR.Controls
{
    /// <summary>
    /// Extiende StringTypeTextBox disponiendo de un estado forbidden directo
    /// que anula el valor del estado base.
    /// Usado para filtros prohibidos directos y complementados OR.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ForbiddenStringTypeTextBox : StringTypeTextBox
    {
        public ForbiddenStringTypeTextBox()
        {
        }
        /// <summary>
        ///  Sobrecarga el estado IsForbidden base para ser cerrado a true.
        /// </summary>
        public override Boolean
        IsForbidden
        {
            get
            {
                return (base.IsForbidden);
            }
            set
            {
                // The assigned value is ignored: any assignment, false included, forces the base
                // state to true. Until something assigns it, the getter returns whatever the base
                // holds.
                base.IsForbidden = true;
            }
        }//IsForbidden
    }//ForbiddenStringTypeTextBox
}//Datos.TALLANOR.Controls
