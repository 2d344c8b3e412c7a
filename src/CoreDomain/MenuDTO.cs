/*
 * Describes a menu entry tied to an entity and a page: its name, three link fields, a priority and
 * a type, scoped to an organization.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class MenuDTO
    {
        public int ID { get; set; }
        [Required]
        public string Name { get; set; }
        [Required]
        public int EntityId { get; set; }
        [Required]
        public int PageId { get; set; }
        /// <summary>
        /// Blank, FixedHref and StateRef are all Required strings, so every entry needs non-blank
        /// text in all three to validate.
        /// </summary>
        [Required]
        public string Blank { get; set; }
        [Required]
        public string FixedHref { get; set; }
        [Required]
        public string StateRef { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool IsActive { get; set; }
        public int OrganizationId { get; set; }
        [Required]
        public int Priority { get; set; }
        /// <summary>
        /// Type and OrganizationId carry no attribute and stay 0 unless set.
        /// </summary>
        public int Type { get; set; }
    }
}
