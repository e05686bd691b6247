namespace ObraLix.Pages
{
    /// <summary>
    /// Implemented by pages whose view model needs arguments after it is created.
    /// </summary>
    public interface IPageWithParameters
    {
        /// <summary>
        /// Initialize the page ViewModel
        /// </summary>
        /// <param name="parameters">Parameters you want to send to the ViewModel</param>
        void InitializeWith(params object[] parameters);
    }
}
