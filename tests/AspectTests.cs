/*
 * Exercises the program's aspects by calling their advice directly on MethodExecutionArgs built
 * for the private Ordered method, then checks the exceptions thrown, the NLog lines written and
 * the cursor set. All tests share one in-memory NLog target, so the constructor clears it and each
 * test reads its own lines from index 0. That sharing relies on the assembly-wide setting in
 * FormTests.cs that stops tests running in parallel.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Mobile.CurrencyConverter.Aspects.Tracing;
using Mobile.CurrencyConverter.Aspects.UI;
using Mobile.CurrencyConverter.Aspects.Validation;
using NLog;
using NLog.Config;
using NLog.Targets;
using PostSharp.Aspects;
using Xunit;

/// <summary>
/// The aspects' advice, called as the weaver calls it, and the validators.
/// </summary>
public sealed class AspectTests
{
    /// <summary>
    /// Built once by the type initializer, so the rule is added to NLog's configuration only once
    /// for all tests.
    /// </summary>
    private static readonly MemoryTarget Log = Capture();

    public AspectTests()
    {
        Log.Logs.Clear();
    }

    [Fact]
    public void Validators_RejectWithTheirOwnExceptionAndMessage()
    {
        // The message is matched by prefix because ArgumentException appends the parameter name to
        // it.
        ArgumentNullException isNull = Assert.Throws<ArgumentNullException>(() => new NotNullAttribute().Validate("amount", null));
        Assert.Equal("amount", isNull.ParamName);
        Assert.StartsWith("Parameter[amount] can not be null!", isNull.Message);
        new NotNullAttribute().Validate("amount", 0);

        Assert.Throws<ArgumentException>(() => new NotEmptyAttribute().Validate("code", null));
        ArgumentException isEmpty = Assert.Throws<ArgumentException>(() => new NotEmptyAttribute().Validate("code", string.Empty));
        Assert.StartsWith("Parameter[code] can not be null or empty.", isEmpty.Message);
        new NotEmptyAttribute().Validate("code", "USD");
    }

    [Fact]
    public void ParameterValidation_RunsEachParametersValidatorsInAscendingOrder()
    {
        ParameterValidationAttribute aspect = new ParameterValidationAttribute();

        // Here amount passes and code is null. NotNull has Order 0 and runs before NotEmpty, so
        // the exact type ArgumentNullException is thrown, which Assert.Throws tells apart from its
        // base ArgumentException.
        ArgumentNullException ex = Assert.Throws<ArgumentNullException>(() => aspect.OnEntry(Args("Ordered", "USD", null)));
        Assert.Equal("code", ex.ParamName);
        aspect.OnEntry(Args("Ordered", "USD", "EUR"));
        // With code valid, only the empty amount can fail, giving ArgumentException from NotEmpty.
        Assert.Throws<ArgumentException>(() => aspect.OnEntry(Args("Ordered", string.Empty, "EUR")));
    }

    [Fact]
    public void DebugLog_WritesEntryWithParametersSuccessAndException_AtDebug()
    {
        DebugLogAttribute aspect = new DebugLogAttribute();
        aspect.RuntimeInitialize(Method("Ordered"));
        MethodExecutionArgs args = Args("Ordered", "USD", null);
        args.ReturnValue = 5;
        args.Exception = new DivideByZeroException();

        // These three advice calls write three lines, read below at indices 0, 1 and 2; the null
        // code argument shows as NULL.
        aspect.OnEntry(args);
        aspect.OnSuccess(args);
        aspect.OnException(args);

        Assert.All(Log.Logs, line => Assert.StartsWith("Debug|", line));
        Assert.Contains("-----ENTERING AspectTests.Ordered-----", Log.Logs[0]);
        Assert.Contains("PARAM amount = USD", Log.Logs[0]);
        Assert.Contains("PARAM code = NULL", Log.Logs[0]);
        Assert.Contains("RETURN = 5", Log.Logs[1]);
        Assert.Contains("EX TYPE = DivideByZeroException", Log.Logs[2]);
    }

    [Fact]
    public void TraceLogWritesEntryAndExitAtTrace_ErrorLogWritesTheExceptionAtError()
    {
        TraceLogAttribute trace = new TraceLogAttribute();
        trace.RuntimeInitialize(Method("Ordered"));
        ErrorLogAttribute error = new ErrorLogAttribute();
        error.RuntimeInitialize(Method("Ordered"));
        MethodExecutionArgs args = Args("Ordered", "USD", "EUR");
        args.Exception = new InvalidOperationException("No rate");

        // Entry and exit are logged at Trace and the exception at Error, so the level prefix tells
        // the two aspects apart.
        trace.OnEntry(args);
        trace.OnExit(args);
        error.OnException(args);

        Assert.Equal("Trace|-----ENTERING AspectTests.Ordered-----", Log.Logs[0]);
        Assert.Equal("Trace|-----EXITING AspectTests.Ordered-----", Log.Logs[1]);
        Assert.StartsWith("Error|-----EXCEPTION AspectTests.Ordered-----", Log.Logs[2]);
        Assert.Contains("EX MSG = No rate", Log.Logs[2]);
    }

    [Fact]
    public void UIProcess_ShowsTheWaitCursorUntilExit()
    {
        UIProcessAttribute aspect = new UIProcessAttribute();
        MethodExecutionArgs args = Args("Ordered", "USD", "EUR");

        aspect.OnEntry(args);
        Assert.Same(Cursors.WaitCursor, Cursor.Current);
        aspect.OnExit(args);
        Assert.Same(Cursors.Default, Cursor.Current);
    }

    private static MemoryTarget Capture()
    {
        MemoryTarget target = new MemoryTarget { Layout = "${level}|${message}" };
        LoggingConfiguration config = LogManager.Configuration;
        // A rule for all levels lets Trace and Debug lines reach the target, and assigning the
        // configuration back makes NLog apply it.
        config.AddRuleForAllLevels(target);
        LogManager.Configuration = config;
        return target;
    }

    private static MethodInfo Method(string name)
    {
        // Ordered is private and static, so both flags are needed or GetMethod returns null.
        return typeof(AspectTests).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static);
    }

    private static MethodExecutionArgs Args(string name, params object[] arguments)
    {
        return new MethodExecutionArgs { Method = Method(name), Arguments = arguments };
    }

    /// <summary>
    /// Only the signature is used: the parameter names appear in messages and logs, and code's
    /// Order values run NotNull before NotEmpty.
    /// </summary>
    private static void Ordered([NotEmpty] string amount, [NotEmpty(Order = 1), NotNull(Order = 0)] string code)
    {
    }
}
