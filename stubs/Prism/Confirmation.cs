// Stand-in for Prism's Prism.Interactivity.InteractionRequest.Confirmation, the base of a
// notification that the user confirms; nothing of it is called.
namespace Prism.Interactivity.InteractionRequest
{
    public class Confirmation
    {
    }
}
