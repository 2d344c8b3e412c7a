/*
 * Describes one input field of a report form, with its label, order, default value and status; it
 * shares the report_form_id property with ReportsDTO.
 */
namespace CoreDomain
{
    public class ReportsFieldDTO
    {
        public int crystal_report_field_id { get; set; }
        public int report_form_id { get; set; }
        public string field_name { get; set; }
        public int field_order { get; set; }
        public string label_name { get; set; }
        public string field_id { get; set; }
        public string field_default_value { get; set; }
        public int field_status { get; set; }
        public bool IsActive { get; set; }
    }
}
