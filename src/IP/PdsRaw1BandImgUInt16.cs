/*
 * Holds one band of 16-bit unsigned pixels and turns it into 8-bit gray values for display.
 * ConvertRawByte or the option-based constructor fills ObjConvertedRawImg, which the stretch
 * methods, the band statistics and GetRawList all read. The protected stretch overrides take their
 * parameters from an ImageProcessingOption, run the private ushort[] overloads, and keep any
 * non-null result in ObjStretchResults. GetBitmap draws ObjStretchResults when neither crop nor
 * invert is requested, so a stretch must run before that call. The percent stretch sorts the
 * pixels after zeroing no-data and background values to find a gray range, then hands that range
 * to the customized linear stretch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;

namespace ip
{
    [Serializable()]
    public class PdsRaw1BandImgUInt16 : PdsRaw1BandImg
    {
        /// <summary>
        /// Decoded pixels, one ushort per pixel in byte-stream order; set by ConvertRawByte or the
        /// option constructor and cleared by Dispose.
        /// </summary>
        protected ushort[] ObjConvertedRawImg;

        /// <summary>
        /// A fixed value; it does not read ObjImgPixelType.
        /// </summary>
        public override GenericImage.DataTypes ImgPixelType => GenericImage.DataTypes.UINT16;

        public PdsRaw1BandImgUInt16(int nColumns, int nRows, string dataFullPath)
        {
            Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.UINT16);
        }

        public PdsRaw1BandImgUInt16(PDS.Geo.Core.PDSGeoLabelSimple inLabel)
        {
            SetupByPdsGeoLabel(inLabel);
            // The pixel type is assigned after the label setup, so UINT16 is the value left in
            // ObjImgPixelType whatever the setup call stores.
            ObjImgPixelType = GenericImage.DataTypes.UINT16;
        }

        public PdsRaw1BandImgUInt16(PDS.Geo.Core.PDSGeoLabel4Simple inLabel)
        {
            SetupByPds4GeoLabel(inLabel);
            // Assigned after the PDS4 label setup for the same reason, so UINT16 is the final
            // value.
            ObjImgPixelType = GenericImage.DataTypes.UINT16;
        }

        public PdsRaw1BandImgUInt16(ImageProcessingOption myImageProcOption)
        {
            // Takes the pixels straight from the option's ArrayUInt16 instead of decoding bytes,
            // and marks the image as loaded, so ConvertRawByte does not have to run.
            ObjConvertedRawImg = myImageProcOption.ArrayUInt16;
            SetupByOption(myImageProcOption);
            ObjImgPixelType = GenericImage.DataTypes.UINT16;
            LoadImg = true;
        }

        /// <summary>
        /// Each protected stretch override below works the same way: it runs the private overload
        /// on ObjConvertedRawImg and keeps a non-null result in ObjStretchResults for GetBitmap,
        /// while a null result leaves the previous stretch in place.
        /// </summary>
        protected override byte[] DataToByteTruncated(ImageProcessingOption myImageProcOption)
        {
            byte[] resultData = DataToByteTruncated(ObjConvertedRawImg, myImageProcOption);
            if (resultData != null)
                ObjStretchResults = resultData;

            return resultData;
        }

        protected override byte[] DataToByteLinearPercent(ImageProcessingOption myImageProcOption)
        {
            float? lowerP = myImageProcOption.ImgDropLowPercent;
            float? upperP = myImageProcOption.ImgDropHighPercent;
            double? toMinV = myImageProcOption.ImgMinGrayStretchTo;
            double? toMaxV = myImageProcOption.ImgMaxGrayStretchTo;
            // The percentages are applied as fractions of the pixel count in
            // FindStretchFromMinMaxByPercentage. toMinV and toMaxV must stay within 0..255 because
            // each output byte goes through Convert.ToByte.
            byte[] resultData = DataToByteLinearPercent(ObjConvertedRawImg, lowerP, upperP, toMinV, toMaxV, myImageProcOption);
            if (resultData != null)
                ObjStretchResults = resultData;

            return resultData;
        }

        protected override byte[] DataToByteLinearByCustomizedGray(ImageProcessingOption myImageProcOption)
        {
            double? fromMinV = myImageProcOption.ImgMinGrayStretchFrom;
            double? fromMaxV = myImageProcOption.ImgMaxGrayStretchFrom;
            double? toMinV = myImageProcOption.ImgMinGrayStretchTo;
            double? toMaxV = myImageProcOption.ImgMaxGrayStretchTo;
            // Null bounds are defaulted inside the overload, to 0..65535 for input and 0..255 for
            // output.
            byte[] resultData = DataToByteLinearByCustomizedGray(ObjConvertedRawImg, fromMinV, fromMaxV, toMinV, toMaxV, myImageProcOption);
            if (resultData != null)
                ObjStretchResults = resultData;

            return resultData;
        }

        protected override byte[] DataToBytePiecewiseLinear(ImageProcessingOption myImageProcOption)
        {
            List<double> inPutGray = myImageProcOption.ListInGray;
            List<double> outPutGray = myImageProcOption.ListoutGray;
            // Both lists must have the same count, and pixels outside every segment they define
            // come out as 0.
            byte[] resultData = DataToBytePiecewiseLinear(ObjConvertedRawImg, inPutGray, outPutGray);
            if (resultData != null)
                ObjStretchResults = resultData;

            return resultData;
        }

        /// <summary>
        /// Each string is parsed as a ushort and mapped to 65535 minus its value, so 1000 becomes
        /// 64535; a string that is not a number in 0..65535 makes Convert.ToUInt16 throw. The
        /// result is also kept in ListProcessedData, where the invert path of GetBitmap reads it.
        /// </summary>
        public override string[] ImageInvert1Band(string[] input) //ushort
        {
            if (input.Length == 0)
                throw new Exception("The input has no data to be inverted.");

            string[] resultData = new string[input.Length];
            int number = 0;
            foreach (string oneData in input)
            {
                ushort temp0 = Convert.ToUInt16(oneData);
                ushort temp1 = (ushort)((ushort.MaxValue) - temp0);
                if (temp1 > ushort.MaxValue)
                    temp1 = ushort.MaxValue;

                resultData[number] = temp1.ToString(System.Globalization.CultureInfo.InvariantCulture); ;
                number++;
            }

            ListProcessedData = resultData;
            return resultData;
        }

        /// <summary>
        /// Decodes big-endian samples: the bytes of each pair are swapped before BitConverter, so
        /// on a little-endian host the first byte becomes the high byte, and bytes 1, 2 give 258.
        /// </summary>
        public override void ConvertRawByte(byte[] data, int nColumns, int nRows, int nBands)
        {
            if (data.Length == 0)
                throw new Exception("The input is null.");

            if (nColumns < 0 || nRows < 0 || nBands < 0)
                throw new Exception("The image dimensions are invalid.");

            long pixelsPerBand = (long)nColumns * nRows;
            // Requires two bytes per pixel: a 10 by 10 band with 150 bytes has room for 75 pixels,
            // fewer than 100, so it throws. Extra trailing bytes are ignored. With nBands 0 the
            // check is skipped and zero pixels are decoded, which then makes GetRawList throw.
            if (nBands != 0 && pixelsPerBand > (data.Length / 2) / nBands)
                throw new Exception("The input is shorter than the image dimensions.");

            int pixels = (int)(pixelsPerBand * nBands);
            ushort[] refValue = new ushort[pixels];
            byte[] b = new byte[2];
            for (int i = 0; i < pixels; i++)
            {
                int offset = i * 2;
                b[0] = data[offset + 1];
                b[1] = data[offset];
                refValue[i] = BitConverter.ToUInt16(b, 0);
            }

            //reset the uint array to image object
            ObjConvertedRawImg = refValue;
            // Rebuilds the string list from the new pixels so that ListRawData matches
            // ObjConvertedRawImg after every decode.
            ListRawData = GetRawList();
        }

        /// <summary>
        /// Builds a gray bitmap by passing the same byte buffer as all three color channels.
        /// </summary>
        public override Bitmap GetBitmap(ImageProcessingOption myImageProcOption)
        {
            Bitmap resultBMP = null;

            //cropped image
            if (myImageProcOption.BoolDoCrop)
            {
                // Crop pixels are read as strings from ListProcessedData; when that list is empty
                // the method returns null instead of throwing, unlike the invert path.
                if (ListProcessedData.Length != 0)
                {
                    ushort[] croppedImg = new ushort[ListProcessedData.Length];
                    int n = 0;
                    foreach (string pixel in ListProcessedData)
                    {
                        croppedImg[n] = Convert.ToUInt16(pixel);
                        n++;
                    }

                    ImageProcessingOption cropBoxImgProcOption = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
                    byte[] cropBoxOutResults = null;
                    // With both drop percentages at 0, the stretch range comes from the crop's own
                    // sorted extremes and is mapped onto 0..255.
                    if (myImageProcOption.BoolDoCropAndStretch == false)
                    {
                        cropBoxImgProcOption.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);
                        cropBoxOutResults = DataToByteLinearPercent(croppedImg, 0, 0, 0, 255, cropBoxImgProcOption);
                    }
                    else
                    {
                        cropBoxImgProcOption.ImgStretchType = myImageProcOption.ImgStretchType;
                        // Only the drop percentages and the stretch type come from the caller; the
                        // output range stays fixed at 0..255.
                        cropBoxOutResults = DataToByteLinearPercent(croppedImg, myImageProcOption.ImgDropLowPercent, myImageProcOption.ImgDropHighPercent, 0, 255, cropBoxImgProcOption);
                    }

                    // The bitmap size comes from CropBox, so ListProcessedData is expected to hold
                    // Width times Height values.
                    resultBMP = GetResultsToBitmap(cropBoxOutResults, cropBoxOutResults, cropBoxOutResults, myImageProcOption.CropBox.Width, myImageProcOption.CropBox.Height);
                }
            }
            //inverted image
            else if (myImageProcOption.BoolDoInvert)
            {
                if (ListProcessedData.Length != 0)
                {
                    ushort[] InvertedImg = new ushort[ListProcessedData.Length];
                    int n = 0;
                    foreach (string pixel in ListProcessedData)
                    {
                        InvertedImg[n] = Convert.ToUInt16(pixel);
                        n++;
                    }

                    ImageProcessingOption invertedImgProcOption = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
                    invertedImgProcOption.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);
                    // Inverted values are stretched over their own range onto 0..255, and the
                    // bitmap keeps the full image size of ObjSamples by ObjLines.
                    byte[] cropBoxOutResults = DataToByteLinearPercent(InvertedImg, 0, 0, 0, 255, invertedImgProcOption);

                    resultBMP = GetResultsToBitmap(cropBoxOutResults, cropBoxOutResults, cropBoxOutResults, ObjSamples, ObjLines);
                }
                else
                    throw new Exception("PDS Image Processing library cannot save a null bitmap.");
            }
            else
            {
                // Uses whatever the last stretch override stored; ObjStretchResults is not
                // recomputed here.
                resultBMP = GetResultsToBitmap(ObjStretchResults, ObjStretchResults, ObjStretchResults, ObjSamples, ObjLines);
            }

            return resultBMP;
        }

        /// <summary>
        /// Produces one invariant-culture decimal string per pixel, which the crop and invert paths
        /// of GetBitmap later parse back.
        /// </summary>
        public override string[] GetRawList()
        {
            int nPixs = ObjConvertedRawImg.Length;
            if (nPixs <= 0)
                throw new Exception("The raw data is null.");

            string[] outString = new string[nPixs];
            for (int i = 0; i < nPixs; i++)
            {
                outString[i] = ObjConvertedRawImg[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            return outString;
        } 

        /// <summary>
        /// Sorts a copy so that ObjConvertedRawImg keeps its order. When no-data or background
        /// handling is on, the smallest value is taken to be that flagged value and the next larger
        /// distinct value is returned instead, so sorted 0, 0, 5, 7 gives 5. If every pixel is
        /// equal, the minimum itself is returned. The flagged values themselves are not compared.
        /// </summary>
        protected override string GetBandMin(ImageProcessingOption myImageProcOption)
        {
            ushort[] oneImg = new ushort[ObjConvertedRawImg.Length];
            Array.Copy(ObjConvertedRawImg, oneImg, ObjConvertedRawImg.Length);
            Array.Sort(oneImg);

            ushort min = oneImg.Min();
            if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
            {
                for (int i = 0; i < oneImg.Length; i++)
                {
                    if (oneImg[i] > min)
                    {
                        min = oneImg[i];
                        break;
                    }
                }
            }

            string outMinV = min.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return outMinV;
        }

        /// <summary>
        /// Works like GetBandMin, but only background handling applies: the largest value is
        /// skipped in favour of the next smaller distinct one, so sorted 3, 9, 9 gives 3. With
        /// no-data handling alone, the true maximum is returned.
        /// </summary>
        protected override string GetBandMax(ImageProcessingOption myImageProcOption)
        {
            ushort[] oneImg = new ushort[ObjConvertedRawImg.Length];
            Array.Copy(ObjConvertedRawImg, oneImg, ObjConvertedRawImg.Length);
            Array.Sort(oneImg);

            ushort max = oneImg.Max();
            if (myImageProcOption.BoolIgnorePixels)
            {
                for (int i = oneImg.Length - 1; i >= 0; i--)
                {
                    if (oneImg[i] < max)
                    {
                        max = oneImg[i];
                        break;
                    }
                }
            }

            string outMaxV = max.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return outMaxV;
        }

        /// <summary>
        /// After this the pixel array is null, so any later stretch, statistics or GetRawList call
        /// would throw on its Length.
        /// </summary>
        public override void Dispose()
        {
            CleanUp();

            ObjConvertedRawImg = null;
        }

        #region internal methods

        /// <summary>
        /// The difference is taken in double, so only an exact match (difference 0) counts as
        /// no-data and is set to 0. A fractional no-data value never matches.
        /// </summary>
        private ushort[] ReplaceNoData(ushort[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("The input is null.");

            // Always returns a new array, so the caller's input is never changed. Matching pixels
            // become 0 so they sort to the front in FindStretchFromMinMaxByPercentage.
            ushort[] output = new ushort[input.Length];
            if (myImageProcOption.BoolNoData)
            {
                for (int i = 0; i < output.Length; i++)
                {
                    // ImgNoDataValue must be set when BoolNoData is on, because a null value makes
                    // n1 null and .Value throw.
                    double? n1 = input[i] - myImageProcOption.ImgNoDataValue;
                    if (Math.Abs(n1.Value) < 1e-06)
                        output[i] = 0;
                    else
                        output[i] = input[i];
                }
            }
            else
                Array.Copy(input, output, input.Length);

            return output;
        }

        /// <summary>
        /// Does the same as ReplaceNoData, but for ImgIgnorePixelValue under BoolIgnorePixels. Run
        /// after it, this leaves both kinds of pixel as 0.
        /// </summary>
        private ushort[] ReplaceBackgroundPixels(ushort[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("The input is null.");

            ushort[] output = new ushort[input.Length];

            if (myImageProcOption.BoolIgnorePixels)
            {
                for (int i = 0; i < output.Length; i++)
                {
                    double? n1 = input[i] - myImageProcOption.ImgIgnorePixelValue;
                    if (Math.Abs(n1.Value) < 1e-06)
                        output[i] = 0;
                    else
                        output[i] = input[i];
                }
            }
            else
                Array.Copy(input, output, input.Length);

            return output;
        }

        /// <summary>
        /// Values above 255 are clipped to 255 and all others keep their value, pixels equal to the
        /// no-data or background value included.
        /// </summary>
        private byte[] DataToByteTruncated(ushort[] input, ImageProcessingOption myImageProcOption) //use 8-bit data format
        {
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed to truncate the image because of null data.");

            byte[] outP = new byte[input.Length];

            if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
            {
                for (int i = 0; i < outP.Length; i++)
                {
                    if ((myImageProcOption.ImgNoDataValue != null) && (Math.Abs((input[i] - myImageProcOption.ImgNoDataValue).Value) < 1e-06))
                        outP[i] = Convert.ToByte(Math.Min((ushort)255, input[i]));
                    else if ((myImageProcOption.ImgIgnorePixelValue != null) && (Math.Abs((input[i] - myImageProcOption.ImgIgnorePixelValue).Value) < 1e-06))
                        outP[i] = Convert.ToByte(Math.Min((ushort)255, input[i]));
                    else
                    {
                        if (input[i] > byte.MaxValue)
                            outP[i] = Convert.ToByte(byte.MaxValue);
                        else
                            outP[i] = Convert.ToByte(input[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < outP.Length; i++)
                {
                    if (input[i] > byte.MaxValue)
                        outP[i] = Convert.ToByte(byte.MaxValue);
                    else
                        outP[i] = Convert.ToByte(input[i]);
                }
            }

            return outP;
        }

        /// <summary>
        /// Maps fromMinV..fromMaxV linearly onto toMinV..toMaxV, and clamps pixels at or beyond the
        /// input bounds to the output bounds.
        /// </summary>
        private byte[] DataToByteLinearByCustomizedGray(ushort[] input, double? fromMinV, double? fromMaxV, double? toMinV, double? toMaxV, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed the linear stretch process because of null data.");

            int nInTotals = input.Length;
            byte[] outP = new byte[nInTotals];

            //initialize parameters
            if (toMinV == null)
                toMinV = 0;
            if (toMaxV == null)
                toMaxV = 255;

            if (fromMinV == null)
                fromMinV = 0;
            if (fromMaxV == null)
                fromMaxV = ushort.MaxValue;

            // A zero-width input range gives no slope, so every pixel gets the same byte: fromMinV
            // scaled from 0..65535 to 0..255 and truncated, so 1000 gives 3. The caller's option
            // is also switched to stretch type NONE.
            if (fromMinV == fromMaxV)
            {
                myImageProcOption.ImgStretchType = ImageProcessingOption.ImageStretchTypes.NONE;
                fromMinV = (fromMinV - 0) / (ushort.MaxValue - 0);
                fromMinV = fromMinV * 255;
                ushort temp = (ushort)fromMinV.Value;
                for (int i = 0; i < outP.Length; i++)
                {
                    outP[i] = Convert.ToByte(temp);
                }
            }
            else
            {
                //calculate the linear parameters
                double slopeV;
                try
                {
                    double? fk1 = toMaxV - toMinV;
                    double? fk2 = fromMaxV - fromMinV;
                    double? m1 = (fk1 / fk2);
                    slopeV = m1.Value;
                }
                catch (DivideByZeroException exc)
                {
                    throw new Exception("PDS Image Processing library failed the customized linear stretch process because it " + exc.Message + ".");
                }

                // A NaN slope leaves outP all zero and only prints a message when output goes to
                // the monitor.
                if (!double.IsNaN(slopeV))
                {
                    //y = ax + b
                    double? temp1 = toMinV - slopeV * fromMinV;
                    // The intercept places toMinV at fromMinV, completing y = slope times x plus
                    // b.
                    double blineV = temp1.Value;

                    ushort tempV;
                    if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
                    {
                        // With BoolNoData on, ImgNoDataValue must be non-null, and the same holds
                        // for ImgIgnorePixelValue under BoolIgnorePixels, or .Value throws.
                        for (int i = 0; i < outP.Length; i++)
                        {
                            // No-data and background pixels are copied unchanged, clipped at 255.
                            if ((myImageProcOption.BoolNoData) && (Math.Abs((input[i] - myImageProcOption.ImgNoDataValue).Value) < 1e-06))
                            {
                                tempV = Math.Min((ushort)255, input[i]);
                            }
                            else if ((myImageProcOption.BoolIgnorePixels) && (Math.Abs((input[i] - myImageProcOption.ImgIgnorePixelValue).Value) < 1e-06))
                            {
                                tempV = Math.Min((ushort)255, input[i]);
                            }
                            else
                            {
                                if (input[i] <= fromMinV)
                                    tempV = (ushort)toMinV.Value;
                                else if (input[i] >= fromMaxV)
                                    tempV = (ushort)toMaxV.Value;
                                else
                                {
                                    // For example, mapping 100..1100 onto 0..255 gives a slope of
                                    // 0.255 and an intercept of -25.5, so pixel 600 maps to 127.5,
                                    // which Convert.ToUInt16 rounds to even as 128.
                                    tempV = Convert.ToUInt16((input[i] * slopeV) + blineV);

                                    if (tempV > toMaxV)
                                        tempV = (ushort)toMaxV.Value;
                                }
                            }

                            // Convert.ToByte throws for values above 255, so toMaxV must not
                            // exceed 255.
                            outP[i] = Convert.ToByte(tempV);
                        }
                    }
                    else
                    {
                        // The same mapping, without exceptions for no-data or background pixels.
                        for (int i = 0; i < outP.Length; i++)
                        {
                            if (input[i] <= fromMinV)
                                tempV = (ushort)toMinV.Value;
                            else if (input[i] >= fromMaxV)
                                tempV = (ushort)toMaxV.Value;
                            else
                            {
                                tempV = Convert.ToUInt16((input[i] * slopeV) + blineV);
                                if (tempV > toMaxV)
                                    tempV = (ushort)toMaxV.Value;
                            }

                            outP[i] = Convert.ToByte(tempV);
                        }
                    }
                }
                else
                {
                    if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
                        Console.WriteLine("The calculated line parameter (slope value or the interception) is not-a-number.");
                }
            }

            return outP;
        }

        /// <summary>
        /// The range comes from FindStretchFromMinMaxByPercentage and the mapping from
        /// DataToByteLinearByCustomizedGray, so the clamps and the constant-output case of that
        /// method apply here as well.
        /// </summary>
        private byte[] DataToByteLinearPercent(ushort[] input, float? lowerPercentage, float? upperPercentage, double? toMinV, double? toMaxV, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed the linear stretch process because of null data.");

            //1. find min&max by percentage       
            double[] foundMinMax = FindStretchFromMinMaxByPercentage(input, lowerPercentage, upperPercentage, myImageProcOption);
            if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
            {
                Console.WriteLine("*** The image will be stretched from minimum gray value of " + foundMinMax[0].ToString() + ".");
                Console.WriteLine("******************************** and maximum gray value of " + foundMinMax[1].ToString() + ".");
            }

            double minV = foundMinMax[0];
            double maxV = foundMinMax[1];

            //2. process with the customized stretch
            byte[] outP = DataToByteLinearByCustomizedGray(input, minV, maxV, toMinV, toMaxV, myImageProcOption);

            return outP;
        }

        /// <summary>
        /// Returns the min and max in ascending order. Percentages are multiplied directly by the
        /// pixel count and rounded, so they act as fractions: 1000 pixels with 0.02 and 0.01 give
        /// 20 and 10 pixels to skip at each end. A null percentage counts as 0, because
        /// Convert.ToUInt32 of a null object returns 0.
        /// </summary>
        private double[] FindStretchFromMinMaxByPercentage(ushort[] input, float? lowerPercentage, float? upperPercentage, ImageProcessingOption myImageProcOption)
        {
            double[] outMinMax = new double[2];

            int inTotalN = input.Length;
            if (inTotalN < 0)
                throw new Exception("PDS Image Processing library failed to find the max&min gray value for the linear stretch process because of null data.");

            //1. replace the NODATA with ZERO, set the NODATA pixel as the new background
            ushort[] clearNoData = ReplaceNoData(input, myImageProcOption);

            //2. assign the background as ZERO. It also will assume the LRS always selects the minimum value as the minimum gray value.
            ushort[] clearIgnorePixels = ReplaceBackgroundPixels(clearNoData, myImageProcOption);

            //3. sort out the temporarily data
            ushort[] sorted = new ushort[inTotalN];
            Array.Copy(clearIgnorePixels, sorted, input.Length);
            Array.Sort(sorted);
            //initialize the range in order to find the min and max
            ushort minInRaw = 0;
            ushort maxInRaw = ushort.MaxValue;

            uint n_min1 = Convert.ToUInt32(inTotalN * lowerPercentage);
            uint n_max1 = Convert.ToUInt32(inTotalN * upperPercentage);

            if ((myImageProcOption.BoolNoData == false) && (myImageProcOption.BoolIgnorePixels == false))
            {
                // Without no-data or background handling, both bounds are read straight from the
                // sorted array: with 1000 pixels and 20 and 10 to skip, min is sorted[20] and max
                // is sorted[989].
                minInRaw = sorted[n_min1];
                maxInRaw = sorted[inTotalN - 1 - n_max1];
            }
            else
            {
                //4. find the valid minnimum value by filtering the pixels which are not equal to background        
                int minIndex = 0;
                int maxIndex = inTotalN - 1;
                // Skips the leading zeros left by the replacements, so minIndex is the first
                // nonzero pixel; if every pixel is zero it stays 0.
                for (int i = 0; i < sorted.Length; i++)
                {
                    if (sorted[i] > minInRaw)
                    {
                        minIndex = i;
                        break;
                    }
                }

                //5. find the linear gray value with the clip number of "NLOWDN", at most the last one
                int nrMinIndex = (int)Math.Min(minIndex + n_min1, inTotalN - 1);
                minInRaw = sorted[nrMinIndex];
                // The bound then moves up to the next distinct value, if there is one: sorted 0,
                // 0, 3, 3, 5, 8 with no clip gives index 2 and value 3, and finally 5.
                for (int i = nrMinIndex + 1; i < sorted.Length; i++)
                {
                    if (sorted[i] != minInRaw)
                    {
                        minInRaw = sorted[i];
                        break;
                    }
                }

                //for max value
                for (int i = sorted.Length - 1; i >= 0; i--)
                {
                    // maxInRaw starts at 65535, so this finds the last pixel below saturation and
                    // leaves saturated pixels out of the upper bound.
                    if (sorted[i] < maxInRaw)
                    {
                        maxIndex = i;
                        break;
                    }
                }

                // The upper clip counts down from that index, and the bound then moves down to the
                // next distinct value; in the array above it lands on 8 and then ends at 5.
                int nrMaxIndex = (int)(maxIndex - n_max1);
                maxInRaw = sorted[nrMaxIndex];
                for (int i = nrMaxIndex - 1; i >= 0; i--)
                {
                    if (sorted[i] != maxInRaw)
                    {
                        maxInRaw = sorted[i];
                        break;
                    }
                }
            }

            //exchanged if min and max are upside down 
            if (!(minInRaw > maxInRaw))
            {
                // Bounds that cross after clipping are swapped so the result is ascending. Equal
                // bounds pass through unchanged and trigger the constant output in the customized
                // stretch.
                outMinMax[0] = (double)minInRaw;
                outMinMax[1] = (double)maxInRaw;
            }
            else
            {
                outMinMax[0] = (double)maxInRaw;
                outMinMax[1] = (double)minInRaw;
            }

            return outMinMax;
        }

        /// <summary>
        /// Each pixel uses the first segment between consecutive inPutGray breakpoints that
        /// contains it. The product of its distances to both ends is negative strictly inside a
        /// segment, so breakpoints may run in either direction, and it is near zero at an endpoint,
        /// where the matching outPutGray value is used.
        /// </summary>
        private byte[] DataToBytePiecewiseLinear(ushort[] input, List<double> inPutGray, List<double> outPutGray)
        {
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of null data.");

            int inGrayN = inPutGray.Count;
            int outGrayN = outPutGray.Count;
            if (inGrayN != outGrayN)
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of invalid number of input parameters.");

            byte[] outStretchValues = new byte[input.Length];
            for (int i = 0; i < input.Length; i++)
            {
                ushort inV = input[i];
                // Pixels covered by no segment come out as 0, which is every pixel when fewer than
                // two breakpoints are given.
                byte outV = 0;
                for (int j = 0; j < inGrayN - 1; j++)
                {
                    double epsilon = (inPutGray[j] - inV) * (inPutGray[j + 1] - inV);
                    if (epsilon < 0)
                    {
                        // For example, breakpoints 0, 1000, 65535 mapped to 0, 200, 255 give pixel
                        // 500 the value 100 from the first segment.
                        outV = DataTranform(inPutGray[j], inPutGray[j + 1], outPutGray[j], outPutGray[j + 1], inV);
                        break;
                    }
                    else if (Math.Abs(epsilon - 0) < Epsilon)
                    {
                        if (Math.Abs(inPutGray[j] - inV - 0) < Epsilon)
                            outV = (byte)outPutGray[j];
                        else if (Math.Abs(inPutGray[j + 1] - inV - 0) < Epsilon)
                            outV = (byte)outPutGray[j + 1];

                        break;
                    }
                }

                outStretchValues[i] = outV;
            }

            return outStretchValues;
        }

        /// <summary>
        /// Computes the line through (aIn, aOut) and (bIn, bOut): ctemp is its slope and dtemp its
        /// intercept, so a valueIn equal to aIn returns aOut. Mapping 0..1000 onto 0..200 gives a
        /// ctemp of 0.2 and a dtemp of 0, so 500 gives 100. The final cast truncates toward zero.
        /// </summary>
        private byte DataTranform(double aIn, double bIn, double aOut, double bOut, ushort valueIn)
        {
            double ctemp, dtemp;
            if (Math.Abs(aIn - bIn) > Epsilon)
            {
                ctemp = (bOut - aOut) / (bIn - aIn);
                dtemp = (aOut * bIn - bOut * aIn) / (bIn - aIn);
            }
            else
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of invalid value of input parameters.");

            byte valueOut = (byte)((ctemp * valueIn) + dtemp);
            return valueOut;
        }
        #endregion
    }
}
