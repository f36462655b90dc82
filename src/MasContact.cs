using System;
using System.Collections.Specialized;

using System.Text;
using System.Xml;
using System.Net;
using System.Net.NetworkInformation;
using ArchivingAddin.ArcWebservices;
using System.Security.Cryptography.X509Certificates;
using ArchivingAddin.Properties;
using System.ComponentModel.Design;
using System.Web;
using System.Security.Cryptography;

namespace ArchivingAddin
{
    /// <summary>
    /// Accepts a server certificate only when the reported problem code is zero; any nonzero code
    /// rejects it.
    /// </summary>
    public class CustomCertificatePolicy : ICertificatePolicy
    {
        /// <summary>
        /// Validates and returns the certificate result of the server authentication.
        /// </summary>
        public bool CheckValidationResult(ServicePoint sp, X509Certificate cert, WebRequest req, int problem)
        {
            return problem == 0;
        }
    }


    /// <summary>
    ///  This class is used to contact the service on the MAS provider.
    /// </summary>
    public class MasContact : IDisposable
    {
        public const int EmailListIndex = 0;
        public const int TotalResultsIndex = 1;

        /// <summary>
        /// One proxy per instance; its Url and Credentials are overwritten on every setCredentials
        /// call.
        /// </summary>
        private SELNOVIAServices Service = new SELNOVIAServices();
        private SecuredIdentity Identity;

        public MasContact(SecuredIdentity NewIdentity)
        {
            Identity = NewIdentity;
        }

        /// <summary>
        /// Sets the property <b>Credentials</b> on
        /// <see cref="Service">internal service instance</see> to be
        /// a new instance of
        /// <see cref="NetworkCredential">NetworkCredential</see>
        /// based on the user's stored credentials.
        /// </summary>
        private void setCredentials() 
        {
            // The URL is rebuilt from Identity on every call, so this must run after
            // IdentifyControlConsole has settled ConsoleUrl.
            Service.Url = Identity.ConsoleUrl + Resources.ConsoleUrlWebserviceAppendedString;
            EventLogger.logInfoMessage("Connecting to server: " + Service.Url);
            NetworkCredential webCredential = new NetworkCredential(Identity.Login, Identity.Password);
            Service.Credentials = webCredential;
            // Redirect responses are not followed.
            Service.AllowAutoRedirect = false;
            // After the first authenticated request, credentials go out with later requests
            // without waiting for a challenge.
            Service.PreAuthenticate = true;
        }

        /// <summary>
        /// The ConductSearch function sends a search of emails from the
        /// MAS provider's webservice to Outlook. It identifies the control console
        /// and sets the credentials before sending the request, and returns the
        /// total number of rows found.
        /// </summary>
        public int ConductSearch(string Query, SimpleSearchQualifierType SearchType, string fromAddress, string recipientAddress, string startDate, string endDate)
        {
            // Order matters: the console lookup may change Identity.ConsoleUrl, which
            // setCredentials reads.
            IdentifyControlConsole();
            setCredentials();
            ListMailRequest Request = buildListMailRequest(Query, SearchType,
                fromAddress, recipientAddress, startDate, endDate);
            ListMailResponse Result = sendListMailRequest(Request);
            // Outlook items are created before returning; the returned count is the server's
            // total, not the number of items created.
            readListMailResponse(Result);
            return Result.total_rows;
        }

        /// <summary>
        /// The function buildListMailRequest takes the search criteria, sender, recipient
        /// and date range and returns a new ListMailRequest, which is an ARConsole
        /// webservice call to receive the search results list.
        /// </summary>
        public static ListMailRequest buildListMailRequest(string SearchCriteria, SimpleSearchQualifierType SearchType, 
            string fromAddress, string recipientAddress, string startDate, string endDate)
        {
            ListMailRequest request = new ListMailRequest();

            // The search type is sent only together with search text; with no text both stay
            // unset.
            if (!string.IsNullOrEmpty(SearchCriteria))
            {
                request.search_for = SearchCriteria;
                request.search_type = SearchType;
            }

            // Null or empty filters stay unset, so the request carries no condition for them.
            if (!string.IsNullOrEmpty(fromAddress))
            {
                request.search_sender = fromAddress;
            }

            if (!string.IsNullOrEmpty(recipientAddress))
            {
                request.search_recipients = recipientAddress;
            }

            if (!string.IsNullOrEmpty(startDate))
            {
                request.search_date_from = startDate;
            }

            if (!string.IsNullOrEmpty(endDate))
            {
                request.search_date_to = endDate;
            }

            request.page = new DataPagingType();
                                    
            AddinModule module = AddinExpress.MSO.ADXAddinModule.CurrentInstance as AddinModule;
            // Page size comes from the user's settings, so one call returns at most one page.
            request.page.page_size = module.pSettings.PageSize;
            // XmlSerializer writes value-type fields only when their Specified flag is true;
            // without these flags the size and page would be left out.
            request.page.page_sizeSpecified = true;
            // Page 0 asks for the first page.
            request.page.next_page = 0;
            request.page.next_pageSpecified = true;

            return request;
        }//Build list-mail request.

        /// <summary>
        /// This function sends the actual list-mail request to the webservice, if the user
        /// does not have network connection an exception is thrown, and propagated to the
        /// caller. This function returns the
        /// list-mail response object from the webservice.
        /// </summary>
        public ListMailResponse sendListMailRequest(ListMailRequest SearchRequest)
        {
            ListMailResponse Result = null;
            
            try
            {
                // This sets a process-wide policy, so it applies to every later HTTPS request in
                // the process, not only to this service.
                ServicePointManager.CertificatePolicy = new CustomCertificatePolicy();
                Result = Service.ListMail(SearchRequest);
            }
            catch (Exception e)
            {
                EventLogger.logErrorMessage(e);
                throw e;
            }//Try sending request to webservice.
            
            return Result;
        }//Send list-mail request.

        /// <summary>
        /// This function reads the response from the webservice of a list-mail request.
        /// If there are rows, it creates an Outlook email for each element of the mail list.
        /// </summary>
        public static void readListMailResponse(ListMailResponse SearchResponse)
        {
            //Iterate through all the results the search returned.
            try
            {
                // Nothing is created when the server reports zero rows.
                if (SearchResponse.total_rows > 0)//If the search is null would not want to do these processes.
                {
                    // Loops over the elements actually returned, one page at most, not over
                    // total_rows.
                    for (int index = 0; index < SearchResponse.mail_list.Any.Length; index++)
                    {   //This is were you must create an email for each XmlNode in any
                        ManageMail.createMail(SearchResponse.mail_list.Any[index]);
                    }//Add every retrieved email to the user's Outlook email folder.
                }

            }//Try reading the response from the webservice.
            catch (Exception e)
            {
                EventLogger.logErrorMessage(e);
                throw e;
            }//Catch for possibility network dies...
        }//Read list-mail response.

        public GetMessageResponse getMessageFromID(String MessageID)
        {
            GetMessageRequest request = new GetMessageRequest();
            try
            {
                // Same order as ConductSearch: settle the console first, then build the URL and
                // credentials.
                IdentifyControlConsole();
                setCredentials();
                request.message = MessageID;
                return Service.GetMessage(request);
            }
            catch (Exception e)
            {
                EventLogger.logErrorMessage(e);
                throw e;
            }
        }

        public string DownloadAttachment(string ArchivedMessageId, ArchivingMailAttachment AttachmentRecord)
        {
            string tempDirectoryPath = null;            
            string fileName = null;

            try
            {
                // GetFullPath resolves ".." segments, so the checks below compare final locations.
                // The trailing separator keeps the prefix test on a folder boundary: a sibling
                // such as "Archived Message Attachments2" does not match. For example, id "123"
                // gives the root plus "123\".
                string attachmentsRoot = System.IO.Path.GetFullPath(
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData)
                    + "\\Archived Message Attachments\\");
                tempDirectoryPath = System.IO.Path.GetFullPath(attachmentsRoot + ArchivedMessageId + "\\");
                // An id whose ".." segments climb out of the root fails here.
                if (!IsInsideFolder(tempDirectoryPath, attachmentsRoot))
                {
                    throw new ArgumentException("Archived message id does not name a folder inside the attachments folder.");
                }

                fileName = System.IO.Path.GetFullPath(tempDirectoryPath + AttachmentRecord.Name);
                // A path the same length as the folder means the name resolved to the folder
                // itself, for example an empty name.
                if (!IsInsideFolder(fileName, tempDirectoryPath) || fileName.Length == tempDirectoryPath.Length)
                {
                    throw new ArgumentException("Attachment name does not name a file inside the message folder.");
                }

                // The folder is created only after both checks pass, so rejected input leaves no
                // folder behind.
                if (!System.IO.Directory.Exists(tempDirectoryPath))
                {
                    System.IO.Directory.CreateDirectory(tempDirectoryPath);
                }
                // Decodes entities such as &amp; before the URL is parsed.
                Uri uri = new Uri(System.Web.HttpUtility.HtmlDecode(AttachmentRecord.Url));
                
                using (WebClient myWebClient = new WebClient())
                {
                    // The Basic header goes out on the first request rather than after a challenge.
                    myWebClient.Headers.Add("Authorization",
                        getBasicAuthorizationString(Identity.Login, Identity.Password));
                    myWebClient.Headers.Add("X-Requested-With", "http authorization");
                    myWebClient.Headers.Add("user-agent", "Outlook 2007");

                    // A file of the same name from an earlier download is overwritten.
                    myWebClient.DownloadFile(uri, fileName);
                }
            }
            catch (Exception e)
            {
                EventLogger.logErrorMessage(e);
                throw e;
            }           
            return fileName;
        }

        private static bool IsInsideFolder(string fullPath, string folderPath)
        {
            // Case-insensitive, as Windows path comparison is.
            return fullPath.StartsWith(folderPath, StringComparison.OrdinalIgnoreCase);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)//Clean up all managed resources.
            {
                Service.Dispose();
            }
        }

        public void Dispose()
        {
            // Disposing releases the service proxy.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// To contact the actual server, we must know which ARConsole is owned by
        /// the customer. Therefore, this function identifies the ARConsole
        /// within the configured list of ARConsoles.
        /// </summary>
        private void IdentifyControlConsole()
        {
            Exception ExceptionStore = null;
            StringCollection ListOfConsoles = null;
            
            // The lookup runs only when credentials are present and no console is known yet
            // ("none"). Once a console is found, later calls skip it.
            if (Identity.Login != null && Identity.Password != "none" 
                && Identity.Password != null && Identity.ConsoleUrl == "none")
            {
                string modulePath = AddinModule.GetComponentPath("{8885297C-03D1-49F9-9D70-FA957A8B7EBE}");
                if (string.IsNullOrEmpty(modulePath))
                {
                    modulePath = "C:\\Program Files\\Archive Add-in";
                }

                AddinModule module = AddinExpress.MSO.ADXAddinModule.CurrentInstance as AddinModule;

                if (module != null)
                {
                    string[] list = module.pSettings.URLList;
                    ListOfConsoles = new StringCollection();
                    ListOfConsoles.AddRange(list);
                }
                
                int totalConsoles = ListOfConsoles.Count;
                int consoleCounter = 0;

                // The first console that answers the probe wins, so the order of URLList sets the
                // priority.
                for (consoleCounter = 0; 
                    consoleCounter < totalConsoles;//The list of consoles never changes.
                    consoleCounter++)
                {
                    Identity.ConsoleUrl = ListOfConsoles[consoleCounter];
                    try
                    {
                        setCredentials();
                        // Probe search: the response is discarded and never read, so no Outlook
                        // items are created; only whether the call throws matters.
                        ListMailRequest Request = buildListMailRequest("a1b2c3d4x24y25z26", 
                            SimpleSearchQualifierType.any, null, null, null, null);
                        sendListMailRequest(Request);
                        ExceptionStore = null;
                        break;
                    }
                    catch (Exception e)
                    {
                        ExceptionStore = e;
                        EventLogger.logErrorMessage(e);
                        // Resets the URL so a failed console is not left as the current one.
                        Identity.ConsoleUrl = "none";
                        continue;
                    }
                }

                // Only the last console's exception is rethrown; earlier ones are only logged. An
                // empty list throws nothing and leaves ConsoleUrl as "none".
                if (ExceptionStore != null)
                {
                    Identity.ConsoleUrl = "none";
                    throw ExceptionStore;
                }
            }//Since we only want to identify the control console if it is necessary!
        }//Identify the Control Console

        /// <summary>
        /// Creates a string which can be used in an authorization header.
        /// </summary>
        public static string getBasicAuthorizationString(string Username, string Password)
        {
            // For example, "user" and "pw" give "user:pw", then "Basic dXNlcjpwdw==". UTF-8 turns
            // non-ASCII characters into several bytes each.
            byte[] buffer = new UTF8Encoding().GetBytes(Username + ":" + Password);
            return "Basic " + Convert.ToBase64String(buffer);
        }       
    }
}
