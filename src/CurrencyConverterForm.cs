#region

using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Mobile.CurrencyConverter.Aspects.UI;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE.SenseAPIs;

#endregion

/// <summary>
/// Главное окно
/// </summary>
public sealed class CurrencyConverterForm : AppFormBase
{
    /// <summary>
    /// Ресурс менеджер
    /// </summary>
    private readonly ComponentResourceManager _resources;

    /// <summary>
    /// Заголовок контрола.
    /// </summary>
    private SenseHeaderControl _header;

    /// <summary>
    /// Метка для ввода суммы
    /// </summary>
    private SenseLabelControl _tbAmountLabel;

    /// <summary>
    /// Поле ввода суммы
    /// </summary>
    private SenseTextboxControl _tbAmount;

    /// <summary>
    /// Метка источника конвертации
    /// </summary>
    private SenseLabelControl _cmbFromLabel;

    /// <summary>
    /// Источник конвертации
    /// </summary>
    private SenseComboControl _cmbFrom;

    /// <summary>
    /// Метка результата конвертации
    /// </summary>
    private SenseLabelControl _cmbToLabel;

    /// <summary>
    /// Результат конвертации
    /// </summary>
    private SenseComboControl _cmbTo;

    /// <summary>
    /// Кнопка смены валют местами
    /// </summary>
    private SwapButton _swapButton;

    /// <summary>
    /// Кнопка запуска конвертации
    /// </summary>
    private SenseButtonControl _btnConvert;

    /// <summary>
    /// Метка результата конвертации
    /// </summary>
    private SenseLabelControl _resultLabel;

    /// <summary>
    /// Метка результата конвертации
    /// </summary>
    private Label _result;

    /// <summary>
    /// Настройки приложения
    /// </summary>
    private AppSettings _settings;

    /// <summary>
    /// Компонеты
    /// </summary>
    private IContainer components;

    /// <summary>
    /// Главное меню
    /// </summary>
    private MainMenu _mainMenu;

    /// <summary>
    /// Меню работы с курсами
    /// </summary>
    private MenuItem _mniRates;

    /// <summary>
    /// Файл
    /// </summary>
    private MenuItem _mniFile;

    /// <summary>
    /// Настройки
    /// </summary>
    private MenuItem _mniSettings;

    /// <summary>
    /// Выход
    /// </summary>
    private MenuItem _mniExit;

    /// <summary>
    /// Обновить курсы
    /// </summary>
    private MenuItem _mniRefresh;

    /// <summary>
    /// О программе
    /// </summary>
    private MenuItem _mniAbout;

    /// <summary>
    /// Очистить кеш курсов
    /// </summary>
    private MenuItem _mniClear;

    /// <summary>
    /// Конструктор
    /// </summary>
    public CurrencyConverterForm()
    {
        // Must run first because it creates the menu items. The ApplyResources calls further down
        // would otherwise receive null items.
        this.InitializeComponent();

        this._resources = new ComponentResourceManager(this.GetType());

        this._settings = SettingsStore.GetSettings();

        // Set the culture before any ApplyResources call so that every text is loaded in the saved
        // language. This form applies the culture only here, in its constructor.
        CultureHelper.SetCultureInfo(new CultureInfo(this._settings.CultureInfo));
        #region Objects Settings

        // Layout is suspended while the controls are built and added, and resumed once at the end.
        // This avoids a relayout for each control.
        this.SuspendLayout();

        /*
         * Задаем вид и атрибуты корневых элементов
         * формы
         */

        // _header
        this._header = new SenseHeaderControl();
        this._header.Dock = DockStyle.Top;
        this._header.Name = "_header";
        this._resources.ApplyResources(this._header, this._header.Name, CultureHelper.GetCultureInfo());

        // _tbAmountLabel
        this._tbAmountLabel = new SenseLabelControl();
        this._tbAmountLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        this._tbAmountLabel.Location = new System.Drawing.Point(8, 32);
        this._tbAmountLabel.Name = "_tbAmountLabel";
        this._tbAmountLabel.Size = new System.Drawing.Size(200, 16);
        this._resources.ApplyResources(this._tbAmountLabel, this._tbAmountLabel.Name, CultureHelper.GetCultureInfo());

        // _tbAmount
        this._tbAmount = new SenseTextboxControl();
        this._tbAmount.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        this._tbAmount.Location = new System.Drawing.Point(8, 48);
        // Limits the amount text to 40 characters before it is parsed.
        this._tbAmount.MaxLength = 40;
        this._tbAmount.Name = "_tbAmount";
        this._tbAmount.Size = new System.Drawing.Size(224, 32);

        // _cmbFromLabel
        this._cmbFromLabel = new SenseLabelControl();
        this._cmbFromLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        this._cmbFromLabel.Location = new System.Drawing.Point(8, 80);
        this._cmbFromLabel.Name = "_cmbFromLabel";
        this._cmbFromLabel.Size = new System.Drawing.Size(200, 16);
        this._resources.ApplyResources(this._cmbFromLabel, this._cmbFromLabel.Name, CultureHelper.GetCultureInfo());

        // _cmbFrom
        this._cmbFrom = new SenseComboControl();
        this._cmbFrom.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        this._cmbFrom.Location = new System.Drawing.Point(8, 96);
        this._cmbFrom.Name = "_cmbFrom";
        this._cmbFrom.Size = new System.Drawing.Size(224, 32);

        // _cmbToLabel
        this._cmbToLabel = new SenseLabelControl();
        this._cmbToLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        this._cmbToLabel.Location = new System.Drawing.Point(8, 128);
        this._cmbToLabel.Name = "_cmbToLabel";
        this._cmbToLabel.Size = new System.Drawing.Size(200, 16);
        this._resources.ApplyResources(this._cmbToLabel, this._cmbToLabel.Name, CultureHelper.GetCultureInfo());

        // cmbTo
        this._cmbTo = new SenseComboControl();
        this._cmbTo.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
        this._cmbTo.Location = new System.Drawing.Point(8, 144);
        this._cmbTo.Name = "_cmbTo";
        this._cmbTo.Size = new System.Drawing.Size(224, 32);

        // _swapButton
        this._swapButton = new SwapButton();
        this._swapButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this._swapButton.Location = new System.Drawing.Point(124, 176);
        this._swapButton.Name = "_swapButton";
        this._swapButton.Size = new System.Drawing.Size(28, 28);
        this._swapButton.Click += this.NewSwapButton_Click;

        // _btnConvert
        this._btnConvert = new SenseButtonControl();
        this._btnConvert.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this._btnConvert.Location = new System.Drawing.Point(160, 176);
        this._btnConvert.Name = "_btnConvert";
        this._btnConvert.Size = new System.Drawing.Size(72, 32);
        this._btnConvert.Click += new System.EventHandler(this.NewConvertButton_Click);
        this._resources.ApplyResources(this._btnConvert, this._btnConvert.Name, CultureHelper.GetCultureInfo());

        // _resultLabel
        this._resultLabel = new SenseLabelControl();
        this._resultLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        this._resultLabel.Location = new System.Drawing.Point(8, 208);
        this._resultLabel.Name = "_resultLabel";
        this._resultLabel.Size = new System.Drawing.Size(200, 16);
        // The result label and value stay hidden until the first successful conversion.
        this._resultLabel.Visible = false;

        // _result
        this._result = new Label();
        this._result.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        // The result font is 1.5 times the Sense label font size, in bold. For example, a size of
        // 8 gives 12.
        this._result.Font = new System.Drawing.Font(
            SenseFont.Control.LabelFont.Name,
            System.Convert.ToSingle(SenseFont.Control.LabelFont.Size * 1.5),
            System.Drawing.FontStyle.Bold);
        this._result.Location = new System.Drawing.Point(8, 224);
        this._result.Name = "_result";
        this._result.Size = new System.Drawing.Size(224, 32);
        this._result.Visible = false;

        #endregion

        #region MainMenu

        // These calls reapply the menu texts in the chosen culture. InitializeComponent applied
        // them with the default culture.
        this._resources.ApplyResources(this._mniRates, "_mniRates", CultureHelper.GetCultureInfo());
        this._resources.ApplyResources(this._mniClear, "_mniClear", CultureHelper.GetCultureInfo());
        this._resources.ApplyResources(this._mniRefresh, "_mniRefresh", CultureHelper.GetCultureInfo());
        this._resources.ApplyResources(this._mniFile, "_mniFile", CultureHelper.GetCultureInfo());

        // _mniSettings
        this._resources.ApplyResources(this._mniSettings, "_mniSettings", CultureHelper.GetCultureInfo());

        // _mniAbout
        this._resources.ApplyResources(this._mniAbout, "_mniAbout", CultureHelper.GetCultureInfo());

        // _mniExit
        this._resources.ApplyResources(this._mniExit, "_mniExit", CultureHelper.GetCultureInfo());

        #endregion

        #region Form1 Settings

        // InitializeComponent applied the title with the default culture too.
        this._resources.ApplyResources(this, "$this", CultureHelper.GetCultureInfo());

        // Positions above are given at 96 DPI, and DPI scaling adapts them to the device screen.
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;

        // Добавляем элементы на форму
        this.Controls.Add(this._header);
        this.Controls.Add(this._tbAmountLabel);
        this.Controls.Add(this._tbAmount);
        this.Controls.Add(this._cmbFromLabel);
        this.Controls.Add(this._cmbFrom);
        this.Controls.Add(this._swapButton);
        this.Controls.Add(this._cmbToLabel);
        this.Controls.Add(this._cmbTo);
        this.Controls.Add(this._btnConvert);
        this.Controls.Add(this._resultLabel);
        this.Controls.Add(this._result);

        this.ResumeLayout(false);

        // Needs the textbox handle, so it comes after the controls are created and added to the
        // form.
        SIP.Enable(this._tbAmount.Handle);

        #endregion
    }

    #region private void Convert(boolean isCached)

    /// <summary>
    /// Конвертирует
    /// </summary>
    /// <param name="isCached">
    /// Пользовать имеющиеся в кеше курсы
    /// </param>
    [UIProcess]
    private void Convert(bool isCached)
    {
        double amount;

        #region Сумма

        // If the text does not parse, the user sees a message and nothing else changes. The
        // result, the cache and the settings stay as they were.
        if (!AmountParser.TryParse(this._tbAmount.Text, out amount))
        {
            SenseMessageBox.Show(
                this._resources.GetString("txtConvertAmountIsNotNumber", CultureHelper.GetCultureInfo()),
                AppStrings.GetTitleText(),
                SenseMessageBoxButtons.OK);

            return;
        }

        #endregion

        #region Источник и результат

        // Convert.ToString turns a null SelectedValue into an empty string, so the check below
        // also catches an empty selection.
        var from =
            System.Convert.ToString(
                this._cmbFrom.SelectedValue,
                CultureInfo.InvariantCulture);

        var to =
            System.Convert.ToString(
                this._cmbTo.SelectedValue,
                CultureInfo.InvariantCulture);

        if (string.IsNullOrEmpty(from) || string.IsNullOrEmpty(to))
        {
            SenseMessageBox.Show(
                this._resources.GetString("txtConvertFromSelectCurrency", CultureHelper.GetCultureInfo()),
                AppStrings.GetTitleText(),
                SenseMessageBoxButtons.OK);

            return;
        }

        #endregion

        /*
         * Если можно пользоваться имеющимися курсами и
         * курс в кеше еще свежий, то берем его из кеша
         */
        var key = ExchangeRateService.GetHashCode(from, to);
        ExchangeRate rate = null;
        // The key is computed the same way as rate.HashCode. This is what lets a downloaded
        // rate be found here on the next call.
        if (isCached && this._settings.Cache.ContainsKey(key))
        {
            var asked = this._settings.Cache[key].Asked;

            // An entry counts as fresh if it was asked within the last CacheLiveTime minutes.
            // Example: with 60 and Asked at 10:05, it is fresh at 11:00 (the limit is 10:00) and
            // stale at 11:06. With 0, only an entry asked at or after this moment qualifies, so in
            // practice it is downloaded again.
            if (asked >= DateTime.Now.AddMinutes(-this._settings.CacheLiveTime))
                rate = this._settings.Cache[key];
        }

        // This is null when isCached is false, when there is no entry for the key, or when the
        // entry is stale.
        if (rate == null)
        {
            // Only InvalidOperationException is caught and shown. Any other exception leaves this
            // method.
            try
            {
                // Скачиваем.
                rate = ExchangeRateService.Convert(from, to);

                /*
                 * Добавляем курс в кеш или обновляем существующий.
                 */
                if (!this._settings.Cache.ContainsKey(rate.HashCode))
                    this._settings.Cache.Add(rate.HashCode, rate);
                else
                    this._settings.Cache[rate.HashCode] = rate;
            }
            catch (InvalidOperationException ex)
            {
                // On failure the old cache entry, if any, stays in place, and nothing is saved.
                SenseMessageBox.Show(
                    ex.Message,
                    AppStrings.GetTitleText(),
                    SenseMessageBoxButtons.OK);

                return;
            }
        }

        // Invariant culture keeps the rate's number format the same whatever interface language is
        // chosen.
        this._resultLabel.Text = string.Format(
            CultureInfo.InvariantCulture,
            "{0} (#ECB {1})",
            this._resources.GetString("txtResultRateDateAreDowloaded", CultureHelper.GetCultureInfo()),
            rate.Converted);

        this._resultLabel.Visible = true;
        // Example: amount 100 with Converted 0.9 shows "100 {from} = 90 {to}". The numbers are
        // formatted with the invariant culture.
        this._result.Text = string.Format(
            CultureInfo.InvariantCulture,
            "{0} {1} = {2} {3}",
            amount,
            from,
            amount * rate.Converted,
            to);
        this._result.Visible = true;
        // The pair is remembered only after a successful conversion. An invalid amount or a failed
        // download keeps the previous pair.
        this._settings.From = from;
        this._settings.To = to;

        // This one save persists both the remembered pair and any cache entry added above.
        SettingsStore.SetSettings(this._settings);
    }

    #endregion

    #region Events

    /// <summary>
    /// Нажата кнопка конвертации
    /// </summary>
    /// <param name="@sender">
    /// Объект, вызвавший наше действие
    /// </param>
    /// <param name="e">
    /// Пустые аргументы конвертации
    /// </param>
    private void NewConvertButton_Click(object @sender, EventArgs e)
    {
        // Normal conversion may reuse a fresh cached rate.
        this.Convert(true);
    }

    /// <summary>
    /// На форму загружена
    /// </summary>
    /// <param name="@sender">
    /// Объект, вызвавший наше действие
    /// </param>
    /// <param name="e">
    /// Пустые аргументы конвертации
    /// </param>
    [UIProcess]
    private void Form1_Load(object @sender, EventArgs e)
    {
        #region combos

        // Both combos get the same items, sorted by Code, with HashCode as the value. The saved
        // From and To must therefore hold HashCode values for the selection to be restored.
        var list = CurrencyRepository.List();
        foreach (var currency in from c in list
                                 orderby c.Code
                                 select c)
        {
            this._cmbFrom.Items.Add(new SenseComboControl.Item(currency.ToString(), currency.HashCode));
            this._cmbTo.Items.Add(new SenseComboControl.Item(currency.ToString(), currency.HashCode));
        }

        // заполняем из сохраненных настроек
        this._cmbFrom.SelectedValue = this._settings.From;
        // If the saved value matches no item, the selection is left to the combo control.
        this._cmbTo.SelectedValue = this._settings.To;

        #endregion
    }

    /// <summary>
    /// Меняем источник и результат местами
    /// </summary>
    /// <param name="@sender">
    /// Объект, вызвавший наше действие
    /// </param>
    /// <param name="e">
    /// Пустые аргументы конвертации
    /// </param>
    [UIProcess]
    private void NewSwapButton_Click(object @sender, EventArgs e)
    {
        // Both values are read before either combo is changed. Otherwise the second read would see
        // the already swapped value.
        var oldFrom = System.Convert.ToString(
            this._cmbFrom.SelectedValue,
            CultureInfo.InvariantCulture);

        var oldTo = System.Convert.ToString(
            this._cmbTo.SelectedValue,
            CultureInfo.InvariantCulture);

        this._cmbFrom.SelectedValue = oldTo;
        this._cmbTo.SelectedValue = oldFrom;
    }

    /// <summary>
    /// Нажата кнопка обновления курсов без использования кеша
    /// </summary>
    /// <param name="@sender">
    /// Объект, вызвавший наше действие
    /// </param>
    /// <param name="e">
    /// Пустые аргументы конвертации
    /// </param>
    [UIProcess]
    private void mniRefresh_Click(object @sender, EventArgs e)
    {
        // Passing false skips the cache lookup and always downloads. The new rate then replaces
        // the cached entry.
        this.Convert(false);
    }

    /// <summary>
    /// Нажата кнопка очистки кеша курсов
    /// </summary>
    /// <param name="@sender">
    /// Объект, вызвавший наше действие
    /// </param>
    /// <param name="e">
    /// Пустые аргументы конвертации
    /// </param>
    [UIProcess]
    private void mniClear_Click(object @sender, EventArgs e)
    {
        // The clear is persisted immediately, so the emptied cache survives a restart.
        this._settings.Cache.Clear();

        SettingsStore.SetSettings(this._settings);
    }

    /// <summary>
    /// Показ окна "О программе"
    /// </summary>
    /// <param name="@sender">
    /// Объект, вызвавший наше действие
    /// </param>
    /// <param name="e">
    /// Пустые аргументы конвертации
    /// </param>
    [UIProcess]
    private void mniAbout_Click(object @sender, EventArgs e)
    {
        // `using` disposes the dialog after ShowDialog returns.
        using (var about = new ImageForm())
        {
            about.Owner = this;
            about.ShowDialog();
        }
    }

    /// <summary>
    /// Запуск окна настроек
    /// </summary>
    /// <param name="@sender">
    /// Объект, вызвавший наше действие
    /// </param>
    /// <param name="e">
    /// Пустые аргументы конвертации
    /// </param>
    private void mniSettings_Click(object @sender, EventArgs e)
    {
        using (var settings = new PreferencesForm())
        {
            // The dialog starts from the current lifetime and culture.
            settings.SetInterval(this._settings.CacheLiveTime);
            settings.SetCulture(this._settings.CultureInfo);

            settings.Owner = this;
            settings.ShowDialog();

            // The lifetime and culture are read back after the dialog closes, whatever the dialog
            // result. The new culture takes effect only when this form is constructed again.
            this._settings.CacheLiveTime = settings.GetInterval();
            this._settings.CultureInfo = settings.GetCulture();
        }

        // Saved outside the using block. The settings object is owned by this form, not by the
        // dialog.
        SettingsStore.SetSettings(this._settings);
    }

    /// <summary>
    /// Закрытие главного окна
    /// </summary>
    /// <param name="@sender">
    /// Объект, вызвавший наше действие
    /// </param>
    /// <param name="e">
    /// Пустые аргументы конвертации
    /// </param>
    [UIProcess]
    private void mniExit_Click(object @sender, EventArgs e)
    {
        // Saved before exit, so in-memory changes such as cache entries are not lost.
        SettingsStore.SetSettings(this._settings);

        // The combos are disposed explicitly before the application exits.
        this._cmbFrom.Dispose();
        this._cmbTo.Dispose();

        Application.Exit();
    }

    #endregion

    /// <summary>
    /// Dispose the form
    /// </summary>
    /// <param name="disposing">
    /// True - для деструктора
    /// </param>
    protected override void Dispose(bool disposing)
    {
        // The components container is disposed only on an explicit Dispose call, not from a
        // finalizer.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support 
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(CurrencyConverterForm));
        this._mainMenu = new MainMenu();
        this._mniRates = new MenuItem();
        this._mniClear = new MenuItem();
        this._mniRefresh = new MenuItem();
        this._mniFile = new MenuItem();
        this._mniSettings = new MenuItem();
        this._mniAbout = new MenuItem();
        this._mniExit = new MenuItem();
        this.SuspendLayout();
        // 
        // mainMenu
        // 
        this._mainMenu.MenuItems.Add(this._mniRates);
        this._mainMenu.MenuItems.Add(this._mniFile);
        // 
        // mniRates
        // 
        this._mniRates.MenuItems.Add(this._mniRefresh);
        this._mniRates.MenuItems.Add(this._mniClear);
        resources.ApplyResources(this._mniRates, "_mniRates");
        // 
        // mniClear
        // 
        resources.ApplyResources(this._mniClear, "_mniClear");
        this._mniClear.Click += new System.EventHandler(this.mniClear_Click);
        // 
        // mniRefresh
        // 
        resources.ApplyResources(this._mniRefresh, "_mniRefresh");
        this._mniRefresh.Click += new System.EventHandler(this.mniRefresh_Click);
        // 
        // mniFile
        // 
        this._mniFile.MenuItems.Add(this._mniSettings);
        this._mniFile.MenuItems.Add(this._mniAbout);
        this._mniFile.MenuItems.Add(this._mniExit);
        resources.ApplyResources(this._mniFile, "_mniFile");
        // 
        // mniSettings
        // 
        resources.ApplyResources(this._mniSettings, "_mniSettings");
        this._mniSettings.Click += new System.EventHandler(this.mniSettings_Click);
        // 
        // mniAbout
        // 
        resources.ApplyResources(this._mniAbout, "_mniAbout");
        this._mniAbout.Click += new System.EventHandler(this.mniAbout_Click);
        // 
        // mniExit
        // 
        resources.ApplyResources(this._mniExit, "_mniExit");
        this._mniExit.Click += new System.EventHandler(this.mniExit_Click);
        // 
        // Form1
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        resources.ApplyResources(this, "$this");
        this.Menu = this._mainMenu;
        this.Name = "Form1";
        this.Load += new System.EventHandler(this.Form1_Load);
        this.ResumeLayout(false);
    }

    #endregion
}
