/*
 * A Windows Forms tooltip whose title is set to empty by both constructors, with or without a
 * container.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Datos.WTToolExport {
    public class SupportedValuesToolTip : ToolTip {
        public SupportedValuesToolTip() {
            Initialize();
        }
        public SupportedValuesToolTip(IContainer cont) : base(cont) {
            Initialize();
        }

        private void Initialize() {
            this.ToolTipTitle = "";
        }
    }
}
