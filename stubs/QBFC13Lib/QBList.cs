// Stand-in for QBFC13Lib's lists: one list serves every Ret list, line list, account type list
// and response list that the program reads or appends to. Indexes run from 0 to Count - 1.
using System.Collections.Generic;

namespace QBFC13Lib {
    public class QBList : List<object>, IVendorRetList, IAccountRetList, IORTermsRetList, IClassRetList,
        IBillPaymentCheckRetList, IResponseList, IENAccountTypeList, IORItemLineAddList, IExpenseLineAddList {
        IVendorRet IVendorRetList.GetAt(int index) {
            return (IVendorRet)this[index];
        }

        IAccountRet IAccountRetList.GetAt(int index) {
            return (IAccountRet)this[index];
        }

        IORTermsRet IORTermsRetList.GetAt(int index) {
            return (IORTermsRet)this[index];
        }

        IClassRet IClassRetList.GetAt(int index) {
            return (IClassRet)this[index];
        }

        IBillPaymentCheckRet IBillPaymentCheckRetList.GetAt(int index) {
            return (IBillPaymentCheckRet)this[index];
        }

        IResponse IResponseList.GetAt(int index) {
            return (IResponse)this[index];
        }

        void IENAccountTypeList.Add(ENAccountType value) {
            Add(value);
        }

        IORItemLineAdd IORItemLineAddList.Append() {
            var line = new LineAdd();
            Add(line);
            return line;
        }

        IExpenseLineAdd IExpenseLineAddList.Append() {
            var line = new LineAdd();
            Add(line);
            return line;
        }
    }
}
