// Stand-in for QuickBooks' COM SDK QBFC13Lib: the queries and what they return, declared with the
// members the program calls.
namespace QBFC13Lib {
    public interface IVendorQuery : IQBBase {
        IORVendorListQuery ORVendorListQuery { get; }
    }

    public interface IORVendorListQuery {
        IVendorListFilter VendorListFilter { get; }
    }

    public interface IVendorListFilter {
        IQBENActiveStatusType ActiveStatus { get; }
    }

    public interface IORAccountListQuery {
        IAccountListFilter AccountListFilter { get; }
    }

    public interface ITermsQuery : IQBBase {
        IORListQuery ORListQuery { get; }
    }

    public interface IORListQuery {
        IListFilter ListFilter { get; }
    }

    public interface IListFilter {
        IQBENActiveStatusType ActiveStatus { get; }
    }

    /// <summary>
    /// Declared empty here, unlike QBFC13Lib, whose class query offers ORListQuery filters.
    /// </summary>
    public interface IClassQuery : IQBBase {
    }

    public interface IVendorRetList : IQBBase {
        int Count { get; }
        IVendorRet GetAt(int index);
    }

    public interface IVendorRet : IQBBase {
        IQBBoolType IsActive { get; }
        IQBIDType ListID { get; }
        IQBStringType Name { get; }
        IQBStringType FirstName { get; }
        IQBStringType MiddleName { get; }
        IQBStringType LastName { get; }
        IQBStringType Phone { get; }
        IQBStringType Email { get; }
        IQBStringType Fax { get; }
        IQBStringType NameOnCheck { get; }
        IQBBaseRef TermsRef { get; }
    }

    public interface IORTermsRetList : IQBBase {
        int Count { get; }
        IORTermsRet GetAt(int index);
    }

    public interface IORTermsRet : IQBBase {
        IStandardTermsRet StandardTermsRet { get; }
        IDateDrivenTermsRet DateDrivenTermsRet { get; }
    }

    public interface IStandardTermsRet : IQBBase {
        IQBStringType Name { get; }
        IQBIntType StdDueDays { get; }
        IQBIntType StdDiscountDays { get; }
        IQBPercentType DiscountPct { get; }
    }

    public interface IDateDrivenTermsRet : IQBBase {
        IQBStringType Name { get; }
        IQBPercentType DiscountPct { get; }
        IQBIntType DiscountDayOfMonth { get; }
        IQBIntType DayOfMonthDue { get; }
    }

    public interface IClassRetList : IQBBase {
        int Count { get; }
        IClassRet GetAt(int index);
    }

    public interface IClassRet : IQBBase {
        IQBStringType FullName { get; }
    }

    public interface IBillPaymentCheckRetList : IQBBase {
        int Count { get; }
        IBillPaymentCheckRet GetAt(int index);
    }

    public interface IBillPaymentCheckRet : IQBBase {
        IQBBaseRef BankAccountRef { get; }
        IQBStringType RefNumber { get; }
    }

    /// <summary>
    /// These three are empty here; in QBFC13Lib they carry the applied transaction's fields, the
    /// transaction query's filters and the check's print choice.
    /// </summary>
    public interface IAppliedToTxnRet : IQBBase {
    }

    public interface IORTxnQuery : IQBBase {
    }

    public interface IORCheckPrint : IQBBase {
    }
}
