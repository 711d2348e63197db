using System;
using System.Drawing;
using System.Windows.Forms;
using PlatformAPI;
using AlphaMobileControls;
using StedySoft.SenseSDK;
using StedySoft.SenseSDK.DrawingCE;

public sealed class SwapButton : SenseButtonControl
{
    AlphaImage imageGo;				
	int imageWidth, imageHeight;

	public SwapButton()
	{
        // load the button image and read its size
        string imageString = Resolution.ScreenIsVGA ? VgaImageNames.GetVgaButtonImageName() : DefaultImageNames.GetButtonImageName();
        imageGo = AlphaImage.CreateFromResource(imageString);
        ImageInfo _imageInfo;
        imageGo.Image.GetImageInfo(out _imageInfo);
        imageWidth = Convert.ToInt32(_imageInfo.Width);
        imageHeight = Convert.ToInt32(_imageInfo.Height);
	}		

	protected override void OnPaint(PaintEventArgs pe)
	{
		// The base button is painted first so the image is drawn on top.
		base.OnPaint( pe );
		
		int calX,calY;			
		Rectangle rimg;
		Rectangle r = this.ClientRectangle;			
		// Centres within the control: width 101 and image 40 give (101-40)/2 = 30, and an
		// image wider than the control gives a negative offset.
		calX = (r.Width - imageWidth) / 2;
		calY = (r.Height - imageHeight) / 2;
		rimg = new Rectangle(calX,calY,imageWidth,imageHeight);
		imageGo.Draw(pe.Graphics,rimg);						
	}

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        imageGo.Dispose();
    }
}
