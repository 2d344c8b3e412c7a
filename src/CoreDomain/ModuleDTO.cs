/*
 * Describes a module within a hierarchy: name, head id, parent id, path, icon, mobile-app flag,
 * module master id and service type, with audit fields and active and delete flags.
 */
namespace CoreDomain
{
    public class ModuleDTO
    {
        public int Id { get; set; }
        public string ModuleName { get; set; }
        public int ModuleHeadId { get; set; }
        /// <summary>
        /// IsHead and IsMobileApp are ints, while IsActive and IsDelete are bools.
        /// </summary>
        public int IsHead { get; set; }
        /// <summary>
        /// ParentModuleId and ServiceTypeId are strings, unlike the int ModuleHeadId and
        /// ModuleMasterId.
        /// </summary>
        public string ParentModuleId { get; set; }
        public string ModulePath { get; set; }
        public string IconPath { get; set; }
        public bool IsActive { get; set; }
        public DateTime CreatedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int ModifiedBy { get; set; }
        public int IsMobileApp { get; set; }
        public int ModuleMasterId { get; set; }
        public string ServiceTypeId { get; set; }
        public bool IsDelete { get; set; }
    }
}
