/*
 * Declares an empty public class in the GPGSUtils namespace, with no members.
 */
namespace GPGSUtils
{
    public class MyClass
    {
    }
}
