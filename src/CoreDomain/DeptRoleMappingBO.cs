/*
 * Holds one department-to-role mapping record whose properties carry DataAnnotations rules, plus a
 * lazily created ObjDeptRoleMapping companion object. The Required attributes only take effect
 * when DataAnnotations validation is run over an instance.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class DeptRoleMappingBO
    {
        #region "CoreMapping"
        public DeptRoleMappingBO()
        {
        }

        public short ID{ get; set; }
        [Required]
        public int DepartmentID{ get; set; }
        [Required]
        public short RoleID{ get; set; }
        [Required]
        public string Description{ get; set; }
        [Required]
        public bool IsDelete{ get; set; }
        #endregion
        #region "BusinessObjectCoreEntities"
        /// <summary>
        /// Backing field for ObjDeptRoleMapping. The getter fills it on first read with a new
        /// DeptRoleMappingDTO, so reads never return null. Setting null makes the next read create
        /// a fresh instance.
        /// </summary>
        private DeptRoleMappingDTO _objDeptRoleMapping;
        public DeptRoleMappingDTO ObjDeptRoleMapping
        {
            get
            { 
                if (_objDeptRoleMapping == null)
                {
                    _objDeptRoleMapping = new DeptRoleMappingDTO();
                }
                return _objDeptRoleMapping;
            }
            set { _objDeptRoleMapping = value; }
        }
        #endregion
    }
}
