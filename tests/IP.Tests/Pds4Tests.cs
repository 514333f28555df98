/*
 * Writes PDS4 labels and data files and checks that the factory opens a 2D array after a header,
 * unsigned 64-bit arrays in both byte orders and a band-first 3D array. For each it reads the
 * type, size, grays and per-band extremes.
 */
using System.Linq;
using ip;
using Xunit;

namespace IP.Tests;

public class Pds4Tests
{
    /// <summary>
    /// A STRETCH option with no stretch type set.
    /// </summary>
    private static ImageProcessingOption Linear() => new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);

    [Fact]
    public void OpensAnImageWhoseArrayStartsAfterAHeader()
    {
        var folder = TestFiles.NewFolder();
        // 64 zero bytes of header come first, then four big-endian shorts; the label's offset 64
        // points past the header.
        var data = new byte[64].Concat(TestFiles.Encode(new short[] { -100, 155, 30, 53 }, true)).ToArray();
        var path = TestFiles.WritePds4(folder, "header", data,
            TestFiles.Pds4Array("Array_2D_Image", 64, "SignedMSB2", "Line:2", "Sample:2"));

        // The image opens by its label and by its data file, whose label is the .xml beside it.
        foreach (var opened in new[] { path, path.Replace(".xml", ".img") })
        {
            var img = PdsImgProcessFactory.GetImage(opened);
            var option = Linear();
            img.Process(option);

            Assert.IsType<PdsRaw1BandImgInt16>(img);
            Assert.Equal((2, 2), (img.Samples, img.Lines));
            Assert.Equal("Test Orbiter", img.InstrumentId);
            var bitmap = img.GetBitmap(option);
            // The range -100..155 spans exactly 255, so each gray is the value plus 100: 30 gives
            // 130 and 53 gives 153.
            Assert.Equal(new[] { 0, 255, 130, 153 }, Enumerable.Range(0, 4).Select(i => (int)bitmap.GetPixel(i % 2, i / 2).R));
            Assert.Equal("-100", img.GetImgMin(option)[0]);
            Assert.Equal("155", img.GetImgMax(option)[0]);
        }
    }

    [Fact]
    public void OpensUnsigned64BitImagesOfBothByteOrders()
    {
        var folder = TestFiles.NewFolder();
        var values = new ulong[] { 0xFFFFFFFFFFFFFFFE, 0, 7 };
        foreach (var (type, msb) in new[] { ("UnsignedMSB8", true), ("UnsignedLSB8", false) })
        {
            var path = TestFiles.WritePds4(folder, type.ToLowerInvariant(), TestFiles.Encode(values, msb),
                TestFiles.Pds4Array("Array_2D_Image", 0, type, "Line:1", "Sample:3"));
            var img = PdsImgProcessFactory.GetImage(path);
            var option = Linear();
            img.Process(option);

            Assert.Equal(new[] { "18446744073709551614", "0", "7" }, ((PdsRaw1BandImg)img).GetRawList());
            Assert.Equal("18446744073709551614", img.GetImgMax(option)[0]);
            Assert.Equal("0", img.GetImgMin(option)[0]);
            var bitmap = img.GetBitmap(option);
            // Against a range from 0 to about 1.8e19, the value 7 lands at 0, and only the top
            // value reaches 255.
            Assert.Equal(new[] { 255, 0, 0 }, Enumerable.Range(0, 3).Select(i => (int)bitmap.GetPixel(i, 0).B));
        }
    }

    [Fact]
    public void OpensAThreeBandImageStoredBandFirst()
    {
        var folder = TestFiles.NewFolder();
        byte[] red = { 10, 20, 30, 40 }, green = { 0, 255, 0, 255 }, blue = { 50, 50, 100, 100 };
        var path = TestFiles.WritePds4(folder, "color", red.Concat(green).Concat(blue).ToArray(),
            TestFiles.Pds4Array("Array_3D_Image", 0, "UnsignedByte", "Band:3", "Line:2", "Sample:2"));

        var img = PdsImgProcessFactory.GetImage(path);
        var option = Linear();
        img.Process(option);

        Assert.IsType<PdsRaw4BandImg>(img);
        var bitmap = img.GetBitmap(option);
        var pixels = Enumerable.Range(0, 4).Select(i => bitmap.GetPixel(i % 2, i / 2)).Select(c => ((int)c.R, (int)c.G, (int)c.B));
        // Each band is stretched on its own range. Red 10..40 rises by 85 for each step of 10,
        // green's 0 and 255 stay as they are, and blue's 50 and 100 become 0 and 255.
        Assert.Equal(new[] { (0, 0, 0), (85, 255, 0), (170, 0, 255), (255, 255, 255) }, pixels);
        // Min and max are listed per band, in red, green, blue order.
        Assert.Equal(new[] { "10", "0", "50" }, img.GetImgMin(option));
        Assert.Equal(new[] { "40", "255", "100" }, img.GetImgMax(option));
    }
}
