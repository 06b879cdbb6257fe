// Stand-in for QuickBooks' COM SDK QBFC13Lib, which QuickBooks Desktop installs on Windows: the
// value types and the request set, declared with the members the program calls.
using System;

namespace QBFC13Lib {
    public interface IQBBase {
    }

    public interface IQBStringType {
        string GetValue();
        void SetValue(string value);
    }

    public interface IQBIDType {
        string GetValue();
    }

    public interface IQBBoolType {
        bool GetValue();
    }

    public interface IQBIntType {
        int GetValue();
    }

    public interface IQBPercentType {
        double GetValue();
    }

    public interface IQBAmountType {
        void SetValue(double value);
    }

    public interface IQBQuanType {
        void SetValue(double value);
    }

    public interface IQBPriceType {
        void SetValue(double value);
    }

    public interface IQBDateType {
        void SetValue(DateTime value);
    }

    public interface IQBENActiveStatusType {
        void SetValue(ENActiveStatus value);
    }

    public interface IENAccountTypeList {
        void Add(ENAccountType value);
    }

    public interface IQBBaseRef {
        IQBStringType FullName { get; }
    }

    /// <summary>
    /// The real IMsgSetRequest declares many more Append methods and other members; only these six
    /// are declared here.
    /// </summary>
    public interface IMsgSetRequest {
        IAttributesRqSet Attributes { get; }
        IVendorQuery AppendVendorQueryRq();
        IAccountQuery AppendAccountQueryRq();
        ITermsQuery AppendTermsQueryRq();
        IClassQuery AppendClassQueryRq();
        IBillAdd AppendBillAddRq();
        IVendorCreditAdd AppendVendorCreditAddRq();
    }

    public interface IMsgSetResponse {
        IResponseList ResponseList { get; }
        string ToXMLString();
    }

    public interface IResponseList {
        IResponse GetAt(int index);
    }

    public interface IResponse {
        int StatusCode { get; }
        string StatusMessage { get; }
        IQBBase Detail { get; }
    }
}
