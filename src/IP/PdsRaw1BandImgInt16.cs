/*
 * Decodes 16-bit signed single-band raster bytes into a short array and turns that array into
 * 8-bit gray data for display. ConvertRawByte fills ObjConvertedRawImg, reading each pixel high
 * byte first in the base class and in stored order in the LSB subclass, and copies it as
 * invariant-culture strings into ListRawData. The protected DataToByte overrides read values from
 * the option, run one of the private stretch routines over the array and cache the bytes in
 * ObjStretchResults. GetBitmap draws that cache unless crop or invert is set; in those cases it
 * parses ListProcessedData back to shorts and stretches it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PDS.Geo.Core;

using System.Globalization;

namespace ip
{
    /// <summary>
    /// Single-band image whose pixels are 16-bit signed integers. All processing works on the
    /// in-memory short array, so one of the ConvertRawByte overloads or the option constructor must
    /// supply it before any stretch, statistic or bitmap call.
    /// </summary>
    [Serializable]
    public class PdsRaw1BandImgInt16 : PdsRaw1BandImg
    {

        #region get set
        /// <summary>
        /// Decoded pixels, one short per pixel, in the order ConvertRawByte reads them. Every
        /// stretch, band statistic and GetRawList reads this array. The option constructor shares
        /// the option's ArrayInt16 instead of copying it, and Dispose drops the reference.
        /// </summary>
        protected short[] ObjConvertedRawImg; //data[ObjNBands*ObjSamples*ObjLines]

        /// <summary>
        /// Returns INT16 as a constant, whatever value ObjImgPixelType holds; the LSB subclass
        /// overrides this property again.
        /// </summary>
        public override GenericImage.DataTypes ImgPixelType
        {
            get
            {
                return GenericImage.DataTypes.INT16;
            }
        }
        #endregion

        #region constructure
        /// <summary>
        /// Hands the size and path to the base Setup with INT16. No pixels are read here, so
        /// ConvertRawByte must run before the array is used.
        /// </summary>
        public PdsRaw1BandImgInt16(int nColumns, int nRows, string dataFullPath)
        {
            Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.INT16);
        }

        /// <summary>
        /// The label gives the image geometry, and the pixel type is then fixed to INT16 after the
        /// label setup has run.
        /// </summary>
        public PdsRaw1BandImgInt16(PDSGeoLabelSimple inLabel)
        {
            SetupByPdsGeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.INT16;
        }

        public PdsRaw1BandImgInt16(PDSGeoLabel4Simple inLabel)
        {
            SetupByPds4GeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.INT16;
        }

        /// <summary>
        /// The array is assigned before SetupByOption runs, and LoadImg is set because the pixels
        /// arrive with the option rather than through ConvertRawByte.
        /// </summary>
        public PdsRaw1BandImgInt16(ImageProcessingOption myImageProcOption)
        {
            ObjConvertedRawImg = myImageProcOption.ArrayInt16;
            SetupByOption(myImageProcOption);
            ObjImgPixelType = GenericImage.DataTypes.INT16;
            LoadImg = true;
        }
        #endregion

        #region override byte

        /// <summary>
        /// Each of these overrides passes the shared pixel array to the private routine of the same
        /// name and keeps a non-null result in ObjStretchResults, which the default branch of
        /// GetBitmap draws.
        /// </summary>
        protected override byte[] DataToByteTruncated(ImageProcessingOption myImageProcOption)
        {
            byte[] data = DataToByteTruncated(ObjConvertedRawImg, myImageProcOption);

            if (data != null)
            {
                ObjStretchResults = data;
            }

            return data;
        }

        protected override byte[] DataToByteLinearPercent(ImageProcessingOption myImageProcOption)
        {
            // The drop values are fractions of the pixel count, not percents.
            // FindStretchFromMinMaxByPercentage multiplies them by the array length to get index
            // offsets, so 0.02 on 10000 pixels skips 200 values.
            float? lowPercentage = myImageProcOption.ImgDropLowPercent;
            float? highPercentage = myImageProcOption.ImgDropHighPercent;
            double? toMinV = myImageProcOption.ImgMinGrayStretchTo;
            double? toMaxV = myImageProcOption.ImgMaxGrayStretchTo;

            byte[] data = DataToByteLinearPercent(ObjConvertedRawImg, lowPercentage, highPercentage,
                                                  toMinV, toMaxV, myImageProcOption);

            if (data != null)
            {
                ObjStretchResults = data;
            }

            return data;
        }

        protected override byte[] DataToByteLinearByCustomizedGray(ImageProcessingOption myImageProcOption)
        {
            double? fromMinV = myImageProcOption.ImgMinGrayStretchFrom;
            double? fromMaxV = myImageProcOption.ImgMaxGrayStretchFrom;
            double? toMinV = myImageProcOption.ImgMinGrayStretchTo;
            double? toMaxV = myImageProcOption.ImgMaxGrayStretchTo;

            byte[] data = DataToByteLinearByCustomizedGray(ObjConvertedRawImg, fromMinV, fromMaxV,
                                                          toMinV, toMaxV, myImageProcOption);

            if (data != null)
            {
                ObjStretchResults = data;
            }

            return data;
        }

        protected override byte[] DataToBytePiecewiseLinear(ImageProcessingOption myImageProcOption)
        {
            // The two lists are paired breakpoints: ListInGray[k] maps to ListoutGray[k]. The
            // private routine throws if their counts differ.
            List<double> inGrayList = myImageProcOption.ListInGray;
            List<double> outGrayList = myImageProcOption.ListoutGray;

            byte[] data = DataToBytePiecewiseLinear(ObjConvertedRawImg, inGrayList, outGrayList);

            if (data != null)
            {
                ObjStretchResults = data;
            }

            return data;
        }

        #endregion

        #region invert no-c# 25 April 2018
        // only for bitmap not for the .img

        public override string[] ImageInvert1Band(string[] input)
        {
            // An empty array throws. Each string is parsed with Convert.ToInt16, so text that is
            // not a whole number within the short range throws while the loop runs.
            if (input.Length == 0)
            {
                throw new Exception("The input has no data to be inverted.");
            }

            string[] output = new string[input.Length];
            int i = 0;

            foreach (string str in input)
            {
                short strV = Convert.ToInt16(str);
                // Mirrors the input within the short range, MaxValue + MinValue - v: 100 becomes
                // -101 and -100 becomes 99, so no value wraps.
                short result = (short)(short.MaxValue + short.MinValue - strV);
                if (result > short.MaxValue)
                {
                    result = short.MaxValue;
                }
                else if (result < short.MinValue)
                {
                    result = short.MinValue;
                }

                output[i] = result.ToString(CultureInfo.InvariantCulture);
                i++;
            }
            // GetBitmap reads ListProcessedData back when BoolDoInvert is set, so this call must
            // come before GetBitmap for an inverted image to be drawn.
            ListProcessedData = output;
            return output;
        }

        #endregion invert

        #region overide others

        public override System.Drawing.Bitmap GetBitmap(ImageProcessingOption myImageProcOption)
        {
            System.Drawing.Bitmap bitMap = null;

            // Crop takes priority over invert. Only the default branch uses the cached
            // ObjStretchResults; the other two rebuild bytes from the strings in
            // ListProcessedData.
            if (myImageProcOption.BoolDoCrop)
            {
                //must after DataToByteTruncated call as it convert the stretch results
                if (ListProcessedData.Length > 0)
                {
                    // Converts the processed strings back to shorts so that the private stretch
                    // routines, which take short arrays, can rescale them.
                    short[] input = new short[ListProcessedData.Length];
                    int i = 0;

                    foreach (string str in ListProcessedData)
                    {
                        input[i] = Convert.ToInt16(str);
                        i++;
                    }
                    ImageProcessingOption tempBitmapOption = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
                    byte[] results = null;
                    // Without BoolDoCropAndStretch the crop is stretched from its own full minimum
                    // to its maximum with no drop. With it, the caller's drop fractions and
                    // stretch type are used, but the output is still 0..255.
                    if (!myImageProcOption.BoolDoCropAndStretch)
                    {
                        tempBitmapOption.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);
                        results = DataToByteLinearPercent(input, 0.0F, 0.0F, 0.0, 255.0, tempBitmapOption);
                    }
                    else
                    {
                        tempBitmapOption.ImgStretchType = myImageProcOption.ImgStretchType;
                        results = DataToByteLinearPercent(input, myImageProcOption.ImgDropLowPercent, myImageProcOption.ImgDropHighPercent, 
                                                         0.0, 255.0, tempBitmapOption);
                    }
                    // The same bytes go into all three channels, so the bitmap is gray. Its size
                    // comes from CropBox, so ListProcessedData must hold exactly Width times
                    // Height values. If the list is empty, this branch is skipped and null is
                    // returned.
                    bitMap = GetResultsToBitmap(results, results, results,
                                                 myImageProcOption.CropBox.Width, myImageProcOption.CropBox.Height);
                }
            }
            else if (myImageProcOption.BoolDoInvert)//the last step in all
            {
                //must after DataToByteTruncated as it convert the stretch results

                if (ListProcessedData.Length > 0)
                {
                    short[] input = new short[ListProcessedData.Length];
                    int i = 0;
                    foreach (string str in ListProcessedData)
                    {
                        input[i] = Convert.ToInt16(str);
                        i++;
                    }

                    ImageProcessingOption tempBitmapOption = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
                    tempBitmapOption.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);

                    // Inversion is followed by a 0..255 linear stretch with no drop, so the
                    // inverted range fills the full gray scale. The bitmap keeps the full sample
                    // and line size.
                    byte[] results = DataToByteLinearPercent(input, 0.0F, 0.0F, 0.0, 255.0, tempBitmapOption);

                    bitMap = GetResultsToBitmap(results, results, results, ObjSamples, ObjLines);
                }
                else
                {
                    throw new Exception("PDS Image Processing library cannot save a null bitmap.");
                }

            }
            else
            {
                // Uses whichever stretch ran last through a DataToByte override. If none has run,
                // ObjStretchResults holds whatever the base class left there.
                bitMap = GetResultsToBitmap(ObjStretchResults, ObjStretchResults, ObjStretchResults, ObjSamples, ObjLines);

            }


            return bitMap;
        }

        #endregion override

        #region double

        public override string[] GetRawList()
        {
            // An empty pixel array throws here. ConvertRawByte relies on this, so zero columns,
            // rows or bands end in this exception rather than in an empty list.
            int length = ObjConvertedRawImg.Length;
            if (length == 0)
            {
                throw new Exception("The raw data is null.");
            }

            string[] results = new string[length];

            for (int i = 0; i < length; i++)
            {
                // Invariant culture keeps negative values and digits in a fixed format, so
                // Convert.ToInt16 can parse the strings back in GetBitmap.
                results[i] = ObjConvertedRawImg[i].ToString(CultureInfo.InvariantCulture);

            }

            return results;
        }

        #endregion

        #region convert byte

        /// <summary>
        /// Sorts a copy so the shared pixel array keeps its order. After sorting, the minimum is
        /// the first element, which Min() also returns.
        /// </summary>
        protected override string GetBandMin(ImageProcessingOption myImageProcOption)
        {
            //could be negative//
            short[] ObjConvertedRawImgCopy = new short[ObjConvertedRawImg.Length];
            Array.Copy(ObjConvertedRawImg, ObjConvertedRawImgCopy, ObjConvertedRawImg.Length);
            Array.Sort(ObjConvertedRawImgCopy);
            short tempMin = ObjConvertedRawImgCopy.Min();

            // With no-data or background handling on, the result moves to the second-smallest
            // distinct value, on the view that the lowest value is the flag. Sorted {-32768,
            // -32768, 5, 7} gives 5. If every pixel is equal, the minimum is kept.
            if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
            {
                for (int i = 0; i < ObjConvertedRawImgCopy.Length; i++)
                {
                    if (ObjConvertedRawImgCopy[i] > tempMin)
                    {
                        tempMin = ObjConvertedRawImgCopy[i];
                        break;
                    }
                }
            }

            string min = tempMin.ToString(CultureInfo.InvariantCulture);

            return min;
        }

        /// <summary>
        /// Works like GetBandMin from the top end of a sorted copy.
        /// </summary>
        protected override string GetBandMax(ImageProcessingOption myImageProcOption)
        {
            short[] ObjConvertedRawImgCopy = new short[ObjConvertedRawImg.Length];
            Array.Copy(ObjConvertedRawImg, ObjConvertedRawImgCopy, ObjConvertedRawImg.Length);
            Array.Sort(ObjConvertedRawImgCopy);
            short tempMax = ObjConvertedRawImgCopy.Max();

            // Only BoolIgnorePixels, not BoolNoData, moves the result down to the second-largest
            // distinct value. Sorted {3, 9, 9} gives 3, and an image with one value keeps it.
            if (myImageProcOption.BoolIgnorePixels)
            {
                for (int i = ObjConvertedRawImgCopy.Length - 1; i >= 0; i--)
                {
                    if (ObjConvertedRawImgCopy[i] < tempMax)
                    {
                        tempMax = ObjConvertedRawImgCopy[i];
                        break;
                    }
                }
            }

            string max = tempMax.ToString(CultureInfo.InvariantCulture);

            return max;
        }
        #endregion convert byte

        #region by cars
        /// <summary>
        /// Decodes pixels stored high byte first. Each pair of bytes is swapped into temp before
        /// BitConverter.ToInt16, which on a little-endian machine reads temp[0] as the low byte.
        /// Bytes 0x01 0x02 become 0x0102 = 258.
        /// </summary>
        public override void ConvertRawByte(byte[] data, int nColumns, int nRows, int nBands)
        {
            if (data.Length == 0)
            {
                throw new Exception("The input is null.");
            }

            // The product is computed in long so that large sizes cannot overflow int. Two bytes
            // are needed per pixel, and integer division ignores an odd trailing byte. For
            // example, 100 by 100 by 1 needs at least 20000 bytes, and extra bytes beyond that are
            // ignored.
            long expectedSize = (long)nColumns * nRows * nBands;

            if (nColumns < 0 || nRows < 0 || nBands < 0 || expectedSize > data.Length / 2)
            {
                throw new Exception("The input is smaller than the image size.");
            }

            int totalSize = (int)expectedSize;

            short[] results = new short[totalSize];

            byte[] temp = new byte[2];

            for (int i = 0; i < totalSize; i++)
            {
                int realIndex = i * 2;

                temp[0] = data[realIndex + 1];
                temp[1] = data[realIndex];

                results[i] = BitConverter.ToInt16(temp, 0);
            }

            ObjConvertedRawImg = results;

            // Rebuilds the string copy of the pixels right after decoding, so ListRawData always
            // matches the new array.
            ListRawData = GetRawList();
        }

        #endregion convert raw byte

        #region cleanup

        /// <summary>
        /// Base cleanup runs first, then the pixel array is released. Any later call that reads
        /// ObjConvertedRawImg fails on the null reference.
        /// </summary>
        public override void Dispose()
        {
            CleanUp();

            ObjConvertedRawImg = null;

        }

        #endregion cleanup

        #region private functions

        /// <summary>
        /// Returns a new array and leaves the input untouched. When BoolNoData is set, pixels
        /// within 1e-06 of ImgNoDataValue become 0; otherwise the input is copied as it is.
        /// </summary>
        private short[] ReplaceNoData(short[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
            {
                throw new Exception("The input is null.");
            }

            short[] results = new short[input.Length];

            if (myImageProcOption.BoolNoData)
            {
                for (int i = 0; i < results.Length; i++)
                {
                    // The comparison is done in double with a small tolerance because the flag
                    // value is a double while the pixels are whole numbers.
                    double? deltaNegative = (double)input[i] - myImageProcOption.ImgNoDataValue;

                    if (Math.Abs(deltaNegative.Value) < 1e-06)
                    {
                        results[i] = 0;
                    }
                    else
                    {
                        results[i] = input[i];
                    }
                }
            }
            else
            {
                Array.Copy(input, results, input.Length);
            }
            return results;
        }

        /// <summary>
        /// Same pattern as ReplaceNoData, keyed on BoolIgnorePixels and ImgIgnorePixelValue. The
        /// two are applied in sequence, so a pixel that matches either flag ends up as 0.
        /// </summary>
        private short[] ReplaceBackgroundPixels(short[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
            {
                throw new Exception("The input is null.");
            }

            short[] results = new short[input.Length];

            if (myImageProcOption.BoolIgnorePixels)
            {
                for (int i = 0; i < results.Length; i++)
                {
                    double? deltaNegative = (double)input[i] - myImageProcOption.ImgIgnorePixelValue;

                    if (Math.Abs(deltaNegative.Value) < 1e-06)
                    {
                        results[i] = 0;
                    }
                    else
                    {
                        results[i] = input[i];
                    }
                }
            }
            else
            {
                Array.Copy(input, results, input.Length);
            }

            return results;
        }

        /// <summary>
        /// Returns {low, high} gray values for a linear stretch from a sorted copy of the pixels,
        /// with flagged pixels first replaced by 0. The result is always ordered so that element 0
        /// is not greater than element 1.
        /// </summary>
        private double[] FindStretchFromMinMaxByPercentage(short[] input, float? lowerPercentage, float? upperPercentage,
            ImageProcessingOption myImageProcOption)
        {
            //find all pixels from small to large
            double[] minMax = new double[2];
            int arraySize = input.Length;
            if (arraySize < 0)
            {
                throw new Exception("PDS Image Processing library failed to find the max&min gray value for the linear stretch process "
                                    + "because of null data.");
            }

            short[] input1 = ReplaceNoData(input, myImageProcOption);
            short[] tempArray = ReplaceBackgroundPixels(input1, myImageProcOption);

            short[] sortedCopy = new short[arraySize];
            Array.Copy(tempArray, sortedCopy, input.Length);

            Array.Sort(sortedCopy);

            short tempMin = 0;
            short tempMax = short.MaxValue;

            // Percent-of-count offsets: 10000 pixels with 0.02 low and 0.01 high give 200 and 100.
            // A null fraction makes the product null, which converts to 0.
            ulong? lowerBound = Convert.ToUInt32(arraySize * lowerPercentage);
            ulong? upperBound = Convert.ToUInt32(arraySize * upperPercentage);

            // Without flags, the bounds are direct indexes into the sorted values. With the
            // offsets above, the low bound is sortedCopy[200] and the high bound is
            // sortedCopy[9899].
            if (!myImageProcOption.BoolNoData && !myImageProcOption.BoolIgnorePixels)
            {
                tempMin = sortedCopy[(long)lowerBound];
                tempMax = sortedCopy[arraySize - 1 - (long)upperBound];
            }
            else
            {
                // tempMin starts at 0, so this scan finds the first value above zero. It skips the
                // zeros left by replaced flagged pixels and also every negative pixel. If no value
                // is above zero, minIndex stays 0.
                int minIndex = 0;
                int maxIndex = arraySize - 1;
                for (int i = 0; i < sortedCopy.Length; i++)
                {
                    if (sortedCopy[i] > tempMin)
                    {
                        minIndex = i;
                        break;
                    }
                }

                // After skipping the low fraction, capped at the last value, the low clip moves on
                // to the next distinct value, so a run of equal values at the cut is not used as
                // the lower bound.
                int newlowerBound = (int)Math.Min(minIndex + (long)lowerBound, arraySize - 1);
                tempMin = sortedCopy[newlowerBound];
                for (int i = newlowerBound + 1; i < sortedCopy.Length; i++)
                {
                    if (sortedCopy[i] != tempMin)
                    {
                        tempMin = sortedCopy[i];
                        break;
                    }
                }

                // tempMax starts at short.MaxValue, so this scan finds the last value below the
                // saturated maximum.
                for (int i = sortedCopy.Length - 1; i >= 0; i--)
                {
                    if (sortedCopy[i] < tempMax)
                    {
                        maxIndex = i;
                        break;
                    }
                }

                // The high clip moves back by the high offset from that index and then down to the
                // next lower distinct value, which mirrors the low side. Sorted {0, 0, 3, 5, 8,
                // 32767} with no drop gives low 5 and high 5.
                int newupperBound = (int)(maxIndex - (long)upperBound);
                tempMax = sortedCopy[newupperBound];
                for (int i = newupperBound - 1; i >= 0; i--)
                {
                    if (sortedCopy[i] != tempMax)
                    {
                        tempMax = sortedCopy[i];
                        break;
                    }
                }
            }

            // Stepping to neighbouring distinct values from both ends can cross over on narrow
            // data, so the pair is swapped to keep low before high.
            if (tempMin <= tempMax)
            {
                minMax[0] = tempMin;
                minMax[1] = tempMax;
            }
            else
            {
                minMax[0] = tempMax;
                minMax[1] = tempMin;
            }

            return minMax;
        }

        /// <summary>
        /// Saturated extremes map to 255 and 0, and the rest are clamped to 0..255. With no-data or
        /// background handling on, pixels equal to a flagged value keep their raw value, clamped
        /// to 0..255 as well.
        /// </summary>
        private byte[] DataToByteTruncated(short[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
            {
                throw new Exception("PDS Image Processing library failed to truncate the image because of null data.");
            }

            // Without flags, each pixel is clamped into the byte range: -5 becomes 0, 300 becomes
            // 255 and 42 stays 42.
            byte[] results = new byte[input.Length];

            if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
            {
                for (int i = 0; i < results.Length; i++)
                {
                    // the max and min of the data
                    if (input[i] == short.MaxValue)
                    {
                        results[i] = Convert.ToByte(255);
                    }
                    else if (input[i] == short.MinValue)
                    {
                        results[i] = Convert.ToByte(0);
                    }
                    else if (myImageProcOption.ImgNoDataValue != null && Math.Abs((double)input[i] - (double)myImageProcOption.ImgNoDataValue) < 1e-06)
                    {
                        results[i] = Convert.ToByte(Math.Max(0, Math.Min(255, (int)input[i])));
                    }
                    else if (myImageProcOption.ImgIgnorePixelValue != null && Math.Abs((double)input[i] - (double)myImageProcOption.ImgIgnorePixelValue) < 1e-06)
                    {
                        results[i] = Convert.ToByte(Math.Max(0, Math.Min(255, (int)input[i])));
                    }
                    else
                    {
                        if (input[i] > 255)
                        {
                            results[i] = Convert.ToByte(255);
                        }
                        else if (input[i] < 0)
                        {
                            results[i] = Convert.ToByte(0);
                        }
                        else
                        {
                            results[i] = Convert.ToByte(input[i]);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < results.Length; i++)
                {
                    if (input[i] > 255)
                    {
                        results[i] = Convert.ToByte(255);
                    }
                    else if (input[i] < 0)
                    {
                        results[i] = Convert.ToByte(0);
                    }
                    else
                    {
                        results[i] = Convert.ToByte(input[i]);
                    }
                }
            }


            return results;

        }

        /// <summary>
        /// Picks the stretch bounds from the data and delegates the mapping to
        /// DataToByteLinearByCustomizedGray. Low, high and flag handling therefore follow the same
        /// rules as a customized stretch.
        /// </summary>
        private byte[] DataToByteLinearPercent(short[] input, float? lowerPercentage, float? upperPercentage,
            double? toMinV, double? toMaxV, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
            {
                throw new Exception("PDS Image Processing library failed the linear stretch process because of null data.");
            }

            //find all pixels from small to large to the original gray value 
            double[] minMax = FindStretchFromMinMaxByPercentage(input, lowerPercentage, upperPercentage,
                                                                     myImageProcOption);

            // The chosen bounds go to the console only when the reporter type is MONITOR.
            if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
            {
                Console.WriteLine("*** The image will be stretched from minimum gray value of " +
                    minMax[0].ToString() + ".");
                Console.WriteLine("******************************** and maximum gray value of " +
                    minMax[1].ToString() + ".");
            }

            // The bounds are whole short values, so the pass through float changes nothing.
            double fromMinV = (float)minMax[0];
            double fromMaxV = (float)minMax[1];

            //use the min & max gray to do the stretch
            byte[] results = DataToByteLinearByCustomizedGray(input, fromMinV, fromMaxV, toMinV, toMaxV, myImageProcOption);

            return results;
        }

        private byte[] DataToByteLinearByCustomizedGray(short[] input, double? fromMinV, double? fromMaxV,
                                                  double? toMinV, double? toMaxV, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
            {
                throw new Exception("PDS Image Processing library failed the linear stretch process because of null data.");
            }

            int arraySize = input.Length;
            byte[] output = new byte[arraySize];

            // Missing target bounds default to the full byte range, and missing source bounds
            // default to the full short range.
            if (toMinV == null)
            {
                toMinV = 0;
            }

            if (toMaxV == null)
            {
                toMaxV = 255;
            }

            if (fromMinV == null)
            {
                fromMinV = short.MinValue;
            }
            if (fromMaxV == null)
            {
                fromMaxV = short.MaxValue;
            }

            double slope;
            // A zero-width source range cannot define a slope. The caller's option is switched to
            // no stretch, and every output byte gets the source value's place in the 16-bit range
            // scaled to 255. Source 0 gives 32768 / 65535 * 255 = 127.5, which truncates to 127.
            if (fromMinV == fromMaxV)
            {
                myImageProcOption.ImgStretchType = ImageProcessingOption.ImageStretchTypes.NONE;

                double? scaledGray = (fromMinV - short.MinValue) / ushort.MaxValue * byte.MaxValue;
                short tempResult = (short)scaledGray.Value;

                for (int i = 0; i < output.Length; i++)
                {
                    output[i] = Convert.ToByte(tempResult);
                }

                return output;
            }

            try
            {
                // The line maps fromMinV to toMinV and fromMaxV to toMaxV. For 100..300 to 0..255,
                // the slope is 1.275 and the intercept is -127.5.
                slope = ((double)toMaxV - (double)toMinV) / ((double)fromMaxV - (double)fromMinV);
            }
            catch (DivideByZeroException e)
            {
                throw new Exception("PDS Image Processing library failed the customized linear stretch process because it "
                    + e.Message + ".");
            }
            
            // A NaN slope returns the array as first allocated, so every byte is 0.
            if(double.IsNaN(slope))
            {
                if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR) Console.WriteLine("The calculated line parameter (slope value or the interception) is not-a-number.");
                
                return output;
            }

            double interception = (double)toMinV - ((double)fromMinV * slope);

            if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
            {
                for (int i = 0; i < output.Length; i++)
                {
                    short results;
                    // Flagged pixels keep their raw value, clamped to 0..255, instead of being
                    // stretched.
                    if (myImageProcOption.BoolNoData && Math.Abs((double)input[i] - (double)myImageProcOption.ImgNoDataValue) < 1e-06)
                    {
                        results = (short)Math.Max(0, Math.Min(255, (int)input[i]));
                    }
                    else if (myImageProcOption.BoolIgnorePixels && Math.Abs((double)input[i] - (double)myImageProcOption.ImgIgnorePixelValue) < 1e-06)
                    {
                        results = (short)Math.Max(0, Math.Min(255, (int)input[i]));
                    }
                    else
                    {
                        // Pixels at or below the source minimum take toMinV, and pixels at or
                        // above the source maximum take toMaxV. Only values strictly inside the
                        // range use the line.
                        if (input[i] <= (double)fromMinV)
                        {
                            results = (short)toMinV;
                        }
                        else if (input[i] >= (double)fromMaxV)
                        {
                            results = (short)toMaxV;
                        }
                        else
                        {
                            // Convert.ToInt16 rounds to the nearest value, with halves going to
                            // even. With the line above, pixel 200 gives 127.5, which rounds to
                            // 128. Rounding can overshoot toMaxV, so the result is capped after
                            // the conversion.
                            results = Convert.ToInt16(input[i] * slope + interception);
                            if (results > (double)toMaxV) results = (short)toMaxV;
                        }
                    }

                    // Convert.ToByte throws for values outside 0..255, so toMinV and toMaxV must
                    // lie within that range.
                    output[i] = Convert.ToByte(results);
                }
            }
            else
            {
                for (int i = 0; i < output.Length; i++)
                {
                    short results;
                    if (input[i] <= (double)fromMinV)
                    {
                        results = (short)toMinV;
                    }
                    else if (input[i] >= (double)fromMaxV)
                    {
                        results = (short)toMaxV;
                    }
                    else
                    {
                        // The same mapping without flag checks. Every pixel is clamped to the
                        // target range or placed on the line.
                        results = Convert.ToInt16(input[i] * slope + interception);
                        if (results > (double)toMaxV) results = (short)toMaxV;
                    }
                    output[i] = Convert.ToByte(results);
                }
            }

            return output;
        }

        /// <summary>
        /// Maps each pixel through consecutive breakpoint pairs and takes the first pair that
        /// contains it. Pixels outside every pair stay 0. With inputs {0, 100, 1000} and outputs
        /// {0, 200, 255}: 50 maps to 100, 100 maps to 200, and 2000 maps to 0.
        /// </summary>
        private byte[] DataToBytePiecewiseLinear(short[] input, List<double> inPutGray, List<double> outPutGray)
        {
            if (input.Length == 0)
            {
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of null data.");
            }

            int inSize = inPutGray.Count;
            int outSize = outPutGray.Count;

            if (inSize != outSize)
            {
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of invalid number of input parameters.");
            }

            byte[] output = new byte[input.Length];

            for (int i = 0; i < input.Length; i++)
            {
                short v = input[i];
                byte result = 0;
                for (int j = 0; j < inSize - 1; j++)
                {
                    // The product is negative only when v lies strictly between the two
                    // breakpoints, whichever of them is larger. It is near zero when v equals one
                    // of them.
                    double temp = ((inPutGray[j] - (double)v) * (inPutGray[j + 1] - (double)v));
                    if (temp < 0.0)
                    {
                        result = DataTranform(inPutGray[j], inPutGray[j + 1], outPutGray[j], outPutGray[j + 1], v);
                        break;
                    }
                    else if (Math.Abs(temp - 0) < Epsilon)
                    {
                        // A value that sits on a breakpoint takes that breakpoint's output
                        // directly, without interpolation. In either case the scan stops at the
                        // first pair that matches.
                        if (Math.Abs((inPutGray[j] - (double)v) - 0.0) < Epsilon)
                        {
                            result = (byte)outPutGray[j];
                        }
                        else if (Math.Abs((inPutGray[j + 1] - (double)v) - 0.0) < Epsilon)
                        {
                            result = (byte)outPutGray[j + 1];
                        }

                        break;
                    }
                }

                output[i] = result;
            }

            return output;
        }

        /// <summary>
        /// Evaluates the line through (aIn, aOut) and (bIn, bOut) at valueIn. m is the slope and n
        /// is the intercept written so that aIn gives exactly aOut. For (0, 0) and (100, 200), m is
        /// 2 and n is 0.
        /// </summary>
        private byte DataTranform(double aIn, double bIn, double aOut, double bOut, short valueIn)
        {
            double m;
            double n;
            // Breakpoints with equal input values have no slope, so such a pair throws instead of
            // dividing.
            if (Math.Abs(aIn - bIn) > Epsilon)
            {
                m = (bOut - aOut) / (bIn - aIn);
                n = (aOut * bIn - bOut * aIn) / (bIn - aIn);
            }
            else
            {
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process "
                                     + "because of invalid value of input parameters.");
            }



            // The cast to byte drops the fractional part, so 127.9 becomes 127 rather than being
            // rounded.
            byte valueOut = (byte)(m * valueIn + n);


            return valueOut;
        }

        #endregion private
    }

    /// <summary>
    /// Variant of the 16-bit image for data stored low byte first. Only the pixel type and byte
    /// decoding differ; all stretches and statistics are inherited.
    /// </summary>
    [Serializable]
    public class PdsRaw1BandImgInt16LSB : PdsRaw1BandImgInt16
    {
        #region get set
        /// <summary>
        /// Reports INT16LSB so that callers can tell this byte order apart from the base type.
        /// </summary>
        public override GenericImage.DataTypes ImgPixelType
        {
            get
            {
                return GenericImage.DataTypes.INT16LSB;
            }
        }
        #endregion

        #region constructure
        public PdsRaw1BandImgInt16LSB(int nColumns, int nRows, string dataFullPath)
            : base(nColumns, nRows, dataFullPath)
        {
            // The base constructor runs first with INT16, and this call repeats the setup so the
            // stored pixel type becomes INT16LSB.
            Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.INT16LSB);
        }

        public PdsRaw1BandImgInt16LSB(PDSGeoLabelSimple inLabel)
            : base (inLabel)
        {
            // The label setup runs again after the base constructor, and the pixel type set there
            // is replaced with INT16LSB.
            SetupByPdsGeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.INT16LSB;
        }

        public PdsRaw1BandImgInt16LSB (PDSGeoLabel4Simple inLabel):base(inLabel)
        {
            SetupByPds4GeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.INT16LSB;
        }

        public PdsRaw1BandImgInt16LSB(ImageProcessingOption myImageProcOption):base(myImageProcOption)
        {
            // The base constructor has already shared the option's array and run SetupByOption.
            // These lines reassign the same array and replace the INT16 type.
            ObjConvertedRawImg = myImageProcOption.ArrayInt16;
            ObjImgPixelType = GenericImage.DataTypes.INT16LSB;
            LoadImg = true;
        }
        #endregion

        #region convert byte

        /// <summary>
        /// Same size checks and string rebuild as the base ConvertRawByte, but the bytes are kept
        /// in stored order. On a little-endian machine, 0x01 0x02 decodes to 0x0201 = 513.
        /// </summary>
        public override void ConvertRawByte(byte[] data, int nColumns, int nRows, int nBands)
        {
            if (data.Length == 0)
            {
                throw new Exception("The input is null.");
            }

            long expectedSize = (long)nColumns * nRows * nBands;

            if (nColumns < 0 || nRows < 0 || nBands < 0 || expectedSize > data.Length / 2)
            {
                throw new Exception("The input is smaller than the image size.");
            }

            int totalSize = (int)expectedSize;

            short[] results = new short[totalSize];

            byte[] temp = new byte[2];

            for (int i = 0; i < totalSize; i++)
            {
                int realIndex = i * 2;

                temp[0] = data[realIndex];//switch
                temp[1] = data[realIndex + 1];

                results[i] = BitConverter.ToInt16(temp, 0);
            }

            ObjConvertedRawImg = results;

            ListRawData = GetRawList();
        }

        #endregion convert raw byte
    }
}
