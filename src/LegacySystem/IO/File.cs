/*
 * Declares an empty File class with no fields or methods.
 */
namespace LegacySystem.IO
{
    public class File
    {
    }
}
