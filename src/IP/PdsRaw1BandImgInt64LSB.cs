/*
 * Holds little-endian signed 64-bit pixels. All stretching, statistics and bitmap logic is
 * inherited, and this class only reports the INT64LSB type and decodes bytes in stored order. Each
 * constructor runs the base constructor first, which sets things up as INT64, and then repeats the
 * setup so the type tag ends as INT64LSB.
 */
using System;
using PDS.Geo.Core;

namespace ip
{
    [Serializable]
    public class PdsRaw1BandImgInt64LSB : PdsRaw1BandImgInt64
    {
        public override GenericImage.DataTypes ImgPixelType { get => GenericImage.DataTypes.INT64LSB; }

        public PdsRaw1BandImgInt64LSB(int nColumns, int nRows, string dataFullPath) : base(nColumns, nRows, dataFullPath)
        {
            // The base constructor has already called Setup with INT64, and this second call
            // overwrites the type with INT64LSB.
            Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.INT64LSB);
        }

        public PdsRaw1BandImgInt64LSB(PDSGeoLabelSimple inLabel) : base(inLabel)
        {
            SetupByPdsGeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.INT64LSB;
        }

        public PdsRaw1BandImgInt64LSB(PDSGeoLabel4Simple inLabel) : base(inLabel)
        {
            SetupByPds4GeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.INT64LSB;
        }

        public PdsRaw1BandImgInt64LSB(ImageProcessingOption myImageProcOption) : base(myImageProcOption)
        {
            // The base constructor has already taken the array and applied the option, so this
            // only restates the array and changes the type tag.
            ObjConvertedRawImg = myImageProcOption.ArrayInt64;
            ObjImgPixelType = GenericImage.DataTypes.INT64LSB;
            LoadImg = true;
        }

        public override void ConvertRawByte(Byte[] data, int nColumns, int nRows, int nBands)
        {
            if (data.Length == 0)
                throw new Exception("The input is null.");

            long maxPix = data.Length / 8;
            if (nColumns < 0 || nRows < 0 || nBands < 0
                || (long)nColumns * nRows > maxPix
                || (long)nColumns * nRows * nBands > maxPix)
                throw new Exception("The input does not hold enough data for the given image size.");

            int nPix = nColumns * nRows * nBands;
            Int64[] converted = new Int64[nPix];
            Byte[] BufferData = new byte[8];

            for (int k = 0; k < nPix; ++k)
            {
                int offset = k * 8; // 8-byte
                                    // Little endian LSB to MSB
                for (int idx = 0; idx < 8; ++idx)
                    BufferData[idx] = data[offset + idx];
                converted[k] = BitConverter.ToInt64(BufferData, 0);
            }
            // As in the base class, the array is published only after every sample has decoded, so
            // a failure part-way through keeps the previous image.
            ObjConvertedRawImg = converted;

            ListRawData = GetRawList();
        }
    }
}
