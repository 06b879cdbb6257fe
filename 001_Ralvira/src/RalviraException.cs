using System;
using System.Runtime.Serialization;

namespace Ralvira
{
  //============================================
  public class RalviraException : Exception, ISerializable
  {
    //======================================
    public RalviraException() { }

    //======================================
    public RalviraException(string message) : base(message) { }

    //======================================
    public RalviraException(string message, Exception inner) : base(message, inner) { }

    //======================================
    protected RalviraException(
      SerializationInfo info,
      StreamingContext context) : base(info, context) { }
  }
}
