using Edison.Model;

namespace Edison.Repositories.Potens
{
    /// <summary>
    /// The fiscal years of a company. The caller of the stores hands it in.
    /// </summary>
    public interface IFiscalYearRepository
    {
        string GetFirstActiveYearDirectory(Company company);
    }
}
