/*
 * Holds only the date an approval was given, as a DateTime.
 */
using System;

namespace CoreDomain
{
    public class ApprovalInfo
    {
        public DateTime ApprovalDate { get; set; }
    }
}
