/*
 * Links a user id to a store id, with a deleted flag.
 */
namespace CoreDomain
{
    public class UserStoreMappingDTO
    {
        public int UserId { get; set; }
        public int StoreId { get; set; }
        public bool IsDeleted { get; set; }
    }
}
