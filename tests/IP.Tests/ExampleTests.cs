/*
 * Runs the StretchImage program's entry point through reflection on a two-pixel PNG while console
 * output is captured, then checks its return code, the output file and the printed summary.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using Xunit;

namespace IP.Tests;

public class ExampleTests
{
    [Fact]
    public void StretchImageTurnsAPngIntoAStretchedPng()
    {
        var folder = TestFiles.NewFolder();
        var input = Path.Combine(folder, "input.png");
        var output = Path.Combine(folder, "output.png");
        using (var bitmap = new Bitmap(2, 1, PixelFormat.Format24bppRgb))
        {
            bitmap.SetPixel(0, 0, Color.FromArgb(10, 20, 30));
            bitmap.SetPixel(1, 0, Color.FromArgb(40, 50, 60));
            bitmap.Save(input, ImageFormat.Png);
        }
        var console = new StringWriter();
        var standardOut = Console.Out;
        Console.SetOut(console);
        try
        {
            var entryPoint = Assembly.Load("StretchImage").EntryPoint;
            Assert.Equal(0, entryPoint.Invoke(null, new object[] { new[] { input, output } }));
        }
        finally
        {
            Console.SetOut(standardOut);
        }

        using var result = new Bitmap(output);
        // Black and white mean each band's two values reach 0 and 255. A range shared by all
        // bands, 10..60, would instead draw pixel 0 as about (0, 51, 102).
        Assert.Equal(Color.Black.ToArgb(), result.GetPixel(0, 0).ToArgb());
        Assert.Equal(Color.White.ToArgb(), result.GetPixel(1, 0).ToArgb());
        Assert.Contains("Samples: 2, lines: 1, bands: 3, pixel type: BYTE", console.ToString());
    }
}
