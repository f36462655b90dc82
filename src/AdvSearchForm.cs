using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using AddinExpress.OL;
using ArchivingAddin.Properties;

namespace ArchivingAddin
{
    /// <summary>
    /// The advanced search form, shown in the explorer by the forms manager. It searches by
    /// message text and match type, sender, recipient and an optional date range. While it shows,
    /// the simple-search controls are off; when it is hidden they come back.
    /// </summary>
    public class AdvSearchForm : ADXOlForm
    {
        /// <summary>
        /// The one date format sent to the archive service.
        /// </summary>
        public const string DateFormat = "yyyy-MM-dd";

        private bool _firstLoad = true;
        private bool _formState;
        private TextBox messageTextBox;
        private ComboBox matchTypeComboBox;
        private TextBox fromTextBox;
        private TextBox recipientTextBox;
        private DateTimePicker startDatePicker;
        private DateTimePicker endDatePicker;

        public AdvSearchForm()
        {
            messageTextBox = new TextBox();
            messageTextBox.Name = "messageTextBox";
            matchTypeComboBox = new ComboBox();
            matchTypeComboBox.Name = "matchTypeComboBox";
            matchTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            matchTypeComboBox.Items.AddRange(new object[] {
                Resources.AddinModule_InitializeComponent_Phrase,
                Resources.AddinModule_InitializeComponent_Any_Word,
                Resources.AddinModule_InitializeComponent_All_Words});
            matchTypeComboBox.SelectedIndex = 0;
            fromTextBox = new TextBox();
            fromTextBox.Name = "fromTextBox";
            recipientTextBox = new TextBox();
            recipientTextBox.Name = "recipientTextBox";
            startDatePicker = new DateTimePicker();
            startDatePicker.Name = "startDatePicker";
            endDatePicker = new DateTimePicker();
            endDatePicker.Name = "endDatePicker";

            AddRow(Resources.AdvSearchForm_InitializeComponent_Message_Text_, 12, messageTextBox, 220);
            AddRow("", 40, matchTypeComboBox, 120);
            AddRow(Resources.AdvSearchForm_InitializeComponent_From_, 68, fromTextBox, 220);
            AddRow(Resources.AdvSearchForm_InitializeComponent_Recipient_, 96, recipientTextBox, 220);
            AddRow(Resources.AdvSearchForm_InitializeComponent_Date_Range_, 124, startDatePicker, 220);
            AddRow(Resources.AdvSearchForm_InitializeComponent_to, 152, endDatePicker, 220);
            // The dates are optional: each counts only while its box is ticked.
            foreach (DateTimePicker picker in new DateTimePicker[] { startDatePicker, endDatePicker })
            {
                picker.Format = DateTimePickerFormat.Short;
                picker.ShowCheckBox = true;
                picker.Checked = false;
            }

            Button searchButton = new Button();
            searchButton.Name = "searchButton";
            searchButton.Text = Resources.AddinModule_InitializeComponent_Search_Archive;
            searchButton.Location = new Point(215, 185);
            searchButton.Size = new Size(115, 25);
            searchButton.Click += new EventHandler(OnSearchClick);
            this.Controls.Add(searchButton);

            this.Text = Resources.AdvSearchForm_InitializeComponent_Archive_Add_in_Search_Form;
            this.ClientSize = new Size(345, 222);
            this.AcceptButton = searchButton;
            this.VisibleChanged += new EventHandler(OnVisibleChanged);
        }

        /// <summary>
        /// True until the add-in shows this instance again.
        /// </summary>
        public bool FirstLoad
        {
            get { return _firstLoad; }
            set { _firstLoad = value; }
        }

        /// <summary>
        /// True while the add-in has the form open and the simple-search controls off.
        /// </summary>
        public bool FormState
        {
            get { return _formState; }
            set { _formState = value; }
        }

        /// <summary>
        /// Selects the match type by its index in the ribbon's list.
        /// </summary>
        public void SetComboBox(int index)
        {
            matchTypeComboBox.SelectedIndex = index;
        }

        public void SetEditBox(string text)
        {
            messageTextBox.Text = text ?? String.Empty;
        }

        private void AddRow(string caption, int top, Control field, int width)
        {
            Label label = new Label();
            label.Text = caption;
            label.Location = new Point(12, top + 3);
            label.Size = new Size(95, 20);
            field.Location = new Point(110, top);
            field.Size = new Size(width, 20);
            this.Controls.Add(label);
            this.Controls.Add(field);
        }

        /// <summary>
        /// Gathers the fields and searches; empty fields go as empty strings, not null.
        /// </summary>
        private void OnSearchClick(object sender, EventArgs e)
        {
            FormData data = new FormData();
            data.MessageText = messageTextBox.Text.Trim();
            data.SearchQualifier = matchTypeComboBox.Text;
            data.FromAddress = fromTextBox.Text.Trim();
            data.RecepientAddress = recipientTextBox.Text.Trim();
            data.StartDate = startDatePicker.Checked ? startDatePicker.Value.ToString(DateFormat, CultureInfo.InvariantCulture) : String.Empty;
            data.EndDate = endDatePicker.Checked ? endDatePicker.Value.ToString(DateFormat, CultureInfo.InvariantCulture) : String.Empty;

            AddinModule module = AddinExpress.MSO.ADXAddinModule.CurrentInstance as AddinModule;
            module.PerformSearch(data.MessageText, data.SearchQualifier, data.FromAddress,
                data.RecepientAddress, data.StartDate, data.EndDate);
        }

        private void OnVisibleChanged(object sender, EventArgs e)
        {
            if (!this.Visible && _formState)
            {
                _formState = false;
                AddinModule module = AddinExpress.MSO.ADXAddinModule.CurrentInstance as AddinModule;
                module.SimpleSearchControls(true);
                module.ClearSearchTerm();
            }
        }
    }
}
