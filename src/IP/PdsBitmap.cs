/*
 * Wraps an ordinary raster image, read from a file or handed in as a Bitmap, as a three-band byte
 * GenericImage so it can use the same stretch pipeline as the PDS raw images. A file-backed
 * instance loads its Bitmap in ReadImg. A Bitmap-backed instance takes the bitmap at construction
 * and splits it into planes right away. Stretch splits the current bitmap into separate blue,
 * green and red byte planes, stretches each plane on its own with the one-band byte routines
 * chosen by the option's stretch type, and recombines them into ObjProcessedBmp, which GetBitmap
 * returns. Stretch therefore needs _inBitmap to be set, by ReadImg or the Bitmap constructor,
 * before it runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using static ip.ImageProcessingOption;

namespace ip
{
    [Serializable()]
    public class PdsBitmap : GenericImage
    {
        /// <summary>
        /// The three plane fields hold one byte per pixel in row-major order, so the index is row ×
        /// width + column. GetRgbofBitmap allocates them anew on each call, and Stretch reads them
        /// right after.
        /// </summary>
        private byte[] _objBitmapR;
        private byte[] _objBitmapG;
        private byte[] _objBitmapB;
        /// <summary>
        /// Source bitmap, set by ReadImg or by the Bitmap constructor and read again on every
        /// Stretch call.
        /// </summary>
        private Bitmap _inBitmap;

        public override DataTypes ImgPixelType => ObjImgPixelType;

        /// <summary>
        /// Also used in GetRgbofBitmap as the number of bytes read per pixel of a 24bpp row, so
        /// changing it changes the pixel walk as well as the band count.
        /// </summary>
        private int _objBands = 3;

        public override int Bands => _objBands;

        /// <summary>
        /// Records the path and the pixel type only; width, height and pixels stay unset until
        /// ReadImg succeeds.
        /// </summary>
        public PdsBitmap(string inFileFullPath)
        {
            ObjImageFullPath = inFileFullPath;
            ObjImgPixelType = DataTypes.BYTE;
        }

        /// <summary>
        /// Takes the size from the bitmap and splits it into planes at once. The empty path is what
        /// Dispose uses to tell that the bitmap belongs to the caller. LoadImg is set here without
        /// a ReadImg call.
        /// </summary>
        public PdsBitmap(Bitmap inBitmap)
        {
            ObjSamples = inBitmap.Width;
            ObjLines = inBitmap.Height;
            ObjImgPixelType = DataTypes.BYTE;
            ObjImageFullPath = "";
            _inBitmap = inBitmap;
            GetRgbofBitmap(inBitmap);
            LoadImg = true;
        }

        /// <summary>
        /// Returns false without throwing when the file is missing. Planes are not split here;
        /// Stretch does that from _inBitmap. Image.FromFile keeps the file open until the bitmap is
        /// disposed, and Dispose does that for file-backed instances.
        /// </summary>
        public override bool ReadImg()
        {
            bool loaded = false;
            if (File.Exists(ObjImageFullPath))
            {
                _inBitmap = (Bitmap)Image.FromFile(ObjImageFullPath, true);
                ObjSamples = _inBitmap.Width;
                ObjLines = _inBitmap.Height;
                loaded = true;
            }
            return loaded;
        }

        /// <summary>
        /// No statistics are computed for bitmaps. GetImgMin and GetImgMax both return null, so
        /// callers must check the result before use.
        /// </summary>
        public override List<string> GetImgMin(ImageProcessingOption myImageProcOption)
        {
            return null;
        }

        public override List<string> GetImgMax(ImageProcessingOption myImageProcOption)
        {
            return null;
        }

        /// <summary>
        /// With crop or invert requested, this only checks that ListProcessedData has entries,
        /// throwing when it is empty, and then returns null. With neither requested, it returns the
        /// bitmap Stretch built, which stays null until Stretch has run.
        /// </summary>
        public override Bitmap GetBitmap(ImageProcessingOption myImageProcOption)
        {
            Bitmap bitmap = null;
            if (myImageProcOption.BoolDoCrop)
            {
                if (ListProcessedData.Length <= 0)
                {
                    throw new Exception("PDS Image Processing library cannot save a null bitmap.");
                }
            }
            else
            {
                if (myImageProcOption.BoolDoInvert)
                {
                    if (ListProcessedData.Length <= 0)
                    {
                        throw new Exception("PDS Image Processing library cannot save a null bitmap.");
                    }
                }
                else
                {
                    bitmap = ObjProcessedBmp;
                }
            }
            return bitmap;
        }

        /// <summary>
        /// No raw data object is exposed for bitmaps; callers get null.
        /// </summary>
        public override object GetRawObj()
        {
            return null;
        }

        /// <summary>
        /// Releases the processed bitmap and the bitmap that ReadImg opened; a bitmap handed to
        /// the constructor stays the caller's.
        /// </summary>
        public override void Dispose()
        {
            if (ObjProcessedBmp != null)
            {
                ObjProcessedBmp.Dispose();
            }
            // The Bitmap constructor sets an empty path, so this test separates a caller's bitmap
            // from one that ReadImg opened.
            if (_inBitmap != null && ObjImageFullPath != "")
            {
                _inBitmap.Dispose();
            }
        }

        /// <summary>
        /// The planes are split again from _inBitmap on every call, so a NullReferenceException
        /// follows if neither ReadImg nor the Bitmap constructor has set it. Each channel goes
        /// through its own Strech1BandBitmap call with only that channel's bytes, so one channel's
        /// values never affect another channel's stretch.
        /// </summary>
        protected override bool Stretch(ImageProcessingOption myImageProcOption)
        {
            GetRgbofBitmap(_inBitmap);
            byte[] red = Strech1BandBitmap(ObjSamples, ObjLines, _objBitmapR, myImageProcOption);
            byte[] green = Strech1BandBitmap(ObjSamples, ObjLines, _objBitmapG, myImageProcOption);
            byte[] blue = Strech1BandBitmap(ObjSamples, ObjLines, _objBitmapB, myImageProcOption);
            ObjProcessedBmp = GetResultsToBitmap(red, green, blue, ObjSamples, ObjLines);
            // A null result from GetResultsToBitmap is reported as false rather than as an
            // exception.
            if (ObjProcessedBmp == null)
            {
                return false;
            }
            Console.WriteLine("*** The 3-band color image is finished stretching!");
            return true;
        }

        /// <summary>
        /// Cropping changes nothing for bitmaps and reports success.
        /// </summary>
        protected override bool Crop(ImageProcessingOption myImageProcOption)
        {
            return true;
        }

        /// <summary>
        /// Copies Stride × Height bytes in the bitmap's own pixel format, including each row's
        /// padding. Stride is rounded up to a multiple of 4, so a 5-pixel-wide 24bpp image gives 16
        /// bytes per row, not 15.
        /// </summary>
        private byte[] BitmapToByteArray(Bitmap bitmap)
        {
            if (bitmap.Width <= 0 || bitmap.Height <= 0)
            {
                return null;
            }
            BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
            int length = bitmapData.Stride * bitmap.Height;
            byte[] bytes = new byte[length];
            IntPtr scan = bitmapData.Scan0;
            Marshal.Copy(scan, bytes, 0, length);
            bitmap.UnlockBits(bitmapData);
            return bytes;
        }

        /// <summary>
        /// Splits an interleaved bitmap into three row-major planes of width × height bytes. The
        /// bits are locked read-only as 24bpp RGB whatever the bitmap's own format, indexed ones
        /// included, so each pixel is the _objBands (3) bytes read below.
        /// </summary>
        private unsafe void GetRgbofBitmap(Bitmap inBitmap)
        {
            int pixels = inBitmap.Width * inBitmap.Height;
            _objBitmapR = new byte[pixels];
            _objBitmapG = new byte[pixels];
            _objBitmapB = new byte[pixels];
            BitmapData bitmapData = inBitmap.LockBits(new Rectangle(0, 0, inBitmap.Width, inBitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            byte* ptr = (byte*)bitmapData.Scan0;
            int index = 0;
            for (int i = 0; i < bitmapData.Height; i++)
            {
                // Each row starts at its own Stride offset, and restarting from that base skips
                // the row padding. For example, at width 5 there are 15 pixel bytes and 1 padding
                // byte per row.
                byte* rowPtr = ptr + i * bitmapData.Stride;
                for (int j = 0; j < bitmapData.Width; j++)
                {
                    byte[] pixel = new byte[_objBands];
                    for (int k = 0; k < _objBands; k++)
                    {
                        pixel[k] = *rowPtr;
                        rowPtr++;
                    }
                    // Format24bppRgb stores each pixel in memory as blue, green, red, which is why
                    // the indices run backwards. Bytes 10, 20, 30 give B = 10, G = 20 and R = 30.
                    _objBitmapB[index] = pixel[0];
                    _objBitmapG[index] = pixel[1];
                    _objBitmapR[index] = pixel[2];
                    index++;
                }
            }
            // The bitmap cannot be locked again until this unlock runs, so a later Stretch call
            // depends on it.
            inBitmap.UnlockBits(bitmapData);
        }

        /// <summary>
        /// Sends one plane to the PdsRaw1BandImgByte routine for the chosen stretch type. For a
        /// stretch type not listed here, it returns the zero-filled array allocated first and
        /// leaves the message empty.
        /// </summary>
        private byte[] Strech1BandBitmap(int nColumns, int nRows, byte[] input, ImageProcessingOption myImageProcOption)
        {
            byte[] result = new byte[nColumns * nRows];
            string message = "";
            switch (myImageProcOption.ImgStretchType)
            {
                case ImageStretchTypes.NONE:
                    result = PdsRaw1BandImgByte.DataToByteTruncated(input, myImageProcOption);
                    message = "*** The image is input without stretch.";
                    break;
                case ImageStretchTypes.LINEAR:
                    result = PdsRaw1BandImgByte.DataToByteLinearPercent(input, myImageProcOption);
                    message = "*** The image is stretched linearly.";
                    break;
                case ImageStretchTypes.LINEAR2PERCENT:
                    // The preset percentages are written into the caller's option object, so they
                    // are still there after Stretch returns, and the green and blue calls see the
                    // same values.
                    myImageProcOption.ImgDropHighPercent = 0.02f;
                    myImageProcOption.ImgDropLowPercent = 0.02f;
                    result = PdsRaw1BandImgByte.DataToByteLinearPercent(input, myImageProcOption);
                    message = "*** The image is applied a 2% linear stretch.";
                    break;
                case ImageStretchTypes.LINEAR5PERCENT:
                    myImageProcOption.ImgDropHighPercent = 0.05f;
                    myImageProcOption.ImgDropLowPercent = 0.05f;
                    result = PdsRaw1BandImgByte.DataToByteLinearPercent(input, myImageProcOption);
                    message = "*** The image is applied a 5% linear stretch.";
                    break;
                case ImageStretchTypes.LINEARPERCENTCUSTOM:
                    result = PdsRaw1BandImgByte.DataToByteLinearPercent(input, myImageProcOption);
                    message = "** The image is applied a customized linear stretch.";
                    break;
                case ImageStretchTypes.LINEARGRAYCUSTOM:
                    result = PdsRaw1BandImgByte.DataToByteLinearByCustomizedGray(input, myImageProcOption);
                    message = "*** The image is applied a customized linear stretch.";
                    break;
                case ImageStretchTypes.PIECEWISELINEAR:
                    result = PdsRaw1BandImgByte.DataToBytePiecewiseLinear(input, myImageProcOption);
                    message = "*** The image is applied a piecewise linear stretch.";
                    break;
            }
            // Messages print only when the reporter type is MONITOR; otherwise each stretch runs
            // silently.
            if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
            {
                Console.WriteLine(message);
            }
            return result;
        }
    }
}
