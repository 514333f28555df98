/*
 * Holds a one-band image of signed 32-bit pixels and turns it into 8-bit gray for display.
 * ConvertRawByte decodes the pixel bytes as big-endian into ObjConvertedRawImg, and the stretch
 * overrides (truncate, linear by percent, linear by custom gray, piecewise linear) map those
 * values to bytes. Each non-null result is kept in ObjStretchResults. GetBitmap draws a gray
 * bitmap from those cached bytes, or, for crop and invert, parses the strings in ListProcessedData
 * and stretches them again onto 0..255. The percent stretch finds its input range on a sorted copy
 * and then hands off to the custom-gray stretch.
 */
using System;
using System.Linq;

using PDS.Geo.Core;

namespace ip
{
    [Serializable]
    public class PdsRaw1BandImgInt32 : PdsRaw1BandImg
    {
        /// <summary>
        /// Decoded pixel values, set by ConvertRawByte or the option constructor. Every stretch,
        /// min/max and list method reads them, and Dispose sets the field to null.
        /// </summary>
        protected int[] ObjConvertedRawImg;

        /// <summary>
        /// Returns INT32 whatever ObjImgPixelType holds; the LSB subclass overrides it.
        /// </summary>
        public override GenericImage.DataTypes ImgPixelType
        {
            get
            {
                return GenericImage.DataTypes.INT32;
            }
        }

        /// <summary>
        /// Only records size, path and pixel type; no pixel data is decoded here.
        /// </summary>
        public PdsRaw1BandImgInt32(int nColumns, int nRows, string dataFullPath)
        {
            Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.INT32);
        }

        public PdsRaw1BandImgInt32(PDSGeoLabelSimple inLabel)
        {
            SetupByPdsGeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.INT32;
        }

        public PdsRaw1BandImgInt32(PDSGeoLabel4Simple inLabel)
        {
            SetupByPds4GeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.INT32;
        }

        /// <summary>
        /// The pixel array comes straight from the option, so ConvertRawByte is not needed, and
        /// LoadImg is set to true at the end.
        /// </summary>
        public PdsRaw1BandImgInt32(ImageProcessingOption myImageProcOption)
        {
            ObjConvertedRawImg = myImageProcOption.ArrayInt32;            
            SetupByOption(myImageProcOption);
            ObjImgPixelType = GenericImage.DataTypes.INT32;
            LoadImg = true;
        }

        #region Override method

        /// <summary>
        /// Each override reads its parameters from the option and runs the matching private Int32
        /// routine on ObjConvertedRawImg. It caches a non-null result in ObjStretchResults, which
        /// the default path of GetBitmap draws.
        /// </summary>
        protected override byte[] DataToByteTruncated(ImageProcessingOption myImageProcOption)
        {
            byte[] results = DataToByteTruncated(ObjConvertedRawImg, myImageProcOption);
            if (results != null) ObjStretchResults = results;
            return results;
        }

        protected override byte[] DataToByteLinearPercent(ImageProcessingOption myImageProcOption)
        {
            // Drop percents go to FindStretchFromMinMaxByPercentage to pick the input range; the
            // output range may be null, which later defaults to 0..255.
            float? lowerPercentage = myImageProcOption.ImgDropLowPercent;
            float? upperPercentage = myImageProcOption.ImgDropHighPercent;
            double? toMinV = myImageProcOption.ImgMinGrayStretchTo;
            double? toMaxV = myImageProcOption.ImgMaxGrayStretchTo;
            byte[] results = DataToByteLinearPercent(ObjConvertedRawImg, lowerPercentage, upperPercentage, toMinV, toMaxV, myImageProcOption);
            if (results != null) ObjStretchResults = results;
            return results;
        }

        protected override byte[] DataToByteLinearByCustomizedGray(ImageProcessingOption myImageProcOption)
        {

            // Any of these four limits may be null; DataToByteLinearByCustomizedGray fills in the
            // full Int32 input range and 0..255 output.
            double? fromMinV = myImageProcOption.ImgMinGrayStretchFrom;
            double? fromMaxV = myImageProcOption.ImgMaxGrayStretchFrom;
            double? toMinV = myImageProcOption.ImgMinGrayStretchTo;
            double? toMaxV = myImageProcOption.ImgMaxGrayStretchTo;
            byte[] results = DataToByteLinearByCustomizedGray(ObjConvertedRawImg, fromMinV, fromMaxV, toMinV, toMaxV, myImageProcOption);
            if (results != null) ObjStretchResults = results;
            return results;
        }

        protected override byte[] DataToBytePiecewiseLinear(ImageProcessingOption myImageProcOption)
        {
            // The two lists are paired breakpoints and must have the same count, or the private
            // routine throws.
            System.Collections.Generic.List<double> inV = myImageProcOption.ListInGray;
            System.Collections.Generic.List<double> outV = myImageProcOption.ListoutGray;
            byte[] results = DataToBytePiecewiseLinear(ObjConvertedRawImg, inV, outV);
            if (results != null) ObjStretchResults = results;
            return results;
        }

        public override string[] ImageInvert1Band(string[] input)
        {
            // Each value is mirrored within the Int32 range, MaxValue + MinValue - v, so 0 becomes
            // -1 and -1 becomes 0; Int32.MinValue becomes Int32.MaxValue, and nothing wraps.
            if (input.Length == 0) throw new Exception("The input has no data to be inverted.");

            string[] results = new string[input.Length];
            int index = 0;
            foreach (string v in input)
            {
                // Convert.ToInt32 on a string parses with the current culture and throws on text
                // that is not an integer in range.
                Int32 value = System.Convert.ToInt32(v);
                Int32 tValue = Int32.MaxValue + Int32.MinValue - value;
                if (tValue > Int32.MaxValue) tValue = Int32.MaxValue;
                else if (tValue < Int32.MinValue) tValue = Int32.MinValue;

                results[index] = tValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                index++;
            }
            // Saved so the invert path of GetBitmap can parse these values back and stretch them.
            ListProcessedData = results;
            return results;
        }   

        /// <summary>
        /// Builds a gray bitmap by passing the same byte array as red, green and blue. Crop takes
        /// precedence over invert. Without either flag, the bytes cached by the last stretch
        /// override are drawn, so one of those must have run first.
        /// </summary>
        public override System.Drawing.Bitmap GetBitmap(ImageProcessingOption myImageProcOption)
        {
            System.Drawing.Bitmap results = null;
            if (myImageProcOption.BoolDoCrop)
            {
                // With crop set and no processed data, no bitmap is built and null is returned.
                if (ListProcessedData.Length != 0)
                {
                    int[] pData = new Int32[ListProcessedData.Length];
                    int count = 0;
                    foreach(string v in ListProcessedData)
                    {
                        pData[count] = System.Convert.ToInt32(v);
                        ++count;
                    }

                    // A fresh option is used, so only the settings set on it here apply to the
                    // re-stretch.
                    var myImageProcOption2 = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
                    byte[] rGredPixels = null;
                    if (!myImageProcOption.BoolDoCropAndStretch)
                    {
                        myImageProcOption2.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);
                        // Drop factors of 0 use the full sorted range of the cropped values,
                        // mapped onto 0..255.
                        rGredPixels = DataToByteLinearPercent(pData, 0, 0, 0, 255, myImageProcOption2);
                    }
                    else
                    {
                        myImageProcOption2.ImgStretchType = myImageProcOption.ImgStretchType;
                        // Crop-and-stretch keeps the caller's drop percents but still maps onto
                        // 0..255.
                        rGredPixels = DataToByteLinearPercent(pData, myImageProcOption.ImgDropLowPercent, myImageProcOption.ImgDropHighPercent, 0, 255, myImageProcOption2);
                    }
                    
                    // The bitmap takes the crop box size, so ListProcessedData must hold exactly
                    // Width times Height values.
                    results = GetResultsToBitmap(rGredPixels, rGredPixels, rGredPixels, myImageProcOption.CropBox.Width, myImageProcOption.CropBox.Height);
                } 
            }
            else if (myImageProcOption.BoolDoInvert)
            {
                if (ListProcessedData.Length != 0)
                {
                    Int32[] pData = new Int32[ListProcessedData.Length];
                    int count = 0;
                    foreach (string v in ListProcessedData)
                    {
                        pData[count] = System.Convert.ToInt32(v);
                        ++count;
                    }

                    var myImageProcOption2 = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
                    myImageProcOption2.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);
                    // Inverted values are spread over their own full range, so the darkest
                    // inverted pixel becomes 0 and the brightest 255.
                    byte[] rGredPixels = DataToByteLinearPercent(pData, 0, 0, 0, 255, myImageProcOption2);

                    // Uses the full image size, ObjSamples by ObjLines.
                    results = GetResultsToBitmap(rGredPixels, rGredPixels, rGredPixels, ObjSamples, ObjLines);
                }
                else throw new Exception("PDS Image Processing library cannot save a null bitmap.");
            }
            else
            {
                results = GetResultsToBitmap(ObjStretchResults,
                                                     ObjStretchResults,
                                                     ObjStretchResults,
                                                     ObjSamples,
                                                     ObjLines);
            }

            return results;
        }

        public override string[] GetRawList()
        {
            // Empty pixel data throws; a null array would fail on Length before the check.
            int numbytes = ObjConvertedRawImg.Length;
            if (!(numbytes > 0)) throw new Exception("The raw data is null.");

            // One invariant-culture string per pixel, in array order; ConvertRawByte stores this
            // list in ListRawData.
            string[] results = new string[numbytes];
            for (int ir = 0; ir < numbytes; ir++)
            {
                results[ir] = ObjConvertedRawImg[ir].ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            return results;
        }

        protected override string GetBandMin(ImageProcessingOption myImageProcOption)
        {
            // Sorting is done on a copy so the pixel order of ObjConvertedRawImg is kept.
            int[] testValues = new Int32[ObjConvertedRawImg.Length];
            Array.Copy(ObjConvertedRawImg, testValues, ObjConvertedRawImg.Length); 
            Array.Sort(testValues);            
            int minValue = testValues.Min();
            // With no-data or ignore-pixel flags set, the lowest value is skipped and the next
            // larger distinct value is returned. For example, sorted [-9999, 3, 3, 7] gives 3. If
            // every value is equal, the minimum stays.
            if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
            {                
                for (int ic = 0; ic < testValues.Length; ++ic)
                {
                    if (testValues[ic] > minValue)
                    {
                        minValue = testValues[ic];
                        break;
                    }
                }                
            }

            string results = minValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return results;
        }

        protected override string GetBandMax(ImageProcessingOption myImageProcOption)
        {
            int[] testValues = new Int32[ObjConvertedRawImg.Length];
            Array.Copy(ObjConvertedRawImg, testValues, ObjConvertedRawImg.Length);
            Array.Sort(testValues);
            int maxValue = testValues.Max();

            // Only the ignore-pixel flag drops the top value here. Sorted [1, 5, 9, 65535] gives
            // 9.
            if (myImageProcOption.BoolIgnorePixels)
            {                
                for (int ic = testValues.Length - 1; !(ic < 0); --ic)
                {
                    if (testValues[ic] < maxValue)
                    {
                        maxValue = testValues[ic];
                        break;
                    }
                }                
            }

            string results = maxValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return results;
        }

        public override void ConvertRawByte(byte[] data, int nColumns, int nRows, int nBands)
        {
            // Pixels are 4 bytes each and read big-endian.
            if (data.Length == 0) throw new Exception("The input is null.");

            // Computed in long so a large width, height and band product cannot wrap before the
            // size check. For example, 2 columns by 3 rows by 1 band needs 24 bytes, and extra
            // trailing bytes are ignored.
            long numPixels = (long)nColumns * nRows * nBands;
            if (nColumns < 0 || nRows < 0 || nBands < 0 || numPixels > data.Length / 4)
                throw new Exception("The input does not hold the expected number of pixels.");

            int numbytes = (int)numPixels;
            Int32[] tempData = new Int32[numbytes];
            Byte[] val = new byte[4];
            for (int i = 0; i < numbytes; i++)
            {
                int nS = i * 4;
                // Bytes are copied in reverse, and BitConverter reads in host order. On a
                // little-endian host, 00 00 01 02 becomes 02 01 00 00 and reads as 258.
                for (int k = 0; k < 4; k++) val[k] = data[nS + 4 - 1 - k];
                tempData[i] = BitConverter.ToInt32(val, 0);
            }
                        
            ObjConvertedRawImg = tempData;
            // ListRawData is rebuilt from the new pixels right away, so it always matches
            // ObjConvertedRawImg after a conversion.
            ListRawData = GetRawList();
        }

        public override void Dispose()
        {
            CleanUp();
            ObjConvertedRawImg = null;
        }

        #endregion

        #region Private method

        /// <summary>
        /// Returns a copy; without the no-data flag it is a plain copy.
        /// </summary>
        private Int32[] ReplaceNoData(Int32[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0) throw new Exception("The input is null.");

            Int32[] newData = new Int32[input.Length];
            if (myImageProcOption.BoolNoData)
            {
                for (int kCount = 0; kCount < newData.Length; ++kCount)
                {
                    // A matching pixel is set to 0 on a copy, and the input is left unchanged. The
                    // difference is taken in double, so only an exact match counts.
                    if (Math.Abs(((double)input[kCount] - myImageProcOption.ImgNoDataValue).Value) < 1e-06) newData[kCount] = 0;
                    else newData[kCount] = input[kCount];
                }
            }
            else Array.Copy(input, newData, input.Length);
            return newData;
        }

        /// <summary>
        /// Same scheme as ReplaceNoData, but for the ignore-pixel value. Pixels equal to it become
        /// 0 on a copy, and the input stays as it was.
        /// </summary>
        private Int32[] ReplaceBackgroundPixels(Int32[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0) throw new Exception("The input is null.");

            Int32[] newData = new Int32[input.Length];
            if (myImageProcOption.BoolIgnorePixels)
            {
                for (int kCount = 0; kCount < newData.Length; ++kCount)
                {
                    if (Math.Abs(((double)input[kCount] - myImageProcOption.ImgIgnorePixelValue).Value) < 1e-06) newData[kCount] = 0;
                    else newData[kCount] = input[kCount];
                }
            }
            else Array.Copy(input, newData, input.Length);
            return newData;
        }

        /// <summary>
        /// Returns {min, max} of the input range for a linear stretch, with min never above max.
        /// Flagged pixels are first set to 0, then the values are sorted on a copy.
        /// </summary>
        private double[] FindStretchFromMinMaxByPercentage(Int32[] input, float? lowerPercentage, float? upperPercentage, ImageProcessingOption myImageProcOption)
        {
            double[] stretchTo = new double[2];

            int testlength = input.Length;
            if (testlength < 0) throw new Exception("PDS Image Processing library failed to find the max&min gray value for the linear stretch process because of null data.");

            Int32[] readData = ReplaceNoData(input, myImageProcOption);
            Int32[] inData = ReplaceBackgroundPixels(readData, myImageProcOption);

            Int32[] rawValues = new int[testlength];
            Array.Copy(inData, rawValues, input.Length);
            Array.Sort(rawValues);            

            long c1, c2;
            int minV = Int32.MinValue;
            int maxV = Int32.MaxValue;
            // c1 and c2 are how many sorted values to skip at the low and high ends: the length
            // times the factor, rounded to a whole number. For 1000 pixels and factors 0.02, both
            // are 20.
            c1 = Convert.ToUInt32(testlength * lowerPercentage);
            c2 = Convert.ToUInt32(testlength * upperPercentage);

            // Without flags, the range is read directly: with c1 = c2 = 20 on 1000 values, min is
            // rawValues[20] and max is rawValues[979].
            if (!myImageProcOption.BoolNoData && !myImageProcOption.BoolIgnorePixels)
            {
                minV = rawValues[c1];
                maxV = rawValues[testlength - 1 - c2];                
            }
            else
            {
                // d is the first index above Int32.MinValue and e the last below Int32.MaxValue,
                // so values at the Int32 extremes are passed over.
                int d = 0;
                int e = testlength - 1;
                for (int i = 0; i < rawValues.Length; i++)
                {
                    if (rawValues[i] > minV)
                    {
                        d = i;
                        break;
                    }
                }

                // After skipping c1 values, min moves on to the next distinct value. Sorted [0, 0,
                // 5, 5, 9, 12] with c1 = 0 gives min 5, so zeroed flagged pixels at the bottom
                // drop out.
                int lower = (int)(d + c1);
                minV = rawValues[lower];
                // If no distinct value follows, min keeps rawValues[lower].
                for(int i = lower + 1; i < rawValues.Length; i++)
                {
                    if(rawValues[i] != minV)
                    {
                        minV = rawValues[i];
                        break;
                    }
                }


                for (int i = rawValues.Length - 1; !(i < 0); --i)
                {
                    if (rawValues[i] < maxV)
                    {
                        e = i;
                        break;
                    }
                }

                // Mirror of the low end: skip c2 from e, then step down to the next distinct
                // value. The same [0, 0, 5, 5, 9, 12] with c2 = 0 gives max 9.
                int upper = (int)(e - c2);
                maxV = rawValues[upper];
                for(int i = upper - 1; !(i < 0) ; --i)
                {
                    if(rawValues[i] != maxV)
                    {
                        maxV = rawValues[i];
                        break;
                    }                    
                }
            }

            // The two bounds can cross after the distinct-value steps, so they are swapped to keep
            // stretchTo[0] <= stretchTo[1].
            if (minV <= maxV)
            {
                stretchTo[0] = minV;
                stretchTo[1] = maxV;
            }
            else
            {
                stretchTo[0] = maxV;
                stretchTo[1] = minV;
            }

            return stretchTo;
        }
        #endregion Private method

        #region Method that handles whole image

        /// <summary>
        /// Maps pixels to bytes with no scaling, only clamping to 0..255: 300 gives 255, -4 gives 0
        /// and 17 gives 17.
        /// </summary>
        private byte[] DataToByteTruncated(Int32[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0) throw new Exception("PDS Image Processing library failed to truncate the image because of null data.");

            byte[] results = new byte[input.Length];

            // Flagged pixels are checked only when their value is set, and end up clamped the same
            // way.
            if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
            {
                for (int i = 0; i < results.Length; i++)
                {
                    // Flagged pixels keep their raw value, clamped to 0..255.
                    if (myImageProcOption.ImgNoDataValue != null && Math.Abs(((double)input[i] - myImageProcOption.ImgNoDataValue).Value) < 1e-06) results[i] = Convert.ToByte(Math.Max(0, Math.Min(255, input[i])));
                    else if (myImageProcOption.ImgIgnorePixelValue != null && Math.Abs(((double)input[i] - myImageProcOption.ImgIgnorePixelValue).Value) < 1e-06) results[i] = Convert.ToByte(Math.Max(0, Math.Min(255, input[i])));
                    else
                    {
                        if (input[i] > 255) results[i] = Convert.ToByte(255);
                        else if (input[i] < 0) results[i] = Convert.ToByte(0);
                        else results[i] = Convert.ToByte(input[i]);
                    }

                }
            }
            else
            {
                for (int i = 0; i < results.Length; i++)
                {
                    if (input[i] > 255) results[i] = Convert.ToByte(255);
                    else if (input[i] < 0) results[i] = Convert.ToByte(0);
                    else results[i] = Convert.ToByte(input[i]);
                }
            }

            return results;
        }

        /// <summary>
        /// Finds the input range from the drop percents, then runs the custom-gray stretch over it
        /// with the given output range.
        /// </summary>
        private byte[] DataToByteLinearPercent(Int32[] input, float? lowerPercentage, float? upperPercentage, double? toMinV, double? toMaxV, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0) throw new Exception("PDS Image Processing library failed the linear stretch process because of null data.");

            double[] mySteps = FindStretchFromMinMaxByPercentage(input, lowerPercentage, upperPercentage, myImageProcOption);

            // Prints the chosen range only when the reporter type is MONITOR.
            if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
            {
                Console.WriteLine("*** The image will be stretched from minimum gray value of " + mySteps[0].ToString() + ".");
                Console.WriteLine("******************************** and maximum gray value of " + mySteps[1].ToString() + ".");
            }

            double fromMinV = mySteps[0];
            double fromMaxV = mySteps[1];
            byte[] results = DataToByteLinearByCustomizedGray(input, fromMinV, fromMaxV, toMinV, toMaxV, myImageProcOption);           
            return results;
        }

        /// <summary>
        /// Maps each pixel linearly from [fromMinV, fromMaxV] to [toMinV, toMaxV]. Values at or
        /// below the input minimum take toMinV, and values at or above the input maximum take
        /// toMaxV. Null limits fall back to the full Int32 range in and 0..255 out.
        /// </summary>
        private byte[] DataToByteLinearByCustomizedGray(Int32[] input, double? fromMinV, double? fromMaxV, double? toMinV, double? toMaxV, ImageProcessingOption myImageProcOption)
        {            
            if (input.Length == 0) throw new Exception("PDS Image Processing library failed the linear stretch process because of null data.");

            int testlength = input.Length;
            byte[] outputByte = new byte[testlength];
            if (toMinV == null) toMinV = 0.0;
            if (toMaxV == null) toMaxV = 255.0;
            if (fromMinV == null) fromMinV = Int32.MinValue;
            if (fromMaxV == null) fromMaxV = Int32.MaxValue;

            // When the input range is flat, the stretch type on the caller's option is set to NONE
            // as a side effect. Every pixel then gets the position of fromMinV within the Int32
            // range, scaled to a byte. For example, 0 gives 127 and Int32.MinValue gives 0.
            if (fromMinV == fromMaxV)
            {
                myImageProcOption.ImgStretchType = ImageProcessingOption.ImageStretchTypes.NONE;
                int newByte = (int)((((double?)fromMinV - Int32.MinValue) / (double)UInt32.MaxValue) * 255);
                for (int i = 0; i < outputByte.Length; i++)
                {
                    outputByte[i] = Convert.ToByte(newByte);
                }
            }
            else
            {
                double multiplierSlope;
                try
                {
                    // With from 100..200 and to 0..255, the slope is 2.55 and the intercept is
                    // -255. A pixel of 140 gives about 357 - 255 = 102 after Convert.ToInt32
                    // rounds to nearest.
                    multiplierSlope = (double)((toMaxV - toMinV) / (fromMaxV - fromMinV));
                }
                catch(DivideByZeroException e)
                {
                    throw new Exception("PDS Image Processing library failed the customized linear stretch process because it " + e.Message + ".");
                }
                // With a NaN slope no pixel is written, and the array is returned as allocated,
                // all zeros.
                if (!double.IsNaN(multiplierSlope))
                {
                    
                    double interceptConst = (double)(toMinV - (multiplierSlope * fromMinV));

                    int newByte;
                    if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
                    {
                        for (int i = 0; i < outputByte.Length; i++)
                        {
                            // The no-data test applies only when its flag is set, and likewise the
                            // ignore-pixel test below.
                            if(myImageProcOption.BoolNoData && Math.Abs(((double)input[i] - myImageProcOption.ImgNoDataValue).Value) < 1e-06)
                            {
                                // Flagged pixels pass through unscaled, clamped to 0..255.
                                newByte = Math.Max(0, Math.Min(255, input[i]));
                            }
                            else if(myImageProcOption.BoolIgnorePixels && Math.Abs(((double)input[i] - myImageProcOption.ImgIgnorePixelValue).Value) < 1e-06)
                            {
                                newByte = Math.Max(0, Math.Min(255, input[i]));
                            }
                            else
                            {
                                if (input[i] <= fromMinV) newByte = (int)toMinV;
                                else if (input[i] >= fromMaxV) newByte = (int)toMaxV;
                                else
                                {
                                    // Convert.ToInt32 rounds to nearest with ties to even. The
                                    // result is capped at toMaxV, and Convert.ToByte still throws
                                    // if it falls outside 0..255.
                                    newByte = Convert.ToInt32((input[i] * multiplierSlope) + interceptConst);
                                    if ((int)newByte > (double?)toMaxV) newByte = (int)toMaxV;
                                }
                            }
                            
                            outputByte[i] = Convert.ToByte(newByte);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < outputByte.Length; i++)
                        {
                            if (input[i] <= fromMinV) newByte = (int)toMinV;
                            else if (input[i] >= fromMaxV) newByte = (int)toMaxV;
                            else
                            {
                                newByte = Convert.ToInt32((input[i] * multiplierSlope) + interceptConst);
                                if ((int)newByte > (double?)toMaxV) newByte = (int)toMaxV;
                            }
                            outputByte[i] = Convert.ToByte(newByte);
                        }
                    }
                }
                else
                {
                    if(myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
                        Console.WriteLine("The calculated line parameter (slope value or the interception) is not-a-number.");
                }
            }

            return outputByte;
        }        

        /// <summary>
        /// Each pixel is mapped through paired breakpoints (inPutGray[k] to outPutGray[k]). The
        /// first segment whose ends bracket the pixel is used, and pixels outside every segment
        /// stay 0.
        /// </summary>
        private byte[] DataToBytePiecewiseLinear(Int32[] input, System.Collections.Generic.List<double> inPutGray, System.Collections.Generic.List<double> outPutGray)
        {
            if (input.Length == 0) throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of null data.");

            int inLength = inPutGray.Count;
            int outLength = outPutGray.Count;
            if (inLength != outLength) throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of invalid number of input parameters.");

            byte[] results = new byte[input.Length];

            for (int i = 0; i < input.Length; ++i)
            {
                int dt = input[i];
                byte temByte = 0;
                for (int k = 0; k < inLength - 1; k++)
                {
                    // The product of the distances to both ends is negative only when the pixel
                    // lies strictly between them, whichever end is larger, so breakpoints need not
                    // be ascending.
                    double temv = (inPutGray[k] - dt) * (inPutGray[k + 1] - dt);
                    if (temv < 0d)
                    {
                        temByte = DataTranform(inPutGray[k], inPutGray[k + 1], outPutGray[k], outPutGray[k + 1], dt);
                        break;
                    }
                    else if (Math.Abs(temv - 0d) < Epsilon)
                    {
                        // A product near zero means the pixel sits on a breakpoint, and that
                        // breakpoint's output is used. With in [0, 100, 1000] and out [0, 200,
                        // 255], a pixel of 100 gives 200 and 2000 gives 0.
                        if (Math.Abs((double)inPutGray[k] - dt - 0d) < Epsilon) temByte = (byte)outPutGray[k];
                        else if (Math.Abs((double)inPutGray[k + 1] - dt - 0d) < Epsilon) temByte = (byte)outPutGray[k + 1];
                        break;
                    }
                }

                results[i] = temByte;
            }

            return results;

        }

        /// <summary>
        /// Evaluates the line through (aIn, aOut) and (bIn, bOut) at valueIn. Equal inputs within
        /// Epsilon throw, because the line is vertical.
        /// </summary>
        private byte DataTranform(double aIn, double bIn, double aOut, double bOut, int valueIn)
        {
            double tMultiSlope, tInterCpt;
            if (Math.Abs(aIn - bIn) > Epsilon)
            {
                tMultiSlope = (bOut - aOut) / (bIn - aIn);
                // This is the intercept of that line at input 0. For (0, 0) to (100, 200), the
                // slope is 2, the intercept is 0, and a pixel of 50 gives 100.
                tInterCpt = ((double)(aOut * bIn) - (bOut * aIn)) / (bIn - aIn);
            }
            else throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of invalid value of input parameters.");

            // The cast to byte truncates toward zero instead of rounding.
            byte results = (byte)((tMultiSlope * valueIn) + tInterCpt);
            return results;
        }
        #endregion Method that handles whole image
    }
}
