/*
 * Holds a menu entry: its display name, the entity and page it belongs to, link targets and a sort
 * priority.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class MenuBO
    {
        #region "CoreMapping"
        public MenuBO()
        {
        }

        public int ID{ get; set; }
        [Required]
        public string Name{ get; set; }
        [Required]
        public int EntityID{ get; set; }
        [Required]
        public int PageID{ get; set; }
        /// <summary>
        /// Blank, FixedHref and StateRef are all Required strings, so each needs non-whitespace
        /// text even when only one link style is used.
        /// </summary>
        [Required]
        public string Blank{ get; set; }
        [Required]
        public string FixedHref{ get; set; }
        [Required]
        public string StateRef{ get; set; }
        [Required]
        public int Priority{ get; set; }
        #endregion
        #region "BusinessObjectCoreEntities"
        #endregion
    }
}
