/*
 * A menu entry that shows a title and, when triggered, runs the DelegateCommand it was given.
 */
using CommonLib.Models;
using CommonLib.Utils;
using CommonLib.ViewModels;

namespace App.Menus
{
    public sealed class CommandMenuItem : AbstractBaseMenuItemViewModel
    {
        private DelegateCommand _command;

        public CommandMenuItem(string title, DelegateCommand command)
        {
            Title = title;
            Command = command;
        }

        public DelegateCommand Command { get => _command; set => _command = value; }

        public override void TriggerItem()
        {
            // Runs the command with a null parameter; a null Command makes triggering do nothing
            // instead of throwing.
            Command?.Execute(null);
        }
    }
}
