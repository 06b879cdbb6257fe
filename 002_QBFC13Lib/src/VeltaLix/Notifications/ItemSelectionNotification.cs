using System.Collections.Generic;
using Prism.Interactivity.InteractionRequest;
using Ralvira.Data;

namespace VeltaLix.Notifications
{
    /// <summary>
    /// A Prism confirmation that carries a list of choices and the one the user picked;
    /// SelectedItem stays null until a choice is made.
    /// </summary>
    public class ItemSelectionNotification : Confirmation
    {
        public ItemSelectionNotification()
        {
            // Create a default list
            Items = new List<string>();
            SelectedItem = null;
        }

        /// <summary>
        /// Constructor that accepts a list of items
        /// </summary>
        /// <param name="items"></param>
        public ItemSelectionNotification(IEnumerable<string> items) : this()
        {
            // Items are copied one by one into the list made by the default constructor, so a null
            // sequence throws here.
            foreach (var item in items)
            {
                Items.Add(item);
            }
        }

        /// <summary>
        /// The list.
        /// </summary>
        public IList<string> Items { get; private set; }
        public string SelectedItem { get; set; }
    }
}
