using System;
using PDS.Geo.Core;

namespace ip
{
    /// <summary>
    /// This class focus on dealing with an unsigned integer image 
    /// read from LSB (Least Significant Byte) format and 
    /// processing it into a map of bytes by series of methods.
    /// 1 Byte unsigned integer 
    /// MSB:
    /// Byte0
    /// LSB:
    /// Byte0
    /// 2 Bytes unsigned integer 
    /// MSB: 
    /// Byte0         Byte1 
    /// bbbb bbbb, bbbb bbbb
    /// 1st bit is the leading bit
    /// LSB: 
    /// Byte1           Byte0
    /// bbbb bbbb, bbbb bbbb
    /// 1st bit is the leading bit
    /// 3 Bytes unsigned integer 
    /// MSB: 
    /// Byte0                  Byte1         Byte2
    /// iiii iiiibbbbbbbb bbbb bbbb  
    /// 1st bit is the leading bit
    /// LSB: 
    /// Byte2           Byte1        Byte0
    /// bbbb bbbb, bbbb bbbb, ???? ???? 
    /// 1st bit is the leading bit
    /// 4 Bytes unsigned integer 
    /// MSB: 
    /// Byte0        Byte1       Byte2       Byte3 
    /// bbbb bbbb, bbbb bbbb, bbbb bbbb, bbbb bbbb 
    /// 1st bit is the leading bit
    /// LSB: 
    /// Byte3        Byte2       Byte1       Byte0 
    /// bbbb bbbb, bbbb bbbb, bbbb bbbb, bbbb bbbb
    /// 1st bit is the leading bit
    /// 
    /// </summary>
    [Serializable]
    public class PdsRaw1BandImgUInt32LSB : PdsRaw1BandImgUInt32
    {


        // *************************
        // #region PROPERTY of Class
        // *************************
        /// <summary>
        /// The type is DataTypes.UINT32LSB.
        /// </summary>
        public override GenericImage.DataTypes ImgPixelType
        { get { return GenericImage.DataTypes.UINT32LSB; } }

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
        public PdsRaw1BandImgUInt32LSB(int nColumns, int nRows, string dataFullPath)
            : base(nColumns, nRows, dataFullPath)
        {
            // The base constructor has already run Setup as UINT32. Running it again here records
            // the pixel type as UINT32LSB.
            Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.UINT32LSB);
        }

        /// <summary>
        /// Construct with inputs from PDS by PdsGeoLabel as PDS3 or simplified PDS4
        /// </summary>
        /// <param name="inLabel">A PDS geographic label object with basic value as inputs</param>
        public PdsRaw1BandImgUInt32LSB(PDSGeoLabelSimple inLabel)
            : base(inLabel)
        {
            // The base constructor set the type to UINT32 first, so setting UINT32LSB afterwards
            // makes this class report the LSB type.
            SetupByPdsGeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.UINT32LSB;
        }


        /// <summary>
        /// Construct with inputs from PDS4 by PDSGeoLabelSimple as PDS3 or simplified PDS4
        /// </summary>
        /// <param name="inLabel">A PDS4 geographic label object with basic value as inputs</param>
        public PdsRaw1BandImgUInt32LSB(PDSGeoLabel4Simple inLabel)
            : base(inLabel)
        {
            SetupByPds4GeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.UINT32LSB;
        }


        /// <summary>
        /// Construct with inputs from ImageProcessingOption by the GetProc option as GetProc
        /// </summary>
        /// <param name="myImageProcOption"> Orbit image processing options</param>
        public PdsRaw1BandImgUInt32LSB(ImageProcessingOption myImageProcOption)
            : base(myImageProcOption)
        {
            // This repeats the assignment made in the base constructor with the same shared array,
            // then relabels the type as LSB.
            ObjConvertedRawImg = myImageProcOption.ArrayUInt32;
            ObjImgPixelType = GenericImage.DataTypes.UINT32LSB;
            LoadImg = true;
        }


        // ************************
        // #endregion
        // ************************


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
            // These are the same size checks as in the MSB reader. They keep every 4-byte read
            // inside data and keep imgSize within int range.
            if (nBands > 0 && pixelsPerBand > maxPixels / nBands)
                throw new Exception("The input is shorter than the image size.");

            int imgSize = (int)(pixelsPerBand * nBands);
            uint[] results = new uint[imgSize];
            byte[] tData = new byte[4];

            for (int i = 0; i < imgSize; i++)
            {
                int index = i * 4;
                for (int j = 0; j < 4; j++)
                    tData[j] = data[index + j];

                results[i] = BitConverter.ToUInt32(tData, 0);
            }

            ObjConvertedRawImg = results;
            // ListRawData is refreshed so the strings match the newly decoded pixels.
            ListRawData = GetRawList();

        }
    }
}
