/*
 * A row of NCObjectVerbs whose key Nr is also the verb's identity: Verb casts Nr to the NCVerb
 * enum, so the stored numbers must line up with the enum's values.
 */
using Datos.WTNT.Util;

namespace Datos.ZendaVia.WTEntities
{
    [DBTable("NCObjectVerbs", KeyName = "Nr")]
    public class NCObjectVerb : WTEntity
    {
        [DBFieldString(DefaultValue = null)]
        public string Name { get; set; }
        [DBFieldString(DefaultValue = null)]
        public string Descript { get; set; }

        public NCVerb Verb
        {
            get
            {
                // Nr is cast to int first and then to the enum; the enum cast itself does not
                // check that the value is defined.
                return (NCVerb)(int)Nr;
            }
        }

        public NCObjectVerb()
        {
        }

        public NCObjectVerb(WTDataProvider _wtdp, int VerbNr)
            : base(_wtdp)
        {
            Nr = VerbNr;
        }
    }
}
