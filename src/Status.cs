namespace ProfileManager
{
    /// <summary>
    /// The state of a row in the import list.
    /// </summary>
    public enum Status
    {
    }
}
