using System;
using System.Runtime.Serialization;

namespace Ralvira
{
  //============================================
  public class RalviraLoginException : RalviraException
  {
    //======================================
    public RalviraLoginException() { }

    //======================================
    public RalviraLoginException(string message) : base(message) { }

    //======================================
    public RalviraLoginException(string message, Exception inner) : base(message, inner) { }

    //======================================
    protected RalviraLoginException(
      SerializationInfo info,
      StreamingContext context) : base(info, context) { }
  }
}
