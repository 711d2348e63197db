using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using StedySoft.SenseSDK;

/// <summary>
/// The settings dialog: the cache lifetime in minutes and the interface language.
/// </summary>
public sealed class PreferencesForm : AppFormBase
{
    private SenseLabelControl _intervalLabel;
    private NumericUpDown _interval;
    private SenseLabelControl _cultureLabel;
    private SenseComboControl _culture;
    private SenseButtonControl _btnOk;

    public PreferencesForm()
    {
        var resources = new ComponentResourceManager(typeof(PreferencesForm));
        this.SuspendLayout();

        // _intervalLabel
        this._intervalLabel = new SenseLabelControl();
        this._intervalLabel.Location = new Point(8, 8);
        this._intervalLabel.Name = "_intervalLabel";
        this._intervalLabel.Size = new Size(224, 16);
        resources.ApplyResources(this._intervalLabel, this._intervalLabel.Name, CultureHelper.GetCultureInfo());

        // _interval
        this._interval = new NumericUpDown();
        this._interval.Location = new Point(8, 24);
        // The settings keep the lifetime in seconds in an int.
        this._interval.Maximum = int.MaxValue / 60;
        this._interval.Name = "_interval";
        this._interval.Size = new Size(224, 24);

        // _cultureLabel
        this._cultureLabel = new SenseLabelControl();
        this._cultureLabel.Location = new Point(8, 56);
        this._cultureLabel.Name = "_cultureLabel";
        this._cultureLabel.Size = new Size(224, 16);
        resources.ApplyResources(this._cultureLabel, this._cultureLabel.Name, CultureHelper.GetCultureInfo());

        // _culture: the cultures that the resources ship, each named in its own language.
        this._culture = new SenseComboControl();
        this._culture.Location = new Point(8, 72);
        this._culture.Name = "_culture";
        this._culture.Size = new Size(224, 24);
        this._culture.Items.Add(new SenseComboControl.Item("English", "en-US"));
        this._culture.Items.Add(new SenseComboControl.Item("Русский", "ru-RU"));
        this._culture.SelectedIndex = 0;

        // _btnOk closes the dialog.
        this._btnOk = new SenseButtonControl();
        this._btnOk.DialogResult = DialogResult.OK;
        this._btnOk.Location = new Point(160, 112);
        this._btnOk.Name = "_btnOk";
        this._btnOk.Size = new Size(72, 32);
        resources.ApplyResources(this._btnOk, this._btnOk.Name, CultureHelper.GetCultureInfo());

        resources.ApplyResources(this, "$this", CultureHelper.GetCultureInfo());
        this.Controls.Add(this._intervalLabel);
        this.Controls.Add(this._interval);
        this.Controls.Add(this._cultureLabel);
        this.Controls.Add(this._culture);
        this.Controls.Add(this._btnOk);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Sets the cache lifetime shown, in minutes.
    /// </summary>
    public void SetInterval(int minutes)
    {
        this._interval.Value = minutes;
    }

    public int GetInterval()
    {
        return System.Convert.ToInt32(this._interval.Value);
    }

    /// <summary>
    /// Selects the culture by name; a culture that the list lacks leaves English selected.
    /// </summary>
    public void SetCulture(string name)
    {
        this._culture.SelectedValue = name;
    }

    public string GetCulture()
    {
        return System.Convert.ToString(this._culture.SelectedValue, CultureInfo.InvariantCulture);
    }
}
