/*
 * Writes small PDS3 images with attached and detached labels for each sample type and byte order,
 * then checks what the factory reads: pixel type, instrument id, stretched grays, minimum and
 * maximum, and raw values. It also checks the messages for missing files, labels without a size
 * and two-band images.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using ip;
using Xunit;

namespace IP.Tests;

public class Pds3Tests
{
    [Theory]
    [InlineData(8, "UNSIGNED_INTEGER", typeof(byte), false, 1, 0, GenericImage.DataTypes.BYTE)]
    [InlineData(16, "MSB_UNSIGNED_INTEGER", typeof(ushort), true, 200, 0, GenericImage.DataTypes.UINT16)]
    [InlineData(16, "LSB_INTEGER", typeof(ushort), false, 200, 0, GenericImage.DataTypes.UINT16LSB)]
    [InlineData(16, "MSB_INTEGER", typeof(short), true, 100, -10000, GenericImage.DataTypes.INT16)]
    [InlineData(32, "MSB_UNSIGNED_INTEGER", typeof(uint), true, 10000000, 0, GenericImage.DataTypes.UINT32)]
    [InlineData(32, "MSB_INTEGER", typeof(int), true, 1000, -1000000, GenericImage.DataTypes.INT32)]
    [InlineData(32, "IEEE_REAL", typeof(float), true, 0.5, -20, GenericImage.DataTypes.FLOAT)]
    [InlineData(32, "PC_REAL", typeof(float), false, 0.5, -20, GenericImage.DataTypes.FLOATPC)]
    [InlineData(64, "IEEE_REAL", typeof(double), true, 0.5, -20, GenericImage.DataTypes.DOUBLE)]
    [InlineData(64, "PC_REAL", typeof(double), false, 0.5, -20, GenericImage.DataTypes.DOUBLEPC)]
    public void OpensAttachedAndDetachedLabelsOfEachSampleType(int bits, string sampleType, Type type, bool msb, double scale, double offset, GenericImage.DataTypes expected)
    {
        // Gray steps of 51 after a linear stretch, stored as offset + step * scale.
        var steps = new[] { 0, 255, 51, 204, 102, 153 };
        // Worked case for 16-bit signed: scale 100 and offset -10000 store -10000..15500. Step 51
        // is stored as -4900, one fifth of the 25500 span, and is drawn as 51.
        var data = TestFiles.Encode(TestFiles.Typed(type, steps.Select(k => offset + k * scale).ToArray()), msb);
        var folder = TestFiles.NewFolder();
        var image = TestFiles.Pds3Image(3, 2, 1, bits, sampleType);
        // The attached and the detached file must give the same results.
        foreach (var path in new[] { TestFiles.WriteAttached(folder, "attached", image, data), TestFiles.WriteDetached(folder, "detached", image, data, ".img") })
        {
            var img = PdsImgProcessFactory.GetImage(path);
            var option = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
            option.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);
            img.Process(option);

            // The label's 16-bit LSB_INTEGER is reported as UINT16LSB, matching the ushort values
            // written.
            Assert.Equal(expected, img.ImgPixelType);
            Assert.Equal("TST", img.InstrumentId);
            var bitmap = img.GetBitmap(option);
            Assert.Equal(steps, Enumerable.Range(0, 6).Select(i => (int)bitmap.GetPixel(i % 3, i / 3).G));
            // Min and max come back as one string per band and are parsed here with the invariant
            // culture. They are the stored extremes, offset and offset + 255 * scale, not the
            // drawn grays.
            Assert.Equal(offset, double.Parse(img.GetImgMin(option)[0], CultureInfo.InvariantCulture));
            Assert.Equal(offset + 255 * scale, double.Parse(img.GetImgMax(option)[0], CultureInfo.InvariantCulture));
        }
    }

    [Theory]
    [InlineData(32, "MSB_INTEGER", typeof(int))]
    [InlineData(64, "SIGNEDMSB8", typeof(long))]
    public void AUniformImageIsDrawnAtItsPlaceInTheTypesRange(int bits, string sampleType, Type type)
    {
        // All three pixels are -5, so there is no spread to stretch over.
        var data = TestFiles.Encode(TestFiles.Typed(type, -5, -5, -5), true);
        var img = PdsImgProcessFactory.GetImage(TestFiles.WriteDetached(TestFiles.NewFolder(), "uniform", TestFiles.Pds3Image(3, 1, 1, bits, sampleType), data));
        var option = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
        img.Process(option);

        // -5 lies just below the middle of the signed range.
        var bitmap = img.GetBitmap(option);
        Assert.Equal(new[] { 127, 127, 127 }, Enumerable.Range(0, 3).Select(i => (int)bitmap.GetPixel(i, 0).R));
    }

    [Fact]
    public void EveryMsbAndLsbClassReadsTheSameValues()
    {
        // Each pair holds one value type under its MSB and LSB sample type names. 258 is 0x0102,
        // whose two low bytes differ, so a 16-bit reader using the wrong byte order would show
        // 513. The other values sit near the top or bottom of each type, such as 65535 and
        // 0xFFFFFFFFFFFFFFFE.
        var pairs = new (int Bits, string Msb, string Lsb, Array Values)[]
        {
            (16, "MSB_UNSIGNED_INTEGER", "UNSIGNEDLSB2", new ushort[] { 258, 5, 65535 }),
            (16, "MSB_INTEGER", "SIGNEDLSB2", new short[] { -100, 258, 5 }),
            (32, "MSB_UNSIGNED_INTEGER", "UNSIGNEDLSB4", new uint[] { 258, 5, 4000000000 }),
            (32, "MSB_INTEGER", "SIGNEDLSB4", new[] { -100000, 258, 5 }),
            (64, "SIGNEDMSB8", "SIGNEDLSB8", new[] { -5000000000L, 258, 5 }),
            (64, "UNSIGNEDMSB8", "UNSIGNEDLSB8", new ulong[] { 1, 258, 0xFFFFFFFFFFFFFFFE }),
            (32, "IEEE_REAL", "PC_REAL", new[] { -5.5f, 258, 0.25f }),
            (64, "IEEE_REAL", "PC_REAL", new[] { -5.5, 258, 0.25 }),
        };
        var folder = TestFiles.NewFolder();
        foreach (var (bits, msbType, lsbType, values) in pairs)
        {
            // The expected raw values are the invariant-culture text of each value, for example
            // "-5.5" and "0.25" for the reals.
            var expected = values.Cast<IFormattable>().Select(v => v.ToString(null, CultureInfo.InvariantCulture));
            foreach (var (sampleType, msb) in new[] { (msbType, true), (lsbType, false) })
            {
                // File names carry the sample type and bit count, so the 32-bit and 64-bit
                // IEEE_REAL files don't overwrite each other.
                var path = TestFiles.WriteDetached(folder, $"{sampleType}_{bits}".ToLowerInvariant(), TestFiles.Pds3Image(3, 1, 1, bits, sampleType), TestFiles.Encode(values, msb));
                var img = (PdsRaw1BandImg)PdsImgProcessFactory.GetImage(path);
                // No Process call runs here, so ReadImg is called directly before GetRawList.
                img.ReadImg();
                Assert.Equal(expected, img.GetRawList());
            }
        }
    }

    [Fact]
    public void FactoryRefusesMissingFilesIncompleteLabelsAndTwoBands()
    {
        var folder = TestFiles.NewFolder();
        var missing = Path.Combine(folder, "missing.img");
        Assert.Equal("The file doesn't exist. Please check! " + missing,
            Assert.Throws<Exception>(() => PdsImgProcessFactory.GetImage(missing)).Message);

        var image = TestFiles.Pds3Image(3, 2, 1, 8, "UNSIGNED_INTEGER");
        // Replace must match Pds3Image's line text exactly, two-space indent and CRLF included.
        // Otherwise the keyword stays in the label and no exception is thrown.
        var noLines = TestFiles.WriteDetached(folder, "nolines", image.Replace("  LINES = 2\r\n", ""), new byte[6]);
        Assert.Contains("unknown row size", Assert.Throws<Exception>(() => PdsImgProcessFactory.GetImage(noLines)).Message);
        var noSamples = TestFiles.WriteDetached(folder, "nosamples", image.Replace("  LINE_SAMPLES = 3\r\n", ""), new byte[6]);
        Assert.Contains("unknown column size", Assert.Throws<Exception>(() => PdsImgProcessFactory.GetImage(noSamples)).Message);

        // A bare .img with no label beside it reads as a label without values.
        var bare = Path.Combine(folder, "bare.img");
        File.WriteAllBytes(bare, new byte[] { 0x22, 0x0d, 0x0a, 0x00, 0xff, 0x3d });
        Assert.Contains("unknown column size", Assert.Throws<Exception>(() => PdsImgProcessFactory.GetImage(bare)).Message);

        // Two bands of 3 x 2 bytes make the 12 data bytes.
        var twoBands = TestFiles.WriteAttached(folder, "twobands", TestFiles.Pds3Image(3, 2, 2, 8, "UNSIGNED_INTEGER"), new byte[12]);
        Assert.Equal("PDS Image Processing library does not currently support images with 2-bands. Please try another data!",
            Assert.Throws<Exception>(() => PdsImgProcessFactory.GetImage(twoBands)).Message);
    }
}
