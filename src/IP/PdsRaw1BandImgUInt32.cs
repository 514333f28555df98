using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using PDS.Geo.Core;
using System.Collections.Concurrent;

namespace ip
{
    /// <summary>
    /// This class focus on dealing with an unsigned integer image 
    /// read from MSB (Most Significant Byte) format with its main difference from LSB 
    /// in the way it process Bytes to integer conversion.
    /// 1 Byte unsigned integer 
    /// MSB:
    /// Byte0
    /// LSB:
    /// Byte0
    /// 2 Bytes unsigned integer 
    /// MSB: 
    /// Byte0 
    /// 1st bit is the leading bit
    /// LSB: 
    /// Byte1           Byte0
    /// bbbb bbbb, bbbb bbbb
    /// 1st bit is the leading bit
    /// 3 Bytes unsigned integer 
    /// MSB: 
    /// Byte2            Byte1         Byte0
    /// iiii iiiibbbbbbbb bbbb bbbb  
    /// 1st bit is the leading bit
    /// LSB: 
    /// Byte2           Byte1        Byte0
    /// bbbb bbbb, bbbb bbbb, ???? ???? 
    /// 1st bit is the leading bit
    /// 4 Bytes unsigned integer 
    /// MSB: 
    /// Byte3        Byte2       Byte1       Byte0 
    /// bbbb bbbb, bbbb bbbb, bbbb bbbb, bbbb bbbb 
    /// 1st bit is the leading bit
    /// LSB: 
    /// Byte3        Byte2       Byte1       Byte0 
    /// bbbb bbbb, bbbb bbbb, bbbb bbbb, bbbb bbbb
    /// 1st bit is the leading bit
    /// 
    /// For more detail, check http://www.w3schools.in/c-tutorial/c-short-integer/
    /// 
    /// </summary>
    [Serializable]
    public class PdsRaw1BandImgUInt32 : PdsRaw1BandImg
    {
        // Unsigned Integer 32 bit gray image array
        protected uint[] ObjConvertedRawImg;


        // *************************
        // #region PROPERTY of Class
        // *************************
        /// <summary>
        /// The type is DataTypes.UINT32.
        /// </summary>
        public override GenericImage.DataTypes ImgPixelType
        { get { return GenericImage.DataTypes.UINT32; } }

        // ************************
        // #endregion
        // ************************

        // *************************
        // #region CONSTRUCTOR
        // *************************
        /// <summary>
        /// Construct with inputs directly from a local dictionary
        /// </summary>
        /// <param name="nColumns"> the number of columns</param>
        /// <param name="nRows">  the number of rows</param>
        /// <param name="dataFullPath"> the full path of data</param>
        public PdsRaw1BandImgUInt32(int nColumns, int nRows, string dataFullPath)
        {
            Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.UINT32);
        }


        /// <summary>
        /// Construct with inputs from PDS by PdsGeoLabel as PDS3 or simplified PDS4
        /// </summary>
        /// <param name="inLabel">A PDS geographic label object with basic value as inputs</param>
        public PdsRaw1BandImgUInt32(PDSGeoLabelSimple inLabel)
        {
            SetupByPdsGeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.UINT32;
        }


        /// <summary>
        /// Construct with inputs from PDS4 by PDSGeoLabelSimple as PDS3 or simplified PDS4
        /// </summary>
        /// <param name="inLabel">A PDS4 geographic label object with basic value as inputs</param>
        public PdsRaw1BandImgUInt32(PDSGeoLabel4Simple inLabel)
        {
            SetupByPds4GeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.UINT32;
        }


        /// <summary>
        /// Construct with inputs from ImageProcessingOption by the GetProc option as GetProc
        /// </summary>
        /// <param name="myImageProcOption"> Orbit image processing options</param>
        public PdsRaw1BandImgUInt32(ImageProcessingOption myImageProcOption)
        {
            // The array is taken from the options without copying, so later changes to either side
            // are shared.
            ObjConvertedRawImg = myImageProcOption.ArrayUInt32;
            SetupByOption(myImageProcOption);
            ObjImgPixelType = GenericImage.DataTypes.UINT32;
            LoadImg = true;
        }


        // ************************
        // #endregion
        // ************************
        //  // PUBLIC METHODS 
        //==============================
        /// <summary>
        ///  Convert a 32 bit unsigned Integer to an array of byte,
        ///  according to the stretching coefficient
        /// </summary>
        /// <param name="myImageProcOption"> Orbit image processing options</param>
        /// <returns>
        /// A an array image in byte.
        /// </returns>
        //==============================
        protected override byte[] DataToByteTruncated(ImageProcessingOption myImageProcOption)
        {
            // The stored stretch result is replaced only when the conversion returns data, so a
            // null result keeps the last good bitmap source.
            byte[] passing = DataToByteTruncated(ObjConvertedRawImg, myImageProcOption);
            if (passing != null)
                ObjStretchResults = passing;

            return passing;
        }


        //==============================
        /// <summary>
        ///  Convert a 32 bit unsigned Integer to an array of byte,
        ///  according to the stretching coefficient
        /// </summary>
        /// <param name="myImageProcOption"> Orbit image processing options</param>
        /// <returns>
        /// A an array image in byte.
        /// </returns>
        //==============================
        protected override byte[] DataToByteLinearPercent(ImageProcessingOption myImageProcOption)
        {
            float? lowerAmount = myImageProcOption.ImgDropLowPercent;
            float? upperAmount = myImageProcOption.ImgDropHighPercent;
            double? fromMinV = myImageProcOption.ImgMinGrayStretchTo;
            double? fromMaxV = myImageProcOption.ImgMaxGrayStretchTo;


            byte[] passing = DataToByteLinearPercent(ObjConvertedRawImg, lowerAmount, upperAmount, fromMinV, fromMaxV, myImageProcOption);
            if (passing != null)
                ObjStretchResults = passing;

            return passing;
        }


        //==============================
        /// <summary>
        ///  Convert a 32 bit unsigned Integer to an array of byte,
        ///  according to the stretching coefficient
        /// </summary>
        /// <param name="myImageProcOption"> Orbit image processing options</param>
        /// <returns>
        /// A an array image in byte.
        /// </returns>
        //==============================
        protected override byte[] DataToByteLinearByCustomizedGray(ImageProcessingOption myImageProcOption)
        {
            double? fromMinV = myImageProcOption.ImgMinGrayStretchFrom;
            double? fromMaxV = myImageProcOption.ImgMaxGrayStretchFrom;
            double? toMinV = myImageProcOption.ImgMinGrayStretchTo;
            double? toMaxV = myImageProcOption.ImgMaxGrayStretchTo;

            byte[] passing = DataToByteLinearByCustomizedGray(ObjConvertedRawImg, fromMinV, fromMaxV, toMinV, toMaxV, myImageProcOption);

            if (passing != null)
                ObjStretchResults = passing;

            return passing;
        }


        //==============================
        /// <summary>
        ///  Convert a 32 bit unsigned Integer to an array of byte,
        ///  according to the stretching coefficient
        /// </summary>
        /// <param name="myImageProcOption"> Orbit image processing options</param>
        /// <returns>
        /// A an array image in byte.
        /// </returns>
        //==============================
        protected override byte[] DataToBytePiecewiseLinear(ImageProcessingOption myImageProcOption)
        {
            List<double> inPutGray = myImageProcOption.ListInGray;
            List<double> outPutGray = myImageProcOption.ListoutGray;

            byte[] passing = DataToBytePiecewiseLinear(ObjConvertedRawImg, inPutGray, outPutGray);

            if (passing != null)
                ObjStretchResults = passing;

            return passing;
        }


        //==============================
        /// <summary>
        ///  Convert the raw data given as a string to a image
        ///  by data array manipulation.
        /// </summary>
        /// <param name="input"> data in array </param> 
        /// 
        /// <returns>
        /// A an array data in string.
        /// </returns>
        //==============================
        //        #region OverRideParent
        //*******************************
        //overside method

        public override string[] ImageInvert1Band(string[] input)
        {
            if (input.Length == 0)
                throw new Exception("The input has no data to be inverted.");

            string[] results = new string[input.Length];
            int index = 0;
            foreach (string value in input)
            {
                // Convert.ToUInt32 throws for text that is not a number or is outside the uint
                // range.
                uint compValue = Convert.ToUInt32(value);
                // Subtracting from uint.MaxValue maps 0 to 4294967295 and the reverse. A uint can
                // never exceed MaxValue, so the check below never fires.
                uint passing = uint.MaxValue - compValue;
                if (passing > uint.MaxValue)
                    passing = uint.MaxValue;

                results[index] = passing.ToString(CultureInfo.InvariantCulture);
                index++;
            }

            // The inverted values are stored so that GetBitmap's inversion branch can draw them.
            ListProcessedData = results;
            return results;
        }


        /// <summary>
        /// Given the image processing options <see cref="ip.ImageProcessingOption"/> 
        /// to produce a bitmap for display after byte data ready.
        /// </summary>
        /// <param name="myImageProcOption">Orbit image processing options<see cref="ip.ImageProcessingOption"/></param>
        /// 
        /// <returns> 
        /// A map of bytes.
        /// </returns>
        public override Bitmap GetBitmap(ImageProcessingOption myImageProcOption)
        {
            Bitmap passing = null;
            if (myImageProcOption.BoolDoCrop)
            {
                if (ListProcessedData.Length > 0)
                {
                    uint[] iValues = new uint[ListProcessedData.Length];
                    int k = 0;
                    foreach (string value in ListProcessedData)
                    {
                        iValues[k] = Convert.ToUInt32(value);
                        k++;
                    }

                    ImageProcessingOption newPars = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
                    byte[] imgResults = null;
                    if (!myImageProcOption.BoolDoCropAndStretch)
                    {
                        newPars.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);
                        // A crop without its own stretch uses a plain full-range linear map with
                        // no percentage cut. Its size comes from CropBox, which must match the
                        // number of cropped values.
                        imgResults = DataToByteLinearPercent(iValues, 0, 0, 0, 255, newPars);

                    }
                    else
                    {
                        newPars.ImgStretchType = myImageProcOption.ImgStretchType;
                        imgResults = DataToByteLinearPercent(iValues, myImageProcOption.ImgDropLowPercent, myImageProcOption.ImgDropHighPercent, 0, 255, newPars);
                    }


                    passing = GetResultsToBitmap(imgResults, imgResults, imgResults, myImageProcOption.CropBox.Width, myImageProcOption.CropBox.Height);
                }

            }
            else if (myImageProcOption.BoolDoInvert)
            {
                if (ListProcessedData.Length > 0)
                {
                    uint[] iValues = new uint[ListProcessedData.Length];
                    int k = 0;
                    foreach (string value in ListProcessedData)
                    {
                        iValues[k] = Convert.ToUInt32(value);
                        k++;
                    }

                    ImageProcessingOption newPars = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
                    newPars.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);

                    byte[] imgResults = DataToByteLinearPercent(iValues, 0, 0, 0, 255, newPars);


                    // An inverted image is rescaled with a 0% cut from ListProcessedData and drawn
                    // at the full image size.
                    passing = GetResultsToBitmap(imgResults, imgResults, imgResults, ObjSamples, ObjLines);
                }
                else
                    throw new Exception("PDS Image Processing library cannot save a null bitmap.");
            }
            else
            {
                // Without a crop or inversion the last stored stretch is drawn, so one of the
                // DataToByte methods must have run first.
                passing = GetResultsToBitmap(ObjStretchResults, ObjStretchResults, ObjStretchResults, ObjSamples, ObjLines);
            }


            return passing;
        }



        //==============================
        /// <summary>
        /// Return the raw data in an array,.
        /// </summary><returns> the raw data with data in array</returns>
        //==============================
        public override string[] GetRawList()
        {
            int n = ObjConvertedRawImg.Length;
            if (!(n > 0))
                throw new Exception("The raw data is null.");

            string[] data = new string[n];
            for (int i = 0; i < n; i++)
            {
                data[i] = ObjConvertedRawImg[i].ToString(CultureInfo.InvariantCulture);
            }

            return data;
        }


        //==============================
        /// <summary>
        /// Return the data minimum.
        /// </summary>
        /// <returns> the data minimum </returns>
        //==============================
        protected override string GetBandMin(ImageProcessingOption myImageProcOption)
        {
            // Need to copy the data.  Otherwise the sort will sort the input.
            uint[] sorted = new uint[ObjConvertedRawImg.Length];
            Array.Copy(ObjConvertedRawImg, sorted, ObjConvertedRawImg.Length);
            // The sort makes the scan below visit values in ascending order. Sorting a copy leaves
            // the pixel order of ObjConvertedRawImg untouched.
            Array.Sort(sorted);

            uint min = sorted.Min();
            string valuePassing;

            if (myImageProcOption.BoolNoData
                || myImageProcOption.BoolIgnorePixels)
            {

                for (int i = 0; i < sorted.Length; i++)
                {
                    // The array is sorted, so the first value above the minimum is the
                    // second-smallest distinct value. If every pixel is equal, the minimum is
                    // kept.
                    if (sorted[i] > min)
                    {
                        min = sorted[i];
                        break;
                    }
                }

            }

            valuePassing = min.ToString(CultureInfo.InvariantCulture);

            return valuePassing;
        }


        //==============================
        /// <summary>
        /// Return the data maximum.
        /// </summary>
        /// <returns> the data maximum </returns>
        //==============================
        protected override string GetBandMax(ImageProcessingOption myImageProcOption)
        {
            // Need to copy the data.  Otherwise the sort will sort the input.
            uint[] sorted = new uint[ObjConvertedRawImg.Length];
            Array.Copy(ObjConvertedRawImg, sorted, ObjConvertedRawImg.Length);
            Array.Sort(sorted);

            uint max = sorted.Max();
            string valuePassing;

            if (myImageProcOption.BoolIgnorePixels)
            {
                for (int i = sorted.Length - 1; i >= 0; i--)
                {
                    // For background skipping, this takes the next-largest distinct value below
                    // the maximum.
                    if (sorted[i] < max)
                    {
                        max = sorted[i];
                        break;
                    }
                }

            }

            valuePassing = max.ToString(CultureInfo.InvariantCulture);

            return valuePassing;
        }


        //==============================
        /// <summary>
        /// Convert the raw data given as bytes to a data array
        /// by data array manipulation.
        /// </summary>
        /// <param name="data"> Input raw data </param>
        /// <param name="nColumns">  Number of columns </param>
        /// <param name="nRows">  Number of rows </param>
        /// <param name="nBands">  Number of bands </param>
        /// 
        /// <returns> <see cref="ip.GenericImage.ListRawData"/>
        /// data array of string     
        /// </returns>
        //==============================
        public override void ConvertRawByte(byte[] data, int nColumns, int nRows, int nBands)
        {
            if (data.Length == 0)
                throw new Exception("The input is null.");

            if (nColumns < 0 || nRows < 0 || nBands < 0)
                throw new Exception("The image size is invalid.");

            long pixelsPerBand = (long)nColumns * nRows;
            long maxPixels = data.Length / 4;
            // Dividing maxPixels by nBands, rather than multiplying pixelsPerBand by nBands,
            // avoids overflow on large sizes. When nBands is zero the check is skipped and imgSize
            // becomes zero, which gives an empty array.
            if (nBands > 0 && pixelsPerBand > maxPixels / nBands)
                throw new Exception("The input is shorter than the image size.");

            // The bounds check guarantees pixelsPerBand * nBands is at most data.Length / 4, so
            // this product fits in an int and every 4-byte read below stays inside data. Example:
            // 100 x 50 pixels with 1 band needs at least 20000 bytes. Any trailing bytes that do
            // not fill a whole pixel are ignored.
            int imgSize = (int)(pixelsPerBand * nBands);
            uint[] results = new uint[imgSize];
            byte[] tData = new byte[4];

            for (int i = 0; i < imgSize; i++)
            {
                int index = i * 4;
                for (int j = 0; j < 4; j++)
                    tData[j] = data[index + 4 - 1 - j];

                results[i] = BitConverter.ToUInt32(tData, 0);
            }

            ObjConvertedRawImg = results;
            // ListRawData is rebuilt from the new array, so the string list and ObjConvertedRawImg
            // always describe the same pixels after a conversion.
            ListRawData = GetRawList();
        }


        //==============================
        /// <summary>
        // Clean the memory.
        /// </summary>
        //==============================
        public override void Dispose()
        { 
            CleanUp();
            // The pixel array is released after the base cleanup, so GetRawList and the stretch
            // methods cannot run on this object afterwards.
            ObjConvertedRawImg = null;
        }


        //==============================
        /// <summary>
        /// Find data after pixel clean up.
        /// </summary>
        /// <returns> the data with the no-data pixels set to zero </returns>
        //==============================
        private uint[] ReplaceNoData(uint[] input, ImageProcessingOption myImageProcOption)
        {

            if (input.Length == 0)
                throw new Exception("The input is null.");

            uint[] results = new uint[input.Length];
            if (myImageProcOption.BoolNoData)
            {
                for (int i = 0; i < results.Length; i++)
                {
                    // The subtraction is done in double, so the pixel counts as no-data only when
                    // it matches ImgNoDataValue exactly, and matching pixels are set to 0.
                    double? diff = input[i] - myImageProcOption.ImgNoDataValue;
                    if (Math.Abs(diff.Value) < 1e-06)
                        results[i] = 0;
                    else
                        results[i] = input[i];
                }
            }
            else
            {
                Array.Copy(input, results, input.Length);
            }

            return results;
        }


        //==============================
        /// <summary>
        /// Find data after background clean up.
        /// </summary>
        /// <returns> the data with the background pixels set to zero </returns>
        //==============================
        private uint[] ReplaceBackgroundPixels(uint[] input, ImageProcessingOption myImageProcOption)
        {

            if (input.Length == 0)
                throw new Exception("The input is null.");

            uint[] results = new uint[input.Length];

            if (myImageProcOption.BoolIgnorePixels)
            {
                for (int i = 0; i < results.Length; i++)
                {
                    // The comparison here works the same way as in ReplaceNoData, using
                    // ImgIgnorePixelValue instead. A pixel is zeroed only on an exact match.
                    double? diff = input[i] - myImageProcOption.ImgIgnorePixelValue;
                    if (Math.Abs(diff.Value) < 1e-06)
                        results[i] = 0;
                    else
                        results[i] = input[i];
                }
            }
            else
            {
                Array.Copy(input, results, input.Length);
            }

            return results;
        }


        //**********************************
        /// <summary>
        /// Find the linear stretch parameters based on the lowerPercentage and upperPercentage
        /// Note: this method is totally for only this linear stretch used here 
        /// </summary>
        /// <param name="input"> original image data </param>
        /// <param name="lowerPercentage"> low drop percentage in the histogram stretching </param>
        /// <param name="upperPercentage"> up drop percentage in the histogram stretching </param>
        /// <param name="myImageProcOption"> ImageProcessingOption valuse
        /// </param> <returns> the minimum and maximum gray values of the stretch </returns>
        //**********************************
        private double[] FindStretchFromMinMaxByPercentage(uint[] input, float? lowerPercentage, float? upperPercentage,
            ImageProcessingOption myImageProcOption)
        {
            double[] minMaxCut = new double[2];


            //Because the C# sort method will sort the input data, the copy has to be made, otherwise,
            //next time the image may need to do display the image and stretch the image, the reading
            //step has to read the image from image file.  The default sort is ascending order.
            int numOfData = input.Length;
            if ((numOfData) < 0)
                throw new Exception("PDS Image Processing library failed to find the max&min gray value for the linear stretch process because of null data.");


            // No-data pixels are zeroed first and background pixels second. Both replacements only
            // feed the sorted copy used to find the cut points; the input passed to the stretch is
            // left unchanged.
            uint[] copyInput = ReplaceNoData(input, myImageProcOption);
            uint[] copyDataAfterClean = ReplaceBackgroundPixels(copyInput, myImageProcOption);

            uint[] sorted = new uint[numOfData];
            Array.Copy(copyDataAfterClean, sorted, input.Length);

            Array.Sort(sorted);


            uint tempMinMax = 0;
            uint tempMaxMin = uint.MaxValue;


            // Each percentage is treated as a fraction of the pixel count, not as a 0-100 value.
            // Example: 1000 pixels with 0.02 gives a cut index of 20. A value of 1 or more makes
            // the index run past the end of the sorted array.
            uint minMaxCutIndex = Convert.ToUInt32((numOfData) * lowerPercentage);
            uint maxMinCutIndex = Convert.ToUInt32((numOfData) * upperPercentage);

            if ((myImageProcOption.BoolNoData == false)
                && (myImageProcOption.BoolIgnorePixels == false))
            {
                tempMinMax = sorted[minMaxCutIndex];
                tempMaxMin = sorted[numOfData - 1 - maxMinCutIndex];
            }
            else
            {
                int sMinMaxCutIndex = 0;
                int sMaxMinCutIndex = numOfData - 1;

                for (int i = 0; i < sorted.Length; i++)
                {
                    // The array starts at zero and no-data and background pixels have been set to
                    // zero, so this finds the first pixel above zero. The low cut is then counted
                    // from that pixel instead of from the zeroed ones.
                    if (sorted[i] > tempMinMax)
                    {
                        sMinMaxCutIndex = i;
                        break;
                    }
                }

                // The low cut stays on the last pixel when fewer valid pixels remain.
                minMaxCutIndex = (uint)Math.Min(sMinMaxCutIndex + minMaxCutIndex, numOfData - 1);
                tempMinMax = sorted[minMaxCutIndex];
                // After the cut this moves to the next distinct value. As a result the low end of
                // the stretch is always above the value found at the cut index, even when that
                // value repeats.
                for (int i = (int)(minMaxCutIndex + 1); i < sorted.Length; i++)
                {
                    if (sorted[i] != tempMinMax)
                    {
                        tempMinMax = sorted[i];
                        break;
                    }
                }


                for (int i = sorted.Length - 1; i >= 0; i--)
                {
                    // tempMaxMin still holds uint.MaxValue at this point, so this finds the last
                    // pixel below that value. Pixels exactly equal to uint.MaxValue are excluded
                    // from the high cut.
                    if (sorted[i] < tempMaxMin)
                    {
                        sMaxMinCutIndex = i;
                        break;
                    }
                }

                maxMinCutIndex = (uint)(sMaxMinCutIndex - maxMinCutIndex);
                tempMaxMin = sorted[maxMinCutIndex];
                for (int i = (int)(maxMinCutIndex - 1); i >= 0; i--)
                {
                    if (sorted[i] != tempMaxMin)
                    {
                        tempMaxMin = sorted[i];
                        break;
                    }
                }


            }

            // The two ends are swapped when they cross. This happens when the percentage cuts
            // overlap on a narrow histogram, and the swap keeps the result ordered as {min, max}.
            if (!(tempMinMax > tempMaxMin))
            {
                minMaxCut[0] = tempMinMax;
                minMaxCut[1] = tempMaxMin;
            }
            else
            {
                minMaxCut[0] = tempMaxMin;
                minMaxCut[1] = tempMinMax;

            }



            return minMaxCut;
        }


        /// <summary>
        /// Adjust data into a range. 
        /// </summary>
        /// <param name="input"> original image data </param>
        /// <param name="myImageProcOption"> ImageProcessingOption valuse
        /// </param> <returns> the image in bytes </returns>
        //==============================
        private byte[] DataToByteTruncated(uint[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed to truncate the image because of null data.");

            byte[] results = new byte[input.Length];

            if (myImageProcOption.BoolNoData
                || myImageProcOption.BoolIgnorePixels)
            {
                for (int i = 0; i < results.Length; i++)
                {
                    // When one of the options is on, pixels that exactly match the no-data or
                    // background value keep their raw value, and they too are clipped at 255 like
                    // every other pixel.
                    if (myImageProcOption.ImgNoDataValue != null && (Math.Abs(((double)input[i] - myImageProcOption.ImgNoDataValue).Value) < 1e-06))
                        results[i] = Convert.ToByte(Math.Min(255, input[i]));
                    else if (myImageProcOption.ImgIgnorePixelValue != null && (Math.Abs(((double)input[i] - myImageProcOption.ImgIgnorePixelValue).Value) < 1e-06))
                        results[i] = Convert.ToByte(Math.Min(255, input[i]));
                    else if (input[i] > 255)
                        results[i] = Convert.ToByte(255);
                    else
                        results[i] = Convert.ToByte(input[i]);
                }
            }
            else
            {
                for (int i = 0; i < results.Length; i++)
                {
                    if (input[i] > 255)
                        results[i] = Convert.ToByte(255);
                    else
                        results[i] = Convert.ToByte(input[i]);
                }
            }


            return results;
        }


        //==============================
        /// <summary>
        /// Adjust data into a percentage. 
        /// </summary>
        /// <param name="input"> original image data </param>
        /// <param name="lowerPercentage"> low drop percentage in the histogram stretching </param>
        /// <param name="upperPercentage"> up drop percentage in the histogram stretching </param>
        /// <param name="toMinV"> minimum image data in the transformed data space</param>
        /// <param name="toMaxV"> maximum image data in the transformed data space</param>
        /// <param name="myImageProcOption"> ImageProcessingOption values
        /// </param> <returns> the stretched image in bytes </returns>
        //==============================
        private byte[] DataToByteLinearPercent(uint[] input, float? lowerPercentage, float? upperPercentage,
            double? toMinV, double? toMaxV, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed the linear stretch process because of null data.");


            double[] linearPars = FindStretchFromMinMaxByPercentage(input, lowerPercentage, upperPercentage, myImageProcOption);

            if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
            {
                Console.WriteLine("*** The image will be stretched from minimum gray value of " + linearPars[0].ToString() + ".");
                Console.WriteLine("******************************** and maximum gray value of " + linearPars[1].ToString() + ".");
            }


            double fromMinV = linearPars[0];
            double fromMaxV = linearPars[1];

            byte[] results = DataToByteLinearByCustomizedGray(input, fromMinV, fromMaxV, toMinV, toMaxV, myImageProcOption);

            return results;
        }


        //==============================
        /// <summary>
        /// Linear stretch input into range of toMinV and toMaxV with a given 
        /// customized range from fromMinV to fromMaxV. 
        /// </summary>
        /// <param name="input"> original image data </param>
        /// <param name="fromMinV"> valid minimum data for the linear stretch </param>
        /// <param name="fromMaxV"> valid maximum data for the linear stretch</param>
        /// <param name="toMinV"> minimum image data in the transformed data space</param>
        /// <param name="toMaxV"> maximum image data in the transformed data space</param>
        /// <param name="myImageProcOption"> ImageProcessingOption valuse
        /// </param> <returns> the stretched image in bytes </returns>
        //==============================
        private byte[] DataToByteLinearByCustomizedGray(uint[] input, double? fromMinV, double? fromMaxV,
            double? toMinV, double? toMaxV, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed the linear stretch process because of null data.");


            int numOfData = input.Length;
            byte[] results = new byte[numOfData];


            if (toMinV == null)
                toMinV = 0;

            if (toMaxV == null)
                toMaxV = 255;

            if (fromMinV == null)
                fromMinV = 0;
            if (fromMaxV == null)
                fromMaxV = uint.MaxValue;


            if (fromMinV == fromMaxV)
            {
                myImageProcOption.ImgStretchType = ImageProcessingOption.ImageStretchTypes.NONE;
                // With an empty input range the whole image becomes one grey level, placed by
                // fromMinV on the full uint scale. Example: fromMinV of 2147483647 gives 127. The
                // stretch type is also set to NONE in the caller's options.
                uint grayValue = (uint)(((fromMinV - 0) / uint.MaxValue) * 255.0);

                for (int i = 0; i < results.Length; i++)
                {
                    results[i] = Convert.ToByte(grayValue);
                }
            }
            else
            {
                double dValue;
                try
                {
                    // The operands are double, so an empty range does not throw here. It gives
                    // infinity or NaN instead, and the NaN case is handled below by leaving every
                    // pixel at 0.
                    dValue = (double)((toMaxV - toMinV) / (fromMaxV - fromMinV));

                }
                catch (DivideByZeroException e)
                {
                    throw new Exception("PDS Image Processing library failed the customized linear stretch process because it " + e.Message + ".");
                }


                if (!double.IsNaN(dValue))
                {
                    double linearFuncV = (double)(toMinV - dValue * fromMinV);

                    uint fValue = 0;

                    if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
                    {

                        for (int i = 0; i < results.Length; i++)
                        {
                            // No-data and background pixels pass their raw value, clipped at 255,
                            // straight through instead of being stretched.
                            if (myImageProcOption.BoolNoData && (Math.Abs((input[i] - myImageProcOption.ImgNoDataValue).Value) < 1e-06))
                            {
                                fValue = Math.Min(255, input[i]);
                            }
                            else if (myImageProcOption.BoolIgnorePixels && (Math.Abs((input[i] - myImageProcOption.ImgIgnorePixelValue).Value) < 1e-06))
                            {
                                fValue = Math.Min(255, input[i]);
                            }
                            else if (input[i] <= fromMinV)
                                fValue = (uint)toMinV;
                            else if (input[i] >= fromMaxV)
                                fValue = (uint)toMaxV;
                            else
                            {
                                // Example: from 100..1100 to 0..255 gives a slope of 0.255 and an
                                // intercept of -25.5, so an input of 600 maps to 127.5.
                                // Convert.ToUInt32 rounds that to the even value 128. The cap
                                // keeps rounding from going past toMaxV.
                                fValue = Convert.ToUInt32(input[i] * dValue + linearFuncV);
                                if (fValue > toMaxV)
                                    fValue = (uint)toMaxV;
                            }

                            results[i] = Convert.ToByte(fValue);
                        }

                    }
                    else
                    {
                        for (int i = 0; i < results.Length; i++)
                        {
                            if ((double)input[i] <= fromMinV)
                                fValue = (uint)toMinV;
                            else if ((double)input[i] >= fromMaxV)
                                fValue = (uint)toMaxV;
                            else
                            {
                                fValue = Convert.ToUInt32(input[i] * dValue + linearFuncV);
                                if (fValue > toMaxV)
                                    fValue = (uint)toMaxV;
                            }

                            results[i] = Convert.ToByte(fValue);
                        }
                    }
                }
                else
                {
                    if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
                        Console.WriteLine("The calculated line parameter (slope value or the interception) is not-a-number.");
                }
            }

            return results;
        }



        //==============================
        /// <summary>
        /// Piecewise linear stretch. 
        /// </summary>
        /// <param name="input"> original image data </param>
        /// <param name="inPutGray"> Array of original image data point </param>
        /// <param name="outPutGray"> Array of transformed data point </param>
        /// <returns> the stretched image in bytes </returns>
        //==============================
        private byte[] DataToBytePiecewiseLinear(uint[] input, List<double> inPutGray,
            List<double> outPutGray)
        {
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of null data.");


            int inPutGrayN = inPutGray.Count;
            int outPutGrayN = outPutGray.Count;

            if (inPutGrayN != outPutGrayN)
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of invalid number of input parameters.");

            byte[] results = new byte[input.Length];
            for (int i = 0; i < input.Length; i++)
            {
                uint temp = input[i];
                byte outValue = 0;
                for (int j = 0; j < inPutGrayN - 1; j++)
                {
                    // The product is negative only when temp lies strictly between the two
                    // breakpoints. This picks the first segment that contains the pixel in either
                    // direction.
                    double cValue =
                        (inPutGray[j] - temp) * (inPutGray[j + 1] - temp);
                    if (cValue < 0)
                    {
                        outValue = DataTranform(inPutGray[j], inPutGray[j + 1],
                            outPutGray[j], outPutGray[j + 1],
                            temp);
                        break;
                    }
                    else if (Math.Abs(cValue - 0) < Epsilon)
                    {
                        if (Math.Abs(inPutGray[j] - temp - 0) < Epsilon)
                            outValue = (byte)outPutGray[j];
                        else if (Math.Abs(inPutGray[j + 1] - temp - 0) < Epsilon)
                            outValue = (byte)outPutGray[j + 1];


                        break;
                    }
                }

                // Pixels outside every segment get 0.
                results[i] = outValue;
            }

            return results;
        }


        /// <summary>
        /// Give a portion gray value with
        /// </summary>
        /// <param name="aIn"> input boundary value of a </param>
        /// <param name="bIn"> input boundary value of b </param>
        /// <param name="aOut"> output boundary value of a </param>
        /// <param name="bOut"> output boundary value of b </param>
        /// <param name="valueIn"> transformed gray value of(aOut, bOut
        /// ) from rnage of a and b </param>
        /// <returns> the transformed gray value
        /// </returns>
        private byte DataTranform(double aIn, double bIn, double aOut, double bOut,
            uint valueIn)
        {
            double a;
            double b;
            if (Math.Abs(aIn - bIn) > Epsilon)
            {
                // This builds the line through (aIn, aOut) and (bIn, bOut). Example: (0,0) and
                // (100,200) give a slope of 2 and an intercept of 0, so an input of 30 maps to 60.
                // The cast to byte truncates the fraction.
                a = (bOut - aOut) / (bIn - aIn);
                b = (aOut * bIn - bOut * aIn) / (bIn - aIn);
            }
            else
            {
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of invalid value of input parameters.");
            }

            byte outValue = (byte)(a * valueIn + b);

            return outValue;
        }
    }
}
