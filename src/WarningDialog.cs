/*
 * Builds a fixed-size dialog with a warning icon, a message label and an OK button that closes it
 * with DialogResult.OK. Subclasses pass the text to the constructor or set Message later, which
 * rewrites the label directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ArchivingAddin.Properties;

namespace ArchivingAddin
{
    /// <summary>
    /// A modal dialog with the warning image, a message and an OK button; the criteria,
    /// too-many-results and time-out dialogs are built on it.
    /// </summary>
    public class WarningDialog : Form
    {
        /// <summary>
        /// The only control kept as a field, because Message reads and writes its text.
        /// </summary>
        private Label messageLabel;

        public WarningDialog(string message)
        {
            PictureBox warningImage = new PictureBox();
            warningImage.Image = Resources.sign_warning_16;
            warningImage.Location = new Point(12, 12);
            warningImage.Size = new Size(16, 16);

            messageLabel = new Label();
            messageLabel.Location = new Point(40, 12);
            // The message area has a fixed size of 300 by 90; the dialog does not grow to fit
            // longer text.
            messageLabel.Size = new Size(300, 90);
            messageLabel.Text = message;

            Button okButton = new Button();
            okButton.Text = Resources.Dialog_InitializeComponent_OK_Button;
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(265, 110);

            this.Text = Resources.Archive_Add_in;
            this.ClientSize = new Size(352, 145);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            // Enter presses OK.
            this.AcceptButton = okButton;
            this.Controls.Add(warningImage);
            this.Controls.Add(messageLabel);
            this.Controls.Add(okButton);
        }

        /// <summary>
        /// The text the dialog shows.
        /// </summary>
        public string Message
        {
            get { return messageLabel.Text; }
            // Can be set at any time, including while the dialog shows; the new text appears at
            // once.
            set { messageLabel.Text = value; }
        }
    }
}
