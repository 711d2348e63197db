/*
 * Builds file paths beside the running assembly by joining its directory with file names read from
 * AppStrings, and keeps a shared culture that starts as en-US.
 */
using System.Globalization;
using System.IO;
using System.Reflection;
using Mobile.CurrencyConverter.Aspects.Validation;

[ParameterValidation]
public sealed class CultureHelper
{
    private static CultureInfo culture = new CultureInfo("en-US");

    private CultureHelper()
    {
        culture = new CultureInfo("en-US");
    }

    public static string GetDataFilePath()
    {
        return Path.Combine(GetBaseDirectory(), AppStrings.GetDataFileName());
    }

    public static string GetSettingsFilePath()
    {
        return Path.Combine(GetBaseDirectory(), AppStrings.GetSettingsFileName());
    }

    public static string GetAssemblyCodeBase()
    {
        return Assembly.GetExecutingAssembly().GetName().CodeBase;
    }

    public static string GetBaseDirectory()
    {
        return Path.GetDirectoryName(new System.Uri(GetAssemblyCodeBase()).LocalPath);
    }

    public static CultureInfo GetCultureInfo()
    {
        return culture;
    }

    public static void SetCultureInfo(CultureInfo value)
    {
        culture = value;
    }
}
