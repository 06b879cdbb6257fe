/*
 * Runs a one-way sync with a local QuickBooks Desktop company on a BackgroundWorker. One batched
 * request reads active vendors, selected account types, terms and classes, and each result is
 * pushed into RalviraConnect.RalviraController. Each selected approved invoice is then posted as a
 * bill or vendor credit in its own request. The constructor loads the invoice list and wires the
 * commands and worker events. StartProcess runs SyncToQbDesktop, which reports progress in five
 * bands of 20 (vendors, GL codes, terms, classes, invoices), and the progress and completion
 * handlers turn that into Output, ProgressPercentage and the button-state properties. Accepted
 * invoice IDs are cleared remotely, failures are collected in ErrorList and shown together, and
 * the invoice list is reloaded after every run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

using Ralvira.Data;

using VeltaLix.Models;

using Microsoft.Win32;

using Prism.Commands;

using QBFC13Lib;

using Application = System.Windows.Application;
using InvoiceType = Ralvira.Data.InvoiceType;

namespace VeltaLix.ViewModels
{
    public class SyncViewModel : ViewModelBase
    {
        #region properties

       
        #region Commands

        public DelegateCommand CancelCommand { get; set; }
        public DelegateCommand RefreshCommand { get; set; }
        public DelegateCommand CloseCommand { get; set; }

        #endregion Commands

        /// <summary>
        /// Created once in the constructor with progress reporting and cancellation enabled;
        /// StartProcess only starts it when idle, so a second start while syncing does nothing.
        /// </summary>
        private BackgroundWorker _worker;
        /// <summary>
        /// Replaced by a new QBSessionManager at the start of each SyncToQbDesktop run and used
        /// only between OpenConnection2 and the finally block that closes it.
        /// </summary>
        private QBSessionManager sessionManager;

        private bool _progressEnabled;
        public bool ProgressEnabled
        {
            get { return _progressEnabled; }
            set
            {
                _progressEnabled = value;
                RaisePropertyChanged("ProgressEnabled");

            }
        }
        private bool _startEnabled = true;
        /// <summary>
        /// The setter also drives the two visibility strings as opposites: false gives Processing
        /// "Visible" and NotProcessing "Hidden", true the reverse.
        /// </summary>
        public bool StartEnabled
        {
            get { return _startEnabled; }
            set
            {
                _startEnabled = value;
                Processing = _startEnabled ? "Hidden" : "Visible";
                NotProcessing = !_startEnabled ? "Hidden" : "Visible";
                RaisePropertyChanged("StartEnabled");

            }
        }
        private string _notProcessing = "Visible";
        public string NotProcessing
        {
            get { return _notProcessing; }
            set
            {
                if (_notProcessing == value)
                {
                    return;
                }
                // Any value other than exactly "Visible" is stored as "Hidden", while the equality
                // check above compares the raw incoming value.
                _notProcessing = value == "Visible" ? "Visible" : "Hidden";
                RaisePropertyChanged("NotProcessing");
            }
        }
        private string _processing = "Hidden";
        public string Processing
        {
            get { return _processing; }
            set
            {
                if (_processing == value)
                {
                    return;
                }
                _processing = value == "Visible" ? "Visible" : "Hidden";
                RaisePropertyChanged("Processing");
            }
        }
        private bool _cancelEnabled;
        public bool CancelEnabled
        {
            get { return _cancelEnabled; }
            set
            {
                _cancelEnabled = value;
                RaisePropertyChanged("CancelEnabled");

            }
        }
        private string _output;
        public string Output
        {
            get { return _output; }
            set
            {
                _output = value;
                RaisePropertyChanged("Output");

            }
        }

        /// <summary>
        /// Backed by _progressPerentage, declared further down, and set from worker_ProgressChanged
        /// with values from 0 to 100.
        /// </summary>
        public int ProgressPercentage
        {
            get { return _progressPerentage; }
            set
            {
                _progressPerentage = value;
                RaisePropertyChanged("ProgressPercentage");

            }
        }

        private List<InvoiceErrorModel> _errorList;
        public List<InvoiceErrorModel> ErrorList
        {
            // The getter creates an empty list on first read, so callers never get null, but that
            // creation raises no change notification.
            get { return _errorList ?? (_errorList = new List<InvoiceErrorModel>()); }
            set
            {
                if (_errorList != value)
                {
                    _errorList = value;
                    RaisePropertyChanged("ErrorList");
                }
            }
        }
        /// <summary>
        /// Holds only the most recent page fetched by the GL code paging loop; the full set is
        /// accumulated in a local list.
        /// </summary>
        public List<GLCode> ReceievedGlCodes;
        /// <summary>
        /// A 1-based page number, reset to 1 at the start of each GL code stage.
        /// </summary>
        private int _gLcodePager;
        public RalviraUser CurrentUser;
        public List<Vendor> ReceivedVendors;

        /// <summary>
        /// Holds the response to the most recent invoice request, so that the catch block in
        /// SyncToQbDesktop can show its XML when a later step throws.
        /// </summary>
        private IMsgSetResponse _qbUpdateresponse;

        private List<InvoiceModel> _getApprovedInvoices;
        public List<InvoiceModel> GetApprovedInvoices
        {
            get { return _getApprovedInvoices; }
            set
            {
                if (_getApprovedInvoices != value)
                {
                    _getApprovedInvoices = value;
                    RaisePropertyChanged("GetApprovedInvoices");
                }
            }
        }
        /// <summary>
        /// InvoiceIDs that QuickBooks accepted during the current run; recreated at the start of
        /// SyncToQbDesktop and read by worker_RunWorkerCompleted for the summary text.
        /// </summary>
        List<int> SyncedInvoices;

        public bool AllSelected
        {
            get
            {
                // True when no invoice is unselected, so an empty list reads as all selected.
                return !GetApprovedInvoices.Any(approvedInvoice => !approvedInvoice.IsSelected);
            }
            set
            {
                // The setter pushes one value onto every invoice, then raises AllSelected once
                // after the loop.
                foreach (var approvedInvoice in GetApprovedInvoices)
                {
                    approvedInvoice.IsSelected = value;
                }
                RaisePropertyChanged("AllSelected");
            }
        }
        /// <summary>
        /// Does nothing when not logged in, which leaves the previous list in place; otherwise it
        /// replaces the list with fresh InvoiceModel wrappers.
        /// </summary>
        public void RequestApprovedInvoices()
        {
            if (debugMode) MessageBox.Show("Requesting Approved Invoices from Ralvira");
            if (RalviraConnect.IsLoggedIn)
            {
                GetApprovedInvoices = RalviraConnect.RalviraController.SyncAPInvoices().Select(i => new InvoiceModel(i)).ToList();
                foreach (var approvedInvoice in GetApprovedInvoices)
                {
                    // Each new model is hooked so that checking or unchecking a single invoice
                    // refreshes the AllSelected binding.
                    approvedInvoice.SelectedChanged += (o, e) =>
                                                                     {
                                                                         RaisePropertyChanged("AllSelected");
                                                                     };
                }
            }
        }
        public DelegateCommand SyncCommand { get; set; }
        private int _progressPerentage;

        #endregion

        #region ~Constructors

        /// <summary>
        /// The invoice list is loaded before the commands and the worker exist; the three worker
        /// handlers are attached here once for the lifetime of the view model.
        /// </summary>
        public SyncViewModel()
        {
            if (debugMode) MessageBox.Show("Loading Invoices Tab");
            RequestApprovedInvoices();
            SyncCommand = new DelegateCommand(StartProcess);
            CancelCommand = new DelegateCommand(CancelProcess);
            RefreshCommand = new DelegateCommand(RefreshInvoiceList);
            CloseCommand = new DelegateCommand(CloseApplication);
            _worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            _worker.DoWork += SyncToQbDesktop;
            _worker.ProgressChanged += worker_ProgressChanged;
            _worker.RunWorkerCompleted += worker_RunWorkerCompleted;
        }

        #endregion ~Constructors

        #region Functions

        /// <summary>
        /// IsBusy is read after the start attempt: once the worker is running it is true, so Start
        /// is disabled and Cancel and the progress bar are enabled.
        /// </summary>
        public void StartProcess()
        {
            Output = "";
            if (!_worker.IsBusy)
                _worker.RunWorkerAsync();
            StartEnabled = !_worker.IsBusy;
            CancelEnabled = _worker.IsBusy;
            ProgressEnabled = _worker.IsBusy;
        }
        public void CancelProcess()
        {
            // CancelAsync only sets CancellationPending; SyncToQbDesktop checks it between stages,
            // so the current stage always runs to its end first.
            _worker.CancelAsync();
        }
        public void DisplayError(Exception exception)
        {
            // Shows the exception's full ToString text, which includes the type name and stack
            // trace, not just the message.
            DisplayError(exception.ToString());
        }

        public void DisplayError(string errorMessage)
        {
            MessageBox.Show(errorMessage);
        }
        
        /// <summary>
        /// Runs on the worker thread. The four queries are appended in a fixed order (vendors,
        /// accounts, terms, classes), and the ResponseList indexes 0 to 3 read below depend on that
        /// order.
        /// </summary>
        public void SyncToQbDesktop(object sender, DoWorkEventArgs e)
        {
            if (debugMode) MessageBox.Show("Starting Sync to Quickbooks");
            const string prefix = "";
            var sessionOpen = false;
            var connectionOpen = false;
            sessionManager = new QBSessionManager();
            SyncedInvoices = new List<int>();
            try
            {
                // Builds a US-edition request set for qbXML version 8.0; the invoice loop creates
                // its requests the same way.
                var request = sessionManager.CreateMsgSetRequest("US", 8, 0);
                // With roeContinue, QuickBooks keeps processing later requests in the set after
                // one fails, so each response's StatusCode has to be checked on its own.
                request.Attributes.OnError = ENRqOnError.roeContinue;
                // ctLocalQBD connects to the QuickBooks Desktop instance on this machine.
                sessionManager.OpenConnection2(prefix, "Fidesync", ENConnectionType.ctLocalQBD);
                // Each flag is set once its step succeeds, so the finally block closes only what
                // was actually opened.
                connectionOpen = true;
                // omDontCare lets the session open whether the company file is in single-user or
                // multi-user mode.
                sessionManager.BeginSession(string.Empty, ENOpenMode.omDontCare);
                sessionOpen = true;
                // First request in the set, so its response is read at index 0; only active
                // vendors are returned.
                request.AppendVendorQueryRq().ORVendorListQuery.VendorListFilter.ActiveStatus.SetValue(ENActiveStatus.asActiveOnly);
                //GL Code Request
                var appendAccountQueryRq = request.AppendAccountQueryRq();
                appendAccountQueryRq.ORAccountListQuery.AccountListFilter.ActiveStatus.SetValue(ENActiveStatus.asActiveOnly);
                appendAccountQueryRq.ORAccountListQuery.AccountListFilter.AccountTypeList.Add(ENAccountType.atBank);
                appendAccountQueryRq.ORAccountListQuery.AccountListFilter.AccountTypeList.Add(ENAccountType.atOtherCurrentAsset);
                appendAccountQueryRq.ORAccountListQuery.AccountListFilter.AccountTypeList.Add(ENAccountType.atFixedAsset);
                appendAccountQueryRq.ORAccountListQuery.AccountListFilter.AccountTypeList.Add(ENAccountType.atOtherAsset);
                appendAccountQueryRq.ORAccountListQuery.AccountListFilter.AccountTypeList.Add(ENAccountType.atOtherExpense);
                appendAccountQueryRq.ORAccountListQuery.AccountListFilter.AccountTypeList.Add(ENAccountType.atExpense);
                appendAccountQueryRq.ORAccountListQuery.AccountListFilter.AccountTypeList.Add(ENAccountType.atLongTermLiability);
                appendAccountQueryRq.ORAccountListQuery.AccountListFilter.AccountTypeList.Add(ENAccountType.atOtherCurrentLiability);
                appendAccountQueryRq.ORAccountListQuery.AccountListFilter.AccountTypeList.Add(ENAccountType.atCostOfGoodsSold);
                appendAccountQueryRq.ORAccountListQuery.AccountListFilter.AccountTypeList.Add(ENAccountType.atEquity);
                appendAccountQueryRq.ORAccountListQuery.AccountListFilter.AccountTypeList.Add(ENAccountType.atIncome);
                appendAccountQueryRq.ORAccountListQuery.AccountListFilter.AccountTypeList.Add(ENAccountType.atOtherIncome);
                //Term Query
                request.AppendTermsQueryRq().ORListQuery.ListFilter.ActiveStatus.SetValue(ENActiveStatus.asActiveOnly);
                //Class Query
                request.AppendClassQueryRq();

                // Perform the request and obtain a response from QuickBooks
                IMsgSetResponse responseSet = sessionManager.DoRequests(request);
                // At the first checkpoint, QuickBooks has been queried but nothing has been pushed
                // to RalviraController yet.
                if (_worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                Output = "Syncing Vendors";
                // 000000000 is simply zero, marking the start of the vendor band.
                _worker.ReportProgress(000000000, Output);
                IResponse response = responseSet.ResponseList.GetAt(0);
                var vendReturn = (IVendorRetList)response.Detail;
                if (vendReturn != null)
                {
                    for (int v = 0; v < vendReturn.Count; v++)
                    {
                        var newVendor = new Vendor();
                        var vend = vendReturn.GetAt(v);
                        // Fields read with GetValue directly are used as returned, while the
                        // optional name, contact and check-name fields go through
                        // CheckNullAndReturnString, which maps both a missing field and an empty
                        // string to null.
                        newVendor.Enabled = vend.IsActive.GetValue();
                        newVendor.VendorNumber = vend.ListID.GetValue();
                        newVendor.CompanyName = vend.Name.GetValue();
                        newVendor.FirstName = vend.FirstName.CheckNullAndReturnString();
                        newVendor.MiddleName = vend.MiddleName.CheckNullAndReturnString();
                        newVendor.LastName = vend.LastName.CheckNullAndReturnString();
                        newVendor.PhoneNumber = vend.Phone.CheckNullAndReturnString();
                        newVendor.Email = vend.Email.CheckNullAndReturnString();
                        newVendor.FaxNumber = vend.Fax.CheckNullAndReturnString();
                        // TermsRef is itself optional, so it is checked before its FullName is
                        // read.
                        newVendor.DefaultTerms = vend.TermsRef != null ? vend.TermsRef.FullName.CheckNullAndReturnString() : null;
                        newVendor.PrintNameOnCheck = vend.NameOnCheck.CheckNullAndReturnString();
                        // Every active QuickBooks vendor is sent on every run, with no comparison
                        // against existing vendors, unlike the GL code stage.
                        RalviraConnect.RalviraController.AddVendor(newVendor);
                        // Scales the vendor index into the 0 to 20 band with integer division; for
                        // example, v = 5 of 10 gives 10, and the last of 10 vendors gives 18, with
                        // 20 reported when the stage ends.
                        int progress = (20 * v) / vendReturn.Count;
                        _worker.ReportProgress(progress, Output);
                    }
                }
                if (_worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                Output = "Syncing GLCodes";
                _worker.ReportProgress(20, Output);
              
                // Fetches existing GL codes in pages of 150 until a short page arrives; for
                // example, 320 codes take pages of 150, 150 and 20, while exactly 300 takes a
                // fourth page that returns 0.
                _gLcodePager = 1;
                var ralviraGlCodes = new List<Ralvira.Data.GLCode>();
                do
                {
                    ReceievedGlCodes = RalviraConnect.RalviraController.GetAllGLCodes((_gLcodePager), 150);
                    ralviraGlCodes.AddRange(ReceievedGlCodes);
                    _gLcodePager++;
                }
                while (ReceievedGlCodes.Count == 150);

                response = responseSet.ResponseList.GetAt(1);
                // The account response is used unless its StatusCode is negative.
                if (response.StatusCode >= 0)
                {
                    // Keeps only the QuickBooks accounts whose FriendlyName (parent path plus
                    // name) matches no existing code exactly; an account that is renamed or moved
                    // under another parent therefore counts as new.
                    var gLcodesDifference =
                        ExtractGlCodeResponse((IAccountRetList)response.Detail)
                            .Where(qb => ralviraGlCodes != null && !ralviraGlCodes
                                .Any(fd => fd.FriendlyName == qb.FriendlyName))
                            .ToList();
                    foreach (var item in gLcodesDifference)
                    {
                        RalviraConnect.RalviraController.AddGLCode(item);
                        // Places each added code in the 20 to 40 band; for example, index 2 of 4
                        // gives 20 + 40 / 4 = 30.
                        int progress = 20 + (20 * gLcodesDifference.IndexOf(item)) / gLcodesDifference.Count;
                        _worker.ReportProgress(progress, Output);
                    }
                }
                if (_worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                Output = "Syncing Terms";
                _worker.ReportProgress(40, Output);

                response = responseSet.ResponseList.GetAt(2);
                RalviraConnect.RalviraController.GetInvoiceTermOptions();
                if (response.StatusCode >= 0)
                {
                    var terms = (IORTermsRetList) response.Detail;
                    if (terms != null)
                    {
                        for (int i = 0; i < terms.Count; i++)
                        {
                            var term = new InvoiceTerm();
                            var qbTerm = terms.GetAt(i);
                            // Standard terms count their days from the invoice date and always get
                            // both type IDs set to 1.
                            if (qbTerm.StandardTermsRet != null)
                            {
                                term.Description = qbTerm.StandardTermsRet.Name.GetValue();
                                term.DueDateDays = qbTerm.StandardTermsRet.StdDueDays.GetValue();
                                term.DiscountDateDays = qbTerm.StandardTermsRet.StdDiscountDays.GetValue();
                                term.DiscountPercentage = Convert.ToDecimal(qbTerm.StandardTermsRet.DiscountPct.GetValue());
                                term.DiscountTypeID = 1;
                                term.DueTypeID = 1;
                            }
                            if (qbTerm.DateDrivenTermsRet != null)
                            {
                                term.Description = qbTerm.DateDrivenTermsRet.Name.GetValue();
                                term.DiscountPercentage = Convert.ToDecimal(qbTerm.DateDrivenTermsRet.DiscountPct.GetValue());
                                term.DiscountDateDays = qbTerm.DateDrivenTermsRet.DiscountDayOfMonth.GetValue();
                                // For date-driven terms, a day of month of 31 or more gives type 3
                                // and anything lower gives type 2; for example, DayOfMonthDue 15
                                // gives DueTypeID 2, and 31 gives 3.
                                term.DiscountTypeID = Convert.ToByte(qbTerm.DateDrivenTermsRet.DiscountDayOfMonth.GetValue() >= 31 ? 3 : 2);
                                term.DueDateDays = qbTerm.DateDrivenTermsRet.DayOfMonthDue.GetValue();
                                term.DueTypeID = Convert.ToByte(qbTerm.DateDrivenTermsRet.DayOfMonthDue.GetValue() >= 31 ? 3 : 2);
                            }
                            RalviraConnect.RalviraController.AddTerm(term);
                            int progress = 40 + (20 * i) / terms.Count;
                            _worker.ReportProgress(progress, Output);
                        }
                    }
                }
                if (_worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                Output = "Syncing GL Classes";
            _worker.ReportProgress(60, Output);
                response = responseSet.ResponseList.GetAt(3);
                if (response.StatusCode >= 0)
                {
                    var classList = (IClassRetList) response.Detail;
                    if (classList != null)
                        {
                        // A single GLClass object is reused for the whole loop; only its Name is
                        // overwritten before each AddGLCLass call.
                        var gLClass = new GLClass();
                        for (int i = 0; i < classList.Count; i++)
                        {
                            var glClassList = classList.GetAt(i);
                            if (glClassList != null)
                            {
                                gLClass.Name = glClassList.FullName.GetValue();
                                RalviraConnect.RalviraController.AddGLCLass(gLClass);
                            } int progress = 60 + (20 * i) / classList.Count;
                            _worker.ReportProgress(progress, Output);
                            }
                    }
                  
                }
                if (_worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                Output = "Syncing Selected Invoices";
                _worker.ReportProgress(80, Output);
                var invoiceErrorModel = new InvoiceErrorModel();
                // ErrorList is replaced with a fresh list on every run, so errors from a previous
                // run are dropped.
                ErrorList = new List<InvoiceErrorModel>();
                var loopCounter = 0;
            // Counted before the loop and used as the progress divisor; the loop body only runs
            // when at least one invoice is selected, so this count is never zero there.
            var invoiceListCount = GetApprovedInvoices.Where(i => i.IsSelected).Count();
                // ToList takes a snapshot, so changing a selection while the loop runs does not
                // affect which invoices are posted.
                foreach (
                            var invoice in
                                GetApprovedInvoices.Where(i => i.IsSelected)
                                    .Select(a => a.Invoice)
                                    .ToList())
                {
                    // Each invoice gets its own request set and DoRequests call, so response index
                    // 0 always belongs to that invoice, and one rejected invoice does not stop the
                    // others.
                    request = sessionManager.CreateMsgSetRequest("US", 8, 0);
                    request.Attributes.OnError = ENRqOnError.roeContinue;
                    // Credit and CreditWithRetainage invoices become vendor credits, and every
                    // other type becomes a bill; the vendor is matched by CompanyName, which the
                    // vendor stage filled from the QuickBooks vendor Name.
                    if (invoice.InvoiceType == InvoiceType.Credit || invoice.InvoiceType == InvoiceType.CreditWithRetainage)
                    {
                        var creditMemo = request.AppendVendorCreditAddRq();
                        creditMemo.VendorRef.FullName.SetValue(invoice.Vendor.CompanyName);
                        creditMemo.Memo.SetValue(invoice.Description);
                        creditMemo.RefNumber.SetValue(invoice.InvoiceNumber.ToString());
                        // Lines are chosen in a fixed order of precedence: item lines if any
                        // exist, otherwise one expense line per GL code, otherwise a single
                        // expense line for the invoice amount.
                        if (invoice.LineItems != null && invoice.LineItems.Count != 0)
                        {

                            foreach (var item in invoice.LineItems)
                            {
                                var creditLine = creditMemo.ORItemLineAddList.Append();
                                var items = creditLine.ItemLineAdd;
                                items.Desc.SetValue(item.Description);
                                items.Quantity.SetValue((double)item.Quantity.Value);
                                items.Cost.SetValue((double)item.UnitPrice.Value);
                            }
                        }
                        else if(invoice.GLCodes != null && invoice.GLCodes.Count != 0)
                        {
                            foreach (var item in invoice.GLCodes)
                            {
                                var creditLine = creditMemo.ExpenseLineAddList.Append();
                                creditLine.Amount.SetValue((double)item.GLAmount);
                                // Refers to the account by FriendlyName, which
                                // ExtractGlCodeResponse builds in the same "Parent:Name" form that
                                // QuickBooks uses for full names.
                                creditLine.AccountRef.FullName.SetValue(item.FriendlyName);
                                if (!string.IsNullOrEmpty(item.Class))
                                {
                                    creditLine.ClassRef.FullName.SetValue(item.Class);
                                }
                            }
                        }
                        else
                        {
                            creditMemo.ExpenseLineAddList.Append().Amount.SetValue((double)invoice.Amount);
                        }

                        creditMemo.TxnDate.SetValue(invoice.InvoiceDate);

                    }
                    else
                    {
                        var bill = request.AppendBillAddRq();
                        bill.VendorRef.FullName.SetValue(invoice.Vendor.CompanyName);
                        bill.Memo.SetValue(invoice.Description);
                        bill.RefNumber.SetValue(invoice.InvoiceNumber.ToString());
                        // Only bills carry terms and a due date; the vendor credit branch sets
                        // neither.
                        bill.TermsRef.FullName.SetValue(invoice.Term);
                        if (invoice.LineItems != null && invoice.LineItems.Count != 0)
                        {
                            foreach (var item in invoice.LineItems)
                            {
                                var billLine = bill.ORItemLineAddList.Append();
                                var items = billLine.ItemLineAdd;
                                items.Desc.SetValue(item.Description);
                                items.Quantity.SetValue((double)item.Quantity.Value);
                                items.Cost.SetValue((double)item.UnitPrice.Value);
                            }
                        }
                        else if (invoice.GLCodes != null && invoice.GLCodes.Count != 0)
                        {
                            foreach (var item in invoice.GLCodes)
                            {
                                var billLine = bill.ExpenseLineAddList.Append();
                                billLine.Amount.SetValue((double)item.GLAmount);
                                billLine.AccountRef.FullName.SetValue(item.FriendlyName);
                                if (!string.IsNullOrEmpty(item.Class))
                                {
                                    billLine.ClassRef.FullName.SetValue(item.Class);
                                }
                            }
                        }
                        else
                        {
                            var billLine = bill.ExpenseLineAddList.Append();
                            // A bill with neither item lines nor GL codes is posted as one line for
                            // the total with no account named, as a vendor credit is: the payables
                            // account is the bill's own other side, not an expense account.
                            billLine.Amount.SetValue((double)invoice.Amount);
                        }
                        bill.TxnDate.SetValue(invoice.InvoiceDate);
                        bill.DueDate.SetValue(invoice.DueDate);
                    }
                    _qbUpdateresponse = sessionManager.DoRequests(request);
                    // Only a StatusCode of exactly 0 counts as synced; any other code, positive or
                    // negative, records the QuickBooks StatusMessage in ErrorList instead.
                    if (_qbUpdateresponse.ResponseList.GetAt(0).StatusCode == 0)
                    {
                        SyncedInvoices.Add((int)invoice.InvoiceID);
                    }
                    else
                    {
                        invoiceErrorModel = new InvoiceErrorModel();
                        invoiceErrorModel.InvoiceNumber = invoice.InvoiceNumber;
                        invoiceErrorModel.VendorName = invoice.Vendor.CompanyName;
                        invoiceErrorModel.ErrorMessage = _qbUpdateresponse.ResponseList.GetAt(0).StatusMessage;
                        ErrorList.Add(invoiceErrorModel);
                    }
                    loopCounter++;
                    // Places each posted invoice in the 80 to 100 band; for example, with 3
                    // selected invoices, progress reads 86, 93 and then 100.
                    int progress = 80 + (20 * loopCounter) / invoiceListCount;
                    _worker.ReportProgress(progress, Output);
                }
                // Only the IDs that QuickBooks accepted are passed; rejected invoices are not
                // cleared.
                if (SyncedInvoices.Count > 0)
                {
                    RalviraConnect.RalviraController.ClearSyncAPInvoices(SyncedInvoices);
                }
                _worker.ReportProgress(100, Output);
                if (ErrorList != null && ErrorList.Count > 0)
                {
                    var errorStringBuild = "ERROR LIST\n\n";
                    foreach (InvoiceErrorModel item in ErrorList)
                    {
                        errorStringBuild += "  Invoice #:" + item.InvoiceNumber + "\n  " +
                                            "Vendor Name: " + item.VendorName + "\n  " +
                                            "Error Message: " + item.ErrorMessage + "\n\n";
                    }
                    // MessageBox.Show blocks the worker thread, so the completion handler does not
                    // run until this summary is dismissed.
                    MessageBox.Show(errorStringBuild);
                }
            }
            catch (Exception ex)
            {
                // After showing the last invoice response and the message, the exception is
                // rethrown so that worker_RunWorkerCompleted receives it in e.Error and puts its
                // message in Output.
                if (_qbUpdateresponse != null)
                    MessageBox.Show(_qbUpdateresponse.ToXMLString());
                MessageBox.Show(ex.Message);
                throw;
            }
            finally
            {
                // Runs after success, after a cancellation return and after an exception;
                // EndSession comes before CloseConnection, and each runs only if its flag was set.
                if (sessionOpen)
                {
                    sessionManager.EndSession();
                    sessionOpen = false;
                }
                if (connectionOpen)
                {
                    sessionManager.CloseConnection();
                    connectionOpen = false;
                }
                // The invoice list is reloaded from the worker thread after every run, whether it
                // completed, was cancelled or failed.
                RequestApprovedInvoices();
            }
        }

        /// <summary>
        /// Checks are made in order: an error wins over cancellation, cancellation resets progress
        /// to 0, and success reports a count, for example "Sync Complete on 3 Invoices", or just
        /// "Sync Complete " when no invoice was accepted.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Output = e.Error.Message;
            }
            else if (e.Cancelled)
            {
                Output = "Cancelled";
                ProgressPercentage = 0;
            }
            else
            {
                Output = "Sync Complete " + (SyncedInvoices.Count > 0 ? "on " + SyncedInvoices.Count + " Invoices" : "");
                ProgressEnabled = true;
            }
            // The worker is no longer busy at this point, so Start is re-enabled and Cancel and
            // the progress bar are disabled.
            StartEnabled = !_worker.IsBusy;
            CancelEnabled = _worker.IsBusy;
            ProgressEnabled = _worker.IsBusy;
        }
        void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressPercentage = e.ProgressPercentage;
            // UserState is the Output string that SyncToQbDesktop passed to ReportProgress, so the
            // stage label is assigned again here alongside the percentage.
            Output = (string)e.UserState;
        }
        public void RefreshInvoiceList()
        {
            Output = "Refreshing..";
            // Skips the reload while a sync is running, because SyncToQbDesktop reloads the list
            // itself when it ends.
            if (!_worker.IsBusy)
            {
                RequestApprovedInvoices();
            }

            // RequestApprovedInvoices runs synchronously, so "Refreshing.." is cleared in this
            // same call.
            Output = "";
        }
        public void CloseApplication()
        {
            // Shuts down the whole WPF application, not just this view.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Turns each QuickBooks account into a GLCode. ExternalID is the ListID, FullGLCode is the
        /// account number or an empty string when there is none, and FriendlyName is prefixed with
        /// the parent's full name and a colon; for example, parent "Utilities" with name "Electric"
        /// gives "Utilities:Electric", while a top-level account keeps just its name.
        /// </summary>
        public static List<GLCode> ExtractGlCodeResponse(IAccountRetList accountReturn)
        {
            var glcodes = new List<GLCode>();
            for (int i = 0; i < accountReturn.Count; i++)
            {
                var account = accountReturn.GetAt(i);
                var code = new GLCode
                {
                    FullGLCode =
                        (account.AccountNumber != null ? account.AccountNumber.GetValue() : ""),
                    ExternalID = account.ListID.GetValue(),
                    FriendlyName =
                        ((account.ParentRef != null && !String.IsNullOrEmpty(account.ParentRef.FullName.GetValue()))
                            ? account.ParentRef.FullName.GetValue() + ":"
                            : "") + account.Name.GetValue()
                };
                glcodes.Add(code);
            }
            return glcodes;
        }
        #endregion
    }
}
