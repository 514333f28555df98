using System;
using PDS.Geo.Core;

namespace ip
{
	/// <summary>
	/// This class works on 64 bit unsigned little endian PDS image. 
	/// It inherits from the PdsRaw1BandImgUInt64 class.
	/// </summary>
	[Serializable] public class PdsRaw1BandImgUInt64LSB : PdsRaw1BandImgUInt64
	{
		#region Properties and Members
		/// <summary>
		/// Overrides the concept pixel type by given one which defined in the GenericImage class.
		/// </summary>
		public override GenericImage.DataTypes ImgPixelType
		{
			get
			{
				return GenericImage.DataTypes.UINT64LSB;
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Using PDS geometry image core to set the preliminary setting of the PdsRaw1BandImg type.
		/// </summary>
		/// <param name="nColumns">Number of total columns per line.</param>
		/// <param name="nRows">Number of total lines.</param>
		/// <param name="dataFullPath">Full (including directory) path and name of input file.</param>
		public PdsRaw1BandImgUInt64LSB (int nColumns, int nRows, string dataFullPath) : base(nColumns, nRows, dataFullPath)
		{
			// The base constructor has already run Setup with UINT64, so running it again with
			// UINT64LSB leaves the object tagged as little endian.
			Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.UINT64LSB);
		}

		/// <summary>
		/// Using PDS geometry image core label to set the preliminary setting of the PdsRaw1BandImg type.
		/// </summary>
		/// <param name="inLabel">A PDSGeoLabelSimple type holds PDS image label.</param>
		public PdsRaw1BandImgUInt64LSB (PDSGeoLabelSimple inLabel) : base(inLabel)
		{
			// The base constructor already read this label; it is read again here and the pixel
			// type is then overwritten with UINT64LSB.
			SetupByPdsGeoLabel(inLabel);
			ObjImgPixelType = GenericImage.DataTypes.UINT64LSB;
		}

		/// <summary>
		/// Using PDS geometry PDS4 image core label to set the preliminary setting of the PdsRaw1BandImg type.
		/// </summary>
		/// <param name="inLabel">A PDSGeoLabelSimple type holds PDS image label.</param>
		public PdsRaw1BandImgUInt64LSB(PDSGeoLabel4Simple inLabel) : base(inLabel)
		{
			// The PDS4 label is read twice for the same reason: the base constructor sets UINT64
			// and this one replaces it with UINT64LSB.
			SetupByPds4GeoLabel(inLabel);
			ObjImgPixelType = GenericImage.DataTypes.UINT64LSB;
		}

		/// <summary>
		/// Using an ImageProcessingOption class to set the preliminary setting of the PdsRaw1BandImg type.
		/// </summary>
		/// <param name="myImageProcOption">An ImageProcessingOption data type holds all image processing input parameters.</param>
		public PdsRaw1BandImgUInt64LSB (ImageProcessingOption myImageProcOption) : base(myImageProcOption)
		{
			// The option's array reference is assigned again after the base constructor, and
			// LoadImg stays true, so no file read is needed.
			ObjConvertedRawImg = myImageProcOption.ArrayUInt64;
			ObjImgPixelType = GenericImage.DataTypes.UINT64LSB;
			LoadImg = true;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Converts 8x8 bytes value to UInt64 type using the Little endian method and saves results.
		/// </summary>
		/// <param name="data">Byte array must be arranged in the order of converted type.</param>
		/// <param name="nColumns">Number of total columns per line.</param>
		/// <param name="nRows">Number of total lines.</param>
		/// <param name="nBands">Number of total bands.</param>
		public override void ConvertRawByte(byte[] data, int nColumns, int nRows, int nBands)
		{
			if (data.Length == 0)
				throw new Exception ("The input is null.");

			if (nColumns < 0 || nRows < 0 || nBands < 0)
				throw new Exception ("The image dimensions are invalid.");

			// Each sample takes 8 bytes; 100 bytes give 12 samples, and the 4 trailing bytes are
			// ignored.
			long maxSamples = data.Length / 8;
			// Computed in long so that columns times rows cannot overflow int before the size
			// check.
			long nPixels = (long)nColumns*nRows;
			if (nPixels > maxSamples || nPixels*nBands > maxSamples)
				throw new Exception ("The input does not hold enough data for the given image dimensions.");

			// Fits in int because the check above keeps it no larger than data.Length / 8.
			int nSamples = (int)(nPixels*nBands); // DO NOT MISS THIS NUMBER!!!

			UInt64[] rawData = new UInt64[nSamples];
			byte[] subarray = new byte[8] { 0,0,0,0,0,0,0,0 };
			for (int i = 0; i < nSamples; i++)
			{
				int j = i*8;
				for (int k = 0; k < 8; k++)
					subarray[k] = data[j+k];

				// BitConverter reads in the machine's byte order, so these 8 bytes are taken low
				// byte first on little endian hosts.
				rawData[i] = BitConverter.ToUInt64(subarray, 0);
			}
			ObjConvertedRawImg = rawData;
			// The string list is rebuilt so it matches the new samples; zero dimensions leave an
			// empty array and GetRawList throws.
			ListRawData = GetRawList();
		}
		#endregion
	}
}
