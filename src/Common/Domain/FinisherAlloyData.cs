using System;

namespace MessageManagerDataSource.Common.Domain
{
    /// <summary>
    /// 炉料合金表
    /// </summary>
    public class FinisherAlloyData
    {
        /// <summary>
        /// 主键
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        ///         创建时间
        /// </summary>
        public DateTime CreateDate { get; set; }
       
        /// <summary>
        ///1      
        /// </summary>
        public Double tmpCrFtd_0 { get; set; }
        /// <summary>
        ///2      
        /// </summary>
        public Double tmpCrFtd_1 { get; set; }
        /// <summary>
        ///3      
        /// </summary>
        public Double tmpCrFtd_2 { get; set; }
        /// <summary>
        ///4      
        /// </summary>
        public Double tmpCrFtd_3 { get; set; }
        /// <summary>
        ///5      
        /// </summary>
        public Double tmpCrFtd_4 { get; set; }
        /// <summary>
        ///6      
        /// </summary>
        public Double tmpCrFtd_5 { get; set; }
        /// <summary>
        ///7      
        /// </summary>
        public Double tmpCrFtd_6 { get; set; }
        /// <summary>
        ///8      
        /// </summary>
        public Double tmpCrFtd_7 { get; set; }
        /// <summary>
        ///9      
        /// </summary>
        public Double tmpCrFtd_8 { get; set; }
        /// <summary>
        ///10      
        /// </summary>
        public Double tmpCrFtd_9 { get; set; }
        /// <summary>
        ///11      
        /// </summary>
        public Double baseChem_pct_O { get; set; }
        /// <summary>
        ///12      
        /// </summary>
        public Double baseChem_pct_N { get; set; }
        /// <summary>
        ///13      
        /// </summary>
        public Double baseChem_pct_MO { get; set; }
        /// <summary>
        ///14      
        /// </summary>
        public Double baseChem_pct_MN { get; set; }
        /// <summary>
        ///15      
        /// </summary>
        public Double baseChem_pct_PB { get; set; }
        /// <summary>
        ///16      
        /// </summary>
        public Double baseChem_pct_C { get; set; }
        /// <summary>
        ///17      
        /// </summary>
        public Double baseChem_pct_B { get; set; }
        /// <summary>
        ///18      
        /// </summary>
        public Double baseChem_pct_SB { get; set; }
        /// <summary>
        ///19      
        /// </summary>
        public Double baseChem_pct_AS { get; set; }
        /// <summary>
        ///20      
        /// </summary>
        public Double baseChem_pct_TE { get; set; }
        /// <summary>
        ///21      
        /// </summary>
        public Double baseChem_pct_W { get; set; }
        /// <summary>
        ///22      
        /// </summary>
        public Double baseChem_pct_TI { get; set; }
        /// <summary>
        ///23      
        /// </summary>
        public Double baseChem_pct_P { get; set; }
        /// <summary>
        ///24      
        /// </summary>
        public Double baseChem_pct_S { get; set; }
        /// <summary>
        ///25      
        /// </summary>
        public Double baseChem_pct_V { get; set; }
        /// <summary>
        ///26      
        /// </summary>
        public Double baseChem_pct_CA { get; set; }
        /// <summary>
        ///27      
        /// </summary>
        public Double baseChem_pct_CO { get; set; }
        /// <summary>
        ///28      
        /// </summary>
        public Double baseChem_pct_CU { get; set; }
        /// <summary>
        ///29      
        /// </summary>
        public Double baseChem_pct_CR { get; set; }
        /// <summary>
        ///30      
        /// </summary>
        public Double baseChem_pct_BI { get; set; }
        /// <summary>
        ///31      
        /// </summary>
        public Double baseChem_pct_SE { get; set; }
        /// <summary>
        ///32      
        /// </summary>
        public Double baseChem_pct_MG { get; set; }
        /// <summary>
        ///33      
        /// </summary>
        public Double baseChem_pct_NB { get; set; }
        /// <summary>
        ///34      
        /// </summary>
        public Double baseChem_pct_SN { get; set; }
        /// <summary>
        ///35      
        /// </summary>
        public Double baseChem_pct_NI { get; set; }
        /// <summary>
        ///36      
        /// </summary>
        public Double baseChem_pct_SI { get; set; }
        /// <summary>
        ///37      
        /// </summary>
        public Double baseChem_pct_ZR { get; set; }
        /// <summary>
        ///38      
        /// </summary>
        public Double baseChem_pct_FE { get; set; }
        /// <summary>
        ///39      
        /// </summary>
        public Double baseChem_pct_ZN { get; set; }
        /// <summary>
        ///40      
        /// </summary>
        public Double baseChem_pct_NA { get; set; }
        /// <summary>
        ///41      
        /// </summary>
        public Int64 hydroBlast_0 { get; set; }
        /// <summary>
        ///42      
        /// </summary>
        public Int64 hydroBlast_1 { get; set; }
        /// <summary>
        ///43      
        /// </summary>
        public Int64 hydroBlast_2 { get; set; }
        /// <summary>
        ///44      
        /// </summary>
        public Int64 hydroBlast_3 { get; set; }
        /// <summary>
        ///45      
        /// </summary>
        public Int64 hydroBlast_4 { get; set; }
        /// <summary>
        ///46      
        /// </summary>
        public Int64 hydroBlast_5 { get; set; }
        /// <summary>
        ///47      
        /// </summary>
        public Int64 noLube_0 { get; set; }
        /// <summary>
        ///48      
        /// </summary>
        public Int64 noLube_1 { get; set; }
        /// <summary>
        ///49      
        /// </summary>
        public Int64 noLube_2 { get; set; }
        /// <summary>
        ///50      
        /// </summary>
        public Int64 noLube_3 { get; set; }
        /// <summary>
        ///51      
        /// </summary>
        public Int64 noLube_4 { get; set; }
        /// <summary>
        ///52      
        /// </summary>
        public Int64 noLube_5 { get; set; }
        /// <summary>
        ///53      
        /// </summary>
        public Int64 fmDumy_0 { get; set; }
        /// <summary>
        ///54      
        /// </summary>
        public Int64 fmDumy_1 { get; set; }
        /// <summary>
        ///55      
        /// </summary>
        public Int64 fmDumy_2 { get; set; }
        /// <summary>
        ///56      
        /// </summary>
        public Int64 fmDumy_3 { get; set; }
        /// <summary>
        ///57      
        /// </summary>
        public Int64 fmDumy_4 { get; set; }
        /// <summary>
        ///58      
        /// </summary>
        public Int64 fmDumy_5 { get; set; }
        /// <summary>
        ///59      
        /// </summary>
        public Double sorStdDwnTimDly { get; set; }
        /// <summary>
        ///60      
        /// </summary>
        public Double thCond { get; set; }
        /// <summary>
        ///61      
        /// </summary>
        public Double emissScan { get; set; }
        /// <summary>
        ///62      
        /// </summary>
        public Double emiss { get; set; }
        /// <summary>
        ///63      
        /// </summary>
        public Double mfsHrdBBF_0 { get; set; }
        /// <summary>
        ///64      
        /// </summary>
        public Double mfsHrdBBF_1 { get; set; }
        /// <summary>
        ///65      
        /// </summary>
        public Double mfsHrdBBF_2 { get; set; }
        /// <summary>
        ///66      
        /// </summary>
        public Double mfsHrdBBF_3 { get; set; }
        /// <summary>
        ///67      
        /// </summary>
        public Double mfsHrdBBF_4 { get; set; }
        /// <summary>
        ///68      
        /// </summary>
        public Double mfsHrdBBF_5 { get; set; }
        /// <summary>
        ///69      
        /// </summary>
        public Double mfsHrdBBF_6 { get; set; }
        /// <summary>
        ///70      
        /// </summary>
        public Double mfsHrdBBF_7 { get; set; }
        /// <summary>
        ///71      
        /// </summary>
        public Double mfsHrdBBF_8 { get; set; }
        /// <summary>
        ///72      
        /// </summary>
        public Double mfsHrdBBF_9 { get; set; }
        /// <summary>
        ///73      
        /// </summary>
        public Int64 tblNo { get; set; }
        /// <summary>
        ///74      
        /// </summary>
        public Double hrdCtr { get; set; }
        /// <summary>
        ///75      
        /// </summary>
        public Double emissExit { get; set; }
        /// <summary>
        ///76      
        /// </summary>
        public Double emissEntry { get; set; }
        /// <summary>
        ///77      
        /// </summary>
        public Int64 halfLube_0 { get; set; }
        /// <summary>
        ///78      
        /// </summary>
        public Int64 halfLube_1 { get; set; }
        /// <summary>
        ///79      
        /// </summary>
        public Int64 halfLube_2 { get; set; }
        /// <summary>
        ///80      
        /// </summary>
        public Int64 halfLube_3 { get; set; }
        /// <summary>
        ///81      
        /// </summary>
        public Int64 halfLube_4 { get; set; }
        /// <summary>
        ///82      
        /// </summary>
        public Int64 halfLube_5 { get; set; }
        /// <summary>
        ///83      
        /// </summary>
        public Double tenModAlt { get; set; }
        /// <summary>
        ///84      
        /// </summary>
        public String manChgDate { get; set; }
        /// <summary>
        ///85      
        /// </summary>
        public Double tenMod { get; set; }
        /// <summary>
        ///86      
        /// </summary>
        public Int64 autoLube_0 { get; set; }
        /// <summary>
        ///87      
        /// </summary>
        public Int64 autoLube_1 { get; set; }
        /// <summary>
        ///88      
        /// </summary>
        public Int64 autoLube_2 { get; set; }
        /// <summary>
        ///89      
        /// </summary>
        public Int64 autoLube_3 { get; set; }
        /// <summary>
        ///90      
        /// </summary>
        public Int64 autoLube_4 { get; set; }
        /// <summary>
        ///91      
        /// </summary>
        public Int64 autoLube_5 { get; set; }
        /// <summary>
        ///92      
        /// </summary>
        public Double spare1_0 { get; set; }
        /// <summary>
        ///93      
        /// </summary>
        public Double spare1_1 { get; set; }
        /// <summary>
        ///94      
        /// </summary>
        public Double spare1_2 { get; set; }
        /// <summary>
        ///95      
        /// </summary>
        public Double spare1_3 { get; set; }
        /// <summary>
        ///96      
        /// </summary>
        public Double spare1_4 { get; set; }
        /// <summary>
        ///97      
        /// </summary>
        public Double spare1_5 { get; set; }
        /// <summary>
        ///98      
        /// </summary>
        public Double monGainMod { get; set; }
        /// <summary>
        ///99      
        /// </summary>
        public Int64 allLube_0 { get; set; }
        /// <summary>
        ///100      
        /// </summary>
        public Int64 allLube_1 { get; set; }
        /// <summary>
        ///101      
        /// </summary>
        public Int64 allLube_2 { get; set; }
        /// <summary>
        ///102      
        /// </summary>
        public Int64 allLube_3 { get; set; }
        /// <summary>
        ///103      
        /// </summary>
        public Int64 allLube_4 { get; set; }
        /// <summary>
        ///104      
        /// </summary>
        public Int64 allLube_5 { get; set; }
        /// <summary>
        ///105      
        /// </summary>
        public Int64 useChem { get; set; }
        /// <summary>
        ///106      
        /// </summary>
        public Int64 autoSpurt_0 { get; set; }
        /// <summary>
        ///107      
        /// </summary>
        public Int64 autoSpurt_1 { get; set; }
        /// <summary>
        ///108      
        /// </summary>
        public Int64 autoSpurt_2 { get; set; }
        /// <summary>
        ///109      
        /// </summary>
        public Int64 autoSpurt_3 { get; set; }
        /// <summary>
        ///110      
        /// </summary>
        public Int64 autoSpurt_4 { get; set; }
        /// <summary>
        ///111      
        /// </summary>
        public Int64 autoSpurt_5 { get; set; }
        /// <summary>
        ///112      
        /// </summary>
        public Double thSpAd_0_0 { get; set; }
        /// <summary>
        ///113      
        /// </summary>
        public Double thSpAd_0_1 { get; set; }
        /// <summary>
        ///114      
        /// </summary>
        public Double thSpAd_0_2 { get; set; }
        /// <summary>
        ///115      
        /// </summary>
        public Double thSpAd_0_3 { get; set; }
        /// <summary>
        ///116      
        /// </summary>
        public Double thSpAd_0_4 { get; set; }
        /// <summary>
        ///117      
        /// </summary>
        public Double thSpAd_1_0 { get; set; }
        /// <summary>
        ///118      
        /// </summary>
        public Double thSpAd_1_1 { get; set; }
        /// <summary>
        ///119      
        /// </summary>
        public Double thSpAd_1_2 { get; set; }
        /// <summary>
        ///120      
        /// </summary>
        public Double thSpAd_1_3 { get; set; }
        /// <summary>
        ///121      
        /// </summary>
        public Double thSpAd_1_4 { get; set; }
        /// <summary>
        ///122      
        /// </summary>
        public Double thSpAd_2_0 { get; set; }
        /// <summary>
        ///123      
        /// </summary>
        public Double thSpAd_2_1 { get; set; }
        /// <summary>
        ///124      
        /// </summary>
        public Double thSpAd_2_2 { get; set; }
        /// <summary>
        ///125      
        /// </summary>
        public Double thSpAd_2_3 { get; set; }
        /// <summary>
        ///126      
        /// </summary>
        public Double thSpAd_2_4 { get; set; }
        /// <summary>
        ///127      
        /// </summary>
        public Double hrdFct { get; set; }
        /// <summary>
        ///128      
        /// </summary>
        public Int64 famPtr { get; set; }
        /// <summary>
        ///129      
        /// </summary>
        public Double slipCoef_0 { get; set; }
        /// <summary>
        ///130      
        /// </summary>
        public Double slipCoef_1 { get; set; }
        /// <summary>
        ///131      
        /// </summary>
        public Double slipCoef_2 { get; set; }
        /// <summary>
        ///132      
        /// </summary>
        public Double slipCoef_3 { get; set; }
        /// <summary>
        ///133      
        /// </summary>
        public Double slipCoef_4 { get; set; }
        /// <summary>
        ///134      
        /// </summary>
        public Double slipCoef_5 { get; set; }
        /// <summary>
        ///135      
        /// </summary>
        public String fbkDate { get; set; }
        /// <summary>
        ///136      
        /// </summary>
        public Double mfsHrdOr_0 { get; set; }
        /// <summary>
        ///137      
        /// </summary>
        public Double mfsHrdOr_1 { get; set; }
        /// <summary>
        ///138      
        /// </summary>
        public Double mfsHrdOr_2 { get; set; }
        /// <summary>
        ///139      
        /// </summary>
        public Double mfsHrdOr_3 { get; set; }
        /// <summary>
        ///140      
        /// </summary>
        public Double mfsHrdOr_4 { get; set; }
        /// <summary>
        ///141      
        /// </summary>
        public Double mfsHrdOr_5 { get; set; }
        /// <summary>
        ///142      
        /// </summary>
        public Double mfsHrdOr_6 { get; set; }
        /// <summary>
        ///143      
        /// </summary>
        public Double mfsHrdOr_7 { get; set; }
        /// <summary>
        ///144      
        /// </summary>
        public Double mfsHrdOr_8 { get; set; }
        /// <summary>
        ///145      
        /// </summary>
        public Double mfsHrdOr_9 { get; set; }
        /// <summary>
        ///146      
        /// </summary>
        public Double tmpCrLT { get; set; }
        /// <summary>
        ///147      
        /// </summary>
        public Int64 pracCode { get; set; }
        /// <summary>
        ///148      
        /// </summary>
        public Double tmpOffVHFtd_0 { get; set; }
        /// <summary>
        ///149      
        /// </summary>
        public Double tmpOffVHFtd_1 { get; set; }
        /// <summary>
        ///150      
        /// </summary>
        public Double tmpOffVHFtd_2 { get; set; }
        /// <summary>
        ///151      
        /// </summary>
        public Double tmpOffVHFtd_3 { get; set; }
        /// <summary>
        ///152      
        /// </summary>
        public Double tmpOffVHFtd_4 { get; set; }
        /// <summary>
        ///153      
        /// </summary>
        public Double tmpOffVHFtd_5 { get; set; }
        /// <summary>
        ///154      
        /// </summary>
        public Double tmpOffVHFtd_6 { get; set; }
        /// <summary>
        ///155      
        /// </summary>
        public Double tmpOffVHFtd_7 { get; set; }
        /// <summary>
        ///156      
        /// </summary>
        public Double tmpOffVHFtd_8 { get; set; }
        /// <summary>
        ///157      
        /// </summary>
        public Double tmpOffVHFtd_9 { get; set; }
        /// <summary>
        ///158      
        /// </summary>
        public Int64 tcmode { get; set; }
        /// <summary>
        ///159      
        /// </summary>
        public Double mfsHrdABF_0 { get; set; }
        /// <summary>
        ///160      
        /// </summary>
        public Double mfsHrdABF_1 { get; set; }
        /// <summary>
        ///161      
        /// </summary>
        public Double mfsHrdABF_2 { get; set; }
        /// <summary>
        ///162      
        /// </summary>
        public Double mfsHrdABF_3 { get; set; }
        /// <summary>
        ///163      
        /// </summary>
        public Double mfsHrdABF_4 { get; set; }
        /// <summary>
        ///164      
        /// </summary>
        public Double mfsHrdABF_5 { get; set; }
        /// <summary>
        ///165      
        /// </summary>
        public Double mfsHrdABF_6 { get; set; }
        /// <summary>
        ///166      
        /// </summary>
        public Double mfsHrdABF_7 { get; set; }
        /// <summary>
        ///167      
        /// </summary>
        public Double mfsHrdABF_8 { get; set; }
        /// <summary>
        ///168      
        /// </summary>
        public Double mfsHrdABF_9 { get; set; }
        /// <summary>
        ///169      
        /// </summary>
        public Double mfsHrdAF_0 { get; set; }
        /// <summary>
        ///170      
        /// </summary>
        public Double mfsHrdAF_1 { get; set; }
        /// <summary>
        ///171      
        /// </summary>
        public Double mfsHrdAF_2 { get; set; }
        /// <summary>
        ///172      
        /// </summary>
        public Double mfsHrdAF_3 { get; set; }
        /// <summary>
        ///173      
        /// </summary>
        public Double mfsHrdAF_4 { get; set; }
        /// <summary>
        ///174      
        /// </summary>
        public Double mfsHrdAF_5 { get; set; }
        /// <summary>
        ///175      
        /// </summary>
        public Double mfsHrdAF_6 { get; set; }
        /// <summary>
        ///176      
        /// </summary>
        public Double mfsHrdAF_7 { get; set; }
        /// <summary>
        ///177      
        /// </summary>
        public Double mfsHrdAF_8 { get; set; }
        /// <summary>
        ///178      
        /// </summary>
        public Double mfsHrdAF_9 { get; set; }
        /// <summary>
        ///179      
        /// </summary>
        public Int64 agcHrdCtr { get; set; }
        /// <summary>
        ///180      
        /// </summary>
        public String manChgName { get; set; }
        /// <summary>
        ///181      
        /// </summary>
        public Double pwrFctMod_0 { get; set; }
        /// <summary>
        ///182      
        /// </summary>
        public Double pwrFctMod_1 { get; set; }
        /// <summary>
        ///183      
        /// </summary>
        public Double pwrFctMod_2 { get; set; }
        /// <summary>
        ///184      
        /// </summary>
        public Double pwrFctMod_3 { get; set; }
        /// <summary>
        ///185      
        /// </summary>
        public Double pwrFctMod_4 { get; set; }
        /// <summary>
        ///186      
        /// </summary>
        public Double pwrFctMod_5 { get; set; }
        /// <summary>
        ///187      
        /// </summary>
        public Double thkRunMaxBp_0 { get; set; }
        /// <summary>
        ///188      
        /// </summary>
        public Double thkRunMaxBp_1 { get; set; }
        /// <summary>
        ///189      
        /// </summary>
        public Double thkRunMaxBp_2 { get; set; }
        /// <summary>
        ///190      
        /// </summary>
        public Double thkRunMaxBp_3 { get; set; }
        /// <summary>
        ///191      
        /// </summary>
        public Double thkRunMaxBp_4 { get; set; }
        /// <summary>
        ///192      
        /// </summary>
        public Double thkThdMaxBp_0 { get; set; }
        /// <summary>
        ///193      
        /// </summary>
        public Double thkThdMaxBp_1 { get; set; }
        /// <summary>
        ///194      
        /// </summary>
        public Double thkThdMaxBp_2 { get; set; }
        /// <summary>
        ///195      
        /// </summary>
        public Double thkThdMaxBp_3 { get; set; }
        /// <summary>
        ///196      
        /// </summary>
        public Double thkThdMaxBp_4 { get; set; }
        /// <summary>
        ///197      
        /// </summary>
        public Double vwrMin_0 { get; set; }
        /// <summary>
        ///198      
        /// </summary>
        public Double vwrMin_1 { get; set; }
        /// <summary>
        ///199      
        /// </summary>
        public Double vwrMin_2 { get; set; }
        /// <summary>
        ///200      
        /// </summary>
        public Double vwrMin_3 { get; set; }
        /// <summary>
        ///201      
        /// </summary>
        public Double vwrMin_4 { get; set; }
        /// <summary>
        ///202      
        /// </summary>
        public Double spHeat { get; set; }
        /// <summary>
        ///203      
        /// </summary>
        public Double normHard { get; set; }
        /// <summary>
        ///204      
        /// </summary>
        public Double mfsHrdBAF_0 { get; set; }
        /// <summary>
        ///205      
        /// </summary>
        public Double mfsHrdBAF_1 { get; set; }
        /// <summary>
        ///206      
        /// </summary>
        public Double mfsHrdBAF_2 { get; set; }
        /// <summary>
        ///207      
        /// </summary>
        public Double mfsHrdBAF_3 { get; set; }
        /// <summary>
        ///208      
        /// </summary>
        public Double mfsHrdBAF_4 { get; set; }
        /// <summary>
        ///209      
        /// </summary>
        public Double mfsHrdBAF_5 { get; set; }
        /// <summary>
        ///210      
        /// </summary>
        public Double mfsHrdBAF_6 { get; set; }
        /// <summary>
        ///211      
        /// </summary>
        public Double mfsHrdBAF_7 { get; set; }
        /// <summary>
        ///212      
        /// </summary>
        public Double mfsHrdBAF_8 { get; set; }
        /// <summary>
        ///213      
        /// </summary>
        public Double mfsHrdBAF_9 { get; set; }
        /// <summary>
        ///214      
        /// </summary>
        public Double vwrThdMax_0 { get; set; }
        /// <summary>
        ///215      
        /// </summary>
        public Double vwrThdMax_1 { get; set; }
        /// <summary>
        ///216      
        /// </summary>
        public Double vwrThdMax_2 { get; set; }
        /// <summary>
        ///217      
        /// </summary>
        public Double vwrThdMax_3 { get; set; }
        /// <summary>
        ///218      
        /// </summary>
        public Double vwrThdMax_4 { get; set; }
        /// <summary>
        ///219      
        /// </summary>
        public Double agcMin { get; set; }
        /// <summary>
        ///220      
        /// </summary>
        public Double pufModWid_0 { get; set; }
        /// <summary>
        ///221      
        /// </summary>
        public Double pufModWid_1 { get; set; }
        /// <summary>
        ///222      
        /// </summary>
        public Double pufModWid_2 { get; set; }
        /// <summary>
        ///223      
        /// </summary>
        public Double pufModWid_3 { get; set; }
        /// <summary>
        ///224      
        /// </summary>
        public Double pufModWid_4 { get; set; }
        /// <summary>
        ///225      
        /// </summary>
        public Double pufModWid_5 { get; set; }
        /// <summary>
        ///226      
        /// </summary>
        public Double agcHrd { get; set; }
        /// <summary>
        ///227      
        /// </summary>
        public Double clrLeadSpd { get; set; }
        /// <summary>
        ///228      
        /// </summary>
        public Int64 xryAbsIdx { get; set; }
        /// <summary>
        ///229      
        /// </summary>
        public Double thkVwrMinBp_0 { get; set; }
        /// <summary>
        ///230      
        /// </summary>
        public Double thkVwrMinBp_1 { get; set; }
        /// <summary>
        ///231      
        /// </summary>
        public Double thkVwrMinBp_2 { get; set; }
        /// <summary>
        ///232      
        /// </summary>
        public Double thkVwrMinBp_3 { get; set; }
        /// <summary>
        ///233      
        /// </summary>
        public Double thkVwrMinBp_4 { get; set; }
        /// <summary>
        ///234      
        /// </summary>
        public Double tmpTlOff { get; set; }
        /// <summary>
        ///235      
        /// </summary>
        public Double tmpBase { get; set; }
        /// <summary>
        ///236      
        /// </summary>
        public Int64 fCpTyp { get; set; }
        /// <summary>
        ///237      
        /// </summary>
        public Double agcMax { get; set; }
        /// <summary>
        ///238      
        /// </summary>
        public String fbkTime { get; set; }
        /// <summary>
        ///239      
        /// </summary>
        public String fbkBatch { get; set; }
        /// <summary>
        ///240      
        /// </summary>
        public Double tfxDbHi { get; set; }
        /// <summary>
        ///241      
        /// </summary>
        public Double fCnstF { get; set; }
        /// <summary>
        ///242      
        /// </summary>
        public Double gmGainMod { get; set; }
        /// <summary>
        ///243      
        /// </summary>
        public Double densFm { get; set; }
        /// <summary>
        ///244      
        /// </summary>
        public Double fePyrOff { get; set; }
        /// <summary>
        ///245      
        /// </summary>
        public Int64 ftdCtr_0 { get; set; }
        /// <summary>
        ///246      
        /// </summary>
        public Int64 ftdCtr_1 { get; set; }
        /// <summary>
        ///247      
        /// </summary>
        public Int64 ftdCtr_2 { get; set; }
        /// <summary>
        ///248      
        /// </summary>
        public Int64 ftdCtr_3 { get; set; }
        /// <summary>
        ///249      
        /// </summary>
        public Int64 ftdCtr_4 { get; set; }
        /// <summary>
        ///250      
        /// </summary>
        public Int64 ftdCtr_5 { get; set; }
        /// <summary>
        ///251      
        /// </summary>
        public Int64 ftdCtr_6 { get; set; }
        /// <summary>
        ///252      
        /// </summary>
        public Int64 ftdCtr_7 { get; set; }
        /// <summary>
        ///253      
        /// </summary>
        public Int64 ftdCtr_8 { get; set; }
        /// <summary>
        ///254      
        /// </summary>
        public Int64 ftdCtr_9 { get; set; }
        /// <summary>
        ///255      
        /// </summary>
        public Int64 fbkCtr { get; set; }
        /// <summary>
        ///256      
        /// </summary>
        public Double ftdThk_0 { get; set; }
        /// <summary>
        ///257      
        /// </summary>
        public Double ftdThk_1 { get; set; }
        /// <summary>
        ///258      
        /// </summary>
        public Double ftdThk_2 { get; set; }
        /// <summary>
        ///259      
        /// </summary>
        public Double ftdThk_3 { get; set; }
        /// <summary>
        ///260      
        /// </summary>
        public Double ftdThk_4 { get; set; }
        /// <summary>
        ///261      
        /// </summary>
        public Double ftdThk_5 { get; set; }
        /// <summary>
        ///262      
        /// </summary>
        public Double ftdThk_6 { get; set; }
        /// <summary>
        ///263      
        /// </summary>
        public Double ftdThk_7 { get; set; }
        /// <summary>
        ///264      
        /// </summary>
        public Double ftdThk_8 { get; set; }
        /// <summary>
        ///265      
        /// </summary>
        public Double ftdThk_9 { get; set; }
        /// <summary>
        ///266      
        /// </summary>
        public Double tmpOffFtd_0 { get; set; }
        /// <summary>
        ///267      
        /// </summary>
        public Double tmpOffFtd_1 { get; set; }
        /// <summary>
        ///268      
        /// </summary>
        public Double tmpOffFtd_2 { get; set; }
        /// <summary>
        ///269      
        /// </summary>
        public Double tmpOffFtd_3 { get; set; }
        /// <summary>
        ///270      
        /// </summary>
        public Double tmpOffFtd_4 { get; set; }
        /// <summary>
        ///271      
        /// </summary>
        public Double tmpOffFtd_5 { get; set; }
        /// <summary>
        ///272      
        /// </summary>
        public Double tmpOffFtd_6 { get; set; }
        /// <summary>
        ///273      
        /// </summary>
        public Double tmpOffFtd_7 { get; set; }
        /// <summary>
        ///274      
        /// </summary>
        public Double tmpOffFtd_8 { get; set; }
        /// <summary>
        ///275      
        /// </summary>
        public Double tmpOffFtd_9 { get; set; }
        /// <summary>
        ///276      
        /// </summary>
        public String alloy { get; set; }
        /// <summary>
        ///277      
        /// </summary>
        public Double eCnstF { get; set; }
        /// <summary>
        ///278      
        /// </summary>
        public Double mfsHrdBF_0 { get; set; }
        /// <summary>
        ///279      
        /// </summary>
        public Double mfsHrdBF_1 { get; set; }
        /// <summary>
        ///280      
        /// </summary>
        public Double mfsHrdBF_2 { get; set; }
        /// <summary>
        ///281      
        /// </summary>
        public Double mfsHrdBF_3 { get; set; }
        /// <summary>
        ///282      
        /// </summary>
        public Double mfsHrdBF_4 { get; set; }
        /// <summary>
        ///283      
        /// </summary>
        public Double mfsHrdBF_5 { get; set; }
        /// <summary>
        ///284      
        /// </summary>
        public Double mfsHrdBF_6 { get; set; }
        /// <summary>
        ///285      
        /// </summary>
        public Double mfsHrdBF_7 { get; set; }
        /// <summary>
        ///286      
        /// </summary>
        public Double mfsHrdBF_8 { get; set; }
        /// <summary>
        ///287      
        /// </summary>
        public Double mfsHrdBF_9 { get; set; }
        /// <summary>
        ///288      
        /// </summary>
        public Double mfsHrdAAF_0 { get; set; }
        /// <summary>
        ///289      
        /// </summary>
        public Double mfsHrdAAF_1 { get; set; }
        /// <summary>
        ///290      
        /// </summary>
        public Double mfsHrdAAF_2 { get; set; }
        /// <summary>
        ///291      
        /// </summary>
        public Double mfsHrdAAF_3 { get; set; }
        /// <summary>
        ///292      
        /// </summary>
        public Double mfsHrdAAF_4 { get; set; }
        /// <summary>
        ///293      
        /// </summary>
        public Double mfsHrdAAF_5 { get; set; }
        /// <summary>
        ///294      
        /// </summary>
        public Double mfsHrdAAF_6 { get; set; }
        /// <summary>
        ///295      
        /// </summary>
        public Double mfsHrdAAF_7 { get; set; }
        /// <summary>
        ///296      
        /// </summary>
        public Double mfsHrdAAF_8 { get; set; }
        /// <summary>
        ///297      
        /// </summary>
        public Double mfsHrdAAF_9 { get; set; }
        /// <summary>
        ///298      
        /// </summary>
        public Double tfxDbLo { get; set; }
        /// <summary>
        ///299      
        /// </summary>
        public Int64 ftdTbl { get; set; }
        /// <summary>
        ///300      
        /// </summary>
        public Double chemMod_pct_O { get; set; }
        /// <summary>
        ///301      
        /// </summary>
        public Double chemMod_pct_N { get; set; }
        /// <summary>
        ///302      
        /// </summary>
        public Double chemMod_pct_MO { get; set; }
        /// <summary>
        ///303      
        /// </summary>
        public Double chemMod_pct_MN { get; set; }
        /// <summary>
        ///304      
        /// </summary>
        public Double chemMod_pct_PB { get; set; }
        /// <summary>
        ///305      
        /// </summary>
        public Double chemMod_pct_C { get; set; }
        /// <summary>
        ///306      
        /// </summary>
        public Double chemMod_pct_B { get; set; }
        /// <summary>
        ///307      
        /// </summary>
        public Double chemMod_pct_SB { get; set; }
        /// <summary>
        ///308      
        /// </summary>
        public Double chemMod_pct_AS { get; set; }
        /// <summary>
        ///309      
        /// </summary>
        public Double chemMod_pct_TE { get; set; }
        /// <summary>
        ///310      
        /// </summary>
        public Double chemMod_pct_W { get; set; }
        /// <summary>
        ///311      
        /// </summary>
        public Double chemMod_pct_TI { get; set; }
        /// <summary>
        ///312      
        /// </summary>
        public Double chemMod_pct_P { get; set; }
        /// <summary>
        ///313      
        /// </summary>
        public Double chemMod_pct_S { get; set; }
        /// <summary>
        ///314      
        /// </summary>
        public Double chemMod_pct_V { get; set; }
        /// <summary>
        ///315      
        /// </summary>
        public Double chemMod_pct_CA { get; set; }
        /// <summary>
        ///316      
        /// </summary>
        public Double chemMod_pct_CO { get; set; }
        /// <summary>
        ///317      
        /// </summary>
        public Double chemMod_pct_CU { get; set; }
        /// <summary>
        ///318      
        /// </summary>
        public Double chemMod_pct_CR { get; set; }
        /// <summary>
        ///319      
        /// </summary>
        public Double chemMod_pct_BI { get; set; }
        /// <summary>
        ///320      
        /// </summary>
        public Double chemMod_pct_SE { get; set; }
        /// <summary>
        ///321      
        /// </summary>
        public Double chemMod_pct_MG { get; set; }
        /// <summary>
        ///322      
        /// </summary>
        public Double chemMod_pct_NB { get; set; }
        /// <summary>
        ///323      
        /// </summary>
        public Double chemMod_pct_SN { get; set; }
        /// <summary>
        ///324      
        /// </summary>
        public Double chemMod_pct_NI { get; set; }
        /// <summary>
        ///325      
        /// </summary>
        public Double chemMod_pct_SI { get; set; }
        /// <summary>
        ///326      
        /// </summary>
        public Double chemMod_pct_ZR { get; set; }
        /// <summary>
        ///327      
        /// </summary>
        public Double chemMod_pct_FE { get; set; }
        /// <summary>
        ///328      
        /// </summary>
        public Double chemMod_pct_ZN { get; set; }
        /// <summary>
        ///329      
        /// </summary>
        public Double chemMod_pct_NA { get; set; }
        /// <summary>
        ///330      
        /// </summary>
        public Double vwrRunMax_0 { get; set; }
        /// <summary>
        ///331      
        /// </summary>
        public Double vwrRunMax_1 { get; set; }
        /// <summary>
        ///332      
        /// </summary>
        public Double vwrRunMax_2 { get; set; }
        /// <summary>
        ///333      
        /// </summary>
        public Double vwrRunMax_3 { get; set; }
        /// <summary>
        ///334      
        /// </summary>
        public Double vwrRunMax_4 { get; set; }
    }
}
