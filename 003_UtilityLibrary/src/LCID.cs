namespace UtilityLibrary
{
    /// <summary>
    /// Locale ids passed to Microsoft.VisualBasic.Strings.StrConv.
    /// </summary>
    public static class LCID
    {
        public const int ja_JP = 0x0411;
    }
}
