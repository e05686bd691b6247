namespace ObraLix.Enums
{
    /// <summary>
    /// Order of the device lists on Home.
    /// </summary>
    public enum SortType
    {
        Name,
        Status
    }
}
