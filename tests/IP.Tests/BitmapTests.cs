/*
 * Checks that three-stripe bitmaps, read from PNG, JPEG, BMP and indexed PNG files or passed in
 * memory through the option, come out as grays 0, 128 and 255 after a LINEAR or LINEAR2PERCENT
 * stretch, and that GetImage refuses a .tif file and a missing file with set messages.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ip;
using Xunit;
using static ip.ImageProcessingOption;

namespace IP.Tests;

public class BitmapTests
{
    /// <summary>
    /// Each channel rises by 30 from stripe to stripe, so a stretch maps the first stripe to 0, the
    /// last to 255 and the middle to 127.5, expected as 128; each stripe is a third of the pixels,
    /// so the 2 percent cuts fall inside the outer stripes and change nothing.
    /// </summary>
    private static readonly Color[] Stripes = { Color.FromArgb(10, 20, 30), Color.FromArgb(40, 50, 60), Color.FromArgb(70, 80, 90) };

    /// <summary>Three vertical stripes of 16 x 16 pixels, so that even a JPEG keeps their colours.</summary>
    private static Bitmap StripedBitmap(PixelFormat format)
    {
        var bitmap = new Bitmap(48, 16, format);
        if (format == PixelFormat.Format8bppIndexed)
        {
            // One palette entry a stripe.
            var palette = bitmap.Palette;
            // Palette entries 0 to 2 take the stripe colours; each pixel byte written below is x /
            // 16, the index of its stripe.
            Stripes.CopyTo(palette.Entries, 0);
            bitmap.Palette = palette;
            // SetPixel does not work on an indexed format, so the index bytes are written through
            // LockBits, row y starting at Scan0 + y * Stride.
            var bits = bitmap.LockBits(new Rectangle(0, 0, 48, 16), ImageLockMode.WriteOnly, format);
            for (var y = 0; y < 16; y++)
                Marshal.Copy(Enumerable.Range(0, 48).Select(x => (byte)(x / 16)).ToArray(), 0, bits.Scan0 + y * bits.Stride, 48);
            bitmap.UnlockBits(bits);
            return bitmap;
        }
        for (var x = 0; x < 48; x++)
            for (var y = 0; y < 16; y++)
                bitmap.SetPixel(x, y, Stripes[x / 16]);
        return bitmap;
    }

    [Fact]
    public void BitmapFilesAndInMemoryBitmapsKeepTheirColours()
    {
        var folder = TestFiles.NewFolder();
        // Each entry gives the file name, the pixel format, the file format (null for an in-memory
        // bitmap) and the per-channel tolerance, 12 for the lossy JPEG.
        var images = new[]
        {
            ("rgb24.png", PixelFormat.Format24bppRgb, ImageFormat.Png, 0),
            ("argb32.png", PixelFormat.Format32bppArgb, ImageFormat.Png, 0),
            ("photo.jpg", PixelFormat.Format24bppRgb, ImageFormat.Jpeg, 12),
            ("plain.bmp", PixelFormat.Format32bppRgb, ImageFormat.Bmp, 0),
            ("indexed.png", PixelFormat.Format8bppIndexed, ImageFormat.Png, 0),
            ("", PixelFormat.Format32bppArgb, null, 0),
            ("", PixelFormat.Format8bppIndexed, null, 0),
        };
        foreach (var (name, format, fileFormat, tolerance) in images)
        {
            foreach (var stretch in new[] { ImageStretchTypes.LINEAR, ImageStretchTypes.LINEAR2PERCENT })
            {
                GenericImage img;
                ImageProcessingOption option;
                if (fileFormat == null)
                {
                    option = new ImageProcessingOption(ImageProcessingOptionTypes.STRETCH, StripedBitmap(format));
                    img = PdsImgProcessFactory.GetImage(option);
                }
                else
                {
                    StripedBitmap(format).Save(Path.Combine(folder, name), fileFormat);
                    option = new ImageProcessingOption(ImageProcessingOptionTypes.STRETCH);
                    img = PdsImgProcessFactory.GetImage(Path.Combine(folder, name));
                }
                option.QuickSetParOfStretch(stretch);
                img.Process(option);

                var result = img.GetBitmap(option);
                // x = 8, 24 and 40 are the middles of the three stripes.
                foreach (var (x, gray) in new[] { (8, 0), (24, 128), (40, 255) })
                {
                    var pixel = result.GetPixel(x, 8);
                    Assert.All(new[] { pixel.R, pixel.G, pixel.B }, c => Assert.InRange(c, gray - tolerance, gray + tolerance));
                }
            }
        }
    }

    [Fact]
    public void FactoryRefusesOtherExtensionsAndMissingFiles()
    {
        var folder = TestFiles.NewFolder();
        var tiff = Path.Combine(folder, "scan.tif");
        File.WriteAllBytes(tiff, new byte[8]);
        Assert.Equal("The type of image is out of the capability of IP library. Please check! .tif",
            Assert.Throws<Exception>(() => PdsImgProcessFactory.GetImage(tiff)).Message);
        var missing = Path.Combine(folder, "missing.png");
        Assert.Equal("The file doesn't exist. Please check! " + missing,
            Assert.Throws<Exception>(() => PdsImgProcessFactory.GetImage(missing)).Message);
    }
}
