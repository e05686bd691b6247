using ObraLix.ViewModels.Base;
using System.Collections.Generic;
using System.Linq;

namespace ObraLix.Validations
{
    /// <summary>
    /// A value with its validation rules; Validate fills Errors with the messages of the rules
    /// that fail.
    /// </summary>
    public class ValidatableObject<T> : ExtendedBindableObject, IValidity
    {
        private T _value;
        public T Value
        {
            get => _value;
            set => SetAndRaisePropertyChanged(ref _value, value);
        }

        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();

        private List<string> _errors = new List<string>();
        public List<string> Errors
        {
            get => _errors;
            set
            {
                if (SetAndRaisePropertyChanged(ref _errors, value))
                    RaisePropertyChanged(nameof(ErrorMessage));
            }
        }

        /// <summary>
        /// The first error, or null when valid.
        /// </summary>
        public string ErrorMessage => Errors?.FirstOrDefault();

        private bool _isValid = true;
        public bool IsValid
        {
            get => _isValid;
            set => SetAndRaisePropertyChanged(ref _isValid, value);
        }

        public bool Validate()
        {
            Errors = Validations.Where(v => !v.Check(Value)).Select(v => v.ValidationMessage).ToList();
            IsValid = Errors.Count == 0;
            return IsValid;
        }
    }
}
