namespace Ralvira
{
  //============================================
  // The format of the bodies sent to and read from the service.
  public enum OperationDataFormat
  {
    Json
  }
}
