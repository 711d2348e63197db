using System;
using System.Windows.Forms;
using NLog;

internal static class AppLogger
{
    public static readonly Logger Log = LogManager.GetLogger(AppStrings.GetDefaultText());

    [MTAThread]
    private static void Main()
    {
        try
        {
            Application.Run(new CurrencyConverterForm());
        }
        catch (Exception ex)
        {
            // ToString keeps the stack trace in the log, while the message box shows only the
            // message.
            Log.Fatal(ex.ToString());
            MessageBox.Show(ex.Message, AppStrings.GetNotFoundText());
        }
    }
}
