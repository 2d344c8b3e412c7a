/*
 * Maps a role to a department with a description, audit fields and active and delete flags.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class DeptRoleMappingDTO
    {
        public int ID { get; set; }
        [Required]
        public int DepartmentID { get; set; }
        /// <summary>
        /// RoleID is a short, so it holds values only up to 32767.
        /// </summary>
        [Required]
        public short RoleID { get; set; }
        [Required]
        public string Description { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Required on a bool never fails, because a bool is never null.
        /// </summary>
        [Required]
        public bool IsDelete { get; set; }
    }
}
