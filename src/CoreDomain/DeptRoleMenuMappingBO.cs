/*
 * Holds one row linking a DeptRoleID to a MenuID and ModuleID, with a soft-delete flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class DeptRoleMenuMappingBO
    {
        #region "CoreMapping"
        public DeptRoleMenuMappingBO()
        {
        }

        public int ID{ get; set; }
        [Required]
        public short DeptRoleID{ get; set; }
        [Required]
        public int MenuID{ get; set; }
        [Required]
        public short ModuleID{ get; set; }
        [Required]
        public bool IsDelete{ get; set; }
        #endregion
        #region "BusinessObjectCoreEntities"
        #endregion
    }
}
