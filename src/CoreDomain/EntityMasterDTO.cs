/*
 * Describes an entity within a module, ordered by Priority, with creation and change times and
 * active and deleted flags.
 */
namespace CoreDomain
{
    public class EntityMasterDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int ModuleId { get; set; }
        public int Priority { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime ModifiedAt { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
    }
}
