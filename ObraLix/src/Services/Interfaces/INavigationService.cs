/*
 * Navigation contract where targets are named by view-model type, either as a type argument
 * constrained to ViewModelBase or as a Type object; optional values travel as an object array, and
 * one overload also takes a merchant id.
 */
using ObraLix.ViewModels.Base;
using System;
using System.Threading.Tasks;

namespace ObraLix.Services.Interfaces
{
    /// <summary>
    /// Helper functions to make Xamarin forms Navigation a little more manageable
    /// </summary>
    public interface INavigationService
    {
        Task InitializeAsync();
        Task NavigateToAsync<TViewModel>() where TViewModel : ViewModelBase;
        Task NavigateToAsync<TViewModel>(params object[] parameter) where TViewModel : ViewModelBase;
        Task NavigateToAsync<TViewModel>(string MerchantId, params object[] parameter) where TViewModel : ViewModelBase;

        Task NavigateToAsync(Type viewModelType);
        Task NavigateToAsync(Type viewModelType, params object[] parameter);
        Task NavigateBackAsync();
        Task RemoveLastFromBackStackAsync();
        void ClearStack();
    }
}
