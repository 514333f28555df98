/*
 * Collects every setting an image processing run reads into one mutable object. It holds which
 * operation runs (stretch, crop, invert or mask), the stretch parameters, the crop box, the
 * no-data and ignore values, the input pixels with their size, and the reporting target.
 * Constructors pick the operation through SetupByOptionType, whose private Setup methods reset the
 * flags for that operation, and then store at most one input array or a Bitmap. The public Set
 * methods refine these settings afterwards, and the percent and gray stretch setters pass through
 * SetStretchType, which fixes the target gray range before the thresholds. Call order matters:
 * QuickSetParOfStretch resets the no-data and ignore settings, and SetOutputFileString builds its
 * suffix from whatever flags are set last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace ip
{
    /// <summary>
    /// Holds the parameters of an image processing run: stretching, cropping, inverting or masking,
    /// together with the input data and the output and reporting settings.
    /// </summary>
    public class ImageProcessingOption
    {
        /// <summary>
        /// _doStretch starts true, and SetupMask never clears it, so a mask option, or an option
        /// type with no Setup method, still has stretch on unless a later call changes it.
        /// </summary>
        private bool _doStretch = true;
        private bool _doCrop;
        private bool _doCropAndStretch;
        private bool _doInvert;
        private bool _addMask;
        private bool _willIgnorePixels;
        private bool _hasNoData;
        private bool _hasInputData;
        private bool _ipNotifyByEmail = false;
        private string _ipNotificationEmailAddressFrom = "imaging@lab.example";
        private string _ipNotificationEmailAddressTo = "imaging@lab.example";
        private string _ipNotificationEmailSmtp = "smtp.lab.example";
        /// <summary>
        /// Stored and returned as is; nothing in this class converts or interprets its unit.
        /// </summary>
        private float _ipReportingInterval = 720f;
        private string _ipReportFileFullPath = "";
        private string _ipOutputFileFullPath;
        private string _imgMaskFile = "";
        /// <summary>
        /// Reporting code: 0 for none, 1 for MONITOR, 2 for TXT and 3 for EMAIL, as mapped in the
        /// ProcessInfoOutputType constructor and in SetParOfEmails. These codes do not match the
        /// numeric values of that enum.
        /// </summary>
        private int _outputProcessInfoType = 0;
        /// <summary>
        /// Drops are fractions of 1, not percentages: the fixed stretch types use 0.02 and 0.05,
        /// and custom values are checked against 1.
        /// </summary>
        private float? _imgDropLowPercent;
        private float? _imgDropHighPercent;
        private double? _imgNoDataValue;
        private double? _imgIgnorePixelValue;
        /// <summary>
        /// These stay null until SetFromMinMaxGray runs, which happens through the LINEARGRAYCUSTOM
        /// stretch type or a direct public call. SetupStretch puts them back to null.
        /// </summary>
        private double? _maxGrayValueStretchFrom;
        private double? _minGrayValueStretchFrom;
        /// <summary>
        /// The target range starts at 0..255, and SetToMinMaxGray restores these defaults before it
        /// applies new values.
        /// </summary>
        private double? _maxGrayValueStretchTo = 255;
        private double? _minGrayValueStretchTo = 0;
        private double? _maskNoDataValue;
        /// <summary>
        /// Breakpoints of the piecewise stretch, set only by SetParOfStretchByPiecewiseLinear. That
        /// method stores the caller's own lists, so later edits to those lists show up here.
        /// </summary>
        private List<double> _inPutGray;
        private List<double> _outPutGray;
        private ImageStretchTypes _imgStretchType;
        private ImageMaskChannelTypes _imgMaskChannel;
        private MaskDataTypes _imgMaskType;
        private ProcessDataTypes _inputDataType;
        /// <summary>
        /// Rectangle is a struct held in a field, so the crop setters can assign its members in
        /// place; the CropBox getter hands out a copy.
        /// </summary>
        private Rectangle _cropBox;
        private byte[] _maskArray;
        /// <summary>
        /// A constructor fills at most one of these arrays, chosen by element type, and ImgDataType
        /// records which one.
        /// </summary>
        private byte[] _inputDataByte;
        private double[] _inputDataDouble;
        private float[] _inputDataFloat;
        private short[] _inputDataInt16;
        private int[] _inputDataInt32;
        private long[] _inputDataInt64;
        private ushort[] _inputDataUInt16;
        private uint[] _inputDataUInt32;
        private ulong[] _inputDataUInt64;
        private Bitmap _inBitmap;
        /// <summary>
        /// The band count and sizes describe the input. The array constructors store them even when
        /// they reject the array itself.
        /// </summary>
        private int _numBands;
        private int _imgSmaples;
        private int _imgLines;

        public int NumBands
        {
            get { return _numBands; }
            set { _numBands = value; }
        }

        public int ImgSmaples
        {
            get { return _imgSmaples; }
            set { _imgSmaples = value; }
        }

        public int ImgLines
        {
            get { return _imgLines; }
            set { _imgLines = value; }
        }

        public double? MaskNoDataValue
        {
            get { return _maskNoDataValue; }
            set { _maskNoDataValue = value; }
        }

        public byte[] MaskArray
        {
            get { return _maskArray; }
            set { _maskArray = value; }
        }

        public byte[] ArrayByte
        {
            get { return _inputDataByte; }
            set { _inputDataByte = value; }
        }

        public double[] ArrayDouble
        {
            get { return _inputDataDouble; }
            set { _inputDataDouble = value; }
        }

        public float[] ArrayFloat
        {
            get { return _inputDataFloat; }
            set { _inputDataFloat = value; }
        }

        public short[] ArrayInt16
        {
            get { return _inputDataInt16; }
            set { _inputDataInt16 = value; }
        }

        public int[] ArrayInt32
        {
            get { return _inputDataInt32; }
            set { _inputDataInt32 = value; }
        }

        public long[] ArrayInt64
        {
            get { return _inputDataInt64; }
            set { _inputDataInt64 = value; }
        }

        public ushort[] ArrayUInt16
        {
            get { return _inputDataUInt16; }
            set { _inputDataUInt16 = value; }
        }

        public uint[] ArrayUInt32
        {
            get { return _inputDataUInt32; }
            set { _inputDataUInt32 = value; }
        }

        public ulong[] ArrayUInt64
        {
            get { return _inputDataUInt64; }
            set { _inputDataUInt64 = value; }
        }

        public Bitmap InBitmap
        {
            get { return _inBitmap; }
            set { _inBitmap = value; }
        }

        public float? ImgDropLowPercent
        {
            get { return _imgDropLowPercent; }
            set { _imgDropLowPercent = value; }
        }

        public float? ImgDropHighPercent
        {
            get { return _imgDropHighPercent; }
            set { _imgDropHighPercent = value; }
        }

        /// <summary>
        /// Read-only: the code is set by the ProcessInfoOutputType constructor, or switched to 3 by
        /// SetParOfEmails.
        /// </summary>
        public int ImgProcessReporterType
        {
            get { return _outputProcessInfoType; }
        }

        public string IpReportFileFullPath
        {
            get { return _ipReportFileFullPath; }
            set { _ipReportFileFullPath = value; }
        }

        public string IpOutputFileFullPath
        {
            get { return _ipOutputFileFullPath; }
            set { _ipOutputFileFullPath = value; }
        }

        public string ImgMaskFile
        {
            get { return _imgMaskFile; }
            set { _imgMaskFile = value; }
        }

        public bool BoolIpNotifyByEmail
        {
            get { return _ipNotifyByEmail; }
            set { _ipNotifyByEmail = value; }
        }

        public string IpNotificationEmailAddressTo
        {
            get { return _ipNotificationEmailAddressTo; }
            set { _ipNotificationEmailAddressTo = value; }
        }

        public string IpNotificationEmailAddressFrom
        {
            get { return _ipNotificationEmailAddressFrom; }
            set { _ipNotificationEmailAddressFrom = value; }
        }

        public string IpNotificationEmailSmtp
        {
            get { return _ipNotificationEmailSmtp; }
            set { _ipNotificationEmailSmtp = value; }
        }

        public float IpReportingInterval
        {
            get { return _ipReportingInterval; }
            set { _ipReportingInterval = value; }
        }

        public List<double> ListInGray
        {
            get { return _inPutGray; }
            set { _inPutGray = value; }
        }

        public List<double> ListoutGray
        {
            get { return _outPutGray; }
            set { _outPutGray = value; }
        }

        /// <summary>
        /// The BoolDoStretch, BoolDoCrop, BoolDoInvert and BoolAddMask flags have no setters. They
        /// change only through the private Setup methods and through SetStretchType, which turns
        /// stretch on.
        /// </summary>
        public bool BoolDoStretch
        {
            get { return _doStretch; }
        }

        public bool BoolDoCrop
        {
            get { return _doCrop; }
        }

        /// <summary>
        /// This is the only operation flag with a public setter. SetParOfStretchByPercentForCrop
        /// reads it to choose between the caller's percents and zero.
        /// </summary>
        public bool BoolDoCropAndStretch
        {
            get { return _doCropAndStretch; }
            set { _doCropAndStretch = value; }
        }

        public bool BoolDoInvert
        {
            get { return _doInvert; }
        }

        public bool BoolAddMask
        {
            get { return _addMask; }
        }

        public bool BoolNoData
        {
            get { return _hasNoData; }
        }

        public bool BoolIgnorePixels
        {
            get { return _willIgnorePixels; }
        }

        public bool BoolHasInputData
        {
            get { return _hasInputData; }
            set { _hasInputData = value; }
        }

        public double? ImgIgnorePixelValue
        {
            get { return _imgIgnorePixelValue; }
        }

        public double? ImgNoDataValue
        {
            get { return _imgNoDataValue; }
        }

        public Rectangle CropBox
        {
            get { return _cropBox; }
        }

        public double? ImgMaxGrayStretchFrom
        {
            get { return _maxGrayValueStretchFrom; }
        }

        public double? ImgMinGrayStretchFrom
        {
            get { return _minGrayValueStretchFrom; }
        }

        public double? ImgMaxGrayStretchTo
        {
            get { return _maxGrayValueStretchTo; }
        }

        public double? ImgMinGrayStretchTo
        {
            get { return _minGrayValueStretchTo; }
        }

        public ImageStretchTypes ImgStretchType
        {
            get { return _imgStretchType; }
            set { _imgStretchType = value; }
        }

        public ImageMaskChannelTypes ImgMaskChannel
        {
            get { return _imgMaskChannel; }
            set { _imgMaskChannel = value; }
        }

        public MaskDataTypes ImgMaskType
        {
            get { return _imgMaskType; }
            set { _imgMaskType = value; }
        }

        public ProcessDataTypes ImgDataType
        {
            get { return _inputDataType; }
            set { _inputDataType = value; }
        }

        /// <summary>
        /// The default constructor sets up a linear stretch.
        /// </summary>
        public ImageProcessingOption()
        {
            // The field initializers already match most of what SetupStretch sets. This call also
            // sets the stretch type to LINEAR instead of the enum default NONE.
            SetupStretch();
        }

        public ImageProcessingOption(ImageProcessingOptionTypes inProcessingOptionType)
        {
            // Code 0 is the same value that the NONE output type maps to.
            _outputProcessInfoType = 0;
            // For ImageProcessingOptionTypes.NONE no Setup method runs, so the field defaults
            // stay: stretch on, stretch type NONE, and SetOutputFileString returns _no_stretch.
            SetupByOptionType(inProcessingOptionType);
        }

        public ImageProcessingOption(ImageProcessingOptionTypes inProcessingOptionType, Bitmap inputBitMap)
        {
            _outputProcessInfoType = 0;
            SetupByOptionType(inProcessingOptionType);
            // Three bands are set for any Bitmap, even a null one. With a null Bitmap nothing else
            // is stored, and ImgDataType keeps its default, BYTE.
            _numBands = 3;
            if (inputBitMap != null)
            {
                _imgLines = inputBitMap.Height;
                _imgSmaples = inputBitMap.Width;
                // Only this constructor marks input as present. The array constructors leave
                // _hasInputData false unless BoolHasInputData is set.
                _hasInputData = true;
                _inBitmap = inputBitMap;
                _inputDataType = ProcessDataTypes.BITMAP;
            }
        }

        public ImageProcessingOption(ImageProcessingOptionTypes inProcessingOptionType, byte[] inputData, int numBands, int numSmaples, int numLines)
        {
            _outputProcessInfoType = 0;
            SetupByOptionType(inProcessingOptionType);
            // Sizes are stored before the data check, so a rejected array still leaves its sizes
            // behind.
            SetImgPars(numBands, numSmaples, numLines);
            // Only single-band arrays are kept. With a null array or numBands of 3, the array
            // field stays null and ImgDataType stays BYTE.
            if (inputData != null && numBands == 1)
            {
                // The array reference is assigned, so this option and the caller share the same
                // array.
                _inputDataByte = inputData;
                _inputDataType = ProcessDataTypes.BYTE;
            }
        }

        /// <summary>
        /// Each array constructor follows the byte version: the sizes are always stored, and the
        /// array is kept only for a single band.
        /// </summary>
        public ImageProcessingOption(ImageProcessingOptionTypes inProcessingOptionType, double[] inputData, int numBands, int numSmaples, int numLines)
        {
            _outputProcessInfoType = 0;
            SetupByOptionType(inProcessingOptionType);
            SetImgPars(numBands, numSmaples, numLines);
            if (inputData != null && numBands == 1)
            {
                _inputDataDouble = inputData;
                _inputDataType = ProcessDataTypes.DOUBLE;
            }
        }

        public ImageProcessingOption(ImageProcessingOptionTypes inProcessingOptionType, float[] inputData, int numBands, int numSmaples, int numLines)
        {
            _outputProcessInfoType = 0;
            SetupByOptionType(inProcessingOptionType);
            SetImgPars(numBands, numSmaples, numLines);
            if (inputData != null && numBands == 1)
            {
                _inputDataFloat = inputData;
                _inputDataType = ProcessDataTypes.FLOAT;
            }
        }

        public ImageProcessingOption(ImageProcessingOptionTypes inProcessingOptionType, short[] inputData, int numBands, int numSmaples, int numLines)
        {
            _outputProcessInfoType = 0;
            SetupByOptionType(inProcessingOptionType);
            SetImgPars(numBands, numSmaples, numLines);
            if (inputData != null && numBands == 1)
            {
                _inputDataInt16 = inputData;
                _inputDataType = ProcessDataTypes.Int16;
            }
        }

        public ImageProcessingOption(ImageProcessingOptionTypes inProcessingOptionType, int[] inputData, int numBands, int numSmaples, int numLines)
        {
            _outputProcessInfoType = 0;
            SetupByOptionType(inProcessingOptionType);
            SetImgPars(numBands, numSmaples, numLines);
            if (inputData != null && numBands == 1)
            {
                _inputDataInt32 = inputData;
                _inputDataType = ProcessDataTypes.Int32;
            }
        }

        public ImageProcessingOption(ImageProcessingOptionTypes inProcessingOptionType, ushort[] inputData, int numBands, int numSmaples, int numLines)
        {
            _outputProcessInfoType = 0;
            SetupByOptionType(inProcessingOptionType);
            SetImgPars(numBands, numSmaples, numLines);
            if (inputData != null && numBands == 1)
            {
                _inputDataUInt16 = inputData;
                _inputDataType = ProcessDataTypes.UInt16;
            }
        }

        public ImageProcessingOption(ImageProcessingOptionTypes inProcessingOptionType, uint[] inputData, int numBands, int numSmaples, int numLines)
        {
            _outputProcessInfoType = 0;
            SetupByOptionType(inProcessingOptionType);
            SetImgPars(numBands, numSmaples, numLines);
            if (inputData != null && numBands == 1)
            {
                _inputDataUInt32 = inputData;
                _inputDataType = ProcessDataTypes.UInt32;
            }
        }

        /// <summary>
        /// This constructor takes only the reporting target; input data and sizes stay at their
        /// defaults.
        /// </summary>
        public ImageProcessingOption(ImageProcessingOptionTypes inProcessingOptionType, ProcessInfoOutputType outputType)
        {
            // EMAIL (enum value 2) becomes code 3 and TXT (enum value 3) becomes code 2, so
            // casting the enum does not give the stored code.
            switch (outputType)
            {
                case ProcessInfoOutputType.MONITOR:
                    _outputProcessInfoType = 1;
                    break;
                case ProcessInfoOutputType.TXT:
                    _outputProcessInfoType = 2;
                    break;
                case ProcessInfoOutputType.EMAIL:
                    _outputProcessInfoType = 3;
                    break;
                default:
                    _outputProcessInfoType = 0;
                    break;
            }
            // None of the Setup methods touch _outputProcessInfoType, so running setup after the
            // switch leaves the code as mapped.
            SetupByOptionType(inProcessingOptionType);
        }

        /// <summary>
        /// Each option type picks one Setup method. NONE and any other value fall through and leave
        /// the earlier state untouched.
        /// </summary>
        private void SetupByOptionType(ImageProcessingOptionTypes inProcessingOptionType)
        {
            switch (inProcessingOptionType)
            {
                case ImageProcessingOptionTypes.STRETCH:
                    SetupStretch();
                    break;
                case ImageProcessingOptionTypes.CROP:
                    SetupCrop();
                    break;
                case ImageProcessingOptionTypes.INVERT:
                    SetupInvert();
                    break;
                case ImageProcessingOptionTypes.ADDMASK:
                    SetupMask();
                    break;
            }
        }

        private void SetImgPars(int numBands, int numSmaples, int numLines)
        {
            _numBands = numBands;
            _imgLines = numLines;
            _imgSmaples = numSmaples;
        }

        /// <summary>
        /// Path.Combine joins the folder and the file name; a rooted file0 replaces path0.
        /// </summary>
        public void SetReportFileWithFullPath(string path0, string file0)
        {
            _ipReportFileFullPath = Path.Combine(path0, file0);
        }

        public void SetOutputFileWithFullPath(string path0, string file0)
        {
            _ipOutputFileFullPath = Path.Combine(path0, file0);
        }

        /// <summary>
        /// Passing true switches the reporting code to 3, the email code. Passing false leaves the
        /// existing code and only stores the flag and the settings.
        /// </summary>
        public void SetParOfEmails(bool notifyByEmail, string notificationEmailAddressFrom, string notificationEmailAddressTo, string notificationEmailSmtp, float reportingInterval)
        {
            if (notifyByEmail)
                _outputProcessInfoType = 3;
            _ipNotifyByEmail = notifyByEmail;
            _ipNotificationEmailAddressFrom = notificationEmailAddressFrom;
            _ipNotificationEmailAddressTo = notificationEmailAddressTo;
            _ipNotificationEmailSmtp = notificationEmailSmtp;
            _ipReportingInterval = reportingInterval;
        }

        /// <summary>
        /// Resets to the plain linear stretch first, which also clears the crop, invert, no-data
        /// and ignore settings. Call it before SetNoData or SetIgnoreBackgroundPixels, or those
        /// settings are lost.
        /// </summary>
        public void QuickSetParOfStretch(ImageStretchTypes stretchType)
        {
            SetupStretch();
            // The two custom types need thresholds that this method cannot take. The check comes
            // after SetupStretch, so a throw still leaves the options reset to a linear stretch.
            if (stretchType == ImageStretchTypes.LINEARGRAYCUSTOM || stretchType == ImageStretchTypes.LINEARPERCENTCUSTOM)
                throw new Exception("There is not enough parameters to construct the class!");
            // Percents and source values are null and the target is 0..255. For LINEAR2PERCENT
            // this gives drops of 0.02 on each side; for LINEAR both drops are zero.
            SetStretchType(stretchType, null, null, null, null, 0, 255);
        }

        /// <summary>
        /// byteTypes is matched without case, so "Byte" or "FLOAT" work. Null or any other text
        /// gives NA.
        /// </summary>
        public void SetParOfInputMask(string path, string fileName, string byteTypes, double? maskNodata)
        {
            _imgMaskFile = Path.Combine(path, fileName);
            switch ((byteTypes ?? string.Empty).ToLowerInvariant())
            {
                case "byte":
                    _imgMaskType = MaskDataTypes.BYTE;
                    break;
                case "float":
                    _imgMaskType = MaskDataTypes.FLOAT;
                    break;
                default:
                    _imgMaskType = MaskDataTypes.NA;
                    break;
            }
            _maskNoDataValue = maskNodata;
        }

        /// <summary>
        /// Passes no source gray values. Only LINEARPERCENTCUSTOM reads the percents;
        /// LINEAR2PERCENT and LINEAR5PERCENT use their fixed fractions.
        /// </summary>
        public void SetParOfStretchByPercent(ImageStretchTypes stretchType, float? lowerPercent, float? upperPercent, double? toMinG, double? toMaxG)
        {
            SetStretchType(stretchType, lowerPercent, upperPercent, null, null, toMinG, toMaxG);
        }

        /// <summary>
        /// toMinG and toMaxG are not read, because both branches target 0..255.
        /// </summary>
        public void SetParOfStretchByPercentForCrop(ImageStretchTypes stretchType, float? lowerPercent, float? upperPercent, double? toMinG, double? toMaxG)
        {
            // After a CROP setup this branch runs, and SetStretchType turns _doStretch on, so
            // SetOutputFileString returns _cropped_linear_stretch. The percents are then written
            // directly, so LINEAR2PERCENT with 0.1 and 0.1 ends with drops of 0.1, not 0.02.
            if (_doCropAndStretch)
            {
                SetParOfStretchByPercent(stretchType, lowerPercent, upperPercent, 0, 255);
                _imgDropLowPercent = lowerPercent;
                _imgDropHighPercent = upperPercent;
            }
            else
            {
                // Without the crop-and-stretch flag, both drops end at zero whatever percents were
                // passed, overwriting even the fixed 0.02 or 0.05.
                SetParOfStretchByPercent(stretchType, 0f, 0f, 0, 255);
                _imgDropLowPercent = 0f;
                _imgDropHighPercent = 0f;
            }
        }

        /// <summary>
        /// The source and target ranges go through SetFromMinMaxGray and SetToMinMaxGray. The drop
        /// percents keep their earlier values.
        /// </summary>
        public void SetParOfStretchByGrayValue(double? fromMinG, double? fromMaxG, double? toMinG, double? toMaxG)
        {
            SetStretchType(ImageStretchTypes.LINEARGRAYCUSTOM, null, null, fromMinG, fromMaxG, toMinG, toMaxG);
        }

        /// <summary>
        /// Null lists throw NullReferenceException at the Count reads. Empty or single-point lists
        /// pass, since the loop runs count minus one times.
        /// </summary>
        public void SetParOfStretchByPiecewiseLinear(List<double> inArray, List<double> outArray)
        {
            int inCount = inArray.Count;
            int outCount = outArray.Count;
            // The two lists must pair up point by point.
            if (inCount != outCount)
                throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of invalid number of input parameters.");
            // Each list must strictly increase. In {0, 100, 255} with out {0, 200, 255} passes,
            // while in {0, 100, 100} throws at i = 1.
            for (int i = 0; i < inCount - 1; i++)
            {
                if (inArray[i] >= inArray[i + 1])
                    throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of invalid value of input parameters.");
                if (outArray[i] >= outArray[i + 1])
                    throw new Exception("PDS Image Processing library failed the piecewise linear stretch process because of invalid value of input parameters.");
            }
            // This path does not go through SetStretchType, so _doStretch, the target range and
            // the drop percents keep their earlier values.
            _inPutGray = inArray;
            _outPutGray = outArray;
            _imgStretchType = ImageStretchTypes.PIECEWISELINEAR;
        }

        /// <summary>
        /// Width and height are differences of the corners: (10, 20) and (110, 70) give a 100 by 50
        /// box whose Right is 110. Reversed corners give a negative width or height, stored as
        /// computed.
        /// </summary>
        public void SetCropExtentBy2P(int ulx, int uly, int lrx, int lry)
        {
            _cropBox.X = ulx;
            _cropBox.Y = uly;
            _cropBox.Width = lrx - ulx;
            _cropBox.Height = lry - uly;
        }

        /// <summary>
        /// Builds the same box from the upper-left corner and a size, stored as given.
        /// </summary>
        public void SetCropExtentBy1P(int ulx, int uly, int width, int height)
        {
            _cropBox.X = ulx;
            _cropBox.Y = uly;
            _cropBox.Width = width;
            _cropBox.Height = height;
        }

        /// <summary>
        /// A null argument is ignored, so it cannot switch ignoring off. Only the Setup methods,
        /// reached through the constructors or QuickSetParOfStretch, clear the flag and the value.
        /// </summary>
        public void SetIgnoreBackgroundPixels(double? ignoredGrayValue)
        {
            if (ignoredGrayValue.HasValue)
            {
                _imgIgnorePixelValue = ignoredGrayValue;
                _willIgnorePixels = true;
            }
        }

        /// <summary>
        /// Same rule as SetIgnoreBackgroundPixels: null leaves the earlier value and flag in place.
        /// </summary>
        public void SetNoData(double? noDataValue)
        {
            if (noDataValue.HasValue)
            {
                _imgNoDataValue = noDataValue;
                _hasNoData = true;
            }
        }

        /// <summary>
        /// Returns the suffix of the output file name that describes the processing.
        /// </summary>
        public string SetOutputFileString()
        {
            // The first matching branch wins, in this order: stretch without crop, invert, crop
            // only, crop with stretch. When none match, the suffix is empty.
            string suffix = "";
            // A STRETCH option with LINEAR5PERCENT gives _linear5. An ADDMASK option keeps
            // _doStretch true, so it gets the suffix of its stretch type, _no_stretch if none was
            // set.
            if (_doStretch && !_doCrop)
            {
                string stretchSuffix = "";
                if (_imgStretchType == ImageStretchTypes.LINEAR)
                    stretchSuffix = "_linear0";
                else if (_imgStretchType == ImageStretchTypes.LINEAR2PERCENT)
                    stretchSuffix = "_linear2";
                else if (_imgStretchType == ImageStretchTypes.LINEAR5PERCENT)
                    stretchSuffix = "_linear5";
                else if (_imgStretchType == ImageStretchTypes.LINEARPERCENTCUSTOM)
                    stretchSuffix = "_linearP";
                else if (_imgStretchType == ImageStretchTypes.LINEARGRAYCUSTOM)
                    stretchSuffix = "_linearG";
                else if (_imgStretchType == ImageStretchTypes.PIECEWISELINEAR)
                    stretchSuffix = "_linearPWL";
                else if (_imgStretchType == ImageStretchTypes.NONE)
                    stretchSuffix = "_no_stretch";
                suffix = stretchSuffix;
            }
            else if (_doInvert)
                suffix = "_inverted";
            else if (_doCrop && !_doStretch)
                suffix = "_cropped_no_stretch";
            else if (_doCropAndStretch)
                suffix = "_cropped_linear_stretch";
            return suffix;
        }

        /// <summary>
        /// Resets every stretch, no-data and ignore setting to a full-range linear stretch;
        /// _addMask and the piecewise lists keep their values.
        /// </summary>
        private void SetupStretch()
        {
            _imgDropLowPercent = 0f;
            _imgDropHighPercent = 0f;
            _imgStretchType = ImageStretchTypes.LINEAR;
            _doStretch = true;
            _doCrop = false;
            _doCropAndStretch = false;
            _doInvert = false;
            _willIgnorePixels = false;
            _hasNoData = false;
            _maxGrayValueStretchFrom = null;
            _minGrayValueStretchFrom = null;
            _maxGrayValueStretchTo = 255;
            _minGrayValueStretchTo = 0;
            _imgNoDataValue = null;
            _imgIgnorePixelValue = null;
        }

        /// <summary>
        /// Sets both crop flags and clears stretch, so SetOutputFileString gives
        /// _cropped_no_stretch until a stretch setter turns _doStretch on. The stretch type and
        /// ranges are left alone.
        /// </summary>
        private void SetupCrop()
        {
            _doStretch = false;
            _doCrop = true;
            _doCropAndStretch = true;
            _doInvert = false;
            _addMask = false;
            _willIgnorePixels = false;
            _hasNoData = false;
            _imgNoDataValue = null;
            _imgIgnorePixelValue = null;
        }

        /// <summary>
        /// Clears every other operation flag; the stretch type and ranges keep their current
        /// values.
        /// </summary>
        private void SetupInvert()
        {
            _doStretch = false;
            _doCrop = false;
            _doCropAndStretch = false;
            _doInvert = true;
            _addMask = false;
            _willIgnorePixels = false;
            _hasNoData = false;
            _imgNoDataValue = null;
            _imgIgnorePixelValue = null;
        }

        /// <summary>
        /// Unlike the other setups, this leaves _doStretch alone, so a mask option also keeps the
        /// stretch flag, which is true by default.
        /// </summary>
        private void SetupMask()
        {
            _doCrop = false;
            _doCropAndStretch = false;
            _doInvert = false;
            _addMask = true;
            _willIgnorePixels = false;
            _hasNoData = false;
            _imgNoDataValue = null;
            _imgIgnorePixelValue = null;
        }

        /// <summary>
        /// Matching ignores case and accepts either order of a two-letter pair, so "gb" and "BG"
        /// both give BG. Unknown text leaves the previous channel (R by default), and a null string
        /// throws at ToUpper.
        /// </summary>
        public void SetupMask(string strChannel)
        {
            string channel = strChannel.ToUpper();
            if (channel == "R")
                _imgMaskChannel = ImageMaskChannelTypes.R;
            else if (channel == "G")
                _imgMaskChannel = ImageMaskChannelTypes.G;
            else if (channel == "B")
                _imgMaskChannel = ImageMaskChannelTypes.B;
            else if (channel == "BG" || channel == "GB")
                _imgMaskChannel = ImageMaskChannelTypes.BG;
            else if (channel == "BR" || channel == "RB")
                _imgMaskChannel = ImageMaskChannelTypes.BR;
            else if (channel == "RG" || channel == "GR")
                _imgMaskChannel = ImageMaskChannelTypes.RG;
            else if (channel == "ALL" || channel == "A")
                _imgMaskChannel = ImageMaskChannelTypes.ALL;
        }

        /// <summary>
        /// Starts from 0..255 and overrides only what is given; (10, null) gives 10..255. Equal
        /// values are allowed here, while the target range needs its minimum strictly below its
        /// maximum.
        /// </summary>
        public void SetFromMinMaxGray(double? fromMinG, double? fromMaxG)
        {
            _minGrayValueStretchFrom = 0;
            _maxGrayValueStretchFrom = 255;
            if (fromMinG.HasValue && fromMaxG.HasValue)
            {
                if (fromMinG <= fromMaxG)
                {
                    _minGrayValueStretchFrom = fromMinG;
                    _maxGrayValueStretchFrom = fromMaxG;
                }
                else
                    throw new Exception("The minimum gray value to be stretched from must be smaller than or equal to the maximum gray value.");
            }
            else if (fromMinG.HasValue)
                _minGrayValueStretchFrom = fromMinG;
            else if (fromMaxG.HasValue)
                _maxGrayValueStretchFrom = fromMaxG;
        }

        /// <summary>
        /// Same shape as SetFromMinMaxGray but strict: (0, 0) throws, and (null, 200) gives 0..200.
        /// </summary>
        private void SetToMinMaxGray(double? toMinG, double? toMaxG)
        {
            _minGrayValueStretchTo = 0;
            _maxGrayValueStretchTo = 255;
            if (toMinG.HasValue && toMaxG.HasValue)
            {
                if (toMinG < toMaxG)
                {
                    _minGrayValueStretchTo = toMinG;
                    _maxGrayValueStretchTo = toMaxG;
                }
                else
                    throw new Exception("The minimum gray value to be stretched to must be smaller than the maximum gray value.");
            }
            else if (toMinG.HasValue)
                _minGrayValueStretchTo = toMinG;
            else if (toMaxG.HasValue)
                _maxGrayValueStretchTo = toMaxG;
        }

        /// <summary>
        /// The fixed percent types ignore the arguments, LINEAR and NONE end with both drops at
        /// zero, and the gray and piecewise types throw.
        /// </summary>
        private void SetDropPercentThresh(float? lowerPercent, float? upperPercent)
        {
            _imgDropLowPercent = 0f;
            _imgDropHighPercent = 0f;
            if (_imgStretchType == ImageStretchTypes.LINEAR2PERCENT)
            {
                _imgDropLowPercent = 0.02f;
                _imgDropHighPercent = 0.02f;
            }
            else if (_imgStretchType == ImageStretchTypes.LINEAR5PERCENT)
            {
                _imgDropLowPercent = 0.05f;
                _imgDropHighPercent = 0.05f;
            }
            else
            {
                if (_imgStretchType == ImageStretchTypes.LINEARGRAYCUSTOM)
                    throw new Exception("This is not the right method to set the threshold for linear stretching by min&max gray values.");
                if (_imgStretchType == ImageStretchTypes.PIECEWISELINEAR)
                    throw new Exception("This is not the right method to set the threshold for piecewise linear stretch.");
                if (_imgStretchType == ImageStretchTypes.LINEARPERCENTCUSTOM)
                {
                    // With both values given they are checked together. A single value is stored
                    // without that check, and the other side stays zero.
                    if (lowerPercent.HasValue && upperPercent.HasValue)
                    {
                        // Together the two drops must stay below the whole: 0.1 and 0.85 pass
                        // because 0.1 < 0.15, while 0.2 and 0.85 throw.
                        if (lowerPercent < 1 - upperPercent)
                        {
                            _imgDropLowPercent = lowerPercent;
                            _imgDropHighPercent = upperPercent;
                        }
                        else
                            throw new Exception("The percentage value is invalid. Please check the numbers!");
                    }
                    else if (lowerPercent.HasValue)
                        _imgDropLowPercent = lowerPercent;
                    else if (upperPercent.HasValue)
                        _imgDropHighPercent = upperPercent;
                }
            }
        }

        /// <summary>
        /// Every percent and gray stretch setter ends here. It turns stretch on, records the type,
        /// sets the target range, then applies the thresholds for that type.
        /// </summary>
        private void SetStretchType(ImageStretchTypes myStretchType, float? lowerPercent, float? upperPercent, double? fromMinG, double? fromMaxG, double? toMinG, double? toMaxG)
        {
            _doStretch = true;
            _imgStretchType = myStretchType;
            // Runs before the switch, so an invalid target range throws before any threshold
            // changes, but after the type and the stretch flag are already set.
            SetToMinMaxGray(toMinG, toMaxG);
            switch (myStretchType)
            {
                case ImageStretchTypes.LINEAR2PERCENT:
                    SetDropPercentThresh(0.02f, 0.02f);
                    break;
                case ImageStretchTypes.LINEAR5PERCENT:
                    SetDropPercentThresh(0.05f, 0.05f);
                    break;
                case ImageStretchTypes.LINEARPERCENTCUSTOM:
                    SetStretchByPercentThresh(lowerPercent, upperPercent, toMinG, toMaxG);
                    break;
                case ImageStretchTypes.LINEARGRAYCUSTOM:
                    SetStretchByGrayThresh(fromMinG, fromMaxG, toMinG, toMaxG);
                    break;
                case ImageStretchTypes.PIECEWISELINEAR:
                    SetParofPieceWiseStretch();
                    break;
                default:
                    // LINEAR, NONE and any other type reset both drops to zero; for these types
                    // the arguments are not read.
                    SetDropPercentThresh(0f, 0f);
                    break;
            }
        }

        private void SetParofPieceWiseStretch()
        {
        }

        private void SetStretchByPercentThresh(float? lowerPercent, float? upperPercent, double? toMinG, double? toMaxG)
        {
            SetToMinMaxGray(toMinG, toMaxG);
            SetDropPercentThresh(lowerPercent, upperPercent);
        }

        private void SetStretchByGrayThresh(double? fromMinG, double? fromMaxG, double? toMinG, double? toMaxG)
        {
            // The only caller, SetStretchType's LINEARGRAYCUSTOM case, has already recorded that
            // type, so the guard passes there.
            if (_imgStretchType != ImageStretchTypes.LINEARGRAYCUSTOM)
                throw new Exception("This is not the right method to set the threshold for linear stretching by min&max gray values.");
            SetFromMinMaxGray(fromMinG, fromMaxG);
            SetToMinMaxGray(toMinG, toMaxG);
        }

        /// <summary>
        /// Band choices for a mask; SetupMask(string) maps both orders of a two-letter pair onto
        /// one member.
        /// </summary>
        public enum ImageMaskChannelTypes
        {
            R = 0,
            G = 1,
            B = 2,
            BG = 3,
            BR = 4,
            RG = 5,
            ALL = 6,
        }

        /// <summary>
        /// NONE has no case in SetupByOptionType, so it keeps the field defaults.
        /// </summary>
        public enum ImageProcessingOptionTypes
        {
            STRETCH = 0,
            CROP = 1,
            INVERT = 2,
            ADDMASK = 3,
            NONE = 4,
        }

        /// <summary>
        /// NONE is 0, the value _imgStretchType holds before any setup sets a type.
        /// </summary>
        public enum ImageStretchTypes
        {
            NONE = 0,
            LINEAR = 1,
            LINEAR2PERCENT = 2,
            LINEAR5PERCENT = 3,
            LINEARPERCENTCUSTOM = 4,
            LINEARGRAYCUSTOM = 5,
            PIECEWISELINEAR = 6,
        }

        public enum MaskDataTypes
        {
            BYTE = 0,
            FLOAT = 1,
            NA = 2,
        }

        /// <summary>
        /// BYTE is 0, so ImgDataType reads BYTE when no constructor stored input. DOUBLEPC, FLOATPC
        /// and NA are never assigned in this class.
        /// </summary>
        public enum ProcessDataTypes
        {
            BYTE = 0,
            FLOAT = 1,
            DOUBLE = 2,
            Int16 = 3,
            Int32 = 4,
            UInt16 = 5,
            UInt32 = 6,
            DOUBLEPC = 7,
            FLOATPC = 8,
            BITMAP = 9,
            NA = 10,
        }

        /// <summary>
        /// These numeric values are not the codes stored in _outputProcessInfoType; the
        /// ProcessInfoOutputType constructor does the mapping.
        /// </summary>
        public enum ProcessInfoOutputType
        {
            NONE = 0,
            MONITOR = 1,
            EMAIL = 2,
            TXT = 3,
        }
    }
}
