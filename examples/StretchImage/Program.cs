using System;
using System.Drawing.Imaging;
using ip;

// StretchImage <image path> <output .png> [stretch type]: opens an image, stretches it to 8 bits
// and saves the result as PNG.
if (args.Length < 2)
{
    Console.WriteLine("Usage: StretchImage <image path> <output .png> [NONE|LINEAR|LINEAR2PERCENT|LINEAR5PERCENT]");
    return 1;
}
var stretchType = args.Length > 2
    ? (ImageProcessingOption.ImageStretchTypes)Enum.Parse(typeof(ImageProcessingOption.ImageStretchTypes), args[2], true)
    : ImageProcessingOption.ImageStretchTypes.LINEAR;

var image = PdsImgProcessFactory.GetImage(args[0]);
var option = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH,
    ImageProcessingOption.ProcessInfoOutputType.MONITOR);
option.QuickSetParOfStretch(stretchType);
image.Process(option);
image.GetBitmap(option).Save(args[1], ImageFormat.Png);
Console.WriteLine($"Samples: {image.Samples}, lines: {image.Lines}, bands: {image.Bands}, pixel type: {image.ImgPixelType}");
return 0;
