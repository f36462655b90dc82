namespace ArchivingAddin.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ArchivingAddin.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AddinModule_AddinModule_AddinInitialize_Unable_to_load_addin__ {
            get {
                return ResourceManager.GetString("AddinModule_AddinModule_AddinInitialize_Unable_to_load_addin__", resourceCulture);
            }
        }
        
        internal static string AddinModule_GetAccountSMTPAddress_Exception_attempting_to_find_email_address {
            get {
                return ResourceManager.GetString("AddinModule_GetAccountSMTPAddress_Exception_attempting_to_find_email_address", resourceCulture);
            }
        }
        
        internal static string AddinModule_GetAccountSMTPAddress_Unable_to_find_email_address {
            get {
                return ResourceManager.GetString("AddinModule_GetAccountSMTPAddress_Unable_to_find_email_address", resourceCulture);
            }
        }
        
        internal static string AddinModule_HandleRequestException_Connection_to_the_Email_Archiving_server_failed__If_the_problem_persists__please_contact_your_System_Administrator_ {
            get {
                return ResourceManager.GetString("AddinModule_HandleRequestException_Connection_to_the_Email_Archiving_server_failed__If_the_problem_persists__please_contact_your_System_Administrator_", resourceCulture);
            }
        }
        
        internal static string AddinModule_HandleRequestException_Unable_to_connect_to_the_remote_server {
            get {
                return ResourceManager.GetString("AddinModule_HandleRequestException_Unable_to_connect_to_the_remote_server", resourceCulture);
            }
        }
        
        internal static string AddinModule_InitializeComponent_Advanced {
            get {
                return ResourceManager.GetString("AddinModule_InitializeComponent_Advanced", resourceCulture);
            }
        }
        
        internal static string AddinModule_InitializeComponent_All_Words {
            get {
                return ResourceManager.GetString("AddinModule_InitializeComponent_All_Words", resourceCulture);
            }
        }
        
        internal static string AddinModule_InitializeComponent_Any_Word {
            get {
                return ResourceManager.GetString("AddinModule_InitializeComponent_Any_Word", resourceCulture);
            }
        }
        
        internal static string AddinModule_InitializeComponent_Controls {
            get {
                return ResourceManager.GetString("AddinModule_InitializeComponent_Controls", resourceCulture);
            }
        }
        
        internal static string AddinModule_InitializeComponent_ZenleRen {
            get {
                return ResourceManager.GetString("AddinModule_InitializeComponent_ZenleRen", resourceCulture);
            }
        }
        
        internal static string AddinModule_InitializeComponent_Phrase {
            get {
                return ResourceManager.GetString("AddinModule_InitializeComponent_Phrase", resourceCulture);
            }
        }
        
        internal static string AddinModule_InitializeComponent_Search_Archive {
            get {
                return ResourceManager.GetString("AddinModule_InitializeComponent_Search_Archive", resourceCulture);
            }
        }
        
        internal static string AddinModule_OnAdvancedSearch_Advanced_Form_could_not_be_created {
            get {
                return ResourceManager.GetString("AddinModule_OnAdvancedSearch_Advanced_Form_could_not_be_created", resourceCulture);
            }
        }
        
        internal static string AddinModule_PerformSearch_No_search_criteria_entered_ {
            get {
                return ResourceManager.GetString("AddinModule_PerformSearch_No_search_criteria_entered_", resourceCulture);
            }
        }
        
        internal static string AdvSearchForm_InitializeComponent_Archive_Add_in_Search_Form {
            get {
                return ResourceManager.GetString("AdvSearchForm_InitializeComponent_Archive_Add_in_Search_Form", resourceCulture);
            }
        }
        
        internal static string AdvSearchForm_InitializeComponent_Date_Range_ {
            get {
                return ResourceManager.GetString("AdvSearchForm_InitializeComponent_Date_Range_", resourceCulture);
            }
        }
        
        internal static string AdvSearchForm_InitializeComponent_From_ {
            get {
                return ResourceManager.GetString("AdvSearchForm_InitializeComponent_From_", resourceCulture);
            }
        }
        
        internal static string AdvSearchForm_InitializeComponent_Message_Text_ {
            get {
                return ResourceManager.GetString("AdvSearchForm_InitializeComponent_Message_Text_", resourceCulture);
            }
        }
        
        internal static string AdvSearchForm_InitializeComponent_Recipient_ {
            get {
                return ResourceManager.GetString("AdvSearchForm_InitializeComponent_Recipient_", resourceCulture);
            }
        }
        
        internal static string AdvSearchForm_InitializeComponent_to {
            get {
                return ResourceManager.GetString("AdvSearchForm_InitializeComponent_to", resourceCulture);
            }
        }
        
        internal static string Archive_Add_in {
            get {
                return ResourceManager.GetString("Archive_Add_in", resourceCulture);
            }
        }
        
        internal static string ArchiveComboAny {
            get {
                return ResourceManager.GetString("ArchiveComboAny", resourceCulture);
            }
        }
        
        internal static string ArchiveComboPhrase {
            get {
                return ResourceManager.GetString("ArchiveComboPhrase", resourceCulture);
            }
        }
        
        internal static string ArchivedEmailString {
            get {
                return ResourceManager.GetString("ArchivedEmailString", resourceCulture);
            }
        }
        
        internal static string ArchivedMessageIdPropertyName {
            get {
                return ResourceManager.GetString("ArchivedMessageIdPropertyName", resourceCulture);
            }
        }
        
        internal static string ArchiveSearchResultsString {
            get {
                return ResourceManager.GetString("ArchiveSearchResultsString", resourceCulture);
            }
        }
        
        internal static string ArchiveSearchResultsStringOld {
            get {
                return ResourceManager.GetString("ArchiveSearchResultsStringOld", resourceCulture);
            }
        }
        
        internal static string ConsoleUrlWebserviceAppendedString {
            get {
                return ResourceManager.GetString("ConsoleUrlWebserviceAppendedString", resourceCulture);
            }
        }
        
        internal static string Dialog_InitializeComponent_OK_Button {
            get {
                return ResourceManager.GetString("Dialog_InitializeComponent_OK_Button", resourceCulture);
            }
        }
        
        internal static string Error_Dialog_Title {
            get {
                return ResourceManager.GetString("Error_Dialog_Title", resourceCulture);
            }
        }
        
        internal static string FlagHardDelete {
            get {
                return ResourceManager.GetString("FlagHardDelete", resourceCulture);
            }
        }
        
        internal static string FlagMoveToDeletedItems {
            get {
                return ResourceManager.GetString("FlagMoveToDeletedItems", resourceCulture);
            }
        }
        
        internal static string FlagSoftDelete {
            get {
                return ResourceManager.GetString("FlagSoftDelete", resourceCulture);
            }
        }
        
        internal static string InvalidSearchCriteria {
            get {
                return ResourceManager.GetString("InvalidSearchCriteria", resourceCulture);
            }
        }
        
        internal static string LoginDialogBox_InitializeComponent_Archive_Login {
            get {
                return ResourceManager.GetString("LoginDialogBox_InitializeComponent_Archive_Login", resourceCulture);
            }
        }
        
        internal static string LoginDialogBox_InitializeComponent_Cancel {
            get {
                return ResourceManager.GetString("LoginDialogBox_InitializeComponent_Cancel", resourceCulture);
            }
        }
        
        internal static string LoginDialogBox_InitializeComponent_Contact_your_network_administrator_if_you_need_assistance_ {
            get {
                return ResourceManager.GetString("LoginDialogBox_InitializeComponent_Contact_your_network_administrator_if_y" +
                        "ou_need_assistance_", resourceCulture);
            }
        }
        
        internal static string LoginDialogBox_InitializeComponent_Email_ {
            get {
                return ResourceManager.GetString("LoginDialogBox_InitializeComponent_Email_", resourceCulture);
            }
        }
        
        internal static string LoginDialogBox_InitializeComponent_Email_address_or_password_is_invalid_ {
            get {
                return ResourceManager.GetString("LoginDialogBox_InitializeComponent_Email_address_or_password_is_invalid_", resourceCulture);
            }
        }
        
        internal static string LoginDialogBox_InitializeComponent_Password_ {
            get {
                return ResourceManager.GetString("LoginDialogBox_InitializeComponent_Password_", resourceCulture);
            }
        }
        
        internal static string LoginDialogBox_InitializeComponent_Please_enter_your_Control_Console_username_and_password_ {
            get {
                return ResourceManager.GetString("LoginDialogBox_InitializeComponent_Please_enter_your_Control_Console_username_and_password_", resourceCulture);
            }
        }
        
        internal static string SearchArchiveButtonName {
            get {
                return ResourceManager.GetString("SearchArchiveButtonName", resourceCulture);
            }
        }
        
        internal static string SearchTextFieldError {
            get {
                return ResourceManager.GetString("SearchTextFieldError", resourceCulture);
            }
        }
        
        internal static string SearchTextFieldLimitError {
            get {
                return ResourceManager.GetString("SearchTextFieldLimitError", resourceCulture);
            }
        }
        
        internal static string SearchTextFieldName {
            get {
                return ResourceManager.GetString("SearchTextFieldName", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap sign_warning_16 {
            get {
                object obj = ResourceManager.GetObject("sign_warning_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string TooManySearchResults_Text0 {
            get {
                return ResourceManager.GetString("TooManySearchResults_Text0", resourceCulture);
            }
        }
        
        internal static string TooManySearchResults_Text1 {
            get {
                return ResourceManager.GetString("TooManySearchResults_Text1", resourceCulture);
            }
        }
        
        internal static string TooManySearchResults_Text2 {
            get {
                return ResourceManager.GetString("TooManySearchResults_Text2", resourceCulture);
            }
        }
        
        internal static string TooManySearchResults_Text3 {
            get {
                return ResourceManager.GetString("TooManySearchResults_Text3", resourceCulture);
            }
        }
        
        internal static string TooManySearchResults_Text4 {
            get {
                return ResourceManager.GetString("TooManySearchResults_Text4", resourceCulture);
            }
        }
        
        internal static string TooManySearchResults_Text5 {
            get {
                return ResourceManager.GetString("TooManySearchResults_Text5", resourceCulture);
            }
        }
    }
}
