/*
 * Builds a three-band color image from three single-band rasters held in _rawImgB1, _rawImgB2 and
 * _rawImgB3, and passes reading, min/max, stretching and cropping to each band before merging the
 * three results. Each constructor fills the bands in one of three ways: it clones three loaded
 * band images, builds band 1 from a file path and clones two loaded bands, or reads a PDS3 or PDS4
 * label. In the label case, SetupSingleBand creates band 1 for the pixel type and bands 2 and 3
 * start as clones of it. ReadImg then fills all three bands from one file, either as one
 * band-sequential block or from three separate byte offsets. Stretch or CombineImage store the
 * merged bitmap in ObjProcessedBmp, and Crop stores the joined cropped bands in ListProcessedData.
 * GetBitmap reads those results, so the processing step has to run before it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

using System.Linq;

using PDS.Geo.Core;

namespace ip
{
    /// <summary>
    /// Three-band wrapper around single-band images. All bands share one sample count, line count
    /// and pixel type, and only band-sequential (BSQ) storage is accepted when the image is built
    /// from a label.
    /// </summary>
    [Serializable()]
    public class PdsRaw4BandImg : GenericImage
    {
        /// <summary>
        /// Reports the pixel type stored in ObjImgPixelType. The constructors take it from the
        /// first band image, from imageB2, or from the label's sample bits and sample type.
        /// </summary>
        public override DataTypes ImgPixelType
        {
            get
            {
                return this.ObjImgPixelType;
            }
        }

        /// <summary>
        /// Reports 3 even when the label declared four or more bands, because only three bands are
        /// ever held or combined.
        /// </summary>
        public override int Bands
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Band count read from the label; the label setup methods throw before anything is read
        /// when this is below 3.
        /// </summary>
        private int _objBands = 3;
        /// <summary>
        /// Byte offset from CalculateImageOffset. It is the start of the contiguous three-band
        /// block when the other two offsets are zero.
        /// </summary>
        private int _objOffset = 0;         // offset for the band 1 image data
        /// <summary>
        /// Stays zero for PDS3 labels and for the constructors that take loaded images. A nonzero
        /// value, set only from a PDS4 label, makes ReadImg read each band at its own offset.
        /// </summary>
        private int _objOffset2 = 0;        // offset for the band 2 image data
        private int _objOffset3 = 0;        // offset for the band 3 image data

        /// <summary>
        /// Set to BSQ by both image-based constructors. The label setups throw for any other value.
        /// </summary>
        private ImageInterleaveTypes _objImgInterleaveType;

        /// <summary>
        /// Bytes per sample, set by SetupSingleBand from the pixel type (for example 2 for UINT16,
        /// 8 for DOUBLE). TryGetByteCount multiplies by it before a file read.
        /// </summary>
        private int numBytes_perPixel = 1;

        /// <summary>
        /// Merges three already loaded single-band images. Sample and line counts must match across
        /// all three, and the pixel type is taken from imageB1 alone.
        /// </summary>
        public PdsRaw4BandImg(GenericImage imageB1, GenericImage imageB2, GenericImage imageB3) 
        {
            // The bands are copies of loaded images, so Process never reads a file for them.
            LoadImg = true;

            // Width is checked first, so an image that differs in both width and height reports
            // the sample-size error.
            if (imageB1.Samples == imageB2.Samples && imageB1.Samples == imageB3.Samples)
                ObjSamples = imageB1.Samples;
            else
                throw new Exception("PDS Image Processing library can not initialize this image due to inconsistent sample size between different bands. Please check!");

            if (imageB1.Lines == imageB2.Lines && imageB1.Lines == imageB3.Lines)
                ObjLines = imageB1.Lines;
            else
                throw new Exception("PDS Image Processing library can not initialize this image due to inconsistent line size between different bands. Please check!");

            // Each band is cast to the single-band class for imageB1's type. A band whose clone is
            // a different class fails the cast with an InvalidCastException.
            this.ObjImgPixelType = imageB1.ImgPixelType;
            _objBands = 3;
            this.ObjImageFullPath = imageB1.ImageFullPath;
            // Three separate band objects have no physical interleave, so BSQ is recorded to keep
            // the same state a label-built image has.
            _objImgInterleaveType = ImageInterleaveTypes.BSQ;

            // Each case differs only in the cast type. DataTypes.OTHER is rejected because no
            // single-band class exists for it.
            switch (this.ObjImgPixelType)
            {
                case DataTypes.BYTE:
                    _rawImgB1 = (PdsRaw1BandImgByte)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgByte)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgByte)imageB3.DeepClone();
                    break;
                case DataTypes.UINT16:
                    _rawImgB1 = (PdsRaw1BandImgUInt16)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgUInt16)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgUInt16)imageB3.DeepClone();
                    break;
                case DataTypes.UINT16LSB:
                    _rawImgB1 = (PdsRaw1BandImgUInt16LSB)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgUInt16LSB)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgUInt16LSB)imageB3.DeepClone();
                    break;
                case DataTypes.INT16:
                    _rawImgB1 = (PdsRaw1BandImgInt16)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgInt16)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgInt16)imageB3.DeepClone();
                    break;
                case DataTypes.INT16LSB:
                    _rawImgB1 = (PdsRaw1BandImgInt16LSB)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgInt16LSB)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgInt16LSB)imageB3.DeepClone();
                    break;
                case DataTypes.UINT32:
                    _rawImgB1 = (PdsRaw1BandImgUInt32)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgUInt32)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgUInt32)imageB3.DeepClone();
                    break;
                case DataTypes.UINT32LSB:
                    _rawImgB1 = (PdsRaw1BandImgUInt32LSB)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgUInt32LSB)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgUInt32LSB)imageB3.DeepClone();
                    break;
                case DataTypes.INT32:
                    _rawImgB1 = (PdsRaw1BandImgInt32)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgInt32)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgInt32)imageB3.DeepClone();
                    break;
                case DataTypes.INT32LSB:
                    _rawImgB1 = (PdsRaw1BandImgInt32LSB)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgInt32LSB)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgInt32LSB)imageB3.DeepClone();
                    break;
                case DataTypes.INT64:
                    _rawImgB1 = (PdsRaw1BandImgInt64)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgInt64)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgInt64)imageB3.DeepClone();
                    break;
                case DataTypes.INT64LSB:
                    _rawImgB1 = (PdsRaw1BandImgInt64LSB)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgInt64LSB)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgInt64LSB)imageB3.DeepClone();
                    break;
                case DataTypes.UINT64:
                    _rawImgB1 = (PdsRaw1BandImgUInt64)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgUInt64)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgUInt64)imageB3.DeepClone();
                    break;
                case DataTypes.UINT64LSB:
                    _rawImgB1 = (PdsRaw1BandImgUInt64LSB)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgUInt64LSB)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgUInt64LSB)imageB3.DeepClone();
                    break;
                case DataTypes.FLOAT:
                    _rawImgB1 = (PdsRaw1BandImgFloat)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgFloat)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgFloat)imageB3.DeepClone();
                    break;
                case DataTypes.FLOATPC:
                    _rawImgB1 = (PdsRaw1BandImgFloatPc)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgFloatPc)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgFloatPc)imageB3.DeepClone();
                    break;
                case DataTypes.DOUBLE:
                    _rawImgB1 = (PdsRaw1BandImgDouble)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgDouble)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgDouble)imageB3.DeepClone();
                    break;
                case DataTypes.DOUBLEPC:
                    _rawImgB1 = (PdsRaw1BandImgDoublePc)imageB1.DeepClone();
                    _rawImgB2 = (PdsRaw1BandImgDoublePc)imageB2.DeepClone();
                    _rawImgB3 = (PdsRaw1BandImgDoublePc)imageB3.DeepClone();
                    break;
                case DataTypes.OTHER:
                    throw new Exception("PDS Image Processing library can not create a 3 bands image for this type of data. Please check!");
            }
        }

        /// <summary>
        /// Builds band 1 from the data file at inLabelPath1 and clones imageB2 and imageB3 as bands
        /// 2 and 3. Sample count, line count and pixel type all come from imageB2.
        /// </summary>
        public PdsRaw4BandImg(string inLabelPath1, GenericImage imageB2, GenericImage imageB3)
        {
            // No offset is set here, so band 1 is read from the start of inLabelPath1 by its own
            // ReadImg.
            this.ObjImageFullPath = inLabelPath1;
            _objImgInterleaveType = ImageInterleaveTypes.BSQ;

            LoadImg = false;
            // Both extra bands are required. Passing null for either one throws before any clone
            // or file read.
            if (imageB2 != null && imageB3 != null)
            {
                _objBands = 3;

                int nColumns2 = imageB2.Samples;
                int nRows2 = imageB2.Lines;
                DataTypes imagePixelType2 = imageB2.ImgPixelType;
                // The clone is cast to the general single-band base type, so any pixel type is
                // accepted here without a per-type switch.
                _rawImgB2 = (PdsRaw1BandImg)imageB2.DeepClone();    // Existing image as the second band
                _rawImgB3 = (PdsRaw1BandImg)imageB3.DeepClone();    // Existing image as the third band

                // SetupSingleBand creates band 1 with imageB2's dimensions and type, so all three
                // bands line up pixel for pixel. It returns true for every type it builds and
                // throws for OTHER, so the error branch is reached only through that exception.
                if (!SetupSingleBand(imagePixelType2, nColumns2, nRows2, inLabelPath1))
                    throw new Exception("PDS Image Processing library failed in the constuctor of Red chaneel data for the 4-bands RGB-alpha image. Please check!");
                // These fields are set after band 1 exists, and before the read result is stored
                // in LoadImg.
                ObjSamples = nColumns2;
                ObjLines = nRows2;
                ObjImgPixelType = imagePixelType2;
                // Band 1 is read from its own file now, so Process keeps the copied bands 2 and 3.
                LoadImg = _rawImgB1.ReadImg();
            }
            else
                throw new Exception("PDS Image Processing library can not process the image because the blue channel and green chanel are not existed. Please check!");
        }

        /// <summary>
        /// Reads a PDS3 label. The label's settings go into the shared fields, then band 1 is
        /// created for the pixel type, and bands 2 and 3 are cloned from it. That gives all three
        /// bands the same class and size before ReadImg fills them from the file.
        /// </summary>
        public PdsRaw4BandImg(PDSGeoLabelSimple inLabel)
        {
            // This call throws for a null label itself, so the null branch below is reached only
            // after it has already thrown.
            SetupByPdsGeoLabel(inLabel);
            if (inLabel == null)
                throw new Exception("PDS Image Processing library does not currently support images without label information.");
            else if (this.SetupSingleBand(this.ObjImgPixelType, this.ObjSamples, this.ObjLines, this.ObjImageFullPath))
            {
                // The clones have no pixel data yet. They exist only as typed targets for
                // ConvertRawByte in ReadRawDataFrom1Image.
                this._rawImgB2 = (PdsRaw1BandImg)this._rawImgB1.DeepClone();
                this._rawImgB3 = (PdsRaw1BandImg)this._rawImgB1.DeepClone();
            }
            else
                throw new Exception("Constructor of a 4-bands image from the PDSGeoLabel is faield.");

        }


        /// <summary>
        /// Same sequence as the PDS3 constructor, but for a PDS4 label. A PDS4 label can also give
        /// separate byte offsets for bands 2 and 3.
        /// </summary>
        public PdsRaw4BandImg(PDSGeoLabel4Simple inLabel)
        {
            // Fills samples, lines, pixel type, path and up to three offsets. LoadImg stays false,
            // so the pixels are loaded later through ReadImg.
            SetupByPds4GeoLabel(inLabel);
            if (inLabel == null)
                throw new Exception("PDS Image Processing library does not currently support images without label information.");
            else if (this.SetupSingleBand(this.ObjImgPixelType, this.ObjSamples, this.ObjLines, this.ObjImageFullPath))
            {
                // Band 2 and band 3 start as empty clones of band 1, ready to be filled from their
                // own part of the file.
                this._rawImgB2 = (PdsRaw1BandImg)this._rawImgB1.DeepClone();
                this._rawImgB3 = (PdsRaw1BandImg)this._rawImgB1.DeepClone();
            }
            else
                throw new Exception("Constructor of a 4-bands image from the PDSGeoLabel is faield.");
            
        }

        /// <summary>
        /// Chooses the file layout from the stored offsets. When both the band 2 and band 3 offsets
        /// are zero, the three bands are read as one block starting at _objOffset. Otherwise each
        /// band is read from its own offset. A PDS3 label never sets the extra offsets, so it
        /// always takes the first path.
        /// </summary>
        public override bool ReadImg()
        {
            bool bGood = false;

            if (this._objOffset2 == 0 && this._objOffset3 == 0)
                bGood = ReadRawDataFrom1Image(_objOffset, ObjImageFullPath, ObjSamples, ObjLines, ObjImgPixelType);
            else
            {
                // Used when CalculateImageOffset reported an offset for band 2 or band 3 in a PDS4
                // label.
                bGood = ReadRawDataFrom1Image(_objOffset, _objOffset2, _objOffset3, ObjImageFullPath, ObjSamples, ObjLines, ObjImgPixelType);
            }

            return bGood;
        }

        /// <summary>
        /// Returns a matrix with one row per pixel and one column per band, for example [i, 0] for
        /// band 1. Each call rebuilds the matrix and stores it in ObjRawData.
        /// </summary>
        public override object GetRawObj()
        {
            string[] objRawDataB1 = this._rawImgB1.GetRawList();
            string[] objRawDataB2 = this._rawImgB2.GetRawList();
            string[] objRawDataB3 = this._rawImgB3.GetRawList();

            // The row count comes from band 1 only. Bands 2 and 3 are read at the same indexes, so
            // they need at least as many entries.
            int ilength = objRawDataB1.Length;

            string[,] objRawData = new string[ilength, 3];

            for (int i = 0; i < ilength; i++)
            {
                objRawData[i, 0] = objRawDataB1[i];
                objRawData[i, 1] = objRawDataB2[i];
                objRawData[i, 2] = objRawDataB3[i];
            }

            this.ObjRawData = objRawData;

            return this.ObjRawData;
        }

        /// <summary>
        /// Collects each band's minimum through its own GetImgMin, using the same options for all
        /// three. It appends band 1, then band 2, then band 3 to ObjMinGray, so a second call adds
        /// another three entries' worth rather than replacing them.
        /// </summary>
        public override List<string> GetImgMin(ImageProcessingOption myImageProcOption)
        {
            List<string> objMinGrayB1 = this._rawImgB1.GetImgMin(myImageProcOption);
            List<string> objMinGrayB2 = this._rawImgB2.GetImgMin(myImageProcOption);
            List<string> objMinGrayB3 = this._rawImgB3.GetImgMin(myImageProcOption);

            this.ObjMinGray.AddRange(objMinGrayB1);
            this.ObjMinGray.AddRange(objMinGrayB2);
            this.ObjMinGray.AddRange(objMinGrayB3);

            return this.ObjMinGray;
        }

        /// <summary>
        /// Works the same way as GetImgMin: each band's maximum is appended to ObjMaxGray in band
        /// order, and nothing is cleared between calls.
        /// </summary>
        public override List<string> GetImgMax(ImageProcessingOption myImageProcOption)
        {
            List<string> objMaxGrayB1 = this._rawImgB1.GetImgMax(myImageProcOption);
            List<string> objMaxGrayB2 = this._rawImgB2.GetImgMax(myImageProcOption);
            List<string> objMaxGrayB3 = this._rawImgB3.GetImgMax(myImageProcOption);

            this.ObjMaxGray.AddRange(objMaxGrayB1);
            this.ObjMaxGray.AddRange(objMaxGrayB2);
            this.ObjMaxGray.AddRange(objMaxGrayB3);

            return this.ObjMaxGray;
        }


        /// <summary>
        /// This is to combine the stretching results. If stretching is not performed, the method will fail!
        /// </summary>
        /// <returns></returns>
        public bool CombineImage()
        {
            // StretchResults hold each band's 8-bit output after that band has been stretched. The
            // bitmap size comes from band 1's samples and lines.
            byte[] bytesB1 = this._rawImgB1.StretchResults;
            byte[] bytesB2 = this._rawImgB2.StretchResults;
            byte[] bytesB3 = this._rawImgB3.StretchResults;

            // If any band has not been stretched, this throws instead of returning false. The
            // false return is used only when the bitmap helper itself yields null.
            if (bytesB1 != null && bytesB2 != null && bytesB3 != null)
                this.ObjProcessedBmp = GetResultsToBitmap(bytesB1, bytesB2, bytesB3, this._rawImgB1.Samples, this._rawImgB1.Lines);
            else
                throw new Exception("It is failed to generate the RGB color image due to null data. Please check!");

            if (this.ObjProcessedBmp == null)
                return false;
            else
                return true;
        }


        /// <summary>
        /// Crop takes priority over invert. For either one, the per-band bitmaps are rebuilt and
        /// merged. Without either flag, the method returns the bitmap that Stretch or CombineImage
        /// last stored.
        /// </summary>
        public override Bitmap GetBitmap(ImageProcessingOption myImageProcOption)
        {
            Bitmap bmp = null;
            if (myImageProcOption.BoolDoCrop)                // if the image is cropped
            {
                // Crop stores a non-empty ListProcessedData, so an empty array here means Crop has
                // not produced results yet.
                if (this.ListProcessedData.Length != 0)             // If the cropping is completed already
                {
                    Bitmap objBmpB1 = this._rawImgB1.GetBitmap(myImageProcOption);
                    Bitmap objBmpB2 = this._rawImgB2.GetBitmap(myImageProcOption);
                    Bitmap objBmpB3 = this._rawImgB3.GetBitmap(myImageProcOption);
                    // The merged bitmap uses the crop box size, since each band bitmap holds only
                    // the cropped region.
                    bmp = GetResultsToBitmap(objBmpB1, objBmpB2, objBmpB3
                                                                    , myImageProcOption.CropBox.Width
                                                                    , myImageProcOption.CropBox.Height, 0);
                }
                else
                    throw new Exception("PDS Image Processing library cannot save a null bitmap.");
            }
            else if (myImageProcOption.BoolDoInvert)         // if the image is inverted
            {
                if (this.ListProcessedData.Length != 0)             // If the processing is completed already
                {
                    Bitmap objBmpB1 = this._rawImgB1.GetBitmap(myImageProcOption);
                    Bitmap objBmpB2 = this._rawImgB2.GetBitmap(myImageProcOption);
                    Bitmap objBmpB3 = this._rawImgB3.GetBitmap(myImageProcOption);
                    // Inversion keeps the full image, so the merged size is the original samples
                    // by lines.
                    bmp = GetResultsToBitmap(objBmpB1, objBmpB2, objBmpB3
                                                                    , this.ObjSamples
                                                                    , this.ObjLines, 0);
                }
                else
                    throw new Exception("PDS Image Processing library cannot save a null bitmap.");
            }
            else
            {
                // This is the same object held in ObjProcessedBmp. Dispose on this image also
                // disposes the bitmap returned here.
                bmp = this.ObjProcessedBmp;
            }

            return bmp;
        }

        /// <summary>
        /// Releases the three band images first, then the merged bitmap. Any bitmap returned
        /// earlier from the plain GetBitmap path becomes unusable afterwards.
        /// </summary>
        public override void Dispose()
        {
            if (this._rawImgB1 != null) _rawImgB1.Dispose();
            if (this._rawImgB2 != null) _rawImgB2.Dispose();
            if (this._rawImgB3 != null) _rawImgB3.Dispose();

            if (this.ObjProcessedBmp != null) this.ObjProcessedBmp.Dispose();

        }

        /// <summary>
        /// Stretches each band separately with the same options, using this image's samples and
        /// lines. The three 8-bit results are merged into ObjProcessedBmp. It returns true only
        /// when a bitmap was built, and any exception is reported and turned into a false return.
        /// </summary>
        protected override bool Stretch(ImageProcessingOption myImageProcOption)
        {
            // Set up before the try block so that both the success and the error paths can report
            // through it.
            var reporterEmail = new PDSGeoReporterEmail(
                myImageProcOption.IpNotificationEmailAddressFrom
                , "Stretch"
                , "Strech Multi-Bands Color Image"
                , myImageProcOption.BoolIpNotifyByEmail
                , myImageProcOption.IpNotificationEmailAddressTo
                , myImageProcOption.IpNotificationEmailSmtp
                );
            var _reporter = new PDSGeoReporter("Stretch image  ", " ", null, null, "", reporterEmail);

            try
            {
                byte[] ary_B1 = this._rawImgB1.ImageStrech1Band(ObjSamples, ObjLines, myImageProcOption);
                byte[] ary_B2 = this._rawImgB2.ImageStrech1Band(ObjSamples, ObjLines, myImageProcOption);
                byte[] ary_B3 = this._rawImgB3.ImageStrech1Band(ObjSamples, ObjLines, myImageProcOption);
                // ObjProcessedBmp is replaced on every successful stretch, and the earlier bitmap
                // is not disposed here.
                ObjProcessedBmp = GetResultsToBitmap(ary_B1, ary_B2, ary_B3, ObjSamples, ObjLines);

                if (ObjProcessedBmp != null)
                {
                    // On success, MONITOR prints to the console. A reporter type of 3 closes the
                    // report and finishes the email. Any other type produces no output.
                    if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
                        Console.WriteLine("*** The 3-band color image is finished stretching!");
                    else if (myImageProcOption.ImgProcessReporterType == 3)
                    {
                        _reporter.CommandFinished();
                        reporterEmail.Finish("Completed", _reporter);
                    }
                    return true;
                }

                else
                    return false;

            }

            catch (Exception ex)
            {
                // In the error path the email report is finished whatever the reporter type is,
                // and the exception is not rethrown.
                _reporter.CommandFinishedWError(ex.Message, ex.StackTrace);
                reporterEmail.Finish("Error - " + ex.Message, _reporter);
                return false;

            }
        }


        /// <summary>
        /// Crops each band from its raw string list with the same options. The three results are
        /// joined into one array laid out as all of band 1, then band 2, then band 3. For a 10 by
        /// 10 crop, each band gives 100 entries, so the array holds 300, with band 2 starting at
        /// 100 and band 3 at 200.
        /// </summary>
        protected override bool Crop(ImageProcessingOption myImageProcOption)
        {
            string[] arysB1 = this._rawImgB1.ImageCrop1Band(this._rawImgB1.GetRawList(), myImageProcOption);
            string[] arysB2 = this._rawImgB2.ImageCrop1Band(this._rawImgB2.GetRawList(), myImageProcOption);
            string[] arysB3 = this._rawImgB3.ImageCrop1Band(this._rawImgB3.GetRawList(), myImageProcOption);

            if (arysB1 != null && arysB2 != null && arysB3 != null)
            {
                // The length is sized from band 1, so bands 2 and 3 must crop to the same count or
                // the copies will not fit.
                string[] strsB = new string[arysB1.Length * 3];
                arysB1.CopyTo(strsB, 0);
                arysB2.CopyTo(strsB, arysB1.Length);
                arysB3.CopyTo(strsB, 2 * arysB1.Length);

                // GetBitmap checks that this array is non-empty before it builds a cropped or
                // inverted bitmap.
                this.ListProcessedData = strsB;
                return true;

            }
            else
                return false;
        }


        /// <summary>
        /// Creates band 1 as the single-band class for the pixel type, and records bytes per sample
        /// for the later size check. A type not listed falls back to UINT16 with 2 bytes. OTHER
        /// throws, and every other case returns true.
        /// </summary>
        private bool SetupSingleBand(DataTypes imagePixelType, int nColumns, int nRows, string inLabelPath)
        {
            switch (imagePixelType)
            {
                case DataTypes.BYTE:
                    this._rawImgB1 = new PdsRaw1BandImgByte(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 1;
                    break;
                case DataTypes.UINT16:
                    this._rawImgB1 = new PdsRaw1BandImgUInt16(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 2;
                    break;
                case DataTypes.UINT16LSB:
                    this._rawImgB1 = new PdsRaw1BandImgUInt16LSB(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 2;
                    break;
                case DataTypes.INT16:
                    this._rawImgB1 = new PdsRaw1BandImgInt16(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 2;
                    break;
                case DataTypes.INT16LSB:
                    this._rawImgB1 = new PdsRaw1BandImgInt16LSB(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 2;
                    break;
                case DataTypes.UINT32:
                    this._rawImgB1 = new PdsRaw1BandImgUInt32(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 4;
                    break;
                case DataTypes.UINT32LSB:
                    this._rawImgB1 = new PdsRaw1BandImgUInt32LSB(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 4;
                    break;
                case DataTypes.INT32:
                    this._rawImgB1 = new PdsRaw1BandImgInt32(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 4;
                    break;
                case DataTypes.INT32LSB:
                    this._rawImgB1 = new PdsRaw1BandImgInt32LSB(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 4;
                    break;
                case DataTypes.INT64:
                    this._rawImgB1 = new PdsRaw1BandImgInt64(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 8;
                    break;
                case DataTypes.INT64LSB:
                    this._rawImgB1 = new PdsRaw1BandImgInt64LSB(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 8;
                    break;
                case DataTypes.UINT64:
                    this._rawImgB1 = new PdsRaw1BandImgUInt64(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 8;
                    break;
                case DataTypes.UINT64LSB:
                    this._rawImgB1 = new PdsRaw1BandImgUInt64LSB(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 8;
                    break;
                case DataTypes.FLOAT:
                    this._rawImgB1 = new PdsRaw1BandImgFloat(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 4;
                    break;
                case DataTypes.FLOATPC:
                    this._rawImgB1 = new PdsRaw1BandImgFloatPc(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 4;
                    break;
                case DataTypes.DOUBLE:
                    this._rawImgB1 = new PdsRaw1BandImgDouble(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 8;
                    break;
                case DataTypes.DOUBLEPC:
                    this._rawImgB1 = new PdsRaw1BandImgDoublePc(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 8;
                    break;
                case DataTypes.OTHER:
                    throw new Exception("PDS Image Processing library can not create a 3/4 bands RGB/Alpha image for this type of data. Please check!");
                default:
                    this._rawImgB1 = new PdsRaw1BandImgUInt16(nColumns, nRows, inLabelPath);
                    this.numBytes_perPixel = 2;
                    break;
            }
            return true;
        }

        /// <summary>
        /// Initialize image parameters from the PdsGeoLabel object.
        /// </summary>
        /// <param name="inLabel">A simple PdsGeoLabel including basic members need to process images. </param>
        private void SetupByPdsGeoLabel(PDSGeoLabelSimple inLabel)
        {
            // Reading is deferred, so a label-built image holds no pixels until ReadImg succeeds.
            LoadImg = false;

            if (inLabel == null)
                throw new Exception("PDS Image Processing library does not currently support images without label information.");
            else
            {
                // A label without a band count is treated as one band, which this class then
                // rejects, since only 3 or more bands are accepted.
                if (inLabel.IMAGE_BANDS_INT.HasValue)       // if == 1, means one band image; otherwise is more to be `3, 4, ....
                    _objBands = (int)inLabel.IMAGE_BANDS_INT;
                else                                        // PGM, .tiff image might be 1 band; image to lbl record might not be existed
                    _objBands = 1;                          

                // A label of 4 or more bands is accepted, yet only three bands are ever read and combined.
                if (_objBands >= 3)
                {
                    // These are set only after the band count has passed. A label with fewer than
                    // 3 bands throws before any other field changes.
                    ObjSamples = GetImageSamplesFromPdsGeoLabel(inLabel);
                    ObjLines = GetImageLinesFromPdsGeoLabel(inLabel);
                    _objImgInterleaveType = GetImageInterleaveTypeFromString(inLabel.IMAGE_BAND_STORAGE_TYPE);

                    // A line- or sample-interleaved file would need a different split than the
                    // three contiguous blocks that ReadRawDataFrom1Image expects.
                    if (_objImgInterleaveType != ImageInterleaveTypes.BSQ)
                        throw new System.Exception("PDS Image Processing library does not currently support non-BAND_SEQUENTIAL band_storage Images.");

                    // The sample type is derived from both the bit count and the type string. An
                    // unsupported pair gives OTHER and is rejected here, before SetupSingleBand
                    // would reject it.
                    ObjImgPixelType = GenericImage.GetImageInSampleTypeFromString(inLabel.IMAGE_SAMPLE_BITS, inLabel.IMAGE_SAMPLE_TYPE);
                    if (ObjImgPixelType == DataTypes.OTHER)
                        throw new Exception("PDS Image Processing library does not currently support process of " + inLabel.IMAGE_SAMPLE_BITS + " bit " + inLabel.IMAGE_SAMPLE_TYPE + " Images.");

                    // For a PDS3 label only the first offset is calculated, which sends ReadImg
                    // down the contiguous three-band path.
                    _objOffset = CalculateImageOffset(inLabel);
                    ObjImageFullPath = inLabel.PrivatePathWithFileName;
                    ObjDatasetId = inLabel.DataSetId;
                    ObjInstrumentId = inLabel.INSTRUMENT_HOST_ID;
                }
                else
                    throw new Exception("PDS Image Processing library- PdsRaw4BandImg class does not support fewer than 3 bands. Please check if the number of bands is correct!");
            }
        }

        /// <summary>
        /// PDS4 version of the label setup. It differs in three ways: a missing storage type
        /// defaults to BSQ, up to three offsets are read, and the path is built from a directory
        /// plus the product name.
        /// </summary>
        private void SetupByPds4GeoLabel(PDSGeoLabel4Simple inLabel)
        {
            this.LoadImg = false;

            if (inLabel == null)
                throw new Exception("PDS Image Processing library does not currently support images without label information.");
            else
            {
                // When IMAGE_BANDS_INT is null the count becomes 1 and the 3-band check below
                // throws, so a label without a band count is never accepted.
                if (inLabel.IMAGE_BANDS_INT != null)       // if == 1, means one band image; otherwise is more to be `3, 4, ....
                    _objBands = (int)inLabel.IMAGE_BANDS_INT;
                else   // PGM image does not have IMAGE_BANDS element
                    _objBands = 1;

                if (_objBands >= 3)
                {
                    ObjSamples = GetImageSamplesFromPds4GeoLabel(inLabel);
                    ObjLines = GetImageLinesFromPds4GeoLabel(inLabel);

                    // Inside this branch IMAGE_BANDS_INT is at least 3, so an empty storage type
                    // always becomes BSQ.
                    if (!string.IsNullOrEmpty(inLabel.IMAGE_BAND_STORAGE_TYPE))
                        _objImgInterleaveType = GetImageInterleaveTypeFromString(inLabel.IMAGE_BAND_STORAGE_TYPE);
                    else
                        if (inLabel.IMAGE_BANDS_INT >= 3)
                        _objImgInterleaveType = GenericImage.ImageInterleaveTypes.BSQ;

                    if (_objImgInterleaveType != ImageInterleaveTypes.BSQ)
                        throw new System.Exception("PDS Image Processing library does not currently support non-BAND_SEQUENTIAL band_storage Images.");

                    ObjImgPixelType = GenericImage.GetImageInSampleTypeFromString(inLabel.IMAGE_SAMPLE_BITS, inLabel.IMAGE_SAMPLE_TYPE);
                    if (ObjImgPixelType == DataTypes.OTHER)
                        throw new Exception("PDS Image Processing library does not currently support process of " + inLabel.IMAGE_SAMPLE_BITS + " bit " + inLabel.IMAGE_SAMPLE_TYPE + " Images.");

                    // The out parameters write the band 2 and band 3 offsets straight into the
                    // fields. If both stay zero, ReadImg treats the file as one contiguous block.
                    _objOffset = CalculateImageOffset(inLabel, out this._objOffset2, out this._objOffset3);       // if off_set2 & off_set3 were existed 
                    // The two parts are joined by plain concatenation, so PrivateDirPath has to
                    // include its trailing separator.
                    ObjImageFullPath = inLabel.PrivateDirPath + inLabel.PRODUCT_NAME;
                    ObjDatasetId = inLabel.DataSetId;
                    ObjInstrumentId = inLabel.INSTRUMENT_HOST_ID;
                }
                else
                    throw new Exception("PDS Image Processing library- PdsRaw4BandImg class does not support fewer than 3 bands. Please check if the number of bands is correct!");
            }
        }

        /// <summary>
        /// Band1, band2 and band3 are physically saved side by side of the image file. 
        /// </summary>
        /// <param name="nOffset">Offset value (Band 1 only!!!)</param>
        /// <param name="dataFullPath">Full path of the image file.</param>
        /// <param name="nColumns">Samples</param>
        /// <param name="nRows">Lines</param>
        /// <param name="imagePixelType">Image sample type</param>
        /// <returns></returns>
        private bool ReadRawDataFrom1Image(int nOffset, string dataFullPath, int nColumns, int nRows, DataTypes imagePixelType)
        {
            // Reads all three bands as one block and splits it into thirds: band 1 first, then
            // band 2, then band 3. It returns false when the size check fails or when no data came
            // back.
            bool bGood = false;

            int numBytesAllBands;
            // The computed total serves only as a guard against negative sizes and sizes over
            // int.MaxValue, since ReadBinary is given the dimensions directly.
            if (!TryGetByteCount(nColumns, nRows, 3, out numBytesAllBands))
                return bGood;

            byte[] ary = ReadBinary(nOffset, dataFullPath, nColumns, nRows, 3, imagePixelType);          // 3 bands

            if (ary != null)
            {
                // The block is split by integer division. For 2 by 2 UINT16 data, 24 bytes gives 8
                // per band: band 2 takes bytes 8 to 15 and band 3 takes bytes 16 to 23. Any
                // remainder bytes are dropped.
                int iLength = ary.GetLength(0);
                int iLength_OneBand = iLength / 3;

                // Set up one dataset for each band
                byte[] B1_Dataset = new byte[iLength_OneBand];
                byte[] B2_Dataset = new byte[iLength_OneBand];
                byte[] B3_Dataset = new byte[iLength_OneBand];

                for (int i = 0; i < iLength_OneBand; i++)
                {
                    B1_Dataset[i] = ary[i];
                    B2_Dataset[i] = ary[iLength_OneBand + i];
                    B3_Dataset[i] = ary[2 * iLength_OneBand + i];
                }

                // Set up _imgRawB1, _imgRawB2 and _imgRawB3
                this._rawImgB1.ConvertRawByte(B1_Dataset, nColumns, nRows, 1);
                // Each band parses only its own third, so the bands must already be of the
                // matching pixel class.
                this._rawImgB2.ConvertRawByte(B2_Dataset, nColumns, nRows, 1);
                this._rawImgB3.ConvertRawByte(B3_Dataset, nColumns, nRows, 1);

                // LoadImg turns true only after all three bands have been filled.
                LoadImg = true;
                bGood = true;
            }

            return bGood;
        }

        /// <summary>
        /// Band1, band2 and band3 are physically saved at separate offsets of the image file.
        /// </summary>
        /// <param name="nOffset">Offset value for band 1</param>
        /// <param name="nOffset2">Offset vallue for band 2</param>
        /// <param name="nOffset3">Offset value for band 3</param>
        /// <param name="dataFullPath">Full path of the image file</param>
        /// <param name="nColumns">Samples</param>
        /// <param name="nRows">Lines</param>
        /// <param name="imagePixelType">Image sample type</param>
        /// <returns></returns>
        private bool ReadRawDataFrom1Image(int nOffset, int nOffset2, int nOffset3, string dataFullPath, int nColumns, int nRows, DataTypes imagePixelType)
        {
            // Reads each band from its own offset in the same file. The three parts may be placed
            // anywhere in the file, as long as each one holds a full band.
            bool bGood = false;

            int numBytes;
            // The size is checked for one band, since each read below covers a single band.
            if (!TryGetByteCount(nColumns, nRows, 1, out numBytes))
                return bGood;

            byte[] ary_1 = new byte[numBytes];
            byte[] ary_2 = new byte[numBytes];
            byte[] ary_3 = new byte[numBytes];

            ary_1 = ReadPartialBinary(nOffset, dataFullPath, nColumns, nRows, imagePixelType);      // Offset
            ary_2 = ReadPartialBinary(nOffset2, dataFullPath, nColumns, nRows, imagePixelType);     // Offset 2
            ary_3 = ReadPartialBinary(nOffset3, dataFullPath, nColumns, nRows, imagePixelType);     // Offset 3

            // Each band is given its own slice. The result does not depend on what order the three
            // offsets appear in within the file.
            this._rawImgB1.ConvertRawByte(ary_1, nColumns, nRows, 1);
            this._rawImgB2.ConvertRawByte(ary_2, nColumns, nRows, 1);
            this._rawImgB3.ConvertRawByte(ary_3, nColumns, nRows, 1);

            // After the size check passes this path returns true, whatever the three partial reads
            // return.
            LoadImg = true;
            bGood = true;


            return bGood;
        }

        /// <summary>
        /// Computes columns times rows times bytes per sample times bands in a long, then rejects
        /// anything over int.MaxValue. For example, 1024 by 1024 UINT16 with 3 bands gives
        /// 6,291,456 bytes and passes. 50000 by 50000 with 2 bytes and 1 band gives 5,000,000,000
        /// and fails. Zero dimensions pass with 0 bytes, and negative ones fail.
        /// </summary>
        private bool TryGetByteCount(int nColumns, int nRows, int nBands, out int numBytes)
        {
            numBytes = 0;
            if (nColumns < 0 || nRows < 0)
                return false;

            // The casts to long come before the multiplication, so the product cannot wrap around
            // before it is compared with the limit.
            long total = (long)nColumns * nRows * numBytes_perPixel * nBands;
            if (total > int.MaxValue)
                return false;

            numBytes = (int)total;
            return true;
        }

    }
}
