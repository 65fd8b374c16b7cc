/*
 * Maps the ActionTypes table to an entity with a caption, a color and a Loaded flag set after each
 * fill. Two static switch tables give, for action type numbers 1 to 9, the account number used as
 * target and as source, and any other number yields 0.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable(TableName = "ActionTypes", KeyName = "Nr")]
    public class ActionType : WTEntity
    {
        public ActionType(WTDataProvider wtdp)
            : base(wtdp)
        { }

        [DBFieldString]
        public string Caption { get; set; }

        [DBFieldInt]
        public int Color { get; set; }

        public bool Loaded;

        public override void FillData(bool beQuiet)
        {
            base.FillData(beQuiet);
            // Set only after base.FillData returns, so a fill that throws leaves the flag
            // unchanged.
            this.Loaded = true;
        }

        public static int AccountsTo(int actionTypeNr)
        {
            // Fixed table for types 1 to 9: for example, type 3 maps to 3 and type 6 maps to 5.
            // Numbers outside that range, including 0 and negatives, give 0.
            switch (actionTypeNr)
            {
                case 1:
                    return 2;
                case 2:
                    return 1;
                case 3:
                    return 3;
                case 4:
                    return 1;
                case 5:
                    return 1;
                case 6:
                    return 5;
                case 7:
                    return 4;
                case 8:
                    return 1;
                case 9:
                    return 1;
                default:
                    return 0;
            }
        }

        public static int AccountsFrom(int actionTypeNr)
        {
            // Counterpart of AccountsTo with its own fixed values. For example, type 3 maps to 4
            // here and type 6 maps to 1.
            switch (actionTypeNr)
            {
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 3:
                    return 4;
                case 4:
                    return 3;
                case 5:
                    return 4;
                case 6:
                    return 1;
                case 7:
                    return 3;
                case 8:
                    return 4;
                case 9:
                    return 1;
                default:
                    return 0;
            }
        }
    }
}
