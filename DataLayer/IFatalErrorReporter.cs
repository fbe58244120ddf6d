namespace Edison.Model
{
    /// <summary>
    /// Reports an error by its code. The caller of the stores hands it in.
    /// </summary>
    public interface IFatalErrorReporter
    {
        void FatalError(int code, string message, FatalErrorType type);
    }
}
