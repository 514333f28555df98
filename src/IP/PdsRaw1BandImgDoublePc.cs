using System;
using PDS.Geo.Core;

namespace ip
{
    [Serializable]
    public class PdsRaw1BandImgDoublePc : PdsRaw1BandImgDouble
    {
        public override GenericImage.DataTypes ImgPixelType
        {
            get { return GenericImage.DataTypes.DOUBLEPC; }
        }

        public PdsRaw1BandImgDoublePc(int nColumns, int nRows, string dataFullPath)
            : base(nColumns, nRows, dataFullPath)
        {
            // The base constructor has already run Setup with DOUBLE; repeating it here leaves
            // DOUBLEPC as the type stored last.
            Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.DOUBLEPC);
        }

        public PdsRaw1BandImgDoublePc(PDSGeoLabelSimple inLabel)
            : base(inLabel)
        {
            // The label setup runs twice, once in the base constructor and once here, before the
            // type is set to DOUBLEPC.
            SetupByPdsGeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.DOUBLEPC;
        }

        public PdsRaw1BandImgDoublePc(PDSGeoLabel4Simple inLabel)
            : base(inLabel)
        {
            SetupByPds4GeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.DOUBLEPC;
        }

        public PdsRaw1BandImgDoublePc(ImageProcessingOption myImageProcOption) : base(myImageProcOption)
        {
            ObjConvertedRawImg = myImageProcOption.ArrayDouble;
            ObjImgPixelType = GenericImage.DataTypes.DOUBLEPC;
            LoadImg = true;
        }

        public override void ConvertRawByte(byte[] data, int nColumns, int nRows, int nBands)
        {
            if (data.Length == 0)
                throw new Exception("The input is null.");

            long lTotalLength = (long)nColumns * nRows * nBands;
            if (nColumns < 0 || nRows < 0 || nBands < 0 || lTotalLength > data.Length / 8)
                throw new Exception("The input is shorter than the image size given by the label.");

            int totalLength = (int)lTotalLength;
            double[] output = new double[totalLength];

            byte[] temp = new byte[8];
            for (int iIndex = 0; iIndex < totalLength; iIndex++)
            {
                int iNextPosition = iIndex * 8;
                for (int iIndex1 = 0; iIndex1 < 8; iIndex1++)
                {
                    // Unlike the base, nothing is reversed: bytes 0..7 of each group go into temp
                    // unchanged. The length checks and the ListRawData refresh match the base.
                    temp[iIndex1] = data[iNextPosition + iIndex1];
                }
                output[iIndex] = BitConverter.ToDouble(temp, 0);
            }
            ObjConvertedRawImg = output;
            ListRawData = GetRawList();
        }
    }
}
