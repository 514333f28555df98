/*
 * Holds one band of signed 64-bit pixels decoded from big-endian raw bytes and turns them into
 * 8-bit grey values for display. ConvertRawByte, or the option-based constructor, fills
 * ObjConvertedRawImg, and every stretch, min/max and list method reads that array, so it must be
 * filled first. Each protected stretch override hands the array to a private overload and caches
 * any non-null result in ObjStretchResults, which GetBitmap renders when neither crop nor invert
 * is requested. The crop and invert paths instead parse ListProcessedData back to longs and
 * stretch it again to 0..255. Percent stretching finds its source range in a sorted copy in which
 * no-data and ignore values have been zeroed, then applies the explicit-range linear mapping.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PDS.Geo.Core;

using System.Drawing;

namespace ip
{
    [Serializable]
    public class PdsRaw1BandImgInt64 : PdsRaw1BandImg
    {
        /// <summary>
        /// One decoded value per 8-byte sample, in file order, so its length is columns times rows
        /// times bands.
        /// </summary>
        protected Int64[] ObjConvertedRawImg; // Int64 is the same as long

        public override GenericImage.DataTypes ImgPixelType { get => GenericImage.DataTypes.INT64; }

        public PdsRaw1BandImgInt64(int nColumns, int nRows, string dataFullPath)
        {
            Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.INT64);
        }

        public PdsRaw1BandImgInt64(PDSGeoLabelSimple inLabel)
        {
            SetupByPdsGeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.INT64;
        }

        public PdsRaw1BandImgInt64(PDSGeoLabel4Simple inLabel)
        {
            SetupByPds4GeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.INT64;
        }

        /// <summary>
        /// The pixels come straight from the option's ArrayInt64 instead of being decoded from
        /// bytes, and LoadImg marks the image as already loaded.
        /// </summary>
        public PdsRaw1BandImgInt64(ImageProcessingOption myImageProcOption)
        {
            ObjConvertedRawImg = myImageProcOption.ArrayInt64;
            SetupByOption(myImageProcOption);
            ObjImgPixelType = GenericImage.DataTypes.INT64;
            LoadImg = true;
        }

        /// <summary>
        /// The result replaces ObjStretchResults only when it is non-null, so GetBitmap's default
        /// branch keeps rendering the last good stretch otherwise.
        /// </summary>
        protected override byte[] DataToByteTruncated(ImageProcessingOption myImageProcOption)
        {
            byte[] output = DataToByteTruncated(ObjConvertedRawImg, myImageProcOption);
            if (output != null)
                ObjStretchResults = output;
            return output;
        }

        protected override byte[] DataToByteLinearPercent(ImageProcessingOption myImageProcOption)
        {
            float? lowerPercentage = myImageProcOption.ImgDropLowPercent;
            float? upperPercentage = myImageProcOption.ImgDropHighPercent;
            double? toMinV = myImageProcOption.ImgMinGrayStretchTo;
            double? toMaxV = myImageProcOption.ImgMaxGrayStretchTo;
            // The drop percentages are used as fractions of the pixel count, so 0.02 on 1000
            // pixels skips the 20 lowest sorted values.
            byte[] output = DataToByteLinearPercent(ObjConvertedRawImg, lowerPercentage, upperPercentage, toMinV, toMaxV, myImageProcOption);
            if (output != null)
                ObjStretchResults = output;
            return output;
        }

        protected override byte[] DataToByteLinearByCustomizedGray(ImageProcessingOption myImageProcOption)
        {
            double? fromMinV = myImageProcOption.ImgMinGrayStretchFrom;
            double? fromMaxV = myImageProcOption.ImgMaxGrayStretchFrom;
            double? toMinV = myImageProcOption.ImgMinGrayStretchTo;
            double? toMaxV = myImageProcOption.ImgMaxGrayStretchTo;
            byte[] output = DataToByteLinearByCustomizedGray(ObjConvertedRawImg, fromMinV, fromMaxV, toMinV, toMaxV, myImageProcOption);
            if (output != null)
                ObjStretchResults = output;
            return output;

        }

        protected override byte[] DataToBytePiecewiseLinear(ImageProcessingOption myImageProcOption)
        {
            List<double> inPutGray = myImageProcOption.ListInGray;
            List<double> outPutGray = myImageProcOption.ListoutGray;
            // Each ListInGray breakpoint maps to the ListoutGray value at the same position, and
            // the two lists must have equal length.
            byte[] output = DataToBytePiecewiseLinear(ObjConvertedRawImg, inPutGray, outPutGray);
            if (output != null)
                ObjStretchResults = output;
            return output;
        }

        //overriding methods
        public override string[] ImageInvert1Band(string[] input)
        {
            if (input.Length == 0)
                throw new Exception("The input has no data to be inverted.");
            string[] output = new string[input.Length];

            int i = 0;
            foreach (string s in input)
            {
                // Mirrors the value within the Int64 range, MaxValue + MinValue - v, so nothing
                // overflows.
                long value = Convert.ToInt64(s);
                // Because MaxValue + MinValue is -1, the result is -1 - value: 0 becomes -1, 100
                // becomes -101, and MinValue becomes MaxValue.
                long outputV = Int64.MaxValue + Int64.MinValue - value;
                if (outputV > Int64.MaxValue)
                    outputV = Int64.MaxValue;
                else if (outputV < Int64.MinValue)
                    outputV = Int64.MinValue;

                // The invariant culture keeps the text parseable by the Convert.ToInt64 calls in
                // GetBitmap.
                output[i] = outputV.ToString(CultureInfo.InvariantCulture);
                ++i;
            }

            // GetBitmap's crop and invert branches read this list back, so inversion must run
            // before those branches are used.
            ListProcessedData = output;
            return output;
        }

        public override Bitmap GetBitmap(ImageProcessingOption myImageProcOption)
        {
            Bitmap bitmap = null;
            // Crop is tested before invert, so when both flags are set only the crop branch runs.
            // Every branch copies one grey array into all three channels.
            if (myImageProcOption.BoolDoCrop)
            {
                // An empty processed list in the crop branch leaves the bitmap null, and null is
                // returned without an error.
                if (ListProcessedData.Length > 0)
                {
                    long[] data = new long[ListProcessedData.Length];
                    int cnt = 0;
                    foreach (string value in ListProcessedData)
                    {
                        data[cnt] = Convert.ToInt64(value);
                        ++cnt;
                    }
                    // A fresh option is built because the linear mapping can set the option's
                    // stretch type to NONE, which would otherwise change the caller's option.
                    ImageProcessingOption myImageProcOptionReset = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
                    byte[] output = null;
                    if (!myImageProcOption.BoolDoCropAndStretch)
                    {
                        myImageProcOptionReset.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);
                        // Zero drop percentages map the full data range of the cropped values onto
                        // 0..255.
                        output = DataToByteLinearPercent(data, 0f, 0f, 0f, 255, myImageProcOptionReset);
                    }
                    else
                    {
                        myImageProcOptionReset.ImgStretchType = myImageProcOption.ImgStretchType;
                        // The caller's drop percentages are applied to the cropped values, but the
                        // target range is still fixed at 0..255.
                        output = DataToByteLinearPercent(data, myImageProcOption.ImgDropLowPercent, myImageProcOption.ImgDropHighPercent, 0f, 255, myImageProcOptionReset);
                    }

                    // The width and height come from CropBox, so ListProcessedData must hold
                    // exactly CropBox.Width times CropBox.Height values.
                    bitmap = GetResultsToBitmap(output, output, output, myImageProcOption.CropBox.Width, myImageProcOption.CropBox.Height);
                }

            }
            else if (myImageProcOption.BoolDoInvert)
            {
                // Unlike the crop branch, an empty list here throws instead of returning null.
                if (ListProcessedData.Length > 0)
                {
                    long[] data = new long[ListProcessedData.Length];
                    int cnt = 0;
                    foreach (string value in ListProcessedData)
                    {
                        data[cnt] = Convert.ToInt64(value);
                        ++cnt;
                    }
                    ImageProcessingOption myImageProcOptionReset = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
                    myImageProcOptionReset.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);
                    byte[] output = DataToByteLinearPercent(data, 0f, 0f, 0f, 255, myImageProcOptionReset);

                    // Inverted data covers the whole image, so the full ObjSamples by ObjLines
                    // size is used.
                    bitmap = GetResultsToBitmap(output, output, output, ObjSamples, ObjLines);
                }
                else
                    throw new Exception("PDS Image Processing library cannot save a null bitmap.");
            }
            else
            {
                // This renders whatever an earlier stretch call cached, so one of the DataToByte
                // overrides must have run first.
                bitmap = GetResultsToBitmap(ObjStretchResults, ObjStretchResults, ObjStretchResults, ObjSamples, ObjLines);
            }

            return bitmap;
        }

        public override String[] GetRawList()
        {
            // An empty array throws.
            int dataLength = ObjConvertedRawImg.Length;
            if (dataLength <= 0)
                throw new Exception("The raw data is null.");

            String[] output = new String[dataLength];
            for (int i = 0; i < dataLength; ++i)
            {
                output[i] = ObjConvertedRawImg[i].ToString(CultureInfo.InvariantCulture);
            }

            return output;
        }

        protected override String GetBandMin(ImageProcessingOption myImageProcOption)
        {
            // Sorting works on a copy so the pixel order in ObjConvertedRawImg is kept. After the
            // sort, tmp.Min() equals tmp[0].
            long[] tmp = new long[ObjConvertedRawImg.Length];
            Array.Copy(ObjConvertedRawImg, tmp, ObjConvertedRawImg.Length);
            Array.Sort(tmp);
            long dataMin = tmp.Min();
            // With either flag set, the smallest distinct value is skipped and the next larger one
            // is reported: sorted {-9999, -9999, 3, 7} gives 3. If all values are equal, the
            // minimum stays.
            if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
            {
                for (int i = 0; i < tmp.Length; ++i)
                {
                    if (tmp[i] > dataMin)
                    {
                        dataMin = tmp[i];
                        break;
                    }
                }
            }
            String output = dataMin.ToString(CultureInfo.InvariantCulture);
            return output;
        }

        protected override String GetBandMax(ImageProcessingOption myImageProcOption)
        {
            long[] tmp = new long[ObjConvertedRawImg.Length];
            Array.Copy(ObjConvertedRawImg, tmp, ObjConvertedRawImg.Length);
            Array.Sort(tmp);
            long dataMax = tmp.Max();
            // Only the ignore flag applies here. The largest distinct value is skipped, so sorted
            // {3, 7, 255, 255} gives 7.
            if (myImageProcOption.BoolIgnorePixels)
            {
                for (int i = tmp.Length - 1; i >= 0; --i)
                {
                    if (tmp[i] < dataMax)
                    {
                        dataMax = tmp[i];
                        break;
                    }
                }
            }
            String output = dataMax.ToString(CultureInfo.InvariantCulture);
            return output;
        }

        public override void ConvertRawByte(Byte[] data, int nColumns, int nRows, int nBands)
        {
            // An empty buffer throws before the size checks.
            if (data.Length == 0)
                throw new Exception("The input is null.");

            // Only whole 8-byte samples count, and trailing bytes are ignored. The products are
            // computed as long so large sizes cannot overflow int: 800 bytes give 100 pixels, so
            // 10x10x1 passes and 10x10x2 throws.
            long maxPix = data.Length / 8;
            if (nColumns < 0 || nRows < 0 || nBands < 0
                || (long)nColumns * nRows > maxPix
                || (long)nColumns * nRows * nBands > maxPix)
                throw new Exception("The input does not hold enough data for the given image size.");

            // The checks above bound this product by data.Length / 8, so it fits in an int, and so
            // does k * 8 below.
            int nPix = nColumns * nRows * nBands;
            // This local array is only published to the field after every pixel has
            // decoded. A failure part-way through leaves the previous image untouched.
            Int64[] converted = new Int64[nPix];
            Byte[] BufferData = new byte[8];

            for (int k = 0; k < nPix; ++k)
            {
                int offset = k * 8; // 8-byte
                // Big endian MSB to LSB
                for (int idx = 0; idx < 8; ++idx)
                    BufferData[idx] = data[offset + 8 - 1 - idx];
                // BitConverter reads in host byte order, so the reversal yields the big-endian
                // value on a little-endian host: stored bytes 00 … 00 01 become 1.
                converted[k] = BitConverter.ToInt64(BufferData, 0);
            }
            ObjConvertedRawImg = converted;

            // The string list is rebuilt from the newly published array.
            ListRawData = GetRawList();
        }

        public override void Dispose()
        {
            // After the array is released, any method that reads ObjConvertedRawImg fails until
            // new data is loaded.
            CleanUp();
            ObjConvertedRawImg = null;
        }

        //private methods
        private Int64[] ReplaceNoData(Int64[] input, ImageProcessingOption myImageProcOption)
        {
            // Returns a new array, so the input is never modified. When BoolNoData is set,
            // ImgNoDataValue must be non-null, because .Value on a null difference throws.
            if (input.Length == 0)
                throw new Exception("The input is null.");
            Int64[] output = new Int64[input.Length];
            if (myImageProcOption.BoolNoData)
            {
                for (int i = 0; i < output.Length; ++i)
                {
                    // The difference involves an integer pixel, so within 1e-06 amounts to exact
                    // equality, and matching pixels become 0.
                    if (Math.Abs((input[i] - myImageProcOption.ImgNoDataValue).Value) < 1e-06)
                        output[i] = 0;
                    else
                        output[i] = input[i]; // copy
                }
            }
            else
                Array.Copy(input, output, input.Length);

            return output;
        }

        private Int64[] ReplaceBackgroundPixels(Int64[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("The input is null.");
            Int64[] output = new Int64[input.Length];
            // Works like ReplaceNoData, but for ImgIgnorePixelValue under BoolIgnorePixels.
            if (myImageProcOption.BoolIgnorePixels)
            {
                for (int i = 0; i < output.Length; ++i)
                {
                    if (Math.Abs((input[i] - myImageProcOption.ImgIgnorePixelValue).Value) < 1e-06)
                        output[i] = 0;
                    else
                        output[i] = input[i]; // copy
                }
            }
            else
                Array.Copy(input, output, input.Length);

            return output;
        }

        private double[] FindStretchFromMinMaxByPercentage(Int64[] input, float? lowerPercentage, float? upperPercentage, ImageProcessingOption myImageProcOption)
        {
            // Holds the low bound in element 0 and the high bound in element 1.
            double[] output = new double[2];
            int n = input.Length;
            if (n < 0)
                throw new Exception("PDS Image Processing library failed to find the max&min gray value for the linear stretch process because of null data.");

            // No-data pixels and then ignore pixels are zeroed, so in the sorted copy they fall
            // together at 0.
            Int64[] input1 = ReplaceNoData(input, myImageProcOption);
            Int64[] input2 = ReplaceBackgroundPixels(input1, myImageProcOption);

            Int64[] tmp = new Int64[n];
            Array.Copy(input2, tmp, input.Length);
            Array.Sort(tmp);
            Int64 fromMinV = Int64.MinValue;
            Int64 fromMaxV = Int64.MaxValue;
            // The index is n times the fraction, rounded: 1000 pixels at 0.02 give 20. A null
            // percentage makes the product null, which Convert's object overload turns into 0.
            UInt32 minIndex = Convert.ToUInt32(n * lowerPercentage);
            UInt32 maxIndex = Convert.ToUInt32(n * upperPercentage);

            // With neither flag set, the bounds are read directly. With n = 1000, lower 0.02 and
            // upper 0.01, fromMinV = tmp[20] and fromMaxV = tmp[989].
            if (!myImageProcOption.BoolNoData && !myImageProcOption.BoolIgnorePixels)
            {
                fromMinV = tmp[minIndex];
                fromMaxV = tmp[n - 1 - maxIndex];
            }
            else
            {
                int idx_min = 0;
                int idx_max = n - 1;

                // fromMinV still holds Int64.MinValue here, so this loop only skips leading
                // entries equal to Int64.MinValue.
                for (int i = 0; i < tmp.Length; ++i)
                {
                    if (tmp[i] > fromMinV)
                    {
                        idx_min = i;
                        break;
                    }
                }
                int idx_to_min = (int)(idx_min + minIndex);
                fromMinV = tmp[idx_to_min];
                // After stepping minIndex places in, the bound moves on to the next distinct
                // value: sorted {0, 0, 5, 5, 9} with minIndex 0 gives 5.
                for (int i = (idx_to_min + 1); i < tmp.Length; i++)
                {
                    if (fromMinV != tmp[i])
                    {
                        fromMinV = tmp[i];
                        break;
                    }
                }

                // Likewise, this loop skips trailing Int64.MaxValue entries. It then steps back
                // maxIndex places and moves to the next smaller distinct value, so {0, 0, 5, 5, 9}
                // with maxIndex 0 gives 5.
                for (int i = tmp.Length - 1; i >= 0; --i)
                {
                    if (tmp[i] < fromMaxV)
                    {
                        idx_max = i;
                        break;
                    }
                }
                int idx_to_max = (int)(idx_max - maxIndex);
                fromMaxV = tmp[idx_to_max];
                for (int i = (idx_to_max - 1); i >= 0; --i)
                {
                    if (fromMaxV != tmp[i])
                    {
                        fromMaxV = tmp[i];
                        break;
                    }
                }
            }

            // Large drop percentages can make the bounds cross, so they are swapped to keep the
            // low bound first.
            if (fromMinV <= fromMaxV)
            {
                output[0] = fromMinV;
                output[1] = fromMaxV;
            }
            else
            {
                output[0] = fromMaxV;
                output[1] = fromMinV;
            }
            return output;
        }

        //convert raw data to byte data
        private Byte[] DataToByteTruncated(Int64[] input, ImageProcessingOption myImageProcOption)
        {
            int n = input.Length;
            if (n <= 0)
                throw new Exception("PDS Image Processing library failed to truncate the image because of null data.");
            Byte[] output = new Byte[n];
            // Both branches clamp every value to 0..255, for example 300 to 255, -5 to 0 and 42 to
            // 42, so Convert.ToByte never receives an out-of-range value.
            if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
            {
                for (int i = 0; i < output.Length; ++i)
                {
                    // Flagged pixels keep their raw value, clamped to 0..255.
                    if ((myImageProcOption.ImgNoDataValue != null) && (Math.Abs((input[i] - myImageProcOption.ImgNoDataValue).Value) < 1e-06))
                        output[i] = Convert.ToByte(Math.Max(0, Math.Min(255, input[i])));
                    else if ((myImageProcOption.ImgIgnorePixelValue != null) && (Math.Abs((input[i] - myImageProcOption.ImgIgnorePixelValue).Value) < 1e-06))
                        output[i] = Convert.ToByte(Math.Max(0, Math.Min(255, input[i])));
                    else
                    {
                        if (input[i] > 255)
                            output[i] = Convert.ToByte(255);
                        else if (input[i] < 0)
                            output[i] = Convert.ToByte(0);
                        else
                            output[i] = Convert.ToByte(input[i]);
                    }

                }
            }
            else
            {
                for (int i = 0; i < output.Length; ++i)
                {
                    if (input[i] > 255)
                        output[i] = Convert.ToByte(255);
                    else if (input[i] < 0)
                        output[i] = Convert.ToByte(0);
                    else
                        output[i] = Convert.ToByte(input[i]);
                }
            }

            return output;
        }

        private Byte[] DataToByteLinearPercent(Int64[] input, float? lowerPercentage, float? upperPercentage, double? toMinV, double? toMaxV, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed the linear stretch process because of null data.");
            // The percent-derived bounds become the source range of the explicit-range mapping, so
            // the flag handling there also applies here.
            double[] minMaxV = FindStretchFromMinMaxByPercentage(input, lowerPercentage, upperPercentage, myImageProcOption);
            if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
            {
                // The chosen source range is printed only when reporting to the monitor.
                Console.WriteLine("*** The image will be stretched from minimum gray value of " + minMaxV[0].ToString() + "."); Console.WriteLine("******************************** and maximum gray value of " + minMaxV[1].ToString() + ".");
            }
            double fromMinV = minMaxV[0];
            double fromMaxV = minMaxV[1];

            Byte[] output = DataToByteLinearByCustomizedGray(input, fromMinV, fromMaxV, toMinV, toMaxV, myImageProcOption);
            return output;
        }

        private Byte[] DataToByteLinearByCustomizedGray(Int64[] input, double? fromMinV, double? fromMaxV, double? toMinV, double? toMaxV, ImageProcessingOption myImageProcOption)
        {
            int n = input.Length;
            if (n <= 0)
                throw new Exception("PDS Image Processing library failed the linear stretch process because of null data.");
            Byte[] output = new Byte[n];


            // Null bounds default to a 0..255 target and the full Int64 source range.
            if (toMinV == null)
                toMinV = 0.0;

            if (toMaxV == null)
                toMaxV = 255.0;

            if (fromMinV == null)
                fromMinV = Int64.MinValue;

            if (fromMaxV == null)
                fromMaxV = Int64.MaxValue;

            // A zero-width source range cannot give a slope. Every pixel gets one grey level, the
            // position of fromMinV within the Int64 range scaled to a byte. This also sets the
            // caller's stretch type to NONE.
            if (fromMinV == fromMaxV)
            {
                myImageProcOption.ImgStretchType = ImageProcessingOption.ImageStretchTypes.NONE;
                // The arithmetic runs in double, so fromMinV = 0 sits halfway through the range
                // and gives 127.
                Int64 grayLevelresult = (Int64)(((fromMinV - Int64.MinValue) / UInt64.MaxValue) * 255);
                for (int i = 0; i < output.Length; ++i)
                {
                    output[i] = Convert.ToByte(grayLevelresult);
                }
            }
            else
            {
                double a = 0.0;
                try
                {
                    // The slope maps the source span onto the target span. From 100..1100 to
                    // 0..255 it gives a = 0.255 and b = -25.5, so pixel 600 gives 127.5, which
                    // Convert.ToInt64 rounds to 128.
                    a = ((double)(toMaxV - toMinV)) / ((double)(fromMaxV - fromMinV));
                }
                catch (DivideByZeroException e)
                {
                    throw new Exception("PDS Image Processing library failed the customized linear stretch process because it " + e.Message + ".");
                }
                // A NaN slope leaves every output byte at 0, and the only effect is a monitor
                // message.
                if (!double.IsNaN(a))
                {
                    double b = ((double)toMinV) - a * ((double)fromMinV);
                    Int64 outputV;
                    if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
                    {
                        for (int i = 0; i < output.Length; ++i)
                        {
                            // Pixels matching the no-data or ignore value keep their raw value,
                            // clamped to 0..255, instead of being stretched.
                            if (myImageProcOption.BoolNoData && Math.Abs((input[i] - myImageProcOption.ImgNoDataValue).Value) < 1e-06)
                            {
                                outputV = Math.Max(0, Math.Min(255, input[i]));
                            }
                            else if (myImageProcOption.BoolIgnorePixels && Math.Abs((input[i] - myImageProcOption.ImgIgnorePixelValue).Value) < 1e-06)
                            {
                                outputV = Math.Max(0, Math.Min(255, input[i]));
                            }
                            else
                            {
                                // Values at or beyond the source bounds take the target bounds
                                // directly. Only the interior result is capped, because rounding
                                // can push it past toMaxV.
                                if (input[i] <= fromMinV)
                                    outputV = (Int64)(toMinV);
                                else if (input[i] >= fromMaxV)
                                    outputV = (Int64)(toMaxV);
                                else
                                {
                                    outputV = Convert.ToInt64(input[i] * a + b);
                                    if (outputV > toMaxV)
                                        outputV = (Int64)(toMaxV);
                                }
                            }

                            // Convert.ToByte throws for values outside 0..255, so the target range
                            // has to lie inside that range.
                            output[i] = Convert.ToByte(outputV);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < output.Length; ++i)
                        {
                            if (input[i] <= fromMinV)
                                outputV = (Int64)toMinV;
                            else if (input[i] >= fromMaxV)
                                outputV = (Int64)toMaxV;
                            else
                            {
                                outputV = Convert.ToInt64(input[i] * a + b);
                                if (outputV > toMaxV)
                                    outputV = (Int64)(toMaxV);
                            }

                            output[i] = Convert.ToByte(outputV);
                        }
                    }
                }
                else
                {
                    if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
                        Console.WriteLine("The calculated line parameter (slope value or the interception) is not-a-number.");
                }

            }
            return output;
        }

        private Byte[] DataToBytePiecewiseLinear(Int64[] input, List<double> inPutGray, List<double> outPutGray)
        {
            int n = input.Length;
            if (n <= 0)
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of null data.");
            // The breakpoint lists must have equal length. They are scanned in order and are
            // expected to form consecutive segments.
            var piecesN = inPutGray.Count;
            var outN = outPutGray.Count;
            if (piecesN != outN)
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of invalid number of input parameters.");
            Byte[] output = new Byte[n];

            double tmpValue = 0.0;

            for (int i = 0; i < n; ++i)
            {
                var value = input[i];
                Byte stretchedValue = 0;
                for (int j = 0; j < piecesN - 1; ++j)
                {
                    // A negative product means the value lies strictly between the two
                    // breakpoints, and a zero product means it equals one of them.
                    tmpValue = (inPutGray[j] - value) * (inPutGray[j + 1] - value);
                    if (tmpValue < 0.0)
                    {
                        // With breakpoints in {0, 100, 1000} and out {0, 200, 255}, value 50 falls
                        // in the first segment and maps to 100.
                        stretchedValue = DataTranform(inPutGray[j], inPutGray[j + 1], outPutGray[j], outPutGray[j + 1], value);
                        break;
                    }
                    else if (Math.Abs(tmpValue - 0.0) < Epsilon)
                    {
                        // A value equal to a breakpoint takes that breakpoint's output directly,
                        // so value 100 gives 200 from the first segment and stops there.
                        if (Math.Abs((inPutGray[j] - value) - 0.0) < Epsilon)
                            stretchedValue = (Byte)outPutGray[j];
                        else if (Math.Abs((inPutGray[j + 1] - value) - 0.0) < Epsilon)
                            stretchedValue = (Byte)outPutGray[j + 1];
                        break;
                    }
                }
                // A value that lies in no segment keeps the initial 0.
                output[i] = stretchedValue;
            }

            return output;
        }

        private Byte DataTranform(double aIn, double bIn, double aOut, double bOut, Int64 valueIn)
        {
            double a, b;
            // a and b describe the line through (aIn, aOut) and (bIn, bOut). Equal input
            // breakpoints throw instead of dividing by zero.
            if (Math.Abs((aIn - bIn) - 0.0) > Epsilon)
            {
                a = ((double)(bOut - aOut)) / ((double)(bIn - aIn));
                b = (aOut * bIn - bOut * aIn) / (bIn - aIn);
            }
            else
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of invalid value of input parameters.");
            // For (0, 0) to (100, 200), a = 2 and b = 0, so 50 maps to 100. The byte cast drops
            // any fractional part.
            Byte outputv = (Byte)(a * valueIn + b);

            return outputv;
        }
    }
}
