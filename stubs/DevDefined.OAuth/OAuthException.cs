// Stand-in for DevDefined.OAuth's DevDefined.OAuth.Framework.OAuthException, the error of an OAuth
// exchange, which VeltaLix's sign-in catches.
using System;

namespace DevDefined.OAuth.Framework
{
    public class OAuthException : Exception
    {
    }
}
