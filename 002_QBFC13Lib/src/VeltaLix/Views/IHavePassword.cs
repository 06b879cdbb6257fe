/*
 * Exposes a password as a SecureString to the code that holds the implementing view.
 */
using System.Security;

namespace VeltaLix.Views
{
    public interface IHavePassword
    {
        SecureString Password { get; }
    }
}
