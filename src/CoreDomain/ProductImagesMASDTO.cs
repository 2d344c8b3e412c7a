/*
 * Links one image file string to an item id, with audit fields and an active flag. It has no
 * attributes, so nothing here is validated.
 */
namespace CoreDomain
{
    public class ProductImagesMASDTO
    {
        public int Id { get; set; }
        public int ItemId { get; set; }
        public string ImageFile { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public bool IsActive { get; set; }
    }
}
