using System;
using System.IO;
using System.Text;

namespace IP.Tests;

/// <summary>
/// Makes the small input files of the tests in a new temp folder; every name is lower-case, since
/// the library lower-cases each path before it opens it.
/// </summary>
internal static class TestFiles
{
    public static string NewFolder()
    {
        var folder = Path.Combine(Path.GetTempPath().ToLowerInvariant(), "iptests_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>The bytes of a numeric array, each value big-endian when msb is set, else little-endian.</summary>
    public static byte[] Encode(Array values, bool msb)
    {
        var bytes = new byte[Buffer.ByteLength(values)];
        Buffer.BlockCopy(values, 0, bytes, 0, bytes.Length);
        var size = bytes.Length / values.Length;
        if (msb)
            for (var i = 0; i < bytes.Length; i += size)
                Array.Reverse(bytes, i, size);
        return bytes;
    }

    /// <summary>The IMAGE object of a PDS3 label.</summary>
    public static string Pds3Image(int samples, int lines, int bands, int bits, string sampleType, string instrument = "TST") =>
        $"DATA_SET_ID = \"TEST-{instrument}\"\r\nINSTRUMENT_HOST_ID = \"{instrument}\"\r\n" +
        "/* the image */\r\nOBJECT = IMAGE\r\n" +
        $"  LINES = {lines}\r\n  LINE_SAMPLES = {samples}\r\n  BANDS = {bands}\r\n" +
        $"  SAMPLE_TYPE = \"{sampleType}\"\r\n  SAMPLE_BITS = {bits}\r\n  BAND_STORAGE_TYPE = BAND_SEQUENTIAL\r\n" +
        "  DESCRIPTION = \"a value that runs\r\n    over two lines\"\r\nEND_OBJECT\r\nEND\r\n";

    /// <summary>Writes an .img whose label is attached in records of 512 bytes, ^IMAGE pointing past it.</summary>
    public static string WriteAttached(string folder, string name, string image, byte[] data)
    {
        var label = "PDS_VERSION_ID = PDS3\r\nRECORD_TYPE = FIXED_LENGTH\r\nRECORD_BYTES = 512\r\n^IMAGE = 3\r\n" + image;
        var path = Path.Combine(folder, name + ".img");
        var bytes = new byte[1024 + data.Length];
        Encoding.ASCII.GetBytes(label).CopyTo(bytes, 0);
        data.CopyTo(bytes, 1024);
        File.WriteAllBytes(path, bytes);
        return path;
    }

    /// <summary>Writes a detached .lbl and a bare .img beside it; returns the path of the one named.</summary>
    public static string WriteDetached(string folder, string name, string image, byte[] data, string open = ".lbl")
    {
        File.WriteAllText(Path.Combine(folder, name + ".lbl"),
            $"PDS_VERSION_ID = PDS3\r\nRECORD_TYPE = FIXED_LENGTH\r\nRECORD_BYTES = 8\r\n^IMAGE = (\"{name.ToUpperInvariant()}.IMG\", 1)\r\n" + image);
        File.WriteAllBytes(Path.Combine(folder, name + ".img"), data);
        return Path.Combine(folder, name + open);
    }

    /// <summary>An array of the given element type holding the values.</summary>
    public static Array Typed(Type type, params double[] values)
    {
        var array = Array.CreateInstance(type, values.Length);
        for (var i = 0; i < values.Length; i++)
            array.SetValue(Convert.ChangeType(values[i], type), i);
        return array;
    }

    /// <summary>An image array of a PDS4 label; each axis is "Name:elements", in storage order.</summary>
    public static string Pds4Array(string element, long offset, string dataType, params string[] axes)
    {
        var xml = new StringBuilder($"<{element}><offset unit=\"byte\">{offset}</offset><axes>{axes.Length}</axes>" +
            $"<axis_index_order>Last Index Fastest</axis_index_order><Element_Array><data_type>{dataType}</data_type></Element_Array>");
        for (var i = 0; i < axes.Length; i++)
        {
            var axis = axes[i].Split(':');
            xml.Append($"<Axis_Array><axis_name>{axis[0]}</axis_name><elements>{axis[1]}</elements><sequence_number>{i + 1}</sequence_number></Axis_Array>");
        }
        return xml.Append($"</{element}>").ToString();
    }

    /// <summary>Writes a PDS4 .xml label with the given image arrays and its .img data file; returns the label's path.</summary>
    public static string WritePds4(string folder, string name, byte[] data, string arrays, string host = "Test Orbiter")
    {
        File.WriteAllBytes(Path.Combine(folder, name + ".img"), data);
        var path = Path.Combine(folder, name + ".xml");
        File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
            "<Product_Observational xmlns=\"http://pds.nasa.gov/pds4/pds/v1\">" +
            $"<Identification_Area><logical_identifier>urn:nasa:pds:test:data:{name}</logical_identifier></Identification_Area>" +
            "<Observation_Area><Observing_System>" +
            "<Observing_System_Component><name>Test Camera</name><type>Instrument</type></Observing_System_Component>" +
            $"<Observing_System_Component><name>{host}</name><type>Host</type></Observing_System_Component>" +
            "</Observing_System></Observation_Area>" +
            $"<File_Area_Observational><File><file_name>{name}.img</file_name></File>{arrays}</File_Area_Observational>" +
            "</Product_Observational>");
        return path;
    }
}
