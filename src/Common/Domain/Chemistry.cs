/*
 * Holds an alloy's chemical composition as one decimal property per element, each named by its
 * element symbol after the pct_ prefix, from silicon and iron through zirconium.
 */
namespace MessageManagerDataSource.Common.Domain
{
    public class Chemistry
    {
        /// <summary>
        /// decimal keeps fractional values such as 0.05 exact, which float or double would store
        /// only approximately; every property defaults to zero, so an element that is never set
        /// reads the same as one reported as zero.
        /// </summary>
        public decimal pct_Si { get; set; }
        public decimal pct_Fe { get; set; }
        public decimal pct_Cu { get; set; }
        public decimal pct_Mn { get; set; }
        public decimal pct_Mg { get; set; }
        public decimal pct_Cr { get; set; }
        public decimal pct_Zn { get; set; }
        public decimal pct_Ti { get; set; }
        public decimal pct_Pb { get; set; }
        public decimal pct_As { get; set; }
        public decimal pct_B { get; set; }
        public decimal pct_Bi { get; set; }
        public decimal pct_C { get; set; }
        public decimal pct_Ca { get; set; }
        public decimal pct_Co { get; set; }
        public decimal pct_Mo { get; set; }
        public decimal pct_N { get; set; }
        public decimal pct_Na { get; set; }
        public decimal pct_Nb { get; set; }
        public decimal pct_Ni { get; set; }
        public decimal pct_O { get; set; }
        public decimal pct_P { get; set; }
        public decimal pct_S { get; set; }
        public decimal pct_Sb { get; set; }
        public decimal pct_Se { get; set; }
        public decimal pct_Sn { get; set; }
        public decimal pct_Te { get; set; }
        public decimal pct_V { get; set; }
        public decimal pct_W { get; set; }
        public decimal pct_Zr { get; set; }



    }
}
