namespace Edison.Model
{
    /// <summary>
    /// The kind of a fatal error reported through IFatalErrorReporter.
    /// </summary>
    public enum FatalErrorType
    {
        Error
    }
}
