/*
 * A yes/no filter criterion that turns true into the SQL condition Len(User)>0 and false into an
 * empty filter string. It raises its change event only when the value differs from the last one
 * applied.
 */
using Datos.WTNT.Util;
using Datos.WTNT.Controls;

namespace Datos.ZendaVia
{
    public class MineOnlyCriterion : BoolValueCriterion
    {
        static readonly Logger log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public MineOnlyCriterion(string name) : base(name) { }

        public override void Set(object valueExpression)
        {
            // The value must be a boxed bool, and anything else throws on the cast.
            bool v = (bool)valueExpression;
            if (v != this.LastValue) // besser ToolCriterion: bei LastValue = null und v = false wird trotzdem gesetzt
            {
                this.LastValue = v;
                // True requires a non-empty User column, and false clears the condition to an
                // empty string.
                this.FilterString = (v ? "Len(User)>0" : "");
                this.OnValueChanged((bool)valueExpression);
            }
        }
    
        public override string SQLFilterString
        {
            get { return this.FilterString; }
        }
    }
}
