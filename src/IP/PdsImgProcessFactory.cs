/*
 * Picks and builds the GenericImage subclass for an input, which is either a file on disk or
 * in-memory data described by an ImageProcessingOption. For a file, extension substrings in the
 * path choose a bitmap wrapper, a PDS3 label read through PDSGeoLabelSimple, or a PDS4 label read
 * through PDSGeoLabel4Simple. The label's band count and its sample bits and type then choose a
 * one-band class per data type, one class for 3 or 4 bands, or one for more than 4. The label
 * readers check that line count, sample count and a sample definition exist before any image
 * object is made. Inputs it cannot handle end in an exception instead of a null return.
 */
using System;
using System.IO;
using PDS.Geo.Core;

namespace ip;

/// <summary>
/// Every member is static, so the class is used without creating an instance.
/// </summary>
public class PdsImgProcessFactory
{
    // Summary:
    //     Gets an GenericImage object based on the input file name (and path).
    //     Notes: Currently supports bitmap images (png, jpg, bmp) and PDS3 (.IMG/.LBL)
    //     or PDS4 (.XML) labelled images based on the file extensions; other types
    //     throw an exception.
    //     Return: An image object GenericImage that offers many capablities for image
    //     processing and manipulation.
    public static GenericImage GetImage(string fileWithFullPath)
    {
        // A missing file skips all dispatch and throws at the end with the path exactly as given.
        if (File.Exists(fileWithFullPath))
        {
            GenericImage result = null;
            // The path is lowered and then tested with substring checks anywhere in it. The checks
            // run in order: .png/.jpg/.bmp first, then .lbl, or an .img that holds a PDS3 label,
            // has an .lbl beside it or has no .xml beside it, as PDS3, and then .img/.xml as PDS4.
            // The lowered path is also what gets passed to the label readers.
            string lowerPath = fileWithFullPath.ToLowerInvariant();
            // Because these are substring tests, a name such as frame.bmp.img goes to PdsBitmap,
            // since .bmp appears in it. PdsBitmap receives the original path, not the lowered one.
            if (lowerPath.Contains(".png") || lowerPath.Contains(".jpg") || lowerPath.Contains(".bmp"))
            {
                // The image is handed to the caller, who disposes it.
                result = new PdsBitmap(fileWithFullPath);
            }
            else
            {
                // The && binds tighter than the first ||, so this reads as: .lbl, or .img with any
                // of the three sibling/label tests. Those tests short-circuit, so the PDS3 label
                // is parsed from the .img itself only when an .xml sibling exists and no .lbl
                // sibling does. For example, a.img beside a.xml alone is parsed here and goes to
                // the PDS4 branch unless it reports PDS3. Replace swaps every .img in the whole
                // path, directories included.
                if (lowerPath.Contains(".lbl") || lowerPath.Contains(".img") && (File.Exists(lowerPath.Replace(".img", ".lbl")) || !File.Exists(lowerPath.Replace(".img", ".xml"))
                    || new PDSGeoLabelSimple(lowerPath, new PDSGeoReporter()).PDS_VERSION_ID == "PDS3"))
                {
                    // ReadLabel may switch to an .lbl sibling. It returns null only when the
                    // lowered path is not an existing file.
                    PDSGeoLabelSimple label = ReadLabel(lowerPath);
                    if (label == null)
                    {
                        throw new Exception("PDS Image Processing library does not currently support images without complete label information.");
                    }
                    // A label without a band count is treated as one band.
                    int bands = 1;
                    if (label.IMAGE_BANDS_INT.HasValue)
                    {
                        bands = label.IMAGE_BANDS_INT.Value;
                    }
                    // The sample bits and type strings together pick the data type. Byte order and
                    // the PC variants each map to their own class in the switch below.
                    GenericImage.DataTypes sampleType = GenericImage.GetImageInSampleTypeFromString(label.IMAGE_SAMPLE_BITS, label.IMAGE_SAMPLE_TYPE);
                    if (bands == 1)
                    {
                        switch (sampleType)
                        {
                            case GenericImage.DataTypes.BYTE:
                                result = new PdsRaw1BandImgByte(label);
                                break;
                            case GenericImage.DataTypes.UINT16:
                                result = new PdsRaw1BandImgUInt16(label);
                                break;
                            case GenericImage.DataTypes.UINT16LSB:
                                result = new PdsRaw1BandImgUInt16LSB(label);
                                break;
                            case GenericImage.DataTypes.INT16:
                                result = new PdsRaw1BandImgInt16(label);
                                break;
                            case GenericImage.DataTypes.INT16LSB:
                                result = new PdsRaw1BandImgInt16LSB(label);
                                break;
                            case GenericImage.DataTypes.UINT32:
                                result = new PdsRaw1BandImgUInt32(label);
                                break;
                            case GenericImage.DataTypes.UINT32LSB:
                                result = new PdsRaw1BandImgUInt32LSB(label);
                                break;
                            case GenericImage.DataTypes.INT32:
                                result = new PdsRaw1BandImgInt32(label);
                                break;
                            case GenericImage.DataTypes.INT32LSB:
                                result = new PdsRaw1BandImgInt32LSB(label);
                                break;
                            case GenericImage.DataTypes.INT64:
                                result = new PdsRaw1BandImgInt64(label);
                                break;
                            case GenericImage.DataTypes.INT64LSB:
                                result = new PdsRaw1BandImgInt64LSB(label);
                                break;
                            case GenericImage.DataTypes.UINT64:
                                result = new PdsRaw1BandImgUInt64(label);
                                break;
                            case GenericImage.DataTypes.UINT64LSB:
                                result = new PdsRaw1BandImgUInt64LSB(label);
                                break;
                            case GenericImage.DataTypes.FLOAT:
                                result = new PdsRaw1BandImgFloat(label);
                                break;
                            case GenericImage.DataTypes.FLOATPC:
                                result = new PdsRaw1BandImgFloatPc(label);
                                break;
                            case GenericImage.DataTypes.DOUBLE:
                                result = new PdsRaw1BandImgDouble(label);
                                break;
                            case GenericImage.DataTypes.DOUBLEPC:
                                result = new PdsRaw1BandImgDoublePc(label);
                                break;
                            default:
                                // A one-band sample type with no class listed here is rejected
                                // instead of falling back to a default class.
                                throw new Exception("*** This is not the right format of images supported by Genric image. Please check!");
                        }
                    }
                    else
                    {
                        // Bands are handled as follows: 2 throws, 3 and 4 share PdsRaw4BandImg,
                        // and more than 4 uses PdsRawNBandImg. A count of 0 or less matches none
                        // of these, leaves result null and is caught by the check below.
                        if (bands == 2)
                        {
                            throw new Exception("PDS Image Processing library does not currently support images with 2-bands. Please try another data!");
                        }
                        if (bands == 3 || bands == 4)
                        {
                            result = new PdsRaw4BandImg(label);
                        }
                        else
                        {
                            if (bands > 4)
                            {
                                result = new PdsRawNBandImg(label);
                            }
                        }
                    }

                    if (result == null)
                    {
                        // The name in the message comes from the lowered path, so its case may
                        // differ from the file on disk.
                        string fileName = Path.GetFileNameWithoutExtension(lowerPath);
                        throw new Exception("*** Genric image of " + fileName + " is not created successfully! Please check!");
                    }
                }
                else
                {
                    // This is reached for paths without .png, .jpg, .bmp or .lbl that either have
                    // no .img, or have an .img with an .xml sibling, no .lbl sibling and no PDS3
                    // label. Among these, only .img and .xml go on as PDS4.
                    if (lowerPath.Contains(".img") || lowerPath.Contains(".xml"))
                    {
                        // This branch repeats the PDS3 dispatch with the PDS4 label type. A change
                        // to either band or sample-type dispatch needs the same change in the
                        // other.
                        PDSGeoLabel4Simple label = ReadPDS4Label(lowerPath);
                        if (label == null)
                        {
                            throw new Exception("PDS Image Processing library does not currently support images without complete label information.");
                        }
                        int bands = 1;
                        if (label.IMAGE_BANDS_INT.HasValue)
                        {
                            bands = label.IMAGE_BANDS_INT.Value;
                        }
                        GenericImage.DataTypes sampleType = GenericImage.GetImageInSampleTypeFromString(label.IMAGE_SAMPLE_BITS, label.IMAGE_SAMPLE_TYPE);
                        if (bands == 1)
                        {
                            switch (sampleType)
                            {
                                case GenericImage.DataTypes.BYTE:
                                    result = new PdsRaw1BandImgByte(label);
                                    break;
                                case GenericImage.DataTypes.UINT16:
                                    result = new PdsRaw1BandImgUInt16(label);
                                    break;
                                case GenericImage.DataTypes.UINT16LSB:
                                    result = new PdsRaw1BandImgUInt16LSB(label);
                                    break;
                                case GenericImage.DataTypes.INT16:
                                    result = new PdsRaw1BandImgInt16(label);
                                    break;
                                case GenericImage.DataTypes.INT16LSB:
                                    result = new PdsRaw1BandImgInt16LSB(label);
                                    break;
                                case GenericImage.DataTypes.UINT32:
                                    result = new PdsRaw1BandImgUInt32(label);
                                    break;
                                case GenericImage.DataTypes.UINT32LSB:
                                    result = new PdsRaw1BandImgUInt32LSB(label);
                                    break;
                                case GenericImage.DataTypes.INT32:
                                    result = new PdsRaw1BandImgInt32(label);
                                    break;
                                case GenericImage.DataTypes.INT32LSB:
                                    result = new PdsRaw1BandImgInt32LSB(label);
                                    break;
                                case GenericImage.DataTypes.INT64:
                                    result = new PdsRaw1BandImgInt64(label);
                                    break;
                                case GenericImage.DataTypes.INT64LSB:
                                    result = new PdsRaw1BandImgInt64LSB(label);
                                    break;
                                case GenericImage.DataTypes.UINT64:
                                    result = new PdsRaw1BandImgUInt64(label);
                                    break;
                                case GenericImage.DataTypes.UINT64LSB:
                                    result = new PdsRaw1BandImgUInt64LSB(label);
                                    break;
                                case GenericImage.DataTypes.FLOAT:
                                    result = new PdsRaw1BandImgFloat(label);
                                    break;
                                case GenericImage.DataTypes.FLOATPC:
                                    result = new PdsRaw1BandImgFloatPc(label);
                                    break;
                                case GenericImage.DataTypes.DOUBLE:
                                    result = new PdsRaw1BandImgDouble(label);
                                    break;
                                case GenericImage.DataTypes.DOUBLEPC:
                                    result = new PdsRaw1BandImgDoublePc(label);
                                    break;
                                default:
                                    throw new Exception("*** This is not the right format of images supported by Genric image. Please check!");
                            }
                        }
                        else
                        {
                            if (bands == 2)
                            {
                                throw new Exception("PDS Image Processing library does not currently support images with 2-bands. Please try another data!");
                            }
                            if (bands == 3 || bands == 4)
                            {
                                result = new PdsRaw4BandImg(label);
                            }
                            else
                            {
                                if (bands > 4)
                                {
                                    result = new PdsRawNBandImg(label);
                                }
                            }
                        }

                        if (result == null)
                        {
                            string fileName = Path.GetFileNameWithoutExtension(lowerPath);
                            throw new Exception("*** Genric image of " + fileName + " is not created successfully! Please check!");
                        }
                    }
                    else
                    {
                        // Only the extension of the lowered path is added to the message; for
                        // example, scan.tif reports .tif.
                        throw new Exception("The type of image is out of the capability of IP library. Please check! " + Path.GetExtension(lowerPath));
                    }
                }
            }
            return result;
        }
        // Reached only when the first File.Exists test fails; every branch for an existing file
        // returns or throws above.
        throw new Exception("The file doesn't exist. Please check! " + fileWithFullPath);
    }

    // Summary:
    //     Gets an GenericImage object based on the input image processing options.
    //     Notes: only support the raw data for processing, which means this is a 1band
    //     or 3band images with row, column dimension datasets.
    //     Return: An image object that is data object for image processing options.
    public static GenericImage GetImage(ImageProcessingOption myImgProPars)
    {
        // Builds an image from in-memory data. One band is chosen by data type, and BITMAP gives a
        // PdsBitmap. Three bands accept only BITMAP, and any other 3-band type throws, as do all
        // other band counts.
        GenericImage genericImage = null;
        // The data type decides the class only for one band. With three bands it is only checked
        // for BITMAP.
        ImageProcessingOption.ProcessDataTypes imgDataType = myImgProPars.ImgDataType;
        if (myImgProPars.NumBands == 1)
        {
            switch (imgDataType)
            {
                case ImageProcessingOption.ProcessDataTypes.BYTE:
                    genericImage = new PdsRaw1BandImgByte(myImgProPars);
                    break;
                case ImageProcessingOption.ProcessDataTypes.UInt16:
                    genericImage = new PdsRaw1BandImgUInt16(myImgProPars);
                    break;
                case ImageProcessingOption.ProcessDataTypes.Int16:
                    genericImage = new PdsRaw1BandImgInt16(myImgProPars);
                    break;
                case ImageProcessingOption.ProcessDataTypes.UInt32:
                    genericImage = new PdsRaw1BandImgUInt32(myImgProPars);
                    break;
                case ImageProcessingOption.ProcessDataTypes.Int32:
                    genericImage = new PdsRaw1BandImgInt32(myImgProPars);
                    break;
                case ImageProcessingOption.ProcessDataTypes.FLOAT:
                    genericImage = new PdsRaw1BandImgFloat(myImgProPars);
                    break;
                case ImageProcessingOption.ProcessDataTypes.FLOATPC:
                    genericImage = new PdsRaw1BandImgFloatPc(myImgProPars);
                    break;
                case ImageProcessingOption.ProcessDataTypes.DOUBLE:
                    genericImage = new PdsRaw1BandImgDouble(myImgProPars);
                    break;
                case ImageProcessingOption.ProcessDataTypes.DOUBLEPC:
                    genericImage = new PdsRaw1BandImgDoublePc(myImgProPars);
                    break;
                // Even when NumBands is 1, a bitmap gives a PdsBitmap, whose Bands is fixed at 3.
                case ImageProcessingOption.ProcessDataTypes.BITMAP:
                    genericImage = new PdsBitmap(myImgProPars.InBitmap);
                    break;
                default:
                    throw new Exception("*** This is not the right format of Data Array supported by Genric image. Please check!");
            }
            return genericImage;
        }
        // The else below belongs to this three-band test, so every band count other than 1 or 3
        // throws there. Three bands with a type other than BITMAP fall through to the final throw.
        if (myImgProPars.NumBands == 3)
        {
            if (imgDataType == ImageProcessingOption.ProcessDataTypes.BITMAP)
            {
                // PdsBitmap's Bitmap constructor reads Width at once, so a null InBitmap throws a
                // NullReferenceException there.
                return new PdsBitmap(myImgProPars.InBitmap);
            }
        }
        else
        {
            throw new Exception("*** Genric image is not created successfully! This application only deals with 1D data. Please check the data dimension!");
        }
        throw new Exception("*** This is not the right format of Data Array supported by Genric image. Please check!");
    }

    // Summary:
    //     Gets a simple PDS label infomation object while creating the PDS image object.
    private static PDSGeoLabelSimple ReadLabel(string labelFullPath)
    {
        // Each call uses a fresh reporter for the label parse.
        PDSGeoReporter reporter = new PDSGeoReporter();
        // Returning null instead of throwing lets GetImage give its own message about missing
        // label information.
        if (File.Exists(labelFullPath))
        {
            PDSGeoLabelSimple label = new PDSGeoLabelSimple(labelFullPath, reporter);
            // When the file given does not report PDS3 and an .lbl sibling exists, the label is
            // read again from that sibling. For example, for a.img with a.lbl beside it, a.img is
            // parsed first and the fields then come from a.lbl.
            if (label.PDS_VERSION_ID != "PDS3" && labelFullPath.Contains(".img") && File.Exists(labelFullPath.Replace(".img", ".lbl")))
            {
                labelFullPath = labelFullPath.Replace(".img", ".lbl");
                label = new PDSGeoLabelSimple(labelFullPath, reporter);
            }
            // Both the column and the row count must be present; a label missing either one throws
            // before any image is built.
            if (!label.IMAGE_LINE_SAMPLES_INT.HasValue)
            {
                throw new Exception("PDS Image Processing library does not currently support Images with unknown column size.");
            }
            if (!label.IMAGE_LINES_INT.HasValue)
            {
                throw new Exception("PDS Image Processing library does not currently support Images with unknown row size.");
            }
            // This throws only when both fields are missing. A label with just one of them passes,
            // and GetImageInSampleTypeFromString in GetImage must resolve the data type from it.
            if (label.IMAGE_SAMPLE_BITS == null && label.IMAGE_SAMPLE_TYPE == null)
            {
                throw new Exception("PDS Image Processing library does not currently support process of images without definition of IMAGE_SAMPLE_BITS and IMAGE_SAMPLE_TYPE");
            }
            return label;
        }
        return null;
    }

    // Summary:
    //     Gets a simple PDS4 label infomation object while creating the PDS image object.
    private static PDSGeoLabel4Simple ReadPDS4Label(string labelFullPath)
    {
        // Same flow as ReadLabel, but with the PDS4 label class and an .xml sibling in place of
        // .lbl.
        PDSGeoReporter reporter = new PDSGeoReporter();
        if (File.Exists(labelFullPath))
        {
            PDSGeoLabel4Simple label = new PDSGeoLabel4Simple(labelFullPath, "", reporter);
            // The version test reads PDS_VERSION_ID from the PDS4 label object. Any value other
            // than PDS3 allows a re-read from an .xml sibling when the path contains .img.
            if (label.PDS_VERSION_ID != "PDS3" && labelFullPath.Contains(".img") && File.Exists(labelFullPath.Replace(".img", ".xml")))
            {
                labelFullPath = labelFullPath.Replace(".img", ".xml");
                label = new PDSGeoLabel4Simple(labelFullPath, "", reporter);
            }
            if (!label.IMAGE_LINE_SAMPLES_INT.HasValue)
            {
                throw new Exception("PDS Image Processing library does not currently support Images with unknown column size.");
            }
            if (!label.IMAGE_LINES_INT.HasValue)
            {
                throw new Exception("PDS Image Processing library does not currently support Images with unknown row size.");
            }
            // As in ReadLabel, one of the two sample fields is enough to pass this check.
            if (label.IMAGE_SAMPLE_BITS == null && label.IMAGE_SAMPLE_TYPE == null)
            {
                throw new Exception("PDS Image Processing library does not currently support process of images without definition of IMAGE_SAMPLE_BITS and IMAGE_SAMPLE_TYPE");
            }
            return label;
        }
        return null;
    }

    // Summary:
    //     Gets a possible label name object while input a could-be label name. If the input
    //     name contains .img, it is replaced with the corresponding .lbl label name. If that
    //     file does not exist, .lbl in the input name is replaced with .img instead.
    private static string GetLabelName(string strInLabelFullPath)
    {
        // A path without .img leaves result empty, and File.Exists returns false for an empty
        // string, so the .lbl-to-.img replacement below then runs on the input.
        string result = "";
        if (strInLabelFullPath.Contains(".img"))
        {
            result = strInLabelFullPath.Replace(".img", ".lbl");
        }
        // For a.lbl this gives a.img whether or not that file exists. For a.img without an a.lbl
        // beside it, replacing .lbl changes nothing, so a.img comes back unchanged.
        if (!File.Exists(result))
        {
            result = strInLabelFullPath.Replace(".lbl", ".img");
        }
        return result;
    }
}
