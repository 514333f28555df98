/*
 * Same one-band signed 32-bit image, but ConvertRawByte keeps each pixel's four bytes in file
 * order, and ImgPixelType reports INT32LSB. Every stretch, min/max and bitmap method comes from
 * PdsRaw1BandImgInt32 unchanged.
 */
using System;

using PDS.Geo.Core;

namespace ip
{
    [Serializable]
    public class PdsRaw1BandImgInt32LSB : PdsRaw1BandImgInt32
    {
        public override GenericImage.DataTypes ImgPixelType
        {
            get
            {
                return GenericImage.DataTypes.INT32LSB;
            }
        }

        /// <summary>
        /// The base constructor runs first with INT32, and then this one runs setup again with
        /// INT32LSB, so the final pixel type is the LSB one.
        /// </summary>
        public PdsRaw1BandImgInt32LSB(int nColumns, int nRows, string dataFullPath)
            : base(nColumns, nRows, dataFullPath)
        {
            Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.INT32LSB);
        }

        public PdsRaw1BandImgInt32LSB(PDSGeoLabelSimple inLabel)
            : base(inLabel)
        {
            SetupByPdsGeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.INT32LSB;            
        }

        public PdsRaw1BandImgInt32LSB(PDSGeoLabel4Simple inLabel)
            : base(inLabel)
        {
            SetupByPds4GeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.INT32LSB;
        }

        /// <summary>
        /// The base option constructor has already run SetupByOption; only the array, the pixel
        /// type and LoadImg are set again here.
        /// </summary>
        public PdsRaw1BandImgInt32LSB(ImageProcessingOption myImageProcOption)
            : base(myImageProcOption)
        {
            ObjConvertedRawImg = myImageProcOption.ArrayInt32;            
            ObjImgPixelType = GenericImage.DataTypes.INT32LSB;
            LoadImg = true;
        }

        public override void ConvertRawByte(byte[] data, int nColumns, int nRows, int nBands)
        {
            if (data.Length == 0) throw new Exception("The input is null.");

            long numPixels = (long)nColumns * nRows * nBands;
            if (nColumns < 0 || nRows < 0 || nBands < 0 || numPixels > data.Length / 4)
                throw new Exception("The input does not hold the expected number of pixels.");

            int numbytes = (int)numPixels;
            Int32[] tempData = new Int32[numbytes];
            Byte[] val = new byte[4];
            for (int i = 0; i < numbytes; i++)
            {
                int nS = i * 4;
                // Bytes are not reversed, so BitConverter reads them in host order. On a
                // little-endian host, 02 01 00 00 reads as 258.
                for (int k = 0; k < 4; k++) val[k] = data[nS + k];
                tempData[i] = BitConverter.ToInt32(val, 0);
            }

            ObjConvertedRawImg = tempData;
            ListRawData = GetRawList();
        }
    }
}
