/*
 * Checks that a no-data value and an ignored background value are both left out of stretches. The
 * cases cover in-memory images of several integer types and PDS3 files whose marker sits at the
 * far end of its type's range.
 */
using System;
using System.Linq;
using ip;
using Xunit;
using static ip.ImageProcessingOption;

namespace IP.Tests;

public class NoDataTests
{
    [Fact]
    public void StretchesLeaveOutTheNoDataAndIgnoredValue()
    {
        var values = new double[] { 10, 20, 30, 40, 50, 30 };
        // The left-out pixels keep their value; LINEAR stretches between the next distinct values
        // above the lowest and below the highest, the gray range stretches 10..50.
        var linear = new[] { 0, 0, 30, 255, 255, 30 };
        // Leaving out the 30s leaves the values 10, 20, 40 and 50, so LINEAR stretches 20..40. The
        // gray range 10..50 maps 20 to 10 * 255 / 40 = 63.75, drawn as 64, and 40 to 191.25, drawn
        // as 191.
        var gray = new[] { 0, 64, 30, 191, 255, 30 };
        foreach (var type in new[] { typeof(short), typeof(byte), typeof(ushort), typeof(uint) })
        {
            foreach (var noData in new[] { true, false })
            {
                foreach (var (grayRange, expected) in new[] { (false, linear), (true, gray) })
                {
                    // Activator picks the STRETCH constructor that matches the runtime type of the
                    // typed array, giving a 6 x 1 single-band image.
                    var option = (ImageProcessingOption)Activator.CreateInstance(typeof(ImageProcessingOption),
                        ImageProcessingOptionTypes.STRETCH, TestFiles.Typed(type, values), 1, 6, 1);
                    if (grayRange)
                        option.SetParOfStretchByGrayValue(10, 50, 0, 255);
                    if (noData)
                        option.SetNoData(30);
                    else
                        option.SetIgnoreBackgroundPixels(30);

                    var img = PdsImgProcessFactory.GetImage(option);
                    img.Process(option);

                    var bitmap = img.GetBitmap(option);
                    Assert.Equal(expected, Enumerable.Range(0, 6).Select(i => (int)bitmap.GetPixel(i, 0).R));
                }
            }
        }
    }

    [Fact]
    public void APercentStretchOfAMostlyBackgroundImageKeepsItsBrightPixel()
    {
        // Ten background pixels and one bright one: the 5 % cut counted from the first valid pixel
        // would run past the end.
        var values = Enumerable.Repeat(7.0, 10).Append(200).ToArray();
        foreach (var type in new[] { typeof(byte), typeof(short), typeof(ushort), typeof(uint) })
        {
            var option = (ImageProcessingOption)Activator.CreateInstance(typeof(ImageProcessingOption),
                ImageProcessingOptionTypes.STRETCH, TestFiles.Typed(type, values), 1, 11, 1);
            option.QuickSetParOfStretch(ImageStretchTypes.LINEAR5PERCENT);
            // With 7 ignored, only the value 200 is left to stretch, and it must still be drawn at
            // 255.
            option.SetIgnoreBackgroundPixels(7);

            var img = PdsImgProcessFactory.GetImage(option);
            img.Process(option);

            var bitmap = img.GetBitmap(option);
            Assert.Equal(Enumerable.Repeat(7, 10).Append(255), Enumerable.Range(0, 11).Select(i => (int)bitmap.GetPixel(i, 0).R));
        }
    }

    [Theory]
    [InlineData(16, "MSB_INTEGER", typeof(short), -32768)]
    [InlineData(16, "MSB_UNSIGNED_INTEGER", typeof(ushort), 65535)]
    [InlineData(32, "MSB_INTEGER", typeof(int), -2147483648)]
    [InlineData(32, "MSB_UNSIGNED_INTEGER", typeof(uint), 4294967295)]
    [InlineData(64, "SIGNEDMSB8", typeof(long), -9223372036854775808)]
    [InlineData(64, "UNSIGNEDMSB8", typeof(ulong), 1e19)]
    [InlineData(32, "IEEE_REAL", typeof(float), -3.4028234663852886e38)]
    [InlineData(64, "IEEE_REAL", typeof(double), -1e300)]
    public void MarkersOutsideTheByteRangeAreDrawnAtTheNearestEnd(int bits, string sampleType, Type type, double marker)
    {
        // Stored big-endian: the values 0 to 50 and, last, the marker.
        var data = TestFiles.Encode(TestFiles.Typed(type, 0, 20, 30, 40, 50, marker), true);
        var path = TestFiles.WriteDetached(TestFiles.NewFolder(), "marker", TestFiles.Pds3Image(6, 1, 1, bits, sampleType), data);
        foreach (var stretch in new[] { ImageStretchTypes.NONE, ImageStretchTypes.LINEAR })
        {
            foreach (var noData in new[] { true, false })
            {
                var option = new ImageProcessingOption(ImageProcessingOptionTypes.STRETCH);
                option.QuickSetParOfStretch(stretch);
                if (noData)
                    option.SetNoData(marker);
                else
                    option.SetIgnoreBackgroundPixels(marker);
                // A new image is opened from the file for each option.
                var img = PdsImgProcessFactory.GetImage(path);
                img.Process(option);

                var bitmap = img.GetBitmap(option);
                var gray = Enumerable.Range(0, 6).Select(i => (int)bitmap.GetPixel(i, 0).R).ToArray();
                // The marker is drawn at 0 when negative and at 255 otherwise. Under NONE the
                // value 50 is drawn as 50, while under LINEAR the valid values 0..50 reach 0 and
                // 255.
                Assert.Equal(marker < 0 ? 0 : 255, gray[5]);
                Assert.Equal(0, gray[0]);
                Assert.Equal(stretch == ImageStretchTypes.NONE ? 50 : 255, gray[4]);
            }
        }
    }
}
