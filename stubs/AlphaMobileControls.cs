// Stand-in for the AlphaMobileControls library and its PlatformAPI imaging types: only the members
// that the program calls, over System.Drawing and the real WinForms controls.
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using PlatformAPI;

namespace AlphaMobileControls
{
    /// <summary>
    /// An image loaded from the program's embedded resources.
    /// </summary>
    public sealed class AlphaImage : IImage, IDisposable
    {
        private readonly Bitmap bitmap;

        private AlphaImage(Bitmap bitmap)
        {
            this.bitmap = bitmap;
        }

        /// <summary>
        /// Loads the image embedded in the calling assembly under the manifest name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AlphaImage CreateFromResource(string name)
        {
            Stream stream = Assembly.GetCallingAssembly().GetManifestResourceStream(name);
            if (stream == null)
            {
                throw new FileNotFoundException(name);
            }
            using (stream)
            {
                return new AlphaImage(new Bitmap(stream));
            }
        }

        public IImage Image
        {
            get { return this; }
        }

        internal Bitmap Bitmap
        {
            get { return this.bitmap; }
        }

        public void GetImageInfo(out ImageInfo info)
        {
            info = new ImageInfo();
            info.Width = (uint)this.bitmap.Width;
            info.Height = (uint)this.bitmap.Height;
        }

        public void GetPhysicalDimension(out Size size)
        {
            size = this.bitmap.Size;
        }

        public void Draw(Graphics graphics, Rectangle rectangle)
        {
            graphics.DrawImage(this.bitmap, rectangle);
        }

        public void Dispose()
        {
            this.bitmap.Dispose();
        }
    }

    public class AlphaPanel : Panel
    {
    }

    public class AlphaPictureBox : PictureBox
    {
        private AlphaImage image;

        public new AlphaImage Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
                base.Image = value == null ? null : value.Bitmap;
            }
        }
    }
}

namespace PlatformAPI
{
    /// <summary>
    /// The device imaging API's image.
    /// </summary>
    public interface IImage
    {
        void GetImageInfo(out ImageInfo info);

        void GetPhysicalDimension(out Size size);
    }

    public struct ImageInfo
    {
        public uint Width;
        public uint Height;
    }
}
