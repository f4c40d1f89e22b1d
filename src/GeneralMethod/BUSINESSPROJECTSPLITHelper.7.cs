/*
 * Builds the daily split records for one business project row. It first loads the royalty periods
 * that cover the statistics date, then walks them in start-date order, filling one shared split
 * model from each period. Each filled model goes through the revenue lookup, the split calculation
 * for its business mode, the guarantee description and RecordSplitData, in that order. The same
 * model instance is overwritten on every pass, so a field no later step sets keeps the value from
 * an earlier row. Failures and completions are written to a log file named with the current day
 * plus "_BusinessProject".
 */
using System;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.PlatForm.Dashboard;
using SuperMap.RealEstate.HighWay.Param.Params;
using HZQR.Common;
using SuperMap.RealEstate.Contract.Storage;
using SuperMap.RealEstate.Coop.Merchant;
using SuperMap.RealEstate.Finance.Running;
using SuperMap.RealEstate.HighWay.Running;
using SuperMap.RealEstate.MobileServicePlatform;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.PlatForm.Dashboard.Model;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 商业项目拆分通用方法
    /// </summary>
    public partial class BUSINESSPROJECTSPLITHelper
    {
        /// <summary>
        /// 创建商业项目拆分数据
        /// </summary>
        /// <param name="transaction">数据库连接对象</param>
        /// <param name="drProject">项目信息</param>
        /// <param name="StatisticsDate">统计日期</param>
        /// <param name="ShopInfo">门店信息</param>
        /// <param name="BusinessState">拆分状态</param>
        /// <param name="TransferType">转账类型</param>
        /// <param name="SettlementMode">结算模式</param>
        /// <param name="startDecorate">装修开始日期</param>
        /// <param name="endDecorate">装修结束日期</param>
        /// <param name="ProjectSplitModel">项目拆分映射实体</param>
        public static void CreateProjectSplit(Transaction transaction, DataRow drProject, DateTime StatisticsDate, string ShopInfo, string BusinessState, int TransferType, int SettlementMode, DateTime? startDecorate, DateTime? endDecorate, BUSINESSPROJECTSPLITModel ProjectSplitModel)
        {
            // Missing or unparsable ids fall back to 0 through TryParseToInt rather than throwing.
            ProjectSplitModel.MERCHANTS_ID = Convert.ToInt32(drProject["MERCHANTS_ID"].TryParseToInt(0));
            ProjectSplitModel.REGISTERCOMPACT_ID = Convert.ToInt32(drProject["REGISTERCOMPACT_ID"].TryParseToInt(0));
            ProjectSplitModel.BUSINESSPROJECT_ID = Convert.ToInt32(drProject["BUSINESSPROJECT_ID"].TryParseToInt(0));
            // These shop values come from the project row. For every mode other than rent, each
            // royalty row replaces them further down.
            ProjectSplitModel.SERVERPARTSHOP_ID = drProject["SERVERPARTSHOP_ID"].ToString();
            ProjectSplitModel.SERVERPARTSHOP_NAME = drProject["SERVERPARTSHOP_NAME"].ToString();
            // Reused for every log line below: failures, the mode-switch note and completion
            // messages.
            string Message;
            //查询分润信息
            if (drProject["BUSINESS_TYPE"].ToString() != "")
            {
                // Set only when BUSINESS_TYPE is non-empty. An empty value skips the whole split
                // and is logged as a missing business mode in the final else branch.
                ProjectSplitModel.BUSINESS_TYPE = Convert.ToInt32(drProject["BUSINESS_TYPE"].TryParseToInt(0));
                // Selects every royalty row of this project whose STARTDATE..ENDDATE range
                // contains the statistics date. The date is inserted as text and parsed back with
                // the YYYY/MM/DD mask.
                var royaltySql = "SELECT * FROM CONTRACT_STORAGE.T_SHOPROYALTY WHERE BUSINESSPROJECT_ID = " + ProjectSplitModel.BUSINESSPROJECT_ID   //当前统计月
                    + " AND STARTDATE <= TO_DATE('" + StatisticsDate.ToShortDateString() + "','YYYY/MM/DD') AND ENDDATE >= TO_DATE('" + StatisticsDate.ToShortDateString() + "', 'YYYY/MM/DD')";
                var royaltyDt = new SuperMap.RealEstate.Contract.Storage.Business.SHOPROYALTY(transaction).ExecuteDataTable(royaltySql);
                // An empty result means no royalty period covers the date. It is logged as missing
                // split data and nothing is recorded.
                if (royaltyDt.Rows.Count > 0)
                {
                    // Ordering by STARTDATE and then SHOPROYALTY_ID fixes the order in which
                    // overlapping periods overwrite the shared model and are recorded.
                    foreach (DataRow drRoyalty in royaltyDt.Select("", "STARTDATE,SHOPROYALTY_ID"))
                    {
                        var ShopRoyalty_ID = Convert.ToInt32(drRoyalty["SHOPROYALTY_ID"].TryParseToInt(0));
                        // Only for non-rent modes does the royalty row supply the shop and the
                        // ratios. Rent keeps the shop taken from the project row.
                        if (ProjectSplitModel.BUSINESS_TYPE != (int)BUSINESSMODE.Rent)
                        {
                            ProjectSplitModel.SERVERPARTSHOP_ID = drRoyalty["SERVERPARTSHOP_ID"].ToString();
                            ProjectSplitModel.SERVERPARTSHOP_NAME = drRoyalty["SERVERPARTSHOP_NAME"].ToString();

                            // An empty GUARANTEERATIO ends the whole method, not just this row.
                            // Royalty rows after this one are not processed, and rows already
                            // recorded stay as they are.
                            if (drRoyalty["GUARANTEERATIO"].ToString() == "")
                            {
                                Message = ShopInfo + "拆分失败：缺失提成比例";
                                if (!string.IsNullOrWhiteSpace(ProjectSplitModel.SERVERPARTSHOP_ID))
                                {
                                    // When a shop id is known, the shop's business dates from
                                    // GetShopBusinessDate are appended to help explain the
                                    // failure.
                                    Message += "；" + GetShopBusinessDate(transaction, ProjectSplitModel.SERVERPARTSHOP_ID);
                                }
                                LogUtil.WriteLog(null, Message, DateTime.Now.ToString("yyyyMMdd") + "_" + "BusinessProject");
                                return;
                            }
                            ProjectSplitModel.GUARANTEERATIO = Convert.ToDecimal(drRoyalty["GUARANTEERATIO"].TryParseToDecimal(0));
                             
                            // SMOKERATIO is optional. When it is empty, the model keeps whatever
                            // value it already held.
                            if(drRoyalty["SMOKERATIO"].ToString() != "")
                            {
                                ProjectSplitModel.SMOKERATIO = Convert.ToDecimal(drRoyalty["SMOKERATIO"].TryParseToDecimal(0));
                            }
                        }

                            
                        ProjectSplitModel.SHOPROYALTY_ID = ShopRoyalty_ID;
                        // Period bounds are stored as yyyy/MM/dd strings, while the date
                        // comparison below uses the parsed ENDDATE.
                        ProjectSplitModel.STARTDATE = Convert.ToDateTime(drRoyalty["STARTDATE"]).ToString("yyyy/MM/dd");
                        ProjectSplitModel.ENDDATE = Convert.ToDateTime(drRoyalty["ENDDATE"]).ToString("yyyy/MM/dd");
                        ProjectSplitModel.NATUREDAY = Convert.ToInt32(drRoyalty["NATUREDAY"].TryParseToInt(0));

                        //日期类型：2 期末，1 月末，0 其他
                        if (StatisticsDate == Convert.ToDateTime(drRoyalty["ENDDATE"]))
                        {
                            // DATE_TYPE 2 is the last day of the royalty period. It takes priority
                            // over month end when the two fall on the same day.
                            ProjectSplitModel.DATE_TYPE = 2;
                        }
                        else if (StatisticsDate.Month != StatisticsDate.AddDays(1).Month)
                        {
                            // Adding one day changes the month only on a month's last day, for
                            // example the 30th of a 30-day month. That day gets DATE_TYPE 1.
                            ProjectSplitModel.DATE_TYPE = 1;
                        }
                        else
                        {
                            ProjectSplitModel.DATE_TYPE = 0;
                        }

                        //月租金
                        ProjectSplitModel.MINTURNOVER = Convert.ToDecimal(10000) * (ProjectSplitModel.BUSINESS_TYPE == (int)BUSINESSMODE.Rent ? Convert.ToDecimal(drRoyalty["RENTFEE"].TryParseToDecimal(0)) : Convert.ToDecimal(drRoyalty["MINTURNOVER"].TryParseToDecimal(0)));
                        
                        //结算模式监测
                        bool IfChangeModels = false;
                        // SWITCH_DATE is normalised by TranslateDateTime before parsing. An empty
                        // value means no mode switch applies.
                        string SwitchDate = drProject["SWITCH_DATE"].ToString();
                        if (SwitchDate != "" && DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(SwitchDate)) <= StatisticsDate)
                        {
                            // From the switch date onward, SWITCH_MODES replaces the settlement
                            // mode passed in. The parameter itself is reassigned, so later royalty
                            // rows and every later step also see the new mode.
                            SettlementMode = Convert.ToInt32(drProject["SWITCH_MODES"].TryParseToInt(0));
                            // Only on the switch day itself is the change flagged, so the
                            // mode-change note is added to the description once rather than every
                            // day.
                            if(DateTime.Parse(HZQR.Common.Common.Common.TranslateDateTime(SwitchDate)) == StatisticsDate)
                            {
                                IfChangeModels = true;
                            }
                        }

                        //设置对应的营业额
                        var IsTicket = 2; //是否票证型 【 1 是 2 否 】
                        // Revenue is looked up on the model before the mode-specific split runs.
                        // IsTicket is fixed at 2, which the inline note marks as not ticket-type.
                        GetShopRevenue(transaction, SettlementMode, StatisticsDate, SwitchDate, ShopInfo, BusinessState, TransferType, ProjectSplitModel ,IsTicket, startDecorate, endDecorate);

                        //按经营模式拆分
                        if (ProjectSplitModel.BUSINESS_TYPE != null)
                        {
                            bool bRet;
                            // A business type matching none of the three cases gets no split
                            // calculation, but it still falls through to the description and to
                            // RecordSplitData.
                            switch (ProjectSplitModel.BUSINESS_TYPE)
                            {
                                case (int)BUSINESSMODE.Union:   //合作
                                    bRet = CalculateCoopSplit(transaction, ShopInfo, BusinessState, SettlementMode, StatisticsDate,Convert.ToDecimal(drRoyalty["DAILY_AMOUNT"].TryParseToDecimal(0)), startDecorate, endDecorate, ProjectSplitModel);
                                    if (!bRet)
                                    {
                                        // A false result from the union split skips the rest of
                                        // this royalty row: no description, no RecordSplitData and
                                        // no completion log. Processing moves on to the next row.
                                        continue;
                                    }
                                    break;
                                case (int)BUSINESSMODE.Rent:    //租赁
                                    // The rent split's return value is not checked, so a rent row
                                    // always continues on to be recorded.
                                    calculateRentSplit(transaction, SettlementMode, StatisticsDate, Convert.ToDecimal(drRoyalty["DAILY_AMOUNT"].TryParseToDecimal(0)), startDecorate, endDecorate, ProjectSplitModel);
                                    break;
                                case (int)BUSINESSMODE.Packing: //包装
                                    bRet = calculateSelfSplit(transaction, StatisticsDate, ShopInfo, BusinessState, SettlementMode, startDecorate, endDecorate, ProjectSplitModel);
                                    if (!bRet)
                                    {
                                        // As with the union split, a failed packing split skips
                                        // recording this royalty row.
                                        continue;
                                    }
                                    break;
                            } 
                        }

                        #region 保底

                        //营收 - 当月达保标识
                        if (ProjectSplitModel.DATE_TYPE == 1)
                        {
                            // Month end: the description starts with whether the guarantee was
                            // reached and the cumulative revenue. The amounts received are
                            // appended below.
                            ProjectSplitModel.BUSINESSPROJECTSPLIT_DESC = (ProjectSplitModel.CompleteState == true ? "已" : "未") + "达保底，本期累计总营收" + ProjectSplitModel.REVENUE_AMOUNT.TryParseToDecimal(0).ToString("N2") + "元，恒通到账";

                            // Sums the recorded state-1 split rows of this royalty period and
                            // project from the 1st of the month up to the day before. For example,
                            // on the 31st the range covers the 1st through the 30th, and today's
                            // daily values are added on top.
                            var sql = string.Format(@"SELECT 
                                    SUM(REVENUEDAILY_AMOUNT),
                                    SUM(ROYALTYDAILY_PRICE),
                                    SUM(SUBROYALTYDAILY_PRICE),
                                    SUM(ROYALTYDAILY_THEORY),
                                    SUM(SUBROYALTYDAILY_THEORY) 
                                FROM 
                                    PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT 
                                WHERE 
                                    BUSINESSPROJECTSPLIT_STATE = 1 AND 
                                    SHOPROYALTY_ID = {0} AND BUSINESSPROJECT_ID = {1} AND 
                                    STATISTICS_DATE BETWEEN {2} AND {3}", ShopRoyalty_ID, ProjectSplitModel.BUSINESSPROJECT_ID, StatisticsDate.ToString("yyyyMM01"), StatisticsDate.AddDays(-1).ToString("yyyyMMdd"));
                            var rdr = new SuperMap.RealEstate.PlatForm.Dashboard.Business.RAWMATERIALRANK(transaction).ExecuteDataTable(sql);
                            // SUM returns one row even when nothing matches, so an empty first
                            // column means there is no earlier day this month. In that case only
                            // today's daily amounts are shown.
                            if (rdr.Rows.Count > 0 && rdr.Rows[0][0].ToString() != "")
                            {
                                DataRow dr = rdr.Rows[0];
                                //当月之前的累计分润加上当日分润
                                ProjectSplitModel.BUSINESSPROJECTSPLIT_DESC = ProjectSplitModel.BUSINESSPROJECTSPLIT_DESC +
                                    (dr[1].TryParseToDecimal(0) + ProjectSplitModel.ROYALTYDAILY_PRICE.TryParseToDecimal(0)).ToString("N2") + "元（入账" +
                                    (dr[3].TryParseToDecimal(0) + ProjectSplitModel.ROYALTYDAILY_THEORY.TryParseToDecimal(0)).ToString("N2") + "元），商家到账" +
                                    (dr[2].TryParseToDecimal(0) + ProjectSplitModel.SUBROYALTYDAILY_PRICE.TryParseToDecimal(0)).ToString("N2") + "元（入账" +
                                    (dr[4].TryParseToDecimal(0) + ProjectSplitModel.SUBROYALTYDAILY_THEORY.TryParseToDecimal(0)).ToString("N2") + "元）";
                            }
                            else
                            {
                                // With no earlier rows this month, the month's totals equal
                                // today's values.
                                ProjectSplitModel.BUSINESSPROJECTSPLIT_DESC = ProjectSplitModel.BUSINESSPROJECTSPLIT_DESC +
                                    ProjectSplitModel.ROYALTYDAILY_PRICE.TryParseToDecimal(0).ToString("N2") + "元（入账" +
                                    ProjectSplitModel.ROYALTYDAILY_THEORY.TryParseToDecimal(0).ToString("N2") + "元），商家到账" +
                                    ProjectSplitModel.SUBROYALTYDAILY_PRICE.TryParseToDecimal(0).ToString("N2") + "元（入账" +
                                    ProjectSplitModel.SUBROYALTYDAILY_THEORY.TryParseToDecimal(0).ToString("N2") + "元）";
                            }
                        }
                        else if (ProjectSplitModel.DATE_TYPE == 2)  //期数 当期达保标识
                        {
                            // Period end: the existing description text is embedded after the
                            // cumulative-revenue label, and the amounts shown are the period
                            // totals (ROYALTY_*) rather than the daily ones.
                            ProjectSplitModel.BUSINESSPROJECTSPLIT_DESC = (ProjectSplitModel.CompleteState == true ? "已" : "未") + "达保底，本期累计总营收" + ProjectSplitModel.BUSINESSPROJECTSPLIT_DESC + "，恒通到账" +
                                ProjectSplitModel.ROYALTY_PRICE.TryParseToDecimal(0).ToString("N2") + "元（入账" +
                                ProjectSplitModel.ROYALTY_THEORY.TryParseToDecimal(0).ToString("N2") + "元），商家到账" +
                                ProjectSplitModel.SUBROYALTY_PRICE.TryParseToDecimal(0).ToString("N2") + "元（入账" +
                                ProjectSplitModel.SUBROYALTY_THEORY.TryParseToDecimal(0).ToString("N2") + "元）";
                        }
                        #endregion

                        //切换模式日志记录
                        if (IfChangeModels) ProjectSplitModel.BUSINESSPROJECTSPLIT_DESC =
                         (string.IsNullOrWhiteSpace(ProjectSplitModel.BUSINESSPROJECTSPLIT_DESC)? "" : (ProjectSplitModel.BUSINESSPROJECTSPLIT_DESC + "\r\n"))+"结算模式从" + DictionaryHelper.GetFieldEnumName("SETTLEMENT_MODES", drProject["SETTLEMENT_MODES"].ToString(),transaction, ',')+"切换至"+ DictionaryHelper.GetFieldEnumName("SETTLEMENT_MODES", SettlementMode.ToString(),transaction, ',');

                        //按门店变更日志更新提成比例
                        if (SettlementMode == (int)SETTLEMENTMODES.Money || SettlementMode == (int)SETTLEMENTMODES.Good)
                        {
                            // Keeps only the comma-separated shop ids that parse as integers
                            // before they are put into the IN list. For example, "12,ab,34"
                            // becomes "12,34".
                            var shopIds = string.Join(",", ProjectSplitModel.SERVERPARTSHOP_ID.Split(',').Where(id => int.TryParse(id, out _)));
                            // Reads change-log entries of type 10 for the project's shops. The
                            // upper bound is the statistics day followed by 240000, so entries
                            // from any time that day are included.
                            var sql = string.Format(@"SELECT 
                                        B.SERVERPARTSHOP_ID,A.* 
                                    FROM 
                                        PLATFORM_FRAMEWORK.T_BUSINESSLOG A,
                                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                                    WHERE 
                                        A.SERVERPARTCODE = B.SERVERPART_CODE AND A.SHOPCODE = B.SHOPCODE AND 
                                        A.BUSINESSLOG_TYPE = 10 AND B.SERVERPARTSHOP_ID IN ({0}) AND 
                                        A.STATISTICS_DATE <= {1}240000", shopIds, StatisticsDate.ToString("yyyyMMdd"));
                            DataTable dtChangeLog = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(transaction).ExecuteDataTable(sql);
                            if (dtChangeLog.Rows.Count > 0)
                            {
                                // The newest change-log entry by STATISTICS_DATE supplies the
                                // ratio, and it is divided by 100. For example, 15 becomes 0.15,
                                // replacing the ratio taken from the royalty row.
                                ProjectSplitModel.GUARANTEERATIO = Convert.ToDecimal(dtChangeLog.Select("", "STATISTICS_DATE desc")[0]["DAILY_AMOUNT"].TryParseToDecimal(0)) / 100;
                            }
                        }
                      

                        // Persisting comes last, so the ratio override and the finished
                        // description are part of the recorded data.
                        RecordSplitData(transaction, StatisticsDate, ProjectSplitModel);

                        if (string.IsNullOrWhiteSpace(ProjectSplitModel.SERVERPARTSHOP_NAME))
                        {
                            // Logs the cumulative revenue and owner royalty together with today's
                            // revenue and royalty for this royalty row.
                            Message = ShopInfo + "拆分完成：" + $"累计营收{ProjectSplitModel.REVENUE_AMOUNT}，累计业主分润{ProjectSplitModel.ROYALTY_PRICE}；" + $"今日营收{ProjectSplitModel.REVENUEDAILY_AMOUNT}，今日业主分润" + ProjectSplitModel.ROYALTYDAILY_PRICE.ToString();
                            LogUtil.WriteLog(null, Message, DateTime.Now.ToString("yyyyMMdd") + "_" + "BusinessProject");
                        }
                        else
                        {
                            Message = ShopInfo + "拆分完成：" + $"累计营收{ProjectSplitModel.REVENUE_AMOUNT}，累计业主分润{ProjectSplitModel.ROYALTY_PRICE}；" + $"今日营收{ProjectSplitModel.REVENUEDAILY_AMOUNT}，今日业主分润" + ProjectSplitModel.ROYALTYDAILY_PRICE.ToString();
                            LogUtil.WriteLog(null, Message, DateTime.Now.ToString("yyyyMMdd") + "_" + "BusinessProject");
                        }

                    }
                    
                }
                else
                {
                    // Reached when no royalty period covers the statistics date.
                    Message = ShopInfo + "拆分失败：缺失应收拆分数据";
                    if (!string.IsNullOrWhiteSpace(ProjectSplitModel.SERVERPARTSHOP_ID))
                    {
                        Message += "；" + GetShopBusinessDate(transaction, ProjectSplitModel.SERVERPARTSHOP_ID);
                    }
                    LogUtil.WriteLog(null, Message, DateTime.Now.ToString("yyyyMMdd") + "_" + "BusinessProject");
                }
            }
            else
            {
                // Reached when the project row has an empty BUSINESS_TYPE. The shop id used here
                // is the one taken from the project row.
                Message = ShopInfo + "拆分失败：缺失经营模式";
                if (!string.IsNullOrWhiteSpace(ProjectSplitModel.SERVERPARTSHOP_ID))
                {
                    Message += "；" + GetShopBusinessDate(transaction, ProjectSplitModel.SERVERPARTSHOP_ID);
                }
                LogUtil.WriteLog(null, Message, DateTime.Now.ToString("yyyyMMdd") + "_" + "BusinessProject");
            } 
        } 
    }
}
