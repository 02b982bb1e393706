/*
 * Holds one CSI detail row for a customer, alloy and quality code: gauge, crown and wedge ranges,
 * temperature, weld and PIW values, OSC maximum, banding and blocking, and limits on coil weight
 * and OD.
 */
using System;

namespace MessageManagerDataSource.Common.Domain
{
    public class CsiDetail
    {
        public string CsiCustomerId { get; set; }
        public string CsiAlloy { get; set; } 
        public string CsiQualityCode { get; set; } 
        
        /// <summary>
        /// Decimal keys can hold whole numbers up to about 7.9e28, far beyond the range of long.
        /// </summary>
        public Decimal Csid_Id_Pk { get; set; } 
        public Decimal Csi_Header_Key { get; set; } 
        
        /// <summary>
        /// Range limits are float, while the temperature, weld and PIW values below are int and so
        /// take whole numbers only.
        /// </summary>
        public float csiGaugeMin { get; set; } 
        public float csiGaugeMax { get; set; } 
        public float csiCrownMax { get; set; } 
        public float csiCrownMin { get; set; } 
        public float csiWedgeMax { get; set; } 
        public float csiWedgeMin { get; set; } 
        
        public int csiBanding { get; set; }
        public int csiBlocking { get; set; }
        
        public int csiTempId { get; set; }
        public int csiTempCen { get; set; }
        public int csiTempOd { get; set; }
        
        public int csiWeldOdSide { get; set; }
        public int csiWeldOd { get; set; }
        public int csiWeldIdSide { get; set; }
        public int csiWeldId { get; set; }
        public int csiWeldLenOdSide { get; set; }
        public int csiWeldLenOd { get; set; }
        public int csiWeldLenIdSide { get; set; }
        public int csiWeldLenId { get; set; }
        
        public int csiPiwMax { get; set; }
        public int csiPiwMin { get; set; }
        
        public float csiOscMax { get; set; }
        
        public int csiMaxCoilWeight { get; set; }
        public int csiHorzLine { get; set; }
        public float csiODMax { get; set; }

    }
}
