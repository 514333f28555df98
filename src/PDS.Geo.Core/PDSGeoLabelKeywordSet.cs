using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace PDS.Geo.Core;

/// <summary>
/// One keyword of a PDS3 label with its value, as written in the label.
/// </summary>
public class PDSGeoLabelKeywordSet
{
    private static readonly Regex PointerPattern =
        new Regex("^\\(?\\s*(?:\"(?<file>[^\"]*)\"\\s*,?\\s*)?(?<record>\\d+)?", RegexOptions.Compiled);

    public PDSGeoLabelKeywordSet(string name, string value)
    {
        Name = name;
        Value = value;
    }

    /// <summary>The keyword, e.g. "LINES" or "^IMAGE".</summary>
    public string Name { get; }

    /// <summary>The value as written, quotes included.</summary>
    public string Value { get; }

    /// <summary>The value without its surrounding quotes.</summary>
    public string ValuewoQuotes => Value.Trim().Trim('"', '\'').Trim();

    /// <summary>
    /// For a pointer keyword (^IMAGE = 5, ^IMAGE = ("FILE.IMG", 5) or ^IMAGE = "FILE.IMG"), one
    /// PointerSet with the record number (1 where only a file is named); null for any other keyword.
    /// </summary>
    public PointerSet[] GetPointer()
    {
        if (!Name.StartsWith("^", StringComparison.Ordinal))
            return null;
        var match = PointerPattern.Match(Value.Trim());
        var file = match.Groups["file"];
        var record = match.Groups["record"];
        if (!file.Success && !record.Success)
            return new PointerSet[0];
        return new[]
        {
            new PointerSet
            {
                Offset = record.Success ? int.Parse(record.Value, CultureInfo.InvariantCulture) : 1,
                OffsetType = file.Success ? PointerSet.OffsetTypes.FileRelative : PointerSet.OffsetTypes.LabelRelative,
            },
        };
    }

    /// <summary>Where a pointer keyword points: a record in another named file or in the label's own file.</summary>
    public class PointerSet
    {
        public enum OffsetTypes
        {
            FileRelative,
            LabelRelative,
        }

        /// <summary>The record number, counted from 1.</summary>
        public int Offset { get; set; }

        public OffsetTypes OffsetType { get; set; }
    }
}
