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
        var gray = new[] { 0, 64, 30, 191, 255, 30 };
        foreach (var type in new[] { typeof(short), typeof(byte), typeof(ushort), typeof(uint) })
        {
            foreach (var noData in new[] { true, false })
            {
                foreach (var (grayRange, expected) in new[] { (false, linear), (true, gray) })
                {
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
}
