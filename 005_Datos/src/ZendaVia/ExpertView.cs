namespace Datos.ZendaVia
{
    /// <summary>
    /// An expert as listed on the expert screen: number and name.
    /// </summary>
    public class ExpertView
    {
        public ExpertView(short nr, string oName)
        {
            Nr = nr;
            OName = oName;
        }

        public short Nr { get; set; }

        public string OName { get; set; }

        public override string ToString()
        {
            return OName;
        }
    }
}
