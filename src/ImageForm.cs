/*
 * Shows a logo image in a 24-pixel strip docked along the form's bottom. The constructor runs
 * InitializeComponent, then builds the panel and picture box, picks the VGA or default logo by
 * screen resolution, and adds both controls inside one suspended layout.
 */
using System.Drawing;
using System.Windows.Forms;
using StedySoft.SenseSDK.DrawingCE;
using AlphaMobileControls;
using Mobile.CurrencyConverter.Aspects.Validation;

public sealed class ImageForm : AppFormBase
{
    private AlphaPanel titlePanel;
    private AlphaPictureBox titleImageBox;
    private System.ComponentModel.IContainer components;

    public ImageForm()
    {
        this.InitializeComponent();
        this.SuspendLayout();

        #region titlePanel

        this.titlePanel = new AlphaPanel();
        this.titleImageBox = new AlphaPictureBox();

        // titlePanel
        this.titlePanel.BackColor = SenseColors.List_Background;
        // Docked to the bottom, the panel takes the form's width and keeps its 24-pixel height.
        this.titlePanel.Dock = DockStyle.Bottom;
        this.titlePanel.Name = "titlePanel";
        this.titlePanel.Size = new Size(200, 24);

        // load the title image and set the image
        string titleImageString = Resolution.ScreenIsVGA ? VgaImageNames.GetVgaLogoName() : DefaultImageNames.GetLogoName();
        AlphaImage titleImage = AlphaImage.CreateFromResource(titleImageString);
        Size _size;
        titleImage.Image.GetPhysicalDimension(out _size);

        // titleImageBox
        this.titleImageBox.Dock = DockStyle.Fill;
        this.titleImageBox.Image = titleImage;
        this.titleImageBox.Location = new Point(8, 8);
        this.titleImageBox.Name = "titleImageBox";

        #endregion

        // set graphics
        this.AutoScaleDimensions = new SizeF(96F, 96F);
        this.AutoScaleMode = AutoScaleMode.Dpi;

        // add controls
        this.titlePanel.Controls.Add(this.titleImageBox);
        this.Controls.Add(this.titlePanel);
        // Passing false leaves layout to the next normal pass instead of forcing it now.
        this.ResumeLayout(false);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// This runs after AppFormBase's own setup, so its Name and Text replace the base values.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();

        // Form properties
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.AutoScroll = true;
        this.ClientSize = new System.Drawing.Size(240, 294);
        this.Name = "BaseSplash";
        this.Text = "BaseSplash";
        this.ResumeLayout(false);
    }
}
