namespace ip;

using PDS.Geo;
using PDS.Geo.Core;
using System;
using System.Drawing;
using System.Linq;
using System.Globalization;

/* This class is one of ByteByte, ByteFloat, ByteUlong, ByteUInt, ByteUshort classes and is based on the abstract class PdsRaw1BandImg class.
 * They are designed to convert 1-band image to a specific format. 
 */

[Serializable]
public class PdsRaw1BandImgByte : PdsRaw1BandImg
{
    /// The class used to hold data from converted raw data.
    private byte[] _objConvertedRawImg;
    /// Type of image pixel elements to be converted to at a specific data type.
    /// This class can be conversion from image byte type
    public override GenericImage.DataTypes ImgPixelType => GenericImage.DataTypes.BYTE;

    /*--------------------------------------------------------------------------------------*/
    /// Set up methods
    /// This method will imitate non-standard PDS3 cpp class constructor. Ignore opt parameters and inFileName parameter.
    /// Constructor method
    /// <param name="nColumns">total number of columns of the image</param>
    /// <param name="nRows">total number of rows of the image</param>
    /// <param name="dataFullPath">The image file full path</param>
    public PdsRaw1BandImgByte(int nColumns, int nRows, string dataFullPath) =>
        Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.BYTE);

    /// Constructor for other classes by simple pds3 PDS label
    /// <param name="inLabel">pds3 label</param>
    public PdsRaw1BandImgByte(PDSGeoLabelSimple inLabel)
    {
        SetupByPdsGeoLabel(inLabel);
        ObjImgPixelType = GenericImage.DataTypes.BYTE;
    }

    /// Constructor by simple pds4 PDS label
    /// <param name="inLabel">pds4 label</param>
    public PdsRaw1BandImgByte(PDSGeoLabel4Simple inLabel)
    {
        SetupByPds4GeoLabel(inLabel);
        ObjImgPixelType = GenericImage.DataTypes.BYTE;
    }

    /// Constructor by ImageProcessingOption object
    /// <param name="myImageProcOption">An object of ImageProcessingOption.</param>
    public PdsRaw1BandImgByte(ImageProcessingOption myImageProcOption)
    {
        // The byte array is taken from the options as it is, and LoadImg is set so the image
        // counts as loaded without reading a file.
        _objConvertedRawImg = myImageProcOption.ArrayByte;
        SetupByOption(myImageProcOption);
        ObjImgPixelType = GenericImage.DataTypes.BYTE;
        LoadImg = true;
    }
    /*--------------------------------------------------------------------------------------*/
    /// convert raw data to stretched gray values (same numbers of elements as the image
    /// truncated stretch
    /// the raw data of the image pixel value are simply cut off to fall in range [0, 255]    
    /// <param name="myImageProcOption"> image processing options</param> 
    protected override byte[] DataToByteTruncated(ImageProcessingOption myImageProcOption)
    {
        var results = DataToByteTruncated(_objConvertedRawImg, myImageProcOption);
        if (results != null)
            ObjStretchResults = results;
        return results;
    }
    /// 2%-percentage linear stretch
    /// It can handle raw data with both float and scalar
    /// use the raw data, map to [0.0 - 255.0], 
    /// cut off bottom 'low_percentage' and top 'low_percentage'. mapping remain 'part(%)' to [0, 255]
    /// use low_percentage = 0.02 (2%) gets similar results as using previous method, min - max;
    /// low_percentage = 0.1 could be both used.
    /// To streth to 0-255, you might consider using the min-max method  
    /// <param name="myImageProcOption"> image processing options</param> 
    protected override byte[] DataToByteLinearPercent(ImageProcessingOption myImageProcOption)
    {
        var results = DataToByteLinearPercent(_objConvertedRawImg, myImageProcOption);
        if (results != null)
            ObjStretchResults = results;
        return results;
    }
    /// Linear stretch by customized gray values (from range [min, max] to range [100, 200]
    /// use the raw data, map to [100-200], Old method, 
    /// <param name="myImageProcOption"> image processing options</param> 
    protected override byte[] DataToByteLinearByCustomizedGray(ImageProcessingOption myImageProcOption)
    {
        var results = DataToByteLinearByCustomizedGray(_objConvertedRawImg, myImageProcOption);
        if (results != null)
            ObjStretchResults = results;
        return results;
    }

    /// Piecewise linear stretch based on given input and output parameters
    /// <param name="myImageProcOption"> image processing options</param> 
    protected override byte[] DataToBytePiecewiseLinear(ImageProcessingOption myImageProcOption)
    {
        var results = DataToBytePiecewiseLinear(_objConvertedRawImg, myImageProcOption);
        if (results != null)
            ObjStretchResults = results;
        return results;
    }

    /// image inversions over gray scale array by 1 band.
    /// input gray array, opposite values to [255, 0]...
    /// inversion at [0, 255],  y = 255-x
    public override string[] ImageInvert1Band(string[] input)
    {
        // An empty input throws instead of returning an empty array.
        if (input.Length == 0) throw new Exception("The input has no data to be inverted.");
        var results = new string[input.Length];
        var indexResults = 0;
        foreach (var item in input)
        {
            // Each string must parse as 0 to 255, otherwise Convert.ToByte throws.
            var valueRaw = Convert.ToByte(item);
            byte outRaw = (byte)(255 - valueRaw);
            if (outRaw > 255) outRaw = 255;
            results[indexResults] = outRaw.ToString(CultureInfo.InvariantCulture);
            indexResults++;
        }
        // The inverted values are stored so that GetBitmap's inversion branch can draw them.
        ListProcessedData = results;
        return results;
    }
    /// get minimum value of a band for a raw image
    /// The method works for all image data types (except for the complex array).
    /// However, for simple PDS label (PDS3), LINE_SUFFIX_BYTES need to be set before calling this method.
    /// <param name="myImageProcOption">image processing options</param> 
    protected override string GetBandMin(ImageProcessingOption myImageProcOption)
    {
        var temp = new byte[_objConvertedRawImg.Length];
        Array.Copy(_objConvertedRawImg, temp, _objConvertedRawImg.Length);
        Array.Sort(temp);
        // The array is already sorted, so Min() equals temp[0]. When no-data or background masking
        // is on, the loop below skips every copy of that lowest value and returns the next
        // distinct value. If all pixels are equal, the minimum stays unchanged.
        var min = temp.Min();
        string outMin;
        if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
        {
            for (int ii = 0; ii < temp.Length; ii++)
            {
                if (temp[ii] <= min) continue;
                min = temp[ii];
                break;
            }
        }
        outMin = min.ToString(CultureInfo.InvariantCulture);
        return outMin;
    }

    /// get maximum value of a band for a raw image
    /// <param name="myImageProcOption">image processing options</param> 
    protected override string GetBandMax(ImageProcessingOption myImageProcOption)
    {
        var sortArray = new byte[_objConvertedRawImg.Length];
        Array.Copy(_objConvertedRawImg, sortArray, _objConvertedRawImg.Length);
        Array.Sort(sortArray);
        var max = sortArray.Max();
        string outMax;
        // Only background masking drops the top value here. Every copy of the maximum is skipped
        // and the next distinct value below it is returned. No-data masking does not affect the
        // maximum.
        if (myImageProcOption.BoolIgnorePixels)
        {
            for (int ii = sortArray.Length - 1; ii >= 0; ii--)
            {
                if (sortArray[ii] >= max) continue;
                max = sortArray[ii];
                break;
            }
        }
        outMax = max.ToString(CultureInfo.InvariantCulture);
        return outMax;
    }

    /// Convert raw byte array to an Generic data type 
    /// <param name="data">address of the input array</param>
    /// <param name="nColumns">column numbers</param>
    /// <param name="nRows">row numbers</param>
    /// <param name="nBands">band numbers</param>
    public override void ConvertRawByte(byte[] data, int nColumns, int nRows, int nBands)
    {
        if (data.Length == 0) throw new Exception("The input is null.");
        // The buffer is sized from the given dimensions, but only data.Length bytes are copied.
        // Any remaining elements stay 0, and Array.Copy throws if data is longer than the buffer.
        var length = nColumns * nRows * nBands;
        _objConvertedRawImg = new byte[length];
        Array.Copy(data, _objConvertedRawImg, data.Length);
        // The string copy of the raw pixels is rebuilt each time the raw data changes, so
        // ListRawData always follows the current buffer.
        ListRawData = GetRawList(); // method template 
    }

    /*-------------------------------------------------------------------------------*/
    /// Get bitmap object from output strings (gray value strings)
    /// Here you might not use many -1s or -2s values for invalid image data values
    /// if you print un-converted raw image data to a bitmap, gray values of all elements are recorded and 
    /// save them to a bitmap object.  
    /// <param name="myImageProcOption">image processing options</param>  
    public override Bitmap GetBitmap(ImageProcessingOption myImageProcOption)
    {
        Bitmap output = null;
        // Crop takes priority over inversion. Both of those branches rebuild bytes from
        // ListProcessedData, so it must hold the cropped or inverted values before this is called.
        if (myImageProcOption.BoolDoCrop)
        {
            if (ListProcessedData.Length != 0)
            {
                var tempBytes = new byte[ListProcessedData.Length];
                var indexByte = 0;
                foreach (var item in ListProcessedData)
                {
                    tempBytes[indexByte] = Convert.ToByte(item);
                    indexByte++;
                }
                if (myImageProcOption.BoolDoCropAndStretch)
                    tempBytes = DataToByteLinearPercent(tempBytes, myImageProcOption);
                // A cropped image is sized by the crop box, not by ObjSamples and ObjLines. The
                // same array is passed for all three channels to produce gray.
                output = GetResultsToBitmap(
                    tempBytes, tempBytes, tempBytes, myImageProcOption.CropBox.Width, myImageProcOption.CropBox.Height);
            }
        }
        else if (myImageProcOption.BoolDoInvert)
        {
            if (ListProcessedData.Length != 0)
            {
                var tempBytes = new byte[ListProcessedData.Length];
                var indexByte = 0;
                foreach (var item in ListProcessedData)
                {
                    tempBytes[indexByte] = Convert.ToByte(item);
                    indexByte++;
                }
                output = GetResultsToBitmap(tempBytes, tempBytes, tempBytes, ObjSamples, ObjLines);
            }
            else
                throw new Exception("PDS Image Processing library cannot save a null bitmap.");
        }
        else
        {
            // The default path draws ObjStretchResults, which is set only when a stretch method
            // returns a non-null result.
            output = GetResultsToBitmap(ObjStretchResults, ObjStretchResults, ObjStretchResults, ObjSamples, ObjLines);
        }
        return output;
    }

    public override string[] GetRawList()
    {
        var ulLength = _objConvertedRawImg.Length;
        // A buffer of length zero throws, so this must run only after the raw data has been
        // loaded.
        if (!(ulLength > 0)) throw new Exception("The raw data is null.");
        var stringResults = new string[ulLength];
        // loop for each element 
        for (var ulIndex = 0; ulIndex < ulLength; ulIndex++)
        {
            stringResults[ulIndex] = _objConvertedRawImg[ulIndex].ToString(CultureInfo.InvariantCulture);
        }
        return stringResults;
    }
    /// This method is intended to clean memory all memory caches.
    public override void Dispose()
    {
        // Clearing the buffer after CleanUp means any later stretch or band query on this object
        // will fail.
        CleanUp();
        _objConvertedRawImg = null;
    }

    /*--------------------------------------------------------------------------------*/
    /// To test if pixel is valid, replace no data value or image missing data 
    /// (5) a static method to replace Special Constant values in general image data  
    /// input array 'input', pixel target y=input-a, a: image sepcial value
    /// if y=0, y=0;
    /// if y>0, y=input
    /// if y<0, y=input
    /// <param name="input">address of input image raw data array</param>
    /// <param name="myImageProcOption">image processing options</param> 
    public static byte[] ReplaceNoData(byte[] input, ImageProcessingOption myImageProcOption)
    {
        if (input.Length == 0) throw new Exception("The input is null.");
        var results = new byte[input.Length];
        if (myImageProcOption.BoolNoData)
        {
            for (int ii = 0; ii < results.Length; ii++)
            {
                // The difference is taken in double. It is zero only when the pixel equals the
                // no-data value, and only then is the pixel written as 0. Every other pixel is
                // copied unchanged.
                var updateValue = input[ii] - myImageProcOption.ImgNoDataValue;
                if (Math.Abs(updateValue.Value) < 1e-06)
                    results[ii] = 0;
                else
                    results[ii] = input[ii];
            }
        }
        else
            Array.Copy(input, results, input.Length);
        return results;
    }

    /// To test if pixel is valid, replace target value data or image missing data (average background)
    /// (5) a static method to replace Special Constant values in general image data  
    /// input array 'input', pixel target y=input-a, a: image special value (average background)
    /// if y=0, y=0;
    /// if y>0, y=input
    /// if y<0, y=input
    /// <param name="input">address of input image raw data array</param>
    /// <param name="myImageProcOption">image processing options</param> 
    public static byte[] ReplaceBackgroundPixels(byte[] input, ImageProcessingOption myImageProcOption)
    {
        if (input.Length == 0) throw new Exception("The input is null.");
        var results = new byte[input.Length];
        if (myImageProcOption.BoolIgnorePixels)
        {
            for (int ii = 0; ii < results.Length; ii++)
            {
                // This follows the same rule as ReplaceNoData, but with the ignore-pixel value. A
                // matching pixel becomes 0, so it sorts to the bottom in
                // FindStretchFromMinMaxByPercentage.
                var updateValue = input[ii] - myImageProcOption.ImgIgnorePixelValue;
                if (Math.Abs(updateValue.Value) < 1e-06)
                    results[ii] = 0;
                else
                    results[ii] = input[ii];
            }
        }
        else
            Array.Copy(input, results, input.Length);
        return results;
    }
    /// /--------------------------------------------------------------------------------------------------
    /// One to one mapping of image gray value array from int to byte.
    /// <param name="input">address of input image raw data array</param>
    /// <param name="myImageProcOption">image processing options</param> 
    public static byte[] DataToByteTruncated(byte[] input, ImageProcessingOption myImageProcOption)
    {
        if (input.Length == 0)
            throw new Exception("PDS Image Processing library failed to truncate the image because of null data.");
        var results = new byte[input.Length];
        if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
        {
            for (int ii = 0; ii < results.Length; ii++)
            {
                // No-data and ignore-value pixels are passed through unchanged, the same as every
                // other pixel, because a byte can never exceed 255.
                if (myImageProcOption.ImgNoDataValue != null && Math.Abs((input[ii] - myImageProcOption.ImgNoDataValue).Value) < 1e-06)
                    results[ii] = input[ii];
                else if (myImageProcOption.ImgIgnorePixelValue != null && Math.Abs((input[ii] - myImageProcOption.ImgIgnorePixelValue).Value) < 1e-06)
                    results[ii] = input[ii];
                else if (input[ii] > 255)
                    results[ii] = 255;
                else
                    results[ii] = input[ii];
            }
        }
        else
        {
            for (int ii = 0; ii < results.Length; ii++)
            {
                if (input[ii] > 255)
                    results[ii] = 255;
                else
                    results[ii] = input[ii];
            }
        }
        return results;
    }

    /// finding stretch from min and max by percentage of image pixels
    /// <param name="input">address of input image raw data array</param>
    /// <param name="lowerPercentage">lower percentage for stretch (0-100, i.e., 0-100%)</param>
    /// <param name="upperPercentage">upper percentage for stretch (0-100, i.e., 0-100%)</param>
    /// <param name="myImageProcOption">image processing options</param> 
    public static double[] FindStretchFromMinMaxByPercentage(byte[] input, float? lowerPercentage,
        float? upperPercentage, ImageProcessingOption myImageProcOption)
    {
        var ulMinMax = new double[2];
        var length = input.Length;
        if (length < 0)
            throw new Exception(
                "PDS Image Processing library failed to find the max&min gray value for the linear stretch process because of null data.");
        // Masking is done before sorting: matching pixels become 0, so they collect at the start
        // of the sorted copy where the masked branch skips them.
        var outputNoData = ReplaceNoData(input, myImageProcOption);
        var outputBack = ReplaceBackgroundPixels(outputNoData, myImageProcOption);
        var temp = new byte[length];
        Array.Copy(outputBack, temp, input.Length);
        Array.Sort(temp);
        byte ulMin = 0;
        byte ulMax = 255;
        long xx, yy;
        // The percentages are multiplied straight into the element count, so they act as fractions
        // here. For example, 1000 pixels with 0.02 gives xx = 20, and the low cut then reads
        // temp[20]. Convert.ToUInt32 rounds to the nearest whole number.
        xx = Convert.ToUInt32(length * lowerPercentage);
        yy = Convert.ToUInt32(length * upperPercentage);
        if (!myImageProcOption.BoolNoData && !myImageProcOption.BoolIgnorePixels)
        {
            // With no masking, the bounds are the sorted values at the cut positions. For example,
            // 1000 pixels with xx = yy = 20 reads temp[20] for the minimum and temp[979] for the
            // maximum.
            ulMin = temp[xx];
            ulMax = temp[length - 1 - yy];
            if (ulMax > 255) ulMax = 255;
        }
        else
        {
            // In the masked case, no-data and background pixels have already been rewritten to 0
            // and sorted to the front. The cut is therefore counted from the first value above 0
            // and below 255, so those pixels never count toward the percentage.
            var xxLocal = 0;
            var yyLocal = length - 1;
            for (int ii = 0; ii < temp.Length; ii++)
            {
                if (temp[ii] <= ulMin || temp[ii] == 255) continue;
                xxLocal = ii;
                break;
            }
            // The low cut is offset from the first valid index, but stays on the last element
            // when fewer valid pixels remain. The following loop then moves to the next distinct
            // value above it, so the chosen minimum is strictly greater than temp[localTotal]
            // whenever a larger value exists.
            var localTotal = (int)Math.Min(xxLocal + xx, temp.Length - 1);
            ulMin = temp[localTotal];
            for (int ii = localTotal + 1; ii < temp.Length; ii++)
            {
                if (temp[ii] == ulMin) continue;
                ulMin = temp[ii];
                break;
            }
            // This scans down from the top for the first value below ulMax, which starts at 255,
            // so saturated 255 pixels are left out of the upper count.
            for (int ii = temp.Length - 1; ii >= 0; ii--)
            {
                if (temp[ii] >= ulMax)
                    continue;
                yyLocal = ii;
                break;
            }
            // The upper cut is taken below the last non-255 index, and the loop that follows moves
            // to the next distinct value beneath it.
            var localTotal2 = (int)(yyLocal - yy);
            ulMax = temp[localTotal2];
            for (int ii = localTotal2 - 1; ii >= 0; ii--)
            {
                if (temp[ii] == ulMax)
                    continue;
                ulMax = temp[ii];
                break;
            }
        }
        // The pair is returned in ascending order whatever the cuts produced, so callers can
        // always read element 0 as the low bound and element 1 as the high bound.
        if (ulMin <= ulMax)
        {
            ulMinMax[0] = ulMin;
            ulMinMax[1] = ulMax;
        }
        else
        {
            ulMinMax[0] = ulMax;
            ulMinMax[1] = ulMin;
        }
        // return 
        return ulMinMax;
    }

    /// image stretch from raw value to [0,255]
    /// finding stretch by percentage method and do stretch at once
    /// it is a function of min, max
    /// y = x  * k + l
    /// <param name="input">address of input image raw data array</param>
    /// <param name="myImageProcOption">image processing options</param> 
    public static byte[] DataToByteLinearPercent(byte[] input, ImageProcessingOption myImageProcOption)
    {
        var ulLowerPercentage = myImageProcOption.ImgDropLowPercent;
        var ulUpperPercentage = myImageProcOption.ImgDropHighPercent;
        if (input.Length == 0)
            throw new Exception("PDS Image Processing library failed the linear stretch process because of null data.");
        var ulMinMax = FindStretchFromMinMaxByPercentage(input, ulLowerPercentage, ulUpperPercentage, myImageProcOption);
        // print messages if required
        if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR) // PrintMessage
        {
            Console.WriteLine(
                $@"*** The image will be stretched from minimum gray value of {ulMinMax[0]}.");
            Console.WriteLine(
                $@"******************************** and maximum gray value of {ulMinMax[1]}.");
        }

        // stretch the image 
        byte[] results;
        // When both bounds are equal, a linear map cannot be built. The input array itself is
        // returned, not a copy, and the option's stretch type is set to NONE.
        if (ulMinMax[0] == ulMinMax[1])
        {
            myImageProcOption.ImgStretchType = ImageProcessingOption.ImageStretchTypes.NONE;
            results = input;
        }
        else
        {
            // The found bounds are stored as the "from" range in the options, so the customized
            // stretch that follows reads them from there. This call changes the caller's option
            // object.
            myImageProcOption.SetFromMinMaxGray(ulMinMax[0], ulMinMax[1]);
            results = DataToByteLinearByCustomizedGray(input, myImageProcOption);
        }
        return results;
    }

    /// image stretch from raw value to min, max gray values
    /// customizedGrayStretch; find stretch from customized gray values (from range [Lgray, Hgray] to range [100, 200])  where gray values are in range [0, 255]
    /// Stretch by gray value, to [0, 255]
    /// y = x * k + l 
    /// b=(min*max2-max*min2)/(max2-min2);
    /// k=(max-min)/(max2-min2);
    /// <param name="input">address of input image raw data array</param>
    /// <param name="myImageProcOption">image processing options</param> 
    public static byte[] DataToByteLinearByCustomizedGray(byte[] input, ImageProcessingOption myImageProcOption)
    {
        var lowerGrayFrom = myImageProcOption.ImgMinGrayStretchFrom;
        var upperGrayFrom = myImageProcOption.ImgMaxGrayStretchFrom;
        var lowerTo = myImageProcOption.ImgMinGrayStretchTo;
        var upperTo = myImageProcOption.ImgMaxGrayStretchTo;
        if (input.Length == 0)
            throw new Exception(
                "PDS Image Processing library failed the linear stretch process because of null data.");
        // check the input
        if (lowerTo == null) lowerTo = 0;
        if (upperTo == null) upperTo = 255;
        if (lowerGrayFrom == null) lowerGrayFrom = 0;
        if (upperGrayFrom == null) upperGrayFrom = 255;
        //
        var totalSize = input.Length;
        var results = new byte[totalSize];
        //  k=(Hgray - Lgray) / (H-L);
        double slope;
        try
        {
            var temp1 = upperTo - lowerTo;
            var temp2 = upperGrayFrom - lowerGrayFrom;
            // The slope is the output range over the input range. For example, mapping [50, 150]
            // to [0, 255] gives 255 / 100 = 2.55.
            var temp3 = temp1 / temp2;
            slope = temp3.Value;
        }
        catch (DivideByZeroException ex)
        {
            throw new Exception($"PDS Image Processing library failed the customized linear stretch process because it {ex.Message}.");
        }
        // When the slope is NaN, no pixel is written and the result stays all zeros.
        if (!double.IsNaN(slope))
        {
            //  b=(Lgray * H - Hgray * L) / (H - L);
            var temp4 = lowerTo - slope * lowerGrayFrom;
            var intercept = temp4.Value;

            if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
            {
                for (int ii = 0; ii < results.Length; ii++)
                {
                    byte y;
                    // No-data and ignore-value pixels pass through with their raw value instead of
                    // being stretched. Inputs at or beyond either end are clamped to lowerTo or
                    // upperTo.
                    if (myImageProcOption.BoolNoData &&
                        Math.Abs((short)(byte)(input[ii] - (byte)myImageProcOption.ImgNoDataValue.Value)) < 1e-06)
                    {
                        y = input[ii];
                    }
                    else if (myImageProcOption.ImgIgnorePixelValue != null && myImageProcOption.BoolIgnorePixels &&
                             Math.Abs((short)(byte)(input[ii] - (byte)myImageProcOption.ImgIgnorePixelValue.Value)) < 1e-06)
                    {
                        y = input[ii];
                    }
                    else if (input[ii] <= lowerGrayFrom)
                        y = (byte)lowerTo.Value;
                    else if (input[ii] >= upperGrayFrom)
                        y = (byte)upperTo.Value;
                    else
                    {
                        // Inputs here lie strictly between the two range ends, so the linear value
                        // stays inside [lowerTo, upperTo] apart from rounding. The check on the
                        // next line caps any rounding overshoot at upperTo.
                        y = Convert.ToByte(input[ii] * slope + intercept);
                        if (y > upperTo) y = (byte)upperTo.Value;
                    }
                    results[ii] = y;
                }
            }
            else
            {
                for (int ii = 0; ii < results.Length; ii++)//for each pixel
                {
                    byte y;
                    if (input[ii] <= lowerGrayFrom) y = (byte)lowerTo.Value;
                    else if (input[ii] >= upperGrayFrom) y = (byte)upperTo.Value;
                    else
                    {
                        y = Convert.ToByte(input[ii] * slope + intercept);
                        if (y > upperTo) y = (byte)upperTo.Value;
                    }
                    results[ii] = y; // at the end, linearPercent
                }
            }
        }
        else
        {
            // print messages if required
            if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR) // PrintMessage
                Console.WriteLine("The calculated line parameter (slope value or the interception) is not-a-number.");
        }
        return results;
    }

    /// image stretch from raw value to [0,255]
    /// this method is written for turn a general image direct to BITMAP 
    /// let it be public so that the YML will force what you could use 
    /// and this has to fit for all
    /// Piecewise linear stretch
    /// this method is to 'cook' image by radiometrical stretch, which can only run on cooked array
    /// piecebypiece linear stretch
    /// input image raw data, acoording to inGray and outGray values. [inLowGray inMaxGray] <=> [outLowGray outMaxGray]
    /// <param name="input">address of input image raw data array</param>
    /// <param name="myImageProcOption">image processing options</param> 
    public static byte[] DataToBytePiecewiseLinear(byte[] input, ImageProcessingOption myImageProcOption)
    {
        var listInGray = myImageProcOption.ListInGray;
        var listoutGray = myImageProcOption.ListoutGray;
        if (input.Length == 0)
            throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of null data.");
        var lengthInStarch = listInGray.Count;
        var lengthOutStarch = listoutGray.Count;
        // The input and output breakpoint lists are paired by index, so they must have the same
        // length.
        if (lengthInStarch != lengthOutStarch)
            throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of invalid number of input parameters.");
        var results = new byte[input.Length];
        for (int ii = 0; ii < input.Length; ii++)
        {
            var temp = input[ii];
            // A pixel outside every breakpoint segment keeps its own value, because no branch
            // below replaces it.
            byte gray = temp;
            // for each pixels 
            for (int jj = 0; jj < lengthInStarch - 1; jj++)//ul index: jj
            {
                // The product of the two distances from the pixel is negative only when the pixel
                // lies strictly between breakpoints jj and jj+1. It is zero when the pixel sits on
                // one of them. For example, with breakpoints {0, 100, 255}, a pixel of 30 gives
                // (0-30)*(100-30) < 0, so it falls in the first segment.
                double shortIntParameter = ((listInGray[jj] - temp) * (listInGray[jj + 1] - temp));
                if (shortIntParameter < 0) // a | w
                {
                    gray = DataTranform(listInGray[jj], listInGray[jj + 1], listoutGray[jj],
                        listoutGray[jj + 1], temp);
                    break;
                }
                // A pixel that lands exactly on a breakpoint takes that breakpoint's output value
                // directly, with no interpolation.
                if (Math.Abs(shortIntParameter - 0) < Epsilon) // b | g
                {
                    if (Math.Abs(listInGray[jj] - temp - 0) < Epsilon)
                        gray = (byte)listoutGray[jj];
                    else if (Math.Abs(listInGray[jj + 1] - temp - 0) < Epsilon)
                        gray = (byte)listoutGray[jj + 1];
                    break;
                }
            }
            results[ii] = gray;
        }
        return results;
    }

    /// It is a transformation of [aIn, bIn]  [aOut, bOut]
    /// <param name="aIn">value for stretch</param>
    /// <param name="bIn">value for stretch</param>
    /// <param name="aOut">value for stretch</param>
    /// <param name="bOut">value for stretch</param>
    /// <param name="valueIn">input values</param>
    public static byte DataTranform(double aIn, double bIn, double aOut, double bOut, byte valueIn)
    {
        double k, l;
        // Equal input ends would make the division undefined, so they are rejected with an
        // exception.
        if (Math.Abs(aIn - bIn) > Epsilon)
        {
            // The line passes through (aIn, aOut) and (bIn, bOut). For example, aIn = 0, bIn =
            // 100, aOut = 50 and bOut = 250 give k = 2 and l = 50, so 30 maps to 110. The byte
            // cast truncates any fraction.
            k = (bOut - aOut) / (bIn - aIn);
            l = (aOut * bIn - bOut * aIn) / (bIn - aIn);
        }
        else
            throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of invalid value of input parameters.");
        var valueOut = (byte)(k * valueIn + l); // input value
        return valueOut;
    }
}
