/*
 * Links a department-role id to a menu id and a module id, with creation audit and active and
 * delete flags.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class DeptRoleMenuMappingDTO
    {
        public int ID { get; set; }
        /// <summary>
        /// DeptRoleID and ModuleID are shorts while MenuID is an int. Required can fail on none of
        /// the three.
        /// </summary>
        [Required]
        public short DeptRoleID { get; set; }
        [Required]
        public int MenuID { get; set; }
        [Required]
        public short ModuleID { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool IsActive { get; set; }
        [Required]
        public bool IsDelete { get; set; }
    }
}
