/*
 * An empty view model: it adds no state or behaviour to ViewModelBase.
 */
using Ralvira.Data;

namespace VeltaLix.ViewModels
{
    public class MenuViewModel : ViewModelBase
    {
        public MenuViewModel()
        {
        }
               
    }
}
