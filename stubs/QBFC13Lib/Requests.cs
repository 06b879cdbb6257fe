// Stand-in for QBFC13Lib's request objects: a request set that collects the queries and adds the
// program appends, one query class for the four list queries, and the bill or vendor credit add
// with its lines.
using System.Collections.Generic;

namespace QBFC13Lib {
    public class MsgSetRequest : IMsgSetRequest, IAttributesRqSet {
        public readonly List<object> Requests = new List<object>();

        public IAttributesRqSet Attributes {
            get { return this; }
        }

        public ENRqOnError OnError { get; set; }

        public IVendorQuery AppendVendorQueryRq() {
            return Append(new ListQuery(ListKind.Vendor));
        }

        public IAccountQuery AppendAccountQueryRq() {
            return Append(new ListQuery(ListKind.Account));
        }

        public ITermsQuery AppendTermsQueryRq() {
            return Append(new ListQuery(ListKind.Terms));
        }

        public IClassQuery AppendClassQueryRq() {
            return Append(new ListQuery(ListKind.Class));
        }

        public IBillAdd AppendBillAddRq() {
            return Append(new TxnAdd(false));
        }

        public IVendorCreditAdd AppendVendorCreditAddRq() {
            return Append(new TxnAdd(true));
        }

        private T Append<T>(T request) {
            Requests.Add(request);
            return request;
        }
    }

    public enum ListKind {
        Vendor,
        Account,
        Terms,
        Class
    }

    // The query is its own list query and filter. Active records only, and every account type,
    // unless the filter says otherwise.
    public class ListQuery : IVendorQuery, IORVendorListQuery, IVendorListFilter, IAccountQuery, IORAccountListQuery,
        IAccountListFilter, ITermsQuery, IORListQuery, IListFilter, IClassQuery {
        private readonly QBValue _activeStatus = new QBValue(ENActiveStatus.asActiveOnly);
        private readonly QBList _accountTypes = new QBList();

        public ListQuery(ListKind kind) {
            Kind = kind;
        }

        public ListKind Kind { get; private set; }

        public IQBENActiveStatusType ActiveStatus {
            get { return _activeStatus; }
        }

        public IENAccountTypeList AccountTypeList {
            get { return _accountTypes; }
        }

        IORVendorListQuery IVendorQuery.ORVendorListQuery {
            get { return this; }
        }

        IVendorListFilter IORVendorListQuery.VendorListFilter {
            get { return this; }
        }

        IORAccountListQuery IAccountQuery.ORAccountListQuery {
            get { return this; }
        }

        IAccountListFilter IORAccountListQuery.AccountListFilter {
            get { return this; }
        }

        IORListQuery ITermsQuery.ORListQuery {
            get { return this; }
        }

        IListFilter IORListQuery.ListFilter {
            get { return this; }
        }

        /// <summary>
        /// QBFC's query objects have no such method, since QuickBooks applies the filter itself;
        /// here the query tests each record. asAll matches every record. Otherwise a record without
        /// IsActive counts as active. So asActiveOnly keeps records that are null or true, and any
        /// other status keeps only false.
        /// </summary>
        public bool Matches(IQBBoolType isActive) {
            var status = (ENActiveStatus)_activeStatus.Value;
            return status == ENActiveStatus.asAll || (status == ENActiveStatus.asActiveOnly) == (isActive == null || isActive.GetValue());
        }

        public bool Matches(ENAccountType accountType) {
            return _accountTypes.Count == 0 || _accountTypes.Contains(accountType);
        }
    }

    public class TxnAdd : IBillAdd, IVendorCreditAdd {
        public readonly QBList ItemLines = new QBList();
        public readonly QBList ExpenseLines = new QBList();

        public TxnAdd(bool isCredit) {
            IsCredit = isCredit;
            VendorRef = new QBValue();
            Memo = new QBValue();
            RefNumber = new QBValue();
            TermsRef = new QBValue();
            TxnDate = new QBValue();
            DueDate = new QBValue();
        }

        public bool IsCredit { get; private set; }
        public IQBBaseRef VendorRef { get; private set; }
        public IQBStringType Memo { get; private set; }
        public IQBStringType RefNumber { get; private set; }
        public IQBBaseRef TermsRef { get; private set; }
        public IQBDateType TxnDate { get; private set; }
        public IQBDateType DueDate { get; private set; }

        public IORItemLineAddList ORItemLineAddList {
            get { return ItemLines; }
        }

        public IExpenseLineAddList ExpenseLineAddList {
            get { return ExpenseLines; }
        }
    }

    // An item line, which is its own ItemLineAdd, or an expense line.
    public class LineAdd : IORItemLineAdd, IItemLineAdd, IExpenseLineAdd {
        public LineAdd() {
            Desc = new QBValue();
            Quantity = new QBValue();
            Cost = new QBValue();
            Amount = new QBValue();
            AccountRef = new QBValue();
            ClassRef = new QBValue();
        }

        public IItemLineAdd ItemLineAdd {
            get { return this; }
        }

        public IQBStringType Desc { get; private set; }
        public IQBQuanType Quantity { get; private set; }
        public IQBPriceType Cost { get; private set; }
        public IQBAmountType Amount { get; private set; }
        public IQBBaseRef AccountRef { get; private set; }
        public IQBBaseRef ClassRef { get; private set; }
    }
}
