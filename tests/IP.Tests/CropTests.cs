/*
 * Runs CROP options over a 10 x 10 ramp, held either as an in-memory STRETCH image of byte, double
 * or float values or as a three-band PDS3 file. It compares one bitmap channel with grays rebuilt
 * from the crop window's own minimum and maximum. A second test checks that an origin outside the
 * image is refused.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using ip;
using Xunit;
using static ip.ImageProcessingOption;

namespace IP.Tests;

public class CropTests
{
    /// <summary>A 10 x 10 image whose pixel at (x, y) holds 10 y + x.</summary>
    private static readonly double[] Ramp = Enumerable.Range(0, 100).Select(v => (double)v).ToArray();

    /// <summary>
    /// Expected linear stretch: v at or below min gives 0, at or above max gives 255, and anything
    /// between gives (v - min) * 255 / (max - min), rounded by Convert.ToByte. For example, min 32,
    /// max 75 and v 50 give 4590 / 43 ≈ 106.7, so 107.
    /// </summary>
    private static byte Linear(double v, double min, double max)
    {
        var slope = 255 / (max - min);
        return v <= min ? (byte)0 : v >= max ? (byte)255 : Convert.ToByte(v * slope - slope * min);
    }

    private static ImageProcessingOption CropOption(int x, int y, int width, int height, ImageStretchTypes? type = null, float low = 0, float high = 0)
    {
        var option = new ImageProcessingOption(ImageProcessingOptionTypes.CROP);
        if (type.HasValue)
            option.SetParOfStretchByPercentForCrop(type.Value, low, high, 0, 255);
        option.SetCropExtentBy1P(x, y, width, height);
        return option;
    }

    private static int[,] Channel(Bitmap bitmap, Func<Color, byte> channel)
    {
        var values = new int[bitmap.Height, bitmap.Width];
        for (var y = 0; y < bitmap.Height; y++)
            for (var x = 0; x < bitmap.Width; x++)
                values[y, x] = channel(bitmap.GetPixel(x, y));
        return values;
    }

    /// <summary>
    /// Cell (x, y) of the window reads the ramp value 10 (y0 + y) + x0 + x, maps it through value
    /// and then through Linear.
    /// </summary>
    private static int[,] Expected(int x0, int y0, int width, int height, Func<double, double> value, double min, double max)
    {
        var values = new int[height, width];
        for (var y = 0; y < height; y++)
            for (var x = 0; x < width; x++)
                values[y, x] = Linear(value(10 * (y0 + y) + x0 + x), min, max);
        return values;
    }

    [Fact]
    public void CropsToTheBoxAndStretchesIt()
    {
        // Each case holds the option, the window it should yield and that window's value range.
        // The 6, 7, 10, 10 box is cut at the image edge to 4 x 3, with range 76..99. Rows 0..4
        // hold 0..49, so a 2 % cut drops one value at each end (1..48), and cuts of 10 % and 20 %
        // drop 5 and 10 values (5..39).
        var cases = new (ImageProcessingOption Option, int X, int Y, int Width, int Height, double Min, double Max)[]
        {
            (CropOption(2, 3, 4, 5), 2, 3, 4, 5, 32, 75),
            (CropOption(6, 7, 10, 10), 6, 7, 4, 3, 76, 99),
            (CropOption(0, 0, 10, 5, ImageStretchTypes.LINEAR2PERCENT, 0.02f, 0.02f), 0, 0, 10, 5, 1, 48),
            (CropOption(0, 0, 10, 5, ImageStretchTypes.LINEARPERCENTCUSTOM, 0.1f, 0.2f), 0, 0, 10, 5, 5, 39),
        };
        foreach (var (option, x, y, width, height, min, max) in cases)
        {
            // Activator picks the constructor that matches the typed array's runtime type. A
            // linear stretch over each window's own range gives the quartered reals the same grays
            // as the bytes.
            foreach (var type in new[] { typeof(byte), typeof(double), typeof(float) })
            {
                // Real values are quarters of the steps, and a culture whose decimal separator is a
                // comma reads them all the same.
                var img = PdsImgProcessFactory.GetImage((ImageProcessingOption)Activator.CreateInstance(typeof(ImageProcessingOption),
                    ImageProcessingOptionTypes.STRETCH, TestFiles.Typed(type, Ramp.Select(v => type == typeof(byte) ? v : v / 4).ToArray()), 1, 10, 10));
                var culture = CultureInfo.CurrentCulture;
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    img.Process(option);
                    Assert.Equal(Expected(x, y, width, height, v => v, min, max), Channel(img.GetBitmap(option), c => c.G));
                }
                finally
                {
                    // Restored in finally so a failed assertion can't leave later tests on the
                    // comma culture.
                    CultureInfo.CurrentCulture = culture;
                }
            }

            var folder = TestFiles.NewFolder();
            // Band 3 is twice the ramp, at most 198, so the byte cast keeps it. Its expected grays
            // use the doubled range, since each band is stretched on its own range.
            var bands = Ramp.Concat(Ramp.Select(v => 99 - v)).Concat(Ramp.Select(v => 2 * v)).Select(v => (byte)v).ToArray();
            var color = PdsImgProcessFactory.GetImage(TestFiles.WriteAttached(folder, "color", TestFiles.Pds3Image(10, 10, 3, 8, "UNSIGNED_INTEGER"), bands));
            color.Process(option);
            var bitmap = color.GetBitmap(option);
            Assert.Equal(Expected(x, y, width, height, v => v, min, max), Channel(bitmap, c => c.R));
            Assert.Equal(Expected(x, y, width, height, v => 2 * v, 2 * min, 2 * max), Channel(bitmap, c => c.B));
        }
    }

    [Fact]
    public void AnOriginOutsideTheImageIsRefused()
    {
        var img = PdsImgProcessFactory.GetImage(new ImageProcessingOption(ImageProcessingOptionTypes.STRETCH, new byte[100], 1, 10, 10));
        // X 10 equals the width, one past the last column; Y -1 lies above the first row.
        Assert.Equal("The X position of the input Crop point is not valid.",
            Assert.Throws<Exception>(() => img.Process(CropOption(10, 0, 2, 2))).Message);
        Assert.Equal("The Y position of the input Crop point is not valid.",
            Assert.Throws<Exception>(() => img.Process(CropOption(0, -1, 2, 2))).Message);
    }
}
