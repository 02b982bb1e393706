/*
 * Flat record of rougher spray settings: five last-pass patterns indexed 0 to 4, patterns for
 * other passes, practice and table numbers, and details of manual changes.
 */
using System;

namespace MessageManagerDataSource.Common.Domain
{
    public class RougherSprays
    {
        public DateTime CreateDate { get; set; }

        public long rsp_lastPassPat_0 { get; set; }
        public long rsp_lastPassPat_1 { get; set; }
        public long rsp_lastPassPat_2 { get; set; }
        public long rsp_lastPassPat_3 { get; set; }
        public long rsp_lastPassPat_4 { get; set; }
        public long rsp_postShrPat { get; set; }
        public long rsp_pracNo { get; set; }
        public long rsp_preShrPat { get; set; }
        public long rsp_dryPassPat { get; set; }
        public long rsp_crossWidPat { get; set; }
        public long rsp_tblNo { get; set; }
        /// <summary>
        /// The manual change date is kept as a string, not a DateTime.
        /// </summary>
        public string rsp_manChgDate { get; set; }
        public long rsp_shrPassPat { get; set; }
        public string rsp_manChgUser { get; set; }
    }
}
