/*
 * Describes one form: its name and path, icon, module, tab placement and display order, integer
 * flags, and role-rights strings for add, edit, delete, view and function actions. A lazily
 * created ObjFormsDescription companion object is attached to it.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class FormsDescriptionBO
    {
        #region "CoreMapping"
        public FormsDescriptionBO()
        {
        }

        public int Id{ get; set; }
        [Required]
        public string FormName{ get; set; }
        [Required]
        public int ModuleId{ get; set; }
        [Required]
        public string IconPath{ get; set; }
        [Required]
        public string FormPath{ get; set; }
        /// <summary>
        /// These flags are ints, not bools. Required puts no limit on them, so any integer passes,
        /// including 0 or 5.
        /// </summary>
        [Required]
        public int IsSidebar{ get; set; }
        [Required]
        public int IsSingleHead{ get; set; }
        [Required]
        public string FormDisplayName{ get; set; }
        [Required]
        public int IsCrud{ get; set; }
        /// <summary>
        /// The five RoleRights strings must each hold non-whitespace text to pass Required. Their
        /// content is not checked.
        /// </summary>
        [Required]
        public string RoleRightsAdd{ get; set; }
        [Required]
        public string RoleRightsEdit{ get; set; }
        [Required]
        public string RoleRightsDelete{ get; set; }
        [Required]
        public string RoleRightsView{ get; set; }
        [Required]
        public string RoleRightsFunction{ get; set; }
        [Required]
        public int IsCodeTemplate{ get; set; }
        [Required]
        public string TabId{ get; set; }
        [Required]
        public string TabName{ get; set; }
        [Required]
        public int DisplayOrder{ get; set; }
        #endregion
        #region "BusinessObjectCoreEntities"
        /// <summary>
        /// The getter creates a FormsDescriptionDTO on first read and keeps returning it until the
        /// setter replaces it. Assigning null just causes a new one to be made on the next read.
        /// </summary>
        private FormsDescriptionDTO _objFormsDescription;
        public FormsDescriptionDTO ObjFormsDescription
        {
            get
            { 
                if (_objFormsDescription == null)
                {
                    _objFormsDescription = new FormsDescriptionDTO();
                }
                return _objFormsDescription;
            }
            set { _objFormsDescription = value; }
        }
        #endregion
    }
}
