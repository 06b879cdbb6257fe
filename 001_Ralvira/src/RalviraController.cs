using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ralvira.Data;

namespace Ralvira
{
  //============================================
  // Calls the Ralvira web service with JSON bodies for one signed-in user; the URLs are read
  // from ApiSettings at each call.
  public abstract class RalviraController
  {
    //======================================
    public RalviraApiSettings ApiSettings { get; private set; }

    //======================================
    protected string Email { get; private set; }

    //======================================
    protected string CompanyName { get; private set; }

    //======================================
    protected string AccessToken { get; private set; }

    //======================================
    // With useEnvironmentSession the controller starts from the session that the environment
    // keeps, and a token found there is used without signing in.
    protected RalviraController(RalviraApiSettings apiSettings, bool useEnvironmentSession)
    {
      ApiSettings = apiSettings;
      if (useEnvironmentSession)
      {
        Email = DetermineEmailFromEnvironment();
        CompanyName = DetermineCompanyNameFromEnvironment();
        AccessToken = DetermineAccessTokenFromEnvironment();
      }
    }

    //======================================
    protected abstract void PersistSessionWithinEnvironment();

    //======================================
    protected abstract string DetermineEmailFromEnvironment();

    //======================================
    protected abstract string DetermineCompanyNameFromEnvironment();

    //======================================
    protected abstract string DetermineAccessTokenFromEnvironment();

    //======================================
    // Signs in as a trusted consumer, in the named company when one is given; a refused sign-in
    // throws RalviraLoginException.
    public virtual void ConnectToRalvira(string email, string companyName, string password, bool persistSession)
    {
      var credentials = new JObject
      {
        { "ConsumerKey", ApiSettings.ApiKey },
        { "ConsumerSecret", ApiSettings.SecretKey },
        { "Email", email },
        { "Password", password }
      };
      if (!string.IsNullOrEmpty(companyName))
        credentials["CompanyName"] = companyName;
      var session = Send<JObject>("POST", ApiSettings.AccessTokenUrl, credentials, true);
      AccessToken = (string)session["AccessToken"];
      Email = email;
      CompanyName = (string)session["CompanyName"];
      if (persistSession)
        PersistSessionWithinEnvironment();
    }

    //======================================
    public virtual List<RalviraLogin> ListAccounts()
    {
      return Call<List<RalviraLogin>>("GET", "accounts", null, null);
    }

    //======================================
    // Makes the company of the account with this id the one that later calls act on.
    public virtual void SwitchAccount(int accountId)
    {
      CompanyName = Call<RalviraLogin>("POST", "accounts/switch", new { AccountID = accountId }, null).CompanyName;
    }

    //======================================
    // The current company's approved invoices that are not yet synced.
    public virtual List<Invoice> SyncAPInvoices()
    {
      return Call<List<Invoice>>("GET", "invoices/sync", null, null);
    }

    //======================================
    public virtual void ClearSyncAPInvoices(List<int> invoiceIds)
    {
      Call<JToken>("POST", "invoices/sync/clear", invoiceIds, null);
    }

    //======================================
    // Adds the vendor, or updates the one with the same VendorNumber.
    public virtual void AddVendor(Vendor vendor)
    {
      Call<JToken>("POST", "vendors", vendor, null);
    }

    //======================================
    // Pages count from 1.
    public virtual List<GLCode> GetAllGLCodes(int page, int pageSize)
    {
      var query = new Dictionary<string, string> { { "page", page.ToString() }, { "pageSize", pageSize.ToString() } };
      return Call<List<GLCode>>("GET", "glcodes", null, query);
    }

    //======================================
    public virtual void AddGLCode(GLCode glCode)
    {
      Call<JToken>("POST", "glcodes", glCode, null);
    }

    //======================================
    public virtual List<InvoiceTerm> GetInvoiceTermOptions()
    {
      return Call<List<InvoiceTerm>>("GET", "terms", null, null);
    }

    //======================================
    public virtual void AddTerm(InvoiceTerm term)
    {
      Call<JToken>("POST", "terms", term, null);
    }

    //======================================
    public virtual void AddGLCLass(GLClass glClass)
    {
      Call<JToken>("POST", "glclasses", glClass, null);
    }

    //======================================
    private T Call<T>(string method, string resourcePath, object body, IDictionary<string, string> query)
    {
      return Send<T>(method, Utils.BuildRequestUrl(ApiSettings.BaseApiServiceUrl, resourcePath, query), body, false);
    }

    //======================================
    // An unauthorized answer is a refused sign-in, or else an expired session; any other failure
    // is a RalviraException with the service's message.
    private T Send<T>(string method, string url, object body, bool signingIn)
    {
      try
      {
        var request = (HttpWebRequest)WebRequest.Create(url);
        request.Method = method;
        request.Accept = "application/json";
        request.Timeout = ApiSettings.ApiTimeout;
        request.ReadWriteTimeout = ApiSettings.ApiTimeout;
        if (!string.IsNullOrEmpty(ApiSettings.ProxyServerUrl))
          request.Proxy = new WebProxy(new UriBuilder(ApiSettings.ProxyServerUrl) { Port = ApiSettings.ProxyServerPort }.Uri);
        if (!signingIn && AccessToken != null)
          request.Headers[HttpRequestHeader.Authorization] = "Bearer " + AccessToken;
        if (body != null)
        {
          request.ContentType = "application/json";
          using (var writer = new StreamWriter(request.GetRequestStream()))
            writer.Write(JsonConvert.SerializeObject(body));
        }
        using (var response = request.GetResponse())
          return JsonConvert.DeserializeObject<T>(ReadBody(response));
      }
      catch (WebException ex)
      {
        var response = ex.Response as HttpWebResponse;
        if (response == null)
          throw new RalviraException(ex.Message, ex);
        string message = ReadMessage(response);
        if (response.StatusCode != HttpStatusCode.Unauthorized)
          throw new RalviraException(message, ex);
        if (signingIn)
          throw new RalviraLoginException(message, ex);
        throw new RalviraSessionExpiredException(message, ex);
      }
    }

    //======================================
    private static string ReadBody(WebResponse response)
    {
      using (var reader = new StreamReader(response.GetResponseStream()))
        return reader.ReadToEnd();
    }

    //======================================
    // The service's message from an error body, or the status when the body has none.
    private static string ReadMessage(HttpWebResponse response)
    {
      using (response)
      {
        try
        {
          return (string)JObject.Parse(ReadBody(response))["Message"] ?? response.StatusDescription;
        }
        catch (JsonException)
        {
          return response.StatusDescription;
        }
      }
    }
  }
}
