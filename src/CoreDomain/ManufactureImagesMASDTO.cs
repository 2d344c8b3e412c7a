/*
 * Links one image file string to a manufacturer id, with audit fields and active and deleted
 * flags. Only ImageFile's Required check can fail.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class ManufactureImagesMASDTO
    {
        public int Id { get; set; }
        [Required]
        public int ManufactureId { get; set; }
        [Required]
        public string ImageFile { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
    }
}
