namespace ObraLix.Validations
{
    /// <summary>
    /// A single validation check; ValidationMessage is the text shown when Check returns false.
    /// </summary>
    public interface IValidationRule<T>
    {
        /// <summary>
        /// Validation message
        /// </summary>
        string ValidationMessage { get; set; }
        /// <summary>
        /// Check if the value introduced is valid
        /// </summary>
        bool Check(T value);
    }
}
