using System;
using System.IO;
using System.Text;

namespace PDS.Geo.Core;

/// <summary>
/// Keeps the record of one command: its name, arguments and start time, then its finish or its
/// failure. Each line of the record is also written to the output writers and the log file that
/// are given.
/// </summary>
public class PDSGeoReporter
{
    private readonly StringBuilder _record = new StringBuilder();
    private readonly TextWriter _output;
    private readonly TextWriter _error;
    private readonly string _logFilePath;
    private readonly DateTime _startTime = DateTime.Now;

    /// <summary>A reporter that keeps its record in memory only.</summary>
    public PDSGeoReporter() : this(null, null, null, null, null, null)
    {
    }

    /// <param name="command">The command's name.</param>
    /// <param name="arguments">The command's arguments.</param>
    /// <param name="output">Where the record is written as well; null for none.</param>
    /// <param name="error">Where a failure is written as well; null for none.</param>
    /// <param name="logFilePath">A file the record is appended to; null or "" for none.</param>
    /// <param name="email">The e-mail reporter whose Finish sends this record; the caller calls it.</param>
    public PDSGeoReporter(string command, string arguments, TextWriter output, TextWriter error, string logFilePath, PDSGeoReporterEmail email)
    {
        _output = output;
        _error = error;
        _logFilePath = logFilePath;
        if (command != null)
            Write("Command: " + command.Trim() + " " + (arguments ?? "").Trim(), _output);
        Write("Started: " + _startTime.ToString("yyyy-MM-dd HH:mm:ss"), _output);
    }

    /// <summary>The record written so far, one line per entry.</summary>
    public string Record => _record.ToString();

    /// <summary>Adds the finish time and the elapsed time to the record.</summary>
    public void CommandFinished()
    {
        Write("Finished: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " (elapsed " + (DateTime.Now - _startTime) + ")", _output);
    }

    /// <summary>Adds the failure, with its message and stack trace, to the record.</summary>
    public void CommandFinishedWError(string message, string stackTrace)
    {
        Write("Failed: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " (elapsed " + (DateTime.Now - _startTime) + ")", _error);
        Write("Error: " + message, _error);
        Write("Stack trace: " + stackTrace, _error);
    }

    private void Write(string line, TextWriter writer)
    {
        _record.AppendLine(line);
        writer?.WriteLine(line);
        if (!string.IsNullOrEmpty(_logFilePath))
            File.AppendAllText(_logFilePath, line + Environment.NewLine);
    }
}
