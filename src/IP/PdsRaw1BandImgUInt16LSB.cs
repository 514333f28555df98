/*
 * Decodes 16-bit samples stored low byte first and reuses every stretch, statistics and bitmap
 * method of PdsRaw1BandImgUInt16. Each constructor first runs the matching base constructor, which
 * records UINT16, and then repeats the setup with UINT16LSB; the label and option constructors
 * also assign that type last.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;

namespace ip
{
    [Serializable()]
    public class PdsRaw1BandImgUInt16LSB : PdsRaw1BandImgUInt16
    {
        public override GenericImage.DataTypes ImgPixelType => GenericImage.DataTypes.UINT16LSB;

        public PdsRaw1BandImgUInt16LSB(int nColumns, int nRows, string dataFullPath) : base(nColumns, nRows, dataFullPath)
        {
            Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.UINT16LSB);
        }

        public PdsRaw1BandImgUInt16LSB(PDS.Geo.Core.PDSGeoLabelSimple inLabel) : base(inLabel)
        {
            SetupByPdsGeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.UINT16LSB;
        }

        public PdsRaw1BandImgUInt16LSB(PDS.Geo.Core.PDSGeoLabel4Simple inLabel) : base (inLabel)
        {
            SetupByPds4GeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.UINT16LSB;
        }

        public PdsRaw1BandImgUInt16LSB(ImageProcessingOption myImageProcOption) : base (myImageProcOption)
        {
            // The base constructor has already taken ArrayUInt16 and run SetupByOption, so only
            // the type changes here.
            ObjConvertedRawImg = myImageProcOption.ArrayUInt16;
            ObjImgPixelType = GenericImage.DataTypes.UINT16LSB;
            LoadImg = true;
        }

        /// <summary>
        /// Uses the same checks and length rules as the base class; only the byte order differs, so
        /// on a little-endian host bytes 1, 2 give 513 here against 258 in the base class.
        /// </summary>
        public override void ConvertRawByte(byte[] data, int nColumns, int nRows, int nBands) 
        {
            if (data.Length == 0)
                throw new Exception("The input is null.");

            if (nColumns < 0 || nRows < 0 || nBands < 0)
                throw new Exception("The image dimensions are invalid.");

            long pixelsPerBand = (long)nColumns * nRows;
            if (nBands != 0 && pixelsPerBand > (data.Length / 2) / nBands)
                throw new Exception("The input is shorter than the image dimensions.");

            int pixels = (int)(pixelsPerBand * nBands);
            ushort[] refValue = new ushort[pixels];
            byte[] b = new byte[2];
            for (int i = 0; i < pixels; i++)
            {
                int offset = i * 2;
                b[0] = data[offset];
                b[1] = data[offset + 1];
                refValue[i] = BitConverter.ToUInt16(b, 0);
            }

            //reset the uint array to image object
            ObjConvertedRawImg = refValue;
            ListRawData = GetRawList();
        }
    }
}
