/*
 * Validates an EventDTO by requiring a non-blank EventType, ModuleName and JsonData, in that
 * order.
 */
using CoreDomain;

namespace CoreRules
{
    public static class EventRules
    {
        public static bool IsValid(EventDTO objEvent, out string message)
        {
            message = string.Empty;
            // JsonData is only checked for blankness here; it is not parsed, so any non-blank text
            // passes.
            if (string.IsNullOrWhiteSpace(objEvent.EventType))
                message = "EventType is required";
            else if (string.IsNullOrWhiteSpace(objEvent.ModuleName))
                message = "ModuleName is required";
            else if (string.IsNullOrWhiteSpace(objEvent.JsonData))
                message = "JsonData is required";
            return message.Length == 0;
        }
    }
}
