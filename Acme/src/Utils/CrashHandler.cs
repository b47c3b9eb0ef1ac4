/*
 * Declares an empty class in the Acme.Utils namespace.
 */
namespace Acme.Utils
{
    public class CrashHandler
    {
    }
}
