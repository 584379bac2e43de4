/*
 * Holds all validation details plus the last and current entries.
 */
namespace Shared
{
    public class Validation
    {

        public ValidationDetails[] details { get; set; }
        public ValidationDetails lastValidation { get; set; }
        public ValidationDetails currentValidation { get; set; }
    }
}
