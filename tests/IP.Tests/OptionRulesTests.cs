/*
 * Checks that the ImageProcessingOption setters refuse bad stretch values, and that
 * SetOutputFileString names the output after the operation and the stretch set last.
 */
using System;
using System.Collections.Generic;
using ip;
using Xunit;
using static ip.ImageProcessingOption;

namespace IP.Tests;

public class OptionRulesTests
{
    [Fact]
    public void StretchSettersRefuseBadValues()
    {
        var option = new ImageProcessingOption();
        // Percents 0.1 and 0.85 (sum 0.95) are kept, while 0.2 and 0.85 (sum 1.05) are refused. An
        // output range of 200..100, with low above high, is refused too.
        option.SetParOfStretchByPercent(ImageStretchTypes.LINEARPERCENTCUSTOM, 0.1f, 0.85f, 0, 255);
        Assert.Equal((0.1f, 0.85f), (option.ImgDropLowPercent.Value, option.ImgDropHighPercent.Value));
        Assert.Throws<Exception>(() => option.SetParOfStretchByPercent(ImageStretchTypes.LINEARPERCENTCUSTOM, 0.2f, 0.85f, 0, 255));
        Assert.Throws<Exception>(() => option.SetParOfStretchByPercent(ImageStretchTypes.LINEAR, 0, 0, 200, 100));

        // Equal input bounds 50, 50 pass, but 51 above 50 fails. An output range of 100..100 also
        // fails, as does SetFromMinMaxGray with 5 above 1.
        option.SetParOfStretchByGrayValue(50, 50, 0, 255);
        Assert.Throws<Exception>(() => option.SetParOfStretchByGrayValue(51, 50, 0, 255));
        Assert.Throws<Exception>(() => option.SetParOfStretchByGrayValue(0, 50, 100, 100));
        Assert.Throws<Exception>(() => option.SetFromMinMaxGray(5, 1));

        // Three rising inputs with three outputs are accepted. Lists of different lengths are
        // refused, as are a repeated input 100, 100 and outputs falling from 60 to 50.
        option.SetParOfStretchByPiecewiseLinear(new List<double> { 0, 100, 255 }, new List<double> { 0, 50, 255 });
        Assert.Throws<Exception>(() => option.SetParOfStretchByPiecewiseLinear(new List<double> { 0, 255 }, new List<double> { 0, 50, 255 }));
        Assert.Throws<Exception>(() => option.SetParOfStretchByPiecewiseLinear(new List<double> { 0, 100, 100 }, new List<double> { 0, 50, 255 }));
        Assert.Throws<Exception>(() => option.SetParOfStretchByPiecewiseLinear(new List<double> { 0, 100, 255 }, new List<double> { 0, 60, 50 }));

        // QuickSetParOfStretch takes only a stretch type, and both custom types are refused
        // through it.
        Assert.Equal("There is not enough parameters to construct the class!",
            Assert.Throws<Exception>(() => option.QuickSetParOfStretch(ImageStretchTypes.LINEARGRAYCUSTOM)).Message);
        Assert.Throws<Exception>(() => option.QuickSetParOfStretch(ImageStretchTypes.LINEARPERCENTCUSTOM));
    }

    [Fact]
    public void OutputFileSuffixFollowsTheProcessing()
    {
        var expected = new Dictionary<ImageStretchTypes, string>
        {
            [ImageStretchTypes.NONE] = "_no_stretch", [ImageStretchTypes.LINEAR] = "_linear0",
            [ImageStretchTypes.LINEAR2PERCENT] = "_linear2", [ImageStretchTypes.LINEAR5PERCENT] = "_linear5",
        };
        foreach (var pair in expected)
        {
            var option = new ImageProcessingOption(ImageProcessingOptionTypes.STRETCH);
            option.QuickSetParOfStretch(pair.Key);
            Assert.Equal(pair.Value, option.SetOutputFileString());
        }
        // One option is reused, so each suffix below comes from the stretch setter called last:
        // percent, then gray value, then piecewise linear.
        var custom = new ImageProcessingOption();
        custom.SetParOfStretchByPercent(ImageStretchTypes.LINEARPERCENTCUSTOM, 0.1f, 0.1f, 0, 255);
        Assert.Equal("_linearP", custom.SetOutputFileString());
        custom.SetParOfStretchByGrayValue(0, 10, 0, 255);
        Assert.Equal("_linearG", custom.SetOutputFileString());
        custom.SetParOfStretchByPiecewiseLinear(new List<double> { 0, 255 }, new List<double> { 0, 255 });
        Assert.Equal("_linearPWL", custom.SetOutputFileString());

        Assert.Equal("_inverted", new ImageProcessingOption(ImageProcessingOptionTypes.INVERT).SetOutputFileString());
        // A crop with no stretch set gets the no-stretch suffix, and a crop with a percent stretch
        // set for it gets the linear one.
        var crop = new ImageProcessingOption(ImageProcessingOptionTypes.CROP);
        Assert.Equal("_cropped_no_stretch", crop.SetOutputFileString());
        crop.SetParOfStretchByPercentForCrop(ImageStretchTypes.LINEAR2PERCENT, 0.02f, 0.02f, 0, 255);
        Assert.Equal("_cropped_linear_stretch", crop.SetOutputFileString());
    }
}
