/*
 * Intervention result carrying a message, with no fields beyond its base.
 */
using Newtonsoft.Json;

namespace Shared
{
    public class MessageInterventionResult : AbstractInterventionResult
    {
    }
}
