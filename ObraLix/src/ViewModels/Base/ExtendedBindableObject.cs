using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace ObraLix.ViewModels.Base
{
    /// <summary>
    /// A BindableObject that raises PropertyChanged for plain properties.
    /// </summary>
    public abstract class ExtendedBindableObject : BindableObject
    {
        /// <summary>
        /// Stores the value and raises PropertyChanged only when it differs from the old one.
        /// </summary>
        protected bool SetAndRaisePropertyChanged<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;

            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(propertyName);
        }
    }
}
