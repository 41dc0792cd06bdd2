/*
 * Pairs a button label with the action to run when that button is chosen.
 */
using System;

namespace Calculator2.Views.Messaging
{
    public class MessageButtonViewModel
    {
        public MessageButtonViewModel(string label, Action action)
        {
            Label = label;
            Action = action;
        }

        public string Label { get; }

        public Action Action { get; }
    }
}
