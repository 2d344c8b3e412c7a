/*
 * Pairs an entity and a role with an operation name and whether that pairing is active.
 */
namespace CoreDomain
{
    public class EntityOperationsDeptRoleMapDTOCustom
    {
        public int EntityID { get; set; }
        public int RoleId { get; set; }
        public string OperationName { get; set; }
        public bool IsActive { get; set; }
    }
}
