/*
 * Checks the e-mail report that an image's Process run sends through the SmtpListener. A stretch
 * that completes sends one message to the recipient, and a stretch that throws sends another whose
 * subject and text carry the error and stack trace. A second test turns notification off and
 * redirects the console, then expects no mail and the monitor lines on stdout.
 */
using System;
using System.IO;
using System.Linq;
using ip;
using Xunit;

namespace IP.Tests;

public class ReporterTests
{
    private static GenericImage ByteImage()
    {
        var folder = TestFiles.NewFolder();
        // Each call makes a fresh folder holding a new image of 2 samples, 1 line and 1 band at 8
        // bits, with the bytes 1 and 9.
        return PdsImgProcessFactory.GetImage(TestFiles.WriteAttached(folder, "report", TestFiles.Pds3Image(2, 1, 1, 8, "UNSIGNED_INTEGER"), new byte[] { 1, 9 }));
    }

    [Fact]
    public void StretchSendsItsReportToTheRecipient()
    {
        // The listener is started before Process so the report's connection is accepted, and
        // disposing it at the end stops the listener.
        using var smtp = new SmtpListener();
        var option = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
        option.SetParOfEmails(true, "lab@example.org", "scientist@example.org", "127.0.0.1", 720);
        ByteImage().Process(option);

        var (to, text) = Assert.Single(smtp.Messages);
        Assert.Equal("scientist@example.org", to);
        Assert.Contains("Subject: Strech - Completed", text);
        Assert.Contains("Command: Stretch image", text);
        Assert.Contains("Finished: ", text);

        // A piecewise stretch without its breakpoints fails inside Stretch.
        option.ImgStretchType = ImageProcessingOption.ImageStretchTypes.PIECEWISELINEAR;
        ByteImage().Process(option);

        Assert.Equal(2, smtp.Messages.Count);
        // The queue keeps arrival order, so its last entry is the report of the failed run.
        var failure = smtp.Messages.Last().Text;
        Assert.Contains("Subject: Strech - Error - ", failure);
        Assert.Contains("Error: Object reference not set", failure);
        Assert.Contains("Stack trace: ", failure);
    }

    [Fact]
    public void NothingIsSentWithNotificationOffAndTheMonitorGetsTheConsoleLines()
    {
        using var smtp = new SmtpListener();
        var option = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH,
            ImageProcessingOption.ProcessInfoOutputType.MONITOR);
        option.SetParOfEmails(false, "lab@example.org", "scientist@example.org", "127.0.0.1", 720);
        var console = new StringWriter();
        var standardOut = Console.Out;
        // Capturing stdout lets the monitor lines be checked, and the finally block restores it
        // even if Process throws.
        Console.SetOut(console);
        try
        {
            var img = ByteImage();
            img.Process(option);
            option.ImgStretchType = ImageProcessingOption.ImageStretchTypes.PIECEWISELINEAR;
            img.Process(option);
        }
        finally
        {
            Console.SetOut(standardOut);
        }

        Assert.Empty(smtp.Messages);
        Assert.Contains("*** The image is stretched linearly.", console.ToString());
        Assert.Contains("*** The 1-band image is stretched in a 1D Byte Array!", console.ToString());
    }
}
