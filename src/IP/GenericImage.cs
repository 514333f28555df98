using PDS.Geo.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace ip
{
    /// <summary>
    /// The base class of an image. 
    /// Defines methods and members that can be used by the derived classes.
    /// </summary>
    [Serializable]
    public abstract class GenericImage : IDisposable
    {


        /// <summary>
        /// Defines the sample (data) types a Generic Image can accept.
        /// </summary>
        public enum DataTypes
        {
            /// <summary>
            /// Unsigned integer, 8 bits. (Also known as:
            /// UINT8, 
            /// Line Prefix - MAC_INTEGER, SUN_INTEGER, UNSIGNED_INTEGER, 
            /// PDS Lablel - UNSIGNED_INTEGER, MAC_UNSIGNED_INTEGER, SUN_UNSIGNED_INTEGER, (can appear in PDS V2 and V3 labels)
            /// 8-bit unsigned integer
            /// ) 
            /// </summary>
            BYTE, // 8bits
            /// <summary>
            /// Unsigned 16-bit integer. (Also known as:
            /// UINT16, 
            /// Line Prefix - SUN_UNSIGNED_INTEGER, MAC_UNSIGNED_INTEGER,
            /// PDS Label - SUN_UNSIGNED_INTEGER, MAC_UNSIGNED_INTEGER,
            /// IMAGE_2 MAC_UNSIGNED_INTEGER (BIG-ENDIAN), 
            /// IMAGE_2_LUN_(ACTUAL-BYTE-ORDER) MSB_UNSIGNED_INTEGER,
            /// IMAGE_2_DUN_LSB MSB_UNSIGNED_INTEGER,
            /// IMAGE_2_DUN_MSB LSB_UNSIGNED_INTEGER,)
            /// </summary>
            UINT16, 
            /// <summary>
            /// Signed 16 bits integer. (Also known as:
            /// INT16,
            /// Line Prefix - MAC_INTEGER, SUM_INTEGER, (INTEGER ...)
            /// PDS Label - MSB_INTEGER
            /// 16-bit signed integer
            /// )
            /// </summary>
            INT16,
            /// <summary>
            /// Unsigned 32-bit integer. (Also known as:
            /// UINT32
            /// Line Prefix - MAC_UNSIGNED_INTEGER
            /// PDS Label - MSB_UNSIGNED_INTEGER)
            /// </summary>
            UINT32,
            /// <summary>
            /// Integer (with sign), 32 bits. (Also known as:
            /// INT32,
            /// PDS Label - MSB_INTEGER
            /// 32-bit signed integer
            /// )
            /// </summary>
            INT32, // 32-int 
            /// <summary>
            /// Unsigned 64-bit integer. (Also known as:
            /// UINT64
            /// )
            /// </summary>
            UINT64,
            /// <summary>
            /// Integer (with sign), 64 bits. (Also known as:
            /// INT64,
            /// PDS Label - SignedMSB8
            /// 64-bit signed integer
            /// )
            /// </summary>
            INT64,
            /// <summary>
            /// floating point, 32 bits. (Also known as:
            /// REAL,
            /// VAX_REAL, 
            /// Line Prefix - SUN_REAL
            /// PDS Label - FLOAT, IEEE_REAL, MAC_REAL, REAL, IEEE754MSBSingle
            /// floating point, single precision.
            /// )
            /// </summary>
            FLOAT, 
            /// <summary>
            /// floating point, 32 bits, little-endian ordering. (Also known as:
            /// PC_REAL,
            /// PDS Label - IEEE754LSBSingle)
            /// </summary>
            FLOATPC, 
            /// <summary>
            /// floating point, 64 bits. (Also known as:
            /// PDS Label - IEEE754MSBDouble,) 
            /// </summary>
            DOUBLE, 
            /// <summary>
            /// floating point, 64 bits, little endian. (Also known as:
            /// PDS Label - IEEE754LSBDouble) 
            /// </summary>
            DOUBLEPC, 
            /// <summary>
            /// Unsigned 16-bit integer, least significant byte first. (Also known as:
            /// PDS Label - UnsignedLSB2, LSB_INTEGER,)
            /// </summary>
            UINT16LSB, 
            /// <summary>
            /// Integer (with sign), 16 bits, least significant byte first. (Also known as:
            /// PDS Label - SignedLSB2) 
            /// </summary>
            INT16LSB,
            /// <summary>
            /// Unsigned 32-bit integer, least significant byte first. (Also known as:
            /// PDS Label - UnsignedLSB4)
            /// </summary>
            UINT32LSB,
            /// <summary>
            /// Integer (with sign), 32 bits, least significant byte first. (Also known as:
            /// PDS Label - SignedLSB4) 
            /// </summary>
            INT32LSB, 
            /// <summary>
            /// Unsigned 64-bit integer, least significant byte first. (Also known as:
            /// PDS Label - UnsignedLSB8)
            /// </summary>
            UINT64LSB,
            /// <summary>
            /// Integer (with sign), 64 bits, least significant byte first. (Also known as:
            /// PDS Label - SignedLSB8)
            /// </summary>
            INT64LSB, 
            /// <summary>
            /// None of the above are supported.
            /// </summary>
            OTHER,
        }

        /// <summary>
        /// An enum that defines the mapping from X/Y/Z axis to the image axes (B - band, S - sample, L - line)
        /// </summary>
        public enum ImageInterleaveTypes
        {
            /// <summary>
            /// X:B;Y:S;Z:L, also known as Band Sequential
            /// </summary>
            BSQ,
            /// <summary>
            /// X:S;Y:B;Z:L, also known as Line Interleaved
            /// </summary>
            BIL,
            /// <summary>
            /// X:S;Y:L;Z:B, also known as Sample Interleaved
            /// </summary>
            BIP,
            /// <summary>
            /// x:X;Y:Y;Z:Z, means the axes in the PDS Label are the same as the image axes (B - band, S - sample, L - line). This is the default value.
            /// </summary>
            NONE
        }

        // Protected Member  ---------------------
        /// <summary>
        /// A protected member that stores the raw data of the first band
        /// </summary>
        protected PdsRaw1BandImg _rawImgB1;
        /// <summary>
        /// A protected member that stores the raw data of the second band
        /// </summary>
        protected PdsRaw1BandImg _rawImgB2;
        /// <summary>
        /// A protected member that stores the raw data of the third band
        /// </summary>
        protected PdsRaw1BandImg _rawImgB3;
        /// <summary>
        /// An internal flag that indicates if the immage is loaded
        /// </summary>
        protected bool LoadImg = false;
        /// <summary>
        /// A protected member that stores the number of image samples (columns) 
        /// </summary>
        protected int ObjSamples;
        /// <summary>
        /// A protected member that stores the number of image lines (rows) 
        /// </summary>
        protected int ObjLines;
        /// <summary>
        /// A protected member that stores the instrument id
        /// </summary>
        protected string ObjInstrumentId;
        /// <summary>
        /// A protected member that stores the dataset id
        /// </summary>
        protected string ObjDatasetId;
        /// <summary>
        /// A protected member that stores the full path of the image
        /// </summary>
        protected string ObjImageFullPath;
        /// <summary>
        /// A protected member that keeps track of the image sample type. Note that this member is
        /// not populated by base class; it is the responsibility of the derived class to populate
        /// this member.
        /// </summary>
        protected GenericImage.DataTypes ObjImgPixelType;
        /// <summary>
        /// A protected member that grabs a .NET-friendly image format from the original image object.
        /// This is the object that contains the processed image.
        /// </summary>
        protected Bitmap ObjProcessedBmp;
        /// <summary>
        /// A protected member that stores an ASCII serialized string of the processed image data.
        /// </summary>
        protected String[] ListProcessedData;        
        /// <summary>
        /// A protected member that stores a converted raw image data object.
        /// </summary>
        protected Object ObjRawData;
        /// <summary>
        /// A protected member that stores the minimum grays for all the band.
        /// The lenght of this list equals to the number of bands the image has.
        /// </summary>
        protected List<string> ObjMinGray = new List<string>();
        /// <summary>
        /// A protected member that stores the maximum grays for all the band.
        /// The lenght of this list equals to the number of bands the image has.
        /// </summary>
        protected List<string> ObjMaxGray = new List<string>();
        /// <summary>
        /// A protected member that stores the raw image data as byte array.
        /// </summary>
        protected byte[] _rawArray;
        /// <summary>
        /// A protected constant for small number comparison
        /// </summary>
        protected const double Epsilon = 0.001;

        /// <summary>
        /// The constructor of the class.
        /// </summary>
        protected GenericImage() { }
        
        // Abstract Member  ------------------
        /// <summary>
        /// Gets the number of bands the image has.
        /// </summary>
        public abstract int Bands { get; }

        /// <summary>
        /// Gets the sample type of the image.
        /// </summary>
        public abstract GenericImage.DataTypes ImgPixelType { get; }

        /// <summary>
        /// Reads the image from disk.
        /// </summary>
        public abstract bool ReadImg();
        /// <summary>
        /// Gets the processed Bitmap image
        /// </summary>
        public abstract Bitmap GetBitmap(ImageProcessingOption myImageProcOption);
        /// <summary>
        /// Obtain the object of the raw image
        /// </summary>
        public abstract object GetRawObj();
        /// <summary>
        /// Obtain the minimum gray value of the image
        /// </summary>
        public abstract List<String> GetImgMin(ImageProcessingOption myImageProcOption);
        /// <summary>
        /// Obtain the maximum gray value of the image
        /// </summary>
        public abstract List<String> GetImgMax(ImageProcessingOption myImageProcOption);
        
        /// <summary>
        /// Releases the resources held by the image.
        /// </summary>
        public abstract void Dispose();

        // Protected Abstract Member  ------------------
        /// <summary>
        /// Apply stretch of the image
        /// </summary>
        /// <param name="myImageProcOption">The image processing option</param>
        protected abstract bool Stretch(ImageProcessingOption myImageProcOption);
        /// <summary>
        /// An abstract method that crops the image; implemented by the derived class.
        /// </summary>
        /// <param name="myImageProcOption">The image processing option</param>
        protected abstract bool Crop(ImageProcessingOption myImageProcOption);

        // Public Property ------------------
        /// <summary>
        /// Gets the number of samples (columns) of the image.
        /// </summary>
		public int Samples
        {
            get { return ObjSamples; }
        }
        /// <summary>
        /// Gets the number of lines (rows) of the image.
        /// </summary>
		public int Lines
        {
            get { return ObjLines; }
        }
        /// <summary>
        /// Gets the id of the instrument that took the image
        /// </summary>
		public string InstrumentId
        {
            get { return ObjInstrumentId; }
        }
        /// <summary>
        /// Gets the fully qualified path of the image
        /// </summary>
		public string ImageFullPath
        {
            get { return ObjImageFullPath; }
        }
        /// <summary>
        /// Gets or sets the image is loaded flag
        /// </summary>
        public bool BoolLoadImg
        {
            get { return LoadImg; }
            set { LoadImg = value; }
        }
        /// <summary>
        /// Public property that provides access to the raw image data as a byte array.
        /// </summary>
        public byte[] RawData
        {
            get { return _rawArray; }
            set { _rawArray = value; }
        }
        /// <summary>
        /// Public property that provides access to the first band.
        /// </summary>
		public PdsRaw1BandImg RawBand1
        {
            get { return _rawImgB1; }
            set { _rawImgB1 = value; }
        }
        /// <summary>
        /// Public property that provides access to the second band.
        /// </summary>
		public PdsRaw1BandImg RawBand2
        {
            get { return _rawImgB2; }
            set { _rawImgB2 = value; }
        }
        /// <summary>
        /// Public property that provides access to the third band.
        /// </summary>
		public PdsRaw1BandImg RawBand3
        {
            get { return _rawImgB3; }
            set { _rawImgB3 = value; }
        }
        /// <summary>
        /// Public property that exposes the processed bitmap.
        /// </summary>
		public System.Drawing.Bitmap ProcessedBmp
        {
            get { return ObjProcessedBmp; }
        }

        /// <summary>
        /// Processes the image data and provides a greyscale image that could be stretched.
        /// It could potentially be used to do other image manipulation such as rotations, etc.
        /// </summary>
        /// <param name="inImgProcOption">The image processing option</param>
        /// <returns>The processed image, a GenericImage.</returns>
        public GenericImage Process(ImageProcessingOption inImgProcOption)
        {
            // The options are required. A null option stops processing before any read.
            if (inImgProcOption == null)
                throw new Exception("PDS Image Processing library cannot process this image without any process options provided.");

            // Loads the image lazily on first use. The result of ReadImg is not checked, so
            // processing continues even if the read fails.
            if (LoadImg == false)
                ReadImg();
            // Crop takes precedence: stretching runs only when crop is off. Invert is considered
            // only when neither stretch nor crop applies.
            if ((inImgProcOption.BoolDoStretch == true) && (inImgProcOption.BoolDoCrop == false))
            {
                Stretch(inImgProcOption);
            }
            else if (inImgProcOption.BoolDoCrop == true)
            {
                // Crop runs before the messages are printed, and its return value is ignored.
                Crop(inImgProcOption);
                Console.WriteLine("*** Begin the image cropping process!");
                if (inImgProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
                    Console.WriteLine("Image crop function is not available currently!");
            }
            else if (inImgProcOption.BoolDoInvert == true)
            { 
                if (inImgProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
                    Console.WriteLine("Image invert function is not available currently!"); 
            }
            // Returns the same instance, modified in place, so that calls can be chained.
            return this;
        }
        /// <summary>
        /// A virtual method that creates an anaglyph image (3D) from the input left image and 
        /// the right image.
        /// </summary>
        /// <param name="myImageRight">The right image, another GenericImage</param>
        /// <param name="inLeftRightPixelOffset">Defines a pixel offset that could be useful when one needs to slightly offset
        /// the right image and left image to create the 3D imagery.</param>
        /// <returns>The created anaglyph, a GenericImage</returns>
        public virtual GenericImage CreateAnaglyph(GenericImage myImageRight, Int32 inLeftRightPixelOffset)
        {
            return null;
        }
        /// <summary>
        /// An virtual method that creates an RGB image from 3 separate channels.
        /// </summary>
        /// <param name="myImageG">The image for green channel stored in another GenericImage</param>
        /// <param name="myImageB">The image for blue channel stored in another GenericImage</param>
        /// <returns>The created RGB image, a GenericImage. null will be returned if an error occurs.</returns>
        public virtual GenericImage CreateRgb(GenericImage myImageG,
                                              GenericImage myImageB)
        {
            return null;
        }
        /// <summary>
        /// An virtual method that gets a particular color band(GenericImage type x1) from the full image.
        /// </summary>
        /// <param name="nthBandId">id of the band(IMAGE, IMAGE_2 or  IMAGE_3 in the label).
        /// <para>Band 1 returns the image of IMAGE which is the first color one.</para>
        /// <para>Band 2 returns the image of IMAGE_2 which is the second color one.</para>
        /// <para>Band 3 returns the image of IMAGE_3 which is the third color one.</para></param>
        /// <returns>the GenericImage(x1) for a particular color band. null will be returned if an error occurs.</returns>
        public virtual GenericImage GetNthBand(int nthBandId)
        {
            return null;
        }
        /// <summary>
        /// An virtual method to stretch an image of  one color band(PdsRaw1BandImg).
        /// </summary>
        /// <param name="bandN">one object of PdsRaw1BandImg which is a color band of the image</param>
        /// <param name="myImageProcOption">the user supplied image processing options</param>
        /// <returns>return the stretched result(byte array). null will be returned if an error occurs.</returns>
        public virtual byte[] StretchNthBand(PdsRaw1BandImg bandN,ImageProcessingOption myImageProcOption)
        {
            return null;
        }

        /// <summary>
        /// Public method that returns a deep clone of a GenericImage.
        /// </summary>
        /// <returns>A deep clone of a GenericImage.</returns>
        public GenericImage DeepClone()
        {
            // Relies on the [Serializable] attribute on this class. A null clone is turned into an
            // exception, so callers never receive null.
            GenericImage myClone =
                ExtensionMethods.DeepClone<GenericImage>(this);
            // Unable to clone the object.
            if (myClone != null)
                return myClone;
            else
                throw new Exception("Unable to deep clone the image object.");
        }

        /// <summary>
        /// Converts three bands to a Bitmap and writes the RGB data.
        /// Perform "unsafe" code execution to cut down on memory usage.
        /// </summary>
        /// <param name="input1">Output data for red input.</param>
        /// <param name="input2">Output data for green input.</param>
        /// <param name="input3">Output data for blue input.</param>
        /// <param name="nColumns">Number of columns (x-direction width).</param>
        /// <param name="nRows">Number of rows (y-direction width).</param>
        /// <returns>Output Bitmap data.</returns>
        public unsafe Bitmap GetResultsToBitmap(Byte[] input1,
                                                Byte[] input2,
                                                Byte[] input3,
                                                int nColumns,
                                                int nRows)
        {
            // Each input array must hold at least nColumns * nRows bytes in row-major order;
            // input1 is red, input2 is green and input3 is blue.
            Bitmap result = new Bitmap(nColumns, nRows,
                                    PixelFormat.Format32bppArgb);
            try
            {
                // Lock the bitmap's bits.
                BitmapData bitmapData = result.LockBits(
                        new Rectangle(0, 0, nColumns, nRows),
                        ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                // Define padding offset for each scan line.  
                int offset = bitmapData.Stride - (bitmapData.Width * 4);
                // Every pixel contains 4 values (ARGB).
                byte* ptr = (byte*)bitmapData.Scan0;
                int nIndex = 0;

                for (int i = 0; i < nRows; ++i)
                {
                    for (int j = 0; j < nColumns; ++j)
                    {
                        // Set scaled RGB values.
                        ptr[0] = input3[nIndex];
                        ptr[1] = input2[nIndex];
                        ptr[2] = input1[nIndex];
                        ptr[3] = 255; // default alpha value.

                        // Advance to next pixel (32 bpp).
                        ptr += 4;
                        nIndex += 1;
                    }
                    // Advance to the next scan line due to padding.
                    ptr += offset;
                }
                // Unlock the bits from memory.
                result.UnlockBits(bitmapData);
            }
            catch
            {
                // Any failure, such as an input array too short for the dimensions, returns null
                // instead of throwing. This differs from the other overloads, which throw.
                return null;
            }

            return result;
        }

        /// <summary>
        /// Public method that applies mask to the existing bitmap with the given parameters (options).
        /// For the choices of ImageMaskChannelTypes, please refer to the definition at ImageProcessingOption.cs
        /// </summary>
        /// <param name="baseImage">the base image from which the bitmap results come. This also enables us to get some information (e.g. filename)</param>
        /// <param name="inputBmp">the input bitmap</param>
        /// <param name="inputImgProcOption">the image processing option objecct which imporping relevant image processing options for applying mask to the bitmap</param>
        /// <param name="alphaPercentage">transparent level in percentage%, which is a float and times 100 is the transparent level</param>
        /// <param name="rawPath">the path where output result will be wrote to</param>
        public void ApplyMask(GenericImage baseImage, Bitmap inputBmp, ImageProcessingOption inputImgProcOption, float alphaPercentage, String rawPath)
        {
            String filename = "";
            String basename = "";
            // The output name is built from the base image's file name without its extension,
            // followed by a channel tag and the alpha level.
            basename = System.IO.Path.GetFileNameWithoutExtension(baseImage.ImageFullPath);
            // alphaPercentage is a fraction, so 0.35 becomes 35 in the file name, for example
            // "imga_35.bmp". Convert.ToUInt16 rounds to the nearest value and throws
            // OverflowException for a negative fraction.
            UInt16 alpha = Convert.ToUInt16(alphaPercentage * 100);
            // Placeholder result. If ImgMaskChannel matches none of the branches below, this blank
            // bitmap is what gets saved, under an empty file name.
            Bitmap bmp = new Bitmap(inputBmp.Width, inputBmp.Height, PixelFormat.Format32bppArgb);
            Bitmap placeholder = bmp;
            if (inputImgProcOption.ImgMaskChannel == ImageProcessingOption.ImageMaskChannelTypes.ALL)
            {
                // ALL uses AddMaskToBitmap, which sets per-pixel alpha instead of lightening
                // colours like the channel variants do.
                bmp = baseImage.AddMaskToBitmap(inputBmp, inputImgProcOption.MaskArray, inputImgProcOption.NumBands, alphaPercentage);
                filename = basename + "a_" + Convert.ToString(alpha) + ".bmp";
            }
            else if (inputImgProcOption.ImgMaskChannel == ImageProcessingOption.ImageMaskChannelTypes.R)
            {
                bmp = baseImage.AddMaskToRChannel(inputBmp, inputImgProcOption.MaskArray, inputImgProcOption.NumBands, alphaPercentage);
                filename = basename + "r_" + Convert.ToString(alpha) + ".bmp";
            }
            else if (inputImgProcOption.ImgMaskChannel == ImageProcessingOption.ImageMaskChannelTypes.G)
            {
                bmp = baseImage.AddMaskToGChannel(inputBmp, inputImgProcOption.MaskArray, inputImgProcOption.NumBands, alphaPercentage);
                filename = basename + "g_" + Convert.ToString(alpha) + ".bmp";
            }
            else if (inputImgProcOption.ImgMaskChannel == ImageProcessingOption.ImageMaskChannelTypes.B)
            {
                bmp = baseImage.AddMaskToBChannel(inputBmp, inputImgProcOption.MaskArray, inputImgProcOption.NumBands, alphaPercentage);
                filename = basename + "b_" + Convert.ToString(alpha) + ".bmp";
            }
            else if (inputImgProcOption.ImgMaskChannel == ImageProcessingOption.ImageMaskChannelTypes.BG)
            {
                bmp = baseImage.AddMaskToBGChannel(inputBmp, inputImgProcOption.MaskArray, inputImgProcOption.NumBands, alphaPercentage);
                filename = basename + "bg_" + Convert.ToString(alpha) + ".bmp";
            }
            else if (inputImgProcOption.ImgMaskChannel == ImageProcessingOption.ImageMaskChannelTypes.BR)
            {
                bmp = baseImage.AddMaskToBRChannel(inputBmp, inputImgProcOption.MaskArray, inputImgProcOption.NumBands, alphaPercentage);
                filename = basename + "br_" + Convert.ToString(alpha) + ".bmp";
            }
            else if (inputImgProcOption.ImgMaskChannel == ImageProcessingOption.ImageMaskChannelTypes.RG)
            {
                // The RG option is served by AddMaskToGRChannel, and the file tag stays "rg_".
                bmp = baseImage.AddMaskToGRChannel(inputBmp, inputImgProcOption.MaskArray, inputImgProcOption.NumBands, alphaPercentage);
                filename = basename + "rg_" + Convert.ToString(alpha) + ".bmp";
            }
            // A branch's new bitmap replaces the placeholder, which is then released.
            if (bmp != placeholder)
                placeholder.Dispose();
            Console.WriteLine("            Save the bitmap");
            // The output path is stored in the option as IpOutputFileFullPath, so the option
            // object still carries this path after the call.
            inputImgProcOption.SetOutputFileWithFullPath(rawPath, filename);
            // Every branch either returns a bitmap or throws, so the save happens unless an
            // exception has already left this method.
            if(bmp!=null)
            {
                bmp.Save(inputImgProcOption.IpOutputFileFullPath);
                bmp.Dispose();
            }
        }

        /// <summary>
        /// Applies the mask to RGB channels. The source of input bitmap is typically from GetBitmap(ImageProcessingOption myImageProcOption)
        /// </summary>
        /// <param name="input">the input image</param>
        /// <param name="mask">the mask image</param>
        /// <param name="numBands">number of bands of the mask image</param>
        /// <param name="alphaPercentage">the transparent level of the mask in percentage, to times 100 gives the transparent level</param>
        public unsafe Bitmap AddMaskToRGBChannel(Bitmap input, Byte[] mask, int numBands, float alphaPercentage) {
            int nColumns = input.Width;
            int nRows = input.Height;
            // The mask must be 3 * Width * Height bytes for numBands 3 and Width * Height bytes
            // for numBands 1. Any other band count throws.
            if (numBands == 3)
                if (input.Width * input.Height * 3 == mask.Length && mask.Length != 0)
                {
                    try
                    {
                        Bitmap result = new Bitmap(nColumns, nRows,
                                    PixelFormat.Format32bppArgb);
                        // Lock the bitmap's bits.
                        BitmapData bitmapData = result.LockBits(
                                new Rectangle(0, 0, nColumns, nRows),
                                ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                        // Define padding offset for each scan line.  
                        int offset = bitmapData.Stride - (bitmapData.Width * 4);
                        // Every pixel contains 4 values (ARGB).
                        byte* ptr = (byte*)bitmapData.Scan0;
                        int nIndex = 0;
                        for (int i = 0; i < nRows; ++i)
                        {
                            for (int j = 0; j < nColumns; ++j)
                            {
                                // Set scaled RGB values.
                                nIndex = i * nColumns + j;
                                // Format32bppArgb is stored as B, G, R, A bytes in memory, so
                                // ptr[0] is blue and ptr[2] is red.
                                ptr[0] = input.GetPixel(j, i).B;
                                // GetPixel is called again for every channel, and again inside the
                                // blend below. Each call reads the source bitmap afresh, and the
                                // source is never locked.
                                ptr[1] = input.GetPixel(j, i).G;
                                ptr[2] = input.GetPixel(j, i).R;
                                ptr[3] = 255; // default alpha value

                                // Only a mask value of exactly 255 lightens the pixel. Any other
                                // value, including 0, leaves the copied input colour as it is.
                                if (mask[nIndex] == 255)
                                {
                                    // Moves the channel toward white by the fraction
                                    // alphaPercentage: c + (255 - c) * a. With c = 100 and a = 0.5
                                    // the result is 177.5, and Convert.ToByte rounds it half to
                                    // even, giving 178. a = 0 leaves the pixel unchanged and a = 1
                                    // gives 255.
                                    float lightened = (input.GetPixel(j, i).B + (255 - input.GetPixel(j, i).B) * alphaPercentage);
                                    // Clamping keeps Convert.ToByte from throwing when
                                    // alphaPercentage lies outside 0..1. For example, a = 2 with c
                                    // = 100 gives 410, which is clamped to 255.
                                    if(lightened>255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    *ptr = Convert.ToByte(lightened); 
                                    lightened = (input.GetPixel(j, i).G + (255 - input.GetPixel(j, i).G) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    ptr[1] = Convert.ToByte(lightened);
                                    lightened = (input.GetPixel(j, i).R + (255 - input.GetPixel(j, i).R) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    ptr[2] = Convert.ToByte(lightened);
                                }
                                // Advance to next pixel (32 bpp).
                                ptr += 4;
                            }
                            // Advance to the next scan line due to padding.
                            ptr += offset;
                        }
                        result.UnlockBits(bitmapData);
                        return result;
                    }
                    catch
                    {
                        // Any failure inside the locked region, including a GetPixel or Convert
                        // error, is reported as this one message. The original exception is
                        // dropped.
                        throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                    }
                }
                else
                    throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
            else if (numBands == 1)
            {
                if (input.Width * input.Height == mask.Length && mask.Length != 0)
                {
                    try
                    {
                        Bitmap result = new Bitmap(nColumns, nRows,
                                    PixelFormat.Format32bppArgb);
                        // Lock the bitmap's bits.
                        BitmapData bitmapData = result.LockBits(
                                new Rectangle(0, 0, nColumns, nRows),
                                ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                        // Define padding offset for each scan line.  
                        int offset = bitmapData.Stride - (bitmapData.Width * 4);
                        // Every pixel contains 4 values (ARGB).
                        byte* ptr = (byte*)bitmapData.Scan0;
                        int nIndex = 0;
                        for (int i = 0; i < nRows; ++i)
                        {
                            for (int j = 0; j < nColumns; ++j)
                            {
                                // Set scaled RGB values.
                                ptr[0] = input.GetPixel(j, i).B;
                                ptr[1] = input.GetPixel(j, i).G;
                                ptr[2] = input.GetPixel(j, i).R;
                                ptr[3] = 255; // default alpha value

                                // The 1-band branch walks the mask with a running counter, which
                                // lines up with the row-major pixel order because the mask holds
                                // exactly Width * Height entries.
                                if (mask[nIndex] == 255)
                                {
                                    float lightened = (input.GetPixel(j, i).B + (255 - input.GetPixel(j, i).B) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    *ptr = Convert.ToByte(lightened);
                                    lightened = (input.GetPixel(j, i).G + (255 - input.GetPixel(j, i).G) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    ptr[1] = Convert.ToByte(lightened);
                                    lightened = (input.GetPixel(j, i).R + (255 - input.GetPixel(j, i).R) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    ptr[2] = Convert.ToByte(lightened);
                                }

                                // Advance to next pixel (32 bpp).
                                ptr += 4;
                                // Advances the mask index in step with the pixel pointer.
                                nIndex += 1;
                            }
                            // Advance to the next scan line due to padding.
                            ptr += offset;
                        }
                        result.UnlockBits(bitmapData);
                        return result;
                    }
                    catch
                    {
                        throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                    }
                }
                else
                    throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
            }
            else
                throw new Exception("The IP tool does not work when applying a non 1-band or 3-bands mask to images. Please check the number of bands in the mask data.");
        }

        /// <summary>
        /// Applies the mask to BG channels. The source of input bitmap is typically from GetBitmap(ImageProcessingOption myImageProcOption)
        /// </summary>
        /// <param name="input">the input image</param>
        /// <param name="mask">the mask image</param>
        /// <param name="numBands">number of bands of the mask image</param>
        /// <param name="alphaPercentage">the transparent level of the mask in percentage, to times 100 gives the transparent level</param>
        public unsafe Bitmap AddMaskToBGChannel(Bitmap input, Byte[] mask, int numBands, float alphaPercentage)
        {
            int nColumns = input.Width;
            int nRows = input.Height;
            if (numBands == 3)
                if (input.Width * input.Height * 3 == mask.Length && mask.Length != 0)
                {
                    try
                    {
                        Bitmap result = new Bitmap(nColumns, nRows,
                                    PixelFormat.Format32bppArgb);
                        // Lock the bitmap's bits.
                        BitmapData bitmapData = result.LockBits(
                                new Rectangle(0, 0, nColumns, nRows),
                                ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                        // Define padding offset for each scan line.  
                        int offset = bitmapData.Stride - (bitmapData.Width * 4);
                        // Every pixel contains 4 values (ARGB).
                        byte* ptr = (byte*)bitmapData.Scan0;
                        int nIndex = 0;
                        for (int i = 0; i < nRows; ++i)
                        {
                            for (int j = 0; j < nColumns; ++j)
                            {
                                // Set scaled RGB values.
                                nIndex = i * nColumns + j;
                                ptr[0] = input.GetPixel(j, i).B;
                                ptr[1] = input.GetPixel(j, i).G;
                                ptr[2] = input.GetPixel(j, i).R;
                                ptr[3] = 255; // default alpha value

                                if (mask[nIndex] == 255)
                                {
                                    // The BG variant lightens blue (ptr[0]) and green (ptr[1]) and
                                    // leaves red untouched.
                                    float lightened = (input.GetPixel(j, i).B + (255 - input.GetPixel(j, i).B) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    *ptr = Convert.ToByte(lightened);
                                    lightened = (input.GetPixel(j, i).G + (255 - input.GetPixel(j, i).G) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    ptr[1] =Convert.ToByte(lightened);
                                }

                                // Advance to next pixel (32 bpp).
                                ptr += 4;
                            }
                            // Advance to the next scan line due to padding.
                            ptr += offset;
                        }
                        result.UnlockBits(bitmapData);
                        return result;
                    }
                    catch
                    {
                        throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                    }
                }
                else
                    throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
            else if (numBands == 1)
            {
                if (input.Width * input.Height == mask.Length && mask.Length != 0)
                {
                    try
                    {
                        Bitmap result = new Bitmap(nColumns, nRows,
                                    PixelFormat.Format32bppArgb);
                        // Lock the bitmap's bits.
                        BitmapData bitmapData = result.LockBits(
                                new Rectangle(0, 0, nColumns, nRows),
                                ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                        // Define padding offset for each scan line.  
                        int offset = bitmapData.Stride - (bitmapData.Width * 4);
                        // Every pixel contains 4 values (ARGB).
                        byte* ptr = (byte*)bitmapData.Scan0;
                        int nIndex = 0;
                        for (int i = 0; i < nRows; ++i)
                        {
                            for (int j = 0; j < nColumns; ++j)
                            {
                                // Set scaled RGB values.
                                ptr[0] = input.GetPixel(j, i).B;
                                ptr[1] = input.GetPixel(j, i).G;
                                ptr[2] = input.GetPixel(j, i).R;
                                ptr[3] = 255; // default alpha value

                                if (mask[nIndex] == 255)
                                {
                                    float lightened = (input.GetPixel(j, i).B + (255 - input.GetPixel(j, i).B) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    *ptr = Convert.ToByte(lightened);
                                    lightened = (input.GetPixel(j, i).G + (255 - input.GetPixel(j, i).G) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    ptr[1] = Convert.ToByte(lightened);
                                }
                                // Advance to next pixel (32 bpp).
                                ptr += 4;
                                nIndex += 1;
                            }
                            // Advance to the next scan line due to padding.
                            ptr += offset;
                        }
                        result.UnlockBits(bitmapData);
                        return result;
                    }
                    catch
                    {
                        throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                    }
                }
                else
                    throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
            }
            else
                throw new Exception("The IP tool does not work when applying a non 1-band or 3-bands mask to images. Please check the number of bands in the mask data.");
        }

        /// <summary>
        /// Applies the mask to BR channels. The source of input bitmap is typically from GetBitmap(ImageProcessingOption myImageProcOption)
        /// </summary>
        /// <param name="input">the input image</param>
        /// <param name="mask">the mask image</param>
        /// <param name="numBands">number of bands of the mask image</param>
        /// <param name="alphaPercentage">the transparent level of the mask in percentage, to times 100 gives the transparent level</param>
        public unsafe Bitmap AddMaskToBRChannel(Bitmap input, Byte[] mask, int numBands, float alphaPercentage)
        {
            int nColumns = input.Width;
            int nRows = input.Height;
            if (numBands == 3)
                if (input.Width * input.Height * 3 == mask.Length && mask.Length != 0)
                {
                    try
                    {
                        Bitmap result = new Bitmap(nColumns, nRows,
                                    PixelFormat.Format32bppArgb);
                        // Lock the bitmap's bits.
                        BitmapData bitmapData = result.LockBits(
                                new Rectangle(0, 0, nColumns, nRows),
                                ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                        // Define padding offset for each scan line.  
                        int offset = bitmapData.Stride - (bitmapData.Width * 4);
                        // Every pixel contains 4 values (ARGB).
                        byte* ptr = (byte*)bitmapData.Scan0;
                        int nIndex = 0;
                        for (int i = 0; i < nRows; ++i)
                        {
                            for (int j = 0; j < nColumns; ++j)
                            {
                                // Set scaled RGB values.
                                nIndex = i * nColumns + j;
                                ptr[0] = input.GetPixel(j, i).B;
                                ptr[1] = input.GetPixel(j, i).G;
                                ptr[2] = input.GetPixel(j, i).R;
                                ptr[3] = 255; // default alpha value

                                if (mask[nIndex] == 255)
                                {
                                    // The BR variant lightens blue and red and leaves green
                                    // untouched.
                                    float lightened = (input.GetPixel(j, i).B + (255 - input.GetPixel(j, i).B) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    *ptr = Convert.ToByte(lightened);
                                    lightened = (input.GetPixel(j, i).R + (255 - input.GetPixel(j, i).R) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    ptr[2] = Convert.ToByte(lightened);
                                }

                                // Advance to next pixel (32 bpp).
                                ptr += 4;
                            }
                            // Advance to the next scan line due to padding.
                            ptr += offset;
                        }
                        result.UnlockBits(bitmapData);
                        return result;
                    }
                    catch
                    {
                        throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                    }
                }
                else
                    throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
            else if (numBands == 1)
            {
                if (input.Width * input.Height == mask.Length && mask.Length != 0)
                {
                    try
                    {
                       Bitmap result = new Bitmap(nColumns, nRows,
                                    PixelFormat.Format32bppArgb);
                        // Lock the bitmap's bits.
                        BitmapData bitmapData = result.LockBits(
                                new Rectangle(0, 0, nColumns, nRows),
                                ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                        // Define padding offset for each scan line.  
                        int offset = bitmapData.Stride - (bitmapData.Width * 4);
                        // Every pixel contains 4 values (ARGB).
                        byte* ptr = (byte*)bitmapData.Scan0;
                        int nIndex = 0;
                        for (int i = 0; i < nRows; ++i)
                        {
                            for (int j = 0; j < nColumns; ++j)
                            {
                                // Set scaled RGB values.
                                ptr[0] = input.GetPixel(j, i).B;
                                ptr[1] = input.GetPixel(j, i).G;
                                ptr[2] = input.GetPixel(j, i).R;
                                ptr[3] = 255; // default alpha value

                                if (mask[nIndex] == 255)
                                {
                                    float lightened = (input.GetPixel(j, i).B + (255 - input.GetPixel(j, i).B) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    *ptr = Convert.ToByte(lightened);
                                    lightened = (input.GetPixel(j, i).R + (255 - input.GetPixel(j, i).R) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    ptr[2] = Convert.ToByte(lightened);
                                }
                                // Advance to next pixel (32 bpp).
                                ptr += 4;
                                nIndex += 1;
                            }
                            // Advance to the next scan line due to padding.
                            ptr += offset;
                        }
                        result.UnlockBits(bitmapData);
                        return result;
                    }
                    catch
                    {
                        throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                    }
                }
                else
                    throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
            }
            else
                throw new Exception("The IP tool does not work when applying a non 1-band or 3-bands mask to images. Please check the number of bands in the mask data.");
        }

        /// <summary>
        /// Applies the mask to GR channels. The source of input bitmap is typically from GetBitmap(ImageProcessingOption myImageProcOption)
        /// </summary>
        /// <param name="input">the input image</param>
        /// <param name="mask">the mask image</param>
        /// <param name="numBands">number of bands of the mask image</param>
        /// <param name="alphaPercentage">the transparent level of the mask in percentage, to times 100 gives the transparent level</param>
        public unsafe Bitmap AddMaskToGRChannel(Bitmap input, Byte[] mask, int numBands, float alphaPercentage)
        {
            int nColumns = input.Width;
            int nRows = input.Height;
            if (numBands == 3)
                if (input.Width * input.Height * 3 == mask.Length && mask.Length != 0)
                {
                    try
                    {
                        Bitmap result = new Bitmap(nColumns, nRows,
                                    PixelFormat.Format32bppArgb);
                        // Lock the bitmap's bits.
                        BitmapData bitmapData = result.LockBits(
                                new Rectangle(0, 0, nColumns, nRows),
                                ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                        // Define padding offset for each scan line.  
                        int offset = bitmapData.Stride - (bitmapData.Width * 4);
                        // Every pixel contains 4 values (ARGB).
                        byte* ptr = (byte*)bitmapData.Scan0;
                        int nIndex = 0;
                        for (int i = 0; i < nRows; ++i)
                        {
                            for (int j = 0; j < nColumns; ++j)
                            {
                                // Set scaled RGB values.
                                nIndex = i * nColumns + j;
                                ptr[0] = input.GetPixel(j, i).B;
                                ptr[1] = input.GetPixel(j, i).G;
                                ptr[2] = input.GetPixel(j, i).R;
                                ptr[3] = 255; // default alpha value

                                if (mask[nIndex] == 255)
                                {
                                    // The GR variant lightens red and green and leaves blue
                                    // untouched.
                                    float lightened = (input.GetPixel(j, i).R + (255 - input.GetPixel(j, i).R) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    ptr[2] = Convert.ToByte(lightened);
                                    lightened = (input.GetPixel(j, i).G + (255 - input.GetPixel(j, i).G) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    ptr[1] = Convert.ToByte(lightened);
                                }

                                // Advance to next pixel (32 bpp).
                                ptr += 4;
                            }
                            // Advance to the next scan line due to padding.
                            ptr += offset;
                        }
                        result.UnlockBits(bitmapData);
                        return result;
                    }
                    catch
                    {
                        throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                    }
                }
                else
                    throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
            else if (numBands == 1)
            {
                if (input.Width * input.Height == mask.Length && mask.Length != 0)
                {
                    try
                    {
                        Bitmap result = new Bitmap(nColumns, nRows,
                                    PixelFormat.Format32bppArgb);
                        // Lock the bitmap's bits.
                        BitmapData bitmapData = result.LockBits(
                                new Rectangle(0, 0, nColumns, nRows),
                                ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                        // Define padding offset for each scan line.  
                        int offset = bitmapData.Stride - (bitmapData.Width * 4);
                        // Every pixel contains 4 values (ARGB).
                        byte* ptr = (byte*)bitmapData.Scan0;
                        int nIndex = 0;
                        for (int i = 0; i < nRows; ++i)
                        {
                            for (int j = 0; j < nColumns; ++j)
                            {
                                // Set scaled RGB values.
                                ptr[0] = input.GetPixel(j, i).B;
                                ptr[1] = input.GetPixel(j, i).G;
                                ptr[2] = input.GetPixel(j, i).R;
                                ptr[3] = 255; // default alpha value

                                if (mask[nIndex] == 255)
                                {
                                    float lightened = (input.GetPixel(j, i).R + (255 - input.GetPixel(j, i).R) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    ptr[2] = Convert.ToByte(lightened);
                                    lightened = (input.GetPixel(j, i).G + (255 - input.GetPixel(j, i).G) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    ptr[1] = Convert.ToByte(lightened);
                                }
                                // Advance to next pixel (32 bpp).
                                ptr += 4;
                                nIndex += 1;
                            }
                            // Advance to the next scan line due to padding.
                            ptr += offset;
                        }
                        result.UnlockBits(bitmapData);
                        return result;
                    }
                    catch
                    {
                        throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                    }
                }
                else
                    throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
            }
            else
                throw new Exception("The IP tool does not work when applying a non 1-band or 3-bands mask to images. Please check the number of bands in the mask data.");
        }

        /// <summary>
        /// Applies the mask to R channel only. The source of input bitmap is typically from GetBitmap(ImageProcessingOption myImageProcOption)
        /// </summary>
        /// <param name="input">the input image</param>
        /// <param name="mask">the mask image</param>
        /// <param name="numBands">number of bands of the mask image</param>
        /// <param name="alphaPercentage">the transparent level of the mask in percentage, to times 100 gives the transparent level</param>
        public unsafe Bitmap AddMaskToRChannel(Bitmap input, Byte[] mask, int numBands, float alphaPercentage)
        {
            int nColumns = input.Width;
            int nRows = input.Height;
            if (numBands==3)
                if (input.Width * input.Height*3 == mask.Length && mask.Length != 0)
            {
                try
                {
                    Bitmap result = new Bitmap(nColumns, nRows,
                                PixelFormat.Format32bppArgb);
                    // Lock the bitmap's bits.
                    BitmapData bitmapData = result.LockBits(
                            new Rectangle(0, 0, nColumns, nRows),
                            ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                    // Define padding offset for each scan line.  
                    int offset = bitmapData.Stride - (bitmapData.Width * 4);
                    // Every pixel contains 4 values (ARGB).
                    byte* ptr = (byte*)bitmapData.Scan0;
                    int nIndex = 0;
                    for (int i = 0; i < nRows; ++i)
                    {
                        for (int j = 0; j < nColumns; ++j)
                        {
                            // Set scaled RGB values.
                            nIndex = i * nColumns + j;
                            ptr[0] = input.GetPixel(j, i).B;
                            ptr[1] = input.GetPixel(j, i).G;
                            ptr[2] = input.GetPixel(j, i).R;
                            ptr[3] = 255; // default alpha value

                            if (mask[nIndex] == 255)
                            {
                                // The R variant lightens only the red byte, ptr[2].
                                float lightened = (input.GetPixel(j, i).R + (255 - input.GetPixel(j, i).R) * alphaPercentage);
                                if (lightened > 255) lightened = 255;
                                else if (lightened < 0) lightened = 0;
                                ptr[2] = Convert.ToByte(lightened);
                            }
                            
                            // Advance to next pixel (32 bpp).
                            ptr += 4;
                        }
                        // Advance to the next scan line due to padding.
                        ptr += offset;
                    }
                    result.UnlockBits(bitmapData);
                    return result;
                }
                catch
                {
                    throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                }
            }
                else
                    throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
            else if (numBands == 1)
            {
                if (input.Width * input.Height == mask.Length && mask.Length != 0)
                {
                    try
                    {
                        Bitmap result = new Bitmap(nColumns, nRows,
                                    PixelFormat.Format32bppArgb);
                        // Lock the bitmap's bits.
                        BitmapData bitmapData = result.LockBits(
                                new Rectangle(0, 0, nColumns, nRows),
                                ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                        // Define padding offset for each scan line.  
                        int offset = bitmapData.Stride - (bitmapData.Width * 4);
                        // Every pixel contains 4 values (ARGB).
                        byte* ptr = (byte*)bitmapData.Scan0;
                        int nIndex = 0;
                        for (int i = 0; i < nRows; ++i)
                        {
                            for (int j = 0; j < nColumns; ++j)
                            {
                                // Set scaled RGB values.
                                ptr[0] = input.GetPixel(j, i).B;
                                ptr[1] = input.GetPixel(j, i).G;
                                ptr[2] = input.GetPixel(j, i).R;
                                ptr[3] = 255; // default alpha value

                                if (mask[nIndex] == 255)
                                {
                                    float lightened = (input.GetPixel(j, i).R + (255 - input.GetPixel(j, i).R) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    ptr[2]=Convert.ToByte(lightened);
                                }
                                // Advance to next pixel (32 bpp).
                                ptr += 4;
                                nIndex += 1;
                            }
                            // Advance to the next scan line due to padding.
                            ptr += offset;
                        }
                        result.UnlockBits(bitmapData);
                        return result;
                    }
                    catch
                    {
                        throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                    }
                }
                else
                    throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
            }
            else
                throw new Exception("The IP tool does not work when applying a non 1-band or 3-bands mask to images. Please check the number of bands in the mask data.");
        }

        /// <summary>
        /// Applies the mask to G channel only. The source of input bitmap is typically from GetBitmap(ImageProcessingOption myImageProcOption)
        /// </summary>
        /// <param name="input">the input image</param>
        /// <param name="mask">the mask image</param>
        /// <param name="numBands">number of bands of the mask image</param>
        /// <param name="alphaPercentage">the transparent level of the mask in percentage, to times 100 gives the transparent level</param>
        public unsafe Bitmap AddMaskToGChannel(Bitmap input, Byte[] mask, int numBands, float alphaPercentage)
        {
            int nColumns = input.Width;
            int nRows = input.Height;
            if (numBands == 3)
                if (input.Width * input.Height * 3 == mask.Length && mask.Length != 0)
                {
                    try
                    {
                        Bitmap result = new Bitmap(nColumns, nRows,
                                    PixelFormat.Format32bppArgb);
                        // Lock the bitmap's bits.
                        BitmapData bitmapData = result.LockBits(
                                new Rectangle(0, 0, nColumns, nRows),
                                ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                        // Define padding offset for each scan line.  
                        int offset = bitmapData.Stride - (bitmapData.Width * 4);
                        // Every pixel contains 4 values (ARGB).
                        byte* ptr = (byte*)bitmapData.Scan0;
                        int nIndex = 0;
                        for (int i = 0; i < nRows; ++i)
                        {
                            for (int j = 0; j < nColumns; ++j)
                            {
                                // Set scaled RGB values.
                                nIndex = i * nColumns + j;
                                ptr[0] = input.GetPixel(j, i).B;
                                ptr[1] = input.GetPixel(j, i).G;
                                ptr[2] = input.GetPixel(j, i).R;
                                ptr[3] = 255; // default alpha value

                                if (mask[nIndex] == 255)
                                {
                                    // The G variant lightens only the green byte, ptr[1].
                                    float lightened = (input.GetPixel(j, i).G + (255 - input.GetPixel(j, i).G) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    ptr[1] =Convert.ToByte(lightened);
                                }

                                // Advance to next pixel (32 bpp).
                                ptr += 4;
                            }
                            // Advance to the next scan line due to padding.
                            ptr += offset;
                        }
                        result.UnlockBits(bitmapData);
                        return result;
                    }
                    catch
                    {
                        throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                    }
                }
                else
                    throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
            else if (numBands == 1)
            {
                if (input.Width * input.Height == mask.Length && mask.Length != 0)
                {
                    try
                    {
                        Bitmap result = new Bitmap(nColumns, nRows,
                                    PixelFormat.Format32bppArgb);
                        // Lock the bitmap's bits.
                        BitmapData bitmapData = result.LockBits(
                                new Rectangle(0, 0, nColumns, nRows),
                                ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                        // Define padding offset for each scan line.  
                        int offset = bitmapData.Stride - (bitmapData.Width * 4);
                        // Every pixel contains 4 values (ARGB).
                        byte* ptr = (byte*)bitmapData.Scan0;
                        int nIndex = 0;
                        for (int i = 0; i < nRows; ++i)
                        {
                            for (int j = 0; j < nColumns; ++j)
                            {
                                // Set scaled RGB values.
                                ptr[0] = input.GetPixel(j, i).B;
                                ptr[1] = input.GetPixel(j, i).G;
                                ptr[2] = input.GetPixel(j, i).R;
                                ptr[3] = 255; // default alpha value

                                if (mask[nIndex] == 255)
                                {
                                    float lightened = (input.GetPixel(j, i).G + (255 - input.GetPixel(j, i).G) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    ptr[1]=Convert.ToByte(lightened);
                                }
                                // Advance to next pixel (32 bpp).
                                ptr += 4;
                                nIndex += 1;
                            }
                            // Advance to the next scan line due to padding.
                            ptr += offset;
                        }
                        result.UnlockBits(bitmapData);
                        return result;
                    }
                    catch
                    {
                        throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                    }
                }
                else
                    throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
            }
            else
                throw new Exception("The IP tool does not work when applying a non 1-band or 3-bands mask to images. Please check the number of bands in the mask data.");
        }

        /// <summary>
        /// Applies the mask to B channel only. The source of input bitmap is typically from GetBitmap(ImageProcessingOption myImageProcOption) 
        /// </summary>
        /// <param name="input">the input image</param>
        /// <param name="mask">the mask image</param>
        /// <param name="numBands">number of bands of the mask image</param>
        /// <param name="alphaPercentage">the transparent level of the mask in percentage, to times 100 gives the transparent level</param>
        public unsafe Bitmap AddMaskToBChannel(Bitmap input, Byte[] mask, int numBands, float alphaPercentage)
        {
            int nColumns = input.Width;
            int nRows = input.Height;
            if (numBands == 3)
                if (input.Width * input.Height * 3 == mask.Length && mask.Length != 0)
                {
                    try
                    {
                        Bitmap result = new Bitmap(nColumns, nRows,
                                    PixelFormat.Format32bppArgb);
                        // Lock the bitmap's bits.
                        BitmapData bitmapData = result.LockBits(
                                new Rectangle(0, 0, nColumns, nRows),
                                ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                        // Define padding offset for each scan line.  
                        int offset = bitmapData.Stride - (bitmapData.Width * 4);
                        // Every pixel contains 4 values (ARGB).
                        byte* ptr = (byte*)bitmapData.Scan0;
                        int nIndex = 0;
                        for (int i = 0; i < nRows; ++i)
                        {
                            for (int j = 0; j < nColumns; ++j)
                            {
                                // Set scaled RGB values.
                                nIndex = i * nColumns + j;
                                ptr[0] = input.GetPixel(j, i).B;
                                ptr[1] = input.GetPixel(j, i).G;
                                ptr[2] = input.GetPixel(j, i).R;
                                ptr[3] = 255; // default alpha value

                                if (mask[nIndex] == 255)
                                {
                                    // The B variant lightens only the blue byte, ptr[0].
                                    float lightened = (input.GetPixel(j, i).B + (255 - input.GetPixel(j, i).B) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    *ptr=Convert.ToByte(lightened);
                                }

                                // Advance to next pixel (32 bpp).
                                ptr += 4;
                            }
                            // Advance to the next scan line due to padding.
                            ptr += offset;
                        }
                        result.UnlockBits(bitmapData);
                        return result;
                    }
                    catch
                    {
                        throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                    }
                }
                else
                    throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
            else if (numBands == 1)
            {
                if (input.Width * input.Height == mask.Length && mask.Length != 0)
                {
                    try
                    {
                        Bitmap result = new Bitmap(nColumns, nRows,
                                    PixelFormat.Format32bppArgb);
                        // Lock the bitmap's bits.
                        BitmapData bitmapData = result.LockBits(
                                new Rectangle(0, 0, nColumns, nRows),
                                ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                        // Define padding offset for each scan line.  
                        int offset = bitmapData.Stride - (bitmapData.Width * 4);
                        // Every pixel contains 4 values (ARGB).
                        byte* ptr = (byte*)bitmapData.Scan0;
                        int nIndex = 0;
                        for (int i = 0; i < nRows; ++i)
                        {
                            for (int j = 0; j < nColumns; ++j)
                            {
                                // Set scaled RGB values.
                                ptr[0] = input.GetPixel(j, i).B;
                                ptr[1] = input.GetPixel(j, i).G;
                                ptr[2] = input.GetPixel(j, i).R;
                                ptr[3] = 255; // default alpha value

                                if (mask[nIndex] == 255)
                                {
                                    float lightened = (input.GetPixel(j, i).B + (255 - input.GetPixel(j, i).B) * alphaPercentage);
                                    if (lightened > 255) lightened = 255;
                                    else if (lightened < 0) lightened = 0;
                                    *ptr=Convert.ToByte(lightened);
                                }
                                // Advance to next pixel (32 bpp).
                                ptr += 4;
                                nIndex += 1;
                            }
                            // Advance to the next scan line due to padding.
                            ptr += offset;
                        }
                        result.UnlockBits(bitmapData);
                        return result;
                    }
                    catch
                    {
                        throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                    }
                }
                else
                    throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
            }
            else
                throw new Exception("The IP tool does not work when applying a non 1-band or 3-bands mask to images. Please check the number of bands in the mask data.");
        }

        /// <summary>
        /// Public method that applies alpha blending to the input raw image.
        /// Convert the mask data to a bitmap and stack the two layers of images and apply transparency.
        /// Allow a transparency of alpha percentage in the mask overlays
        /// </summary>
        /// <param name="input">Input mgData to be rendered</param>
        /// <param name="mask">The mask image that one wants to render</param>
        /// <param name="numBands">The number of bands of the mask image, which can either be 1 or 3</param>
        /// <param name="alphaPercentage">the transparecny of the mask image, the mask image and base image will be stacked. It is
        /// a float, times 100 gives the percentage</param>
        /// <returns>The resulting bitmap image</returns>
        public unsafe Bitmap AddMaskToBitmap(Bitmap input, Byte[] mask, int numBands, float alphaPercentage)
        {
            int nColumns = input.Width;
            int nRows = input.Height;
            Bitmap result = new Bitmap(nColumns, nRows,
                        PixelFormat.Format32bppArgb);
            // A three-band mask lightens the masked pixels of all three channels, which is what
            // AddMaskToRGBChannel does.
            if (numBands == 3)
                return AddMaskToRGBChannel(input, mask, numBands, alphaPercentage);
            else if (numBands == 1)
                if (input.Width * input.Height == mask.Length && mask.Length != 0)
                {
                    try
                    {
                        // Lock the bitmap's bits.
                        BitmapData bitmapData = result.LockBits(
                                new Rectangle(0, 0, nColumns, nRows),
                                ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                        // Define padding offset for each scan line.  
                        int offset = bitmapData.Stride - (bitmapData.Width * 4);
                        // Every pixel contains 4 values (ARGB).
                        byte* ptr = (byte*)bitmapData.Scan0;
                        int nIndex = 0;
                        // Pixels are written row by row with a running mask index, so the mask
                        // must be in the same row-major order as the bitmap.
                        for (int i = 0; i < nRows; ++i)
                        {
                            for (int j = 0; j < nColumns; ++j)
                            {
                                // Set scaled RGB values.
                                ptr[0] = input.GetPixel(j, i).B;
                                ptr[1] = input.GetPixel(j, i).G;
                                ptr[2] = input.GetPixel(j, i).R;
                                // Alpha is decided only by the mask. A mask value of 0 keeps the
                                // pixel fully opaque, and 255 sets alpha to 255 * (1 -
                                // alphaPercentage): with alphaPercentage 0.4 that is 153, so 60
                                // percent opaque. Mask values other than 0 and 255 leave the alpha
                                // byte unwritten.
                                if (mask[nIndex] == 0) ptr[3] = 255; // default alpha value
                                else if (mask[nIndex] == 255)
                                    ptr[3] = Convert.ToByte(255 * (1 - alphaPercentage));

                                // Advance to next pixel (32 bpp).
                                ptr += 4;
                                nIndex += 1;
                            }
                            // Advance to the next scan line due to padding.
                            ptr += offset;
                        }
                        result.UnlockBits(bitmapData);
                        // Alpha is the only per-pixel effect of the mask; the colours are copied
                        // from the input unchanged.
                        return result;
                    }
                    catch
                    {
                        throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                    }
                }
                else
                    throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
            else
                throw new Exception("The IP tool does not work when applying a non 1-band or 3-bands mask to images. Please check the number of bands in the mask data.");
        }

        /// <summary>
        /// Builds a grey bitmap from input1, using input4 as a mask that chooses between full
        /// opacity (mask 0) and the given alpha (mask 255). input1 and input4 must be the same
        /// non-zero length.
        /// </summary>
        public unsafe Bitmap GetResultsToBitmap(Byte[] input1,
                                                Byte[] input4,
                                                int nColumns,
                                                int nRows, Byte alpha)
        {
            // Only the lengths of the two arrays are compared with each other. Neither is checked
            // against nColumns * nRows, and the loop indexes up to nColumns * nRows - 1.
            if ((input1.Length == input4.Length) && input1.Length!=0)
            {
                Bitmap result = new Bitmap(nColumns, nRows,
                                           PixelFormat.Format32bppArgb);
                try
                {
                    // Lock the bitmap's bits.
                    BitmapData bitmapData = result.LockBits(
                            new Rectangle(0, 0, nColumns, nRows),
                            ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                    // Define padding offset for each scan line.  
                    int offset = bitmapData.Stride - (bitmapData.Width * 4);
                    // Every pixel contains 4 values (ARGB).
                    byte* ptr = (byte*)bitmapData.Scan0;
                    int nIndex = 0;

                    for (int i = 0; i < nRows; ++i)
                    {
                        for (int j = 0; j < nColumns; ++j)
                        {
                            // Set scaled RGB values.
                            ptr[0] = input1[nIndex];
                            ptr[1] = input1[nIndex];
                            ptr[2] = input1[nIndex];
                            // input1 fills all three colour bytes, so this overload always
                            // produces a grey image. The mask only sets alpha: 0 gives opaque, 255
                            // gives the supplied alpha, and other values leave alpha unwritten.
                            if (input4[nIndex] == 0) ptr[3]=255;
                            else if (input4[nIndex] == 255) 
                                ptr[3]=alpha;
                            
                            // Advance to next pixel (32 bpp).
                            ptr += 4;
                            nIndex += 1;
                        }
                        // Advance to the next scan line due to padding.
                        ptr += offset;
                    }
                    // Unlock the bits from memory.
                    result.UnlockBits(bitmapData);
                    // Returned only after the bits have been unlocked.
                    return result;
                }
                catch
                {
                    throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                }
            }
            else
                throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
        }

        /// <summary>
        /// Converts three bands and a mask into a Bitmap; the mask makes a pixel transparent (0) or opaque (255).
        /// Perform "unsafe" code execution to help in cutting the time spent to build the image.
        /// </summary>
        /// <param name="input1">Output data for red input.</param>
        /// <param name="input2">Output data for green input.</param>
        /// <param name="input3">Output data for blue input.</param>
        /// <param name="input4">Mask data that sets the alpha channel.</param>
        /// <param name="nColumns">Number of columns (x-direction width).</param>
        /// <param name="nRows">Number of rows (y-direction width).</param>
        /// <returns>Output Bitmap data.</returns>
        public unsafe Bitmap GetResultsToBitmap(Byte[] input1,
                                                Byte[] input2,
                                                Byte[] input3,
                                                Byte[] input4,
                                                int nColumns,
                                                int nRows)
        {
            // Only input1 and input4 are compared. input2 and input3 are assumed to have the same
            // length, and a shorter one throws inside the loop, surfacing as the generic write
            // exception.
            if (input1.Length == input4.Length && input1.Length != 0)
            {
                Bitmap result = new Bitmap(nColumns, nRows,
                                           PixelFormat.Format32bppArgb);
                try
                {
                    // Lock the bitmap's bits.
                    BitmapData bitmapData = result.LockBits(
                            new Rectangle(0, 0, nColumns, nRows),
                            ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

                    // Define padding offset for each scan line.  
                    int offset = bitmapData.Stride - (bitmapData.Width * 4);
                    // Every pixel contains 4 values (ARGB).
                    byte* ptr = (byte*)bitmapData.Scan0;
                    int nIndex = 0;

                    for (int i = 0; i < nRows; ++i)
                    {
                        for (int j = 0; j < nColumns; ++j)
                        {
                            // Set scaled RGB values.
                            ptr[0] = input3[nIndex];
                            ptr[1] = input2[nIndex];
                            ptr[2] = input1[nIndex];
                            // Unlike the other mask overloads, a mask value of 0 here makes the
                            // pixel fully transparent and 255 makes it fully opaque. This matches
                            // the summary of this method.
                            if (input4[nIndex] == 0) ptr[3]=0;
                            else if (input4[nIndex] == 255) ptr[3]=255;

                            // Advance to next pixel (32 bpp).
                            ptr += 4;
                            nIndex += 1;
                        }
                        // Advance to the next scan line due to padding.
                        ptr += offset;
                    }
                    // Unlock the bits from memory.
                    result.UnlockBits(bitmapData);
                    // Returned only after the bits have been unlocked.
                    return result;
                }
                catch
                {
                    throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
                }
            }
            else
                throw new Exception("The dimension of the mask image doesn't match with the base image. Please check the original raw data.");
        }

        /// <summary>
        /// Combines the red channels of three bitmaps into one RGB bitmap; the first bitmap
        /// is read with a left/right pixel offset - overloaded method.
        /// </summary>
        /// <param name="input1">The image for the red channel</param>
        /// <param name="input2">The image for the green channel</param>
        /// <param name="input3">The image for the blue channel</param>
        /// <param name="nColumns">The number of samples (columns) of the image</param>
        /// <param name="nRows">The number of lines (rows) in the image</param>
        /// <param name="leftRightOffset">The number of left right pixel offset when creating 3D images.</param>
        /// <returns>The combined bitmap.</returns>
        protected Bitmap GetResultsToBitmap(Bitmap input1,
                                            Bitmap input2,
                                            Bitmap input3,
                                            int nColumns,
                                            int nRows,
                                            int leftRightOffset)
        {
            // Create my output bitmap image.
            // Use the 24bpp RGB format
            Bitmap result =
                new Bitmap(nColumns, nRows, PixelFormat.Format24bppRgb);

            try
            {
                // Left image for 3D effect
                for (int i = 0; i < result.Height; ++i)
                {
                    for (int j = 0; j < result.Width; ++j)
                    {
                        // Only the R component of each input bitmap is used. The first bitmap is
                        // read leftRightOffset pixels further right, so it must be at least
                        // nColumns + leftRightOffset pixels wide, or GetPixel throws and the
                        // exception below is raised.
                        Color newColor =
                            Color.FromArgb(input1.GetPixel(j + leftRightOffset, i).R,
                                           input2.GetPixel(j, i).R,
                                           input3.GetPixel(j, i).R);

                        // SetPixel runs once per pixel on the managed Bitmap. This overload uses a
                        // 24bpp result and no LockBits, unlike the byte-array overloads.
                        result.SetPixel(j, i, newColor);
                    }
                }

                // Each result pixel combines the red component taken from each of the three
                // bitmaps.
                return result;
            }
            catch
            {
                throw new Exception("Unable to write image - unable to combine the R channels of the 3 bitmaps into a bitmap.");
            }
        }

        /// <summary>
        /// Public method that converts three bands to a Bitmap, reading the red band with a
        /// left/right pixel offset - overloaded.
        /// Perform "unsafe" code execution to cut down on memory usage.
        /// </summary>
        /// <param name="input1">Output data from raw image for red input.</param>
        /// <param name="input2">Output data from raw image for green input.</param>
        /// <param name="input3">Output data from raw image for blue input.</param>
        /// <param name="nColumns">Number of columns in the results.</param>
        /// <param name="nRows">Number of rows in the results.</param>
        /// <param name="leftRightOffset">The pixel Offset between right and left</param>
        /// <returns>Output Bitmap data.</returns>
        public unsafe Bitmap GetResultsToBitmap(Byte[] input1,
                                                Byte[] input2,
                                                Byte[] input3,
                                                int nColumns,
                                                int nRows,
                                                int leftRightOffset)
        {
            // The output is nColumns wide. The inputs are wider by leftRightOffset samples per
            // row.
            Bitmap result = new Bitmap(nColumns, nRows, PixelFormat.Format32bppArgb);
            try
            {
                // LockBits gives direct access to the pixel memory, which must be released by
                // UnlockBits before the bitmap is used.
                BitmapData bitmapData = result.LockBits(
                            new Rectangle(0, 0, nColumns, nRows),
                            ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                // Define padding offset for each scan line.  
                int offset = bitmapData.Stride - (bitmapData.Width * 4);

                // Every pixel contains 4 values (ARGB).
                byte* ptr = (byte*)bitmapData.Scan0;
                int nIndex = 0;
                for (int i = 0; i < nRows; ++i)
                {
                    for (int j = 0; j < nColumns; ++j)
                    {
                        // The source arrays are read as rows of nColumns + leftRightOffset
                        // samples, wider than the output. With nColumns = 100 and an offset of 5,
                        // row i starts at 105 * i, green and blue take column j of that row and
                        // red takes column j + 5. Each input must hold at least nRows * (nColumns
                        // + leftRightOffset) bytes.
                        nIndex = i * (nColumns + leftRightOffset) + j;
                        // Set scaled RGB values.
                        ptr[0] = input3[nIndex];
                        ptr[1] = input2[nIndex];
                        // Shifting only the red band sideways against green and blue is what
                        // produces the left/right displacement between the eye images.
                        ptr[2] = input1[nIndex + leftRightOffset];
                        ptr[3] = 255; // default alpha value

                        // Advance to next pixel (32 bpp).
                        ptr += 4;
                    }
                    // Advance to the next scan line due to padding.
                    ptr += offset;
                }
                // Unlock the bits from memory.
                result.UnlockBits(bitmapData);
                // Every output pixel is written with full opacity.
                return result;
            }
            catch
            {
                throw new Exception("Unable to write image - unable to save the results to a Bitmap.");
            }
        }

        /// <summary>
        /// Reads the mask image named in the image processing option. Byte masks are returned as read;
        /// for float masks a pixel becomes 255 where it equals the no-data value and 0 elsewhere.
        /// </summary>
        /// <param name="inImgProcOption">The image processing option</param>
        /// <returns>The mask image, a byte array.</returns>
        public Byte[] ReadMask(ImageProcessingOption inImgProcOption)
        {
            // The mask is opened through the factory from the file named in the option,
            // independently of this image, so the mask may have its own sample type and band
            // count. The mask image is disposed when this method returns.
            using GenericImage gi=PdsImgProcessFactory.GetImage(inImgProcOption.ImgMaskFile);
            // A mask image that already reports itself as loaded returns null instead of its data.
            // Only a freshly read image produces a mask here.
            if (gi.BoolLoadImg==false)
            {
                // A failed read returns null and leaves NumBands unchanged.
                if (gi.ReadImg() == false) { return null; }
                else
                {
                    // NumBands is written back into the option so that the AddMask* methods later
                    // choose their 1-band or 3-band branch from the mask's real band count. It is
                    // set before the type checks, so it is updated even when null is returned
                    // below.
                    inImgProcOption.NumBands = gi.Bands; //return the number of bands from image
                    if (gi.Bands==1)
                    {
                        if (inImgProcOption.ImgMaskType == ImageProcessingOption.MaskDataTypes.BYTE)
                        {
                            // Byte masks are used as read; ApplyMask treats only values of 0 and
                            // 255 as meaningful.
                            Byte[] _myMaskData;//BYTE Type Loading
                            // A byte mask is returned as the same array the mask image holds,
                            // without copying, so later changes to either one are visible in both.
                            _myMaskData = gi.RawData;
                            return _myMaskData;
                        }
                        else if (inImgProcOption.ImgMaskType == ImageProcessingOption.MaskDataTypes.FLOAT)
                        {
                            Byte[] _myMaskData;//FLOAT Type Loading
                            Byte[] buf = gi.RawData;
                            // One output byte is produced for each four input bytes, so a 10-pixel
                            // float mask yields a 10-byte mask.
                            _myMaskData = new Byte[buf.Length / 4];
                            Byte [] tmp=new Byte[4];
                            Byte [] tmp_inv=new Byte[4];
                            // Walks the raw buffer four bytes per sample, so a mask of 6 float
                            // pixels is 24 bytes and fills 6 mask bytes. The loop reads buf[j + 3]
                            // on each pass, so the buffer length has to be a multiple of 4.
                            int tmp_cnt = 0;
                            {
                                                for (int j = 0; j < buf.Length; j += 4)
                                                {
                                                    tmp[0] = buf[j];
                                                    tmp[1] = buf[j + 1];
                                                    tmp[2] = buf[j + 2];
                                                    tmp[3] = buf[j + 3];
                                                    // Reverses the byte order before conversion.
                                                    // BitConverter reads in the host's byte order, so on
                                                    // a little-endian machine this treats each stored
                                                    // float as big-endian (most significant byte first).
                                                    tmp_inv[0] = tmp[3];
                                                    tmp_inv[1] = tmp[2];
                                                    tmp_inv[2] = tmp[1];
                                                    tmp_inv[3] = tmp[0];
                                                    float tmp_float = BitConverter.ToSingle(tmp_inv, 0);
                                                    Double tmp_float1 = tmp_float;
                                                    // MaskNoDataValue is a Nullable<Double>, so this
                                                    // difference is null when no no-data value is set.
                                                    // The cast to float on the next line then throws
                                                    // InvalidOperationException instead of producing a
                                                    // mask.
                                                    Double? tmp_value = tmp_float1 - inImgProcOption.MaskNoDataValue;
                                                    float tmp_factor = (float)tmp_value;
                                                    // A pixel is marked 255 only when it lies within
                                                    // 1e-06 of the no-data value; every other value
                                                    // becomes 0. For example, with a no-data value of
                                                    // -3.4e38 a pixel of exactly -3.4e38 gives 255 and a
                                                    // pixel of 0.5 gives 0.
                                                    if (Math.Abs(tmp_factor)<=1e-06)
                                                        _myMaskData[tmp_cnt]=255;
                                                    else _myMaskData[tmp_cnt]=0;
                                                    tmp_cnt++;
                                                }
                            }
                            return _myMaskData;
                        }
                        else return null;
                    }
                    else if (gi.Bands==3)
                    {
                        // The three-band mask is stored band after band, not interleaved. With
                        // Samples = 4 and Lines = 2, SL is 8: band 1 fills indices 0..7, band 2
                        // fills 8..15 and band 3 fills 16..23.
                        int SL = gi.Samples * gi.Lines;
                        Byte[] _myMaskData=new Byte[SL*3];
                        // Band values come back as text from GetRawList, so each one is parsed per
                        // pixel below. A value that does not fit the target type makes Convert
                        // throw.
                        String[] strRaw1 = gi.RawBand1.GetRawList();
                        String[] strRaw2 = gi.RawBand2.GetRawList();
                        String[] strRaw3 = gi.RawBand3.GetRawList();
                        // Each band's text is converted per pixel into its own block of the planar
                        // array.
                        if (inImgProcOption.ImgMaskType == ImageProcessingOption.MaskDataTypes.BYTE)
                        {
                            for (int ii = 0; ii < SL; ii++)
                            {
                                // Convert.ToByte accepts only text in the range 0..255, so a byte
                                // mask whose band text holds a larger or negative value throws
                                // OverflowException here.
                                _myMaskData[ii] = Convert.ToByte(strRaw1[ii]);
                                _myMaskData[ii + SL] = Convert.ToByte(strRaw2[ii]);
                                _myMaskData[ii + SL * 2] = Convert.ToByte(strRaw3[ii]);
                            }
                            return _myMaskData;
                        }
                        else if (inImgProcOption.ImgMaskType == ImageProcessingOption.MaskDataTypes.FLOAT)
                        {
                            for (int ii = 0; ii < SL; ii++)
                            {
                                float fl1=Convert.ToSingle(strRaw1[ii], System.Globalization.CultureInfo.InvariantCulture);
                                float fl2 = Convert.ToSingle(strRaw2[ii], System.Globalization.CultureInfo.InvariantCulture);
                                float fl3 = Convert.ToSingle(strRaw3[ii], System.Globalization.CultureInfo.InvariantCulture);
                                Double tmp_float1 = fl1;
                                // Uses the same no-data test as the single-band float path, once
                                // for each band. A null MaskNoDataValue throws on the cast in the
                                // same way.
                                Double? tmp_value = tmp_float1 - inImgProcOption.MaskNoDataValue;
                                float tmp_factor = (float)tmp_value;
                                if (Math.Abs(tmp_factor)<=1e-06)
                                    _myMaskData[ii] = 255;
                                else _myMaskData[ii] = 0;
                                tmp_float1 = fl2;
                                tmp_value = tmp_float1 - inImgProcOption.MaskNoDataValue;
                                tmp_factor = (float)tmp_value;
                                if (Math.Abs(tmp_factor)<=1e-06)
                                    _myMaskData[ii + SL] = 255;
                                else _myMaskData[ii + SL] = 0;
                                tmp_float1 = fl3;
                                tmp_value = tmp_float1 - inImgProcOption.MaskNoDataValue;
                                tmp_factor = (float)tmp_value;
                                if (Math.Abs(tmp_factor)<=1e-06)
                                    _myMaskData[ii + SL * 2] = 255;
                                else _myMaskData[ii + SL * 2] = 0;
                            }
                            return _myMaskData;
                        }
                        else return null;
                    }
                    else
                        return null;
                }
            }
            else
            {
                // Also reached when the mask reports itself loaded already. Callers must handle
                // null.
                return null;//not loaded/available here
            }
        }//ReadMask(option)
        
        /// <summary>
        /// Reads a region in a binary file. If one wants to read a section from the middle
        /// of the file, all that is needed is to specify the offset.
        /// </summary>
        /// <param name="nOffset">The offset into the file. Offset is in terms of bytes relative to the beginning of the file.</param>
        /// <param name="dataFullPath">The fully qualified path to the file.</param>
        /// <param name="nColumns">The number of columns of the region.</param>
        /// <param name="nRows">The number of rows in the data region.</param>
        /// <param name="imagePixelType">The sample type of the data.</param>
        /// <returns>Byte data, the raw bytes of the region.</returns>
        protected byte[] ReadPartialBinary(int nOffset,
                                           string dataFullPath,
                                           int nColumns, int nRows, 
                                           GenericImage.DataTypes imagePixelType) {

          // The sample type is recorded before validation, so ObjImgPixelType changes even when
          // this call then throws.
          ObjImgPixelType = imagePixelType;

          // Bad data values check (dimensional)
          if (nRows <= 0 || nColumns <= 0)
            throw (new Exception("PDS Image Processing library can not read this image, because the dimension values are not valid."));

            // Byte count to read, worked out from the sample count and the size of the sample
            // type.
            Int32 nBytes = 0;

          try
          {
            checked
            {
              // The checked block turns an overflow of the byte count into the dimension
              // exception. For example, 50000 x 50000 samples of type DOUBLE exceed Int32, while
              // 1024 x 1024 UINT16 gives 2,097,152 bytes.
              Int32 nTotalSize = nColumns * nRows;
              switch (imagePixelType)
              {
                case GenericImage.DataTypes.UINT16:
                case GenericImage.DataTypes.INT16:
                case GenericImage.DataTypes.INT16LSB:
                case GenericImage.DataTypes.UINT16LSB:
                    nBytes = nTotalSize * 2;
                    break;
                case GenericImage.DataTypes.UINT32:
                case GenericImage.DataTypes.INT32:
                case GenericImage.DataTypes.FLOAT:
                case GenericImage.DataTypes.FLOATPC:
                case GenericImage.DataTypes.INT32LSB:
                case GenericImage.DataTypes.UINT32LSB:
                    nBytes = nTotalSize * 4;
                    break;
                case GenericImage.DataTypes.DOUBLE:
                case GenericImage.DataTypes.DOUBLEPC:
                case GenericImage.DataTypes.INT64:
                case GenericImage.DataTypes.UINT64:
                case GenericImage.DataTypes.INT64LSB:
                case GenericImage.DataTypes.UINT64LSB:
                    nBytes = nTotalSize * 8;
                    break;
                case GenericImage.DataTypes.BYTE:
                    nBytes = nTotalSize * 1;
                    break;
                default:
                    throw (new Exception("PDS Image Processing library can not read this type of image."));
              }
            }
          }
          catch (OverflowException)
          {
            throw (new Exception("PDS Image Processing library can not read this image, because the dimension values are not valid."));
          }

          // The whole path is lowercased, not just the extension, and the lowercased path is the
          // one opened. ".lbl" is replaced anywhere it appears in the path.
          dataFullPath = dataFullPath.ToLowerInvariant();
          if (dataFullPath.Contains(".lbl"))
          {           
              dataFullPath=dataFullPath.Replace(".lbl", ".img");
          }

            using (BinaryReader br = new BinaryReader(File.Open(dataFullPath, FileMode.Open, FileAccess.Read)))
            {
                Int32 startInd = nOffset;
                // nOffset is an absolute byte position from the start of the data file, for
                // example one taken from CalculateImageOffset.
                br.BaseStream.Position = startInd;
                // Replaced by the read result when the sizes match.
                Byte[] inputArray = new Byte[nBytes];
                
                Byte[] imageBytes = br.ReadBytes(nBytes);
                int arraySize = imageBytes.Length;
                // ReadBytes returns fewer bytes at end of file instead of failing, so a short file
                // is detected here and reported as a label/data size mismatch.
                if (arraySize == nBytes)
                {
                    inputArray = imageBytes;
                    return inputArray;
                }
                else
                    throw (new Exception("The real image size doesn't match with what put in the label. Please check this product saved at " + dataFullPath));
            }
        }

        /// <summary>
        /// Reads a binary file (the data type is set by the parameter imagePixelType). 
        /// The output of this method is a byte data type. Note that the Stretching is always performed on
        /// the byte data type.
        /// </summary>
        /// <param name="nOffset">The offset into the file. Offset is in terms of bytes relative to the beginning of the file.</param>
        /// <param name="dataFullPath">Fully qualified path to the data file.</param>
        /// <param name="nColumns">Number of columns (x) in this data file.</param>
        /// <param name="nRows">Number of rows (y) in this data file.</param>
        /// <param name="nBands">Number of bands in this data file.</param>
        /// <param name="imagePixelType">The sample type of the data.</param>
        /// <returns>The byte data</returns>
        protected byte[] ReadBinary(int nOffset,
                                    string dataFullPath,
                                    int nColumns, int nRows, int nBands,
                                    GenericImage.DataTypes imagePixelType)
        {
            ObjImgPixelType = imagePixelType;

            // Bad data values check (dimensional)
            if (nRows <= 0 || nColumns <= 0 || nBands < 0)
                throw (new Exception("PDS Image Processing library can not read this image, because the dimension values are not valid."));

            // Byte count to read, covering every band.
            Int32 nBytes = 0;

            try
            {
                checked
                {
                    // nBands of 0 passes the check above and gives nBytes = 0, which returns an
                    // empty array without error. Negative counts are rejected.
                    Int32 nTotalSize = nColumns * nRows * nBands;
                    switch (imagePixelType)
                    {
                        case GenericImage.DataTypes.UINT16:
                        case GenericImage.DataTypes.INT16:
                        case GenericImage.DataTypes.INT16LSB:
                        case GenericImage.DataTypes.UINT16LSB:
                            nBytes = nTotalSize * 2;
                            break;
                        case GenericImage.DataTypes.UINT32:
                        case GenericImage.DataTypes.INT32:
                        case GenericImage.DataTypes.FLOAT:
                        case GenericImage.DataTypes.FLOATPC:
                        case GenericImage.DataTypes.INT32LSB:
                        case GenericImage.DataTypes.UINT32LSB:
                            nBytes = nTotalSize * 4;
                            break;
                        case GenericImage.DataTypes.DOUBLE:
                        case GenericImage.DataTypes.DOUBLEPC:
                        case GenericImage.DataTypes.INT64:
                        case GenericImage.DataTypes.UINT64:
                        case GenericImage.DataTypes.INT64LSB:
                        case GenericImage.DataTypes.UINT64LSB:
                            nBytes = nTotalSize * 8;
                            break;
                        case GenericImage.DataTypes.BYTE:
                            nBytes = nTotalSize * 1;
                            break;
                        default:
                            throw (new Exception("PDS Image Processing library can not read this type of image."));
                    }
                }
            }
            catch (OverflowException)
            {
                throw (new Exception("PDS Image Processing library can not read this image, because the dimension values are not valid."));
            }

            // As in ReadPartialBinary, the opened path is the lowercased form of the given one.
            dataFullPath = dataFullPath.ToLowerInvariant();
            if (dataFullPath.Contains(".lbl"))
            {
                dataFullPath = dataFullPath.Replace(".lbl", ".img");
                // If no .img file exists next to the label, a .dat file with the same name is
                // tried. If that is also missing, File.Open throws.
                if (!File.Exists(dataFullPath))
                {
                    dataFullPath = dataFullPath.Replace(".img", ".dat");
                }
            }

            {
                using (BinaryReader br = new BinaryReader(File.Open(dataFullPath, FileMode.Open, FileAccess.Read)))
                {
                    Int32 startInd = nOffset;
                    br.BaseStream.Position = startInd;
                    Byte[] inputArray = new Byte[nBytes];
                    Byte[] imageBytes = br.ReadBytes(nBytes);
                    int arraySize = imageBytes.Length;
                    if (arraySize == nBytes)
                    {
                        inputArray = imageBytes;
                        return inputArray;
                    }
                    else
                        throw (new Exception("The real image size doesn't match with what put in the label. Please check this product saved at " + dataFullPath));
                }
            }
        }

        /// <summary>
        /// Reads a binary file (by setting the desired data type in the parameter imagePixelType). 
        /// The output of this method is a byte data type. The file is only read when enough memory is available.
        /// </summary>
        /// <param name="nOffset">The offset into the file. Offset is in terms of bytes relative to the beginning of the file.</param>
        /// <param name="dataFullPath">Fully qualified path to the data file.</param>
        /// <param name="nColumns">Number of columns (x) in this data file.</param>
        /// <param name="nRows">Number of rows (y) in this data file.</param>
        /// <param name="nBands">Number of bands in this data file.</param>
        /// <param name="imagePixelType">The type of the data in the binary file being read.</param>
        /// <returns>The byte data</returns> 
        protected byte[] ReadBinary2(int nOffset, string dataFullPath,
                                        int nColumns, int nRows, int nBands,
                                        GenericImage.DataTypes imagePixelType)
        {
            // Bad data values check (dimensional)
            if (nRows <= 0 || nColumns <= 0 || nBands < 0)
                throw (new Exception("PDS Image Processing library can not read this image, because the dimension values are not valid."));

            Int32 nBytes = 0;

            try
            {
                checked
                {
                    // The same size rule as ReadBinary: an overflow becomes the dimension
                    // exception and a band count of 0 gives an empty read.
                    Int32 nTotalSize = nColumns * nRows * nBands;
                    switch (imagePixelType)
                    {
                        case GenericImage.DataTypes.UINT16:
                        case GenericImage.DataTypes.INT16:
                        case GenericImage.DataTypes.INT16LSB:
                        case GenericImage.DataTypes.UINT16LSB:
                            nBytes = nTotalSize * 2;
                            break;
                        case GenericImage.DataTypes.UINT32:
                        case GenericImage.DataTypes.INT32:
                        case GenericImage.DataTypes.FLOAT:
                        case GenericImage.DataTypes.FLOATPC:
                        case GenericImage.DataTypes.INT32LSB:
                        case GenericImage.DataTypes.UINT32LSB:
                            nBytes = nTotalSize * 4;
                            break;
                        case GenericImage.DataTypes.DOUBLE:
                        case GenericImage.DataTypes.DOUBLEPC:
                        case GenericImage.DataTypes.INT64:
                        case GenericImage.DataTypes.UINT64:
                        case GenericImage.DataTypes.INT64LSB:
                        case GenericImage.DataTypes.UINT64LSB:
                            nBytes = nTotalSize * 8;
                            break;
                        case GenericImage.DataTypes.BYTE:
                            nBytes = nTotalSize * 1;
                            break;
                        default:
                            throw (new Exception("PDS Image Processing library can not read this type of image."));
                    }
                }
            }
            catch (OverflowException)
            {
                throw (new Exception("PDS Image Processing library can not read this image, because the dimension values are not valid."));
            }

            //Check Memory Space
            Boolean boolMem = PerformanceInfo.CheckComputerSpace(nBytes);

            // The file name is kept only for the low-memory message.
            String strFileKey = System.IO.Path.GetFileNameWithoutExtension(dataFullPath);
            // As in ReadBinary, the opened path is the lowercased form of the given one, so a
            // ".LBL" label is swapped to its ".img" file too.
            dataFullPath = dataFullPath.ToLowerInvariant();
            if (dataFullPath.Contains(".lbl"))
                dataFullPath = dataFullPath.Replace(".lbl", ".img");
            
            if (boolMem)
            {
                // The array is allocated only once the memory check has passed.
                Byte[] inputArray = new Byte[nBytes];
                using (FileStream fs = new FileStream(dataFullPath,
                                            FileMode.Open, FileAccess.Read))
                {
                    StreamReader sr = null;
                    try
                    {
                        sr = new StreamReader(fs);
                        Int32 startInd = nOffset;
                        // The StreamReader wraps the same FileStream, so seeking its BaseStream
                        // positions fs for the Read that follows.
                        sr.BaseStream.Seek(startInd, SeekOrigin.Begin);
                        // A single FileStream.Read may return fewer bytes than requested, so it
                        // reads on until the array is full or the file ends; a short file is a
                        // label/data size mismatch, as in ReadBinary.
                        int nRead = 0, nLast;
                        while (nRead < inputArray.Length && (nLast = fs.Read(inputArray, nRead, inputArray.Length - nRead)) > 0)
                            nRead += nLast;
                        if (nRead != inputArray.Length)
                            throw (new Exception("The real image size doesn't match with what put in the label. Please check this product saved at " + dataFullPath));
                        fs.Close();
                    }
                    catch (System.Exception caughtEx)
                    {
                        // Read errors are printed, the streams closed and the error passed on, so
                        // no partly filled array is returned.
                        Console.WriteLine(caughtEx.Message);
                        try
                        {
                            if (fs != null) fs.Close();
                        }
                        catch
                        {
                        }
                        try
                        {
                            if (sr != null) sr.Close();
                        }
                        catch
                        {
                        }
                        throw;
                    }
                }//using 
                return inputArray;
            }
            else
            {
                // No array is read, and null tells the caller that the image was not loaded.
                Console.WriteLine("The system doesn't have enough memory to process the image " + strFileKey + "!");
                return null;
            }
        }

        /// <summary>
        /// An internal method that retrieves the number of samples (columns) in the image, while
        /// reading from a .LBL file.
        /// </summary>
        /// <param name="inLabel">The label information; contains vital information 
        /// about the the image.
        /// </param>
        /// <returns>The number of samples (columns) in the image.</returns>
        protected int GetImageSamplesFromPdsGeoLabel(PDSGeoLabelSimple inLabel)
        {
            if (inLabel != null)
            {
                // A label without a sample count throws instead of returning 0, so a valid image
                // always has a known width.
                Int32? nSamples = inLabel.IMAGE_LINE_SAMPLES_INT;
                if (nSamples.HasValue)
                {
                    // The sample count comes straight from the label without a range check;
                    // ReadBinary rejects values that are not positive.
                    return (nSamples.Value);
                }
                else
                    throw new Exception("PDS Image Processing library does not currently support images with unknown sample size.");
            }
            else
                throw new Exception("PDS Image Processing library does not currently support images without label information.");
        }
        /// <summary>
        /// An internal method that retrieves the number of samples (columns) in the image, while
        /// reading from a .XML file.
        /// </summary>
        /// <param name="inLabel">The PDS_V4 label information; contains vital information 
        /// about the the image.
        /// </param>
        /// <returns>The number of samples (columns) in the image.</returns>
        protected int GetImageSamplesFromPds4GeoLabel(PDSGeoLabel4Simple inLabel)
        {
            if (inLabel != null)
            {
                Int32? nSamples = inLabel.IMAGE_LINE_SAMPLES_INT;
                if (nSamples.HasValue)
                {
                    return (nSamples.Value);
                }
                else
                    throw new Exception("PDS Image Processing library does not currently support images with unknown sample size.");
            }
            else
                throw new Exception("PDS Image Processing library does not currently support images without label information.");
        }

        /// <summary>
        /// An internal method that retrieves the number of lines (rows) in the image, while
        /// reading from a .LBL file.
        /// </summary>
        /// <param name="inLabel">The label information; contains vital information 
        /// about the the image.
        /// </param>
        /// <returns>The number of lines (rows) in the image.</returns>
        protected int GetImageLinesFromPdsGeoLabel(PDSGeoLabelSimple inLabel)
        {
            if (inLabel != null)
            {
                // A missing line count throws in the same way as a missing sample count.
                Int32? nLines = inLabel.IMAGE_LINES_INT;
                if (nLines.HasValue)
                {
                    return (nLines.Value);
                }
                else
                    throw new Exception("PDS Image Processing library does not currently support images with unknown line size.");
            }
            else
                throw new Exception("PDS Image Processing library does not currently support images without label information.");
        }
        /// <summary>
        /// An internal method that retrieves the number of lines (rows) in the image, while
        /// reading from a .XML file.
        /// </summary>
        /// <param name="inLabel">The VICAR-mode PDS_V4 label information; contains vital information 
        /// about the the image.
        /// </param>
        /// <returns>The number of lines (rows) in the image.</returns>
        protected int GetImageLinesFromPds4GeoLabel(PDSGeoLabel4Simple inLabel)
        {
            if (inLabel != null)
            {
                Int32? nLines = inLabel.IMAGE_LINES_INT;
                if (nLines.HasValue)
                {
                    // The PDS4 line count comes straight from the label in the same way.
                    return (nLines.Value);
                }
                else
                    throw new Exception("PDS Image Processing library does not currently support images with unknown line size.");
            }
            else
                throw new Exception("PDS Image Processing library does not currently support images without label information.");
        }

        /// <summary>
        /// An internal method that retrieves the image offset (number of bytes)in the image, while
        /// reading from a .XML file.
        /// </summary>
        /// <param name="inLabel">The VICAR-mode PDS_V4 label information; contains vital information 
        /// about the the image.
        /// </param>
        /// <returns>The offset of the image in the img file given in the VICAR XML file.</returns>
        protected int GetImageOffsetFromPds4GeoLabel(PDSGeoLabel4Simple inLabel)
        {
            if (inLabel != null)
            {
                // The label offset is cast to int, so values beyond Int32 range do not survive the
                // conversion.
                Int32 nOffset = (int)inLabel.IMAGE_READ_OFFSET;
                return (nOffset);
            }
            else
                throw new Exception("PDS Image Processing library does not currently support images without label information.");
        }
        /// <summary>
        /// An internal method that retrieves the image offset of band 2 (number of bytes)in the image, while
        /// reading from a .XML file.
        /// </summary>
        /// <param name="inLabel">The VICAR-mode PDS_V4 label information; contains vital information 
        /// about the the image.
        /// </param>
        /// <returns>The offset of the image in the img file given in the VICAR XML file.</returns>
        protected int GetImageGOffsetFromPds4GeoLabel(PDSGeoLabel4Simple inLabel)
        {
            if (inLabel != null)
            {
                // The green-band offset is taken from the label as is and cast to int.
                Int32 nOffset = (int)inLabel.IMAGE_READ_OFFSETG;
                return (nOffset);
            }
            else
                throw new Exception("PDS Image Processing library does not currently support images without label information.");
        }

        /// <summary>
        /// An internal method that retrieves the image offset of band 3 (number of bytes)in the image, while
        /// reading from a .XML file.
        /// </summary>
        /// <param name="inLabel">The VICAR-mode PDS_V4 label information; contains vital information 
        /// about the the image.
        /// </param>
        /// <returns>The offset of the image in the img file given in the VICAR XML file.</returns>
        protected int GetImageBOffsetFromPds4GeoLabel(PDSGeoLabel4Simple inLabel)
        {
            if (inLabel != null)
            {
                // The blue-band offset is taken from the label as is and cast to int.
                Int32 nOffset = (int)inLabel.IMAGE_READ_OFFSETB;
                return (nOffset);
            }
            else
                throw new Exception("PDS Image Processing library does not currently support images without label information.");
        }
        /// <summary>
        /// A protected member that is used to help to create GenericImage
        /// </summary>
        /// <param name="strinBandStorageType">The band storage type given in the label</param>
        /// <returns>The matching interleave type</returns>
        protected GenericImage.ImageInterleaveTypes GetImageInterleaveTypeFromString(string strinBandStorageType)
        {
            GenericImage.ImageInterleaveTypes myTypeResults = ImageInterleaveTypes.NONE;
            // Only BSQ and BIL spellings are recognised. Everything else, including
            // sample-interleaved names, maps to NONE, so BIP is never returned. A null string
            // throws NullReferenceException.
            switch (strinBandStorageType.ToUpper())
            {
                case "BSQ":
                    myTypeResults = ImageInterleaveTypes.BSQ;
                    break;
                case "BAND_SEQUENTIAL":
                    myTypeResults = ImageInterleaveTypes.BSQ;
                    break;
                case "LINE_INTERLEAVED":
                    myTypeResults = ImageInterleaveTypes.BIL;
                    break;
                case "BIL":
                    myTypeResults = ImageInterleaveTypes.BIL;
                    break;
                default:
                    myTypeResults = ImageInterleaveTypes.NONE;
                    break;
            }

            // The default is NONE, meaning the label's axes already match the image axes.
            return myTypeResults;

        }

        
        /// <summary>
        /// An internal method that calculates the image offset inside the .IMG file, while
        /// reading from a .LBL file.
        /// </summary>
        /// <param name="inLabel">The label information; contains vital information about the the image.</param>
        /// <returns>The image offset inside the .IMG file.</returns>
        protected int CalculateImageOffset(PDSGeoLabelSimple inLabel)
        {
            // Both lookups return 0 when the keyword is absent, which makes the offset 0.
            int nImageRecords = FindIntValueFromPdsGeoLabel(inLabel, "^IMAGE");
            int nRecBytes = FindIntValueFromPdsGeoLabel(inLabel, "RECORD_BYTES");
            int nOffsetInBytes = CalculateGroundPdsImageOffset(nImageRecords, nRecBytes);
            return nOffsetInBytes;
        }
        /// <summary>
        /// An internal method that calculates the image offset inside the .IMG file, while
        /// reading from a .XML file.
        /// </summary>
        /// <param name="inLabel">The PDS_V4 label information; contains vital information about the the image.</param>
        /// <returns>The image offset inside the .IMG file.</returns>
        protected int CalculateImageOffset(PDSGeoLabel4Simple inLabel)
        {   
            //PDS_v4 image pixel starting address in the file of img
            int nRecBytes = GetImageLinesFromPds4GeoLabel(inLabel);
            int nPixelBytes = 0;
            // Pixel size in bytes for the current sample type. OTHER leaves it at 0.
            if (ObjImgPixelType == GenericImage.DataTypes.BYTE) nPixelBytes = 1;
            else if (ObjImgPixelType == GenericImage.DataTypes.UINT16 || ObjImgPixelType == GenericImage.DataTypes.INT16
                || ObjImgPixelType == GenericImage.DataTypes.INT16LSB || ObjImgPixelType == GenericImage.DataTypes.UINT16LSB)
                nPixelBytes =2;
            else if (ObjImgPixelType == GenericImage.DataTypes.UINT32 || ObjImgPixelType == GenericImage.DataTypes.INT32
                || ObjImgPixelType == GenericImage.DataTypes.FLOAT || ObjImgPixelType == GenericImage.DataTypes.FLOATPC
                || ObjImgPixelType == GenericImage.DataTypes.INT32LSB || ObjImgPixelType == GenericImage.DataTypes.UINT32LSB)
                nPixelBytes = 4;
            else if (ObjImgPixelType == GenericImage.DataTypes.DOUBLE || ObjImgPixelType == GenericImage.DataTypes.DOUBLEPC
                || ObjImgPixelType == GenericImage.DataTypes.INT64 || ObjImgPixelType == GenericImage.DataTypes.UINT64
                || ObjImgPixelType == GenericImage.DataTypes.INT64LSB || ObjImgPixelType == GenericImage.DataTypes.UINT64LSB)
                nPixelBytes = 8;
            int nRecordBytes = GetImageSamplesFromPds4GeoLabel(inLabel) * nPixelBytes;
            //The offset of the image in the img file given in the VICAR XML file
            int nOffsetInBytes = GetImageOffsetFromPds4GeoLabel(inLabel);
            return nOffsetInBytes;
        }

        /// <summary>
        /// An internal method that calculates the image offset inside the .IMG file, while
        /// reading from a .XML file.
        /// </summary>
        /// <param name="inLabel">The PDS_V4 label information; contains vital information about the the image.</param>
        /// <param name="offsetGreen">Pixel offset of image band 2 when using multichanel image</param>
        /// <param name="offsetBlue">Pixel offset of image band 3 when using multichanel image</param>
        /// <returns>The image offset inside the .IMG file.</returns>
        protected int CalculateImageOffset(PDSGeoLabel4Simple inLabel, out int offsetGreen, out int offsetBlue)
        {
            int nRecBytes = GetImageLinesFromPds4GeoLabel(inLabel);
            int nPixelBytes = 0;
            if (ObjImgPixelType == GenericImage.DataTypes.BYTE) nPixelBytes = 1;
            else if (ObjImgPixelType == GenericImage.DataTypes.UINT16 || ObjImgPixelType == GenericImage.DataTypes.INT16
                || ObjImgPixelType == GenericImage.DataTypes.INT16LSB || ObjImgPixelType == GenericImage.DataTypes.UINT16LSB)
                nPixelBytes = 2;
            else if (ObjImgPixelType == GenericImage.DataTypes.UINT32 || ObjImgPixelType == GenericImage.DataTypes.INT32
                || ObjImgPixelType == GenericImage.DataTypes.FLOAT || ObjImgPixelType == GenericImage.DataTypes.FLOATPC
                || ObjImgPixelType == GenericImage.DataTypes.INT32LSB || ObjImgPixelType == GenericImage.DataTypes.UINT32LSB)
                nPixelBytes = 4;
            else if (ObjImgPixelType == GenericImage.DataTypes.DOUBLE || ObjImgPixelType == GenericImage.DataTypes.DOUBLEPC
                || ObjImgPixelType == GenericImage.DataTypes.INT64 || ObjImgPixelType == GenericImage.DataTypes.UINT64
                || ObjImgPixelType == GenericImage.DataTypes.INT64LSB || ObjImgPixelType == GenericImage.DataTypes.UINT64LSB)
                nPixelBytes = 8;
            // Record size in bytes is the sample count times the pixel size.
            int nRecordBytes = GetImageSamplesFromPds4GeoLabel(inLabel) * nPixelBytes;
            //The offset of the image in the img file given in the VICAR XML file
            int nOffsetInBytes = GetImageOffsetFromPds4GeoLabel(inLabel);
            // Band offsets are read only when the label declares at least three bands. Otherwise
            // both are 0, which would point band 2 and band 3 at the start of the file.
            if (inLabel.IMAGE_BANDS_INT>=3)
            {
                offsetGreen = GetImageGOffsetFromPds4GeoLabel(inLabel); //The offset of band 2 in the img file given in the VICAR XML file
                offsetBlue = GetImageBOffsetFromPds4GeoLabel(inLabel); //The offset of band 3 in the img file given in the VICAR XML file
            }
            else
            {
                offsetGreen = 0;
                offsetBlue = 0;
            }
            return nOffsetInBytes;
        }
        /// <summary>
        /// An internal method that calculates and provides the image offset inside the .IMG file
        /// </summary>
        /// <param name="nImageRecords">The number of image records; skip label records, records in front of image records (since image might not be the first dataset)
        /// </param>
        /// <param name="nRecBytes">The number of records bytes</param>
        /// <returns>The byte offset of the image contained in the .IMG file</returns>
        private int CalculateGroundPdsImageOffset(int nImageRecords, int nRecBytes)
        {
            int nOffsetInBytes = 0;
            // The first record contains no image data.
            if (nImageRecords > 0)
                nOffsetInBytes = ((nImageRecords - 1) * nRecBytes);
            return nOffsetInBytes;
        }

        /// <summary>
        /// An internal method that retrieves an integer value from the label information for the particular
        /// label name inputted.
        /// </summary>
        /// <param name="inLabel">The label information; contains vital information about the the image.</param>
        /// <param name="strLabel">The desired label name or element name (within the label or object)</param>
        /// <returns>A integer value</returns>
        private int FindIntValueFromPdsGeoLabel(PDSGeoLabelSimple inLabel, string strLabel)
        {
            // A negative index means the keyword is absent, and the method then returns 0.
            int nLblIndex = inLabel.FindKeywordSetIndex(strLabel);

            int strImageOffset = 0;
            // Found the label
            if (nLblIndex >= 0)
            {


                PDSGeoLabelKeywordSet foundKeywordSet = inLabel.GetKeywordSet(nLblIndex);

                PDSGeoLabelKeywordSet.PointerSet[] pPointerSet = foundKeywordSet.GetPointer();
                if (pPointerSet != null && pPointerSet.Length != 0)
                {
                    // File-relative and label-relative pointers both yield the raw Offset value.
                    // No adjustment is made for either kind.
                    if (pPointerSet[0].OffsetType == PDSGeoLabelKeywordSet.PointerSet.OffsetTypes.FileRelative)
                    {
                        strImageOffset = pPointerSet[0].Offset;
                    }
                    else if (pPointerSet[0].OffsetType == PDSGeoLabelKeywordSet.PointerSet.OffsetTypes.LabelRelative)
                    {
                        strImageOffset = pPointerSet[0].Offset;
                    }
                }
                else // if there are no pointers then the simple conversion
                {
                    // Without a pointer, the keyword's unquoted value is parsed as an integer.
                    // Non-numeric text throws FormatException.
                    strImageOffset = Convert.ToInt32(inLabel.GetKeywordSet(nLblIndex).ValuewoQuotes);
                }
            }
            return strImageOffset;
        }

        /// <summary>
        /// Gets the sample type this library uses from the "native" description of the image pixel (data) type
        /// given in a label. The sample type is compared case insensitively. Some examples of 
        /// data types are "IEEE_REAL", "MSB_UNSIGNED_INTEGER", etc.
        /// </summary>
        /// <param name="strInDataBytes">The number of bits per pixel (available in PDS labels)</param>
        /// <param name="strInSampleType">The data type (in the form of a string).</param>
        /// <returns>The image data as in the form of the data type that this library can interpret</returns>
        public static GenericImage.DataTypes GetImageInSampleTypeFromString(string strInDataBytes,
                                                                            string strInSampleType)
        {
          GenericImage.DataTypes typeResult = GenericImage.DataTypes.OTHER;
          // Force to uppercase
          strInSampleType = strInSampleType?.ToUpperInvariant();
          // strInDataBytes is compared as text holding the bit count ("8", "16", "32", "64"), not
          // a byte count, and must match exactly with no spaces.
          if ((strInDataBytes == "8") &&
              (strInSampleType == "UNSIGNED_INTEGER" || // 8-bit unsigned integer
              strInSampleType == "MAC_UNSIGNED_INTEGER" || // 8-bit Mac unsigned integer (big-endian)
              strInSampleType == "SUN_UNSIGNED_INTEGER" || // 8-bit unsigned integer
              strInSampleType == "LSB_INTEGER")) // 8-bit unsigned integer
            typeResult = GenericImage.DataTypes.BYTE;
          // order of precedence is important that start of the word is seen first!
          else if (strInSampleType == "UNSIGNEDBYTE") //mslice!
            typeResult = GenericImage.DataTypes.BYTE;
          else if ((strInDataBytes == "16") && strInSampleType == "MSB_UNSIGNED_INTEGER") // 16-bit unsigned integer
            typeResult = GenericImage.DataTypes.UINT16;
          else if ((strInDataBytes == "16") && // 16-bit signed integer
                  strInSampleType == "MSB_INTEGER")
            typeResult = GenericImage.DataTypes.INT16;
          else if (strInSampleType == "SIGNEDMSB2") //mslice!!
            typeResult = GenericImage.DataTypes.INT16;
          else if ((strInDataBytes == "32") && // 32-bit Mac unsigned integer (big-endian)
                   strInSampleType == "MSB_UNSIGNED_INTEGER")
            typeResult = GenericImage.DataTypes.UINT32;
          else if ((strInDataBytes == "32") && // 32-bit Mac signed integer (big-endian)
                    strInSampleType == "MSB_INTEGER")
            typeResult = GenericImage.DataTypes.INT32;
          else if ((strInDataBytes == "32") && ((strInSampleType == "IEEE_REAL") || // 32-bit IEEE floating point (big endian)
                                                 strInSampleType == "FLOAT" ||
                                                 strInSampleType == "MAC_REAL" ||
                                                 strInSampleType == "REAL" || // 32-bit Mac floating point (big-endian)
                                                 strInSampleType == "SUN_REAL")) // 32-bit Sun floating point (big-endian)
            typeResult = GenericImage.DataTypes.FLOAT;
          else if (strInSampleType == "IEEE754MSBSINGLE") // 32-bit IEEE floating point (big endian)
            typeResult = GenericImage.DataTypes.FLOAT;
          else if (strInSampleType == "IEEE754LSBSINGLE") // 32-bit IEEE floating point (little endian)
            typeResult = GenericImage.DataTypes.FLOATPC;
          else if ((strInDataBytes == "32") && // 32-bit VAX / PC IEEE floating point
                   strInSampleType == "PC_REAL")
            typeResult = GenericImage.DataTypes.FLOATPC;
          else if (strInSampleType == "SIGNEDMSB8") // 64-bit signed integer
            typeResult = GenericImage.DataTypes.INT64;
          else if (strInSampleType == "UNSIGNEDMSB8") // 64-bit unsigned integer
            typeResult = GenericImage.DataTypes.UINT64;
          else if ((strInDataBytes == "64") && // 64-bit IEEE floating point
                   strInSampleType == "IEEE_REAL")
            typeResult = GenericImage.DataTypes.DOUBLE;
          else if ((strInDataBytes == "64") && // 64-bit PC IEEE floating point
                   strInSampleType == "PC_REAL")
            typeResult = GenericImage.DataTypes.DOUBLEPC;
          else if (strInSampleType == "IEEE754MSBDOUBLE") // 64-bit IEEE floating point (big endian)
            typeResult = GenericImage.DataTypes.DOUBLE;
          else if (strInSampleType == "IEEE754LSBDOUBLE") // 64-bit IEEE floating point (little endian)
            typeResult = GenericImage.DataTypes.DOUBLEPC;
          else if (strInSampleType == "SIGNEDLSB2") // 16-bit signed integer
            typeResult = GenericImage.DataTypes.INT16LSB;
          else if (strInSampleType == "UNSIGNEDLSB2" || strInSampleType == "LSB_INTEGER") // 16-bit unsigned integer  
            typeResult = GenericImage.DataTypes.UINT16LSB;
          else if (strInSampleType == "SIGNEDLSB4") // 32-bit signed integer
            typeResult = GenericImage.DataTypes.INT32LSB;
          else if (strInSampleType == "UNSIGNEDLSB4") // 32-bit unsigned integer
            typeResult = GenericImage.DataTypes.UINT32LSB;
          else if (strInSampleType == "SIGNEDLSB8") // 64-bit signed integer
            typeResult = GenericImage.DataTypes.INT64LSB;
          else if (strInSampleType == "UNSIGNEDLSB8") // 64-bit unsigned integer
            typeResult = GenericImage.DataTypes.UINT64LSB;

          // Anything not matched stays OTHER, which ReadBinary and ReadPartialBinary reject with
          // an exception.
          return typeResult;
        } //GetImageInSampleTypeFromString()
    }//GenericImage
}
