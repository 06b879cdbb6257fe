using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvira
{
  //============================================
  public static class Utils
  {
    //======================================
    // Joins the base URL and the resource path with one '/', then appends the query pairs
    // URL-encoded when there are any.
    public static string BuildRequestUrl(string baseUrl, string resourcePath, IDictionary<string, string> query)
    {
      string url = (baseUrl ?? string.Empty).TrimEnd('/') + "/" + (resourcePath ?? string.Empty).TrimStart('/');
      if (query == null || query.Count == 0)
        return url;
      return url + "?" + string.Join("&", query.Select(pair => Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value ?? string.Empty)));
    }
  }
}
