/*
 * Checks amount parsing, how a converted rate is keyed by its ordered currency pair, and how
 * service failures surface, with each web request routed through the local endpoint of
 * FormTests.Service.
 */
using System;
using System.Net;
using Xunit;

/// <summary>
/// The rules beneath the conversion: amount parsing, the pair's key and the service's failures.
/// </summary>
public sealed class RulesTests
{
    public RulesTests()
    {
        WebRequest.DefaultWebProxy = new WebProxy("http://" + FormTests.Service.LocalEndpoint);
    }

    [Theory]
    [InlineData("100", true, 100)]
    [InlineData("12.5", true, 12.5)]
    [InlineData("", false, 0)]
    [InlineData(null, false, 0)]
    [InlineData("12,5 EUR", false, 0)]
    public void AmountParser_ReadsInvariantNumbersOnly(string text, bool parsed, double amount)
    {
        double result;
        Assert.Equal(parsed, AmountParser.TryParse(text, out result));
        // A failed parse must leave the result at 0.
        Assert.Equal(amount, result);
    }

    [Fact]
    public void Convert_KeysTheRateByThePairInItsOrder()
    {
        ExchangeRate rate = ExchangeRateService.Convert("EUR", "USD");

        Assert.Equal(ExchangeRateService.GetHashCode("EUR", "USD"), rate.HashCode);
        // Swapping the currencies must give a different key.
        Assert.NotEqual(ExchangeRateService.GetHashCode("USD", "EUR"), rate.HashCode);
        Assert.Equal(1.08, rate.Converted);
        Assert.True(rate.Asked > DateTime.Now.AddMinutes(-1));
    }

    [Fact]
    public void Convert_ReportsAFaultAndAnUnreachableServiceAsInvalidOperation()
    {
        InvalidOperationException fault = Assert.Throws<InvalidOperationException>(() => ExchangeRateService.Convert("XAU", "USD"));
        Assert.Contains("Unknown currency: XAU", fault.Message);

        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
        // WebException derives from InvalidOperationException, so ThrowsAny accepts it when port 1
        // refuses the connection.
        Assert.IsType<WebException>(Assert.ThrowsAny<InvalidOperationException>(() => ExchangeRateService.Convert("USD", "EUR")));
    }
}
