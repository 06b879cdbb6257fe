// Stand-in for QBFC13Lib's Ret objects: what a query returns, as plain classes that the company
// file is read into and that callers can build. A record without IsActive counts as active.
namespace QBFC13Lib {
    /// <summary>
    /// Unlike QBFC's Ret interfaces, whose members only read what QuickBooks returned, these
    /// classes have public setters, so a test can build a record by hand.
    /// </summary>
    public class VendorRet : IVendorRet {
        public IQBBoolType IsActive { get; set; }
        public IQBIDType ListID { get; set; }
        public IQBStringType Name { get; set; }
        public IQBStringType FirstName { get; set; }
        public IQBStringType MiddleName { get; set; }
        public IQBStringType LastName { get; set; }
        public IQBStringType Phone { get; set; }
        public IQBStringType Email { get; set; }
        public IQBStringType Fax { get; set; }
        public IQBStringType NameOnCheck { get; set; }
        public IQBBaseRef TermsRef { get; set; }
    }

    public class AccountRet : IAccountRet {
        public IQBIDType ListID { get; set; }
        public IQBStringType Name { get; set; }
        public IQBBaseRef ParentRef { get; set; }
        public IQBStringType AccountNumber { get; set; }
        public ENAccountType AccountType { get; set; }
        public IQBBoolType IsActive { get; set; }
    }

    public class TermsRet : IORTermsRet {
        public IStandardTermsRet StandardTermsRet { get; set; }
        public IDateDrivenTermsRet DateDrivenTermsRet { get; set; }
    }

    public class StandardTermsRet : IStandardTermsRet {
        public IQBStringType Name { get; set; }
        public IQBIntType StdDueDays { get; set; }
        public IQBIntType StdDiscountDays { get; set; }
        public IQBPercentType DiscountPct { get; set; }
        public IQBBoolType IsActive { get; set; }
    }

    public class DateDrivenTermsRet : IDateDrivenTermsRet {
        public IQBStringType Name { get; set; }
        public IQBPercentType DiscountPct { get; set; }
        public IQBIntType DiscountDayOfMonth { get; set; }
        public IQBIntType DayOfMonthDue { get; set; }
        public IQBBoolType IsActive { get; set; }
    }

    public class ClassRet : IClassRet {
        public IQBStringType FullName { get; set; }
        public IQBBoolType IsActive { get; set; }
    }

    public class BillPaymentCheckRet : IBillPaymentCheckRet {
        public IQBBaseRef BankAccountRef { get; set; }
        public IQBStringType RefNumber { get; set; }
    }
}
