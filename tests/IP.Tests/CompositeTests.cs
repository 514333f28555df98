/*
 * Builds single-band PDS3 images with attached labels, combines them into RGB composites and
 * anaglyphs, and checks their pixels both as combined and after a LINEAR or gray stretch of the
 * composite. It also covers the composite constructors that take a label or a raw file path, and
 * the refusal to combine images whose labels name different instruments.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using ip;
using PDS.Geo.Core;
using Xunit;
using static ip.ImageProcessingOption;

namespace IP.Tests;

public class CompositeTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test writes into its own folder.
    /// </summary>
    private readonly string _folder = TestFiles.NewFolder();

    private GenericImage Open(string name, byte[] pixels, string instrument = "TST")
    {
        var img = PdsImgProcessFactory.GetImage(TestFiles.WriteAttached(_folder, name, TestFiles.Pds3Image(pixels.Length, 1, 1, 8, "UNSIGNED_INTEGER", instrument), pixels));
        img.Process(Option(ImageStretchTypes.LINEAR));
        return img;
    }

    /// <summary>LINEAR leaves pixels that span 0 to 255 as they are; GRAY divides them by 5.</summary>
    private static ImageProcessingOption Option(ImageStretchTypes type)
    {
        var option = new ImageProcessingOption(ImageProcessingOptionTypes.STRETCH);
        if (type == ImageStretchTypes.LINEARGRAYCUSTOM)
            option.SetParOfStretchByGrayValue(0, 255, 0, 51);
        else
            option.QuickSetParOfStretch(type);
        return option;
    }

    private static (int, int, int)[] Pixels(Bitmap bitmap) =>
        Enumerable.Range(0, bitmap.Width).Select(x => bitmap.GetPixel(x, 0)).Select(c => ((int)c.R, (int)c.G, (int)c.B)).ToArray();

    /// <summary>
    /// Red is taken offset samples later than green and blue, and each value is divided by divisor;
    /// with offset 2 the first pixel is (Red[2], Green[0], Green[0]) = (100, 255, 255), and six
    /// samples give four. Every value in the arrays below is a multiple of 5, so integer division
    /// matches the stretch exactly.
    /// </summary>
    private static (int, int, int)[] Expected(byte[] r, byte[] g, byte[] b, int divisor = 1, int offset = 0) =>
        Enumerable.Range(0, g.Length - offset).Select(i => (r[i + offset] / divisor, g[i] / divisor, b[i] / divisor)).ToArray();

    private static void AssertProcessed(GenericImage img, (int, int, int)[] expected)
    {
        var option = Option(ImageStretchTypes.LINEAR);
        img.Process(option);
        Assert.Equal(expected, Pixels(img.GetBitmap(option)));
    }

    /// <summary>
    /// Each array holds both 0 and 255, so a LINEAR stretch leaves it unchanged.
    /// </summary>
    private static readonly byte[] Red = { 0, 255, 100, 50, 20, 200 }, Green = { 255, 0, 50, 100, 30, 10 }, Blue = { 5, 10, 255, 0, 40, 60 };

    [Fact]
    public void RgbCompositeKeepsItsColoursWhenStretchedAgain()
    {
        var rgb = Open("red", Red).CreateRgb(Open("green", Green), Open("blue", Blue));
        var option = new ImageProcessingOption();
        Assert.Equal(Expected(Red, Green, Blue), Pixels(rgb.GetBitmap(option)));

        option = Option(ImageStretchTypes.LINEARGRAYCUSTOM);
        rgb.Process(option);
        Assert.Equal(Expected(Red, Green, Blue, 5), Pixels(rgb.GetBitmap(option)));
    }

    [Fact]
    public void AnaglyphShowsTheLeftViewInRedAndTheRightInGreenAndBlue()
    {
        var anaglyph = Open("left", Red).CreateAnaglyph(Open("right", Green), 2);
        var option = new ImageProcessingOption();
        // Six samples shifted by 2 leave 4.
        Assert.Equal(4, anaglyph.Samples);
        Assert.Equal(Expected(Red, Green, Green, 1, 2), Pixels(anaglyph.GetBitmap(option)));

        option = Option(ImageStretchTypes.LINEARGRAYCUSTOM);
        anaglyph.Process(option);
        Assert.Equal(Expected(Red, Green, Green, 5, 2), Pixels(anaglyph.GetBitmap(option)));
    }

    [Fact]
    public void ConstructorsFromLabelsAndPathsReadTheirBands()
    {
        var stereo = TestFiles.WriteAttached(_folder, "stereo", TestFiles.Pds3Image(6, 1, 3, 8, "UNSIGNED_INTEGER"), Red.Concat(Green).Concat(Blue).ToArray());
        // The three-band file is expected to give an anaglyph with its first band in red and its
        // second in green and blue.
        AssertProcessed(new ImageAnaglyph(new PDSGeoLabelSimple(stereo, new PDSGeoReporter())), Expected(Red, Green, Green));

        var redFile = Path.Combine(_folder, "redview.img");
        File.WriteAllBytes(redFile, Red);
        AssertProcessed(new ImageAnaglyph(redFile, Open("right", Green), 2), Expected(Red, Green, Green, 1, 2));
        AssertProcessed(new PdsRaw4BandImg(redFile, Open("green", Green), Open("blue", Blue)), Expected(Red, Green, Blue));
    }

    [Fact]
    public void ImagesFromDifferentInstrumentsAreRefused()
    {
        // Open names instrument TST by default, so XYZ differs.
        var red = Open("red", Red);
        Assert.Equal("PDS Image Processing library can not generate the RGB image because the images were taken by different instruments.",
            Assert.Throws<Exception>(() => red.CreateRgb(Open("green", Green, "XYZ"), Open("blue", Blue))).Message);
        Assert.Equal("PDS Image Processing library can not generate the anaglyph image because the left and right stereos were taken by different instruments.",
            Assert.Throws<Exception>(() => red.CreateAnaglyph(Open("right", Green, "XYZ"), 2)).Message);
    }
}
