/*
 * Holds one recorded event: its timestamps, a module and event type label, and a JSON payload kept
 * as raw text.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class EventBO
    {
        #region "CoreMapping"
        public EventBO()
        {
        }

        public long EventId{ get; set; }
        [Required]
        public DateTime InsertedDate{ get; set; }
        [Required]
        public DateTime LastUpdatedDate{ get; set; }
        /// <summary>
        /// Required on a string fails for null, empty or whitespace-only text. On the DateTime
        /// fields above it always passes, even at the default value.
        /// </summary>
        [Required]
        public string JsonData{ get; set; }
        [Required]
        public string EventType{ get; set; }
        [Required]
        public string ModuleName{ get; set; }
        #endregion
        #region "BusinessObjectCoreEntities"
        #endregion
    }
}
