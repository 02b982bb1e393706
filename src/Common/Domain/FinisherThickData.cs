/*
 * Holds one flat record of readings with no behaviour: an Id and a CreateDate, then many indexed
 * series stored as separate properties with a _0, _1 ... suffix, single values between them, and a
 * few text fields. Nothing here computes, validates or links the values. Any relationship between
 * them, such as a Min beside a Max or the length of a series, is kept only by the code that fills
 * and reads the object.
 */
namespace MessageManagerDataSource.Common.Domain {
    using System;

    /// <summary>
    /// Properties appear in no grouped order, and related ones sit far apart (thkMax and thkMin,
    /// rednMin and rednMax), so find them by name rather than by position. A new instance has 0 in
    /// every number, null in every string and DateTime.MinValue in CreateDate, so an unset reading
    /// cannot be told from a real zero.
    /// </summary>
    public class FinisherThickData {

        public long Id { get; set; }

        /// <summary>
        /// This is the only DateTime here; manChgDate, fbkDate and fbkTime are plain strings, and
        /// this class never parses them.
        /// </summary>
        public System.DateTime CreateDate { get; set; }

        /// <summary>
        /// This begins the six-element series (_0 to _5) that make up most of the class. Each
        /// element is its own property, with no array, length or loop behind it. A seventh element
        /// would need a new property, and every reader would have to be updated by hand.
        /// </summary>
        public double mfsAvgBF_0 { get; set; }

        public double mfsAvgBF_1 { get; set; }

        public double mfsAvgBF_2 { get; set; }

        public double mfsAvgBF_3 { get; set; }

        public double mfsAvgBF_4 { get; set; }

        public double mfsAvgBF_5 { get; set; }

        public double pufAvgD1_0 { get; set; }

        public double pufAvgD1_1 { get; set; }

        public double pufAvgD1_2 { get; set; }

        public double pufAvgD1_3 { get; set; }

        public double pufAvgD1_4 { get; set; }

        public double pufAvgD1_5 { get; set; }

        /// <summary>
        /// This is a long, as are tcmode, dftMxEnb, tblNo and fbkCtr, so these single values cannot
        /// hold fractions.
        /// </summary>
        public long fadTbl { get; set; }

        public double bFrcAvg_0 { get; set; }

        public double bFrcAvg_1 { get; set; }

        public double bFrcAvg_2 { get; set; }

        public double bFrcAvg_3 { get; set; }

        public double bFrcAvg_4 { get; set; }

        public double bFrcAvg_5 { get; set; }

        public double pufWid_0 { get; set; }

        public double pufWid_1 { get; set; }

        public double pufWid_2 { get; set; }

        public double pufWid_3 { get; set; }

        public double pufWid_4 { get; set; }

        public double pufWid_5 { get; set; }

        public double pufAvgD2_0 { get; set; }

        public double pufAvgD2_1 { get; set; }

        public double pufAvgD2_2 { get; set; }

        public double pufAvgD2_3 { get; set; }

        public double pufAvgD2_4 { get; set; }

        public double pufAvgD2_5 { get; set; }

        public long tcmode { get; set; }

        public double pufAvg_0 { get; set; }

        public double pufAvg_1 { get; set; }

        public double pufAvg_2 { get; set; }

        public double pufAvg_3 { get; set; }

        public double pufAvg_4 { get; set; }

        public double pufAvg_5 { get; set; }

        /// <summary>
        /// This single long has no link in this class to the dftMx_0 to dftMx_5 series declared
        /// much further down.
        /// </summary>
        public long dftMxEnb { get; set; }

        /// <summary>
        /// This series runs from _0 to _6, seven elements, one more than most. Code that walks a
        /// series by index must not assume the usual six here.
        /// </summary>
        public double tmpAvg_0 { get; set; }

        public double tmpAvg_1 { get; set; }

        public double tmpAvg_2 { get; set; }

        public double tmpAvg_3 { get; set; }

        public double tmpAvg_4 { get; set; }

        public double tmpAvg_5 { get; set; }

        public double tmpAvg_6 { get; set; }

        /// <summary>
        /// MillSetup declares a property with the same name and type; nothing here ties the two
        /// objects together.
        /// </summary>
        public long tblNo { get; set; }

        public double vwrAvg { get; set; }

        public double bFrcWid_0 { get; set; }

        public double bFrcWid_1 { get; set; }

        public double bFrcWid_2 { get; set; }

        public double bFrcWid_3 { get; set; }

        public double bFrcWid_4 { get; set; }

        public double bFrcWid_5 { get; set; }

        public double rednAvg_0 { get; set; }

        public double rednAvg_1 { get; set; }

        public double rednAvg_2 { get; set; }

        public double rednAvg_3 { get; set; }

        public double rednAvg_4 { get; set; }

        public double rednAvg_5 { get; set; }

        public double mfsStdAOr_0 { get; set; }

        public double mfsStdAOr_1 { get; set; }

        public double mfsStdAOr_2 { get; set; }

        public double mfsStdAOr_3 { get; set; }

        public double mfsStdAOr_4 { get; set; }

        public double mfsStdAOr_5 { get; set; }

        public double flatOffAvg { get; set; }

        /// <summary>
        /// This is kept as text, unlike CreateDate, so its format is whatever the filler supplies.
        /// MillSetup has a string of the same name.
        /// </summary>
        public string manChgDate { get; set; }

        public double rednMin_0 { get; set; }

        public double rednMin_1 { get; set; }

        public double rednMin_2 { get; set; }

        public double rednMin_3 { get; set; }

        public double rednMin_4 { get; set; }

        public double rednMin_5 { get; set; }

        public double tmpOff { get; set; }

        public double tmpOffT { get; set; }

        /// <summary>
        /// This series is stored as long rather than double, like allLube, noLube, autoLube,
        /// halfLube, fmDumy and hydroBlast; each of them has six elements.
        /// </summary>
        public long autoSpurt_0 { get; set; }

        public long autoSpurt_1 { get; set; }

        public long autoSpurt_2 { get; set; }

        public long autoSpurt_3 { get; set; }

        public long autoSpurt_4 { get; set; }

        public long autoSpurt_5 { get; set; }

        public double mfsStdBF_0 { get; set; }

        public double mfsStdBF_1 { get; set; }

        public double mfsStdBF_2 { get; set; }

        public double mfsStdBF_3 { get; set; }

        public double mfsStdBF_4 { get; set; }

        public double mfsStdBF_5 { get; set; }

        /// <summary>
        /// This series has only five elements, _0 to _4, as do issMax and issTgt, so index 5 does
        /// not exist for these three.
        /// </summary>
        public double thSpAd_0 { get; set; }

        public double thSpAd_1 { get; set; }

        public double thSpAd_2 { get; set; }

        public double thSpAd_3 { get; set; }

        public double thSpAd_4 { get; set; }

        public double mfsStdBOr_0 { get; set; }

        public double mfsStdBOr_1 { get; set; }

        public double mfsStdBOr_2 { get; set; }

        public double mfsStdBOr_3 { get; set; }

        public double mfsStdBOr_4 { get; set; }

        public double mfsStdBOr_5 { get; set; }

        public double tmpCrRun { get; set; }

        /// <summary>
        /// This is a six-element series, and the single long dftMxEnb declared earlier stands apart
        /// from it.
        /// </summary>
        public double dftMx_0 { get; set; }

        public double dftMx_1 { get; set; }

        public double dftMx_2 { get; set; }

        public double dftMx_3 { get; set; }

        public double dftMx_4 { get; set; }

        public double dftMx_5 { get; set; }

        /// <summary>
        /// This pairs by name with rednMin, and both have six elements. The class holds them
        /// independently, so any order between matching elements comes from the caller.
        /// </summary>
        public double rednMax_0 { get; set; }

        public double rednMax_1 { get; set; }

        public double rednMax_2 { get; set; }

        public double rednMax_3 { get; set; }

        public double rednMax_4 { get; set; }

        public double rednMax_5 { get; set; }

        /// <summary>
        /// This series has five elements and the same shape as issTgt, which is declared much
        /// later.
        /// </summary>
        public double issMax_0 { get; set; }

        public double issMax_1 { get; set; }

        public double issMax_2 { get; set; }

        public double issMax_3 { get; set; }

        public double issMax_4 { get; set; }

        public double rmXfrThk { get; set; }

        public long allLube_0 { get; set; }

        public long allLube_1 { get; set; }

        public long allLube_2 { get; set; }

        public long allLube_3 { get; set; }

        public long allLube_4 { get; set; }

        public long allLube_5 { get; set; }

        public double tmpCrLT { get; set; }

        public double misAcc { get; set; }

        public double agcMax { get; set; }

        public double vwrThd { get; set; }

        public double crnOffAvg { get; set; }

        public double tailVwr { get; set; }

        /// <summary>
        /// This pairs with thkMin further down, as agcMax does with agcMin and vwrMax with vwrMin.
        /// None of these pairs is checked against the other.
        /// </summary>
        public double thkMax { get; set; }

        public double mfsStdBBF_0 { get; set; }

        public double mfsStdBBF_1 { get; set; }

        public double mfsStdBBF_2 { get; set; }

        public double mfsStdBBF_3 { get; set; }

        public double mfsStdBBF_4 { get; set; }

        public double mfsStdBBF_5 { get; set; }

        public double mfsAvgAF_0 { get; set; }

        public double mfsAvgAF_1 { get; set; }

        public double mfsAvgAF_2 { get; set; }

        public double mfsAvgAF_3 { get; set; }

        public double mfsAvgAF_4 { get; set; }

        public double mfsAvgAF_5 { get; set; }

        public string manChgName { get; set; }

        public double mfsStdABF_0 { get; set; }

        public double mfsStdABF_1 { get; set; }

        public double mfsStdABF_2 { get; set; }

        public double mfsStdABF_3 { get; set; }

        public double mfsStdABF_4 { get; set; }

        public double mfsStdABF_5 { get; set; }

        public double rednNar_0 { get; set; }

        public double rednNar_1 { get; set; }

        public double rednNar_2 { get; set; }

        public double rednNar_3 { get; set; }

        public double rednNar_4 { get; set; }

        public double rednNar_5 { get; set; }

        public double monGain { get; set; }

        public long noLube_0 { get; set; }

        public long noLube_1 { get; set; }

        public long noLube_2 { get; set; }

        public long noLube_3 { get; set; }

        public long noLube_4 { get; set; }

        public long noLube_5 { get; set; }

        public double mfsStdAAF_0 { get; set; }

        public double mfsStdAAF_1 { get; set; }

        public double mfsStdAAF_2 { get; set; }

        public double mfsStdAAF_3 { get; set; }

        public double mfsStdAAF_4 { get; set; }

        public double mfsStdAAF_5 { get; set; }

        public double mfsStdAF_0 { get; set; }

        public double mfsStdAF_1 { get; set; }

        public double mfsStdAF_2 { get; set; }

        public double mfsStdAF_3 { get; set; }

        public double mfsStdAF_4 { get; set; }

        public double mfsStdAF_5 { get; set; }

        public double tmpCrTLT { get; set; }

        public double rxTmpAvg { get; set; }

        public double tailAcc { get; set; }

        public double mfsStdBAF_0 { get; set; }

        public double mfsStdBAF_1 { get; set; }

        public double mfsStdBAF_2 { get; set; }

        public double mfsStdBAF_3 { get; set; }

        public double mfsStdBAF_4 { get; set; }

        public double mfsStdBAF_5 { get; set; }

        public double gmGain_0 { get; set; }

        public double gmGain_1 { get; set; }

        public double gmGain_2 { get; set; }

        public double gmGain_3 { get; set; }

        public double gmGain_4 { get; set; }

        public double gmGain_5 { get; set; }

        public double puTensClr { get; set; }

        public double rednWid_0 { get; set; }

        public double rednWid_1 { get; set; }

        public double rednWid_2 { get; set; }

        public double rednWid_3 { get; set; }

        public double rednWid_4 { get; set; }

        public double rednWid_5 { get; set; }

        public long autoLube_0 { get; set; }

        public long autoLube_1 { get; set; }

        public long autoLube_2 { get; set; }

        public long autoLube_3 { get; set; }

        public long autoLube_4 { get; set; }

        public long autoLube_5 { get; set; }

        /// <summary>
        /// This is one of four fbk fields: fbkTime, fbkBatch and fbkDate are strings, while fbkCtr
        /// is a long.
        /// </summary>
        public string fbkTime { get; set; }

        public double thkMin { get; set; }

        /// <summary>
        /// This series has five elements (_0 to _4), matching issMax.
        /// </summary>
        public double issTgt_0 { get; set; }

        public double issTgt_1 { get; set; }

        public double issTgt_2 { get; set; }

        public double issTgt_3 { get; set; }

        public double issTgt_4 { get; set; }

        /// <summary>
        /// This series has six elements and the same shape as pwrFct near the end of the class.
        /// </summary>
        public double pwrFctAlt_0 { get; set; }

        public double pwrFctAlt_1 { get; set; }

        public double pwrFctAlt_2 { get; set; }

        public double pwrFctAlt_3 { get; set; }

        public double pwrFctAlt_4 { get; set; }

        public double pwrFctAlt_5 { get; set; }

        public double mfsAvgOr_0 { get; set; }

        public double mfsAvgOr_1 { get; set; }

        public double mfsAvgOr_2 { get; set; }

        public double mfsAvgOr_3 { get; set; }

        public double mfsAvgOr_4 { get; set; }

        public double mfsAvgOr_5 { get; set; }

        public double vwrMax { get; set; }

        public string fbkBatch { get; set; }

        public double clrAcc { get; set; }

        public double rThFrc_0 { get; set; }

        public double rThFrc_1 { get; set; }

        public double rThFrc_2 { get; set; }

        public double rThFrc_3 { get; set; }

        public double rThFrc_4 { get; set; }

        public double rThFrc_5 { get; set; }

        public double thkOff { get; set; }

        public double errVar_0 { get; set; }

        public double errVar_1 { get; set; }

        public double errVar_2 { get; set; }

        public double errVar_3 { get; set; }

        public double errVar_4 { get; set; }

        public double errVar_5 { get; set; }

        public double thkOffAvg { get; set; }

        public double vwrMin { get; set; }

        public double pufNar_0 { get; set; }

        public double pufNar_1 { get; set; }

        public double pufNar_2 { get; set; }

        public double pufNar_3 { get; set; }

        public double pufNar_4 { get; set; }

        public double pufNar_5 { get; set; }

        public double thkAvg_0 { get; set; }

        public double thkAvg_1 { get; set; }

        public double thkAvg_2 { get; set; }

        public double thkAvg_3 { get; set; }

        public double thkAvg_4 { get; set; }

        public double thkAvg_5 { get; set; }

        public string fbkDate { get; set; }

        public long fbkCtr { get; set; }

        public double agcMin { get; set; }

        public double errAvg_0 { get; set; }

        public double errAvg_1 { get; set; }

        public double errAvg_2 { get; set; }

        public double errAvg_3 { get; set; }

        public double errAvg_4 { get; set; }

        public double errAvg_5 { get; set; }

        public double wrCrnOff_0 { get; set; }

        public double wrCrnOff_1 { get; set; }

        public double wrCrnOff_2 { get; set; }

        public double wrCrnOff_3 { get; set; }

        public double wrCrnOff_4 { get; set; }

        public double wrCrnOff_5 { get; set; }

        public double mfsStdOr_0 { get; set; }

        public double mfsStdOr_1 { get; set; }

        public double mfsStdOr_2 { get; set; }

        public double mfsStdOr_3 { get; set; }

        public double mfsStdOr_4 { get; set; }

        public double mfsStdOr_5 { get; set; }

        public long halfLube_0 { get; set; }

        public long halfLube_1 { get; set; }

        public long halfLube_2 { get; set; }

        public long halfLube_3 { get; set; }

        public long halfLube_4 { get; set; }

        public long halfLube_5 { get; set; }

        public long fmDumy_0 { get; set; }

        public long fmDumy_1 { get; set; }

        public long fmDumy_2 { get; set; }

        public long fmDumy_3 { get; set; }

        public long fmDumy_4 { get; set; }

        public long fmDumy_5 { get; set; }

        public double bFrcNar_0 { get; set; }

        public double bFrcNar_1 { get; set; }

        public double bFrcNar_2 { get; set; }

        public double bFrcNar_3 { get; set; }

        public double bFrcNar_4 { get; set; }

        public double bFrcNar_5 { get; set; }

        public double pwrFct_0 { get; set; }

        public double pwrFct_1 { get; set; }

        public double pwrFct_2 { get; set; }

        public double pwrFct_3 { get; set; }

        public double pwrFct_4 { get; set; }

        public double pwrFct_5 { get; set; }

        public long hydroBlast_0 { get; set; }

        public long hydroBlast_1 { get; set; }

        public long hydroBlast_2 { get; set; }

        public long hydroBlast_3 { get; set; }

        public long hydroBlast_4 { get; set; }

        public long hydroBlast_5 { get; set; }

        /// <summary>
        /// This is the last property, declared apart from tmpOff and tmpOffT, which sit together
        /// earlier.
        /// </summary>
        public double tmpOffAvg { get; set; }
    }
}
