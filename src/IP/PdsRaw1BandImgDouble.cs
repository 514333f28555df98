/*
 * Holds a single-band image of double pixels and turns it into 8-bit gray. ConvertRawByte decodes
 * raw bytes into ObjConvertedRawImg and mirrors them as invariant-culture strings in ListRawData.
 * The protected stretch overrides map that array to bytes by clamping, percent-clipped linear,
 * customized linear or piecewise linear mapping, and keep each non-null result in
 * ObjStretchResults. GetBitmap draws ObjStretchResults unless cropping or inverting; in those
 * cases it parses ListProcessedData back to doubles and stretches them to 0..255 itself. The
 * percent stretch finds its bounds after zeroing no-data, ignored and out-of-range pixels, then
 * reuses the customized linear mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Globalization;
using PDS.Geo.Core;

namespace ip
{
    [Serializable]
    public class PdsRaw1BandImgDouble : PdsRaw1BandImg
    {
        
        /// <summary>
        /// Decoded pixels, one double per sample, filled by ConvertRawByte or the option
        /// constructor. Every stretch, GetRawList and the band min/max methods read it, and Dispose
        /// sets it to null.
        /// </summary>
        protected double[] ObjConvertedRawImg;

        /// <summary>
        /// Always reports DOUBLE, independent of ObjImgPixelType, which the constructors set
        /// separately.
        /// </summary>
        public override GenericImage.DataTypes ImgPixelType
        {
            get { return GenericImage.DataTypes.DOUBLE; }
        }

        public PdsRaw1BandImgDouble(int nColumns, int nRows, string dataFullPath)
        {
            Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.DOUBLE);
        }

        public PdsRaw1BandImgDouble(PDSGeoLabelSimple inLabel)
        {
            // The label setup runs first, so DOUBLE is the pixel type stored last whatever the
            // setup recorded.
            SetupByPdsGeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.DOUBLE;
        }

        public PdsRaw1BandImgDouble(PDSGeoLabel4Simple inLabel)
        {
            SetupByPds4GeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.DOUBLE;
        }

        public PdsRaw1BandImgDouble(ImageProcessingOption myImageProcOption)
        {
            // Takes the pixel array from the option as it is instead of decoding bytes, and marks
            // the image as loaded.
            ObjConvertedRawImg = myImageProcOption.ArrayDouble;
            SetupByOption(myImageProcOption);
            ObjImgPixelType = GenericImage.DataTypes.DOUBLE;
            LoadImg = true;
        }
        
        /// <summary>
        /// Each override below reads its parameters from the option and runs the matching private
        /// overload on ObjConvertedRawImg. It keeps a non-null result in ObjStretchResults for
        /// GetBitmap's default branch; a null result leaves the previous stretch in place.
        /// </summary>
        protected override byte[] DataToByteTruncated(ImageProcessingOption myImageProcOption)
        {
            byte[] results = DataToByteTruncated(ObjConvertedRawImg, myImageProcOption);

            if (results != null)
                ObjStretchResults = results;

            return results;
        }
        
        /// <summary>
        /// The drop percentages are used as fractions of the pixel count (see
        /// FindStretchFromMinMaxByPercentage). A null target range becomes 0..255 in the customized
        /// linear overload.
        /// </summary>
        protected override byte[] DataToByteLinearPercent(ImageProcessingOption myImageProcOption)
        {
            float? lowPercentage = myImageProcOption.ImgDropLowPercent;
            float? highPercentage = myImageProcOption.ImgDropHighPercent;
            double? dToMinGray = myImageProcOption.ImgMinGrayStretchTo;
            double? dToMaxGray = myImageProcOption.ImgMaxGrayStretchTo;

            byte[] results = DataToByteLinearPercent(ObjConvertedRawImg, lowPercentage, highPercentage, dToMinGray, dToMaxGray, myImageProcOption);

            if (results != null)
                ObjStretchResults = results;

            return results;
        }
        
        /// <summary>
        /// In the private overload, null source bounds widen to the full double range and null
        /// targets become 0..255.
        /// </summary>
        protected override byte[] DataToByteLinearByCustomizedGray(ImageProcessingOption myImageProcOption)
        {
            double? dFromMinGray = myImageProcOption.ImgMinGrayStretchFrom;
            double? dFromMaxGray = myImageProcOption.ImgMaxGrayStretchFrom;

            double? dToMinGray = myImageProcOption.ImgMinGrayStretchTo;
            double? dToMaxGray = myImageProcOption.ImgMaxGrayStretchTo;

            byte[] results = DataToByteLinearByCustomizedGray(ObjConvertedRawImg, dFromMinGray, dFromMaxGray, dToMinGray,
                                                              dToMaxGray, myImageProcOption); 

            if (results != null)
                ObjStretchResults = results;

            return results;
        }
        
        /// <summary>
        /// The breakpoint lists pass straight through. No no-data or ignore masking is applied on
        /// this path, so masked pixels are mapped like any other value.
        /// </summary>
        protected override byte[] DataToBytePiecewiseLinear(ImageProcessingOption myImageProcOption)
        {
            List<double> inPutGrayValues = myImageProcOption.ListInGray;
            List<double> outPutGrayValues = myImageProcOption.ListoutGray;

            byte[] results = DataToBytePiecewiseLinear(ObjConvertedRawImg, inPutGrayValues, outPutGrayValues);

            if (results != null)
                ObjStretchResults = results;

            return results;
        }
        
        public override string[] ImageInvert1Band(string[] input)
        {
            if (input.Length == 0)
                throw new Exception("The input has no data to be inverted.");

            string[] output = new string[input.Length];

            int iIndex = 0;
            foreach (string value in input)
            {
                double valueConverted = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                // Mirrors each value within the double range: MaxValue + MinValue is 0, so 10
                // becomes -10. The clamps below bring infinite results back to the finite range.
                var iResult = double.MaxValue + double.MinValue - valueConverted;

                if (iResult > double.MaxValue)
                    iResult = double.MaxValue;
                else if (iResult < double.MinValue)
                    iResult = double.MinValue;

                output[iIndex] = iResult.ToString(CultureInfo.InvariantCulture);
                iIndex++;
            }

            // GetBitmap's invert branch reads this list back and re-stretches it, so this call
            // must come before GetBitmap with BoolDoInvert set.
            ListProcessedData = output;
            return output; 
        }

        /// <summary>
        /// Crop takes precedence over invert. Only when neither flag is set is ObjStretchResults
        /// drawn, and that requires a stretch override to have run first.
        /// </summary>
        public override Bitmap GetBitmap(ImageProcessingOption myImageProcOption)
        {
            Bitmap bmp = null;

            if (myImageProcOption.BoolDoCrop)
            {
                // With an empty processed list the crop branch leaves bmp null, and null is
                // returned.
                if (ListProcessedData.Length != 0)
                {
                    // Processed values are held as strings, so they are parsed back to doubles
                    // before stretching.
                    double[] inputData = new double[ListProcessedData.Length];
                    int iIndex = 0;
                    foreach (string value in ListProcessedData)
                    {
                        inputData[iIndex] = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                        iIndex++;
                    }

                    byte[] results = null;
                    // A fresh option keeps the caller's option unchanged when the linear stretch
                    // resets ImgStretchType to NONE for a flat image. In the stretch branch only
                    // the stretch type is copied from the caller, not the no-data or ignore
                    // settings.
                    ImageProcessingOption myImageProcOptionL =
                        new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
                    if (!myImageProcOption.BoolDoCropAndStretch)
                    {
                        myImageProcOptionL.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);
                        // With zero drop at both ends, the lowest and highest bounds found by
                        // FindStretchFromMinMaxByPercentage are mapped onto 0..255.
                        results = DataToByteLinearPercent(inputData, 0.0f, 0.0f, 0, 255, myImageProcOptionL);
                    }
                    else
                    {
                        myImageProcOptionL.ImgStretchType = myImageProcOption.ImgStretchType;

                        // The caller's drop percentages apply, but the target is fixed at 0..255;
                        // ImgMinGrayStretchTo and ImgMaxGrayStretchTo are not used here.
                        results = DataToByteLinearPercent(inputData, myImageProcOption.ImgDropLowPercent,
                                                          myImageProcOption.ImgDropHighPercent, 0, 255, myImageProcOptionL);
                    }
                    // All three channels share one array, giving a gray bitmap sized by the crop
                    // box rather than by ObjSamples and ObjLines.
                    bmp = GetResultsToBitmap(results, results, results, myImageProcOption.CropBox.Width, myImageProcOption.CropBox.Height);
                }
            }
            else if (myImageProcOption.BoolDoInvert)
            {
                if (ListProcessedData.Length != 0)
                {
                    double[] inputData = new double[ListProcessedData.Length];
                    int iIndex = 0;
                    foreach (string value in ListProcessedData)
                    {
                        inputData[iIndex] = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                        iIndex++;
                    }
                   
                    ImageProcessingOption myImageProcOptionL =
                        new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
                    myImageProcOptionL.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);
                    // The inverted values are re-stretched with zero drop so that the negated
                    // range fills 0..255. The bitmap uses the full image size.
                    byte[] results = DataToByteLinearPercent(inputData, 0.0f, 0.0f, 0, 255, myImageProcOptionL);

                    bmp = GetResultsToBitmap(results, results, results, ObjSamples, ObjLines);
                }
                else
                    throw new Exception("PDS Image Processing library cannot save a null bitmap.");
            }
            else
            {
                // Draws whatever the last successful stretch override stored.
                bmp = GetResultsToBitmap(ObjStretchResults, ObjStretchResults, ObjStretchResults, ObjSamples, ObjLines);
            }

            return bmp;
        }

        public override string[] GetRawList()
        {
            // Each pixel is rendered with the invariant culture, which matches the invariant
            // parsing in ImageInvert1Band and GetBitmap. An empty array throws.
            int iTotalLength = ObjConvertedRawImg.Length;

            if (iTotalLength <= 0)
                throw new Exception("The raw data is null.");

            string[] output = new string[iTotalLength];

            for (int iIndex = 0; iIndex < iTotalLength; iIndex++)
            {
                output[iIndex] = ObjConvertedRawImg[iIndex].ToString(CultureInfo.InvariantCulture);
            }

            return output;
        }
        

       //get bandmin and max from total data 
        protected override string GetBandMin(ImageProcessingOption myImageProcOption)
        {
            // Works on a sorted copy, so the stored pixel order is untouched. When no-data or
            // ignore is on, every copy of the smallest value is skipped and the next larger value
            // is returned: sorted [-9999, -9999, 3, 8] gives 3. If all pixels are equal, the
            // minimum itself is returned.
            double[] data1 = new double[ObjConvertedRawImg.Length];
            Array.Copy(ObjConvertedRawImg, data1, ObjConvertedRawImg.Length);
            Array.Sort(data1);
            double dMin = data1.Min();
           
            if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
            {
                for (int iIndex = 0; iIndex < data1.Length; iIndex++ )
                {
                    if (data1[iIndex] > dMin)
                    {
                        dMin = data1[iIndex];
                        break;
                    }
                }
            }

            string sMin = dMin.ToString(CultureInfo.InvariantCulture);

            return sMin;
        }
        
        protected override string GetBandMax(ImageProcessingOption myImageProcOption)
        {
            // Only the ignore flag, not no-data, makes this skip every copy of the largest value:
            // sorted [1, 4, 255, 255] gives 4.
            double[] data1 = new double[ObjConvertedRawImg.Length];
            Array.Copy(ObjConvertedRawImg, data1, ObjConvertedRawImg.Length);
            Array.Sort(data1);
            double dMax = data1.Max();
           
            if (myImageProcOption.BoolIgnorePixels)
            {
                for (int iIndex = data1.Length - 1; iIndex >= 0; iIndex--)
                {
                    if (data1[iIndex] < dMax)
                    {
                        dMax = data1[iIndex];
                        break;
                    }
                }
            }
            string sMax = dMax.ToString(CultureInfo.InvariantCulture);

            return sMax;
        }
       
        public override void ConvertRawByte(byte[] data, int nColumns, int nRows, int nBands)
        {          
            if (data.Length == 0)
                throw new Exception("The input is null.");

            long lTotalLength = (long)nColumns * nRows * nBands;
            if (nColumns < 0 || nRows < 0 || nBands < 0 || lTotalLength > data.Length / 8)
                throw new Exception("The input is shorter than the image size given by the label.");

            // The cast cannot lose data because the check above bounds the count by data.Length /
            // 8. The same bound keeps iIndex * 8 within int.
            int totalLength = (int)lTotalLength;
            double[] output = new double[totalLength];

            // One scratch buffer is reused for every pixel; BitConverter reads it before the next
            // iteration overwrites it.
            byte[] temp=new byte[8];
            for (int iIndex = 0; iIndex <totalLength; iIndex++)
            {
                int iNextPosition = iIndex * 8;
                for (int iIndex1 = 0; iIndex1 < 8; iIndex1++)
                {
                    temp[iIndex1] = data[iNextPosition + 8 - 1 - iIndex1];
                }
                output[iIndex] = BitConverter.ToDouble(temp, 0);
            }
            // The array must be assigned before GetRawList runs, because GetRawList reads it. A
            // zero-sized image makes GetRawList throw.
            ObjConvertedRawImg = output;
            ListRawData = GetRawList();
        }
        public override void Dispose()
        {
            // Base cleanup runs first. Afterwards the pixel array is null, so any later stretch,
            // GetRawList or band min/max call fails with NullReferenceException.
            CleanUp();
            ObjConvertedRawImg = null;
        }

        #region methods for truncate

        /// <summary>
        /// Returns a new array and leaves the input untouched. With no-data on, pixels within 1e-06
        /// of ImgNoDataValue become 0. Otherwise values at or past ±65536 are zeroed, but only if
        /// some value lies strictly beyond that limit: [5, 70000, -65536] gives [5, 0, 0].
        /// </summary>
        private double[] ReplaceNoData(double[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("The input is null.");

            double[] output = new double[input.Length];

            if (myImageProcOption.BoolNoData)
            {
                for (int iIndex = 0; iIndex < output.Length; iIndex++)
                {
                    if (Math.Abs((double)(input[iIndex] - myImageProcOption.ImgNoDataValue)) < 1e-06)
                        output[iIndex] = 0;
                    else
                        output[iIndex] = input[iIndex];
                }
            }
            else
            {
                double dMin = input.Min();
                double dMax = input.Max();
                if (dMin < (-65536.0) || dMax > (65536.0))
                {
                    for (int iIndex = 0; iIndex < output.Length; iIndex++)
                    {
                        if (input[iIndex] <= (-65536.0) || input[iIndex] >= (65536.0))
                            output[iIndex] = 0;
                        else
                            output[iIndex] = input[iIndex];
                    }
                }
                else
                    Array.Copy(input, output, input.Length);
            }

            return output;
        }

        /// <summary>
        /// Same scheme, keyed on BoolIgnorePixels and ImgIgnorePixelValue. It runs after
        /// ReplaceNoData, so with neither flag on the ±65536 cut is applied twice with the same
        /// result.
        /// </summary>
        private double[] ReplaceBackgroundPixels(double[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("The input is null.");

            double[] output = new double[input.Length];

            if (myImageProcOption.BoolIgnorePixels) 
            {
                for (int iIndex = 0; iIndex < output.Length; iIndex++)
                {
                    if (Math.Abs((double)(input[iIndex] - myImageProcOption.ImgIgnorePixelValue)) < 1e-06)
                        output[iIndex] = 0;
                    else
                        output[iIndex] = input[iIndex];
                }
            }
            else
            {
                double dMin = input.Min();
                double dMax = input.Max();
                if (dMin < (-65536.0) || dMax > (65536.0))
                {
                    for (int iIndex = 0; iIndex < output.Length; iIndex++)
                    {
                        if (input[iIndex] <= (-65536.0) || input[iIndex] >= (65536.0))
                            output[iIndex] = 0;
                        else
                            output[iIndex] = input[iIndex];
                    }
                }
                else
                    Array.Copy(input, output, input.Length);
            }

            return output;
        }

        /// <summary>
        /// Returns {low, high} bounds for the percent stretch, taken from a sorted and masked copy
        /// of the input. Masked and out-of-range pixels are zeroed first, so they stay among the
        /// real values at 0 rather than being removed.
        /// </summary>
        private double[] FindStretchFromMinMaxByPercentage(double[] input, float? lowerPercentage, float? upperPercentage, ImageProcessingOption myImageProcOption)
        {
  
            double[] maxminInGray = new double[2] { 0.0, 0.0 };
          
            int iTotalLength = input.Length;

            if (iTotalLength < 0)
                throw new Exception("PDS Image Processing library failed to find the max&min gray value for the linear " +
                                    "stretch process because of null data.");

            double[] inputWithoutNoData = ReplaceNoData(input, myImageProcOption);
            double[] inputWithoutBkPixs = ReplaceBackgroundPixels(inputWithoutNoData, myImageProcOption);

            double[] data1 = new double[iTotalLength];
            Array.Copy(inputWithoutBkPixs, data1, input.Length);
            Array.Sort(data1);
           

            double dMin1 = double.MinValue;
            double dMax1 = double.MaxValue;

            // The percentages multiply the pixel count directly, so they act as fractions and are
            // rounded to the nearest index: 1000 pixels with 0.02 gives 20. A null percentage
            // gives 0, and a negative one makes Convert.ToUInt32 throw OverflowException.
            var dMaxIndex1 = Convert.ToUInt32(iTotalLength * lowerPercentage);
            var dMinIndex2 = Convert.ToUInt32(iTotalLength * upperPercentage);

            if (!myImageProcOption.BoolNoData && !myImageProcOption.BoolIgnorePixels)
            {
                // Without masking, the bounds are plain order statistics: with 1000 values and
                // 0.02 on both sides they are data1[20] and data1[979].
                dMin1 = data1[dMaxIndex1];
                dMax1 = data1[iTotalLength - 1 - dMinIndex2];
            }
            else
            {
              
                int iMinStart = 0;
                int iMaxStart = iTotalLength - 1;

                // dMin1 still holds double.MinValue here, so this finds the first value above it,
                // normally at index 0.
                for (int iIndex = 0; iIndex < data1.Length; iIndex++)
                {
                    if (data1[iIndex] > dMin1)
                    {
                        iMinStart = iIndex;
                        break;
                    }
                }
               
                // After indexing by the low drop, the bound moves to the first later value that
                // differs by more than Epsilon, so a run of equal values is stepped over. Sorted
                // [0, 0, 0, 4, 7, 9] with zero drop gives 4. If no different value follows, the
                // indexed value stays.
                int iMinIndex = (int)(iMinStart + dMaxIndex1);
                dMin1 = data1[iMinIndex];
                for (int iIndex1 = iMinIndex + 1; iIndex1 < data1.Length; iIndex1++)
                {
                    if (Math.Abs(data1[iIndex1] - dMin1) > Epsilon)
                    {
                        dMin1 = data1[iIndex1];
                        break;
                    }
                 }   

                for (int iIndex = data1.Length - 1; iIndex >= 0; iIndex--)
                {
                    if (data1[iIndex] < dMax1)
                    {
                        iMaxStart = iIndex;
                        break;
                    }
                }
               
                // The high bound mirrors this from the top and steps down past ties: the same data
                // gives 7, so the largest distinct value itself is excluded.
                int iMaxIndex = (int)(iMaxStart - dMinIndex2);
                dMax1 = data1[iMaxIndex];
                for (int iIndex = iMaxIndex - 1; iIndex >= 0; iIndex--)
                {
                    if (Math.Abs(data1[iIndex] - dMax1) > Epsilon) 
                    {
                        dMax1 = data1[iIndex];
                        break;
                    }
                }
            }
            
            // Large drops can push the low bound above the high one; the pair is then swapped
            // rather than rejected. A drop index past the array end throws
            // IndexOutOfRangeException.
            if (dMin1 <= dMax1)
            {
                maxminInGray[0] = dMin1;
                maxminInGray[1] = dMax1;
            }
            else
            {
                maxminInGray[0] = dMax1;
                maxminInGray[1] = dMin1;
            }
          
            return maxminInGray;
        }

        /// <summary>
        /// Values are clamped to 0..255 and rounded by Convert.ToByte, pixels equal to the no-data
        /// or ignore value included.
        /// </summary>
        private byte[] DataToByteTruncated(double[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed to truncate the image because of null data.");

            byte[] output = new byte[input.Length];

            // Inside this loop a pixel counts as masked when the matching value is set and lies
            // within 1e-06, whichever of the two flags enabled the loop.
            if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
            {
                for (int iIndex = 0; iIndex < output.Length; iIndex++)
                {
                    if (myImageProcOption.ImgNoDataValue != null && Math.Abs((double)(input[iIndex] - myImageProcOption.ImgNoDataValue)) < 1e-06)
                      
                        output[iIndex] = Convert.ToByte(Math.Max(0, Math.Min(255, input[iIndex])));
                    else if (myImageProcOption.ImgIgnorePixelValue != null && Math.Abs((double)(input[iIndex] - myImageProcOption.ImgIgnorePixelValue)) < 1e-06)
                       
                        output[iIndex] = Convert.ToByte(Math.Max(0, Math.Min(255, input[iIndex])));
                    else
                    {
                        // Convert.ToByte rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4.
                        // A value of 300 gives 255 and -3 gives 0.
                        if (input[iIndex] > 255)
                            output[iIndex] = Convert.ToByte(255);
                        else if (input[iIndex] < 0)
                            output[iIndex] = 0;
                        else
                            output[iIndex] = Convert.ToByte(input[iIndex]);
                    } 
                }
            }
            else
            {
                for (int iIndex = 0; iIndex < output.Length; iIndex++)
                {
                    if (input[iIndex] > 255)
                        output[iIndex] = Convert.ToByte(255);
                    else if (input[iIndex] < 0)
                        output[iIndex] = 0;
                    else
                        output[iIndex] = Convert.ToByte(input[iIndex]); 
                }
            }
            return output;
        }

        private byte[] DataToByteLinearPercent(double[] input, float? lowerPercentage, float? upperPercentage, double? toMinV, double? toMaxV, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed the linear stretch process because of null data.");

            #region get max and min gray for stretch

            byte[] output;
            // The bounds come from the drop percentages and are optionally printed, then handed to
            // the customized linear mapping. Both stretches therefore share the same clamping and
            // masked-pixel rules.
            double[] mmax = FindStretchFromMinMaxByPercentage(input, lowerPercentage, upperPercentage, myImageProcOption);
            if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
            {
                Console.WriteLine("*** The image will be stretched from minimum gray value of " + mmax[0].ToString() +
                              "." );
                Console.WriteLine("******************************** and maximum gray value of " + mmax[1].ToString() +
                                  "." );
            }
            double maxV = mmax[1];
            double minV = mmax[0];
           
            #endregion

            output = DataToByteLinearByCustomizedGray(input, minV, maxV, toMinV, toMaxV, myImageProcOption);            
           
            return output; 
        }
        
        private byte[] DataToByteLinearByCustomizedGray(double[] input, double? fromMinV, double? fromMaxV, double? toMinV, double? toMaxV, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed the linear stretch process because of null data.");

            // Maps [fromMinV, fromMaxV] linearly onto [toMinV, toMaxV]. Values at or below the low
            // bound take toMinV, and values at or above the high bound take toMaxV. Every output
            // goes through Convert.ToByte, so toMinV and toMaxV must lie within 0..255 or it
            // throws OverflowException.
            int  iTotalLength = input.Length;
            byte[] output = new byte[iTotalLength];

            if (toMinV == null)
                toMinV = 0;

            if (toMaxV == null)
                toMaxV = 255;

            if (fromMinV == null)
                fromMinV = double.MinValue;

            if (fromMaxV == null)
                fromMaxV = double.MaxValue;



            // A flat source range gives one gray to every pixel, and as a side effect the caller's
            // option is switched to stretch type NONE. With fromMinV 0 the gray is (0 + 1) / 2 *
            // 255 = 127.5, which Convert.ToByte rounds to 128.
            if (fromMinV == fromMaxV)
            {
                myImageProcOption.ImgStretchType = ImageProcessingOption.ImageStretchTypes.NONE;
                // (v - MinValue) / (MaxValue - MinValue) is written as (v / MaxValue + 1) / 2, since
                // MaxValue - MinValue overflows to infinity.
                double dV = ((double)fromMinV / double.MaxValue + 1) / 2 * 255;
                for (int iIndex = 0; iIndex < output.Length; iIndex++)
                {
                    output[iIndex] = Convert.ToByte(dV);
                }
            }
            else
            {
                double dSlope;
                try
                {
                    dSlope = ((double)toMaxV - (double)toMinV) / ((double)fromMaxV - (double)fromMinV);
                }
                catch (DivideByZeroException dbzException)
                {
                    throw new Exception("PDS Image Processing library failed the customized linear stretch process because it " + dbzException.Message + ".");
                }

                if (!double.IsNaN(dSlope))
                {
                    // dInt is the line's intercept. Mapping 100..300 onto 0..255 gives a slope of
                    // 1.275 and a dInt of -127.5, so a pixel of 200 maps to 127.5 and is stored as
                    // 128.
                    double dInt = (double) toMinV - dSlope * (double) fromMinV;

                    if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
                    {
                        for (int iIndex = 0; iIndex < output.Length; iIndex++)
                        {
                            double outValue;
                            if (myImageProcOption.BoolNoData && Math.Abs((double)(input[iIndex] - myImageProcOption.ImgNoDataValue)) < 1e-06)
                            { 
                             // Masked pixels keep their raw value, clamped to 0..255.
                             outValue = Math.Max(0, Math.Min(255, input[iIndex]));
                            }
                            else if (myImageProcOption.BoolIgnorePixels && Math.Abs((double)(input[iIndex] - myImageProcOption.ImgIgnorePixelValue)) < 1e-06)
                            {
                                outValue = Math.Max(0, Math.Min(255, input[iIndex]));
                            }
                            else
                            {
                                if (input[iIndex] <= fromMinV)
                                    outValue = (double)toMinV;
                                else if (input[iIndex] >= fromMaxV)
                                    outValue = (double)toMaxV;
                                else
                                {
                                    outValue = Convert.ToDouble(input[iIndex] * dSlope + dInt);
                                    if (outValue > toMaxV)
                                        outValue = (double)toMaxV;
                                }
                            }
                            output[iIndex] = Convert.ToByte(outValue);
                        }
                    }
                    else
                    {
                        for (int iIndex = 0; iIndex < output.Length; iIndex++)
                        {
                            double outValue;
                            if (input[iIndex] <= fromMinV)
                                outValue = (double)toMinV;
                            else if (input[iIndex] >= fromMaxV)
                                outValue = (double)toMaxV;
                            else
                            {
                                outValue = Convert.ToDouble(input[iIndex] * dSlope + dInt);
                                if (outValue > toMaxV)
                                    outValue = (double)toMaxV;
                            }

                            output[iIndex] = Convert.ToByte(outValue);
                        }
                    }
                }
                else
                {
                    // With a NaN slope no pixel is written, so the returned array is all zeros.
                    if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
                        Console.WriteLine("The calculated line parameter (slope value or the interception) is not-a-number."); 
                }
            }
            return output; 
        }

        private byte[] DataToBytePiecewiseLinear(double[] input, List<double> inPutGray, List<double> outPutGray)
        {
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of null data.");

            // For each pixel, the breakpoint pairs are scanned in order. A product (a - v) * (b -
            // v) below 0 means v lies strictly between a and b, in either order, and DataTranform
            // interpolates it. A near-zero product means v hits an endpoint, whose output gray is
            // cast to byte. The first matching segment wins. Pixels outside every segment stay 0,
            // and with fewer than two breakpoints every pixel does.
            int iInLength = inPutGray.Count;
            int iOutLength = outPutGray.Count;
            if (iInLength != iOutLength)
                throw new Exception(
                    "PDS Image Processing library failed the piecewise linear stretch process because of invalid number of input parameters.");
            
            byte[] output = new byte[input.Length];
            for (int iIndex = 0; iIndex < input.Length; iIndex++)
            {
                double tempInput = input[iIndex];
                byte tempOutput = new byte();
                double tempResult;

                for (int iIndex1 = 0; iIndex1 < iInLength - 1; iIndex1++)
                {
                    // With inputs [0, 100, 200] and outputs [0, 50, 255]: 150 falls in the second
                    // segment and gives 152; 100 makes the first product 0 and takes 50; 250
                    // matches nothing and stays 0.
                    tempResult = (inPutGray[iIndex1] - tempInput) * (inPutGray[iIndex1 + 1] - tempInput);
                    if (tempResult < 0)
                    {
                        tempOutput = DataTranform(inPutGray[iIndex1], inPutGray[(iIndex1 + 1)],
                                                        outPutGray[iIndex1], outPutGray[iIndex1 + 1], tempInput);
                        break;
                    }
                    else if (Math.Abs(tempResult - 0.0) < Epsilon)
                    {
                        if (Math.Abs(inPutGray[iIndex1] - tempInput - 0.0) < Epsilon)
                            tempOutput = (byte)outPutGray[iIndex1];
                        else if (Math.Abs(inPutGray[iIndex1 + 1] - tempInput - 0.0) < Epsilon)
                            tempOutput = (byte)outPutGray[iIndex1 + 1];
                        break;
                    }
                   
                }

                output[iIndex] = tempOutput;
            }

            return output; 
        }

        private byte DataTranform(double aIn, double bIn, double aOut, double bOut, double valueIn)
        {
            double slope, interception;
            // Builds the line through (aIn, aOut) and (bIn, bOut); the intercept is aOut - slope *
            // aIn over a common denominator. The byte cast truncates, so 152.5 becomes 152.
            // Coincident inputs throw, although the piecewise caller only reaches here when aIn
            // and bIn differ.
            if (Math.Abs(aIn - bIn) > Epsilon)
            {
                slope = (bOut - aOut) / (bIn - aIn);
                interception = (aOut * bIn - bOut * aIn) / (bIn - aIn);
            }
            else
            {
                throw new Exception(
                    "PDS Image Processing library failed the piecewise linear stretch process because of invalid value of input parameters.");
            }

            var output = (byte)(slope * valueIn + interception);
            return output; 
        }

        #endregion
        
    }
}
