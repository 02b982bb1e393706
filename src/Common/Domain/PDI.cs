/*
 * PDI gathers one ingot record (PreheatIngot) with its CSI, clad, shopfloor, chemistry and
 * alternate-order objects, plus flat fields of its own. The constructor creates every nested
 * object except SF. Callers can set nested properties straight away, but SF stays null until it is
 * assigned. PreheatIngot stores the finish gauge as text and derives a float from it each time it
 * is read.
 */
using System;
using System.Collections.Generic;

namespace MessageManagerDataSource.Common.Domain
{
    public class PDI
    {
        public PDI()
        {
            Ingot = new PreheatIngot();
            Csi = new CsiDetail();
            Clad = new CladLayer();
            IngotChemistry = new Chemistry();
            NominalChemistry = new Chemistry();
            AlternateOrders = new List<AlternateOrder>();
        }

        public PreheatIngot Ingot { get; set; }
        public double ingThicknessAtScalper { get; set; }
        public CsiDetail Csi { get; set; }
        public CladLayer Clad { get; set; }
        public Shopfloor SF { get; set; }

        public Chemistry IngotChemistry { get; set; }
        public int chemActVld { get; set; }
        public int chemNomVld { get; set; }
        public Chemistry NominalChemistry { get; set; }

        public string F04_part_nbr_frm_cust { get; set; }
        public string F04_product_number { get; set; }

        public int isValid { get; set; }

        /// <summary>
        /// Starts empty from the constructor; the Alt fields below are separate values that do not
        /// read from this list.
        /// </summary>
        public List<AlternateOrder> AlternateOrders { get; set; }
        public float SchCoilFinGaugeAlt { get; set; }
        public float SchCoilFinWidthAlt { get; set; }
        public string OrderIdAlt { get; set; }
        public string QualityCodeAlt { get; set; }

        public long mesBottomheadSetting { get; set; }
    }

    

    public class PreheatIngot
    {
        public long Id { get; set; }
        public string Status { get; set; }
        public string ingotId { get; set; }
        public int ingPaintId { get; set; }
        public string schCoilAlloy { get; set; }
        public string schCoilQC { get; set; }
        public decimal ingWeight { get; set; }
        public string actFurnace { get; set; }
        public string schPractice { get; set; } //practice code
        public string schTypeCode { get; set; } //routing code
        public decimal schCoilPiw { get; set; }
        public double ingThickness { get; set; }
        public double ingThicknessScalper { get; set; }
        public double ingWidth { get; set; }
        public decimal ingLength { get; set; }
        /// <summary>
        /// Read-only and parsed on every access: null or empty text gives 0. Otherwise Single.Parse
        /// uses the current culture, so "1.25" gives 1.25f, while text that is not numeric throws
        /// FormatException.
        /// </summary>
        public float schCoilFinGauge 
        {
            get
            {
                if (String.IsNullOrEmpty(schCoilFinGaugeString))
                    return 0;
                else
                    return Single.Parse(this.schCoilFinGaugeString);
            }
        }
        /// <summary>
        /// Setting this text is the only way to change schCoilFinGauge.
        /// </summary>
        public string schCoilFinGaugeString { get; set; }
        public double schCoilFinWidth { get; set; }
        public string custId { get; set; }
        public string orderId { get; set; }
        public DateTime promDate { get; set; }
        public string pdiGenerated { get; set; }

        public string batchId { get; set; }

        public string F405_part_nbr_frm_cust { get; set; }
        public string F405_product_number { get; set; }

        public string fcode { get; set; }
    }

        
    
    
}
