/*
 * Lazily builds one ResourceManager over this assembly and reads localized strings from it: title,
 * data and settings file names, logger name and not-found text. The resource base name and each
 * key come from StringResources.LookupString by integer key, and each lookup uses the culture kept
 * in a static field.
 */
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[DebuggerNonUserCode]
internal sealed class AppStrings
{
    private static ResourceManager resourceManager;
    private static CultureInfo resourceCulture;

    internal AppStrings()
    {
    }

    internal static ResourceManager GetResourceManager()
    {
        // Built on the first call and cached in the static field, so later calls reuse the same
        // manager.
        if (object.ReferenceEquals(resourceManager, null))
        {
            ResourceManager manager = new ResourceManager(StringResources.LookupString(1766454188), typeof(AppStrings).Assembly);
            resourceManager = manager;
        }
        return resourceManager;
    }

    internal static CultureInfo GetResourceCulture()
    {
        return resourceCulture;
    }

    /// <summary>
    /// Affects every later Get...Text call; while the field is null, its starting value, GetString
    /// uses the current UI culture.
    /// </summary>
    internal static void SetResourceCulture(CultureInfo value)
    {
        resourceCulture = value;
    }

    internal static string GetTitleText()
    {
        return GetResourceManager().GetString(StringResources.LookupString(1766454163), resourceCulture);
    }

    internal static string GetDataFileName()
    {
        return GetResourceManager().GetString(StringResources.LookupString(1766454116), resourceCulture);
    }

    internal static string GetSettingsFileName()
    {
        return GetResourceManager().GetString(StringResources.LookupString(1766454083), resourceCulture);
    }

    internal static string GetLoggerName()
    {
        return GetResourceManager().GetString(StringResources.LookupString(1766454102), resourceCulture);
    }

    internal static string GetNotFoundText()
    {
        return GetResourceManager().GetString(StringResources.LookupString(1766454052), resourceCulture);
    }
}
