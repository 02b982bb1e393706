/*
 * Carries one coil confirmation: disposition codes and comment, coil temperatures, size and
 * weight, mill and schedule comments, customer, shift and order, and finished gauge and width.
 */
using System;

namespace MessageManagerDataSource.Common.Domain
{
    public class CoilConfirm
    {

        /// <summary>
        /// Stamps ReceiveTimestamp with local time at construction, so a new object records when it
        /// was built; a deserializer or caller that assigns the property afterwards replaces that
        /// value.
        /// </summary>
        public CoilConfirm()
        {
            ReceiveTimestamp=DateTime.Now;
        }


        public long CoilId  { get; set; }
        public DateTime ReceiveTimestamp { get; set; }
	    public string  BatchId { get; set; }
	    public string  Alloy { get; set; }
	    public string  QualityCode { get; set; }
	    public double IngotWeight { get; set; }
	    public string DispType { get; set; }
        /// <summary>
        /// Nullable values let a code that was not sent stay null instead of reading as zero.
        /// </summary>
        public long? DispCode1 { get; set; }
        public long? DispCode2 { get; set; }
        public long? DispCode3 { get; set; }
        public long? DispCode4 { get; set; }
        public long? DispCode5 { get; set; }
        public string DispComment { get; set; }
        /// <summary>
        /// PromDate is not nullable, so when it is never set it reads as DateTime.MinValue.
        /// </summary>
        public DateTime PromDate { get; set; }
        public long? CoilTempIn { get; set; }
        public long? CoilTempOut { get; set; }
        public long? CoilTempCen { get; set; }
        public long? CoilTempCenTst { get; set; }
        public long? CoilTempInTst { get; set; }
        public long? CoilTempOutTst { get; set; }
        public string CoilTempSrc { get; set; }
        public Double? CoilSizeOD { get; set; }
        public Double? CoilWeight { get; set; }
        public string RmComment { get; set; }
        public string FmComment { get; set; }
        public string FmExitComment { get; set; }
        public string SchedComment { get; set; }
        public Int64? AqFlag { get; set; }
        public string CustId { get; set; }
        public string  ShiftId { get; set; }
        public string OrderId { get; set; }
        public float? FinGauge { get; set; }
        public float? FinWidth { get; set; }

    
    }
}
