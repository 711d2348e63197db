/*
 * Mirrors DefaultImageNames for VGA screens. It looks up the same three keys against a different
 * resource base name, through a ResourceManager that is created on first use and cached.
 */
using System.Globalization;
using System.Resources;

/// <summary>
///   A strongly-typed resource class for the image names used on VGA screens.
/// </summary>
[System.Diagnostics.DebuggerNonUserCode]
internal sealed class VgaImageNames
{
    private static ResourceManager resourceManager;

    private static CultureInfo resourceCulture;

    internal VgaImageNames()
    {
    }

    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    internal static ResourceManager GetResourceManager()
    {
        // The manager is created only on the first call, and later calls return the cached one.
        if (object.ReferenceEquals(resourceManager, null))
        {
            ResourceManager temp = new ResourceManager(StringResources.LookupString(1766454761), typeof(VgaImageNames).Assembly);
            resourceManager = temp;
        }
        return resourceManager;
    }

    internal static CultureInfo GetCulture()
    {
        return resourceCulture;
    }

    internal static void SetCulture(CultureInfo culture)
    {
        resourceCulture = culture;
    }

    internal static string GetCaption()
    {
        // With no culture set, GetString falls back to the current UI culture, and a missing key
        // yields null.
        return GetResourceManager().GetString(StringResources.LookupString(1766454902), resourceCulture);
    }

    internal static string GetVgaButtonImageName()
    {
        // SwapButton calls this when Resolution.ScreenIsVGA is true, and calls the
        // DefaultImageNames version otherwise.
        return GetResourceManager().GetString(StringResources.LookupString(1766454869), resourceCulture);
    }

    internal static string GetVgaLogoName()
    {
        return GetResourceManager().GetString(StringResources.LookupString(1766454794), resourceCulture);
    }
}
