using System;
using System.Drawing.Imaging;

using PDS.Geo.Core;

namespace ip
{
    /// <summary>
    /// PdsRaw1BandImgFloatPc generates the instance to handle the 32-bit float/real
    /// raw image data in PDS::Geosciences Node with the pixel type of 'FLOATPC'.
    /// </summary>
    [Serializable]
    public class PdsRaw1BandImgFloatPc : PdsRaw1BandImgFloat
    {
        /// <summary>
        /// The overriden image type whose Pixel Type value is FLOATPC
        /// </summary>
        public override GenericImage.DataTypes ImgPixelType
        {
            // Records FLOATPC so reads use the least significant byte first.
            get { return GenericImage.DataTypes.FLOATPC; }
        }

        /// <summary>
        /// The overloaded constructor whose input is the image size and columns as well as the directory of the image
        /// </summary>
        /// <param name="nColumns">The indicated number of 'columns' of the input image.</param>
        /// <param name="nRows">The indicated number of 'rows' of the input image.</param>
        /// <param name="dataFullPath">The indicated full path, i.e. directory ended by the file name, of the input image.</param>
        public PdsRaw1BandImgFloatPc(int nColumns, int nRows, string dataFullPath) : base(nColumns, nRows, dataFullPath)
        {
            // The base constructor has already run Setup as FLOAT. Repeating it here leaves the
            // pixel type as FLOATPC.
            Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.FLOATPC);
        }

        /// <summary>
        /// The overloaded constructor whose input is the PDS indexed geo label instance.
        /// </summary>
        /// <param name="inLabel">The instance of PDSGeoLabel for the indexed input image.</param>
        public PdsRaw1BandImgFloatPc(PDSGeoLabelSimple inLabel) : base(inLabel)
        {
            SetupByPdsGeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.FLOATPC;
        }

        /// <summary>
        /// The overloaded PdsRaw1BandImgFloatPc constructor whose input is the PDS indexed geo label instance.
        /// </summary>
        /// <param name="inLabel">The instance of PDSGeoLabel for the indexed input image.</param>
        public PdsRaw1BandImgFloatPc(PDSGeoLabel4Simple inLabel) : base(inLabel)
        {
            SetupByPds4GeoLabel(inLabel);
            ObjImgPixelType = GenericImage.DataTypes.FLOATPC;
        }

        /// <summary>
        /// The public constructor
        /// </summary>
        public PdsRaw1BandImgFloatPc(ImageProcessingOption myImageProcOption) : base(myImageProcOption)
        {
            ObjConvertedRawImg = myImageProcOption.ArrayFloat;
            ObjImgPixelType = GenericImage.DataTypes.FLOATPC;
            LoadImg = true;
        }

        /// <summary>
        /// Convert the four bytes to a 32-bit float representing the energy level.
        /// The bytes are read in the PC order, i.e. the least significant byte first.
        /// </summary>
        /// <param name="data">The input with 'Byte' value.</param>
        /// <param name="nColumns">The Columns of the interested image</param>
        /// <param name="nRows">The Rows of the interested image</param>
        /// <param name="nBands">The Bands of the interested image</param>
        public override void ConvertRawByte(byte[] data, int nColumns, int nRows, int nBands)
        {
            if (data.Length == 0)
                throw new Exception("The input is null.");

            if (nColumns < 0 || nRows < 0 || nBands < 0
                || (long)nColumns * nRows > data.Length / 4
                || (long)nColumns * nRows * nBands > data.Length / 4)
                throw new Exception("The input does not hold the indicated image size.");

            int totalCount = nColumns * nRows * nBands;
            float[] dataEnergy = new float[totalCount];
            byte[] dataHold = new byte[4];

            for (int i = 0; i < totalCount; i++)
            {
                int startindex = i * 4;

                // Bytes are copied in file order because BitConverter already reads least
                // significant byte first on these platforms.
                for (int j = 0; j < 4; j++)
                    dataHold[j] = data[startindex + j];

                // Four 0xFF bytes form a NaN bit pattern. It is stored as float.MaxValue so it
                // sorts to the top and is handled as an out-of-range value, not as NaN.
                if (dataHold[0] == 255 && dataHold[1] == 255 && dataHold[2] == 255 && dataHold[3] == 255)
                {
                    dataEnergy[i] = float.MaxValue;
                }
                else
                    dataEnergy[i] = BitConverter.ToSingle(dataHold, 0);
            }

            ObjConvertedRawImg = dataEnergy;
            // As in the base class, ListRawData is rebuilt to match the newly decoded floats.
            ListRawData = GetRawList();
        }
    }
}
