/*
 * Named role record with a single name property.
 */
namespace Shared
{
    public class Role
    {
        public string Name { get; set; }
    }
}
