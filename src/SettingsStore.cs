using System.IO;
using Mobile.CurrencyConverter.Aspects.Validation;

[ParameterValidation]
public sealed class SettingsStore
{
    private SettingsStore() { }

    public static AppSettings GetSettings()
    {
        AppSettings result;

        // A missing settings file is not an error: GetSettings then returns a new AppSettings with
        // its defaults.
        if (File.Exists(CultureHelper.GetSettingsFilePath()))
            result = SettingsSerializer.Deserialize(CultureHelper.GetSettingsFilePath());
        else
            result = new AppSettings();

        return result;
    }

    public static void SetSettings(AppSettings settings)
    {
        SettingsSerializer.Serialize(CultureHelper.GetSettingsFilePath(), settings);
    }
}
