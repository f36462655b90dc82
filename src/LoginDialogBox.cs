/*
 * Builds a fixed-size dialog that asks for a log-in name and password, with the name filled in
 * from the caller. The caller shows it, checks DialogResult, and reads Login and Password from the
 * text boxes. ShowError shows or hides the failure line, so the same dialog can be shown again
 * after a failed attempt. Both buttons close the dialog by setting DialogResult; nothing in the
 * dialog checks the credentials.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ArchivingAddin.Properties;

namespace ArchivingAddin
{
    /// <summary>
    /// Asks for the Control Console log-in name and password. OK and Cancel set DialogResult.
    /// </summary>
    public class LoginDialogBox : Form
    {
        /// <summary>
        /// Only the controls read or toggled after construction are kept as fields; the other
        /// labels and the buttons are locals owned by the Controls collection.
        /// </summary>
        private TextBox loginTextBox;
        private TextBox passwordTextBox;
        private PictureBox errorImage;
        private Label errorLabel;

        public LoginDialogBox(string login)
        {
            Label headerLabel = new Label();
            headerLabel.Text = Resources.LoginDialogBox_InitializeComponent_Please_enter_your_Control_Console_username_and_password_;
            headerLabel.Location = new Point(12, 6);
            headerLabel.Size = new Size(330, 30);

            Label loginLabel = new Label();
            loginLabel.Text = Resources.LoginDialogBox_InitializeComponent_Email_;
            loginLabel.Location = new Point(12, 43);
            loginLabel.Size = new Size(80, 20);

            loginTextBox = new TextBox();
            loginTextBox.Name = "loginTextBox";
            // The name the caller passes appears as the starting text, so the user often only has
            // to type the password.
            loginTextBox.Text = login;
            loginTextBox.Location = new Point(95, 40);
            loginTextBox.Size = new Size(245, 20);

            Label passwordLabel = new Label();
            passwordLabel.Text = Resources.LoginDialogBox_InitializeComponent_Password_;
            passwordLabel.Location = new Point(12, 73);
            passwordLabel.Size = new Size(80, 20);

            passwordTextBox = new TextBox();
            passwordTextBox.Name = "passwordTextBox";
            // The password is masked with the system password character; the Password property
            // still returns the plain text.
            passwordTextBox.UseSystemPasswordChar = true;
            passwordTextBox.Location = new Point(95, 70);
            passwordTextBox.Size = new Size(245, 20);

            // The error image and label start visible like any new control, so the caller must
            // call ShowError(false) before the first attempt if no failure should show.
            errorImage = new PictureBox();
            errorImage.Image = Resources.sign_warning_16;
            errorImage.Location = new Point(12, 100);
            errorImage.Size = new Size(16, 16);

            errorLabel = new Label();
            errorLabel.Text = Resources.LoginDialogBox_InitializeComponent_Email_address_or_password_is_invalid_;
            errorLabel.Location = new Point(34, 101);
            errorLabel.Size = new Size(306, 20);

            Label contactLabel = new Label();
            contactLabel.Text = Resources.LoginDialogBox_InitializeComponent_Contact_your_network_administrator_if_you_need_assistance_;
            contactLabel.Location = new Point(12, 125);
            contactLabel.Size = new Size(330, 20);

            Button okButton = new Button();
            okButton.Text = Resources.Dialog_InitializeComponent_OK_Button;
            // Setting DialogResult on a button closes a dialog shown with ShowDialog and returns
            // that result, with no click handler needed.
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(184, 155);

            Button cancelButton = new Button();
            cancelButton.Text = Resources.LoginDialogBox_InitializeComponent_Cancel;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(265, 155);

            this.Text = Resources.LoginDialogBox_InitializeComponent_Archive_Login;
            this.ClientSize = new Size(352, 190);
            // Fixed border with no maximize or minimize box, so the hand-placed layout cannot be
            // resized out of shape.
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            // Enter presses OK and Escape presses Cancel.
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
            this.Controls.AddRange(new Control[] { headerLabel, loginLabel, loginTextBox, passwordLabel,
                passwordTextBox, errorImage, errorLabel, contactLabel, okButton, cancelButton });
        }

        public string Login
        {
            // Read live from the box, so the value is whatever is typed when asked, whichever
            // button closed the dialog.
            get { return loginTextBox.Text; }
        }

        public string Password
        {
            get { return passwordTextBox.Text; }
        }

        /// <summary>
        /// Shows or hides the line saying that the last log-in failed.
        /// </summary>
        public void ShowError(bool show)
        {
            // The image and the label always change together, so the warning icon never shows
            // without its text.
            errorImage.Visible = show;
            errorLabel.Visible = show;
        }
    }
}
