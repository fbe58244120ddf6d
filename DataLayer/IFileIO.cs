/*
 * Declares an empty interface, which a class implements without adding members.
 */
namespace Edison.Repositories.Potens
{
    public interface IFileIO
    {
    }
}
