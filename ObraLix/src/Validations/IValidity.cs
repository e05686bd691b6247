namespace ObraLix.Validations
{
    /// <summary>
    /// Implemented by objects that expose whether their current value passed validation.
    /// </summary>
    public interface IValidity
    {
        /// <summary>
        /// Gets or sets if it's valid
        /// </summary>
        bool IsValid { get; set; }
    }
}
