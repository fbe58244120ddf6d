namespace Edison.Model
{
    /// <summary>
    /// An account of the chart of accounts. The caller hands accounts in; the data layer only
    /// holds them.
    /// </summary>
    public interface IAccount
    {
    }
}
