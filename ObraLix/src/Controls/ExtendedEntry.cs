using Xamarin.Forms;

namespace ObraLix.Controls
{
    /// <summary>
    /// The login page's entry. Its bindable ReturnCommand (with ReturnCommandParameter) is the one
    /// Entry already has, which runs right after Completed when the user presses return.
    /// </summary>
    public class ExtendedEntry : Entry
    {
    }
}
