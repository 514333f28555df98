using System;
using System.Collections.Generic;
using System.Drawing;
using PDS.Geo.Core;
using System.Linq;

namespace ip
{
	/// <summary>
	/// This class works on 64 bit unsigned PDS image. 
	/// It inherits from the PDSRaw1BandImg class.
	/// </summary>
	[Serializable] public class PdsRaw1BandImgUInt64 : PdsRaw1BandImg
	{
		#region Properties and Members
		/// <summary>
		/// Overrides the concept pixel type by given one which defined in the GenericImage class.
		/// </summary>
		public override GenericImage.DataTypes ImgPixelType
		{
			get
			{
				// Both the base constructors and the LSB subclass rely on this value to choose
				// 8-byte unsigned parsing.
				return GenericImage.DataTypes.UINT64;
			}
		}

		/// <summary>
		/// The actual value of raw UINT64 data
		/// </summary>
		protected UInt64[] ObjConvertedRawImg;
		#endregion

		#region Constructors
		/// <summary>
		/// Using PDS geometry image core to set the preliminary setting of the PdsRaw1BandImg type.
		/// </summary>
		/// <param name="nColumns">Number of total columns per line.</param>
		/// <param name="nRows">Number of total lines.</param>
		/// <param name="dataFullPath">Full (including directory) path and name of input file.</param>
		public PdsRaw1BandImgUInt64(int nColumns, int nRows, string dataFullPath)
		{
			Setup(nColumns, nRows, dataFullPath, GenericImage.DataTypes.UINT64);
		}

		/// <summary>
		/// Using PDS geometry image core label to set the preliminary setting of the PdsRaw1BandImg type.
		/// </summary>
		/// <param name="inLabel">A PDSGeoLabelSimple type holds PDS image label.</param>
		public PdsRaw1BandImgUInt64(PDSGeoLabelSimple inLabel)
		{
			SetupByPdsGeoLabel(inLabel);
			ObjImgPixelType = GenericImage.DataTypes.UINT64;
		}

		/// <summary>
		/// Using PDS geometry PDS4 image core label to set the preliminary setting of the PdsRaw1BandImg type.
		/// </summary>
		/// <param name="inLabel">A PDSGeoLabelSimple type holds PDS image label.</param>
		public PdsRaw1BandImgUInt64(PDSGeoLabel4Simple inLabel)
		{
			SetupByPds4GeoLabel(inLabel);
			ObjImgPixelType = GenericImage.DataTypes.UINT64;
		}

		/// <summary>
		/// Using an ImageProcessingOption class to set the preliminary setting of the PdsRaw1BandImg type.
		/// </summary>
		/// <param name="myImageProcOption">An ImageProcessingOption data type holds all image processing input parameters.</param>
		public PdsRaw1BandImgUInt64 (ImageProcessingOption myImageProcOption)
		{
			// The option's array reference is kept as the pixel store; later stretches read it
			// directly and never reload from file.
			ObjConvertedRawImg = myImageProcOption.ArrayUInt64;
			SetupByOption(myImageProcOption);
			ObjImgPixelType = GenericImage.DataTypes.UINT64;
			LoadImg = true;
		}
		#endregion
		#region Methods

		#region Local ImageStretchTypes overwrite methods
		/// <summary>
		/// Overwrites the general defined DataToByteTruncated(ImageProcessingOption myImageProcOption) method. 
		/// It applies truncate option to raw data for values less than 0 or greater than 255 and then converts it into byte array.
		/// </summary>
		/// <param name="myImageProcOption">An ImageProcessingOption data type holds all image processing input parameters.</param>
		/// <returns>An array contains byte values converted from input raw data calculated by general IP method.</returns>
		protected override byte[] DataToByteTruncated(ImageProcessingOption myImageProcOption)
		{
			byte[] results = DataToByteTruncated(ObjConvertedRawImg, myImageProcOption);
			if (results != null)
				ObjStretchResults = results;
			return results;
		}

		/// <summary>
		/// Overwrites the general defined DataToByteLinearPercent(ImageProcessingOption myImageProcOption) method. 
		/// It applies linear stretch to raw data by using given percentage values and then converts it into byte array.
		/// </summary>
		/// <param name="myImageProcOption">An ImageProcessingOption data type holds all image processing input parameters.</param>
		/// <returns>An array contains byte values converted from input raw data calculated by general IP method.</returns>
		protected override byte[] DataToByteLinearPercent(ImageProcessingOption myImageProcOption)
		{
			float? lowerPercentage = myImageProcOption.ImgDropLowPercent;
			float? upperPercentage = myImageProcOption.ImgDropHighPercent;
			double? toMinV = myImageProcOption.ImgMinGrayStretchTo;
			double? toMaxV = myImageProcOption.ImgMaxGrayStretchTo;
			byte[] results = DataToByteLinearPercent(ObjConvertedRawImg, lowerPercentage, upperPercentage, toMinV, toMaxV, myImageProcOption);
			if (results != null)
				ObjStretchResults = results;
			return results;
		}

		/// <summary>
		/// Overwrites the general defined DataToByteLinearByCustomizedGray(ImageProcessingOption myImageProcOption) method. 
		/// It applies linear stretch to raw data by using given gray values range and then converts it into byte array.
		/// </summary>
		/// <param name="myImageProcOption">An ImageProcessingOption data type holds all image processing input parameters.</param>
		/// <returns>An array contains byte values converted from input raw data calculated by general IP method.</returns>
		protected override byte[] DataToByteLinearByCustomizedGray(ImageProcessingOption myImageProcOption)
		{
			double? fromMinV = myImageProcOption.ImgMinGrayStretchFrom;
			double? fromMaxV = myImageProcOption.ImgMaxGrayStretchFrom;
			double? toMinV = myImageProcOption.ImgMinGrayStretchTo;
			double? toMaxV = myImageProcOption.ImgMaxGrayStretchTo;
			byte[] results = DataToByteLinearByCustomizedGray(ObjConvertedRawImg, fromMinV, fromMaxV, toMinV, toMaxV, myImageProcOption);
			if (results != null)
				ObjStretchResults = results;
			return results;
		}

		/// <summary>
		/// Overwrites the general defined DataToBytePiecewiseLinear(ImageProcessingOption myImageProcOption) method. 
		/// It applies piecewise linear stretch to raw data by using given streching values and then converts it into byte array.
		/// </summary>
		/// <param name="myImageProcOption">An ImageProcessingOption data type holds all image processing input parameters.</param>
		/// <returns>An array contains byte values converted from input raw data calculated by general IP method.</returns>
		protected override byte[] DataToBytePiecewiseLinear(ImageProcessingOption myImageProcOption)
		{
			List<double> inGray = myImageProcOption.ListInGray;
			List<double> outGray = myImageProcOption.ListoutGray;
			byte[] results = DataToBytePiecewiseLinear(ObjConvertedRawImg, inGray, outGray);

			if (results != null)
				ObjStretchResults = results;

			return results;
		}
		#endregion

		/// <summary>
		/// Inverts the input 1 band image value. It is general image processing library (GIPL) version.
		/// </summary>
		/// <param name="input">One band raw image, assumed to be a string array in order by the image data line.</param>
		/// <returns>One band inverted image using the same input type.</returns>
		public override string[] ImageInvert1Band(string[] input)
		{
			if (input.Length == 0)
				throw new Exception ("The input has no data to be inverted.");

			string[] invertedImage = new string[input.Length];
			int i = 0;

			foreach (string line in input)
			{
				// Convert.ToUInt64 uses the current culture and throws on text that is negative,
				// non-numeric or too large.
				UInt64 number = Convert.ToUInt64(line);
				// Unsigned subtraction cannot wrap because number is at most UInt64.MaxValue; for
				// example 0 becomes 18446744073709551615.
				UInt64 invert = UInt64.MaxValue - number;
				if (invert > UInt64.MaxValue)
					invert = UInt64.MaxValue;
				else
					if (invert < 0)
						invert = 0;
				invertedImage[i] = invert.ToString(System.Globalization.CultureInfo.InvariantCulture);
				i++;
			}
			// The inverted values are stored so that GetBitmap's inversion branch can draw them.
			ListProcessedData = invertedImage;
			return invertedImage;
		}

		/// <summary>
		/// Calculates and converts the result to System.Drawing.Bitmap type. 
		/// It is usually created after applying the stretch.
		/// </summary>
		/// <param name="myImageProcOption">An ImageProcessingOption data type holds all image processing input parameters.</param>
		/// <returns>A System.Drawing.Bitmap type represents the popular Bitmap object.</returns>
		public override Bitmap GetBitmap(ImageProcessingOption myImageProcOption)
		{
			Bitmap results = null;

			// Cropping takes priority over inversion; the crop path rebuilds values from
			// ListProcessedData instead of the stored raw array.
			if (myImageProcOption.BoolDoCrop)
			{
				if (ListProcessedData.Length != 0)
				{
					UInt64[] processInputData = new UInt64[ListProcessedData.Length];
					int i = 0;
					foreach (string line in ListProcessedData)
					{
						processInputData[i] = Convert.ToUInt64(line);
						i++;
					}

					ImageProcessingOption ip = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);

					byte[] grayScaleResults = null;

					if (!myImageProcOption.BoolDoCropAndStretch)
					{
						ip.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);
						// With no drop percentages, the full range of the cropped values is mapped
						// onto 0..255.
						grayScaleResults = DataToByteLinearPercent(processInputData, 0.0f, 0.0f, 0.0, 255.0, ip);
					}
					else
					{
						ip.ImgStretchType = myImageProcOption.ImgStretchType;
						grayScaleResults = DataToByteLinearPercent(processInputData, myImageProcOption.ImgDropLowPercent, myImageProcOption.ImgDropHighPercent, 0.0, 255.0, ip);
					}
					// The bitmap uses the crop box size, so the processed list must hold exactly
					// Width*Height values.
					results = GetResultsToBitmap(grayScaleResults, grayScaleResults, grayScaleResults, myImageProcOption.CropBox.Width, myImageProcOption.CropBox.Height);
				}
			}
			else
			{
				if (myImageProcOption.BoolDoInvert)
				{
					if (ListProcessedData.Length != 0)
					{
						UInt64[] processInputData = new UInt64[ListProcessedData.Length];
						int i = 0;
						foreach (string line in ListProcessedData)
						{
							processInputData[i] = Convert.ToUInt64(line);
							i++;
						}

						ImageProcessingOption ip = new ImageProcessingOption(ImageProcessingOption.ImageProcessingOptionTypes.STRETCH);
						ip.QuickSetParOfStretch(ImageProcessingOption.ImageStretchTypes.LINEAR);

						// Inverted data is always stretched over its full range, without dropping
						// any percentage.
						byte[] grayScaleResults = grayScaleResults = DataToByteLinearPercent(processInputData, 0.0f, 0.0f, 0.0, 255.0, ip);
						results = GetResultsToBitmap(grayScaleResults, grayScaleResults, grayScaleResults, ObjSamples, ObjLines);
					}
					else
						throw new Exception ("PDS Image Processing library cannot save a null bitmap.");
				}
				else
				{
					// This draws whatever the last stretch stored; ObjStretchResults stays null
					// until a stretch has produced results.
					results = GetResultsToBitmap(ObjStretchResults, ObjStretchResults, ObjStretchResults, ObjSamples, ObjLines);
				}
			}

			return results;
		}

		/// <summary>
		/// Converts raw data to string array.
		/// The input data should be pre-loaded into the IP object before calling this method.
		/// </summary>
		/// <returns>The raw data stored in a string array.</returns>
		public override string[] GetRawList()
		{
			int iN = ObjConvertedRawImg.Length;
			if (!(iN > 0))
				throw new Exception ("The raw data is null.");

			string[] listRawData = new string[iN];

			for (int i = 0; i < iN; i++)
			{
				listRawData[i] = ObjConvertedRawImg[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
			}

			return listRawData;
		}

		/// <summary>
		/// Finds the minimum value of image.
		/// </summary>
		/// <returns>Minimum value as string format.</returns>
		protected override string GetBandMin(ImageProcessingOption myImageProcOption)
		{
			UInt64[] dataCopied = new UInt64[ObjConvertedRawImg.Length];
			Array.Copy(ObjConvertedRawImg, dataCopied, ObjConvertedRawImg.Length);
			// After sorting, the first element above the minimum is the smallest distinct value;
			// for example [0,0,5,9] gives 5 when no-data or background pixels are skipped.
			Array.Sort(dataCopied);
			UInt64 min = dataCopied.Min();
			// Only the lowest value is dropped, on the assumption that the skipped pixels hold the
			// minimum. If every value is equal, the minimum is returned unchanged.
			if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
			{
				for (int i = 0; i < dataCopied.Length; i++)
				{
					if (dataCopied[i] > min)
					{
						min = dataCopied[i];
						break;
					}
				}
			}
			string results = min.ToString(System.Globalization.CultureInfo.InvariantCulture);
			return results;
		}

		/// <summary>
		/// Finds the maximum value of image. 
		/// If the input received data with missing constant value points inside the data array, those points will not be considered as outliers.
		/// </summary>
		/// <returns>Maximum value as string format.</returns>
		protected override string GetBandMax(ImageProcessingOption myImageProcOption)
		{
			UInt64[] dataCopied = new UInt64[ObjConvertedRawImg.Length];
			Array.Copy(ObjConvertedRawImg, dataCopied, ObjConvertedRawImg.Length);
			Array.Sort(dataCopied);
			UInt64 max = dataCopied.Max();
			// Only the background setting drops the top value; for example [0,5,9,9] gives 5. The
			// no-data setting does not affect the maximum.
			if (myImageProcOption.BoolIgnorePixels)
			{
				for (int i = dataCopied.Length-1; i >= 0; i--)
				{
					if (dataCopied[i] < max)
					{
						max = dataCopied[i];
						break;
					}
				}
			}
			string results = max.ToString(System.Globalization.CultureInfo.InvariantCulture);
			return results;
		}

		/// <summary>
		/// Converts 8x8 bytes value to UInt64 type and saves results.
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

			long maxSamples = data.Length / 8;
			// Computed in long so that the product of columns and rows cannot overflow int before
			// the size check.
			long nPixels = (long)nColumns*nRows;
			if (nPixels > maxSamples || nPixels*nBands > maxSamples)
				throw new Exception ("The input does not hold enough data for the given image dimensions.");

			// Safe to cast because the check above limits it to data.Length / 8.
			int nSamples = (int)(nPixels*nBands); // DO NOT MISS THIS NUMBER!!!

			UInt64[] rawData = new UInt64[nSamples];
			byte[] subarray = new byte[8] {
				0,0,0,0,0,0,0,0
			};
			for (int i = 0; i < nSamples; i++)
			{
				int j = i*8;
				// Big endian MSB to LSB
				for (int k = 0; k < 8; k++)
					subarray[k] = data[j+8-1-k];

				// BitConverter reads in the machine's byte order, so the reversed group gives
				// the big-endian file value on a little-endian host.
				rawData[i] = BitConverter.ToUInt64(subarray, 0);
			}
			ObjConvertedRawImg = rawData;
			// ListRawData is rebuilt from the new array; zero dimensions give an empty array and
			// GetRawList then throws.
			ListRawData = GetRawList();
		}

		/// <summary>
		/// Frees the memory used by this object, then closes and disposes all managed and unmanaged resources associated with this object.
		/// </summary>
		public override void Dispose()
		{
			CleanUp();
			ObjConvertedRawImg = null;
		}

		#region Private Methods
		/// <summary>
		/// Replaces NoData value (frames) by zero value.
		/// </summary>
		/// <param name="input">Any input array for replacing task.</param>
		/// <param name="myImageProcOption">An ImageProcessingOption data type holds all image processing input parameters.</param>
		/// <returns>An output array with replace value for NoData in the frame.</returns>
		private UInt64[] ReplaceNoData(UInt64[] input, ImageProcessingOption myImageProcOption)
		{
			if (input.Length == 0)
				throw new Exception ("The input is null.");
			UInt64[] results = new UInt64[input.Length];
			if (myImageProcOption.BoolNoData)
			{
				for (int i = 0; i < results.Length; i++)
				{
					// The comparison is done in double with a 1e-06 tolerance, which for integers
					// means equality after the conversion to double.
					double c1 = input[i];
					double? c2 = c1 - myImageProcOption.ImgNoDataValue;
					if (Math.Abs(c2.Value) < 1e-06)
						results[i] = 0;
					else
						results[i] = input[i];
				}
			}
			else
				Array.Copy(input, results, input.Length);
			// Always returns a new array, so the caller's input is never changed.
			return results;
		}

		/// <summary>
		/// Replaces background pixels by zero value.
		/// </summary>
		/// <param name="input">Any input array for replacing task.</param>
		/// <param name="myImageProcOption">An ImageProcessingOption data type holds all image processing input parameters.</param>
		/// <returns>An output array with replace value for background pixel.</returns>
		private UInt64[] ReplaceBackgroundPixels(UInt64[] input, ImageProcessingOption myImageProcOption)
		{
			if (input.Length == 0)
				throw new Exception ("The input is null.");
			UInt64[] results = new UInt64[input.Length];
			if (myImageProcOption.BoolIgnorePixels)
			{
				for (int i = 0; i < results.Length; i++)
				{
					double c1 = input[i];
					double? c2 = c1 - myImageProcOption.ImgIgnorePixelValue;
					if (Math.Abs(c2.Value) < 1e-06)
						results[i] = 0;
					else
						results[i] = input[i];
				}
			}
			else
				Array.Copy(input, results, input.Length);

			return results;
		}

		/// <summary>
		/// Finds the stretch range from the min and max data according to given lower and upper percentage. 
		/// It is mainly used to the linear stretch method.
		/// </summary>
		/// <param name="input">Any input data want to have the stretch range.</param>
		/// <param name="lowerPercentage">The left minimum percentage was dropped.</param>
		/// <param name="upperPercentage">The right maximum percentage was dropped.</param>
		/// <param name="myImageProcOption">An ImageProcessingOption data type holds all image processing input parameters.</param>
		/// <returns>An array holds the min (the first element) and max (the second element) values were selected.</returns>
		private double[] FindStretchFromMinMaxByPercentage(UInt64[] input,
		                                                   float? lowerPercentage,
		                                                   float? upperPercentage,
		                                                   ImageProcessingOption myImageProcOption)
		{
			double[] results = new double[2];

			int iN = input.Length;
			if (iN < 0)
				throw new Exception ("PDS Image Processing library failed to find the max&min gray value for the linear stretch process because of null data.");

			// No-data pixels are zeroed first, then background pixels, so both sort to the front
			// of the copy.
			UInt64[] replacedNoData = ReplaceNoData(input, myImageProcOption);
			UInt64[] replacedBKPixels = ReplaceBackgroundPixels(replacedNoData, myImageProcOption);

			UInt64[] dataCopied = new UInt64[iN];
			Array.Copy(replacedBKPixels, dataCopied, input.Length);
			Array.Sort(dataCopied);

			UInt64 fromMinV = 0;
			UInt64 fromMaxV = UInt64.MaxValue;

			// Number of samples cut from the low end; for example 1000 samples times 0.02 gives
			// 20. Convert rounds to the nearest whole number.
			Int64 a1 = Convert.ToUInt32(iN*lowerPercentage);
			Int64 a2 = Convert.ToUInt32(iN*upperPercentage);

			if (!myImageProcOption.BoolNoData
			    && !myImageProcOption.BoolIgnorePixels)
			{
				fromMinV = dataCopied[a1];
				fromMaxV = dataCopied[iN-1-a2];
			}
			else
			{
				int minIdx = 0;
				int maxIdx = iN-1;
				// Skips the leading zeros left by the replacement steps, so the drop count is
				// measured from the first real value.
				for (int i = 0; i < dataCopied.Length; i++)
				{
					if (dataCopied[i] > fromMinV)
					{
						minIdx = i;
						break;
					}
				}

				// The drop stops at the last sample when fewer real values remain.
				int lower = (int)Math.Min(minIdx+a1, iN-1);
				fromMinV = dataCopied[lower];
				// Then moves on to the next distinct value after the dropped position.
				for (int i = lower+1; i < dataCopied.Length; i++)
				{
					if (Math.Abs((double)(dataCopied[i]-fromMinV)) > Epsilon)
					{
						fromMinV = dataCopied[i];
						break;
					}
				}

				// fromMaxV still holds UInt64.MaxValue, so samples equal to it are skipped before
				// the high-end drop is applied.
				for (int i = dataCopied.Length-1; i >= 0; i--)
				{
					if (dataCopied[i] < fromMaxV)
					{
						maxIdx = i;
						break;
					}
				}
				int higher = (int)(maxIdx-a2);
				fromMaxV = dataCopied[higher];
				for (int i = higher-1; i >= 0; i--)
				{
					if (Math.Abs((double)(dataCopied[i]-fromMaxV)) > Epsilon)
					{
						fromMaxV = dataCopied[i];
						break;
					}
				}
			}

			// Swaps the bounds if needed so that the first result is never above the second.
			if (!(fromMinV > fromMaxV))
			{
				results[0] = fromMinV;
				results[1] = fromMaxV;
			}
			else
			{		
				results[0] = fromMaxV;
				results[1] = fromMinV;
			}
			return results;
		}

		/// <summary>
		/// Converts the raw data to byte data type by using the truncated method.
		/// </summary>
		/// <param name="input">Raw 64bits data.</param>
		/// <param name="myImageProcOption">An ImageProcessingOption data type holds all image processing input parameters.</param>
		/// <returns>8 bits data converted from raw data.</returns>
		private byte[] DataToByteTruncated(UInt64[] input, ImageProcessingOption myImageProcOption)
		{
			if (input.Length == 0)
				throw new Exception ("PDS Image Processing library failed to truncate the image because of null data.");

			byte[] results = new byte[input.Length];

			if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
			{
				for (int i = 0; i < results.Length; i++)
				{
					// Matching no-data and background pixels keep their raw value, clipped at 255.
					if (myImageProcOption.ImgNoDataValue != null
					    && Math.Abs(input[i] - myImageProcOption.ImgNoDataValue.Value) < 1e-06)
						results[i] = Convert.ToByte(Math.Min(255UL, input[i]));
					else
					{
						if (myImageProcOption.ImgIgnorePixelValue != null
						    && Math.Abs(input[i] - myImageProcOption.ImgIgnorePixelValue.Value) < 1e-06)
							results[i] = Convert.ToByte(Math.Min(255UL, input[i]));
						else
						{
							// Values are clipped at 255 rather than scaled; for example 300
							// becomes 255.
							if (input[i] > 255)
								results[i] = Convert.ToByte(255);
							else
								if (input[i] < 0)
									results[i] = 0;
								else
									results[i] = Convert.ToByte(input[i]);
						}
					}
				}
			}
			else
			{
				for (int i = 0; i < results.Length; i++)
				{
					if (input[i] > 255)
						results[i] = Convert.ToByte(255);
					else
						if (input[i] < 0)
							results[i] = 0;
						else
							results[i] = Convert.ToByte(input[i]);
				}
			}
			return results;
		}

		/// <summary>
		/// Converts the raw data to byte data type by using the linear stretch method
		/// and stretches selected gray value range to its defined new range.
		/// </summary>
		/// <param name="input">Raw 64bits data.</param>
		/// <param name="lowerPercentage">The left minimum percentage was dropped.</param>
		/// <param name="upperPercentage">The right maximum percentage was dropped.</param>
		/// <param name="toMinV">Streched min gray value.</param>
		/// <param name="toMaxV">Streched max gray value.</param>
		/// <param name="myImageProcOption">An ImageProcessingOption data type holds all image processing input parameters.</param>
		/// <returns>8 bits data converted from raw data.</returns>
		private byte[] DataToByteLinearPercent(UInt64[] input, float? lowerPercentage, float? upperPercentage, double? toMinV, double? toMaxV, ImageProcessingOption myImageProcOption)
		{
			if (input.Length == 0)
				throw new Exception ("PDS Image Processing library failed the linear stretch process because of null data.");

			double[] resultsMinMax = FindStretchFromMinMaxByPercentage(input, lowerPercentage, upperPercentage, myImageProcOption);

			if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
			{
				// The range is reported before mapping so console users can see which bounds the
				// percentages produced.
				Console.WriteLine("*** The image will be stretched from minimum gray value of " + resultsMinMax[0] + ".");
				Console.WriteLine("******************************** and maximum gray value of " + resultsMinMax[1] + ".");
			}

			double fromMinV = resultsMinMax[0];
			double fromMaxV = resultsMinMax[1];

			byte[] results = DataToByteLinearByCustomizedGray(input, fromMinV, fromMaxV, toMinV, toMaxV, myImageProcOption);

			return results;
		}

		/// <summary>
		/// Converts the raw data to byte data type by using the linear stretch method 
		/// and stretches all gray values using range values of the input data.
		/// </summary>
		/// <param name="input">Raw 64bits data.</param>
		/// <param name="fromMinV">Min gray value of original image.</param>
		/// <param name="fromMaxV">Max gray value of original image.</param>
		/// <param name="toMinV">Streched min gray value.</param>
		/// <param name="toMaxV">Streched max gray value.</param>
		/// <param name="myImageProcOption">An ImageProcessingOption data type holds all image processing input parameters.</param>
		/// <returns>8 bits data converted from raw data.</returns>
		private byte[] DataToByteLinearByCustomizedGray(UInt64[] input, double? fromMinV, double? fromMaxV, double? toMinV, double? toMaxV, ImageProcessingOption myImageProcOption)
		{
			if (input.Length == 0)
				throw new Exception ("PDS Image Processing library failed the linear stretch process because of null data.");

			int nN = input.Length;
			byte[] results = new byte[nN];

			if (toMinV == null)
				toMinV = 0;

			if (toMaxV == null)
				toMaxV = 255;

			if (fromMinV == null)
				fromMinV = 0;

			if (fromMaxV == null)
				fromMaxV = UInt64.MaxValue;

			// When the range is zero, the caller's option is switched to NONE and every pixel gets
			// one gray level, scaled from the full 64-bit range: fromMinV at half of
			// UInt64.MaxValue gives about 128.
			if (fromMinV == fromMaxV)
			{
				myImageProcOption.ImgStretchType = ImageProcessingOption.ImageStretchTypes.NONE;

				double slope = (Convert.ToDouble(fromMinV)-0)/UInt64.MaxValue;
				double intercept = slope*255;

				UInt64 temp = Convert.ToUInt64(intercept);

				for (int i = 0; i < results.Length; i++)
				{
					results[i] = Convert.ToByte(temp);
				}
			}
			else
			{
				double slope;
				try
				{
					// Division in double does not throw on zero; equal bounds are already handled
					// above.
					slope = (Convert.ToDouble(toMaxV) - Convert.ToDouble(toMinV)) / (Convert.ToDouble(fromMaxV) - Convert.ToDouble(fromMinV));
				}
				catch(DivideByZeroException ex)
				{
					throw new Exception("PDS Image Processing library failed the customized linear stretch process because it " + ex.Message + ".");
				}

				// If the slope is NaN, the results stay all zero.
				if (!Double.IsNaN(slope))
				{
					// Example: mapping 100..1100 onto 0..255 gives slope 0.255 and intercept
					// -25.5, so 600 becomes 127.5 and rounds to 128.
					double intercept = Convert.ToDouble(toMinV) - slope * Convert.ToDouble(fromMinV);

					if (myImageProcOption.BoolNoData || myImageProcOption.BoolIgnorePixels)
					{
						for (int i = 0; i < results.Length; i++)
						{
							UInt64 temp;
							// Matching pixels are passed through raw, clipped at 255.
							if (myImageProcOption.BoolNoData
							    && Math.Abs(input[i] - myImageProcOption.ImgNoDataValue.Value) < 1e-06)
								temp = Math.Min(255UL, input[i]);
							else
							{
								if (myImageProcOption.BoolIgnorePixels
								    && Math.Abs(input[i] - myImageProcOption.ImgIgnorePixelValue.Value) < 1e-06)
									temp = Math.Min(255UL, input[i]);
								else
								{
									// Values at or beyond the bounds clamp to the target ends
									// without using the line.
									if (input[i] <= (double)fromMinV)
										temp = (UInt64)toMinV;
									else
									{
										if (input[i] >= (double)fromMaxV)
											temp = (UInt64)toMaxV;
										else
										{
											// Convert rounds to the nearest integer, with ties
											// going to the even value.
											temp = Convert.ToUInt64(input[i] * slope + intercept);
											if (temp > (double)toMaxV)
												temp = (UInt64)toMaxV;
										}
									}
								}
							}
							results[i] = Convert.ToByte(temp);
						}
					}
					else
					{
						for (int i = 0; i < results.Length; i++)
						{
							UInt64 temp;
							if (input[i] <= (double)fromMinV)
								temp = (UInt64)toMinV;
							else
							{
								if (input[i] >= (double)fromMaxV)
									temp = (UInt64)toMaxV;
								else
								{
									temp = Convert.ToUInt64(input[i] * slope + intercept);
									if (temp > (double)toMaxV)
										temp = (UInt64)toMaxV;
								}
							}
							results[i] = Convert.ToByte(temp);
						}
					}
				}
				else
				{
					if (myImageProcOption.ImgProcessReporterType == (int)ImageProcessingOption.ProcessInfoOutputType.MONITOR)
					{
						Console.WriteLine("The calculated line parameter (slope value or the interception) is not-a-number.");
					}
				}
			}
			return results;
		}

		/// <summary>
		/// Converts the raw data to byte data type by using the piecewise linear stretch method
		/// and stretches all gray values using piecewise values of the input data.
		/// </summary>
		/// <param name="input">Raw 64bits data.</param>
		/// <param name="inPutGray">Numbers of gray values will be used to stretch.</param>
		/// <param name="outPutGray">Numbers of stretched gray values will be used to stretch.</param>
		/// <returns>8 bits data converted from raw data.</returns>
		private byte[] DataToBytePiecewiseLinear(UInt64[] input, List<double> inPutGray, List<double> outPutGray)
		{
			if (input.Length == 0)
				throw new Exception ("PDS Image Processing library failed the piecewise linear stretch process because of null data.");

			int numberIn = inPutGray.Count;
			int numberOut = outPutGray.Count;
			if (numberIn != numberOut)
				throw new Exception ("PDS Image Processing library failed the piecewise linear stretch process because of invalid number of input parameters.");

			byte[] results = new byte[input.Length];
			for (int i = 0; i < input.Length; i++)
			{
				UInt64 value = input[i];
				byte temp = Convert.ToByte(0);
				for (int j = 0; j < (numberIn-1); j++)
				{
					// A negative product means the value lies strictly between the two
					// breakpoints; zero means it sits on one of them. Breakpoints may be in either
					// order.
					double mult = (inPutGray[j]-value)*(inPutGray[j+1]-value);
					if (mult < 0)
					{
						temp = DataTranform(inPutGray[j],inPutGray[j+1],outPutGray[j],outPutGray[j+1],value);
						break;
					}
					else
						if (Math.Abs(mult - 0) < Epsilon)
						{
							if (Math.Abs(inPutGray[j]-value - 0) < Epsilon)
								temp = (byte)outPutGray[j];
							else
								if (Math.Abs(inPutGray[j+1]-value - 0) < Epsilon)
									temp = (byte)outPutGray[j+1];
							break;
						}
				}
				// Values outside every segment, and lists with fewer than two points, produce 0.
				results[i] = temp;
			}

			return results;
		}

		/// <summary>
		/// Calculates the slope and intercept of the line and does the byte value
		/// conversion based on given two points and raw data value.
		/// </summary>
		/// <param name="aIn">First point input coordinate.</param>
		/// <param name="bIn">Second point input coordinate.</param>
		/// <param name="aOut">First point output coordinate.</param>
		/// <param name="bOut">Second point output coordinate.</param>
		/// <param name="valueIn">Raw data value will be converted.</param>
		/// <returns>8 bits byte value converted from raw data value.</returns>
		private byte DataTranform(double aIn, double bIn, double aOut, double bOut, UInt64 valueIn)
		{
			double slope, intercept;
			if (Math.Abs(aIn-bIn) > Epsilon)
			{
				slope = (bOut-aOut)/(bIn-aIn);
				intercept = (aOut*bIn-bOut*aIn)/(bIn-aIn);
			}
			else
				throw new Exception ("PDS Image Processing library failed the piecewise linear stretch process because of invalid value of input parameters.");

			// The cast truncates and does not clamp, so output points outside 0..255 wrap or
			// become undefined in byte.
			byte temp = (byte)(slope*valueIn+intercept);
			return temp;
		}
		#endregion
		#endregion
	}
}
