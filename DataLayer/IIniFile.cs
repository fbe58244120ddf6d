namespace Edison.Repositories.Potens
{
    /// <summary>
    /// Reads and writes single keys of an INI file.
    /// </summary>
    public interface IIniFile
    {
        string ReadString(string file, string section, string key);

        bool WriteString(string file, string section, string key, string value);
    }
}
