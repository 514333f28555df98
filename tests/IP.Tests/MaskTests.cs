/*
 * Writes a 4 x 2 gray PDS3 image with byte, float and three-band masks beside it. Each mask is
 * applied to the image's stretched bitmap, and the BMP that ApplyMask saves is read back to check
 * which channels were lightened or made half transparent. A mask of another size is refused.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using ip;
using Xunit;
using static ip.ImageProcessingOption;

namespace IP.Tests;

public class MaskTests
{
    private static readonly byte[] Gray = { 0, 255, 100, 50, 20, 200, 10, 60 };
    private static readonly bool[] Masked = { true, false, true, false, false, true, false, false };
    /// <summary>
    /// xUnit builds a new instance for each test, so each test writes into its own folder.
    /// </summary>
    private readonly string _folder = TestFiles.NewFolder();

    private (GenericImage Image, Bitmap Bitmap) StretchedImage()
    {
        var img = PdsImgProcessFactory.GetImage(TestFiles.WriteAttached(_folder, "base", TestFiles.Pds3Image(4, 2, 1, 8, "UNSIGNED_INTEGER"), Gray));
        var option = new ImageProcessingOption(ImageProcessingOptionTypes.STRETCH);
        img.Process(option);
        return (img, img.GetBitmap(option));
    }

    /// <summary>
    /// Expected lightening by half: 0 becomes 127.5, which Convert.ToByte rounds to 128, and 100
    /// becomes 177.5, rounded to 178.
    /// </summary>
    private static byte Lighten(byte c) => Convert.ToByte(c + (255 - c) * 0.5f);

    [Fact]
    public void MasksLightenTheirChannelsInTheSavedBitmap()
    {
        var byteMask = Masked.Select(m => m ? (byte)255 : (byte)0).ToArray();
        TestFiles.WriteAttached(_folder, "bytemask", TestFiles.Pds3Image(4, 2, 1, 8, "UNSIGNED_INTEGER"), byteMask);
        // The float mask is big-endian, with -1 on masked pixels and 0.5 elsewhere. The three-band
        // mask carries the byte mask as its first band and zeros in the other two.
        TestFiles.WriteAttached(_folder, "floatmask", TestFiles.Pds3Image(4, 2, 1, 32, "IEEE_REAL"),
            TestFiles.Encode(Masked.Select(m => m ? -1f : 0.5f).ToArray(), true));
        TestFiles.WriteAttached(_folder, "colormask", TestFiles.Pds3Image(4, 2, 3, 8, "UNSIGNED_INTEGER"),
            byteMask.Concat(new byte[16]).ToArray());
        // Each case gives the mask file, mask type, channel spec, suffix of the saved file and the
        // channels expected to change. "r" behaves like "R", and "ALL" changes only alpha for
        // one-band masks but R, G and B for the three-band mask.
        var cases = new[]
        {
            ("bytemask.img", "byte", "R", "r_50.bmp", "R"), ("bytemask.img", "byte", "GB", "bg_50.bmp", "GB"), ("bytemask.img", "byte", "ALL", "a_50.bmp", "A"),
            ("floatmask.img", "float", "r", "r_50.bmp", "R"), ("floatmask.img", "float", "RG", "rg_50.bmp", "RG"), ("floatmask.img", "float", "A", "a_50.bmp", "A"),
            ("colormask.img", "byte", "ALL", "a_50.bmp", "RGB"),
        };
        foreach (var (maskFile, maskType, channel, savedName, changed) in cases)
        {
            var (img, bitmap) = StretchedImage();
            var option = new ImageProcessingOption(ImageProcessingOptionTypes.ADDMASK);
            option.SetParOfInputMask(_folder, maskFile, maskType, -1);
            option.SetupMask(channel);
            option.MaskArray = img.ReadMask(option);
            var saved = Path.Combine(_folder, "base" + savedName);
            // The saved file is deleted first, so the bitmap read below is the one this ApplyMask
            // call wrote.
            File.Delete(saved);

            img.ApplyMask(img, bitmap, option, 0.5f, _folder);

            using var result = new Bitmap(saved);
            for (var i = 0; i < Gray.Length; i++)
            {
                var pixel = result.GetPixel(i % 4, i / 4);
                var c = Gray[i];
                byte Expected(char ch) => Masked[i] && changed.Contains(ch) ? Lighten(c) : c;
                Assert.Equal((Expected('R'), Expected('G'), Expected('B')), (pixel.R, pixel.G, pixel.B));
                // Alpha 128 marks a masked pixel only in the alpha-only cases; every other pixel
                // stays opaque at 255.
                Assert.Equal(Masked[i] && changed == "A" ? 128 : 255, (int)pixel.A);
            }
        }
    }

    [Fact]
    public void AMaskOfAnotherSizeIsRefused()
    {
        TestFiles.WriteAttached(_folder, "small", TestFiles.Pds3Image(3, 2, 1, 8, "UNSIGNED_INTEGER"), new byte[6]);
        var (img, bitmap) = StretchedImage();
        var option = new ImageProcessingOption(ImageProcessingOptionTypes.ADDMASK);
        option.SetParOfInputMask(_folder, "small.img", "byte", null);
        option.SetupMask("R");
        option.MaskArray = img.ReadMask(option);
        Assert.Equal("The dimension of the mask image doesn't match with the base image. Please check the original raw data.",
            Assert.Throws<Exception>(() => img.ApplyMask(img, bitmap, option, 0.5f, _folder)).Message);
    }
}
