using System;
using System.Threading.Tasks;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;

namespace Omniace.Windows_Helpers
{
    /// <summary>
    /// Builds a message dialog whose buttons carry their own text as Id, so callers compare the
    /// chosen command's Id with the button text.
    /// </summary>
    public class MessageDialogs
    {
        private readonly MessageDialog dialog;

        public MessageDialogs(string content, string button)
        {
            dialog = new MessageDialog(content);
            AddButtons(button);
        }

        public MessageDialogs(string content, string button1, string button2)
        {
            dialog = new MessageDialog(content);
            AddButtons(button1, button2);
        }

        public MessageDialogs(string title, string content, string yes, string no)
        {
            dialog = new MessageDialog(content, title);
            AddButtons(yes, no);
        }

        private void AddButtons(params string[] buttons)
        {
            foreach (string button in buttons)
            {
                dialog.Commands.Add(new UICommand(button, null, button));
            }
        }

        public static implicit operator MessageDialog(MessageDialogs dialogs)
        {
            return dialogs.dialog;
        }
    }
}

namespace Omniace
{
    public static class MessageDialogExtensions
    {
        /// <summary>
        /// Shows the dialog on the UI thread of the given element and returns the chosen command,
        /// also when called from a worker thread.
        /// </summary>
        public static async Task<IUICommand> ShowAsyncOpe(this MessageDialog dialog, DependencyObject owner)
        {
            var chosen = new TaskCompletionSource<IUICommand>();
            await owner.Dispatcher.RunAsync(CoreDispatcherPriority.Normal, async () =>
            {
                try
                {
                    chosen.SetResult(await dialog.ShowAsync());
                }
                catch (Exception e)
                {
                    chosen.SetException(e);
                }
            });
            return await chosen.Task;
        }
    }
}
