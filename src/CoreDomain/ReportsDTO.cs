/*
 * Describes one report definition row: form ids, label, stored procedure name, parameter list and
 * count, tree position through parent, level_no and display_order, and flags. Nothing here runs
 * the procedure or parses the list.
 */
namespace CoreDomain
{
    public class ReportsDTO
    {
        public int crystal_report_param_id { get; set; }
        public int report_form_id { get; set; }
        public string report_label_name { get; set; }
        public int no_of_parameters { get; set; }
        public string stored_procedure { get; set; }
        public string report_form_name { get; set; }
        public string dml_indicator { get; set; }
        public int parent { get; set; }
        public int level_no { get; set; }
        public int display_order { get; set; }
        public string report_parameters_list { get; set; }
        public int is_head { get; set; }
        public int visit_type { get; set; }
        public bool IsActive { get; set; }
    }
}
