using System.Collections.Generic;
using QBFC13Lib;
using Ralvira;
using Ralvira.Data;
using VeltaLix.Models;
using VeltaLix.Notifications;
using VeltaLix.ViewModels;
using Xunit;

namespace VeltaLix.Tests
{
    public class RalviraConnectTests : IClassFixture<StandIn>
    {
        public RalviraConnectTests(StandIn service)
        {
            // RalviraController is reached through the class, not an instance, so this setting
            // stays in force for all of this class's tests.
            service.PointAt(RalviraConnect.RalviraController);
        }

        [Fact]
        public void SignInWithTheRightPasswordIsLoggedInAndTheWrongOneThrows()
        {
            // A right password returns true and leaves IsLoggedIn set. A wrong one throws the
            // login exception instead of returning false.
            Assert.True(RalviraConnect.EnsureConnectedToRalvira("ann@example.com", "right"));
            Assert.True(RalviraConnect.IsLoggedIn);

            Assert.Throws<RalviraLoginException>(() => RalviraConnect.EnsureConnectedToRalvira("ann@example.com", "wrong"));
        }
    }

    public class VeltaLixTests
    {
        /// <summary>
        /// A bank account reference whose FullName is null, standing for a check that names no
        /// account.
        /// </summary>
        private class UnnamedAccount : IQBBaseRef
        {
            public IQBStringType FullName { get { return null; } }
        }

        /// <summary>
        /// A null refNumber leaves RefNumber itself null, as for a check written without a number.
        /// </summary>
        private static BillPaymentCheckRet Check(string bankAccount, string refNumber)
        {
            return new BillPaymentCheckRet
            {
                BankAccountRef = new QBValue(bankAccount),
                RefNumber = refNumber == null ? null : new QBValue(refNumber)
            };
        }

        [Fact]
        public void CheckNumbersKeepEachAccountsHighestRankAndGiveTheNextNumber()
        {
            var numbers = new CheckNumbers();
            // The check without an account name carries 9999, yet no named account's next number
            // reflects it.
            numbers.AssignLastCheckNumber(new QBList
            {
                Check("Checking", "CHK0042"), Check("Checking", "CHK0007"), Check("Checking", null),
                new BillPaymentCheckRet { BankAccountRef = new UnnamedAccount(), RefNumber = new QBValue("9999") },
                Check("Savings", null), Check("Payroll", "998"), Check("Payroll", "1005"), Check("Petty", "A")
            });

            // For Checking, CHK0042 outranks CHK0007, and the next number keeps the prefix but
            // drops the zeros, giving CHK43. Savings has no numbered check, so it starts at 1. For
            // Payroll, 1005 outranks 998 by number, though 998 is larger as text, giving 1006. The
            // bare prefix A gives A1.
            Assert.Equal("CHK43", numbers.GetNextCheckNumber("Checking"));
            Assert.Equal("1", numbers.GetNextCheckNumber("Savings"));
            Assert.Equal("1006", numbers.GetNextCheckNumber("Payroll"));
            Assert.Equal("A1", numbers.GetNextCheckNumber("Petty"));
        }

        [Fact]
        public void GlCodesNameSubAccountsByParentAndTakeAMissingNumberAsEmpty()
        {
            // Electric has a parent, so its friendly name becomes Utilities:Electric. Rent has no
            // AccountNumber, so its FullGLCode is an empty string rather than null.
            var codes = SyncViewModel.ExtractGlCodeResponse(new QBList
            {
                new AccountRet { ListID = new QBValue("1"), Name = new QBValue("Electric"), ParentRef = new QBValue("Utilities"), AccountNumber = new QBValue("6100") },
                new AccountRet { ListID = new QBValue("2"), Name = new QBValue("Rent") }
            });

            Assert.Equal("Utilities:Electric", codes[0].FriendlyName);
            Assert.Equal("6100", codes[0].FullGLCode);
            Assert.Equal("1", codes[0].ExternalID);
            Assert.Equal("Rent", codes[1].FriendlyName);
            Assert.Equal("", codes[1].FullGLCode);
        }

        [Fact]
        public void CheckNullAndReturnStringGivesNullForAMissingOrEmptyValue()
        {
            // A null value and an empty string both give null; only text with characters comes
            // back.
            Assert.Null(QBChecker.CheckNullAndReturnString(null));
            Assert.Null(new QBValue("").CheckNullAndReturnString());
            Assert.Equal("Ann", new QBValue("Ann").CheckNullAndReturnString());
        }

        [Fact]
        public void RowModelsReportSelectionAndAddressText()
        {
            var events = new List<string>();
            var invoice = new InvoiceModel(new Invoice { InvoiceNumber = "A-1" });
            invoice.SelectedChanged += (o, e) => events.Add("SelectedChanged");
            invoice.PropertyChanged += (o, e) => events.Add(e.PropertyName);
            // Selecting raises SelectedChanged first, then PropertyChanged for IsSelected.
            invoice.IsSelected = true;
            Assert.Equal(new[] { "SelectedChanged", "IsSelected" }, events);

            // An Address1 of a single space counts as missing, so the message shows Visible until
            // a real street is set and then Collapsed. CityStateZip reads as City, ST Zip.
            var payment = new PaymentWithDetails { vendor = new Vendor { AddressInfo = new Address { Address1 = " ", City = "Austin", State = "TX", Zip = "78701" } } };
            Assert.Equal("Austin, TX 78701", payment.CityStateZip);
            Assert.Equal("Visible", payment.missingAddressMsg);
            payment.vendor.AddressInfo.Address1 = "1 Main St";
            Assert.Equal("Collapsed", payment.missingAddressMsg);
            // With no vendor set, CityStateZip is an empty string, not null or an exception.
            Assert.Equal("", new PaymentWithDetails().CityStateZip);

            // The notification keeps the items as given and starts with nothing selected.
            var notification = new ItemSelectionNotification(new[] { "Acme", "Globex" });
            Assert.Equal(new[] { "Acme", "Globex" }, notification.Items);
            Assert.Null(notification.SelectedItem);
        }
    }
}
