using System.Net.Mail;

namespace PDS.Geo.Core;

/// <summary>
/// Sends the record of a command by e-mail when it finishes, if notification is on.
/// </summary>
public class PDSGeoReporterEmail
{
    private readonly string _from;
    private readonly string _subject;
    private readonly string _description;
    private readonly bool _notify;
    private readonly string _to;
    private readonly string _smtpHost;

    public PDSGeoReporterEmail(string from, string subject, string description, bool notify, string to, string smtpHost)
    {
        _from = from;
        _subject = subject;
        _description = description;
        _notify = notify;
        _to = to;
        _smtpHost = smtpHost;
    }

    /// <summary>
    /// Sends one message from the sender to the recipient through the SMTP host on port 25: the
    /// subject carries the status, the body the description and the reporter's record. Does
    /// nothing when notification is off.
    /// </summary>
    public void Finish(string status, PDSGeoReporter reporter)
    {
        if (!_notify)
            return;
        using var message = new MailMessage(_from, _to, _subject + " - " + status, _description + "\r\n\r\n" + reporter?.Record);
        using var client = new SmtpClient(_smtpHost, 25);
        client.Send(message);
    }
}
