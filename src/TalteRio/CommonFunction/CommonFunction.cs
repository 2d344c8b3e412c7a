/*
 * Extension that formats a DateTime as a 17-digit year-to-millisecond stamp whose text order
 * matches time order.
 */
using System;

namespace TalteRio.CommonFunction
{
    public static class CommonFunction
    {
        public static string GetTimestamp(this DateTime value)
        {
            return value.ToString("yyyyMMddHHmmssfff");
        }
    }
}
