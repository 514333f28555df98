/*
 * Opens a five-band 2 x 1 byte image through a PDS3 label and through a PDS4 label. It checks the
 * image type, band count and drawn colors, and that a deep clone keeps the same raw values.
 */
using System.Linq;
using ip;
using Xunit;

namespace IP.Tests;

public class NBandTests
{
    [Fact]
    public void FiveBandImagesGiveTheRgbOfTheirFirstThreeBands()
    {
        var folder = TestFiles.NewFolder();
        // Five bands of 2 x 1 pixels, band-sequential; bands 4 and 5 are never shown.
        byte[] data = { 0, 200, 200, 0, 7, 9, 1, 1, 2, 2 };
        var paths = new[]
        {
            TestFiles.WriteAttached(folder, "fivebands", TestFiles.Pds3Image(2, 1, 5, 8, "UNSIGNED_INTEGER"), data),
            TestFiles.WritePds4(folder, "fivebands4", data, TestFiles.Pds4Array("Array_3D_Image", 0, "UnsignedByte", "Band:5", "Line:1", "Sample:2")),
        };
        foreach (var path in paths)
        {
            var img = PdsImgProcessFactory.GetImage(path);
            var option = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
            img.Process(option);

            Assert.IsType<PdsRawNBandImg>(img);
            Assert.Equal(5, img.Bands);
            var bitmap = img.GetBitmap(option);
            // Each of the first three bands is stretched on its own range. Band 1 (0, 200) and
            // band 2 (200, 0) reach 0 and 255, and band 3's 7 and 9 become 0 and 255.
            Assert.Equal(new[] { (0, 255, 0), (255, 0, 255) }, Enumerable.Range(0, 2).Select(i => bitmap.GetPixel(i, 0)).Select(c => ((int)c.R, (int)c.G, (int)c.B)));

            var clone = img.DeepClone();
            Assert.IsType<PdsRawNBandImg>(clone);
            Assert.Equal(5, clone.Bands);
            Assert.Equal((string[,])img.GetRawObj(), (string[,])clone.GetRawObj());
        }
    }
}
