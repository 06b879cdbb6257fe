// Stand-in for the Ralvira web service, a remote server that can't be had here. An HttpListener
// on a loopback URL keeps, in memory and seeded from a JSON file, the trusted consumer, the users
// with their company accounts, and each company's approved invoices, vendors, GL codes, terms and
// classes. It serves the routes that Ralvira.RalviraController calls, answering from that state
// and storing into it. Start: RalviraService.exe URL SEED_FILE, e.g.
// mono RalviraService.exe http://127.0.0.1:8080/services/ seed.json
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Ralvira.Data;

namespace RalviraService
{
  //============================================
  public class RalviraServer : IDisposable
  {
    private readonly HttpListener _listener = new HttpListener();
    private readonly string _basePath;
    private readonly Seed _state;
    private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();

    //======================================
    public RalviraServer(string baseUrl, string seedJson)
    {
      string prefix = baseUrl.TrimEnd('/') + "/";
      _basePath = new Uri(prefix).AbsolutePath;
      _state = JsonConvert.DeserializeObject<Seed>(seedJson);
      _listener.Prefixes.Add(prefix);
    }

    //======================================
    public static void Main(string[] args)
    {
      if (args.Length != 2)
      {
        Console.Error.WriteLine("usage: RalviraService.exe URL SEED_FILE, e.g. http://127.0.0.1:8080/services/ seed.json");
        Environment.Exit(2);
      }
      var server = new RalviraServer(args[0], File.ReadAllText(args[1]));
      server.Start();
      Console.WriteLine("Ralvira service stand-in on " + args[0] + "; Ctrl+C stops it.");
      Thread.Sleep(Timeout.Infinite);
    }

    //======================================
    public void Start()
    {
      _listener.Start();
      new Thread(() =>
      {
        while (true)
        {
          HttpListenerContext context;
          try
          {
            context = _listener.GetContext();
          }
          catch (Exception)
          {
            return; // the listener was closed
          }
          ThreadPool.QueueUserWorkItem(_ => Serve(context));
        }
      }) { IsBackground = true }.Start();
    }

    //======================================
    public void Dispose()
    {
      _listener.Close();
    }

    //======================================
    // Answers one request with JSON; a failure carries its message in the body.
    private void Serve(HttpListenerContext context)
    {
      int status = 200;
      object result;
      try
      {
        string body;
        using (var reader = new StreamReader(context.Request.InputStream))
          body = reader.ReadToEnd();
        lock (_state)
          result = Route(context.Request, body);
      }
      catch (ServiceException ex)
      {
        status = ex.Status;
        result = new { ex.Message };
      }
      catch (Exception ex)
      {
        status = 500;
        result = new { ex.Message };
      }
      byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
      context.Response.StatusCode = status;
      context.Response.ContentType = "application/json";
      context.Response.OutputStream.Write(bytes, 0, bytes.Length);
      context.Response.Close();
    }

    //======================================
    private object Route(HttpListenerRequest request, string body)
    {
      string route = request.HttpMethod + " " + request.Url.AbsolutePath.Substring(_basePath.Length).Trim('/');
      if (route == "POST oauth/access_token")
        return SignIn(JObject.Parse(body));

      Session session;
      string token = (request.Headers["Authorization"] ?? string.Empty).Replace("Bearer ", string.Empty);
      if (!_sessions.TryGetValue(token, out session))
        throw new ServiceException(401, "The session has expired; sign in again.");
      Company company = _state.Companies.First(c => c.Name == session.Account.CompanyName);
      switch (route)
      {
        case "GET accounts":
          return session.User.Accounts;
        case "POST accounts/switch":
          int accountId = (int)JObject.Parse(body)["AccountID"];
          session.Account = session.User.Accounts.FirstOrDefault(a => a.AccountID == accountId)
            ?? throw new ServiceException(404, "No account " + accountId + " for this user.");
          return session.Account;
        case "GET invoices/sync":
          return company.ApprovedInvoices;
        case "POST invoices/sync/clear":
          var invoiceIds = JsonConvert.DeserializeObject<List<int>>(body);
          var synced = company.ApprovedInvoices.Where(i => invoiceIds.Contains(i.InvoiceID)).ToList();
          company.ApprovedInvoices.RemoveAll(synced.Contains);
          company.SyncedInvoices.AddRange(synced);
          return synced.Select(i => i.InvoiceID);
        case "POST vendors":
          var vendor = JsonConvert.DeserializeObject<Vendor>(body);
          int index = company.Vendors.FindIndex(v => v.VendorNumber == vendor.VendorNumber);
          if (index < 0)
            company.Vendors.Add(vendor);
          else
            company.Vendors[index] = vendor;
          return vendor;
        case "GET glcodes":
          int page = int.Parse(request.QueryString["page"]);
          int pageSize = int.Parse(request.QueryString["pageSize"]);
          return company.GLCodes.Skip((page - 1) * pageSize).Take(pageSize);
        case "POST glcodes":
          return Add(company.GLCodes, body);
        case "GET terms":
          return company.Terms;
        case "POST terms":
          return Add(company.Terms, body);
        case "POST glclasses":
          return Add(company.GLClasses, body);
      }
      throw new ServiceException(404, "No route for " + route);
    }

    //======================================
    // Checks the consumer and the user's password, and opens a session in the named company, or
    // in the user's first account when none is named.
    private object SignIn(JObject credentials)
    {
      if ((string)credentials["ConsumerKey"] != _state.ConsumerKey || (string)credentials["ConsumerSecret"] != _state.ConsumerSecret)
        throw new ServiceException(401, "Unknown consumer.");
      var user = _state.Users.FirstOrDefault(u => string.Equals(u.Email, (string)credentials["Email"], StringComparison.OrdinalIgnoreCase)
        && u.Password == (string)credentials["Password"]);
      if (user == null)
        throw new ServiceException(401, "Invalid email or password.");
      string companyName = (string)credentials["CompanyName"];
      var account = user.Accounts.FirstOrDefault(a => companyName == null || a.CompanyName == companyName);
      if (account == null)
        throw new ServiceException(401, "No account for this user in that company.");
      string token = Guid.NewGuid().ToString("N");
      _sessions[token] = new Session { User = user, Account = account };
      return new { AccessToken = token, account.CompanyName };
    }

    //======================================
    private static T Add<T>(List<T> list, string body)
    {
      T item = JsonConvert.DeserializeObject<T>(body);
      list.Add(item);
      return item;
    }

    //======================================
    private class ServiceException : Exception
    {
      public int Status { get; private set; }

      public ServiceException(int status, string message) : base(message)
      {
        Status = status;
      }
    }

    //======================================
    private class Session
    {
      public User User;
      public RalviraLogin Account;
    }

    //======================================
    // The seed file's shape, and the state the service keeps.
    private class Seed
    {
      public string ConsumerKey = null;
      public string ConsumerSecret = null;
      public List<User> Users = new List<User>();
      public List<Company> Companies = new List<Company>();
    }

    //======================================
    private class User
    {
      public string Email = null;
      public string Password = null;
      public List<RalviraLogin> Accounts = new List<RalviraLogin>();
    }

    //======================================
    private class Company
    {
      public string Name = null;
      public List<Invoice> ApprovedInvoices = new List<Invoice>();
      public List<Invoice> SyncedInvoices = new List<Invoice>();
      public List<Vendor> Vendors = new List<Vendor>();
      public List<GLCode> GLCodes = new List<GLCode>();
      public List<InvoiceTerm> Terms = new List<InvoiceTerm>();
      public List<GLClass> GLClasses = new List<GLClass>();
    }
  }
}
