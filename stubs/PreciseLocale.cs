// Stand-in for the PreciseLocale plug-in: the system's UI language, "en" where there is none.
using System.Globalization;

public static class PreciseLocale
{
    public static string GetLanguageID()
    {
        var name = CultureInfo.CurrentUICulture.Name;
        return string.IsNullOrEmpty(name) ? "en" : name;
    }
}
