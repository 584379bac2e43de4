/*
 * Empty static class in Shared; it declares no members and no nested enums.
 */
namespace Shared
{
    public static class Enums
    {
    }
}
