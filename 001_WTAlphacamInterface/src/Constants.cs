/*
 * Shared internal constants: a debug flag, the short values for variant true and false, and add-in
 * access identifiers.
 */
namespace WTAlphacamInterface
{
    internal static class Constants
    {
        internal const bool DebugKeepToolGeos = false;

        internal const short VariantTrue = -1;
        internal const short VariantFalse = 0;

        internal const short ACCustomAccessCode = 387;
        internal const string NamedOptionName = "WT_Acam_Int";
    }
}
