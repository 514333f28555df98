using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;

using PDS.Geo.Core;

namespace ip
{
    /// <summary>
    /// PdsRaw1BandImgFloat generates the instance to handle the 32-bit float/real
    /// raw image data in PDS::Geosciences Node without the specified pixel type.
    /// </summary>
    [Serializable]
    public class PdsRaw1BandImgFloat : PdsRaw1BandImg
    {
        /// <summary>
        /// The protected floating float vector
        /// </summary>
        protected float[] ObjConvertedRawImg;

        /// <summary>
        /// The overriden image type whose Pixel Type value is FLOAT
        /// </summary>
        public override GenericImage.DataTypes ImgPixelType
        {
            get { return GenericImage.DataTypes.FLOAT; }
        }

        /// <summary>
        /// The overloaded constructor whose input is the image size and columns as well as the directory of the image
        /// </summary>
        /// <param name="nColumns">The indicated number of 'columns' of the input image.</param>
        /// <param name="nRows">The indicated number of 'rows' of the input image.</param>
        /// <param name="dataFullPath">The indicated full path, i.e. directory ended by the file name, of the input image.</param>
        public PdsRaw1BandImgFloat(int nColumns, int nRows, string dataFullPath)
        {
            // Records FLOAT so later reads decode each four-byte group with the most significant
            // byte first.
            Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.FLOAT);
        }

        /// <summary>
        ///  The overloaded constructor whose input is the PDS indexed geo label instance.
        /// </summary>
        /// <param name="inLabel">The instance of PDSGeoLabel for the indexed input image.</param>
        public PdsRaw1BandImgFloat(PDSGeoLabelSimple inLabel)
        {
            SetupByPdsGeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.FLOAT;
        }

        /// <summary>
        /// The PdsRaw1BandImgFloat constructor whose input is the PDS indexed geo label instance.
        /// </summary>
        /// <param name="inLabel">The instance of PDSGeoLabel for the indexed input image.</param>
        public PdsRaw1BandImgFloat(PDSGeoLabel4Simple inLabel)
        {
            SetupByPds4GeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.FLOAT;
        }

        /// <summary>
        /// Wraps floats already decoded elsewhere. The array reference is kept, not copied, and
        /// LoadImg is set so no file read is expected.
        /// </summary>
        public PdsRaw1BandImgFloat(ImageProcessingOption myImageProcOption)
        {
            ObjConvertedRawImg = myImageProcOption.ArrayFloat;
            SetupByOption(myImageProcOption);
            ObjImgPixelType = GenericImage.DataTypes.FLOAT;
            LoadImg = true;
        }

        /// <summary>
        /// Vector truncation method
        /// </summary>
        /// <param name="myImageProcOption">The instance of ImageProcessingOption which control the vector truncation.</param>
        /// <returns>The gray level vectors with the bit value of Byte.</returns>

        protected override byte[] DataToByteTruncated(ImageProcessingOption myImageProcOption)
        {
            // Every stretch override keeps its bytes in ObjStretchResults only when they are not
            // null, because GetBitmap draws from that field by default.
            byte[] onebandresults = DataToByteTruncated(ObjConvertedRawImg, myImageProcOption);
            if (onebandresults != null)
                ObjStretchResults = onebandresults;

            return onebandresults;
        }

        /// <summary>
        ///  Vector linear stretch method with the min and max value cut by the percentage method.
        /// </summary>
        /// <param name="myImageProcOption">The instance of ImageProcessingOption which control the vector linear stretch.</param>
        /// <returns>The gray level vector with the bit value of Byte.</returns>
        protected override byte[] DataToByteLinearPercent(ImageProcessingOption myImageProcOption)
        {
            float? lowerPercentage = myImageProcOption.ImgDropLowPercent;
            float? upperPercentage = myImageProcOption.ImgDropHighPercent;
            double? stretchMinValue = myImageProcOption.ImgMinGrayStretchTo;
            double? stretchMaxValue = myImageProcOption.ImgMaxGrayStretchTo;

            // Percentages are fractions of the pixel count (see
            // FindStretchFromMinMaxByPercentage). The target range falls back to 0..255 when the
            // option leaves it null.
            byte[] onebandresults = DataToByteLinearPercent(ObjConvertedRawImg, lowerPercentage, upperPercentage, stretchMinValue, stretchMaxValue, myImageProcOption);
            if (onebandresults != null)
                ObjStretchResults = onebandresults;

            return onebandresults;
        }

        /// <summary>
        ///  Vector linear stretch method with the customized minimum and maximum value.
        /// </summary>
        protected override byte[] DataToByteLinearByCustomizedGray(ImageProcessingOption myImageProcOption)
        {
            double? stretchFromMinValue = myImageProcOption.ImgMinGrayStretchFrom;
            double? stretchFromMaxValue = myImageProcOption.ImgMaxGrayStretchFrom;
            double? stretchToMinValue = myImageProcOption.ImgMinGrayStretchTo;
            double? stretchToMaxValue = myImageProcOption.ImgMaxGrayStretchTo;

            byte[] onebandresults = DataToByteLinearByCustomizedGray(ObjConvertedRawImg, stretchFromMinValue, stretchFromMaxValue,
                stretchToMinValue, stretchToMaxValue, myImageProcOption);

            if (onebandresults != null)
                ObjStretchResults = onebandresults;

            return onebandresults;
        }

        /// <summary>
        /// Customized piecewise linear stretching by list of the input and output gray values.
        /// That is, the input and output vector should have the same items.
        /// </summary>
        /// <param name="myImageProcOption">The instance of ImageProcessingOption which control the vector linear stretch.</param>
        /// <returns>The gray level vector with the bit value of Byte.</returns>
        protected override byte[] DataToBytePiecewiseLinear(ImageProcessingOption myImageProcOption)
        {
            List<double> inGray = myImageProcOption.ListInGray;
            List<double> outGray = myImageProcOption.ListoutGray;

            // Both lists must have the same count. Pixels outside every listed segment come out as
            // 0.
            byte[] onebandresults = DataToBytePiecewiseLinear(ObjConvertedRawImg, inGray, outGray);

            if (onebandresults != null)
                ObjStretchResults = onebandresults;

            return onebandresults;
        }

        /// <summary>
        /// Invert the raw image values
        /// </summary>
        /// <param name="input">The source data in 32-bit float.</param>
        /// <returns>The inverted results in 32-bit float for display.</returns>
        public override string[] ImageInvert1Band(string[] input)
        {
            if (input.Length == 0)
                throw new Exception("The input has no data to be inverted.");

            string[] inverted = new string[input.Length];

            int i = 0;
            foreach (string sin in input)
            {
                float inValue = Convert.ToSingle(sin, CultureInfo.InvariantCulture);
                // Mirrors each value within the float range: MaxValue + MinValue is 0, so 1000
                // becomes -1000. Results are written with the invariant culture so they parse
                // back the same way.
                float newValue = float.MaxValue + float.MinValue - inValue;

                if (newValue > float.MaxValue)
                    newValue = float.MaxValue;
                else if (newValue < float.MinValue)
                    newValue = float.MinValue;

                inverted[i] = newValue.ToString(CultureInfo.InvariantCulture);
                i++;
            }

            // The inverted values are stored so that GetBitmap's inversion branch can draw them.
            ListProcessedData = inverted;
            return inverted;
        }

        /// <summary>
        /// Verify the display, crop, or invert options and return the external bitmap results
        /// </summary>
        /// <param name="myImageProcOption">The parameters to crop the image.</param>
        /// <returns>The bitmap results based on the indicated image processing options.</returns>
        public override Bitmap GetBitmap(ImageProcessingOption myImageProcOption)
        {
            Bitmap output = null;

            // crop has the highest priority.
            if (myImageProcOption.BoolDoCrop)
            {
                if (ListProcessedData.Length != 0)
                {
                    // ListProcessedData holds the cropped pixels as text. Its length must equal
                    // CropBox.Width * CropBox.Height for the bitmap to match.
                    float[] inputCropImg = new float[ListProcessedData.Length];

                    int i = 0;
                    foreach (string sin in ListProcessedData)
                    {
                        inputCropImg[i] = Convert.ToSingle(sin, CultureInfo.InvariantCulture);
                        i++;
                    }

                    ImageProcessingOption newOptions = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
                    byte[] cropResults = null;
                    if (!myImageProcOption.BoolDoCropAndStretch)
                    {
                        newOptions.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);
                        // Zero drop on both ends stretches the crop's own minimum and maximum onto
                        // 0..255.
                        cropResults = DataToByteLinearPercent(inputCropImg, 0.0f, 0.0f, 0.0, 255.0, newOptions);
                    }
                    else
                    {
                        newOptions.ImgStretchType = myImageProcOption.ImgStretchType;
                        cropResults = DataToByteLinearPercent(inputCropImg, myImageProcOption.ImgDropLowPercent, myImageProcOption.ImgDropHighPercent, 0.0, 255.0, newOptions);
                    }

                    // The same gray vector feeds R, G and B, giving a gray bitmap.
                    output = GetResultsToBitmap(cropResults, cropResults, cropResults, myImageProcOption.CropBox.Width, myImageProcOption.CropBox.Height);
                }
            }
            else if (myImageProcOption.BoolDoInvert)
            {
                if (ListProcessedData.Length != 0)
                {
                    float[] inputImvertImg = new float[ListProcessedData.Length];

                    int i = 0;
                    foreach (string sin in ListProcessedData)
                    {
                        inputImvertImg[i] = Convert.ToSingle(sin, CultureInfo.InvariantCulture);
                        i++;
                    }

                    ImageProcessingOption newOptions = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
                    newOptions.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);

                    // The inverted values span nearly the whole float range, so they are
                    // restretched to 0..255 before display.
                    byte[] cropResults = DataToByteLinearPercent(inputImvertImg, 0.0f, 0.0f, 0.0, 255.0, newOptions);

                    output = GetResultsToBitmap(cropResults, cropResults, cropResults, ObjSamples, ObjLines);
                }
                else
                    throw new Exception("PDS Image Processing library cannot save a null bitmap.");
            }
            else
            {
                // Default
                output = GetResultsToBitmap(ObjStretchResults, ObjStretchResults, ObjStretchResults, ObjSamples, ObjLines);
            }

            return output;
        }

        /// <summary>
        /// Get the raw data in string.
        /// </summary>
        public override string[] GetRawList()
        {
            int endIndex = ObjConvertedRawImg.Length;

            if (!(endIndex > 0))
                throw new Exception("The raw data is null.");

            string[] dataRaws = new string[endIndex];

            for (int i = 0; i < endIndex; i++)
            {
                // The invariant culture always writes '.' as the decimal point, whatever the
                // machine locale.
                dataRaws[i] = ObjConvertedRawImg[i].ToString(CultureInfo.InvariantCulture);
            }

            return dataRaws;
        }

        /// <summary>
        /// Find the minimum
        /// </summary>
        protected override string GetBandMin(ImageProcessingOption myImageProcOption)
        {
            // Copy & Sort the vectors
            float[] sortedImg = new float[ObjConvertedRawImg.Length];
            Array.Copy(ObjConvertedRawImg, sortedImg, ObjConvertedRawImg.Length);
            Array.Sort(sortedImg);

            // With no-data or background flagged, the smallest value is taken to be that marker,
            // and the next larger distinct value is reported. For example {-9999, 3, 5} gives 3.
            // If every pixel is equal, the smallest value stays.
            float min = sortedImg.Min();

            if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
            {
                for (int i = 0; i < sortedImg.Length; i++)
                {
                    if (sortedImg[i] > min)
                    {
                        min = sortedImg[i];
                        break;
                    }
                }
            }

            string sout = min.ToString(CultureInfo.InvariantCulture);
            return sout;
        }

        /// <summary>
        /// Find the maximum
        /// </summary>
        protected override string GetBandMax(ImageProcessingOption myImageProcOption)
        {
            // Copy & Sort the vectors
            float[] sortedImg = new float[ObjConvertedRawImg.Length];
            Array.Copy(ObjConvertedRawImg, sortedImg, ObjConvertedRawImg.Length);
            Array.Sort(sortedImg);

            float max = sortedImg.Max();

            // Only background pixels are taken to sit at the top of the range. No-data does not
            // affect the maximum.
            if (myImageProcOption.BoolIgnorePixels)
            {
                for (int i = sortedImg.Length - 1; i >= 0; i--)
                {
                    if (sortedImg[i] < max)
                    {
                        max = sortedImg[i];
                        break;
                    }
                }
            }

            string sout = max.ToString(CultureInfo.InvariantCulture);
            return sout;
        }

        /// <summary>
        /// Convert the four bytes to a 32-bit float representing the energy level.
        /// The bytes are read with the most significant byte first.
        /// </summary>
        /// <param name="data">The input with 'Byte' value.</param>
        /// <param name="nColumns">The Columns of the interested image</param>
        /// <param name="nRows">The Rows of the interested image</param>
        /// <param name="nBands">The Bands of the interested image</param>
        public override void ConvertRawByte(byte[] data, int nColumns, int nRows, int nBands)
        {
            if (data.Length == 0)
                throw new Exception("The input is null.");

            // The products are widened to long so large sizes cannot overflow int before the
            // comparison. data.Length / 4 is the number of whole floats in the buffer.
            if (nColumns < 0 || nRows < 0 || nBands < 0
                || (long)nColumns * nRows > data.Length / 4
                || (long)nColumns * nRows * nBands > data.Length / 4)
                throw new Exception("The input does not hold the indicated image size.");

            int totalCount = nColumns * nRows * nBands;
            float[] dataEnergy = new float[totalCount];
            byte[] dataHold = new byte[4];

            for (int i = 0; i < totalCount; i++)
            {
                int startindex = i * 4;
                // BitConverter reads in machine order, which is least significant byte first on
                // the platforms .NET Framework runs on. The four bytes are reversed so big-endian
                // file data decodes correctly, e.g. 3F 80 00 00 becomes 1.0f.
                dataHold[0] = data[startindex + 3];
                dataHold[1] = data[startindex + 2];
                dataHold[2] = data[startindex + 1];
                dataHold[3] = data[startindex];

                float sourced = 0.0f;
                sourced = BitConverter.ToSingle(dataHold, 0);

                // Magnitudes below 1e-8, including negative zero, are stored as exactly 0 so they
                // compare equal to the zero used for no-data.
                if (Math.Abs(sourced) < 0.00000001)
                {
                    dataEnergy[i] = 0.0f;
                }
                else if (sourced > float.MaxValue)
                {
                    dataEnergy[i] = float.MaxValue;
                }
                else
                {
                    dataEnergy[i] = sourced;
                }
            }

            ObjConvertedRawImg = dataEnergy;
            // ListRawData is rebuilt from the new array, so it always mirrors ObjConvertedRawImg
            // after a load.
            ListRawData = GetRawList();
        }

        /// <summary>
        /// Release the current memory allocation
        /// </summary>
        public override void Dispose()
        {
            CleanUp();
            ObjConvertedRawImg = null;
        }

        /// <summary>
        /// Replace the gray value of NoData in the input with 0.
        /// </summary>
        /// <param name="input">The image gray level vector.</param>
        /// <param name="myImageProcOption">The user defined image processing options.</param>
        /// <returns>The gray level vector with the NoData is set to 0.</returns>
        private float[] ReplaceNoData(float[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("The input is null.");

            float[] dataReplaceNoData = new float[input.Length];
            // Replace the no-data pixel with 0 if the no-pixel value exists
            if (myImageProcOption.BoolNoData)
            {
                for (int i = 0; i < dataReplaceNoData.Length; i++)
                {
                    // Matching uses a 1e-06 tolerance rather than exact equality of floats.
                    double? diff4NoData = input[i] - myImageProcOption.ImgNoDataValue;

                    if (Math.Abs((float)diff4NoData.Value) < 1e-06)
                        dataReplaceNoData[i] = 0;
                    else
                        dataReplaceNoData[i] = input[i];
                }
            }
            else
            {
                double v_min = input.Min();
                double v_max = input.Max();

                // Without a declared no-data value, any magnitude of 65536 or more counts as
                // no-data and becomes 0. For example -3.4e38 becomes 0, while 500 stays 500.
                if (v_min < -65536.0 || v_max > 65536.0)
                {
                    for (int i = 0; i < dataReplaceNoData.Length; i++)
                    {
                        if ((input[i] <= -65536.0) || (input[i] >= 65536.0))
                            dataReplaceNoData[i] = 0;
                        else
                            dataReplaceNoData[i] = input[i];
                    }
                }
                else
                    Array.Copy(input, dataReplaceNoData, input.Length);
            }

            return dataReplaceNoData;
        }

        /// <summary>
        /// Replace the gray value of background Pixel in the input with 0.
        /// </summary>
        /// <param name="input">The image gray level vector.</param>
        /// <param name="myImageProcOption">The user defined image processing options.</param>
        /// <returns>The gray level vector with the background pixels set to 0.</returns>
        private float[] ReplaceBackgroundPixels(float[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("The input is null.");

            float[] dataReplaceBackgroundPixels = new float[input.Length];
            // Replace the background-pixel with 0 if the background-pixel value exists
            if (myImageProcOption.BoolIgnorePixels)
            {
                for (int i = 0; i < dataReplaceBackgroundPixels.Length; i++)
                {
                    // The same 1e-06 tolerance as for no-data. A pixel matching either marker ends
                    // up 0, so both markers collapse to the same value.
                    double? diff4BackgroundPixel = input[i] - myImageProcOption.ImgIgnorePixelValue;

                    if (Math.Abs((float)diff4BackgroundPixel.Value) < 1e-06)
                        dataReplaceBackgroundPixels[i] = 0.0f;
                    else
                        dataReplaceBackgroundPixels[i] = input[i];
                }
            }
            else
            {
                double v_min = input.Min();
                double v_max = input.Max();

                if (v_min < -65536.0 || v_max > 65536.0)
                {
                    for (int i = 0; i < dataReplaceBackgroundPixels.Length; i++)
                    {
                        if ((input[i] <= -65536.0) || (input[i] >= 65536.0))
                            dataReplaceBackgroundPixels[i] = 0;
                        else
                            dataReplaceBackgroundPixels[i] = input[i];
                    }
                }
                else
                    Array.Copy(input, dataReplaceBackgroundPixels, input.Length);
            }

            return dataReplaceBackgroundPixels;
        }

        /// <summary>
        /// Find the min and max gray level from the input by the input percentage.
        /// </summary>
        /// <param name="input">The raw data in 32-bit float.</param>
        /// <param name="lowerPercentage">The lower percentage value which will be used as a threshold for the lower minimum.</param>
        /// <param name="upperPercentage">The upper percentage value which will be used as a threshold for the upper maximum.</param>
        /// <returns>Two gray level values calculated from lower percentage and the upper percentage.</returns>
        private double[] FindStretchFromMinMaxByPercentage(float[] input, float? lowerPercentage, float? upperPercentage, ImageProcessingOption myImageProcOption)
        {
            // Define the returned results first
            double[] ranges = new double[2];

            int total = input.Length;
            if (total < 0)
                throw new Exception("PDS Image Processing library failed to find the max&min gray value for the linear stretch process because of null data.");

            // No-data is replaced before background pixels. Both become 0 in the copy that is
            // sorted, and the caller's input is left unchanged.
            float[] data_replaceNoData = ReplaceNoData(input, myImageProcOption);
            float[] data_filteredPixels = ReplaceBackgroundPixels(data_replaceNoData, myImageProcOption);

            float[] data_sorted = new float[total];

            Array.Copy(data_filteredPixels, data_sorted, input.Length);
            Array.Sort(data_sorted);

            float v_min = float.MinValue;
            float v_max = float.MaxValue;

            // The percentages are fractions: 1000 pixels with 0.02 gives index 20. Convert rounds
            // to the nearest integer, and a null percentage converts to 0.
            uint IndexLowerBound = Convert.ToUInt32(total * lowerPercentage);
            uint IndexUpperBound = Convert.ToUInt32(total * upperPercentage);

            if (!(myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels))
            {
                // With no markers, the cut is plain: the value at the low index, and the value the
                // same count in from the top.
                v_min = data_sorted[IndexLowerBound];
                v_max = data_sorted[total - 1 - IndexUpperBound];
            }
            else
            {
                int IndexFirstPositive = 0;
                int IndexLastPositive = total - 1;

                // v_min still holds float.MinValue here, so this finds the first entry above it.
                for (int i = 0; i < data_sorted.Length; i++)
                {
                    if (data_sorted[i] > v_min)
                    {
                        IndexFirstPositive = i;
                        break;
                    }
                }

                int IndexLowBound = (int)(IndexFirstPositive + IndexLowerBound);
                v_min = data_sorted[IndexLowBound];

                // Moves past the run equal to v_min to the next distinct value. This skips the
                // block of zeros left by replaced markers when they are lowest. Epsilon comes from
                // the base class.
                for (int i = IndexLowBound + 1; i < data_sorted.Length; i++)
                {
                    if (Math.Abs(data_sorted[i] - v_min) > Epsilon)
                    {
                        v_min = data_sorted[i];
                        break;
                    }
                }

                for (int i = data_sorted.Length - 1; i >= 0; i--)
                {
                    if (data_sorted[i] < v_max)
                    {
                        IndexLastPositive = i;
                        break;
                    }
                }

                // Mirrors the low side: count down from the last entry below float.MaxValue, then
                // step to the next distinct smaller value.
                int IndexHighBound = (int)(IndexLastPositive - IndexUpperBound);
                v_max = data_sorted[IndexHighBound];

                for (int i = IndexHighBound - 1; i >= 0; i--)
                {
                    if (Math.Abs(data_sorted[i] - v_max) > Epsilon)
                    {
                        v_max = data_sorted[i];
                        break;
                    }
                }
            }

            // ranges[0] is always the smaller bound, even when the two cuts cross on a narrow
            // histogram.
            if (v_min <= v_max)
            {
                ranges[0] = v_min;
                ranges[1] = v_max;
            }
            else
            {
                ranges[0] = v_max;
                ranges[1] = v_min;
            }

            // Return
            return ranges;
        }

        /// <summary>
        ///  Truncate the 32-bit floating energy values.
        /// </summary>
        /// <param name="input">The raw data with 32-bit floating type.</param>
        /// <param name="myImageProcOption">The user defined image processing options.</param>
        private byte[] DataToByteTruncated(float[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed to truncate the image because of null data.");

            byte[] gray = new byte[input.Length];
            if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
            {
                for (int i = 0; i < gray.Length; i++)
                {
                    // A pixel matching a marker keeps its value, clamped to 0..255. Convert.ToByte
                    // rounds to the nearest integer rather than cutting off the fraction.
                    if (myImageProcOption.ImgNoDataValue != null && Math.Abs((float)(input[i] - myImageProcOption.ImgNoDataValue.Value)) < 1e-06)
                        gray[i] = Convert.ToByte(Math.Max(0, Math.Min(255, input[i])));
                    else if (myImageProcOption.ImgIgnorePixelValue != null && Math.Abs((float)(input[i] - myImageProcOption.ImgIgnorePixelValue.Value)) < 1e-06)
                        gray[i] = Convert.ToByte(Math.Max(0, Math.Min(255, input[i])));
                    else
                    {
                        if (input[i] > 255.0f)
                            gray[i] = Convert.ToByte(255);
                        else if (input[i] < 0.0f)
                            gray[i] = Convert.ToByte(0);
                        else if (Single.IsNaN(input[i]))
                            gray[i] = Convert.ToByte(0);
                        else
                            gray[i] = Convert.ToByte(input[i]);
                    }
                }
            }
            else
            {
                for (int i = 0; i < gray.Length; i++)
                {
                    if (input[i] > 255.0f)
                        gray[i] = Convert.ToByte(255);
                    else if (input[i] < 0.0f)
                        gray[i] = Convert.ToByte(0);
                    else if (Single.IsNaN(input[i]))
                        gray[i] = Convert.ToByte(0);
                    else
                        gray[i] = Convert.ToByte(input[i]);
                }
            }

            // Return
            return gray;
        }

        /// <summary>
        ///  Linear stretch method from the input customized gray level vector.
        /// The output is 8-bit unsigned gray level vector.
        /// </summary>
        /// <param name="input">The raw data with 32-bit floating type.</param>
        /// <param name="fromMinV">The lower limited gray level value to be stretched from.</param>
        /// <param name="fromMaxV">The upper limited gray level value to be stretched from.</param>
        /// <param name="toMinV">The lower limited gray level value to be stretched to.</param>
        /// <param name="toMaxV">The upper limited gray level value to be stretched to.</param>
        /// <param name="myImageProcOption">The user defined image processing options.</param>
        private byte[] DataToByteLinearByCustomizedGray(float[] input, double? fromMinV, double? fromMaxV, double? toMinV, double? toMaxV, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed the linear stretch process because of null data.");

            int total = input.Length;
            byte[] gray = new byte[total];

            // Null limits default to the 0..255 display range and the full float range.
            if (toMinV == null)
                toMinV = 0.0;
            if (toMaxV == null)
                toMaxV = (double)255.0f;

            if (fromMinV == null)
                fromMinV = float.MinValue;
            if (fromMaxV == null)
                fromMaxV = float.MaxValue;


            // A zero-width source range gives one constant gray for every pixel: the position of
            // the value within the float range. As a side effect, the caller's option object is
            // switched to stretch type NONE.
            if (fromMinV == fromMaxV)
            {
                myImageProcOption.ImgStretchType = ImageProcessingOption.ImageStretchTypes.NONE;

                double diff = (double)(fromMinV - (double)float.MinValue) / ((double)float.MaxValue - float.MinValue) * (double)(255);
                float dispaly = (float)diff;
                for (int i = 0; i < gray.Length; i++)
                {
                    gray[i] = Convert.ToByte(dispaly);
                }
            }
            else
            {
                double param_k;
                try
                {
                    // Line through (fromMin, toMin) and (fromMax, toMax). For example, 100..200
                    // onto 0..255 gives k = 2.55 and b = -255, so 150 maps to 127.5 and
                    // Convert.ToByte turns that into 128.
                    param_k = (double)(toMaxV - toMinV) / (double)(fromMaxV - fromMinV);
                }
                catch (DivideByZeroException ex)
                {
                    throw new Exception("PDS Image Processing library failed the customized linear stretch process because it " + ex.Message + ".");
                }

                // When the slope is NaN, gray keeps its zero bytes and an all-black vector is
                // returned.
                if (!Double.IsNaN(param_k))
                {
                    double param_b = (double)(toMinV - (double)(param_k * fromMinV));

                    // dispaly is [0, 255], 8-bit, display data
                    float dispaly;

                    if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
                    {
                        for (int i = 0; i < gray.Length; i++)
                        {
                            // Marker pixels keep their raw value, clamped to 0..255.
                            if (myImageProcOption.BoolNoData && Math.Abs((float)(input[i] - myImageProcOption.ImgNoDataValue.Value)) < 1e-06)
                                dispaly = Math.Max(0, Math.Min(255, input[i]));
                            else if (myImageProcOption.BoolIgnorePixels && Math.Abs((float)(input[i] - myImageProcOption.ImgIgnorePixelValue.Value)) < 1e-06)
                                dispaly = Math.Max(0, Math.Min(255, input[i]));
                            else
                            {
                                // We set the truncation
                                if (input[i] <= (double)fromMinV)
                                    dispaly = (float)toMinV;
                                else if (input[i] >= (double)fromMaxV)
                                    dispaly = (float)toMaxV;
                                else
                                {
                                    dispaly = Convert.ToSingle(input[i] * param_k + param_b);

                                    if (dispaly > (float)toMaxV)
                                        dispaly = (float)toMaxV;
                                }

                                if (Single.IsNaN(dispaly))
                                    dispaly = 0.0f;
                            }

                            gray[i] = Convert.ToByte(dispaly);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < gray.Length; i++)
                        {
                            // We set the truncation
                            if (input[i] <= (double)fromMinV)
                                dispaly = (float)toMinV;
                            else if (input[i] >= (double)fromMaxV)
                                dispaly = (float)toMaxV;
                            else
                            {
                                dispaly = Convert.ToSingle(input[i] * param_k + param_b);

                                if (dispaly > (float)toMaxV)
                                    dispaly = (float)toMaxV;
                                else if (Single.IsNaN(dispaly))
                                    dispaly = 0.0f;
                            }

                            gray[i] = Convert.ToByte(dispaly);
                        }
                    }
                }
                else
                {
                    if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
                        Console.WriteLine("The calculated line parameter (slope value or the interception) is not-a-number.");
                }
            }

            // Return
            return gray;
        }

        /// <summary>
        ///  Linear stretch method from the input 32-bit gray level vector with the indicated percentages.
        ///  The output is 8-bit unsigned gray level vector.
        /// </summary>
        /// <param name="input">The raw data with 32-bit floating type.</param>
        /// <param name="lowerPercentage">The percent value to drop for the lower udefined limited gray value.</param>
        /// <param name="upperPercentage">The percent value to drop for the upper udefined limited gray value.</param>
        /// <param name="toMinV">The lower limited gray level value to be stretched to.</param>
        /// <param name="toMaxV">The upper limited gray level value to be stretched to.</param>
        /// <param name="myImageProcOption">The user defined image processing options.</param>
        private byte[] DataToByteLinearPercent(float[] input, float? lowerPercentage, float? upperPercentage, double? toMinV, double? toMaxV, ImageProcessingOption myImageProcOption)
        {
            // check the gray value
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed the linear stretch process because of null data.");


            // ranges[0] <= ranges[1] always holds, so the customized stretch receives an ordered
            // source range.
            double[] ranges = FindStretchFromMinMaxByPercentage(input, lowerPercentage, upperPercentage, myImageProcOption);

            if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
            {
                Console.WriteLine("*** The image will be stretched from minimum gray value of " + ranges[0].ToString() + ".");
                Console.WriteLine("******************************** and maximum gray value of " + ranges[1].ToString() + ".");
            }

            double fromMinV = ranges[0];
            double fromMaxV = ranges[1];

            // Return
            byte[] gray = DataToByteLinearByCustomizedGray(input, fromMinV, fromMaxV, toMinV, toMaxV, myImageProcOption);

            return gray;
        }

        /// <summary>
        ///  Customized piecewise linear stretching by list of the input and output gray values.
        /// That is, the input and output vector should have the same items.
        /// The output is 8-bit unsigned gray level vector.
        /// </summary>
        /// <param name="input">The floating 32-bit projection gray level vector.</param>
        /// <param name="inPutGray">The list of the to-be-mapped gray level. Values in this list will mapped to the new values in the newGray list.</param>
        /// <param name="outPutGray">The list of the new gray level. Values in this list will be the output of the mapping.</param>
        private byte[] DataToBytePiecewiseLinear(float[] input, List<double> inPutGray, List<double> outPutGray)
        {
            if (input.Length == 0)
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of null data.");

            int inNumber = inPutGray.Count;
            int outNumber = outPutGray.Count;

            if (inNumber != outNumber)
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of invalid number of input parameters.");

            byte[] dispaly = new byte[input.Length];

            for (int i = 0; i < input.Length; i++)
            {
                float grayV = input[i];

                byte newGrayV = 0;
                for (int j = 0; j < inNumber - 1; j++)
                {
                    // The product is negative only when grayV lies strictly between the two
                    // breakpoints, whatever their order.
                    double side = (inPutGray[j] - grayV) * (inPutGray[j + 1] - grayV);
                    if (side < 0.0)
                    {
                        newGrayV = DataTranform(inPutGray[j], inPutGray[j + 1], outPutGray[j], outPutGray[j + 1], grayV);
                        break;
                    }
                    else if (Math.Abs(side - (double)0.0) < Epsilon)
                    {
                        if (Math.Abs(inPutGray[j] - grayV - (double)0.0) < Epsilon)
                            newGrayV = (byte)outPutGray[j];
                        else if (Math.Abs(inPutGray[j + 1] - grayV - (double)0.0) < Epsilon)
                            newGrayV = (byte)outPutGray[j + 1];
                        break;
                    }
                }

                dispaly[i] = newGrayV;
            }

            // Return
            return dispaly;
        }

        /// <summary>
        /// Signal piecewise linear transform results for display
        /// </summary>
        /// <param name="aIn">The stretch input from this value.</param>
        /// <param name="bIn">The stretch input to this value.</param>
        /// <param name="aOut">The stretch output from this value.</param>
        /// <param name="bOut">The stretch output to this value.</param>
        private byte DataTranform(double aIn, double bIn, double aOut, double bOut, float valueIn)
        {
            // Line through (aIn, aOut) and (bIn, bOut). For example, (0, 0) to (100, 200) maps 50
            // to 100.
            double k, b;
            if (Math.Abs(aIn - bIn) > Epsilon)
            {
                k = (bOut - aOut) / (bIn - aIn);
                b = (aOut * bIn - bOut * aIn) / (bIn - aIn);
            }
            else
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of invalid value of input parameters.");

            // The cast cuts off the fraction, so 99.9 becomes 99. k * valueIn + b should stay
            // within 0..255.
            byte newV = (byte)(k * valueIn + b);

            //Return
            return newV;
        }
    }
}
