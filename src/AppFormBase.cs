using System.Drawing;
using System.Windows.Forms;
using Mobile.CurrencyConverter.Aspects.Validation;
using StedySoft.SenseSDK.DrawingCE;
using Mobile.CurrencyConverter.Aspects.UI;

public class AppFormBase : Form, IPaintControl
{
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Initializes as new instance of the AppFormBase class.
    /// </summary>
    public AppFormBase()
        : base()
    {
        this.InitializeComponent();
        // BackColor is applied on Load, so a colour set in a derived constructor is overwritten
        // when the form loads.
        this.Load += this.InitializeGraphics;
    }

    #region IPaintControl

    /// <summary>
    /// This handler is used by the PaintNotifyAspect objects to detect when a graphics
    /// related message (WM_PAINT, WM_ERASEBKGND) is received so that format specific
    /// calculations can be done.
    /// </summary>
    /// <param name="args">Graphics.</param>
    [ParameterValidation]
    public void InvokePaint(PaintEventArgs args)
    {
        // Exposes the protected OnPaint so the paint aspects can call it from outside the form.
        this.OnPaint(args);
    }

    /// <summary>
    /// This handler is used by the PaintNotifyAspect objects to detect when background
    /// paint message is received so that strech back colors can be set.
    /// </summary>
    /// <param name="args">Graphics.</param>
    [ParameterValidation]
    public void InvokePaintBackground(PaintEventArgs args)
    {
        // Exposes the protected OnPaintBackground for the paint aspects in the same way.
        this.OnPaintBackground(args);
    }

    #endregion

    /// <summary>
    /// This method is used to set the default back color of the form.
    /// </summary>         
    [UIProcess]
    private void InitializeGraphics(object sender, System.EventArgs e)
    {
        // Change background color of form(all descendant normal form inherited from AppFormBase).         
        this.BackColor = SenseColors.List_Background;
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
    /// The 240x294 client size is scaled by DPI; at 192 DPI it becomes 480x588.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();

        // Form properties
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.AutoScroll = true;
        this.ClientSize = new System.Drawing.Size(240, 294);
        this.Name = StringResources.LookupString(1766455018);
        this.Text = StringResources.LookupString(1766455018);
        this.ResumeLayout(false);
    }
}
