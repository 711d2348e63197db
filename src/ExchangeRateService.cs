using System;
using System.Web.Services.Protocols;
using Mobile.CurrencyConverter.CurrencyConvertorWS;

public sealed class ExchangeRateService
{
    /// <summary>
    /// The private constructor keeps other classes from creating instances.
    /// </summary>
    private ExchangeRateService()
    {
    }

    /// <summary>
    /// The cache key of a pair: "USD" and "EUR" give "USDEUR".
    /// </summary>
    public static string GetHashCode(string from, string to)
    {
        return string.Concat(from, to);
    }

    /// <summary>
    /// Asks the rate service for the pair's rate. A failure is thrown as InvalidOperationException
    /// (a WebException is one), with the reason in its message.
    /// </summary>
    public static ExchangeRate Convert(string from, string to)
    {
        Currency fromCurrency = (Currency)Enum.Parse(typeof(Currency), from);
        Currency toCurrency = (Currency)Enum.Parse(typeof(Currency), to);
        using (CurrencyConvertor proxy = new CurrencyConvertor())
        {
            try
            {
                IAsyncResult asyncResult = proxy.BeginConversionRate(fromCurrency, toCurrency, null, null);
                ExchangeRate result = new ExchangeRate();
                result.Converted = proxy.EndConversionRate(asyncResult);
                result.HashCode = GetHashCode(from, to);
                result.Asked = DateTime.Now;
                return result;
            }
            catch (SoapException ex)
            {
                throw new InvalidOperationException(ex.Message, ex);
            }
        }
    }
}
