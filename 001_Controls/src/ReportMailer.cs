using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Threading;

/// <summary>
/// The event's mail: a session's photos or recording, a share link, or the booth's status. It goes
/// out through System.Net.Mail with the server settings that AppConfig.LoadSettings2 reads; a send
/// that fails is tried RetryCount more times. In mail mode 3 nothing is sent here: WriteReportFile
/// leaves a numbered report file for the helper program instead.
/// </summary>
public static class ReportMailer
{
    public static string SenderName = string.Empty;
    public static string SmtpHost = string.Empty;
    public static int SmtpPort = 25;
    public static int TimeoutMinutes = 1;
    public static bool UseSsl;
    public static string SenderAddress = string.Empty;
    public static string SenderPassword = string.Empty;

    /// <summary>
    /// Receives the status mails ("app_status").
    /// </summary>
    public static string AlternateRecipient = string.Empty;

    /// <summary>
    /// Addresses, separated by commas, that receive every session mail.
    /// </summary>
    public static string BulkRecipients = string.Empty;

    /// <summary>
    /// 0: no retry, and the status mail goes once at start; otherwise a failed send is tried again
    /// and the status mail goes every IntervalMinutes.
    /// </summary>
    public static int RetryCount;
    public static int IntervalMinutes;
    public static bool AttachLogFile;
    public static bool VerboseLogging;
    public static bool SendOnFailure;

    /// <summary>
    /// Whether the guest's own address receives the session mail when a recipient list is set.
    /// </summary>
    public static bool IncludeDefaultRecipient;

    /// <summary>
    /// Set when the last session mail could not be sent.
    /// </summary>
    public static bool MailFailed;

    /// <summary>
    /// The routing's name for BulkRecipients.
    /// </summary>
    public static string RecipientList => BulkRecipients;

    /// <summary>
    /// Sends one mail on a background thread. For "list" and "capture_status" the file holds the
    /// paths to attach, separated by commas; "share_link" sends AppConfig.ShareLink; "app_status"
    /// goes to AlternateRecipient.
    /// </summary>
    public static void SendInBackground(string kind, string file)
    {
        MailMessage message = new MailMessage();
        if (kind == "app_status")
        {
            AddRecipients(message, AlternateRecipient);
            message.Subject = kind;
            message.Body = Environment.MachineName + " " + DateTime.Now;
        }
        else
        {
            if (IncludeDefaultRecipient || RecipientList == string.Empty)
            {
                AddRecipients(message, AppConfig.UserEmail);
            }
            AddRecipients(message, BulkRecipients);
            message.Subject = AppConfig.GetTemplateText(140);
            message.Body = AppConfig.GetTemplateText(141);
            if (kind == "share_link")
            {
                message.Body += Environment.NewLine + AppConfig.ShareLink;
            }
            else if (File.Exists(file))
            {
                foreach (string path in File.ReadAllText(file).Split(','))
                {
                    if (File.Exists(path))
                    {
                        message.Attachments.Add(new Attachment(path));
                    }
                }
            }
        }
        new Thread(() =>
        {
            bool sent = Send(message);
            message.Dispose();
            if (kind != "app_status")
            {
                MailFailed = !sent;
            }
        }) { IsBackground = true }.Start();
    }

    /// <summary>
    /// Sends through SmtpHost:SmtpPort, signing in as SenderAddress when a password is set. Returns
    /// false when the last of 1 + RetryCount attempts fails, or when there is no recipient.
    /// </summary>
    internal static bool Send(MailMessage message)
    {
        if (message.To.Count == 0)
        {
            return false;
        }
        message.From = new MailAddress(SenderAddress, SenderName);
        using (SmtpClient client = new SmtpClient(SmtpHost, SmtpPort))
        {
            client.EnableSsl = UseSsl;
            if (TimeoutMinutes > 0)
            {
                client.Timeout = TimeoutMinutes * 60000;
            }
            if (SenderPassword != string.Empty)
            {
                client.Credentials = new NetworkCredential(SenderAddress, SenderPassword);
            }
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    client.Send(message);
                    return true;
                }
                catch (Exception)
                {
                    if (attempt >= RetryCount)
                    {
                        return false;
                    }
                }
            }
        }
    }

    private static void AddRecipients(MailMessage message, string addresses)
    {
        foreach (string address in (addresses ?? string.Empty).Split(new char[] { ',', ';', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            if (address.Trim() != string.Empty)
            {
                message.To.Add(address.Trim());
            }
        }
    }

    /// <summary>
    /// The lowest number from 1 up that no report file in AppConfig.ReportFolder has yet.
    /// </summary>
    public static int GetNextLogIndex()
    {
        int index = 1;
        while (File.Exists(AppConfig.ReportFolder + index + ".txt"))
        {
            index++;
        }
        return index;
    }

    /// <summary>
    /// Leaves report file number index for the helper program: one line each for the kind, the flag,
    /// the content (a file of paths, or the share link), the server, its user and password, and the
    /// guest's address.
    /// </summary>
    public static void WriteReportFile(int index, string kind, bool flag, string content, string server, string user, string password)
    {
        Directory.CreateDirectory(AppConfig.ReportFolder);
        File.WriteAllLines(AppConfig.ReportFolder + index + ".txt", new string[] { kind, flag.ToString(), content, server, user, password, AppConfig.UserEmail });
    }
}
