using System.IO;
using System.Runtime.Serialization;

public sealed class SettingsSerializer
{
    /// <summary>
    /// The private constructor keeps other classes from creating instances.
    /// </summary>
    private SettingsSerializer()
    {
    }

    /// <summary>
    /// Reads the settings from the XML settings file.
    /// </summary>
    public static AppSettings Deserialize(string path)
    {
        using (FileStream stream = File.OpenRead(path))
        {
            return (AppSettings)new DataContractSerializer(typeof(AppSettings)).ReadObject(stream);
        }
    }

    /// <summary>
    /// Writes the settings to the XML settings file, replacing it.
    /// </summary>
    public static void Serialize(string path, AppSettings settings)
    {
        using (FileStream stream = File.Create(path))
        {
            new DataContractSerializer(typeof(AppSettings)).WriteObject(stream, settings);
        }
    }
}
