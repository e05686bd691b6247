using ObraLix.ViewModels.Base;

namespace ObraLix.ViewModels
{
    /// <summary>
    /// The About page shows fixed text and binds nothing.
    /// </summary>
    public class AboutViewModel : ViewModelBase
    {
    }
}
