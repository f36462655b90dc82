using System;

namespace ArchivingAddin
{
    /// <summary>
    /// The user's identity towards the archive: the account's email address, the log-in name
    /// and password for the Control Console, and the console found for them. A password of
    /// "none" and a console of "none" mean not known yet.
    /// </summary>
    public class SecuredIdentity
    {
        private string _email;
        private string _login;
        private string _password = "none";
        private string _consoleUrl = "none";

        /// <summary>
        /// The log-in name is known from the start, so the log-in dialog can offer it before
        /// any search has succeeded.
        /// </summary>
        public SecuredIdentity(string email, string login)
        {
            _email = email;
            _login = login;
        }

        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        public string Login
        {
            get { return _login; }
            set { _login = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string ConsoleUrl
        {
            get { return _consoleUrl; }
            set { _consoleUrl = value; }
        }
    }
}
