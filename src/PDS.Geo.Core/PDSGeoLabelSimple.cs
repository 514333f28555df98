using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PDS.Geo.Core;

/// <summary>
/// Reads a PDS3 (ODL) label: an attached label at the start of an .img file, which ends at the
/// line END, or a detached .lbl file. A file that holds no PDS3 label leaves every value null.
/// </summary>
public class PDSGeoLabelSimple
{
    private readonly List<PDSGeoLabelKeywordSet> _keywords = new List<PDSGeoLabelKeywordSet>();

    public PDSGeoLabelSimple(string labelPath, PDSGeoReporter reporter)
    {
        PrivatePathWithFileName = labelPath;
        var objects = new Stack<string>();
        var imageObjectSeen = false;
        var inImage = false;
        using var reader = new StreamReader(labelPath, Encoding.GetEncoding("ISO-8859-1"));
        string line;
        while ((line = ReadStatement(reader)) != null)
        {
            var equals = line.IndexOf('=');
            var name = (equals < 0 ? line : line.Substring(0, equals)).Trim();
            var value = equals < 0 ? "" : line.Substring(equals + 1).Trim();
            if (name.Length == 0)
                continue;
            // END closes the label; any other text without a keyword but END_OBJECT or END_GROUP
            // means this is no label.
            if (equals < 0 && name != "END_OBJECT" && name != "END_GROUP")
                break;
            if (name.IndexOfAny(new[] { ' ', '\t', '\0' }) >= 0)
                continue;
            var keywordSet = new PDSGeoLabelKeywordSet(name, value);
            _keywords.Add(keywordSet);
            var text = keywordSet.ValuewoQuotes;
            if (name == "OBJECT")
            {
                objects.Push(text);
                if (text == "IMAGE" && !imageObjectSeen)
                    inImage = true;
                continue;
            }
            if (name == "END_OBJECT")
            {
                if (objects.Count > 0 && objects.Pop() == "IMAGE" && inImage)
                {
                    inImage = false;
                    imageObjectSeen = true;
                }
                continue;
            }
            if (objects.Count == 0)
                SetTopLevelValue(name, text);
            else if (inImage && objects.Peek() == "IMAGE")
                SetImageValue(name, text);
        }
    }

    public string PrivatePathWithFileName { get; }
    public string PDS_VERSION_ID { get; private set; }
    public string DataSetId { get; private set; }
    public string INSTRUMENT_HOST_ID { get; private set; }
    public int? IMAGE_LINES_INT { get; private set; }
    public int? IMAGE_LINE_SAMPLES_INT { get; private set; }
    public int? IMAGE_BANDS_INT { get; private set; }
    public string IMAGE_SAMPLE_BITS { get; private set; }
    public string IMAGE_SAMPLE_TYPE { get; private set; }
    public string IMAGE_BAND_STORAGE_TYPE { get; private set; }

    /// <summary>The index of the first keyword of that name in the label; -1 when absent.</summary>
    public int FindKeywordSetIndex(string name) => _keywords.FindIndex(k => k.Name == name);

    public PDSGeoLabelKeywordSet GetKeywordSet(int index) => _keywords[index];

    private void SetTopLevelValue(string name, string value)
    {
        switch (name)
        {
            case "PDS_VERSION_ID": PDS_VERSION_ID = value; break;
            case "DATA_SET_ID": DataSetId = value; break;
            case "INSTRUMENT_HOST_ID": INSTRUMENT_HOST_ID = value; break;
        }
    }

    private void SetImageValue(string name, string value)
    {
        switch (name)
        {
            case "LINES": IMAGE_LINES_INT = ParseInt(value); break;
            case "LINE_SAMPLES": IMAGE_LINE_SAMPLES_INT = ParseInt(value); break;
            case "BANDS": IMAGE_BANDS_INT = ParseInt(value); break;
            case "SAMPLE_BITS": IMAGE_SAMPLE_BITS = value; break;
            case "SAMPLE_TYPE": IMAGE_SAMPLE_TYPE = value; break;
            case "BAND_STORAGE_TYPE": IMAGE_BAND_STORAGE_TYPE = value; break;
        }
    }

    private static int? ParseInt(string value) =>
        int.TryParse(value.Split(' ', '<')[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : (int?)null;

    /// <summary>
    /// Reads one statement without its comments: a line, joined with the lines after it while a
    /// quote, a parenthesis, a brace or a comment is still open.
    /// </summary>
    private static string ReadStatement(StreamReader reader)
    {
        var statement = new StringBuilder();
        var open = 0;
        var inQuote = false;
        var inComment = false;
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            for (var i = 0; i < line.Length; i++)
            {
                var c = line[i];
                if (inComment)
                {
                    if (c == '*' && i + 1 < line.Length && line[i + 1] == '/') { inComment = false; i++; }
                    continue;
                }
                if (!inQuote && c == '/' && i + 1 < line.Length && line[i + 1] == '*') { inComment = true; i++; continue; }
                if (c == '"') inQuote = !inQuote;
                else if (!inQuote && (c == '(' || c == '{')) open++;
                else if (!inQuote && (c == ')' || c == '}')) open--;
                statement.Append(c);
            }
            // A statement longer than any label value is binary data, not a label.
            if ((!inQuote && open <= 0 && !inComment) || statement.Length > 65536)
                return statement.ToString();
            statement.Append(' ');
        }
        return statement.Length > 0 ? statement.ToString() : null;
    }
}
