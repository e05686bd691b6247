/*
 * Forwards alerts and action sheets to whichever page is the application's main page at the moment
 * of the call, so a dialog shows over the current screen.
 */
using ObraLix.Services.Interfaces;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ObraLix.Services
{
    /// <summary>
    /// Shows alerts and action sheets on the application's main page.
    /// </summary>
    public class DialogService : IDialogService
    {
        public Task ShowAlertAsync(string message, string title, string buttonLabel)
        {
            // DisplayAlert takes the title before the message, so the arguments are reordered from
            // this method's message-first order.
            return Application.Current.MainPage.DisplayAlert(title, message, buttonLabel);
        }

        public Task<string> ShowActionSheet(string title, string cancel, string destructive, params string[] buttons)
        {
            return Application.Current.MainPage.DisplayActionSheet(title, cancel, destructive, buttons);
        }
    }
}
