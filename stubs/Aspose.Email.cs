/*
 * Stand-in for Aspose.Email: loads an EML message with MimeKit and an Outlook MSG message with
 * MsgReader, and hands on only the subject, sender and bodies the converters read. A message built
 * from those values is written back as EML with MimeKit.
 */
using System.IO;
using MimeKit;

namespace Aspose.Email
{
    /// <summary>A sender address; ToString gives it as "Name &lt;address&gt;".</summary>
    public class MailAddress
    {
        private readonly string text;

        internal MailAddress(string text)
        {
            this.text = text;
        }

        public override string ToString() => text;

        /// <summary>Null or empty text gives no address.</summary>
        public static implicit operator MailAddress(string text) =>
            string.IsNullOrEmpty(text) ? null : new MailAddress(text);
    }

    public abstract class SaveOptions
    {
        public static EmlSaveOptions DefaultEml => new EmlSaveOptions();
    }

    public class EmlSaveOptions : SaveOptions
    {
    }

    /// <summary>An EML message read or written by MimeKit.</summary>
    public class MailMessage
    {
        public string Subject { get; set; }
        /// <summary>The From header, or null when the message has none.</summary>
        public MailAddress From { get; set; }
        /// <summary>The plain-text body.</summary>
        public string Body { get; set; }
        public string HtmlBody { get; set; }

        public static MailMessage Load(string path)
        {
            MimeMessage mime = MimeMessage.Load(path);
            return new MailMessage
            {
                Subject = mime.Subject,
                From = mime.From.Count == 0 ? null : new MailAddress(mime.From.ToString()),
                Body = mime.TextBody,
                HtmlBody = mime.HtmlBody
            };
        }

        /// <summary>Writes the message as EML, with a text and an HTML part for the bodies that are set.</summary>
        public void Save(string path, SaveOptions options)
        {
            var mime = new MimeMessage { Subject = Subject ?? "" };
            if (From != null)
                mime.From.AddRange(InternetAddressList.Parse(From.ToString()));
            mime.Body = new BodyBuilder { TextBody = Body, HtmlBody = HtmlBody }.ToMessageBody();
            mime.WriteTo(path);
        }
    }
}

namespace Aspose.Email.Mapi
{
    /// <summary>An Outlook MSG message read by MsgReader.</summary>
    public class MapiMessage
    {
        public string Subject { get; private set; }
        public string SenderEmailAddress { get; private set; }
        /// <summary>The plain-text body.</summary>
        public string Body { get; private set; }
        /// <summary>The HTML body, or null when the message has none.</summary>
        public string BodyHtml { get; private set; }

        public static MapiMessage Load(string path)
        {
            using (var msg = new MsgReader.Outlook.Storage.Message(path, FileAccess.Read))
            {
                return new MapiMessage
                {
                    Subject = msg.Subject,
                    SenderEmailAddress = msg.Sender?.Email,
                    Body = msg.BodyText,
                    BodyHtml = msg.BodyHtml
                };
            }
        }
    }
}
