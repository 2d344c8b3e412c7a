/*
 * Names a configuration type by id, with a deleted flag.
 */
namespace CoreDomain
{
    public class ItemConfigurationTypeDTO
    {
        public int Id { get; set; }
        public string Type { get; set; }
        public bool IsDeleted { get; set; }
    }
}
