using System;

using System.Diagnostics;
using System.IO;

namespace ArchivingAddin
{
    /// <summary>
    /// This class logs to two locations: text to a text file,
    /// and to the event log.
    /// </summary>
    public class EventLogger
    {
        
        private static EventLog _myLog;

        private static EventLog myLog()
        {
            // Created on first use and shared by all later calls, always with the source
            // "Archiving".
            if (_myLog == null)
            {
                _myLog = new EventLog();
                _myLog.Source = "Archiving";
            }
            return _myLog;
        }

        public static void logErrorMessage(string message)
        {
            string filePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            filePath += @"\ArchiveLog.txt";
            // Appends to ArchiveLog.txt in the user's Documents folder; the file is opened and
            // closed on every message.
            StreamWriter outFile = new StreamWriter(filePath, true);

            message = DateTime.Now.ToString() + ":Error: " + message;
            outFile.WriteLine(message);
            outFile.Close();
            myLog().WriteEntry(message);
        }

        public static void logInfoMessage(string message)
        {
            string filePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            filePath += @"\ArchiveLog.txt";
            StreamWriter outFile = new StreamWriter(filePath, true);

            message = DateTime.Now.ToString() + ":Info: " + message;
            outFile.WriteLine(message);
            outFile.Close();
            myLog().WriteEntry(message);
        }

        /// <summary>
        /// Overload taking an exception, getting the method name, file name and line number out of
        /// the exception for effective error logging and diagnostics
        /// </summary>
        public static void logErrorMessage(Exception ex)
        {
            // Frame 0 is where the exception was thrown. Without debug symbols the file name is
            // null and the line is 0.
            StackTrace st = new StackTrace(ex, true);
            StackFrame sf = st.GetFrame(0);
            string MessageTail = "\"" + sf.GetMethod().Name + "\"\n" +
                    "Area: " + sf.GetFileName() + "\n" +
                    "Line: " + sf.GetFileLineNumber() + "\n";

            // This overload writes only to the event log, not to the text file.
            myLog().WriteEntry(ex.Message + "\n" + MessageTail);
        }
    }
}
