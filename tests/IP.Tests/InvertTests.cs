/*
 * Writes a 3 x 2 single-band PDS3 image with a detached label for each sample type and byte order,
 * inverts its raw values, and checks that the drawn grays are 255 minus the stored steps.
 */
using System;
using System.Globalization;
using System.Linq;
using ip;
using Xunit;
using static ip.ImageProcessingOption;

namespace IP.Tests;

public class InvertTests
{
    [Theory]
    [InlineData(8, "UNSIGNED_INTEGER", typeof(byte), false, 1, 0)]
    [InlineData(16, "MSB_UNSIGNED_INTEGER", typeof(ushort), true, 200, 0)]
    [InlineData(16, "UNSIGNEDLSB2", typeof(ushort), false, 200, 0)]
    [InlineData(16, "MSB_INTEGER", typeof(short), true, 100, -10000)]
    [InlineData(16, "SIGNEDLSB2", typeof(short), false, 100, -10000)]
    [InlineData(32, "MSB_UNSIGNED_INTEGER", typeof(uint), true, 10000000, 0)]
    [InlineData(32, "UNSIGNEDLSB4", typeof(uint), false, 10000000, 0)]
    [InlineData(32, "MSB_INTEGER", typeof(int), true, 1000, -100000)]
    [InlineData(32, "SIGNEDLSB4", typeof(int), false, 1000, -100000)]
    [InlineData(64, "SIGNEDMSB8", typeof(long), true, 8589934592, -1099511627776)]
    [InlineData(64, "SIGNEDLSB8", typeof(long), false, 8589934592, -1099511627776)]
    [InlineData(64, "UNSIGNEDMSB8", typeof(ulong), true, 8589934592, 0)]
    [InlineData(64, "UNSIGNEDLSB8", typeof(ulong), false, 8589934592, 0)]
    [InlineData(32, "IEEE_REAL", typeof(float), true, 0.5, -20)]
    [InlineData(32, "PC_REAL", typeof(float), false, 0.5, -20)]
    [InlineData(64, "IEEE_REAL", typeof(double), true, 0.5, -20)]
    [InlineData(64, "PC_REAL", typeof(double), false, 0.5, -20)]
    public void InvertedImagesAreDrawnInReversedGrays(int bits, string sampleType, Type type, bool msb, double scale, double offset)
    {
        // The steps are multiples of 51 from 0 to 255, stored as offset + step * scale. For 16-bit
        // signed, step 51 is -10000 + 5100 = -4900, one fifth of the way up the stored range
        // -10000..15500.
        var steps = new[] { 0, 255, 51, 204, 102, 153 };
        var data = TestFiles.Encode(TestFiles.Typed(type, steps.Select(k => offset + k * scale).ToArray()), msb);
        var path = TestFiles.WriteDetached(TestFiles.NewFolder(), "invert", TestFiles.Pds3Image(3, 2, 1, bits, sampleType), data);
        var img = (PdsRaw1BandImg)PdsImgProcessFactory.GetImage(path);
        img.ReadImg();

        // A culture whose decimal separator is a comma reads the raw values all the same.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            // ReadImg ran before the culture change, so only the inversion and the drawing run
            // under the comma culture.
            img.ImageInvert1Band(img.GetRawList());

            var bitmap = img.GetBitmap(new ImageProcessingOption(ImageProcessingOptionTypes.INVERT));
            // Pixel i sits at column i % 3, row i / 3, the row-major order the values were written
            // in.
            Assert.Equal(steps.Select(k => 255 - k), Enumerable.Range(0, 6).Select(i => (int)bitmap.GetPixel(i % 3, i / 3).R));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
