/*
 * Describes a department with name, description, priority and customer id, plus audit fields and
 * active and delete flags. No property carries a validation attribute.
 */
namespace CoreDomain
{
    public class DepartmentDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public bool IsActive { get; set; }
        public int CustomerID { get; set; }
        public int Priority { get; set; }
        public bool IsDelete { get; set; }
    }
}
