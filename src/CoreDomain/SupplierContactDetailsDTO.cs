/*
 * Holds one contact record for a supplier: person, designation, phone, email, web, fax and
 * LaneLine text, with audit fields and an active flag. Every contact value is a string that is not
 * validated here.
 */
using System;

namespace CoreDomain
{
    public class SupplierContactDetailsDTO
    {
        public int Id { get; set; }
        public int SupplierId { get; set; }
        public string ContactPerson { get; set; }
        public string ContactDesignation { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Web { get; set; }
        public string Fax { get; set; }
        public string LaneLine { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public bool IsActive { get; set; }
    }
}
