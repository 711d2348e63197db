using System.Collections.Generic;

public sealed partial class AppSettings
{
    private Dictionary<string, ExchangeRate> rates;
    private string sourceCurrency;
    private string targetCurrency;
    private int refreshSeconds;
    private string serviceName;
    // The neutral resources' language.
    private string cultureName = "en-US";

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

    /// <summary>
    /// Downloaded rates, keyed by ExchangeRateService.GetHashCode of their pair.
    /// </summary>
    public Dictionary<string, ExchangeRate> Cache
    {
        get { return this.rates; }
        set { this.rates = value; }
    }

    public string From
    {
        get { return this.sourceCurrency; }
        set { this.SetSourceCurrency(value); }
    }

    public string To
    {
        get { return this.targetCurrency; }
        set { this.SetTargetCurrency(value); }
    }

    /// <summary>
    /// How long a cached rate stays fresh, in minutes; the field holds seconds.
    /// </summary>
    public int CacheLiveTime
    {
        get { return this.refreshSeconds / 60; }
        set { this.SetRefreshSeconds(value * 60); }
    }

    /// <summary>
    /// The name of the interface culture.
    /// </summary>
    public string CultureInfo
    {
        get { return this.cultureName; }
        set { this.cultureName = value; }
    }

    public void SetSourceCurrency(string value)
    {
        this.sourceCurrency = value;
    }

    public void SetTargetCurrency(string value)
    {
        this.targetCurrency = value;
    }

    public void SetRefreshSeconds(int value)
    {
        this.refreshSeconds = value;
    }

    public void SetServiceName(string value)
    {
        this.serviceName = value;
    }
}
