namespace Edison.Repositories.Potens
{
    /// <summary>
    /// The folder that holds one folder for each company. The caller of the stores hands it in.
    /// </summary>
    public interface IDatabasePath
    {
        string Path { get; }
    }
}
