/*
 * Splits a shop's revenue for its decoration (rent-free) period into one split record per day,
 * inside the caller's transaction. The method walks each day from the decoration start date. For
 * each day it picks the settlement mode and fills a split model through GetShopRevenue. It then
 * reads the project's royalty rules and computes that day's royalty and merchant-share amounts by
 * business type. Running totals carry across days, and each day is written through
 * RecordSplitData. A failure on one day is logged and the loop moves on to the next day.
 */
using System.Data;
using HZQR.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate.Common;
using System.Web;
using HZQR.Common.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;
using System.Data.OracleClient;
using SuperMap.RealEstate.Finance.Storage.Business;
using SuperMap.RealEstate.Contract.Storage.Business;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 商家经营项目拆分工具类
    /// </summary>
    public partial class BUSINESSPROJECTSPLITHelper
    {
        #region 拆分装修期租金
        /// <summary>
        /// 拆分装修期租金
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="drCompactSub"></param>
        /// <param name="drProject"></param>
        /// <param name="ShopInfo"></param>
        /// <param name="BusinessState"></param>
        /// <param name="TransferType"></param>
        public static void CalculateDecorateSplit(Transaction transaction,
            DataRow drCompactSub,
            DataRow drProject,
            string ShopInfo,
            string BusinessState,
            int TransferType)
        {
            // Whole percentage. The description text shows the merchant share as 100 minus
            // GUARANTEERATIO, e.g. a ratio of 15 gives 85.
            var dzbl = 100;

            string error;
            // These conversions sit outside the try block, so a decoration date that cannot be
            // converted stops the whole method rather than just one day.
            DateTime startDate = Convert.ToDateTime(drCompactSub["DECORATE_STARTDATE"]);
            DateTime endDate = Convert.ToDateTime(drCompactSub["DECORATE_ENDDATE"]);

            // Running totals, kept across iterations, so each record's ROYALTY_THEORY and
            // SUBROYALTY_THEORY are cumulative. E.g. daily royalties of 10 and then 12 give 10 and
            // then 22.
            decimal rtTotalred = 0;
            decimal srtTotalred = 0;

            // fromDate moves forward only on days with no revenue, so STARTDATE stays fixed across
            // a run of days that have revenue. The loop runs up to endDate inclusive but stops
            // before today. E.g. decoration 1st–10th with today the 5th processes the 1st–4th
            // only.
            DateTime fromDate = startDate;
            DateTime flag = startDate;

            //获取拆分时间段当天的收入
            while (flag <= endDate && flag < DateTime.Now.Date)
            {
                // ENDDATE and NATUREDAY describe the whole decoration period, not the day:
                // 1st–10th gives NATUREDAY 10. Every record from this method gets DATE_TYPE 3.
                BUSINESSPROJECTSPLITModel split = new BUSINESSPROJECTSPLITModel
                {
                    MERCHANTS_ID = drProject["MERCHANTS_ID"].TryParseToInt(0),
                    REGISTERCOMPACT_ID = drProject["REGISTERCOMPACT_ID"].TryParseToInt(0),
                    BUSINESSPROJECT_ID = drProject["BUSINESSPROJECT_ID"].TryParseToInt(0),
                    SHOPROYALTY_ID = 0,
                    SERVERPART_ID = drProject["SERVERPART_ID"].TryParseToInt(0),
                    SERVERPART_NAME = drProject["SERVERPART_NAME"].ToString(),
                    SERVERPARTSHOP_ID = drProject["SERVERPARTSHOP_ID"].ToString(),
                    SERVERPARTSHOP_NAME = drProject["SERVERPARTSHOP_NAME"].ToString(),
                    STARTDATE = fromDate.ToString("yyyy/MM/dd"),
                    ENDDATE = endDate.ToString("yyyy/MM/dd"),
                    NATUREDAY = (endDate - startDate).Days + 1,
                    DATE_TYPE = 3
                };

                // When BUSINESS_TYPE is empty the property keeps the model's initial value. If
                // that matches no case, the business-type switches below change no amounts.
                if (drProject["BUSINESS_TYPE"].ToString() != "")
                {
                    split.BUSINESS_TYPE = drProject["BUSINESS_TYPE"].TryParseToInt(0);
                }

                try
                {
                    // Falls back to 1000 when SETTLEMENT_MODES does not parse. Once SWITCH_DATE is
                    // on or before the current day, SWITCH_MODES is used instead, with 0 as its
                    // fallback.
                    int settlement_mode = drProject["SETTLEMENT_MODES"].TryParseToInt(1000);
                    string switchDate = drProject["SWITCH_DATE"].ToString();
                    if (switchDate != "" && DateTime.Parse(switchDate.TranslateDateTime()) <= flag)
                    {
                        settlement_mode = drProject["SWITCH_MODES"].TryParseToInt(0);
                    }

                    int shopType = 2;
                    // split is passed in, and its revenue fields (REVENUE_AMOUNT,
                    // REVENUEDAILY_AMOUNT, CIGARETTEDAILY_AMOUNT, TICKETDAILY_FEE) are read after
                    // this call.
                    GetShopRevenue(transaction,
                        settlement_mode,
                        flag, null,
                        ShopInfo,
                        BusinessState,
                        TransferType,
                        split,
                        shopType);

                    // A null total means no revenue for the day: nothing is recorded. flag is
                    // advanced here because continue skips the increment at the end of the loop.
                    if (split.REVENUE_AMOUNT == null)
                    {
                        fromDate = flag.AddDays(1);
                        flag = flag.AddDays(1);
                        continue;
                    }

                    split.STARTDATE = fromDate.ToString("yyyy/MM/dd");

                    // The project's royalty rules are queried again on every day of the loop.
                    string strSql = "SELECT * FROM CONTRACT_STORAGE.T_SHOPROYALTY WHERE BUSINESSPROJECT_ID = " + drProject["BUSINESSPROJECT_ID"]?.ToString();
                    SHOPROYALTY model = new SHOPROYALTY(transaction);
                    DataTable dtShopRoyalty = model.ExecuteDataTable(strSql, null, 0, 0);
                    if (dtShopRoyalty.Rows.Count > 0)
                    {
                        #region 拆分规则数据
                        // Sorts all rule rows ascending by STARTDATE and takes the earliest one,
                        // whatever the day being split.
                        DataRow drRoyalty = dtShopRoyalty.Select("", "STARTDATE")[0];
                        switch (split.BUSINESS_TYPE)
                        {
                            case 1000:
                                // A missing ratio is logged, with the shop's business date
                                // appended when a shop id exists, to a log named by today's date.
                                // GUARANTEERATIO then stays unset, so the royalty below falls to
                                // 0.
                                if (drRoyalty["GUARANTEERATIO"].ToString() == "")
                                {
                                    error = ShopInfo + "装修期拆分异常：缺失提成比例";
                                    if (!string.IsNullOrWhiteSpace(split.SERVERPARTSHOP_ID))
                                    {
                                        error += "；" + GetShopBusinessDate(transaction, split.SERVERPARTSHOP_ID);
                                    }
                                    LogUtil.WriteLog(null, error, DateTime.Now.ToString("yyyyMMdd") + "_BusinessProject");
                                }
                                else
                                {
                                    split.GUARANTEERATIO = drRoyalty["GUARANTEERATIO"].TryParseToDecimal();

                                    if (drRoyalty["SMOKERATIO"].ToString() != "")
                                    {
                                        split.SMOKERATIO = drRoyalty["SMOKERATIO"].TryParseToDecimal();
                                    }

                                    // E.g. ratio 15 and smoke ratio 5 read "…15%，商家提成85%，香烟提成5%".
                                    // The cigarette part is omitted when SMOKERATIO is null.
                                    split.BUSINESSPROJECTSPLIT_DESC = "【装修免租期】恒远提成" + split.GUARANTEERATIO.ToString() + "%，商家提成" + (dzbl - split.GUARANTEERATIO).ToString()
                                        + "%" + (split.SMOKERATIO == null ? "" : "，香烟提成" + split.SMOKERATIO + "%");

                                }

                                // Royalty is computed only with a ratio and positive daily
                                // revenue. Zero or negative revenue yields 0.
                                if (split.GUARANTEERATIO != null && split.REVENUEDAILY_AMOUNT > 0)
                                {
                                    //如果有烟提成比例那就加
                                    if (split.SMOKERATIO != null && split.CIGARETTEDAILY_AMOUNT != null)
                                    {
                                        // Cigarette sales get their own rate and the rest gets
                                        // GUARANTEERATIO, each rounded to 2 decimals separately.
                                        // E.g. revenue 1000, cigarettes 200, smoke 5, ratio 15:
                                        // 10.00 + 800×15/100 = 120.00, total 130.00.
                                        decimal yanrt = Math.Round((decimal)(split.CIGARETTEDAILY_AMOUNT * split.SMOKERATIO) / 100, 2);
                                        //计算正常业务提成金额 =正常业务应收 * 保证金提成占比
                                        decimal rt = (decimal)((split.REVENUEDAILY_AMOUNT - split.CIGARETTEDAILY_AMOUNT) * split.GUARANTEERATIO);
                                        split.ROYALTYDAILY_THEORY = (yanrt + Math.Round(rt / 100, 2));
                                    }
                                    else
                                    {
                                        //计算正常业务提成金额 =正常业务应收 * 保证金提成占比
                                        decimal rt = (decimal)(split.REVENUEDAILY_AMOUNT * split.GUARANTEERATIO);
                                        split.ROYALTYDAILY_THEORY = Math.Round(rt / 100, 2);
                                    }

                                }
                                else
                                {
                                    split.ROYALTYDAILY_THEORY = 0;
                                }

                                //扣除门票费
                                split.SUBROYALTYDAILY_THEORY = split.REVENUEDAILY_AMOUNT - split.ROYALTYDAILY_THEORY - split.TICKETDAILY_FEE.TryParseToDecimal();

                                // Modes 2000–4000 leave the price fields as they are. Other modes
                                // put the whole revenue on the merchant-share side and zero on the
                                // royalty side.
                                switch (settlement_mode)
                                {
                                    case 2000:
                                    case 3000:
                                    case 4000:
                                        break;
                                    default:
                                        //提成价格
                                        split.ROYALTY_PRICE = 0;
                                        //分成价格
                                        split.SUBROYALTY_PRICE = split.REVENUE_AMOUNT;
                                        //当天提成价格
                                        split.ROYALTYDAILY_PRICE = 0;
                                        //当天分成价格
                                        split.SUBROYALTYDAILY_PRICE = split.REVENUEDAILY_AMOUNT;
                                        break;
                                }


                                break;
                            // No royalty for this type. The merchant share is the daily revenue
                            // minus the ticket fee.
                            case 2000:
                                switch (settlement_mode)
                                {
                                    case 2000:
                                    case 3000:
                                    case 4000:
                                        break;
                                    default:
                                        split.ROYALTY_PRICE = 0;
                                        split.SUBROYALTY_PRICE = split.REVENUE_AMOUNT;
                                        split.ROYALTYDAILY_PRICE = 0;
                                        split.SUBROYALTYDAILY_PRICE = split.REVENUEDAILY_AMOUNT;
                                        break;
                                }
                                //计算灯牌分成金额 =  灯牌应收金额-门票费
                                split.ROYALTYDAILY_THEORY = 0;
                                split.SUBROYALTYDAILY_THEORY = split.REVENUEDAILY_AMOUNT - split.TICKETDAILY_FEE.TryParseToDecimal();
                                break;
                            case 3000:
                                // Reads only active detail rows (state 1) of the earliest rule,
                                // and uses the first row returned.
                                strSql = "SELECT * FROM CONTRACT_STORAGE.T_SHOPROYALTYDETAIL WHERE SHOPROYALTY_ID = " + drRoyalty["SHOPROYALTY_ID"]?.ToString() + " AND SHOPROYALTYDETAIL_STATE = 1";
                                DataTable dtRoyaltyDetail = new SHOPROYALTY(transaction).ExecuteDataTable(strSql, null, 0, 0);
                                if (dtRoyaltyDetail.Rows.Count == 0)
                                {
                                    // Without details the whole daily revenue is booked as royalty
                                    // and the merchant share is 0, before the ticket fee is
                                    // subtracted.
                                    error = ShopInfo + "拆分失败：缺失阶段提成拆分明细数据";
                                    if (!string.IsNullOrWhiteSpace(split.SERVERPARTSHOP_ID))
                                    {
                                        error += "；" + GetShopBusinessDate(transaction, split.SERVERPARTSHOP_ID);
                                    }
                                    LogUtil.WriteLog(null, error, DateTime.Now.ToString("yyyyMMdd") + "_BusinessProject");
                                    //默认提成是正常业务的收入
                                    split.ROYALTYDAILY_THEORY = split.REVENUEDAILY_AMOUNT;
                                    //默认分成是0
                                    split.SUBROYALTYDAILY_THEORY = 0;

                                }
                                else
                                {
                                    // Here the ratio is the merchant's share, parsed as an integer
                                    // with 0 as fallback. E.g. revenue 1000 at 70 gives a merchant
                                    // share of 700.00 and a royalty of 300.00, then the ticket fee
                                    // is taken from the 700.00.
                                    split.GUARANTEERATIO = dtRoyaltyDetail.Rows[0]["GUARANTEERATIO"].TryParseToInt(0);

                                    if (split.REVENUEDAILY_AMOUNT > 0)
                                    {
                                        split.SUBROYALTYDAILY_THEORY = Math.Round((decimal)split.REVENUEDAILY_AMOUNT * (decimal)split.GUARANTEERATIO / 100, 2);
                                    }
                                    else
                                    {
                                        split.SUBROYALTYDAILY_THEORY = 0;
                                    }

                                    split.ROYALTYDAILY_THEORY = split.REVENUEDAILY_AMOUNT - split.SUBROYALTYDAILY_THEORY;
                                }

                                //剔除掉门票费用
                                split.SUBROYALTYDAILY_THEORY = split.SUBROYALTYDAILY_THEORY - split.TICKETDAILY_FEE.TryParseToDecimal();

                                // For this type the whole revenue is priced on the royalty side,
                                // whatever the settlement mode.
                                split.ROYALTY_PRICE = split.REVENUE_AMOUNT;
                                split.SUBROYALTY_PRICE = 0;

                                split.ROYALTYDAILY_PRICE = split.REVENUEDAILY_AMOUNT;
                                split.SUBROYALTYDAILY_PRICE = 0;
                                break;
                            default:
                                break;
                        }
                        #endregion
                        // Runs for every business type, including the default case, so the totals
                        // also count days whose amounts were not set by the switch.
                        rtTotalred = rtTotalred + split.ROYALTYDAILY_THEORY.TryParseToDecimal();
                        srtTotalred = srtTotalred + split.SUBROYALTYDAILY_THEORY.TryParseToDecimal();

                        split.ROYALTY_THEORY = rtTotalred;
                        split.SUBROYALTY_THEORY = srtTotalred;
                    }
                    else
                    {
                        // No rule rows exist. Defaults then apply: types 1000 and 2000 give
                        // everything to the merchant share, type 3000 gives everything to royalty,
                        // and no ticket fee is deducted.
                        error = ShopInfo + "装修期拆分异常：缺失应收拆分数据";
                        LogUtil.WriteLog(null, error, DateTime.Now.ToString("yyyyMMdd") + "_BusinessProject");
                        //如果拆分规则不存在，按经营类型设置默认提成和分成
                        switch (split.BUSINESS_TYPE)
                        {
                            case 1000:
                            case 2000:
                                split.ROYALTYDAILY_THEORY = 0;
                                split.SUBROYALTYDAILY_THEORY = split.REVENUEDAILY_AMOUNT;
                                break;
                            case 3000:
                                split.ROYALTYDAILY_THEORY = split.REVENUEDAILY_AMOUNT;
                                split.SUBROYALTYDAILY_THEORY = 0;
                                break;
                            default:
                                break;
                        }

                        rtTotalred = rtTotalred + split.ROYALTYDAILY_THEORY.TryParseToDecimal();
                        srtTotalred = srtTotalred + split.SUBROYALTYDAILY_THEORY.TryParseToDecimal();

                        split.ROYALTY_THEORY = rtTotalred;
                        split.SUBROYALTY_THEORY = srtTotalred;

                        // Unlike the branch above, mode 2000 is not excluded here. It also gets
                        // its price fields copied from the daily theory values and the running
                        // totals.
                        switch (settlement_mode)
                        {
                            case 3000:
                            case 4000:
                                break;
                            default:
                                split.ROYALTYDAILY_PRICE = split.ROYALTYDAILY_THEORY;
                                split.SUBROYALTYDAILY_PRICE = split.SUBROYALTYDAILY_THEORY;
                                split.ROYALTY_PRICE = rtTotalred;
                                split.SUBROYALTY_PRICE = srtTotalred;
                                break;
                        }
                    }
                    //将经营项目数据录入数据库中
                    RecordSplitData(transaction, flag, split);
                }
                catch (Exception ex)
                {
                    // The exception and a shop-labelled message are both logged. That day is not
                    // recorded, and the loop continues with the next day.
                    LogUtil.WriteLog(ex);
                    error = ShopInfo + "装修期拆分失败：代码出现错误";
                    LogUtil.WriteLog(null, error, DateTime.Now.ToString("yyyyMMdd") + "_BusinessProject");
                }

                //时间前移
                flag = flag.AddDays(1);
            }
        }
        #endregion
    }
}
