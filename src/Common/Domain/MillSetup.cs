/*
 * Holds one flat set of setup values with no behaviour, alongside a CreateDate and a numeric Id.
 * Many values come as a target with separate Min and Max tolerance or range fields. Each shear
 * prefix pairs a long with a same-named double ending in Len, for example shear8HdCut with
 * shear8HdCutLen. Nothing here checks that a Min lies below its Max or that a pair agrees.
 */
namespace MessageManagerDataSource.Common.Domain {
    using System;

    public class MillSetup {

        public long Id { get; set; }

        public System.DateTime CreateDate { get; set; }

        /// <summary>
        /// The tolerances ingTempTolMin and ingTempTolMax are declared far apart further down, as
        /// are those for slabTemp, slabThk and coilTemp, so look them up by name.
        /// </summary>
        public double ingTempTarget { get; set; }

        public double slabTempTarget { get; set; }

        public double slabThkTarget { get; set; }

        public long tblNo { get; set; }

        public long radIdx { get; set; }

        public double slabThkTargetMin { get; set; }

        public double slabTempTolMin { get; set; }

        /// <summary>
        /// This is the first of five interstndTen values, F1F2 through F4F5 plus F5Reel; each is a
        /// separate double, and they are declared out of order.
        /// </summary>
        public double interstndTenF1F2 { get; set; }

        /// <summary>
        /// This is text rather than a DateTime, like manChgName; FinisherThickData declares strings
        /// with the same two names.
        /// </summary>
        public string manChgDate { get; set; }

        public double slabThkTolMax { get; set; }

        public double slabThkTolMin { get; set; }

        public long canStock { get; set; }

        public long ahdIdx { get; set; }

        public long shear8TlCut { get; set; }

        public double slabTempTolMax { get; set; }

        public double ingTempTolMax { get; set; }

        public double thkRangeMax { get; set; }

        public double shear8LpTlCutLen { get; set; }

        public string manChgName { get; set; }

        public long rmPracCode { get; set; }

        public double finStripProfile { get; set; }

        public double coilTempTarget { get; set; }

        public double slabThkTargetMax { get; set; }

        public double shear1_5CutLen { get; set; }

        /// <summary>
        /// This is one of three coilTempTarget variants (plain, IRC and WIL), and only one
        /// coilTempTolMin and coilTempTolMax pair is declared for them.
        /// </summary>
        public double coilTempTargetIRC { get; set; }

        public double interstndTenF5Reel { get; set; }

        public double interstndTenF2F3 { get; set; }

        public long fadIdx { get; set; }

        public long qualityClass { get; set; }

        public string qCode { get; set; }

        public double shear8HdCutLen { get; set; }

        public double widRangeMax { get; set; }

        public double thkRangeMin { get; set; }

        public double ingTempTolMin { get; set; }

        public string alloyQCode { get; set; }

        public double interstndTenF4F5 { get; set; }

        public long shear8HdCut { get; set; }

        public double shear8TlCutLen { get; set; }

        public double coilTempTolMin { get; set; }

        public double coilTempTolMax { get; set; }

        public double coilTempTargetWIL { get; set; }

        public double interstndTenF3F4 { get; set; }

        public long shear8LpTlCut { get; set; }

        public long shear1_5Cut { get; set; }

        public double widRangeMin { get; set; }

        public string alloy { get; set; }

        public long temperClassCode { get; set; }
    }
}
