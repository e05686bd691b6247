using ObraLix.ViewModels.Base;

namespace ObraLix.ViewModels
{
    /// <summary>
    /// The master-detail page itself binds nothing; the navigation service sets up the menu and
    /// the Home page.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
    }
}
