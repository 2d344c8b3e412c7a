/*
 * Pairs a medicine id and name with its product type id and name.
 */
namespace CoreDomain
{
    public class MedicineProductTypeDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int ProductTypeId { get; set; }
        public string ProductTypeName { get; set; }
    }
}
