using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace PDS.Geo.Core;

/// <summary>
/// Reads a PDS4 product label (XML): the first image array of the File_Area_Observational that
/// holds the data file, with its size, sample type, band layout and byte offsets. A file that
/// holds no XML, such as the data file itself, leaves every value null.
/// </summary>
public class PDSGeoLabel4Simple
{
    private static readonly Regex ImageArrayName = new Regex("^Array_[23]D(_Image)?$");

    /// <param name="labelPath">The .xml label.</param>
    /// <param name="fileName">The data file to take when the label lists several; "" takes the first that holds an image array.</param>
    /// <param name="reporter">The reporter of the calling command.</param>
    public PDSGeoLabel4Simple(string labelPath, string fileName, PDSGeoReporter reporter)
    {
        PrivateDirPath = Path.GetDirectoryName(Path.GetFullPath(labelPath)) + Path.DirectorySeparatorChar;
        var document = new XmlDocument();
        try
        {
            document.Load(labelPath);
        }
        catch (XmlException)
        {
            return;
        }
        if (document.DocumentElement?.NamespaceURI.StartsWith("http://pds.nasa.gov/pds4/", StringComparison.Ordinal) != true)
            return;
        PDS_VERSION_ID = "PDS4";
        DataSetId = Descendants(document.DocumentElement, "logical_identifier").FirstOrDefault()?.InnerText.Trim();
        INSTRUMENT_HOST_ID = Descendants(document.DocumentElement, "Observing_System_Component")
            .Where(c => Child(c, "type") is "Host" or "Spacecraft")
            .Select(c => Child(c, "name"))
            .FirstOrDefault();

        foreach (var fileArea in Descendants(document.DocumentElement, "File_Area_Observational"))
        {
            var file = Descendants(fileArea, "file_name").FirstOrDefault()?.InnerText.Trim();
            var arrays = fileArea.ChildNodes.OfType<XmlElement>().Where(e => ImageArrayName.IsMatch(e.LocalName)).ToList();
            if (arrays.Count == 0 || (fileName != "" && !string.Equals(file, fileName, StringComparison.OrdinalIgnoreCase)))
                continue;
            PRODUCT_NAME = file;
            ReadArrays(arrays);
            return;
        }
    }

    public string PDS_VERSION_ID { get; }
    public string DataSetId { get; }
    public string INSTRUMENT_HOST_ID { get; }
    public string PRODUCT_NAME { get; private set; }
    /// <summary>The label's directory, ending with a path separator.</summary>
    public string PrivateDirPath { get; }
    public int? IMAGE_LINES_INT { get; private set; }
    public int? IMAGE_LINE_SAMPLES_INT { get; private set; }
    public int? IMAGE_BANDS_INT { get; private set; }
    public string IMAGE_SAMPLE_TYPE { get; private set; }
    public string IMAGE_SAMPLE_BITS { get; private set; }
    public string IMAGE_BAND_STORAGE_TYPE { get; private set; }
    public long IMAGE_READ_OFFSET { get; private set; }
    public long IMAGE_READ_OFFSETG { get; private set; }
    public long IMAGE_READ_OFFSETB { get; private set; }

    private void ReadArrays(List<XmlElement> arrays)
    {
        var array = arrays[0];
        IMAGE_READ_OFFSET = long.Parse(Child(array, "offset"), CultureInfo.InvariantCulture);
        IMAGE_SAMPLE_TYPE = Descendants(array, "data_type").FirstOrDefault()?.InnerText.Trim();
        IMAGE_SAMPLE_BITS = SampleBits(IMAGE_SAMPLE_TYPE);

        var axes = array.ChildNodes.OfType<XmlElement>().Where(e => e.LocalName == "Axis_Array")
            .OrderBy(a => int.Parse(Child(a, "sequence_number") ?? "0", CultureInfo.InvariantCulture))
            .Select(a => (Name: Child(a, "axis_name"), Elements: int.Parse(Child(a, "elements"), CultureInfo.InvariantCulture)))
            .ToList();
        int? Elements(string name) => axes.Where(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase)).Select(a => (int?)a.Elements).FirstOrDefault();
        IMAGE_LINES_INT = Elements("Line");
        IMAGE_LINE_SAMPLES_INT = Elements("Sample");
        IMAGE_BANDS_INT = Elements("Band");

        var order = string.Join(",", axes.Select(a => a.Name.ToUpperInvariant()));
        if (order.StartsWith("BAND,", StringComparison.Ordinal))
            IMAGE_BAND_STORAGE_TYPE = "BAND_SEQUENTIAL";
        else if (order == "LINE,BAND,SAMPLE")
            IMAGE_BAND_STORAGE_TYPE = "LINE_INTERLEAVED";

        // Bands stored as separate 2-D image arrays, one after another.
        if (axes.Count == 2 && arrays.Count >= 3)
        {
            IMAGE_BANDS_INT = arrays.Count;
            IMAGE_READ_OFFSETG = long.Parse(Child(arrays[1], "offset"), CultureInfo.InvariantCulture);
            IMAGE_READ_OFFSETB = long.Parse(Child(arrays[2], "offset"), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>The width in bits of a PDS4 data_type: UnsignedByte 8, SignedMSB2 16, IEEE754LSBSingle 32, ComplexLSB16 128.</summary>
    private static string SampleBits(string dataType)
    {
        if (dataType == null) return null;
        if (dataType.EndsWith("Byte", StringComparison.Ordinal)) return "8";
        if (dataType.EndsWith("Single", StringComparison.Ordinal)) return "32";
        if (dataType.EndsWith("Double", StringComparison.Ordinal)) return "64";
        var digits = Regex.Match(dataType, "\\d+$");
        return digits.Success ? (int.Parse(digits.Value, CultureInfo.InvariantCulture) * 8).ToString(CultureInfo.InvariantCulture) : null;
    }

    private static IEnumerable<XmlElement> Descendants(XmlElement element, string localName) =>
        element.GetElementsByTagName(localName, "*").OfType<XmlElement>();

    private static string Child(XmlElement element, string localName) =>
        element.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == localName)?.InnerText.Trim();
}
