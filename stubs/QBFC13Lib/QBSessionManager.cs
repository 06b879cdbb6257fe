// Stand-in for QBFC13Lib's QBSessionManager, which talks to a running QuickBooks Desktop. It keeps
// one company in memory, loaded at BeginSession from the JSON file that the environment variable
// QBFC_COMPANY_FILE names (empty when none is named), and answers each request of a set from it:
// list queries from its records, and bill or vendor credit adds recorded when every name they
// use is in the company.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace QBFC13Lib {
    public class QBSessionManager {
        private const int NotFoundStatus = 3000;
        private bool _connectionOpen;
        private Company _company;

        /// <summary>
        /// The country and version arguments are ignored here; QBFC13Lib uses them to pick the
        /// qbXML version of the request.
        /// </summary>
        public IMsgSetRequest CreateMsgSetRequest(string country, short majorVersion, short minorVersion) {
            return new MsgSetRequest();
        }

        /// <summary>
        /// No QuickBooks is contacted and the arguments are ignored; QBFC13Lib's OpenConnection2
        /// connects to a running QuickBooks and throws when it cannot.
        /// </summary>
        public void OpenConnection2(string appID, string appName, ENConnectionType connectionType) {
            _connectionOpen = true;
        }

        /// <summary>
        /// qbFile and openMode are ignored here, whereas QBFC13Lib opens that company file, or the
        /// one open in QuickBooks when qbFile is empty.
        /// </summary>
        public void BeginSession(string qbFile, ENOpenMode openMode) {
            if (!_connectionOpen) {
                throw new InvalidOperationException("BeginSession needs an open connection: call OpenConnection2 first.");
            }
            string path = Environment.GetEnvironmentVariable("QBFC_COMPANY_FILE");
            _company = string.IsNullOrEmpty(path)
                ? new Company()
                : JsonConvert.DeserializeObject<Company>(File.ReadAllText(path), new QBValueConverter());
        }

        public IMsgSetResponse DoRequests(IMsgSetRequest request) {
            if (_company == null) {
                throw new InvalidOperationException("DoRequests needs an open session: call OpenConnection2 and BeginSession first.");
            }
            var response = new MsgSetResponse();
            foreach (object rq in ((MsgSetRequest)request).Requests) {
                var add = rq as TxnAdd;
                response.Responses.Add(add != null ? Record(add) : Query((ListQuery)rq));
            }
            return response;
        }

        /// <summary>
        /// Adds recorded in the session live only in memory and are dropped here, whereas
        /// QuickBooks saves them to the company file.
        /// </summary>
        public void EndSession() {
            _company = null;
        }

        public void CloseConnection() {
            _company = null;
            _connectionOpen = false;
        }

        private Response Query(ListQuery query) {
            var found = new QBList();
            switch (query.Kind) {
                case ListKind.Vendor:
                    found.AddRange(_company.Vendors.Where(v => query.Matches(v.IsActive)));
                    break;
                case ListKind.Account:
                    found.AddRange(_company.Accounts.Where(a => query.Matches(a.IsActive) && query.Matches(a.AccountType)));
                    break;
                case ListKind.Terms:
                    found.AddRange(_company.StandardTerms.Where(t => query.Matches(t.IsActive)).Select(t => new TermsRet { StandardTermsRet = t }));
                    found.AddRange(_company.DateDrivenTerms.Where(t => query.Matches(t.IsActive)).Select(t => new TermsRet { DateDrivenTermsRet = t }));
                    break;
                case ListKind.Class:
                    found.AddRange(_company.Classes.Where(c => query.Matches(c.IsActive)));
                    break;
            }
            // Status 0 is given even when nothing matches, unlike QuickBooks, which answers status
            // 1 when a query finds no matching object.
            return new Response(0, "Status OK", found);
        }

        // Records the bill or credit when its vendor, terms and every account and class of its
        // expense lines are in the company; otherwise names what is missing.
        private Response Record(TxnAdd add) {
            var missing = new List<string>();
            string vendor = NameIn(add.VendorRef);
            if (!_company.Vendors.Any(v => v.Name.GetValue() == vendor)) {
                missing.Add("vendor \"" + vendor + "\"");
            }
            string terms = NameIn(add.TermsRef);
            if (terms != null && !_company.StandardTerms.Any(t => t.Name.GetValue() == terms)
                && !_company.DateDrivenTerms.Any(t => t.Name.GetValue() == terms)) {
                missing.Add("terms \"" + terms + "\"");
            }
            foreach (LineAdd line in add.ExpenseLines) {
                string account = NameIn(line.AccountRef);
                if (!_company.Accounts.Any(a => FullName(a) == account)) {
                    missing.Add("account \"" + account + "\"");
                }
                string className = NameIn(line.ClassRef);
                if (className != null && !_company.Classes.Any(c => c.FullName.GetValue() == className)) {
                    missing.Add("class \"" + className + "\"");
                }
            }
            if (missing.Count > 0) {
                return new Response(NotFoundStatus, "Not found in the company: " + string.Join(", ", missing), null);
            }
            _company.Transactions.Add(add);
            return new Response(0, "Status OK", add);
        }

        private static string NameIn(IQBBaseRef reference) {
            string name = reference.FullName.GetValue();
            return string.IsNullOrEmpty(name) ? null : name;
        }

        private static string FullName(AccountRet account) {
            return (account.ParentRef != null ? account.ParentRef.FullName.GetValue() + ":" : "") + account.Name.GetValue();
        }

        private class Company {
            public List<VendorRet> Vendors = new List<VendorRet>();
            public List<AccountRet> Accounts = new List<AccountRet>();
            public List<StandardTermsRet> StandardTerms = new List<StandardTermsRet>();
            public List<DateDrivenTermsRet> DateDrivenTerms = new List<DateDrivenTermsRet>();
            public List<ClassRet> Classes = new List<ClassRet>();
            [JsonIgnore]
            public List<TxnAdd> Transactions = new List<TxnAdd>();
        }

        private class Response : IResponse {
            public Response(int statusCode, string statusMessage, IQBBase detail) {
                StatusCode = statusCode;
                StatusMessage = statusMessage;
                Detail = detail;
            }

            public int StatusCode { get; private set; }
            public string StatusMessage { get; private set; }
            public IQBBase Detail { get; private set; }
        }

        private class MsgSetResponse : IMsgSetResponse {
            public readonly QBList Responses = new QBList();

            public IResponseList ResponseList {
                get { return Responses; }
            }

            public string ToXMLString() {
                return new XElement("QBXMLMsgsRs", Responses.Cast<Response>().Select(r => new XElement("Response",
                    new XAttribute("statusCode", r.StatusCode),
                    new XAttribute("statusMessage", r.StatusMessage),
                    new XAttribute("detail", r.Detail == null ? "" : r.Detail.GetType().Name)))).ToString();
            }
        }
    }
}
