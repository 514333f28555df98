/*
 * Abstract base for single-band PDS images: it holds the size, pixel type, file path and byte
 * offset, reads the pixel bytes, and leaves the per-type pixel conversion and stretch math to
 * subclasses. A subclass first calls one of the setup methods: from explicit sizes, from an
 * option, or from a PDS3 or PDS4 label. ReadImg then reads the bytes and hands them to
 * ConvertRawByte. Stretch and Crop work from that state and store their results in
 * ObjStretchResults and ListProcessedData. CreateRgb and CreateAnaglyph combine this image with
 * others of the same instrument and size, with this image as the red or left input.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Imaging;
using PDS.Geo.Core;

namespace ip
{
    [Serializable]
    public abstract class PdsRaw1BandImg : GenericImage
    {
        /// <summary>
        /// Filled by Stretch with one output byte per pixel (samples × lines), shared as-is through
        /// StretchResults and set to null by CleanUp.
        /// </summary>
        protected byte[] ObjStretchResults; //results of image stretch
        /// <summary>
        /// Row-major, one string per pixel: pixel (column, row) sits at ObjSamples * row + column,
        /// the layout ImageCrop1Band relies on.
        /// </summary>
        protected string[] ListRawData; //raw image data for one-band image

        /// <summary>
        /// Starts at 1 and is replaced by the label's band count; the label setup methods throw
        /// unless it ends up 1, yet it is still passed on to ReadBinary and ConvertRawByte.
        /// </summary>
        private int _objBands = 1;

        /// <summary>
        /// Byte position of the pixel data in the file, set only by the label setup methods; after
        /// Setup or SetupByOption it stays 0, so ReadImg reads from the start of the file.
        /// </summary>
        private int _objOffset;

        /// <summary>
        /// The four conversions below are chosen by ImageStrech1Band according to the option's
        /// stretch type, and each returns the full byte buffer for the image.
        /// </summary>
        protected abstract byte[] DataToByteTruncated(ImageProcessingOption myImageProcOption);
        protected abstract byte[] DataToByteLinearPercent(ImageProcessingOption myImageProcOption);
        protected abstract byte[] DataToByteLinearByCustomizedGray(ImageProcessingOption myImageProcOption);
        protected abstract byte[] DataToBytePiecewiseLinear(ImageProcessingOption myImageProcOption);
        /// <summary>
        /// Called by ReadImg right after a successful read, with the bytes exactly as read from the
        /// file.
        /// </summary>
        public abstract void ConvertRawByte(Byte[] data, int nColumns, int nRows, int nBands);

        public abstract String[] ImageInvert1Band(String[] input);
        public abstract string[] GetRawList();
        /// <summary>
        /// GetBandMin and GetBandMax feed GetImgMin and GetImgMax, which append the value to the
        /// shared gray lists.
        /// </summary>
        protected abstract string GetBandMin(ImageProcessingOption myImageProcOption);
        protected abstract string GetBandMax(ImageProcessingOption myImageProcOption);

        /// <summary>
        /// Hands out and takes the same array reference, with no copy, so changes through it affect
        /// ObjStretchResults.
        /// </summary>
        public byte[] StretchResults
        {
            get => ObjStretchResults;
            set => ObjStretchResults = value;
        }

        public string[] OneBandRawData => ListRawData;

        /// <summary>
        /// Always reports 1, whatever value _objBands holds.
        /// </summary>
        public override int Bands => 1;

        protected PdsRaw1BandImg()
        {
        }

        /// <summary>
        /// For callers that already know the size: the raw list is sized columns × rows (4 × 3
        /// gives 12 entries, all null until filled), and the offset is left unchanged.
        /// </summary>
        protected void Setup(int nColumns, int nRows, String dataFullPath, GenericImage.DataTypes imagePixelType)
        {
            this.LoadImg = false;
            this.ObjSamples = nColumns;
            this.ObjLines = nRows;
            this._objBands = 1;
            this.ObjImageFullPath = dataFullPath;
            this.ObjImgPixelType = imagePixelType;
            this.ListRawData = new string[nColumns * nRows];
        }

        /// <summary>
        /// Takes the size of an image built from an option's array, and its raw list; the array
        /// must be set first.
        /// </summary>
        protected void SetupByOption(ImageProcessingOption myImageProcOption)
        {
            this.ObjSamples = myImageProcOption.ImgSmaples;
            this.ObjLines = myImageProcOption.ImgLines;
            this.ListRawData = this.GetRawList();
        }

        /// <summary>
        /// PDS3 label path: a missing band count counts as 1, any other count throws, and so does a
        /// bits/type pair that maps to DataTypes.OTHER; a null label throws as well.
        /// </summary>
        protected void SetupByPdsGeoLabel(PDSGeoLabelSimple inLabel)
        {
            this.LoadImg = false;
            //------Parameters check
            if (inLabel != null)
            {
                if (inLabel.IMAGE_BANDS_INT.HasValue)
                    this._objBands = inLabel.IMAGE_BANDS_INT.Value;
                else
                    this._objBands = 1;
                if (this._objBands == 1)
                {
                    this.ObjSamples = this.GetImageSamplesFromPdsGeoLabel(inLabel);
                    this.ObjLines = this.GetImageLinesFromPdsGeoLabel(inLabel);
                    this.ObjImgPixelType =
                        GenericImage.GetImageInSampleTypeFromString(inLabel.IMAGE_SAMPLE_BITS, inLabel.IMAGE_SAMPLE_TYPE);
                    if (this.ObjImgPixelType == GenericImage.DataTypes.OTHER)
                        throw new Exception(
                            "PDS Image Processing library does not currently support process of " +
                            inLabel.IMAGE_SAMPLE_BITS + " bit " + inLabel.IMAGE_SAMPLE_TYPE + " Images.");
                    // The offset found here is what ReadImg later seeks to, so a label setup must
                    // run before ReadImg for files with a header.
                    this._objOffset = this.CalculateImageOffset(inLabel);
                    this.ObjImageFullPath = inLabel.PrivatePathWithFileName;
                    this.ObjDatasetId = inLabel.DataSetId;
                    this.ObjInstrumentId = inLabel.INSTRUMENT_HOST_ID;
                }
                else throw new Exception("PDS Image Processing library - PdsRaw1BandImg class does not support bands other then 1.");
            }
            else throw new Exception("PDS Image Processing library does not currently support images without label information.");
        }

        /// <summary>
        /// Same checks as the PDS3 version; only the source of the file path differs.
        /// </summary>
        protected void SetupByPds4GeoLabel(PDSGeoLabel4Simple inLabel)
        {
            this.LoadImg = false;
            //------Parameters check
            if (inLabel != null)
            {
                if (inLabel.IMAGE_BANDS_INT.HasValue)
                    this._objBands = inLabel.IMAGE_BANDS_INT.Value;
                else
                    this._objBands = 1;
                if (this._objBands == 1)
                {
                    this.ObjSamples = this.GetImageSamplesFromPds4GeoLabel(inLabel);
                    this.ObjLines = this.GetImageLinesFromPds4GeoLabel(inLabel);
                    this.ObjImgPixelType =
                        GenericImage.GetImageInSampleTypeFromString(inLabel.IMAGE_SAMPLE_BITS, inLabel.IMAGE_SAMPLE_TYPE);
                    if (this.ObjImgPixelType == GenericImage.DataTypes.OTHER)
                        throw new Exception(
                            "PDS Image Processing library does not currently support process of " +
                            inLabel.IMAGE_SAMPLE_BITS + " bit " + inLabel.IMAGE_SAMPLE_TYPE + " Images.");
                    this._objOffset = this.CalculateImageOffset(inLabel);
                    // The directory and the lower-cased product name are joined with no separator
                    // added, so PrivateDirPath must already end with one; directory D/ and product
                    // X.IMG give D/x.img.
                    this.ObjImageFullPath = inLabel.PrivateDirPath + inLabel.PRODUCT_NAME.ToLowerInvariant();
                    this.ObjDatasetId = inLabel.DataSetId;
                    this.ObjInstrumentId = inLabel.INSTRUMENT_HOST_ID;
                }
                else throw new Exception("PDS Image Processing library - PdsRaw1BandImg class does not support bands other then 1.");
            }
            else throw new Exception("PDS Image Processing library does not currently support images without label information.");
        }

        /// <summary>
        /// Failure is reported by an exception rather than a false return: a null read leaves
        /// LoadImg false and throws, naming the file without its extension.
        /// </summary>
        public override bool ReadImg()
        {
            var data1D = this.ReadBinary(this._objOffset, this.ObjImageFullPath, this.ObjSamples, this.ObjLines,
                this._objBands, this.ObjImgPixelType);
            if (data1D == null)
            {
                this.LoadImg = false;
                var strFileName = Path.GetFileNameWithoutExtension(this.ObjImageFullPath);
                throw new Exception("PDS Image product " + strFileName + " was not loaded succssefully. Please check!");
            }
            else
            {
                // The unconverted bytes are kept in _rawArray in addition to whatever
                // ConvertRawByte builds from them.
                this._rawArray = data1D;
                this.ConvertRawByte(data1D, this.ObjSamples, this.ObjLines, this._objBands);
                // Set only after ConvertRawByte returns, so if the conversion throws, LoadImg
                // stays false.
                this.LoadImg = true;
                return true;
            }
        }

        public override object GetRawObj()
        {
            // ObjRawData is pointed at ListRawData again on every call, so a call after CleanUp
            // (which nulls ObjRawData) restores it.
            this.ObjRawData = this.ListRawData;
            return this.ObjRawData;
        }

        public override List<String> GetImgMin(ImageProcessingOption myImageProcOption)
        {
            // Each call adds one entry to ObjMinGray rather than replacing it, so two calls leave
            // two values in the list.
            var val = this.GetBandMin(myImageProcOption);
            this.ObjMinGray.Add(val);
            return this.ObjMinGray;
        }

        public override List<String> GetImgMax(ImageProcessingOption myImageProcOption)
        {
            // Like GetImgMin, each call appends one more value to ObjMaxGray.
            var val = this.GetBandMax(myImageProcOption);
            this.ObjMaxGray.Add(val);
            return this.ObjMaxGray;
        }

        /// <summary>
        /// This image becomes the red channel, and G and B must be single-band, from the same
        /// instrument id, and of equal samples and lines. Null inputs throw, while two three-band
        /// inputs or a mix of band counts return null.
        /// </summary>
        public override GenericImage CreateRgb(GenericImage myImageG, GenericImage myImageB)
        {
            if (myImageG != null && myImageB != null)
            {
                if (myImageG.Bands == 1 && myImageB.Bands == 1)
                {
                    if (myImageG.InstrumentId != this.ObjInstrumentId || myImageB.InstrumentId != this.ObjInstrumentId)
                    {
                        throw new Exception(
                            "PDS Image Processing library can not generate the RGB image because the images were taken by different instruments.");
                    }
                    if (myImageG.Samples != this.ObjSamples || myImageB.Samples != this.ObjSamples)
                    {
                        throw new Exception(
                            "PDS Image Processing library does not currently support creating a 3-band RGB image from bands with inconsistent sample size. Please check!.");
                    }
                    if (myImageG.Lines != this.ObjLines || myImageB.Lines != this.ObjLines)
                    {
                        throw new Exception(
                            "PDS Image Processing library does not currently support creating a 3-band RGB image from bands with inconsistent line size. Please check!.");
                    }
                    Console.WriteLine(
                        "*** Begin RGB color image generation using 3 single-band PDS images from the same instrument!");
                    // The constructor gets red, green and blue in that order, and CombineImage
                    // must succeed or the call throws.
                    var myImageRgb = new PdsRaw4BandImg(this, myImageG, myImageB);
                    if (!myImageRgb.CombineImage())
                        throw new Exception(
                            "PDS Image Processing library failed to create a RGB image when combining the R-G-B channel data into a Bitmap.");
                    return myImageRgb;
                }
                else if (myImageG.Bands == 3 && myImageB.Bands == 3)
                {
                    return null;
                }
                return null;
            }
            throw new Exception(
                "PDS Image Processing library can not process the images because of null data.");
        }

        /// <summary>
        /// This image is the left view, and the right image's instrument id must have at least
        /// three characters, or Substring throws. Those first three must appear somewhere in this
        /// id: a right id ABCD gives ABC, which matches a left id XABC1.
        /// </summary>
        public override GenericImage CreateAnaglyph(GenericImage myImageRight,
            int inLeftRightPixelOffset)
        {
            if (myImageRight != null)
            {
                var subString = myImageRight.InstrumentId.Substring(0, 3);
                if (!this.ObjInstrumentId.Contains(subString))
                {
                    throw new Exception(
                        "PDS Image Processing library can not generate the anaglyph image because " +
                        "the left and right stereos were taken by different instruments.");
                }
                var anaglyphImage = new ImageAnaglyph(this, myImageRight, inLeftRightPixelOffset);
                anaglyphImage.CombineImage(inLeftRightPixelOffset);
                return anaglyphImage;
            }
            else throw new Exception(
                "PDS Image Processing library can not process the images because of null data.");
        }

        /// <summary>
        /// Frees the stretch bytes, the processed list and the raw object, while ListRawData and
        /// _rawArray are kept, so GetRawObj can restore ObjRawData afterwards.
        /// </summary>
        protected void CleanUp()
        {
            this.ObjStretchResults = null;
            if (this.ListProcessedData != null)
                this.ListProcessedData = null;
            this.ObjRawData = null;
        }

        /// <summary>
        /// Picks a conversion by the stretch type and returns its array, which replaces the initial
        /// buffer. A type matched by no case returns that all-zero columns × rows buffer and an
        /// empty message.
        /// </summary>
        public byte[] ImageStrech1Band(int nColumns, int nRows, ImageProcessingOption myImageProcOption)
        {
            var UCharOutput = new Byte[nColumns * nRows];
            String message = "";

            switch (myImageProcOption.ImgStretchType)
            {
                case ImageProcessingOption.ImageStretchTypes.NONE:
                    UCharOutput = this.DataToByteTruncated(myImageProcOption);
                    message = "*** The image is input without stretch.";
                    break;
                case ImageProcessingOption.ImageStretchTypes.LINEAR:
                    UCharOutput = this.DataToByteLinearPercent(myImageProcOption);
                    message = "*** The image is stretched linearly.";
                    break;
                case ImageProcessingOption.ImageStretchTypes.LINEAR2PERCENT:
                    // The preset cases write their drop percentages into the caller's option, so
                    // they remain set after the call; LINEAR and LINEARPERCENTCUSTOM use whatever
                    // percentages the option already holds.
                    myImageProcOption.ImgDropHighPercent = 0.02f;
                    myImageProcOption.ImgDropLowPercent = 0.02f;
                    UCharOutput = this.DataToByteLinearPercent(myImageProcOption);
                    message = "*** The image is applied a 2% linear stretch.";
                    break;
                case ImageProcessingOption.ImageStretchTypes.LINEAR5PERCENT:
                    myImageProcOption.ImgDropHighPercent = 0.05f;
                    myImageProcOption.ImgDropLowPercent = 0.05f;
                    UCharOutput = this.DataToByteLinearPercent(myImageProcOption);
                    message = "*** The image is applied a 5% linear stretch.";
                    break;
                case ImageProcessingOption.ImageStretchTypes.LINEARPERCENTCUSTOM:
                    UCharOutput = this.DataToByteLinearPercent(myImageProcOption);
                    message = "*** The image is applied a customized linear stretch.";
                    break;
                case ImageProcessingOption.ImageStretchTypes.LINEARGRAYCUSTOM:
                    UCharOutput = this.DataToByteLinearByCustomizedGray(myImageProcOption);
                    message = "*** The image is applied a customized linear stretch.";
                    break;
                case ImageProcessingOption.ImageStretchTypes.PIECEWISELINEAR:
                    UCharOutput = this.DataToBytePiecewiseLinear(myImageProcOption);
                    message = "*** The image is applied a piecewise linear stretch.";
                    break;
            }

            // The message is printed only when the reporter type is MONITOR.
            if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR) Console.WriteLine(message);
            return UCharOutput;
        }

        /// <summary>
        /// Runs the stretch on the current samples and lines and stores the bytes. On success only
        /// reporter type 3 finishes the report and the email, but any exception finishes both with
        /// the error message and returns false.
        /// </summary>
        protected override bool Stretch(ImageProcessingOption myImageProcOption)
        {
            var myEmailer = new PDSGeoReporterEmail(myImageProcOption.IpNotificationEmailAddressFrom, "Strech",
                "Strech 1-Band Image",
                myImageProcOption.BoolIpNotifyByEmail, myImageProcOption.IpNotificationEmailAddressTo,
                myImageProcOption.IpNotificationEmailSmtp);
            var myReporter = new PDSGeoReporter("Stretch image  ", " ",
                null,
                null, "", myEmailer);
            try
            {
                this.ObjStretchResults = this.ImageStrech1Band(this.ObjSamples, this.ObjLines, myImageProcOption);
                if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
                    Console.WriteLine("*** The 1-band image is stretched in a 1D Byte Array!");
                else if (myImageProcOption.ImgProcessReporterType == 3)
                {
                    myReporter.CommandFinished();
                    myEmailer.Finish("Completed", myReporter);
                }

                return true;
            }
            catch (Exception arg)
            {
                myReporter.CommandFinishedWError(arg.Message, arg.StackTrace);
                myEmailer.Finish("Error - " + arg.Message, myReporter);
                return false;
            }
        }

        protected override bool Crop(ImageProcessingOption myImageProcOption)
        {
            // Leaves ListProcessedData untouched when cropping is not requested.
            if (!myImageProcOption.BoolDoCrop)
                return false;
            // Crops the raw list, not earlier processed data, so repeated crops do not compound.
            this.ListProcessedData = this.ImageCrop1Band(this.ListRawData, myImageProcOption);
            return true;
        }

        /// <summary>
        /// The crop origin must lie inside the image, or the call throws. Width and height are
        /// clipped at the right and bottom edges, the option's crop extent is rewritten to the
        /// clipped size, and the result is row-major and also stored in ListProcessedData.
        /// </summary>
        public String[] ImageCrop1Band(String[] input, ImageProcessingOption myImageProcOption)
        {
            if (input.Length == 0) throw new Exception("The input has no data to be cropped.");

            var posX = myImageProcOption.CropBox.X;
            var posY = myImageProcOption.CropBox.Y;
            var width = myImageProcOption.CropBox.Width;
            var height = myImageProcOption.CropBox.Height;

            if (posX < 0 || posX >= this.ObjSamples)
                throw new Exception("The X position of the input Crop point is not valid.");
            if (posY < 0 || posY >= this.ObjLines)
                throw new Exception("The Y position of the input Crop point is not valid.");
            #region Cropping the image in 1 dimension

            // Last column and row covered by the box, clipped to the image: with 100 samples, X 90
            // and width 20, adjustedX is 109, clipped to 99, which gives a crop width of 10.
            var adjustedX = posX + width - 1;
            var adjustedY = posY + height - 1;
            if (adjustedX >= this.ObjSamples)
                adjustedX = this.ObjSamples - 1;
            if (adjustedY >= this.ObjLines)
                adjustedY = this.ObjLines - 1;

            // A width or height of 0 yields 0 here and an empty output array, since the copy loops
            // then do nothing.
            var cropSize = adjustedX - posX + 1; //original width of crop box
            var cropLines = adjustedY - posY + 1; //original height of crop box

            ////Adjust the resulted crop box by updating this.myImageProcOption
            var adjustCropWidth = cropSize;
            var adjustCropHeight = cropLines;
            var cropOutput = new string[adjustCropWidth * adjustCropHeight];
            // The option is updated before the copy, with the clipped size rather than the
            // requested one.
            myImageProcOption.SetCropExtentBy1P(posX, posY, adjustCropWidth, adjustCropHeight);

            var index = 0;
            for (var row = posY; row <= adjustedY; row++)
            {
                for (var column = posX; column <= adjustedX; column++)
                {
                    //Here output is a 1-D array of image data.  Input is "imageData"
                    //So the crop algorithm must work with this 1-D array data structure
                    var pixelIndex = this.ObjSamples * row + column;
                    cropOutput[index] = input[pixelIndex].ToString(CultureInfo.InvariantCulture);
                    index++;
                }
            }

            this.ListProcessedData = cropOutput;
            return cropOutput;
            #endregion Cropping
        }

        /// <summary>
        /// Returns an inverted copy and leaves the input bitmap unchanged. Only 24-bit RGB is
        /// inverted, one byte at a time as 255 − v (200 becomes 55), while 16-bit grayscale and
        /// every other format come back unchanged.
        /// </summary>
        public unsafe Bitmap ImageInvert1Band(Bitmap input)
        {
            var format = input.PixelFormat;

            var output = (Bitmap)input.Clone();

            var outputBits = output.LockBits(new Rectangle(0, 0, input.Width, input.Height), ImageLockMode.ReadWrite, format);

            switch (format)
            {
                case PixelFormat.Format16bppGrayScale:
                    break;
                case PixelFormat.Format24bppRgb:
                    #region do inverse on 3-band image
                    // Bytes of row padding: a width of 5 uses 15 bytes, so a stride of 16 leaves 1
                    // byte to skip after each row.
                    int offset = outputBits.Stride - outputBits.Width * 3;
                    var typedRGB = (Byte*)outputBits.Scan0;
                    for (int i = 0; i < input.Height; i++)
                    {
                        for (int j = 0; j < input.Width; j++)
                        {
                            typedRGB[0] = (Byte)(255 - typedRGB[0]);
                            typedRGB[1] = (Byte)(255 - typedRGB[1]);
                            typedRGB[2] = (Byte)(255 - typedRGB[2]);
                            typedRGB += 3;
                        }
                        typedRGB += offset;
                    }
                    #endregion

                    break;

            }
            // The locked bits must be released before the returned bitmap is drawn or saved.
            output.UnlockBits(outputBits);

            return output;
        }

        /// <summary>
        /// Returns {low, high} indices into data, and an empty array throws. high is the first
        /// index whose value is within Epsilon of 1.0, or the last index if none is. low is the
        /// first index from 1 whose value equals the one before within Epsilon and differs from the
        /// next by more than 0.002, or 0 if none does.
        /// </summary>
        protected int[] FindIndex1(float[] data)
        {
            var pos = new int[2];
            if (data.Length == 0)
                throw new Exception("The input is null.");
            var high = data.Length - 1;
            var low = 0;
            for (var i = 0; i < data.Length; i++)
            {
                if (Math.Abs(data[i] - 1.0f) < Epsilon)
                {
                    high = i;
                    break;
                }
            }

            // The bound stops at data.Length − 3, so i + 1 never passes the second-to-last
            // element.
            for (var i = 1; i < data.Length - 2; i++)
            {
                if (Math.Abs(data[i] - data[i - 1]) < Epsilon
                    && Math.Abs(data[i] - data[i + 1]) > 0.002f)
                {
                    low = i;
                    break;
                }
            }

            // Ends within 5 of the array edges are snapped to them: in a 100-element array, high
            // 96 becomes 99 (99 − 96 = 3), while high 90 stays; a low of 4 becomes 0.
            if (data.Length - 1 - high < 5)
                high = data.Length - 1;
            if (low < 5)
                low = 0;
            pos[0] = low;
            pos[1] = high;
            return pos;
        }

    }
}
