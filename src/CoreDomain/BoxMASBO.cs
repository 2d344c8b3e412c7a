/*
 * Data holder for a box's name and its place in the storage layout (store, rack, room and row
 * ids), plus hospital and branch, with a lazily created BoxMASDTO attached.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
   public  class BoxMASBO
    {
        private BoxMASDTO _objBoxMAS;
        public int Id { get; set; }
        [Required]
        public string BoxName { get; set; }
        [Required]
        public int StoreId { get; set; }
        [Required]
        public int RackId { get; set; }
        [Required]
        public int RoomId { get; set; }
        [Required]
        public int RowId { get; set; }
        [Required]
        public int HospitalId { get; set; }
        [Required]
        public int BranchId { get; set; }

        public BoxMASDTO ObjBoxMAS { 
            get
            {
                // The getter never returns null: assigning null clears the field, and the next
                // read creates a fresh empty BoxMASDTO.
                if (_objBoxMAS == null)
                    _objBoxMAS = new BoxMASDTO();

                return _objBoxMAS;
            }
            set
            {
                _objBoxMAS = value;
            }   
        }
    }
}
