/*
 * Declares an interface with no members; implementing it needs no code.
 */
namespace Edison.Repositories.Potens
{
    public interface IEdisonTableFactory
    {
    }
}
