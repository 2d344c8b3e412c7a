/*
 * Describes one sub-menu entry: name, page, link fields, priority, organization, image, content
 * and store rights text, with creation data.
 */
namespace CoreDomain
{
    public class SubMenuDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int PageId { get; set; }
        /// <summary>
        /// MenuId and EntityId are nullable, so an entry may have neither set, while every other id
        /// here is a plain int that defaults to 0.
        /// </summary>
        public int? MenuId { get; set; }
        public string Blank { get; set; }
        public string FixedHref { get; set; }
        public string StateRef { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public bool IsActive { get; set; }
        public int Priority { get; set; }
        public int OrganizationId { get; set; }
        public int? EntityId { get; set; }
        public string Image { get; set; }
        public string Content { get; set; }
        public string StoreRights { get; set; }
    }
}
