/*
 * Drives the main window as a user would. Each test seeds the settings file through SettingsStore,
 * opens CurrencyConverterForm, sets controls or clicks buttons and menu items, then checks the
 * shown text and the saved settings. Rates come from one RateService started on a free loopback
 * port and reached as every web request's proxy. Tests run one at a time, by the assembly
 * attribute below, because they share that service, the default proxy and the settings file. Modal
 * dialogs are handled by WhenOpen, which must be armed before the click that opens them.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using StedySoft.SenseSDK;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The main window's jobs, run as a user runs them: the form built as Main builds it, its buttons
/// and menu items clicked, against the rate service stand-in on a loopback port.
/// </summary>
public sealed class FormTests : IDisposable
{
    /// <summary>
    /// Port 0 lets the system pick a free port; the static field starts one server for all tests of
    /// the class.
    /// </summary>
    internal static readonly TcpListener Service = RateService.Start(0);

    private CurrencyConverterForm form;

    public FormTests()
    {
        // Set for each test so that every request the form makes goes to RateService, which
        // answers from the SOAP body whatever the address.
        WebRequest.DefaultWebProxy = new WebProxy("http://" + Service.LocalEndpoint);
        // Each test starts without a settings file unless it saves one; File.Delete does not fail
        // when the file is missing.
        File.Delete(CultureHelper.GetSettingsFilePath());
    }

    public void Dispose()
    {
        if (this.form != null)
        {
            this.form.Dispose();
        }
    }

    [Fact]
    public void Start_FillsBothListsSortedByCode_AndSelectsTheSavedPair()
    {
        this.Save("EUR", "USD");
        this.Open();

        SenseComboControl from = this.Combo("_cmbFrom");
        Assert.Equal(12, from.Items.Count);
        Assert.Equal("AUD - Australian Dollar", from.Items[0].ToString());
        Assert.Equal("USD - US Dollar", from.Items[11].ToString());
        Assert.Equal(12, this.Combo("_cmbTo").Items.Count);
        Assert.Equal("EUR", from.SelectedValue);
        Assert.Equal("USD", this.Combo("_cmbTo").SelectedValue);
    }

    [Fact]
    public void Convert_ShowsTheResultAndSavesThePairAndTheRate()
    {
        this.Open();
        this.Control("_tbAmount").Text = "100";
        this.Combo("_cmbFrom").SelectedValue = "USD";
        this.Combo("_cmbTo").SelectedValue = "EUR";

        ((Button)this.Control("_btnConvert")).PerformClick();

        // RateService gives 1.0 / 1.08 = 0.925925..., rounded to 0.9259, so 100 USD shows as 92.59
        // EUR.
        Assert.Equal("100 USD = 92.59 EUR", this.Control("_result").Text);
        Assert.True(this.Control("_resultLabel").Visible);
        AppSettings saved = SettingsStore.GetSettings();
        Assert.Equal("USD", saved.From);
        Assert.Equal("EUR", saved.To);
        // The cached rate is looked up under the key that ExchangeRateService builds for the pair.
        Assert.Equal(0.9259, saved.Cache[ExchangeRateService.GetHashCode("USD", "EUR")].Converted);
    }

    [Fact]
    public void Convert_UsesAFreshCachedRate_AndAsksAgainForAStaleOne()
    {
        // A rate of 2 asked 5 minutes ago is within the default lifetime of 720 minutes, so it is
        // used: 100 × 2 = 200.
        this.SaveCachedRate(2, DateTime.Now.AddMinutes(-5));
        this.Open();
        this.ConvertClick();
        Assert.Equal("100 USD = 200 EUR", this.Control("_result").Text);

        this.form.Dispose();
        // 13 hours is 780 minutes, past 720, so the form asks the service and shows the live
        // 92.59.
        this.SaveCachedRate(2, DateTime.Now.AddHours(-13));
        this.Open();
        this.ConvertClick();
        Assert.Equal("100 USD = 92.59 EUR", this.Control("_result").Text);
    }

    [Fact]
    public void RefreshRates_AsksTheServiceAndReplacesTheCachedRate()
    {
        this.SaveCachedRate(2, DateTime.Now);
        this.Open();
        this.Control("_tbAmount").Text = "100";

        this.form.Menu.MenuItems[0].MenuItems[0].PerformClick();

        Assert.Equal("100 USD = 92.59 EUR", this.Control("_result").Text);
        Assert.Equal(0.9259, SettingsStore.GetSettings().Cache["USDEUR"].Converted);
    }

    [Fact]
    public void ClearCache_EmptiesTheSavedCache()
    {
        this.SaveCachedRate(2, DateTime.Now);
        this.Open();

        this.form.Menu.MenuItems[0].MenuItems[1].PerformClick();

        Assert.Empty(SettingsStore.GetSettings().Cache);
    }

    [Fact]
    public void Swap_ExchangesFromAndTo()
    {
        this.Save("USD", "EUR");
        this.Open();

        ((Button)this.Control("_swapButton")).PerformClick();

        Assert.Equal("EUR", this.Combo("_cmbFrom").SelectedValue);
        Assert.Equal("USD", this.Combo("_cmbTo").SelectedValue);
    }

    [Fact]
    public void Settings_ShowsTheCurrentValues_AndTheNewLifetimeGovernsTheCacheAtOnce()
    {
        this.SaveCachedRate(2, DateTime.Now.AddMinutes(-5));
        this.Open();
        int shownInterval = -1;
        string shownCulture = null;
        // This is armed before the click because the dialog is modal: PerformClick returns only
        // after it closes, and the timer acts on it meanwhile.
        this.WhenOpen<PreferencesForm>(dialog =>
        {
            shownInterval = dialog.GetInterval();
            shownCulture = dialog.GetCulture();
            dialog.SetInterval(1);
            dialog.SetCulture("ru-RU");
        });

        this.form.Menu.MenuItems[1].MenuItems[0].PerformClick();

        Assert.Equal(720, shownInterval);
        Assert.Equal("en-US", shownCulture);
        AppSettings saved = SettingsStore.GetSettings();
        Assert.Equal(1, saved.CacheLiveTime);
        Assert.Equal("USD", saved.From);
        Assert.Equal("ru-RU", saved.CultureInfo);
        // With a lifetime of 1 minute, the 5-minute-old rate is already stale, so the live rate is
        // shown.
        this.ConvertClick();
        Assert.Equal("100 USD = 92.59 EUR", this.Control("_result").Text);
    }

    [Theory]
    [InlineData("ru-RU", "Конвертер валют", "Перевести", "Файл", "Выход")]
    [InlineData("en-US", "Currency Converter", "Convert", "File", "Exit")]
    public void Language_TheSavedCultureGivesTheTexts(string culture, string title, string convert, string file, string exit)
    {
        AppSettings settings = new AppSettings();
        settings.CultureInfo = culture;
        SettingsStore.SetSettings(settings);
        this.Open();

        Assert.Equal(title, this.form.Text);
        Assert.Equal(convert, this.Control("_btnConvert").Text);
        Assert.Equal(file, this.form.Menu.MenuItems[1].Text);
        Assert.Equal(exit, this.form.Menu.MenuItems[1].MenuItems[2].Text);
    }

    [Fact]
    public void About_OpensOverTheMainWindowWithTheLogo()
    {
        this.Open();
        Form owner = null;
        Control logo = null;
        this.WhenOpen<ImageForm>(about =>
        {
            owner = about.Owner;
            logo = about.Controls.Find("titleImageBox", true).Single();
        });

        this.form.Menu.MenuItems[1].MenuItems[1].PerformClick();

        // The About form is owned by the main window, and closing it leaves the main window open.
        Assert.Same(this.form, owner);
        Assert.NotNull(((AlphaMobileControls.AlphaPictureBox)logo).Image);
        Assert.False(this.form.IsDisposed);
    }

    [Fact]
    public void Exit_SavesTheSettingsAndEndsTheProgram()
    {
        this.Save("GBP", "JPY");

        // Run as Main runs it, on a thread of its own, which Application.Exit ends.
        Thread thread = new Thread(() =>
        {
            CurrencyConverterForm exiting = new CurrencyConverterForm();
            exiting.Shown += (sender, e) =>
            {
                // The file is deleted after the form has loaded its settings, so its existence
                // afterwards shows that Exit wrote it.
                File.Delete(CultureHelper.GetSettingsFilePath());
                exiting.Menu.MenuItems[1].MenuItems[2].PerformClick();
            };
            // Application.Run gives the form its own message loop, which the Exit item ends; Join
            // then waits up to 10 seconds for that.
            Application.Run(exiting);
        });
        thread.Start();

        Assert.True(thread.Join(10000));

        Assert.True(File.Exists(CultureHelper.GetSettingsFilePath()));
        Assert.Equal("JPY", SettingsStore.GetSettings().To);
    }

    private void Open()
    {
        this.form = new CurrencyConverterForm();
        this.form.Show();
    }

    private Control Control(string name)
    {
        return this.form.Controls[name];
    }

    private SenseComboControl Combo(string name)
    {
        return (SenseComboControl)this.Control(name);
    }

    private void ConvertClick()
    {
        this.Control("_tbAmount").Text = "100";
        ((Button)this.Control("_btnConvert")).PerformClick();
    }

    private void Save(string from, string to)
    {
        AppSettings settings = new AppSettings();
        settings.From = from;
        settings.To = to;
        SettingsStore.SetSettings(settings);
    }

    private void SaveCachedRate(double rate, DateTime asked)
    {
        AppSettings settings = new AppSettings();
        settings.From = "USD";
        settings.To = "EUR";
        // Stored under USDEUR for the pair above; Asked sets the rate's age, which decides whether
        // it is still fresh.
        settings.Cache.Add("USDEUR", new ExchangeRate { HashCode = "USDEUR", Converted = rate, Asked = asked });
        SettingsStore.SetSettings(settings);
    }

    /// <summary>
    /// Acts on the dialog of type T once the click has opened it, then closes it.
    /// </summary>
    private void WhenOpen<T>(Action<T> act)
        where T : Form
    {
        // A Windows Forms timer ticks on the UI thread, also inside a modal dialog's message loop,
        // polling every 100 ms.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 100;
        timer.Tick += (sender, e) =>
        {
            T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
            if (dialog != null)
            {
                // Disposed first so that no later tick finds the same dialog again while act runs
                // or before it closes.
                timer.Dispose();
                act(dialog);
                // Closing the dialog ends its modal loop, so the click that opened it returns.
                dialog.Close();
            }
        };
        timer.Start();
    }
}
