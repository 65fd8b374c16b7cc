/*
 * Exposes the short date pattern of an invariant-culture DateTimeFormatInfo, independent of the
 * user's regional settings.
 */
using System.Globalization;

namespace Datos.WTNT.Util
{
   public static class Globalization
    {
       static DateTimeFormatInfo DateTimeFmtInfo = new DateTimeFormatInfo();

       public static string ShortDatePattern {
           get { return DateTimeFmtInfo.ShortDatePattern; }
       }
    }
}
