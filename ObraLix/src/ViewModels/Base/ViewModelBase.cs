using ObraLix.Services.Interfaces;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObraLix.ViewModels.Base
{
    /// <summary>
    /// Base of every page's view model: the dialog and navigation services, the busy flag and the
    /// screen state that StateControl shows.
    /// </summary>
    public abstract class ViewModelBase : ExtendedBindableObject
    {
        protected readonly IDialogService DialogService;
        protected readonly INavigationService NavigationService;

        private object[] _parameters = new object[0];

        protected ViewModelBase()
        {
            DialogService = ViewModelLocator.Instance.Resolve<IDialogService>();
            NavigationService = ViewModelLocator.Instance.Resolve<INavigationService>();
            RetryLoadDataCommand = new Command(async () => await InitializeAsync(_parameters));
        }

        private bool _isBusy;
        public bool IsBusy
        {
            get => _isBusy;
            set => SetAndRaisePropertyChanged(ref _isBusy, value);
        }

        private ConnectedControlStatus _connectedControlStatus;
        public ConnectedControlStatus ConnectedControlStatus
        {
            get => _connectedControlStatus;
            set => SetAndRaisePropertyChanged(ref _connectedControlStatus, value);
        }

        /// <summary>
        /// Runs InitializeAsync again with the parameters the page was opened with.
        /// </summary>
        public ICommand RetryLoadDataCommand { get; }

        /// <summary>
        /// Called by the navigation service after the page is created, with the parameters given
        /// to NavigateToAsync; they are kept for RetryLoadDataCommand.
        /// </summary>
        public Task StartAsync(object[] parameters)
        {
            _parameters = parameters;
            return InitializeAsync(parameters);
        }

        /// <summary>
        /// Loads the page's data; each view model overrides it.
        /// </summary>
        public virtual Task InitializeAsync(params object[] parameters)
        {
            return Task.CompletedTask;
        }
    }
}
