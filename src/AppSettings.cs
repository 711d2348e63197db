using System.Collections.Generic;

public sealed partial class AppSettings
{
    private Dictionary<string, ExchangeRate> rates;
    private string sourceCurrency;
    private string targetCurrency;
    private int refreshSeconds;
    private string serviceName;

    public AppSettings()
    {
        // Currencies start as empty strings, never null.
        this.SetSourceCurrency(string.Empty);
        this.SetTargetCurrency(string.Empty);
        // 43200 seconds is 12 hours.
        this.SetRefreshSeconds(43200);
        this.SetServiceName(StringResources.LookupString(1766455147));
        this.rates = new Dictionary<string, ExchangeRate>();
    }
}
