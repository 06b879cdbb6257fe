/*
 * Drives the login screen: on construction it probes the QuickBooks desktop connection, then
 * handles sign-in to Ralvira and the choice of company account. TestConnection opens a QBFC
 * session locally, falls back to a remote connection when the local type is missing, and closes
 * whatever it opened, reporting the outcome through HasQBConnectionError and ErrorInfo. The login
 * command reads the password from the view passed as its parameter, connects through
 * RalviraConnect, and keeps only bookkeeper and accountant accounts. One such account goes
 * straight to the menu window; two or more reveal the selection controls, and CheckedLoggedin then
 * switches to the chosen account before opening the menu.
 */
using Ralvira;
using Ralvira.Data;
using VeltaLix.Models;
using net.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Windows;
using Prism.Commands;
using Prism;

namespace VeltaLix.ViewModels
{
    public class LoginViewModel : ViewModelBase
    {
        private string _emailAddress;
        private string _passwordString;
        /// <summary>
        /// Accounts left after the bookkeeper/accountant filter; SelectedCompany is a position in
        /// this list.
        /// </summary>
        private List<RalviraLogin> _getCompanyAccounts;
        /// <summary>
        /// A position in GetCompanyAccounts, not an account id; CheckedLoggedin looks up the
        /// AccountID at this position.
        /// </summary>
        private int _selectedCompany;
        private bool _enableAccountSelection;

        /// <summary>
        /// The visibility fields hold the strings "Visible" or "Hidden"; these start as "Hidden" so
        /// no error or account-selection state shows before the first probe or login attempt.
        /// </summary>
        private string _hasQBConnectionError = "Hidden";
        private string _loginStatusLabel = "*Invalid email or password";
        private string _failedloggedin = "Hidden";
        private string _hasMultipleAccounts = "Hidden";
        /// <summary>
        /// Left null until HasMultipleAccounts first changes, which sets it to the opposite
        /// visibility.
        /// </summary>
        private string _hideLoginThings;
        /// <summary>
        /// An empty string marks TestMode and DebugMode as not yet computed; their getters fill
        /// them on first read.
        /// </summary>
        private string _testMode = "";
        private string _debugMode = "";
        private string _errorInfo = "";
        public string version;

        #region {{Commands}}
        /// <summary>
        ///		Gets the LoginCommand property.  Button command which calls method to
        ///     log in
        /// </summary>
        public System.Windows.Input.ICommand LoginCommand { get; private set; }
        public System.Windows.Input.ICommand CompanySelectCommand { get; set; }
        public System.Windows.Input.ICommand TryConnection { get; set; }
        public System.Windows.Input.ICommand CloseApplictation { get; set; }
        public System.Windows.Input.ICommand CancelCommand { get; set; }

        #endregion
        /// <summary>
        /// The QuickBooks probe runs synchronously before the commands are assigned, so the
        /// remote-file message box can appear during construction.
        /// </summary>
        public LoginViewModel()
        {
             TestConnection();

            // The login command takes a parameter, the view that supplies the password; the other
            // commands take none.
            LoginCommand = new RelayCommand(EnsureConnectedToRalvira);

            CompanySelectCommand = new DelegateCommand(CheckedLoggedin);
            TryConnection = new DelegateCommand(TestConnection);
            CancelCommand = new DelegateCommand(CloseApplication);
            EnableAccountSelection = false;

        }

        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                if (_emailAddress != value)
                {
                    _emailAddress = value;
                    RaisePropertyChanged("EmailAddress");
                }
            }
        }
		public string PasswordString
        {
            get { return _passwordString; }
            set
            {
                if (_passwordString != value)
                {
                    _passwordString = value;
                    RaisePropertyChanged("PasswordString");
                }
            }
        }
        /// <summary>
        /// The check compares list references, so assigning a new list with the same contents still
        /// raises a change.
        /// </summary>
        public List<RalviraLogin> GetCompanyAccounts
        {
            get { return _getCompanyAccounts; }
            set
            {
                if (_getCompanyAccounts != value)
                {
                    _getCompanyAccounts = value;
                    RaisePropertyChanged("GetCompanyAccounts");
                }
            }
        }

        public int SelectedCompany
        {
            get { return _selectedCompany; }
            set
            {
                if (_selectedCompany != value)
                {
                    _selectedCompany = value;
                    RaisePropertyChanged("SelectedCompany");
                }
            }
        }

        public bool EnableAccountSelection
        {
            get { return _enableAccountSelection; }
            set
            {
                if (_enableAccountSelection != value)
                {
                    _enableAccountSelection = value;
                    RaisePropertyChanged("EnableAccountSelection");
                }
            }
        }

        public string HasQBConnectionError
        {
            get { return _hasQBConnectionError; }
            set
            {
                if (_hasQBConnectionError != value)
                {
                    // Anything other than "Visible" is stored as "Hidden"; e.g. assigning
                    // "Collapsed" while "Hidden" is stored passes the check above and raises a
                    // change with the stored value unchanged.
                    _hasQBConnectionError = value == "Visible" ? "Visible" : "Hidden";
                    RaisePropertyChanged("HasQBConnectionError");
                }
            }
        }

        public string LoginStatusLabel
        {
            get { return _loginStatusLabel; }
            set
            {
                if (_loginStatusLabel != value)
                {
                    _loginStatusLabel = value;
                    RaisePropertyChanged("LoginStatusLabel");
                }
            }
        }
        public string FailedLoggedin
        {
            get { return _failedloggedin; }
            set
            {
                if (_failedloggedin != value)
                {
                    _failedloggedin = value;
                    RaisePropertyChanged("FailedLoggedin");
                }
            }
        }
        public string HideLoginThings
        {
            get { return _hideLoginThings; }
            set
            {
                if (_hideLoginThings != value)
                {
                    _hideLoginThings = value;
                    RaisePropertyChanged("HideLoginThings");
                }
            }
        }
        public string HasMultipleAccounts
        {
            get { return _hasMultipleAccounts; }
            set
            {
                if (_hasMultipleAccounts != value)
                {
                    _hasMultipleAccounts = value;
                    // The login inputs take the opposite visibility: "Visible" here stores
                    // "Hidden" there and vice versa, and that change is raised before this
                    // property's own.
                    HideLoginThings = _hasMultipleAccounts == "Visible" ? "Hidden" : "Visible";
                    RaisePropertyChanged("HasMultipleAccounts");
                }
            }
        }
        public string TestMode
        {
            get
            {
                // Computed once from the Ralvira API environment, "Visible" only for Rehearsal;
                // later reads return the cached string without checking again.
                if (_testMode == "")
                {
                    _testMode = RalviraConnect.RalviraController.ApiSettings.Environment == RalviraEnvironment.Rehearsal ? "Visible" : "Hidden";
                    RaisePropertyChanged("TestMode");
                }
                return _testMode;
            }

        }

        public string DebugMode
        {
            get
            {
                // Cached after the first read like TestMode, so a later change of debugMode is not
                // reflected here.
                if (_debugMode == "")
                {
                    _debugMode = debugMode ? "Visible" : "Hidden";
                    RaisePropertyChanged("DebugMode");
                }
                return _debugMode;
            }
        }
        public string ErrorInfo
        {
            get { return _errorInfo; }
            set
            {
                if (_errorInfo != value)
                {
                    _errorInfo = value;
                    RaisePropertyChanged("ErrorInfo");
                }
            }
        }

        public static string AssemblyVersion
        {
            get
            {
                var version = Assembly.GetExecutingAssembly();
                return "v." + version.GetName().Version.ToString(4);
            }
        }

        /// <summary>
        /// Fetches the unencrypted string out of a securestring
        /// </summary>
        private string ConvertToUnsecureString(SecureString securePassword)
        {
            // A null input yields an empty password rather than an exception.
            if (securePassword == null)
                return string.Empty;

            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                // The characters are copied into an unmanaged buffer and read back into a managed
                // string; the finally block zeroes and frees that buffer whether or not the read
                // succeeds.
                unmanagedString = System.Runtime.InteropServices.Marshal.SecureStringToGlobalAllocUnicode(securePassword);
                return System.Runtime.InteropServices.Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }

        /// <summary>
        ///Test the connection with quickbooks!!
        /// </summary>
        private void TestConnection()
        {
            // The connection is only a probe: the session and connection opened here are closed
            // again in the finally block before the method returns.
            QBFC13Lib.QBSessionManager sessionManager = new QBFC13Lib.QBSessionManager();
            // Each flag is set once its step succeeds, so only what was opened is closed.
            var sessionOpen = false;
            var connectionOpen = false;
            //clear the error info just to start fresh!

            ErrorInfo = "";


            try
            {
                // Requests a US message set at version 8.0 and sets its error handling to continue
                // past a failed request.
                sessionManager.CreateMsgSetRequest("US",8,0).Attributes.OnError = QBFC13Lib.ENRqOnError.roeContinue;
                // The local desktop connection is tried first; the remote type is only tried when
                // this fails with a missing connection type.
                sessionManager.OpenConnection2("", "Fidesync", QBFC13Lib.ENConnectionType.ctLocalQBD);
                connectionOpen = true;
                sessionManager.BeginSession(String.Empty, QBFC13Lib.ENOpenMode.omDontCare);
                sessionOpen = true;
                // Only reached when both steps succeed, which clears an error shown by an earlier
                // probe.
                HasQBConnectionError = "Hidden";
              
                
            }
            catch (Exception ex)
            {
                // The local failure message stays in ErrorInfo even if the remote retry below
                // succeeds.
                HasQBConnectionError = "Visible";
                ErrorInfo = ex.Message;

                //if not local then check if it is remote
                if (ex.Message.ToLower().Contains("connection type could not be found"))
                {
                    // What the local attempt opened is closed before the remote one is opened on
                    // the same session manager.
                    if (sessionOpen)
                        sessionManager.EndSession();
                    if (connectionOpen)
                        sessionManager.CloseConnection();
                    // Resetting both flags keeps the finally block from closing them a second time
                    // if the remote attempt fails.
                    sessionOpen = connectionOpen = false;

                    try
                    {
                        // Same calls as the local attempt with the remote connection type; each
                        // flag is set right after its step so a partial success is still closed.
                        sessionManager.OpenConnection2("", "Fidesync", QBFC13Lib.ENConnectionType.ctRemoteQBD);
                        connectionOpen = true;
                        sessionManager.BeginSession(String.Empty, QBFC13Lib.ENOpenMode.omDontCare);
                        sessionOpen = true;
                        HasQBConnectionError = "Hidden";
                        MessageBox.Show("Remote QB file detected.");
                    }
                    catch (Exception ex2)
                    {
                        // Both messages end up in ErrorInfo, separated by a line break, and
                        // HasQBConnectionError stays "Visible".
                        ErrorInfo += "\r\n" + ex2.Message;
                       


                    }

                    
                }
            }
            finally
            {
                // Runs on every path, including a failed remote retry; EndSession comes before
                // CloseConnection.
                if (sessionOpen)
                    sessionManager.EndSession();
                if (connectionOpen)
                    sessionManager.CloseConnection();
            }


        }


        /// <summary>
        /// Handler for LoginCommand: refreshes the password from the view, connects, and routes by
        /// the number of eligible accounts.
        /// </summary>
        private void EnsureConnectedToRalvira(object parameter)
        {
            // View passes current password
            var passwordContainer = parameter as Views.IHavePassword;
            // If the parameter does not supply a password, PasswordString keeps whatever value it
            // already had.
            if (passwordContainer != null)
            {
                SecureString currentPassword = passwordContainer.Password;
                PasswordString = ConvertToUnsecureString(currentPassword);
                
            }

            try
            {
                RalviraConnect.EnsureConnectedToRalvira(EmailAddress, PasswordString);
                // Only bookkeeper and accountant accounts are kept; e.g. three accounts with one
                // accountant among them count as one and take the single-account path.
                GetCompanyAccounts = RalviraConnect.RalviraController.ListAccounts()
                     .Where(a => a.ContactType == ContactType.Bookkeeper
                   || a.ContactType == ContactType.Accountant).ToList();
            
               // An empty filtered list matches neither branch, so no visibility or status
               // property changes.
               if (GetCompanyAccounts != null && GetCompanyAccounts.Count == 1)
                {
                    FailedLoggedin = "Hidden";
                    //this is required if we are not logged in and we've re-ran the connect Login Sequence
                    //If we dont hide this then the 'Choose an Account' will be shown.
                    EnableAccountSelection = false;
                    // The menu window is constructed before the main window closes, so another
                    // window already exists when that close happens.
                    Views.MenuView menu = new Views.MenuView();
            
                    Application.Current.MainWindow.Close();
                    menu.Show();
                    
                
                }
                else if (GetCompanyAccounts != null && GetCompanyAccounts.Count >= 2)
                {
                    // Selection then continues through CompanySelectCommand, which runs
                    // CheckedLoggedin.
                    EnableAccountSelection = true;
                    HasMultipleAccounts = "Visible";
                    LoginStatusLabel = "Select a Company";
                    FailedLoggedin = "Hidden";
                }

            }

            catch (RalviraException ex)
            {
                // Each handler marks the login as failed and sets the status label; the message
                // and stack trace appear in a dialog only when debugMode is true.
                FailedLoggedin = "Visible";
                if(debugMode)
                MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace);
                LoginStatusLabel = ex.Message;

            }
            catch (DevDefined.OAuth.Framework.OAuthException ex)
            {
                FailedLoggedin = "Visible";
                if (debugMode)
                MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace);
                LoginStatusLabel = ex.Message;

            }
            catch (Exception ex)
            {
                FailedLoggedin = "Visible";
                if (debugMode)
                MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace);
                // Other exceptions put the full ToString text, including type and stack trace, in
                // the label instead of just the message.
                LoginStatusLabel = ex.ToString();
                
            }

        }

        /// <summary>
        /// Requires SelectedCompany to be a valid position in GetCompanyAccounts; e.g. with two
        /// accounts and SelectedCompany 1, the second account's AccountID is passed to
        /// SwitchAccount.
        /// </summary>
        public void CheckedLoggedin()
        {
            // The selected index is a position in GetCompanyAccounts; SwitchAccount takes that
            // account's id.
            RalviraConnect.RalviraController.SwitchAccount(GetCompanyAccounts[SelectedCompany].AccountID);

            // The debug dialogs mark each step of the hand-over: create the menu, close the main
            // window, show the menu.
            if (debugMode)
                MessageBox.Show("Initialized menuWindow");

            Views.MenuView menu = new Views.MenuView();

            if (debugMode)
                MessageBox.Show("Closing MainWindow");

            // Same order as the single-account login path: the menu window exists before the main
            // window is closed.
            Application.Current.MainWindow.Close();

            if (debugMode)
                MessageBox.Show("Showing menuWindow");

            menu.Show();
        }

        /// <summary>
        /// Closes only the current MainWindow; whether the process then exits depends on the
        /// application's shutdown settings.
        /// </summary>
        public void CloseApplication()
        {
            Application.Current.MainWindow.Close();
        }
    }
}
