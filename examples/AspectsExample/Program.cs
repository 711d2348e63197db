/*
 * Runs the private Share method through four boundary aspects and one exception aspect by hand,
 * and prints what each call returned or threw. Run drives one boundary aspect through a call, and
 * Invoke unwraps reflection's wrapper so aspects and callers see the body's own exception. Main
 * flushes NLog before printing the log path, so pending entries are written first.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Mobile.CurrencyConverter.Aspects.Tracing;
using Mobile.CurrencyConverter.Aspects.UI;
using Mobile.CurrencyConverter.Aspects.Validation;
using NLog;
using PostSharp.Aspects;

/// <summary>
/// Does the aspect weaver's part for one method of its own: creates the aspect, initializes it with
/// the method, then calls OnEntry, the method, OnSuccess or OnException, and OnExit with the
/// method's real arguments. The tracing aspects write to the log file beside this exe.
/// </summary>
internal static class Program
{
    /// <summary>
    /// Looked up by name with NonPublic and Static because Share is private and static; every run
    /// initializes its aspect with this one MethodInfo.
    /// </summary>
    private static readonly MethodInfo ShareMethod = typeof(Program).GetMethod("Share", BindingFlags.NonPublic | BindingFlags.Static);

    private static void Main()
    {
        // 100 split among 4 people returns "25 EUR".
        Run("DebugLog, success", new DebugLogAttribute(), "EUR", 100, 4);
        // With no validation aspect, the body's unboxing of a null amount throws, and Run prints
        // that exception.
        Run("DebugLog, a null argument", new DebugLogAttribute(), "EUR", null, 4);
        Run("TraceLog", new TraceLogAttribute(), "EUR", 100, 2);
        Run("UIProcess", new UIProcessAttribute(), "EUR", 100, 5);
        Console.WriteLine("UIProcess, cursor after the call: {0}", Cursor.Current == Cursors.Default ? "default" : "other");
        Run("ParameterValidation, good call", new ParameterValidationAttribute(), "EUR", 100, 4);
        Run("ParameterValidation, null amount", new ParameterValidationAttribute(), "EUR", null, 4);
        Run("ParameterValidation, empty currency", new ParameterValidationAttribute(), string.Empty, 100, 4);

        // ErrorLog is an exception aspect: the weaver wraps the body in a try block alone.
        ErrorLogAttribute errorLog = new ErrorLogAttribute();
        errorLog.RuntimeInitialize(ShareMethod);
        // People is 0, so 100 / 0 throws DivideByZeroException in the body.
        MethodExecutionArgs args = new MethodExecutionArgs { Method = ShareMethod, Arguments = new object[] { "EUR", 100, 0 } };
        try
        {
            try
            {
                Invoke(args);
            }
            catch (Exception ex)
            {
                args.Exception = ex;
                errorLog.OnException(args);
                // Rethrowing after OnException lets the outer catch show that the exception still
                // reaches the caller.
                throw;
            }
        }
        catch (DivideByZeroException ex)
        {
            Console.WriteLine("ErrorLog: the caller still got {0}", ex.GetType().Name);
        }

        LogManager.Flush();
        Console.WriteLine("Log: {0}", AppDomain.CurrentDomain.BaseDirectory + "CurrencyConverter.log");
    }

    private static void Run(string title, OnMethodBoundaryAspect aspect, params object[] arguments)
    {
        aspect.RuntimeInitialize(ShareMethod);
        MethodExecutionArgs args = new MethodExecutionArgs { Method = ShareMethod, Arguments = arguments };
        try
        {
            aspect.OnEntry(args);
            try
            {
                // ReturnValue is stored before OnSuccess so the aspect can read the result.
                args.ReturnValue = Invoke(args);
                aspect.OnSuccess(args);
            }
            catch (Exception ex)
            {
                args.Exception = ex;
                aspect.OnException(args);
                // After this rethrow, the finally block runs OnExit, and the outer catch prints
                // the exception.
                throw;
            }
            finally
            {
                aspect.OnExit(args);
            }
            Console.WriteLine("{0}: returned {1}", title, args.ReturnValue);
        }
        catch (Exception ex)
        {
            Console.WriteLine("{0}: {1}: {2}", title, ex.GetType().Name, ex.Message);
        }
    }

    private static object Invoke(MethodExecutionArgs args)
    {
        try
        {
            return args.Method.Invoke(null, args.Arguments);
        }
        catch (TargetInvocationException ex)
        {
            // Rethrows the body's exception with its original stack trace instead of the
            // TargetInvocationException.
            ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            // The compiler cannot tell that Throw never returns, so this line gives the path an
            // ending.
            throw;
        }
    }

    /// <summary>
    /// The woven method: each person's share of the amount.
    /// </summary>
    private static string Share([NotEmpty] string currency, [NotNull] object amount, int people)
    {
        Console.WriteLine("  in the body, wait cursor: {0}", Cursor.Current == Cursors.WaitCursor);
        // Amount must hold a boxed int, and the integer division truncates: 100 shared by 3 gives
        // "33 EUR".
        return string.Format(CultureInfo.InvariantCulture, "{0} {1}", (int)amount / people, currency);
    }
}
