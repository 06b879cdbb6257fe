using System;
using System.Runtime.Serialization;

namespace Ralvira
{
  //============================================
  public class RalviraSessionExpiredException : RalviraException
  {
    //======================================
    public RalviraSessionExpiredException() { }

    //======================================
    public RalviraSessionExpiredException(string message) : base(message) { }

    //======================================
    public RalviraSessionExpiredException(string message, Exception inner) : base(message, inner) { }

    //======================================
    protected RalviraSessionExpiredException(
      SerializationInfo info,
      StreamingContext context) : base(info, context) { }
  }
}
