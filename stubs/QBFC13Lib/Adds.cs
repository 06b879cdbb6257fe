// Stand-in for QuickBooks' COM SDK QBFC13Lib: the bill and vendor credit adds, declared with the
// members the program calls.
namespace QBFC13Lib {
    public interface IBillAdd : IQBBase {
        IQBBaseRef VendorRef { get; }
        IQBStringType Memo { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef TermsRef { get; }
        IORItemLineAddList ORItemLineAddList { get; }
        IExpenseLineAddList ExpenseLineAddList { get; }
        IQBDateType TxnDate { get; }
        IQBDateType DueDate { get; }
    }

    public interface IVendorCreditAdd : IQBBase {
        IQBBaseRef VendorRef { get; }
        IQBStringType Memo { get; }
        IQBStringType RefNumber { get; }
        IORItemLineAddList ORItemLineAddList { get; }
        IExpenseLineAddList ExpenseLineAddList { get; }
        IQBDateType TxnDate { get; }
    }

    public interface IORItemLineAddList {
        IORItemLineAdd Append();
    }

    /// <summary>
    /// Unlike QBFC13Lib, where this OR also offers ItemGroupLineAdd for an item group, only the
    /// single item line is declared here.
    /// </summary>
    public interface IORItemLineAdd {
        IItemLineAdd ItemLineAdd { get; }
    }

    public interface IItemLineAdd {
        IQBStringType Desc { get; }
        IQBQuanType Quantity { get; }
        IQBPriceType Cost { get; }
    }

    public interface IExpenseLineAddList {
        IExpenseLineAdd Append();
    }

    public interface IExpenseLineAdd {
        IQBAmountType Amount { get; }
        IQBBaseRef AccountRef { get; }
        IQBBaseRef ClassRef { get; }
    }
}
