/*
 * Extends Part with matching data, all mapped to database fields through the field attributes: a
 * unit-norm flag, a keyword, one M criterion with an adapter flag, mode and size, an AddOn flag,
 * and three C criteria.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    public class MatchingToolPart : Part 
    {
        public MatchingToolPart() { }

        /// <summary>
        /// The base constructor converts nr to the part ID with Convert.ToInt32, which throws
        /// OverflowException for values outside the int range, and creates a cut data list chosen
        /// by the provider's major version.
        /// </summary>
        public MatchingToolPart(WTDataProvider wtdp, long nr) : base(wtdp, nr) { }

        [DBFieldBool]
        public bool UNorm { get; set; }

        [DBFieldString(DefaultValue = null)]
        public string KeyWord { get; set; }

        [DBFieldBool]
        public bool Adapter { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int? MatchM1 { get; set; }

        [DBFieldShort(DefaultValue = (short)1)]
        public short MatchMMode1 { get; set; }

        [DBFieldFloat]
        public float MatchSize1 { get; set; }

        [DBFieldBool]
        public bool AddOn { get; set; }

        /// <summary>
        /// Each of the three C slots pairs a nullable ID with a mode declared with default 1 and a
        /// float min/max range.
        /// </summary>
        [DBFieldInt(DefaultValue = null)]
        public int? MatchC1 { get; set; }

        [DBFieldShort(DefaultValue = (short)1)]
        public short MatchCMode1 { get; set; }

        [DBFieldFloat]
        public float MatchCMin1 { get; set; }

        [DBFieldFloat]
        public float MatchCMax1 { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int? MatchC2 { get; set; }

        [DBFieldShort(DefaultValue = (short)1)]
        public short MatchCMode2 { get; set; }

        [DBFieldFloat]
        public float MatchCMin2 { get; set; }

        [DBFieldFloat]
        public float MatchCMax2 { get; set; }

        [DBFieldInt(DefaultValue = null)]
        public int? MatchC3 { get; set; }

        [DBFieldShort(DefaultValue = (short)1)]
        public short MatchCMode3 { get; set; }

        [DBFieldFloat]
        public float MatchCMin3 { get; set; }

        [DBFieldFloat]
        public float MatchCMax3 { get; set; }
    }
}
