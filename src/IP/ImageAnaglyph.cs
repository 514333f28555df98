/*
 * Builds a stereo anaglyph from two single-band views, a left and a right, each held as a
 * PdsRaw1BandImg. The views come either from bands 1 and 2 of one three-band band-sequential file
 * described by a label and read later by ReadImg, or from already loaded images, with the left
 * optionally read from its own file. Stretch and CombineImage build ObjProcessedBmp from the left
 * data and the right data, shifted by the left image offset. Crop concatenates left then right
 * into ListProcessedData. GetBitmap returns whichever result matches the chosen options.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using PDS.Geo.Core;

namespace ip
{
    [Serializable]
    public class ImageAnaglyph : GenericImage
    {
        /// <summary>
        /// Byte offset of the image data inside the labelled file, taken from the label by
        /// CalculateImageOffset and used by ReadImg.
        /// </summary>
        private int _objOffset = 0;        
        /// <summary>
        /// Band count from the label; SetupByPdsGeoLabel accepts only 3 and throws otherwise, while
        /// the Bands property reports 3 whatever this holds.
        /// </summary>
        private int _objBands = 3;
        private ImageInterleaveTypes _objImgInterleaveType;
        /// <summary>
        /// Left view; ReadImg fills it from band 1 of the labelled file, while the other
        /// constructors copy it from a given image or read it from its own file.
        /// </summary>
        private PdsRaw1BandImg _rawImgLeft;
        private PdsRaw1BandImg _rawImgRight;
        /// <summary>
        /// Horizontal shift between the two views; the label-path and image-pair constructors set it.
        /// </summary>
        private int _leftImageOffset = 0;

        /// <summary>
        /// Set from the label or from the source image in each constructor.
        /// </summary>
        public override DataTypes ImgPixelType
        {
            get { return ObjImgPixelType; }
        }

        public override int Bands
        {
            get { return 3; }
        }

        public PdsRaw1BandImg RawImgLeft
        {
            get { return _rawImgLeft; }
        }

        public PdsRaw1BandImg RawImgRight
        {
            get { return _rawImgRight; }
        }

        /// <summary>
        /// Stretch reads this at call time, so a value set after construction changes the shift
        /// used there.
        /// </summary>
        public int LeftImageOffset
        {
            get { return _leftImageOffset; }
            set { _leftImageOffset = value; }
        }

        /// <summary>
        /// The label must describe a three-band band-sequential image of a supported pixel type, or
        /// SetupByPdsGeoLabel throws; pixel data stay unread until ReadImg.
        /// </summary>
        public ImageAnaglyph(PDSGeoLabelSimple inLabel)
        {
            SetupByPdsGeoLabel(inLabel);
            // Both views share the label's size and pixel type; ReadImg fills them from bands 1
            // and 2.
            _rawImgLeft = CreateView(ObjImgPixelType, ObjSamples, ObjLines, ObjImageFullPath);
            // A deep copy rather than the same reference, so ReadRawDataFrom1Image can fill the
            // two views with separate data.
            _rawImgRight = (PdsRaw1BandImg)_rawImgLeft.DeepClone();
        }

        public ImageAnaglyph(GenericImage imageLeft, GenericImage imageRight, int inPixelOffset)
        {
            // Both inputs are deep copies, so later processing leaves the caller's images
            // unchanged; each must be a PdsRaw1BandImg, or the cast throws.
            _rawImgLeft = (PdsRaw1BandImg)imageLeft.DeepClone();
            _rawImgRight = (PdsRaw1BandImg)imageRight.DeepClone();
            // The anaglyph is narrower than the views by the offset: 1024-sample views with an
            // offset of 20 give 1004 samples.
            ObjSamples = imageLeft.Samples - inPixelOffset;
            ObjLines = imageLeft.Lines;
            ObjImgPixelType = imageLeft.ImgPixelType;
            _objBands = 3;
            this.ObjImageFullPath = imageLeft.ImageFullPath;
            _objImgInterleaveType = ImageInterleaveTypes.BSQ;
            _leftImageOffset = inPixelOffset;
            // The views are copies of loaded images, so Process never reads a file for them.
            LoadImg = true;
        }

        public ImageAnaglyph(string inLabelPath1, GenericImage imageR, int inPixelOffset)
        {
            int col = imageR.Samples;
            int row = imageR.Lines;
            DataTypes pixelType = imageR.ImgPixelType;
            // The right image is copied, and its size and pixel type are also used to create the
            // left view.
            _rawImgRight = (PdsRaw1BandImg)imageR.DeepClone();

            _rawImgLeft = CreateView(pixelType, col, row, inLabelPath1);
            // The left view is read from its own file now, so Process never reads it as a 3-band
            // file.
            _rawImgLeft.ReadImg();
            this.ObjImageFullPath = inLabelPath1;
            ObjImgPixelType = pixelType;
            LoadImg = true;

            // Narrowed by the offset, as in the image-pair constructor.
            ObjSamples = col - inPixelOffset;
            ObjLines = row;
            _objBands = 3;
            _leftImageOffset = inPixelOffset;
        }

        public override bool ReadImg()
        {
            // Uses the path, size and offset that the label constructor sets.
            bool result = ReadRawDataFrom1Image(_objOffset, ImageFullPath, Samples, Lines, ObjImgPixelType);
            return result;
        }

        /// <summary>
        /// No single raw object backs the pair of views, so this returns null.
        /// </summary>
        public override Object GetRawObj()
        {
            return null;
        }

        public override List<string> GetImgMin(ImageProcessingOption myImageProcOption)
        {
            // Appends the left view's values, then the right's, to ObjMinGray and returns that
            // list.
            List<string> minGrayLeft = _rawImgLeft.GetImgMin(myImageProcOption);
            List<string> minGrayRight = _rawImgRight.GetImgMin(myImageProcOption);
            ObjMinGray.AddRange(minGrayLeft);
            ObjMinGray.AddRange(minGrayRight);
            return ObjMinGray;
        }

        public override List<string> GetImgMax(ImageProcessingOption myImageProcOption)
        {
            // Same order as GetImgMin: left values first, then right, appended to ObjMaxGray.
            List<string> maxGrayLeft = _rawImgLeft.GetImgMax(myImageProcOption);
            List<string> maxGrayRight = _rawImgRight.GetImgMax(myImageProcOption);
            ObjMaxGray.AddRange(maxGrayLeft);
            ObjMaxGray.AddRange(maxGrayRight);
            return ObjMaxGray;
        }

        public override Bitmap GetBitmap(ImageProcessingOption myImageProcOption)
        {
            Bitmap outBitmap;
            // Crop takes precedence over invert when both are set; either branch needs
            // ListProcessedData to hold data, which Crop sets.
            if (myImageProcOption.BoolDoCrop)
            {
                if (this.ListProcessedData.Length > 0)
                {                    
                    Bitmap bmL = _rawImgLeft.GetBitmap(myImageProcOption);
                    Bitmap bmR = _rawImgRight.GetBitmap(myImageProcOption);
                    // The right bitmap is passed for both of the last two inputs; the crop box
                    // gives the output size and no shift is applied.
                    outBitmap = GetResultsToBitmap(bmL, bmR, bmR,
                                                   myImageProcOption.CropBox.Width, myImageProcOption.CropBox.Height, 0);
                }
                else
                    throw new Exception("PDS Image Processing library cannot save a null bitmap.");
            }
            else if (myImageProcOption.BoolDoInvert)
            {
                if (this.ListProcessedData.Length > 0)
                {
                    Bitmap bmL1 = _rawImgLeft.GetBitmap(myImageProcOption);
                    Bitmap bmR1 = _rawImgRight.GetBitmap(myImageProcOption);
                    // Full anaglyph size with no shift, unlike Stretch, which applies the left
                    // image offset.
                    outBitmap = GetResultsToBitmap(bmL1, bmR1, bmR1, this.ObjSamples, this.ObjLines, 0);
                }
                else
                    throw new Exception("PDS Image Processing library cannot save a null bitmap.");
            }
            else
            {
                // With neither crop nor invert set, the bitmap built earlier by Stretch or
                // CombineImage is returned.
                outBitmap = this.ObjProcessedBmp;
            }
            return outBitmap;
        }

        public void CombineImage(int inLeftRightPixelOffset)
        {
            // Uses each view's StretchResults; if either is null, no bitmap is built and this
            // throws.
            byte[] dataL = this.RawImgLeft.StretchResults;
            byte[] dataR = this.RawImgRight.StretchResults;
            if (dataL != null && dataR != null)
            {
                // Left data, then right data twice, shifted by the given offset, as in Stretch.
                this.ObjProcessedBmp = GetResultsToBitmap(dataL, dataR, dataR, this.Samples, this.Lines, inLeftRightPixelOffset);
            }
            else
                throw new Exception("It is failed to generate the RGB color image due to null data. Please check!");
        }

        public override void Dispose()
        {
            // Each view is checked separately, so a partly built object can still be disposed.
            if (_rawImgLeft != null)
                _rawImgLeft.Dispose();
            if (_rawImgRight != null)
                _rawImgRight.Dispose();
        }

        protected override bool Stretch(ImageProcessingOption myImageProcOption)
        {
            // Progress goes to the console or through the reporters depending on
            // ImgProcessReporterType; any exception is recorded through both reporters and becomes
            // a false result.
            PDSGeoReporterEmail emailReporter = new PDSGeoReporterEmail(myImageProcOption.IpNotificationEmailAddressFrom,
                                                                        "Stretch", "Strech Anaglyph Image",
                                                                        myImageProcOption.BoolIpNotifyByEmail,
                                                                        myImageProcOption.IpNotificationEmailAddressTo,
                                                                        myImageProcOption.IpNotificationEmailSmtp);
            PDSGeoReporter imgStatus = new PDSGeoReporter("Stretch image  ", " ", null, null, "", emailReporter);
            try
            {
                // Each view is stretched on its own to the anaglyph's size, ObjSamples by
                // ObjLines.
                byte[] bandL = _rawImgLeft.ImageStrech1Band(ObjSamples, ObjLines, myImageProcOption);
                byte[] bandR = _rawImgRight.ImageStrech1Band(ObjSamples, ObjLines, myImageProcOption);                
                // The views are wider than the anaglyph by the offset, as in CombineImage.
                ObjProcessedBmp = GetResultsToBitmap(bandL, bandR, bandR, ObjSamples, ObjLines, _leftImageOffset);

                if (ObjProcessedBmp != null)
                {
                    // Only the console type and type 3 report anything; other types return true
                    // with no message.
                    switch (myImageProcOption.ImgProcessReporterType)
                    {
                        case (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR:
                            Console.WriteLine("*** The 3-band color image is finished stretching!");
                            break;
                        case 3:
                            imgStatus.CommandFinished();
                            emailReporter.Finish("Completed", imgStatus);
                            break;
                    }
                    return true;
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                // Records the failure and sends the error notice before returning false.
                imgStatus.CommandFinishedWError(e.Message, e.StackTrace);
                emailReporter.Finish("Error - " + e.Message, imgStatus); 
                return false;
            }            
        }

        protected override bool Crop(ImageProcessingOption myImageProcOption)
        {
            // Crops each view from its own raw list with the same options.
            string[] brL = _rawImgLeft.ImageCrop1Band(_rawImgLeft.GetRawList(), myImageProcOption);
            string[] brR = _rawImgRight.ImageCrop1Band(_rawImgRight.GetRawList(), myImageProcOption);
            if (brL != null && brR != null)
            {
                // Sized as twice the left crop's length, so the right crop must be no longer than
                // the left or CopyTo throws; left values come first, right values after.
                string[] outCrop = new string[brL.Length * 2];
                brL.CopyTo(outCrop, 0);
                brR.CopyTo(outCrop, brL.Length);
                this.ListProcessedData = outCrop;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Accepts only a three-band BSQ label with a supported pixel type; a missing band count is
        /// taken as one band and so also throws.
        /// </summary>
        private void SetupByPdsGeoLabel(PDSGeoLabelSimple inLabel)
        {
            // Marks the data as not yet loaded; ReadRawDataFrom1Image sets it once both views are
            // filled.
            LoadImg = false;
            if (inLabel != null)
            {
                if (inLabel.IMAGE_BANDS_INT.HasValue)
                    _objBands = inLabel.IMAGE_BANDS_INT.Value;
                else
                    _objBands = 1;
                if (_objBands == 3)
                {
                    ObjSamples = GetImageSamplesFromPdsGeoLabel(inLabel);
                    ObjLines = GetImageLinesFromPdsGeoLabel(inLabel);
                    _objImgInterleaveType = GetImageInterleaveTypeFromString(inLabel.IMAGE_BAND_STORAGE_TYPE);
                    if (_objImgInterleaveType != ImageInterleaveTypes.BSQ)
                        throw new Exception("PDS Image Processing library does not currently support non-BAND_SEQUENTIAL band_storage Images.");

                    ObjImgPixelType = GetImageInSampleTypeFromString(inLabel.IMAGE_SAMPLE_BITS, inLabel.IMAGE_SAMPLE_TYPE);
                    if (ObjImgPixelType == DataTypes.OTHER)
                        throw new Exception("PDS Image Processing library does not currently support process of " +
                                            inLabel.IMAGE_SAMPLE_BITS + " bit " + inLabel.IMAGE_SAMPLE_TYPE + " Images.");

                    _objOffset = CalculateImageOffset(inLabel);

                    // Path of the data file that ReadImg later opens.
                    this.ObjImageFullPath = inLabel.PrivatePathWithFileName;
                    this.ObjDatasetId = inLabel.DataSetId;
                    this.ObjInstrumentId = inLabel.INSTRUMENT_HOST_ID;
                }
                else
                    throw new Exception("PDS Image Processing library- ImageAnaglyph class does not support bands other then 3. Please check if the number of bands is correct!");
            }
            else
                throw new Exception("PDS Image Processing library does not currently support images without label information.");
        }


        /// <summary>
        /// Creates an empty view of the given pixel type and size, read later from the file at the
        /// given path.
        /// </summary>
        private static PdsRaw1BandImg CreateView(DataTypes pixelType, int col, int row, string inLabelPath1)
        {
            // A pixel type with no case here, such as OTHER, gives no view, and later stretch,
            // crop or min/max calls will then throw.
            switch (pixelType)
            {
                case DataTypes.BYTE:
                    return new PdsRaw1BandImgByte(col, row, inLabelPath1);
                case DataTypes.UINT16:
                    return new PdsRaw1BandImgUInt16(col, row, inLabelPath1);
                case DataTypes.UINT16LSB:
                    return new PdsRaw1BandImgUInt16LSB(col, row, inLabelPath1);
                case DataTypes.INT16:
                    return new PdsRaw1BandImgInt16(col, row, inLabelPath1);
                case DataTypes.INT16LSB:
                    return new PdsRaw1BandImgInt16LSB(col, row, inLabelPath1);
                case DataTypes.UINT32:
                    return new PdsRaw1BandImgUInt32(col, row, inLabelPath1);
                case DataTypes.UINT32LSB:
                    return new PdsRaw1BandImgUInt32LSB(col, row, inLabelPath1);
                case DataTypes.INT32:
                    return new PdsRaw1BandImgInt32(col, row, inLabelPath1);
                case DataTypes.INT32LSB:
                    return new PdsRaw1BandImgInt32LSB(col, row, inLabelPath1);
                case DataTypes.INT64:
                    return new PdsRaw1BandImgInt64(col, row, inLabelPath1);
                case DataTypes.INT64LSB:
                    return new PdsRaw1BandImgInt64LSB(col, row, inLabelPath1);
                case DataTypes.UINT64:
                    return new PdsRaw1BandImgUInt64(col, row, inLabelPath1);
                case DataTypes.UINT64LSB:
                    return new PdsRaw1BandImgUInt64LSB(col, row, inLabelPath1);
                case DataTypes.FLOAT:
                    return new PdsRaw1BandImgFloat(col, row, inLabelPath1);
                case DataTypes.FLOATPC:
                    return new PdsRaw1BandImgFloatPc(col, row, inLabelPath1);
                case DataTypes.DOUBLE:
                    return new PdsRaw1BandImgDouble(col, row, inLabelPath1);
                case DataTypes.DOUBLEPC:
                    return new PdsRaw1BandImgDoublePc(col, row, inLabelPath1);
            }
            return null;
        }

        private bool ReadRawDataFrom1Image(int nOffset, string dataFullPath, int nColumns, int nRows, DataTypes imagePixelType)
        {
            // Reads all three bands of the file as raw bytes in one call.
            byte[] rawData = ReadBinary(nOffset, dataFullPath, nColumns, nRows, 3, imagePixelType);
            bool result = false;
            // On a null read, this returns false and LoadImg stays as it was.
            if (rawData != null)
            {
                int numTotal = rawData.GetLength(0);
                // The buffer is band-sequential, so each third is one band counted in bytes: a
                // full read of a 100 by 50 UINT16 image gives 30000 bytes and bands of 10000
                // bytes.
                int bandLength = numTotal / 3;
                byte[] rawDataLeft = new byte[bandLength];
                byte[] rawDataRight = new byte[bandLength];

                // Band 1 goes to the left view and band 2 to the right; the third band is not
                // used.
                for (int ii = 0; ii < bandLength; ii++)                
                {
                    rawDataLeft[ii] = rawData[ii];
                    rawDataRight[ii] = rawData[bandLength + ii];
                }

                // Each view converts its bytes into pixels of its own type, as a one-band image.
                _rawImgLeft.ConvertRawByte(rawDataLeft, nColumns, nRows, 1);
                _rawImgRight.ConvertRawByte(rawDataRight, nColumns, nRows, 1);
                LoadImg = true;
                result = true;
            }
            return result;
        }
    }
}
