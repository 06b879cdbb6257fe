using System;
using System.Configuration;

namespace Ralvira
{
  //============================================
  public class RalviraApiSettings : IEquatable<RalviraApiSettings>
  {
    // Event raised when a setting property changes
    public delegate void RalviraApiSettingsChangedHandler(RalviraApiSettingsChangedEventArgs args);
    public event RalviraApiSettingsChangedHandler OnChanged;

    #region Backing Variables

    // Variables to track data change
    private bool _isDirty = false;

    // Variables
    private OperationDataFormat _dataFormat = OperationDataFormat.Json;
    private RalviraEnvironment _environment = RalviraEnvironment.Staging;

    private string _apiKey = null;
    private string _secretKey = null;

    private bool _consumerIsTrusted = false;

    private string _authorizationCallbackUrl = null;
    private string _baseApiServiceUrl = null;
    private string _baseOAuthServiceUrl = null;

    private string _accessTokenUriResourcePath = null;
    private string _accessTokenUrl = null;

    private string _authorizeUriResourcePath = null;
    private string _authorizeUrl = null;

    private string _requestTokenUriResourcePath = null;
    private string _requestTokenUrl = null;

    private string _proxyServerUrl = null;
    private int _proxyServerPort = 80;

    private int _apiTimeout = 10000;
    #endregion

    #region Properties
    //======================================
    public virtual bool IsDirty { get { return _isDirty; } }

    //======================================
    public virtual OperationDataFormat DataFormat
    {
      get { return _dataFormat; }
      set { _dataFormat = value; }
    }

    //======================================
    public RalviraEnvironment Environment
    {
      get { return _environment; }
      set
      {
        if (_environment != value)
        {
          _environment = value;
          // The cached URLs were built for the previous environment's host.
          _baseApiServiceUrl = _baseOAuthServiceUrl = _accessTokenUrl = _authorizeUrl = _requestTokenUrl = null;
        }
      }
    }

    //======================================
    public virtual string ApiKey
    {
      get { return _apiKey; }
      set
      {
        if (!string.Equals(_apiKey, value))
        {
          _apiKey = value;
          _isDirty = true;
          FireChangedEvent("ApiKey", value);
        }
      }
    }

    //======================================
    public virtual string SecretKey
    {
      get { return _secretKey; }
      set
      {
        if (!string.Equals(_secretKey, value))
        {
          _secretKey = value;
          _isDirty = true;
          FireChangedEvent("SecretKey", value);
        }
      }
    }

    //======================================
    public virtual bool ConsumerIsTrusted
    {
      get { return _consumerIsTrusted; }
      set
      {
        if (_consumerIsTrusted != value)
        {
          _consumerIsTrusted = value;
          _isDirty = true;
          FireChangedEvent("ConsumerIsTrusted", value);
        }
      }
    }
   
    //======================================
    public virtual string AuthorizationCallbackUrl
    {
      get
      {
        if (_authorizationCallbackUrl == null) 
        {
          _authorizationCallbackUrl = (ConfigurationManager.AppSettings["AuthorizationCallbackUrl"] ?? string.Empty).Trim('/',' ').ToLower();
        }
        return _authorizationCallbackUrl;
      }
      set
      {
        if (!string.Equals(_authorizationCallbackUrl, value))
        {
          _authorizationCallbackUrl = value;
          _isDirty = true;
          FireChangedEvent("AuthorizationCallbackUrl", value);
        }
      }
    }

    //======================================
    public virtual string BaseApiServiceUrl
    {
      get
      {
        if (_baseApiServiceUrl == null)
        {
          switch (Environment)
          {
            case RalviraEnvironment.Live:
              _baseApiServiceUrl = "https://api.ralvira.com/services";
              break;
            case RalviraEnvironment.Development:
              _baseApiServiceUrl = "https://development.example/services";
              break;
            case RalviraEnvironment.Custom:
              _baseApiServiceUrl = (ConfigurationManager.AppSettings["BaseApiServiceUrl"] ?? string.Empty).Trim('/', ' ').ToLower();
              break;
            default:
              _baseApiServiceUrl = "https://staging.ralvira.com/services";
              break;
          }
        }
        return _baseApiServiceUrl;
      }
      set
      {
        if (Environment == RalviraEnvironment.Custom && !string.Equals(_baseApiServiceUrl, value))
        {
          _baseApiServiceUrl = value;
        } 
      }
    }

    //======================================
    public virtual string BaseOAuthServiceUrl
    {
      get
      {
        if (_baseOAuthServiceUrl == null)
        {
          _baseOAuthServiceUrl = BaseApiServiceUrl.Trim('/', ' ') + "/oauth";
        }
        return _baseOAuthServiceUrl;
      }
      set
      {
        if (Environment == RalviraEnvironment.Custom && !string.Equals(_baseOAuthServiceUrl, value))
        {
          _baseOAuthServiceUrl = value;
          _accessTokenUrl = _authorizeUrl = _requestTokenUrl = null;
          _isDirty = true;
          FireChangedEvent("BaseOAuthServiceUrl", value);
        }
      }
    }

    //======================================
    public virtual string AccessTokenUriResourcePath
    {
      get
      {
        if (_accessTokenUriResourcePath == null)
        {
          string setting = ConfigurationManager.AppSettings["AccessTokenUriResourcePath"];
          if (String.IsNullOrWhiteSpace(setting))
            setting = Ralvira.Settings.Default.AccessTokenUriResourcePath;
          _accessTokenUriResourcePath = (setting ?? string.Empty).Trim('/', ' ').ToLower();
        }
        return _accessTokenUriResourcePath;
      }
      set
      {
        if (!string.Equals(_accessTokenUriResourcePath, value))
        {
          _accessTokenUriResourcePath = (value ?? string.Empty).Trim('/', ' ').ToLower();
          _accessTokenUrl = null;
          _isDirty = true;
          FireChangedEvent("AccessTokenUriResourcePath", value);
        }
      }
    }

    //======================================
    public virtual string AccessTokenUrl
    {
      get
      {
        if (_accessTokenUrl == null)
        {
         _accessTokenUrl =  Utils.BuildRequestUrl(BaseOAuthServiceUrl, AccessTokenUriResourcePath, null);
        }
        return _accessTokenUrl;
      }
    }

    //======================================
    public virtual string AuthorizeUriResourcePath
    {
      get
      {
        if (_authorizeUriResourcePath == null)
        {
          string setting = ConfigurationManager.AppSettings["AuthorizeUriResourcePath"];
          if (String.IsNullOrWhiteSpace(setting))
            setting = Ralvira.Settings.Default.AuthorizeUriResourcePath;
          _authorizeUriResourcePath = (setting ?? string.Empty).Trim('/', ' ').ToLower();
        }
        return _authorizeUriResourcePath;
      }
      set
      {
        if (!string.Equals(_authorizeUriResourcePath, value))
        {
          _authorizeUriResourcePath = (value ?? string.Empty).Trim('/', ' ').ToLower();
          _authorizeUrl = null;
          _isDirty = true;
          FireChangedEvent("AuthorizeUriResourcePath", value);
        }
      }
    }

    //======================================
    public virtual string AuthorizeUrl
    {
      get
      {
        if (_authorizeUrl == null)
        {
          _authorizeUrl = Utils.BuildRequestUrl(BaseOAuthServiceUrl, AuthorizeUriResourcePath, null);
        }
        return _authorizeUrl;
      }
    }

    //======================================
    public virtual string RequestTokenUriResourcePath
    {
      get
      {
        if (_requestTokenUriResourcePath == null)
        {
          string setting = ConfigurationManager.AppSettings["RequestTokenUriResourcePath"];
          if (String.IsNullOrWhiteSpace(setting))
            setting = Ralvira.Settings.Default.RequestTokenUriResourcePath;
          _requestTokenUriResourcePath = (setting ?? string.Empty).Trim('/', ' ').ToLower();
        }
        return _requestTokenUriResourcePath;
      }
      set
      {
        if (!string.Equals(_requestTokenUriResourcePath, value))
        {
          _requestTokenUriResourcePath = (value ?? string.Empty).Trim('/', ' ').ToLower();
          _requestTokenUrl = null;
          _isDirty = true;
          FireChangedEvent("RequestTokenUriResourcePath", value);
        }
      }
    }

    //======================================
    public virtual string RequestTokenUrl
    {
      get
      {
        if (_requestTokenUrl == null)
        {
          _requestTokenUrl = Utils.BuildRequestUrl(BaseOAuthServiceUrl, RequestTokenUriResourcePath, null);
        }
        return _requestTokenUrl;
      }
    }



    //======================================
    public virtual string ProxyServerUrl
    {
      get { return _proxyServerUrl; }  
      set { _proxyServerUrl = value; }
    }

    //======================================
    public virtual int ProxyServerPort
    {
      get { return _proxyServerPort; }
      set { _proxyServerPort = value; }
    }

    //======================================
    public virtual int ApiTimeout
    {
      get { return _apiTimeout; }
      set { _apiTimeout = value; }
    }
    #endregion

    //======================================
    public RalviraApiSettings()
    {
    }

    //======================================
    public RalviraApiSettings(string apiKey, string secretKey)
    {
      _apiKey = apiKey;
      _secretKey = secretKey;
    }

    //======================================
    public RalviraApiSettings(string apiKey, string secretKey, string baseOAuthServiceUrl)
    {
      _apiKey = apiKey;
      _secretKey = secretKey;
      _baseOAuthServiceUrl = baseOAuthServiceUrl;
    }

    //======================================
    public virtual bool Equals(RalviraApiSettings other)
    {
      if (other == null) return false;
      if (DataFormat != other.DataFormat) return false;
      if (!string.Equals(ApiKey, other.ApiKey)) return false;
      if (!string.Equals(SecretKey, other.SecretKey)) return false;
      if (ConsumerIsTrusted != other.ConsumerIsTrusted) return false;
      if (!string.Equals(AuthorizationCallbackUrl, other.AuthorizationCallbackUrl)) return false;
      if (!string.Equals(BaseApiServiceUrl, other.BaseApiServiceUrl)) return false;
      if (!string.Equals(BaseOAuthServiceUrl, other.BaseOAuthServiceUrl)) return false;
      if (!string.Equals(AccessTokenUriResourcePath, other.AccessTokenUriResourcePath)) return false;
      if (!string.Equals(AccessTokenUrl, other.AccessTokenUrl)) return false;
      if (!string.Equals(AuthorizeUriResourcePath, other.AuthorizeUriResourcePath)) return false;
      if (!string.Equals(AuthorizeUrl, other.AuthorizeUrl)) return false;
      if (!string.Equals(RequestTokenUriResourcePath, other.RequestTokenUriResourcePath)) return false;
      if (!string.Equals(RequestTokenUrl, other.RequestTokenUrl)) return false;
      if (!string.Equals(ProxyServerUrl, other.ProxyServerUrl)) return false;
      if (ProxyServerPort != other.ProxyServerPort) return false;
      if (ApiTimeout != other.ApiTimeout) return false;
      return true;
    }

    //======================================
    protected virtual void FireChangedEvent(string settingName, object settingValue)
    {
      if (OnChanged != null)
        OnChanged(new RalviraApiSettingsChangedEventArgs(settingName, settingValue, this));
    }
  }
}
