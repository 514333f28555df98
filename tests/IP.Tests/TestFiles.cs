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
        "  DESCRIPTION = \"a value that runs\r\n    over two lines\"\r\nEND_OBJECT = IMAGE\r\nEND\r\n";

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
}
