/*
 * Ties a numeric document type and its name to a form id, with active and delete flags. Only
 * DocName's Required check can fail, since the rest are value types.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class DocTypeMasterDTO
    {
        public int Id { get; set; }
        [Required]
        public int DocType { get; set; }
        [Required]
        public string DocName { get; set; }
        [Required]
        public int FormId { get; set; }
        public bool IsActive { get; set; }
        [Required]
        public bool IsDelete { get; set; }
    }
}
