/*
 * Shopfloor part and product identifiers with fcode, attached to PDI through SF.
 */
namespace MessageManagerDataSource.Common.Domain
{
    public class Shopfloor
    {
       
        public string F405_part_nbr_frm_cust { get; set; }
        public string F405_product_number { get; set; }

        public string fcode { get; set; }

    }

  
}
