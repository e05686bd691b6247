using System.Threading.Tasks;

namespace ObraLix.Services.Interfaces
{
    /// <summary>
    /// Define the call functions to communicate with the user through dialogs and alerts
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Waits until the user dismisses the alert with the single button.
        /// </summary>
        Task ShowAlertAsync(string message, string title, string buttonLabel);
        /// <summary>
        /// Returns the text of the chosen button; cancel and destructive are shown as separate
        /// options.
        /// </summary>
        Task<string> ShowActionSheet(string title, string cancel, string destructive, params string[] buttons);
    }
}
