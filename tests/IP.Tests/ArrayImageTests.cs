/*
 * Checks images built from an ImageProcessingOption rather than a file: an array of each pixel
 * data type, an in-memory bitmap, a refused two-band array, and a byte ramp under every stretch
 * type. Each case runs GetImage on the option, then Process with it, then GetBitmap, and compares
 * the green channel with hand-computed grays.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ip;
using Xunit;
using static ip.ImageProcessingOption;

namespace IP.Tests;

public class ArrayImageTests
{
    /// <summary>
    /// These include 0 and 255, so the values offset + k * scale span the whole input range, and a
    /// stretch onto 0 to 255 gives these steps back. For Int16, scale 100 and offset -10000 give
    /// -10000, 15500, -4900, 10400, 200 and 5300.
    /// </summary>
    private static readonly int[] Steps = { 0, 255, 51, 204, 102, 153 };

    /// <summary>
    /// Reads the green channel row by row: index i is pixel (i % Width, i / Width), so in a 3 by 2
    /// bitmap index 4 is (1, 1).
    /// </summary>
    private static int[] Gray(Bitmap bitmap) =>
        Enumerable.Range(0, bitmap.Width * bitmap.Height).Select(i => (int)bitmap.GetPixel(i % bitmap.Width, i / bitmap.Width).G).ToArray();

    [Theory]
    [InlineData(typeof(byte), ProcessDataTypes.BYTE, 1, 0)]
    [InlineData(typeof(ushort), ProcessDataTypes.UInt16, 200, 0)]
    [InlineData(typeof(short), ProcessDataTypes.Int16, 100, -10000)]
    [InlineData(typeof(uint), ProcessDataTypes.UInt32, 10000000, 0)]
    [InlineData(typeof(int), ProcessDataTypes.Int32, 1000, -1000000)]
    [InlineData(typeof(float), ProcessDataTypes.FLOAT, 0.5, -20)]
    [InlineData(typeof(float), ProcessDataTypes.FLOATPC, 0.5, -20)]
    [InlineData(typeof(double), ProcessDataTypes.DOUBLE, 0.5, -20)]
    [InlineData(typeof(double), ProcessDataTypes.DOUBLEPC, 0.5, -20)]
    public void ImagesOfEachDataTypeAreBuiltFromTheOptionsArray(Type type, ProcessDataTypes dataType, double scale, double offset)
    {
        var values = TestFiles.Typed(type, Steps.Select(k => offset + k * scale).ToArray());
        // Activator picks the constructor from the runtime type of the typed array; 1, 3, 2 give
        // the 3 samples by 2 lines checked below.
        var option = (ImageProcessingOption)Activator.CreateInstance(typeof(ImageProcessingOption), ImageProcessingOptionTypes.STRETCH, values, 1, 3, 2);
        option.ImgDataType = dataType;

        var img = PdsImgProcessFactory.GetImage(option);
        img.Process(option);

        Assert.Equal((3, 2), (img.Samples, img.Lines));
        Assert.Equal(Steps, Gray(img.GetBitmap(option)));
        // The raw object holds one string per pixel, 6 for 3 by 2.
        Assert.Equal(6, ((string[])img.GetRawObj()).Length);
    }

    [Fact]
    public void BitmapsAreTakenFromTheOptionAndTwoBandsAreRefused()
    {
        var bitmap = new Bitmap(2, 1);
        bitmap.SetPixel(0, 0, Color.FromArgb(10, 20, 30));
        bitmap.SetPixel(1, 0, Color.FromArgb(40, 50, 60));
        var option = new ImageProcessingOption(ImageProcessingOptionTypes.STRETCH, bitmap);
        var img = PdsImgProcessFactory.GetImage(option);
        img.Process(option);
        var result = img.GetBitmap(option);
        // The darker pixel is expected to become black and the lighter one white, on all three
        // channels.
        Assert.Equal(new[] { Color.FromArgb(0, 0, 0), Color.FromArgb(255, 255, 255) }.Select(c => c.ToArgb()),
            new[] { result.GetPixel(0, 0), result.GetPixel(1, 0) }.Select(c => c.ToArgb()));

        // Two bands in the array make GetImage throw.
        var twoBands = new ImageProcessingOption(ImageProcessingOptionTypes.STRETCH, new byte[4], 2, 2, 1);
        Assert.Equal("*** Genric image is not created successfully! This application only deals with 1D data. Please check the data dimension!",
            Assert.Throws<Exception>(() => PdsImgProcessFactory.GetImage(twoBands)).Message);
    }

    [Fact]
    public void EachStretchTypeFollowsItsRule()
    {
        var input = Enumerable.Range(0, 100).Select(v => (byte)v).ToArray();
        // The expected byte for a linear stretch of min..max onto toMin..toMax, clamped at both
        // ends and rounded by Convert.ToByte; for 2 to 97, value 50 gives 48 * 255 / 95 = 128.8,
        // so 129.
        byte Linear(int v, double min, double max, double toMin = 0, double toMax = 255)
        {
            var slope = (toMax - toMin) / (max - min);
            return v <= min ? (byte)toMin : v >= max ? (byte)toMax : Convert.ToByte(v * slope + toMin - slope * min);
        }
        // Knots (0, 0), (50, 200) and (99, 255): slope 4 up to 50, then slope 55/49 with intercept
        // 7050/49, so 99 maps to 255; the casts truncate.
        byte Piecewise(int v) => v <= 50 ? (byte)(v * 4.0) : (byte)(v * 55.0 / 49 + (200 * 99 - 255 * 50) / 49.0);

        // Percent cuts trim that share of the 100 values from each end: 2 percent keeps 2 to 97, 5
        // percent keeps 5 to 94, and 0.1 low with 0.2 high keeps 10 to 79.
        var expected = new Dictionary<ImageStretchTypes, Func<int, byte>>
        {
            [ImageStretchTypes.NONE] = v => (byte)v,
            [ImageStretchTypes.LINEAR] = v => Linear(v, 0, 99),
            [ImageStretchTypes.LINEAR2PERCENT] = v => Linear(v, 2, 97),
            [ImageStretchTypes.LINEAR5PERCENT] = v => Linear(v, 5, 94),
            [ImageStretchTypes.LINEARPERCENTCUSTOM] = v => Linear(v, 10, 79),
            [ImageStretchTypes.LINEARGRAYCUSTOM] = v => Linear(v, 20, 70, 100, 200),
            [ImageStretchTypes.PIECEWISELINEAR] = Piecewise,
        };
        foreach (var rule in expected)
        {
            // A fresh option each round, so no stretch setting carries into the next type.
            var option = new ImageProcessingOption(ImageProcessingOptionTypes.STRETCH, input, 1, 10, 10);
            if (rule.Key == ImageStretchTypes.LINEARPERCENTCUSTOM)
                option.SetParOfStretchByPercent(rule.Key, 0.1f, 0.2f, 0, 255);
            else if (rule.Key == ImageStretchTypes.LINEARGRAYCUSTOM)
                option.SetParOfStretchByGrayValue(20, 70, 100, 200);
            else if (rule.Key == ImageStretchTypes.PIECEWISELINEAR)
                option.SetParOfStretchByPiecewiseLinear(new List<double> { 0, 50, 99 }, new List<double> { 0, 200, 255 });
            else
                option.QuickSetParOfStretch(rule.Key);

            var img = PdsImgProcessFactory.GetImage(option);
            img.Process(option);

            Assert.Equal(input.Select(v => (int)rule.Value(v)), Gray(img.GetBitmap(option)));
        }
    }
}
