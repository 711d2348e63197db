using System;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using NLog;

internal static class AppLogger
{
    public static readonly Logger log = LogManager.GetLogger(AppStrings.GetLoggerName());

    [MTAThread]
    private static void Main()
    {
        try
        {
            // Mono hands an exception thrown by an event handler, such as Load, to ThreadException
            // instead of letting it leave Run; rethrown there, it reaches the catch below.
            Application.ThreadException += (sender, e) => ExceptionDispatchInfo.Capture(e.Exception).Throw();
            Application.Run(new CurrencyConverterForm());
        }
        catch (Exception ex)
        {
            // ToString keeps the stack trace in the log, while the message box shows only the
            // message.
            log.Fatal(ex.ToString());
            MessageBox.Show(ex.Message, AppStrings.GetNotFoundText());
        }
    }
}
