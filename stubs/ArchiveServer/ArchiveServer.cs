// Stand-in for the remote mail archive's SOAP service, which cannot be had here. It serves
// ListMail and GetMessage (document/literal) and the attachments on a localhost address, from an
// archive file (archive.xml beside it), with Basic authentication against the file's accounts.
// Usage: mono ArchiveServer.exe http://127.0.0.1:8731/ [archive.xml]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace ArchiveServer
{
    public class ArchiveServer
    {
        private const string Ns = "http://zenrilix.com/message-archiving";
        private const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

        private XmlDocument archive = new XmlDocument();
        private HttpListener listener = new HttpListener();

        /// <summary>
        /// Serves the archive file on the prefix given, e.g. "http://127.0.0.1:8731/".
        /// </summary>
        public ArchiveServer(string archiveFile, string prefix)
        {
            archive.Load(archiveFile);
            listener.Prefixes.Add(prefix);
        }

        public static void Main(string[] args)
        {
            string file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "archive.xml");
            new ArchiveServer(file, args[0]).Start();
            Console.WriteLine("Archive stand-in serving " + file + " on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private void Handle(HttpListenerContext context)
        {
            if (!Authenticated(context.Request.Headers["Authorization"]))
            {
                context.Response.StatusCode = 401;
                context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"archive\"");
                return;
            }
            string[] path = context.Request.Url.AbsolutePath.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (path.Length == 3 && path[0] == "attachment")
            {
                SendAttachment(context.Response, Message(path[1]), int.Parse(path[2], CultureInfo.InvariantCulture));
                return;
            }

            XmlDocument request = new XmlDocument();
            request.Load(context.Request.InputStream);
            XmlElement body = (XmlElement)request.GetElementsByTagName("Body", SoapNs)[0];
            XmlElement call = (XmlElement)body.SelectSingleNode("*");
            string server = context.Request.Url.GetLeftPart(UriPartial.Authority);

            MemoryStream buffer = new MemoryStream();
            XmlWriter writer = XmlWriter.Create(buffer, new XmlWriterSettings { Encoding = new UTF8Encoding(false) });
            writer.WriteStartElement("soap", "Envelope", SoapNs);
            writer.WriteStartElement("soap", "Body", SoapNs);
            XmlElement message = call.LocalName == "GetMessageRequest" ? Message(Field(call, "message")) : null;
            if (call.LocalName == "ListMailRequest")
            {
                WriteListMail(writer, call);
            }
            else if (message != null)
            {
                WriteMessage(writer, message, server);
            }
            else
            {
                context.Response.StatusCode = 500;
                writer.WriteStartElement("soap", "Fault", SoapNs);
                writer.WriteElementString("faultcode", "soap:Client");
                writer.WriteElementString("faultstring", "Unknown request or message id");
                writer.WriteElementString("detail", "");
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.Close();
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(buffer.ToArray(), 0, (int)buffer.Length);
        }

        private bool Authenticated(string header)
        {
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            string[] pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim())).Split(new char[] { ':' }, 2);
            foreach (XmlElement account in archive.SelectNodes("/archive/account"))
            {
                if (pair.Length == 2 && account.GetAttribute("login") == pair[0] && account.GetAttribute("password") == pair[1])
                {
                    return true;
                }
            }
            return false;
        }

        private XmlElement Message(string id)
        {
            foreach (XmlElement message in archive.SelectNodes("/archive/message"))
            {
                if (message.GetAttribute("id") == id)
                {
                    return message;
                }
            }
            return null;
        }

        private static string Field(XmlElement parent, string name)
        {
            XmlNode node = parent.SelectSingleNode("*[local-name()='" + name + "']");
            return node == null ? null : WebUtility.HtmlDecode(node.InnerText);
        }

        private static string Text(XmlElement message, string name)
        {
            return message[name] == null ? "" : message[name].InnerText;
        }

        /// <summary>
        /// The hits of a search, one page of them, with the whole count in total_rows.
        /// </summary>
        private void WriteListMail(XmlWriter writer, XmlElement request)
        {
            List<XmlElement> hits = new List<XmlElement>();
            foreach (XmlElement message in archive.SelectNodes("/archive/message"))
            {
                if (Matches(message, request))
                {
                    hits.Add(message);
                }
            }
            XmlElement page = (XmlElement)request.SelectSingleNode("*[local-name()='page']");
            string size = page == null ? null : Field(page, "page_size");
            string next = page == null ? null : Field(page, "next_page");
            int pageSize = String.IsNullOrEmpty(size) || size == "0" ? Math.Max(hits.Count, 1) : int.Parse(size, CultureInfo.InvariantCulture);
            int first = (String.IsNullOrEmpty(next) ? 0 : int.Parse(next, CultureInfo.InvariantCulture)) * pageSize;

            writer.WriteStartElement("ListMailResponse", Ns);
            writer.WriteElementString("total_rows", "", hits.Count.ToString(CultureInfo.InvariantCulture));
            writer.WriteStartElement("page", "");
            writer.WriteElementString("page_size", pageSize.ToString(CultureInfo.InvariantCulture));
            if (first + pageSize < hits.Count)
            {
                writer.WriteElementString("next_page", (first / pageSize + 1).ToString(CultureInfo.InvariantCulture));
            }
            writer.WriteEndElement();
            writer.WriteStartElement("mail_list", "");
            for (int i = first; i < hits.Count && i < first + pageSize; i++)
            {
                writer.WriteStartElement("mail");
                WriteSummary(writer, hits[i]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        private static bool Matches(XmlElement message, XmlElement request)
        {
            string text = Field(request, "search_for");
            if (!String.IsNullOrEmpty(text))
            {
                string content = Text(message, "subject") + " " + Text(message, "body");
                string type = Field(request, "search_type");
                string[] words = type == "exact" || type == null ? new string[] { text.Trim() }
                    : text.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                int found = 0;
                foreach (string word in words)
                {
                    if (Regex.IsMatch(content, @"\b" + Pattern(word, @"\w") + @"\b", RegexOptions.IgnoreCase))
                    {
                        found++;
                    }
                }
                if (found == 0 || (type != "any" && found < words.Length))
                {
                    return false;
                }
            }
            if (!Like(message.GetAttribute("from"), Field(request, "search_sender"))
                || !Like(message.GetAttribute("to"), Field(request, "search_recipients")))
            {
                return false;
            }
            DateTime date = DateTime.Parse(message.GetAttribute("date"), CultureInfo.InvariantCulture);
            string from = Field(request, "search_date_from");
            string to = Field(request, "search_date_to");
            return (String.IsNullOrEmpty(from) || date >= Day(from)) && (String.IsNullOrEmpty(to) || date < Day(to).AddDays(1));
        }

        /// <summary>
        /// A search term as a pattern: * any run of characters of the class given, ? one of them,
        /// white space any white space.
        /// </summary>
        private static string Pattern(string term, string character)
        {
            return Regex.Escape(term).Replace(@"\*", character + "*").Replace(@"\?", character).Replace(@"\ ", @"\s+");
        }

        private static bool Like(string value, string term)
        {
            return String.IsNullOrEmpty(term) || Regex.IsMatch(value, Pattern(term, "."), RegexOptions.IgnoreCase);
        }

        private static DateTime Day(string date)
        {
            return DateTime.ParseExact(date, "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        private static void WriteSummary(XmlWriter writer, XmlElement message)
        {
            int size = Encoding.UTF8.GetByteCount(Text(message, "body"));
            XmlNodeList attachments = message.SelectNodes("attachment");
            foreach (XmlElement attachment in attachments)
            {
                size += Encoding.UTF8.GetByteCount(attachment.InnerText);
            }
            writer.WriteElementString("from", message.GetAttribute("from"));
            writer.WriteElementString("to", message.GetAttribute("to"));
            writer.WriteElementString("display_subject", Text(message, "subject"));
            writer.WriteElementString("message_date", message.GetAttribute("date"));
            writer.WriteElementString("message_id", message.GetAttribute("id"));
            writer.WriteElementString("attachment_count", attachments.Count.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("message_size", size.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("message_headers", Text(message, "headers"));
        }

        /// <summary>
        /// The whole message, with each attachment's name, size, type and download URL.
        /// </summary>
        private static void WriteMessage(XmlWriter writer, XmlElement message, string server)
        {
            string id = message.GetAttribute("id");
            writer.WriteStartElement("GetMessageResponse", Ns);
            writer.WriteStartElement("attachments", "");
            int index = 0;
            foreach (XmlElement attachment in message.SelectNodes("attachment"))
            {
                index++;
                writer.WriteStartElement("attachment");
                writer.WriteElementString("name", attachment.GetAttribute("name"));
                writer.WriteElementString("size", Encoding.UTF8.GetByteCount(attachment.InnerText).ToString(CultureInfo.InvariantCulture));
                writer.WriteElementString("type", attachment.GetAttribute("type"));
                writer.WriteElementString("url", server + "/attachment/" + id + "/" + index.ToString(CultureInfo.InvariantCulture));
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteElementString("attachment_count", "", index.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("body", "", Text(message, "body"));
            writer.WriteElementString("body_type", "", message.GetAttribute("body_type"));
            writer.WriteElementString("from", "", message.GetAttribute("from"));
            writer.WriteElementString("message_date", "", message.GetAttribute("date"));
            writer.WriteElementString("message_headers", "", Text(message, "headers"));
            writer.WriteElementString("message_id", "", id);
            writer.WriteElementString("outlook_message_type", "", message.GetAttribute("body_type") == "html" ? "HTML" : "plain text");
            writer.WriteElementString("subject", "", Text(message, "subject"));
            writer.WriteElementString("to", "", message.GetAttribute("to"));
            writer.WriteEndElement();
        }

        private static void SendAttachment(HttpListenerResponse response, XmlElement message, int index)
        {
            XmlElement attachment = message == null ? null : (XmlElement)message.SelectSingleNode("attachment[" + index.ToString(CultureInfo.InvariantCulture) + "]");
            if (attachment == null)
            {
                response.StatusCode = 404;
                return;
            }
            byte[] content = Encoding.UTF8.GetBytes(attachment.InnerText);
            response.ContentType = attachment.GetAttribute("type");
            response.OutputStream.Write(content, 0, content.Length);
        }
    }
}
