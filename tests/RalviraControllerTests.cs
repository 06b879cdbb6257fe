using System.Collections.Generic;
using System.Linq;
using Ralvira;
using Ralvira.Data;
using VeltaLix.Models;
using Xunit;

namespace VeltaLix.Tests
{
    public class RalviraControllerTests : System.IDisposable
    {
        private readonly StandIn _service = new StandIn();

        public void Dispose()
        {
            _service.Dispose();
        }

        /// <summary>
        /// Signs in with no company named and the password the seed accepts. The switch test shows
        /// that ann then lands in the company whose only invoice to sync is A-1.
        /// </summary>
        private RalviraSDKController SignedIn(string email)
        {
            var controller = _service.PointAt(new RalviraSDKController());
            controller.ConnectToRalvira(email, "", "right", false);
            return controller;
        }

        [Fact]
        public void SignInListsTheAccountsAndARefusedSignInThrowsLoginException()
        {
            var accounts = SignedIn("ann@example.com").ListAccounts();
            Assert.Equal(new[] { 11, 12, 13 }, accounts.Select(a => a.AccountID));
            Assert.Equal(new[] { ContactType.Bookkeeper, ContactType.Accountant, ContactType.Approver }, accounts.Select(a => a.ContactType).ToArray());

            var refused = _service.PointAt(new RalviraSDKController());
            // The service's 401 message reaches the caller unchanged as the exception message.
            var ex = Assert.Throws<RalviraLoginException>(() => refused.ConnectToRalvira("ann@example.com", "", "wrong", false));
            Assert.Equal("Invalid email or password.", ex.Message);
        }

        [Fact]
        public void SignInToANamedCompanyActsOnThatCompany()
        {
            var controller = _service.PointAt(new RalviraSDKController());
            controller.ConnectToRalvira("ann@example.com", "Globex", "right", false);
            Assert.Equal("G-1", controller.SyncAPInvoices().Single().InvoiceNumber);
        }

        [Fact]
        public void SwitchAccountTakesAnIdAndChangesTheInvoicesToSync()
        {
            var controller = SignedIn("ann@example.com");
            Assert.Equal("A-1", controller.SyncAPInvoices().Single().InvoiceNumber);

            // Account 12 belongs to Globex, so after the switch the list to sync is the same G-1
            // that a named sign-in to Globex gives.
            controller.SwitchAccount(12);
            Assert.Equal("G-1", controller.SyncAPInvoices().Single().InvoiceNumber);

            // An id that is not one of the user's accounts is a plain service error.
            Assert.Throws<RalviraException>(() => controller.SwitchAccount(1));
        }

        [Fact]
        public void ASyncRoundStoresTheListsAndClearsTheSyncedInvoices()
        {
            var controller = SignedIn("bob@example.com");
            controller.AddVendor(new Vendor { VendorNumber = "V1", CompanyName = "Acme Supply" });
            controller.AddVendor(new Vendor { VendorNumber = "V1", CompanyName = "Acme Supply Ltd" });
            controller.AddGLCode(new GLCode { FriendlyName = "Travel", FullGLCode = "6400" });
            controller.AddTerm(new InvoiceTerm { Description = "Net 45", DueDateDays = 45, DueTypeID = 1 });
            controller.AddGLCLass(new GLClass { Name = "Admin" });

            // Pages are 1-based and skip (page - 1) * pageSize codes. The three seeded codes fill
            // page 1 of size 3, and the new Travel code, 6400, is alone on page 2.
            Assert.Equal(new[] { "Rent", "Utilities:Electric", "Supplies" }, controller.GetAllGLCodes(1, 3).Select(g => g.FriendlyName));
            Assert.Equal("6400", controller.GetAllGLCodes(2, 3).Single().FullGLCode);
            Assert.Equal(45, controller.GetInvoiceTermOptions().Single(t => t.Description == "Net 45").DueDateDays);

            // Clearing id 3 moves that invoice from the approved list to the synced one, which
            // leaves only U-2 to sync.
            controller.ClearSyncAPInvoices(new List<int> { 3 });
            Assert.Equal("U-2", controller.SyncAPInvoices().Single().InvoiceNumber);
        }

        [Fact]
        public void ATokenFromTheEnvironmentIsUsedWithoutSigningInAndAnUnknownOneHasExpired()
        {
            // Token is static and shared by every instance, so the test sets it before building
            // each controller that reads it.
            EnvironmentController.Token = null;
            var signedIn = _service.PointAt(new EnvironmentController());
            signedIn.ConnectToRalvira("bob@example.com", "", "right", false);

            // This second controller never signs in. It reuses the first one's session token, and
            // the service answers with bob's single account, 21.
            EnvironmentController.Token = signedIn.CurrentToken;
            Assert.Equal(21, _service.PointAt(new EnvironmentController()).ListAccounts().Single().AccountID);

            EnvironmentController.Token = "stale";
            Assert.Throws<RalviraSessionExpiredException>(() => _service.PointAt(new EnvironmentController()).ListAccounts());
        }

        [Fact]
        public void AServiceThatCannotBeReachedIsARalviraException()
        {
            var controller = _service.PointAt(new RalviraSDKController());
            // Stopping the listener before connecting makes the request fail in transport. That
            // failure must also surface as a RalviraException.
            _service.Dispose();
            Assert.Throws<RalviraException>(() => controller.ConnectToRalvira("ann@example.com", "", "right", false));
        }

        /// <summary>
        /// The program's controller, whose environment keeps the session token given in Token.
        /// </summary>
        private class EnvironmentController : RalviraSDKController
        {
            public static string Token;

            public string CurrentToken
            {
                // Lets a test read the session token that sign-in obtained, so it can hand that
                // token to another controller.
                get { return AccessToken; }
            }

            protected override string DetermineAccessTokenFromEnvironment()
            {
                return Token;
            }
        }
    }
}
