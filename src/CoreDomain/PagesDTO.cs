/*
 * Describes a page within a module: its name, priority, icon text and an image as raw bytes,
 * scoped by CompanyID.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class PagesDTO
    {
        public int ID { get; set; }
        [Required]
        public string Name { get; set; }
        [Required]
        public int ModuleId { get; set; }
        [Required]
        public int Priority { get; set; }
        [Required]
        public string Icon { get; set; }
        /// <summary>
        /// Required on the byte array rejects only null, so an empty array still validates.
        /// </summary>
        [Required]
        public byte[] Image { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool IsActive { get; set; }
        public int CompanyID { get; set; }
    }
}
