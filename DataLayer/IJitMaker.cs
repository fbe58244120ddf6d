/*
 * Declares an interface without members, so implementing it needs nothing further.
 */
namespace Edison.Repositories.Potens
{
    public interface IJitMaker
    {
    }
}
