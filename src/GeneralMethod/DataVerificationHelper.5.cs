/*
 * Records correction sales for one daily settlement period and applies operator actions to a set
 * of settlement periods, all through the caller's Transaction. SaveSaleSupplement loads the
 * ENDACCOUNT row and inserts one SUPPLEMENT row per sale model. It adds the inserted quantities
 * and amounts to the period, updates it and passes it to EndaccountHelper.CopyFromHostToTemp, then
 * calls ImportSaleData to copy the inserted rows into the exchange sales table by key.
 * ExceptionHandling picks one of four actions by OperateType. For each it writes operation log
 * rows and then updates T_ENDACCOUNT_TEMP and T_ENDACCOUNT, using an id list that FilterIdList
 * cuts down to digits and commas.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.HighWay.SellData.Business;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.Running.Business;
using System.Data.OracleClient;
using SuperMap.RealEstate.HighWay.Running.References;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.SellData.References;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 数据校验
    /// </summary>
    public partial class DataVerificationHelper
    {
        #region 业务日志

        #region 保存更正日志
        /// <summary>
        /// 保存更正日志
        /// </summary>
        /// <param name="transaction">数据事务</param>
        /// <param name="commoditySaleList">商品销售流水列表</param>
        /// <param name="EndaccountId">日结账期内码</param>
        /// <param name="CigaretteTypeCode">卷烟商品类型代码</param>
        /// <param name="errorMsg">错误提示</param>
        /// <returns>操作状态</returns>
        public static bool SaveSaleSupplement(SuperMap.RealEstate.ServiceModel.Transaction transaction, List<CommoditySaleModel> commoditySaleList, int EndaccountId, string CigaretteTypeCode, ref string errorMsg)
        {
            //补充条数
            int Id = 0;
            //补充Id
            string ids = "";
            //开始日期
            string starTime = "";
            //截至日期
            string endTime = "";
            //补充数量
            double count = 0;
            //补充金额
            double fatamount = 0;
            // Quantity total of the inserted rows whose commodity type is listed in
            // CigaretteTypeCode.
            double cigaretteCount = 0;
            // Amount total of those same cigarette rows, summed from FACTAMOUNT.
            double cigaretteCount2 = 0;
            //获取日结账期根据Id
            ENDACCOUNT myendaccount = new ENDACCOUNT(transaction);
            // The period is looked up by id. If Select finds no row the method sets errorMsg and
            // returns false without inserting anything.
            myendaccount.ENDACCOUNT_ID = EndaccountId;
            if (myendaccount.Select())
            {
                // The dictionary value for the period's PROVINCE_CODE picks the commodity table
                // that ImportSaleData joins against.
                string GoodsProvinceCode = CoreDictionaryHelper.GetFieldEnum(transaction, myendaccount.PROVINCE_CODE).FieldEnum_Value;
                // Example: a value of "330000" becomes "_330000", so the join reads
                // T_COMMODITY_330000, while "620000" gives an empty suffix and the plain
                // T_COMMODITY table.
                if (GoodsProvinceCode != "620000")
                {
                    GoodsProvinceCode = "_" + GoodsProvinceCode;
                }
                else
                {
                    GoodsProvinceCode = "";
                }
                // Each model becomes one SUPPLEMENT row. An empty list inserts nothing and leaves
                // every total at zero.
                foreach (CommoditySaleModel o in commoditySaleList)
                {
                    //补充数据
                    SUPPLEMENT mysupplement = new SUPPLEMENT(transaction);
                    // If setting a field or Insert throws, the empty catch drops that item. Its
                    // key never reaches ids, its numbers stay out of the totals, and the loop goes
                    // on to the next model.
                    try
                    {
                        // Location, shop, date and register fields are copied from the period, so
                        // each supplement row belongs to the same stall and machine as the period
                        // it corrects.
                        mysupplement.SERVERPART_ID = myendaccount.SERVERPART_ID;       //站isd
                        mysupplement.SERVERPARTCODE = myendaccount.SERVERPARTCODE;     //站code
                        mysupplement.SERVERPART_NAME = myendaccount.SERVERPART_NAME;     //站名
                        mysupplement.PROVINCE_CODE = myendaccount.PROVINCE_CODE;  //地区代码
                        mysupplement.SHOPCODE = myendaccount.SHOPCODE;      //网点代码
                        mysupplement.SHOPNAME = myendaccount.SHOPNAME;  //网点名称
                        mysupplement.SELLDATA_DATE = myendaccount.ENDACCOUNT_DATE;//日结截至时间
                        mysupplement.MACHINECODE = myendaccount.MACHINECODE;    //收银机号
                        // TICKETCODE holds the period's ENDACCOUNT_ID_Encrypt value, which links
                        // the row back to its period.
                        mysupplement.TICKETCODE = myendaccount.ENDACCOUNT_ID_Encrypt;//日结账期地区+Id加密
                        mysupplement.SELLDATA_DATE = myendaccount.ENDACCOUNT_DATE;  //销售日期
                        mysupplement.COMMODITY_ID = o.Commodity_Id;   //商品Id
                        mysupplement.COMMODITY_TYPE = o.CommodityType_Name;     //商品类型
                        mysupplement.COMMODITY_CODE = o.Commodity_Code;    //商品编号
                        mysupplement.COMMODITY_NAME = o.commodity_name;   //商品名称
                        // The model totals are cast to nullable doubles. The .Value reads further
                        // down assume they are set.
                        mysupplement.SELLCOUNT = (double?)o.Total_Count;   //销售数量
                        mysupplement.SELLPRICE = (double?)o.Commodity_RetailPrice;    //零售价
                        mysupplement.FACTAMOUNT = (double?)o.Total_SellAmount;     //销售金额
                        // Discount is the actual amount minus count times price. Example: 2 units
                        // at 10.00 sold for 18.00 gives 18 − 20 = −2. If any operand is null the
                        // lifted arithmetic yields null.
                        mysupplement.OFFPRICE = mysupplement.FACTAMOUNT - mysupplement.SELLCOUNT * mysupplement.SELLPRICE;   //折让金额
                        mysupplement.OPERATE_DATE = DateTime.Now; //操作日期
                        mysupplement.COMMODITY_DESC = "补充销售流水";
                        mysupplement.SELLDESC = "单品数据冲正流水";

                        // KeyID is read only after Insert. ImportSaleData matches the collected
                        // keys against SELLDATA_ID.
                        mysupplement.Insert();

                        //补充数据ID字符拼接
                        ids += (ids == "" ? "" : ",") + mysupplement.KeyID;
                        //账期补充数量汇总
                        count += mysupplement.SELLCOUNT.Value;
                        //账期补充金额汇总
                        fatamount += mysupplement.FACTAMOUNT.Value;

                        // The item's type code is searched for inside single quotes. With
                        // "'01','02'", code "01" matches but "1" does not. A null or blank
                        // CigaretteTypeCode counts nothing as cigarette.
                        if (!string.IsNullOrWhiteSpace(CigaretteTypeCode) && CigaretteTypeCode.Contains("'" + o.CommodityType_Code + "'"))
                        {
                            //账期补充卷烟数量汇总
                            cigaretteCount += mysupplement.SELLCOUNT.Value;
                            //账期补充卷烟金额汇总
                            cigaretteCount2 += mysupplement.FACTAMOUNT.Value;
                        }
                        // Counts the items that got through Insert and the totals without
                        // throwing.
                        Id++;
                    }
                    catch
                    {
                    }

                }
                // The period is changed only when something non-zero was added. Otherwise there is
                // no Update or copy, and the start and end strings stay empty for ImportSaleData.
                if (count != 0 || fatamount != 0)
                {
                    // A null period count counts as 0. Example: 100 existing plus 3 supplemented
                    // gives 103.
                    myendaccount.SELLCOUNT = (myendaccount.SELLCOUNT ?? 0) + count;
                    // The stored amount goes through TryParseToDouble, the supplement total is
                    // added, and the sum passes through Round(2). The cigarette amount below gets
                    // no such rounding.
                    myendaccount.FACTAMOUNT = (myendaccount.FACTAMOUNT.TryParseToDouble() + fatamount).Round(2);
                    // Cigarette totals are changed only when at least one cigarette item added a
                    // non-zero count or amount.
                    if (cigaretteCount != 0 || cigaretteCount2 != 0)
                    {
                        //账期更改卷烟补充数量
                        myendaccount.SELLCOUNT_CIGARETTE = (myendaccount.SELLCOUNT_CIGARETTE ?? 0) + cigaretteCount;
                        //账期更改卷烟补充金额
                        myendaccount.FACTAMOUNT_CIGARETTE = (myendaccount.FACTAMOUNT_CIGARETTE ?? 0) + cigaretteCount2;
                    }

                    //保存日结账期信息
                    myendaccount.Update();
                    //同步到临时账期表
                    EndaccountHelper.CopyFromHostToTemp(myendaccount);

                    // These strings go into TO_DATE with the mask 'YYYY/MM/DD HH24:MI:SS', so the
                    // DateTime ToString output must fit that mask.
                    starTime = myendaccount.ENDACCOUNT_STARTDATE.ToString();
                    endTime = myendaccount.ENDACCOUNT_DATE.ToString();
                }
                //补充流水
                ImportSaleData(transaction, ids, starTime, endTime, GoodsProvinceCode);
            }
            else
            {
                // A missing period is the only case that returns false. Item failures inside the
                // loop are not reported.
                errorMsg = "保存失败，日结账期不存在！";
                return false;
            }
            // Returns true even when every item failed or the list was empty.
            return true;
        }
        #endregion

        #region 导入补充流水
        /// <summary>
        /// Copies supplement rows into HIGHWAY_EXCHANGE.T_COMMODITYSALE with one INSERT…SELECT.
        /// Each row gets the period's start and end dates, a TICKETCOUNT of 1 and the code, barcode
        /// and name from the commodity table. Supplement rows whose COMMODITY_ID has no match in
        /// that table produce no exchange row.
        /// </summary>
        public static void ImportSaleData(SuperMap.RealEstate.ServiceModel.Transaction transaction, string SupplementIds, string EndaccountStartDate,
            string EndaccountDate, string GoodsProvinceCode)
        {
            // {0} and {1} are the period start and end strings, {2} is the commodity table suffix
            // and {3} is the comma-joined list of supplement keys.
            string sql = string.Format(@"INSERT INTO HIGHWAY_EXCHANGE.T_COMMODITYSALE (
                    COMMODITYSALE_ID,STARTDATE,ENDDATE,SERVERPARTCODE,SHOPCODE,MACHINECODE,
                    COMMODITY_TYPE,COMMODITY_CODE,COMMODITY_BARCODE,COMMODITY_NAME,
                    TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,TOTALOFFAMOUNT) 
                SELECT 
                    HIGHWAY_EXCHANGE.SEQ_COMMODITYSALE.NEXTVAL,
                    TO_DATE('{0}','YYYY/MM/DD HH24:MI:SS'),TO_DATE('{1}','YYYY/MM/DD HH24:MI:SS'),
                    A.SERVERPARTCODE,A.SHOPCODE,A.MACHINECODE,A.COMMODITY_TYPE,B.COMMODITY_CODE,
                    B.COMMODITY_BARCODE,B.COMMODITY_NAME,1,A.SELLCOUNT,A.FACTAMOUNT,A.OFFPRICE 
                FROM 
                    HIGHWAY_SELLDATA.T_SUPPLEMENT A,
                    HIGHWAY_STORAGE.T_COMMODITY{2} B 
                WHERE 
                    A.COMMODITY_ID = B.COMMODITY_ID AND A.SELLDATA_ID IN ({3})", EndaccountStartDate, EndaccountDate, GoodsProvinceCode, SupplementIds);
            // The statement runs on a new SUPPLEMENT bound to the same transaction object as the
            // inserts above.
            new SUPPLEMENT(transaction).ExecuteNonQuery(sql, null);
        }
        #endregion

        #region 账期回退异常处理
        /// <summary>
        /// 账期回退异常处理
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="RollbackModel">撤回基本数据</param>
        /// <param name="StaffId">操作人员编号</param>
        /// <param name="StaffName">操作人员名称</param>
        public static void ExceptionHandling(SuperMap.RealEstate.ServiceModel.Transaction transaction, EndaccountRollbackModel RollbackModel, int? StaffId, string StaffName)
        {
            string sql = "";
            ENDACCOUNT myendaccount = new ENDACCOUNT(transaction);
            // Keeps only digits and commas, because the list is placed straight into IN (…)
            // clauses.
            string endaccountIds = FilterIdList(RollbackModel.EndaccountIds);
            // Text values pass through EscapeSqlText before they are placed inside quoted SQL
            // literals.
            string staffName = EscapeSqlText(StaffName);
            string operateReason = EscapeSqlText(RollbackModel.OperateReason);
            string statisticsDate = EscapeSqlText(RollbackModel.StatisticsDate);
            // Only OperateType 1 to 4 do anything. Any other value runs no SQL.
            switch (RollbackModel.OperateType)
            {
                case 1://统计日期回退
                    // The new date is parsed in C#, so a string DateTime.Parse rejects throws here
                    // before any SQL runs. The 14-digit yyyyMMddHHmmss result is written unquoted
                    // as BUSINESS_DATE.
                    string operatelogDetails = DateTime.Parse(RollbackModel.StatisticsDate).ToString("yyyyMMddHHmmss");

                    // Writes one log row per matching period, joined with module 4146 and the shop
                    // that has the same SERVERPART_ID and SHOPCODE. A period with no matching shop
                    // gets no log row but is still updated below.
                    sql = string.Format(@"INSERT INTO PLATFORM_FRAMEWORK.T_OPERATELOG (
                            OPERATELOG_ID,OPERATELOG_TYPE,USER_ID,USER_NAME,USER_PASSPORT,
                            MODULE_ID,MODULE_NAME,MODULE_GUID,SERVERPART_ID,SERVERPART_CODE,
                            SERVERPARTSHOP_ID,SHOPCODE,BUSINESSTYPE,BUSINESS_DATE,OPERATE_DATE,OPERATELOG_DESC) 
                        SELECT 
                            PLATFORM_FRAMEWORK.SEQ_OPERATELOG.NEXTVAL,{0},{1},'{2}','{3}',ENDACCOUNT_ID,
                            A.MODULE_NAME,A.MODULE_GUID,B.SERVERPART_ID,B.SERVERPART_CODE,
                            B.SERVERPARTSHOP_ID,B.SHOPCODE,B.SHOPTRADE,{5},SYSDATE,
                            C.SERVERPART_NAME || C.SHOPNAME || '【' || C.MACHINECODE || '】' || 
                                TO_CHAR(C.ENDACCOUNT_DATE,'YYYY/MM/DD HH24:MI:SS') || '：统计日期从' || 
                                TO_CHAR(C.STATISTICS_DATE,'YYYY/MM/DD') || '变为{6}' 
                        FROM 
                            PLATFORM_FRAMEWORK.T_MODULE A,
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                            HIGHWAY_SELLDATA.T_ENDACCOUNT C 
                        WHERE 
                            A.MODULE_ID = 4146 AND B.SERVERPART_ID = C.SERVERPART_ID AND 
                            B.SHOPCODE = C.SHOPCODE AND C.ENDACCOUNT_ID IN ({4})", 3002, StaffId, staffName, "", endaccountIds, operatelogDetails, statisticsDate);
                    // The log is inserted before the updates so that TO_CHAR(C.STATISTICS_DATE) in
                    // the description records the old date, next to the new one from {6}.
                    myendaccount.ExecuteNonQuery(sql, null);
                    // The temp table is updated first and then the main table, both with the same
                    // id list and the same new date.
                    sql = "UPDATE T_ENDACCOUNT_TEMP SET STATISTICS_DATE = TO_DATE('" + statisticsDate + "','YYYY/MM/DD HH24:MI:SS') WHERE ENDACCOUNT_ID IN (" + endaccountIds + ")";
                    myendaccount.ExecuteNonQuery(sql, null);
                    sql = "UPDATE T_ENDACCOUNT SET STATISTICS_DATE = TO_DATE('" + statisticsDate + "','YYYY/MM/DD HH24:MI:SS') WHERE ENDACCOUNT_ID IN (" + endaccountIds + ")";
                    myendaccount.ExecuteNonQuery(sql, null);
                    break;
                // Rejection logs the reason, then sets TREATMENT_MARK to 1 and clears CHECK_INFO
                // on both tables.
                case 2://驳回处理
                    sql = string.Format(@"INSERT INTO PLATFORM_FRAMEWORK.T_OPERATELOG (
                            OPERATELOG_ID,OPERATELOG_TYPE,USER_ID,USER_NAME,USER_PASSPORT,
                            MODULE_ID,MODULE_NAME,MODULE_GUID,SERVERPART_ID,SERVERPART_CODE,
                            SERVERPARTSHOP_ID,SHOPCODE,BUSINESSTYPE,BUSINESS_DATE,OPERATE_DATE,OPERATELOG_DESC) 
                        SELECT 
                            PLATFORM_FRAMEWORK.SEQ_OPERATELOG.NEXTVAL,{0},{1},'{2}','{3}',ENDACCOUNT_ID,
                            A.MODULE_NAME,A.MODULE_GUID,B.SERVERPART_ID,B.SERVERPART_CODE,
                            B.SERVERPARTSHOP_ID,B.SHOPCODE,B.SHOPTRADE,
                            TO_CHAR(C.STATISTICS_DATE,'YYYYMMDDHH24MISS'),SYSDATE,
                            C.SERVERPART_NAME || C.SHOPNAME || '【' || C.MACHINECODE || '】' || 
                                TO_CHAR(C.ENDACCOUNT_DATE,'YYYY/MM/DD HH24:MI:SS') || '驳回账期：{5}' 
                        FROM 
                            PLATFORM_FRAMEWORK.T_MODULE A,
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                            HIGHWAY_SELLDATA.T_ENDACCOUNT C 
                        WHERE 
                            A.MODULE_ID = 4146 AND B.SERVERPART_ID = C.SERVERPART_ID AND 
                            B.SHOPCODE = C.SHOPCODE AND C.ENDACCOUNT_ID IN ({4})", 3001, StaffId, staffName, "", endaccountIds, operateReason);
                    // Logging comes first, as in the other cases, so the description reflects each
                    // period before the change.
                    myendaccount.ExecuteNonQuery(sql, null);
                    sql = "UPDATE T_ENDACCOUNT_TEMP SET TREATMENT_MARK = 1,CHECK_INFO = NULL WHERE ENDACCOUNT_ID IN (" + endaccountIds + ")";
                    myendaccount.ExecuteNonQuery(sql, null);
                    sql = "UPDATE T_ENDACCOUNT SET TREATMENT_MARK = 1,CHECK_INFO = NULL WHERE ENDACCOUNT_ID IN (" + endaccountIds + ")";
                    myendaccount.ExecuteNonQuery(sql, null);
                    break;
                // Invalidation logs and changes only periods that have VALID = 1.
                case 3://无效账期
                    sql = string.Format(@"INSERT INTO PLATFORM_FRAMEWORK.T_OPERATELOG (
                            OPERATELOG_ID,OPERATELOG_TYPE,USER_ID,USER_NAME,USER_PASSPORT,
                            MODULE_ID,MODULE_NAME,MODULE_GUID,SERVERPART_ID,SERVERPART_CODE,
                            SERVERPARTSHOP_ID,SHOPCODE,BUSINESSTYPE,BUSINESS_DATE,OPERATE_DATE,OPERATELOG_DESC) 
                        SELECT 
                            PLATFORM_FRAMEWORK.SEQ_OPERATELOG.NEXTVAL,{0},{1},'{2}','{3}',ENDACCOUNT_ID,
                            A.MODULE_NAME,A.MODULE_GUID,B.SERVERPART_ID,B.SERVERPART_CODE,
                            B.SERVERPARTSHOP_ID,B.SHOPCODE,B.SHOPTRADE,
                            TO_CHAR(C.STATISTICS_DATE,'YYYYMMDDHH24MISS'),SYSDATE,
                            C.SERVERPART_NAME || C.SHOPNAME || '【' || C.MACHINECODE || '】' || 
                                TO_CHAR(C.ENDACCOUNT_DATE,'YYYY/MM/DD HH24:MI:SS') || '无效账期：{5}' 
                        FROM 
                            PLATFORM_FRAMEWORK.T_MODULE A,
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                            HIGHWAY_SELLDATA.T_ENDACCOUNT C 
                        WHERE 
                            A.MODULE_ID = 4146 AND B.SERVERPART_ID = C.SERVERPART_ID AND 
                            B.SHOPCODE = C.SHOPCODE AND C.ENDACCOUNT_ID IN ({4}) AND C.VALID = 1", 3000, StaffId, staffName, "", endaccountIds, operateReason);
                    // The order matters here. If the updates ran first, VALID would already be 0
                    // and the log SELECT would find no rows. Periods that were already invalid get
                    // neither a log row nor a change.
                    myendaccount.ExecuteNonQuery(sql, null);
                    sql = "UPDATE T_ENDACCOUNT_TEMP SET VALID = 0 WHERE ENDACCOUNT_ID IN (" + endaccountIds + ") AND VALID = 1";
                    myendaccount.ExecuteNonQuery(sql, null);
                    sql = "UPDATE T_ENDACCOUNT SET VALID = 0 WHERE ENDACCOUNT_ID IN (" + endaccountIds + ") AND VALID = 1";
                    myendaccount.ExecuteNonQuery(sql, null);
                    break;
                // Revalidation mirrors case 3. It logs and sets VALID to 1 only for periods that
                // currently have VALID = 0.
                case 4://有效账期
                    sql = string.Format(@"INSERT INTO PLATFORM_FRAMEWORK.T_OPERATELOG (
                            OPERATELOG_ID,OPERATELOG_TYPE,USER_ID,USER_NAME,USER_PASSPORT,
                            MODULE_ID,MODULE_NAME,MODULE_GUID,SERVERPART_ID,SERVERPART_CODE,
                            SERVERPARTSHOP_ID,SHOPCODE,BUSINESSTYPE,BUSINESS_DATE,OPERATE_DATE,OPERATELOG_DESC) 
                        SELECT 
                            PLATFORM_FRAMEWORK.SEQ_OPERATELOG.NEXTVAL,{0},{1},'{2}','{3}',ENDACCOUNT_ID,
                            A.MODULE_NAME,A.MODULE_GUID,B.SERVERPART_ID,B.SERVERPART_CODE,
                            B.SERVERPARTSHOP_ID,B.SHOPCODE,B.SHOPTRADE,
                            TO_CHAR(C.STATISTICS_DATE,'YYYYMMDDHH24MISS'),SYSDATE,
                            C.SERVERPART_NAME || C.SHOPNAME || '【' || C.MACHINECODE || '】' || 
                                TO_CHAR(C.ENDACCOUNT_DATE,'YYYY/MM/DD HH24:MI:SS') || '有效账期：{5}' 
                        FROM 
                            PLATFORM_FRAMEWORK.T_MODULE A,
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                            HIGHWAY_SELLDATA.T_ENDACCOUNT C 
                        WHERE 
                            A.MODULE_ID = 4146 AND B.SERVERPART_ID = C.SERVERPART_ID AND 
                            B.SHOPCODE = C.SHOPCODE AND C.ENDACCOUNT_ID IN ({4}) AND C.VALID = 0", 3004, StaffId, staffName, "", endaccountIds, operateReason);
                    // The log comes before the updates so the VALID = 0 filter still sees the
                    // periods being restored.
                    myendaccount.ExecuteNonQuery(sql, null);
                    sql = "UPDATE T_ENDACCOUNT_TEMP SET VALID = 1 WHERE ENDACCOUNT_ID IN (" + endaccountIds + ") AND VALID = 0";
                    myendaccount.ExecuteNonQuery(sql, null);
                    sql = "UPDATE T_ENDACCOUNT SET VALID = 1 WHERE ENDACCOUNT_ID IN (" + endaccountIds + ") AND VALID = 0";
                    myendaccount.ExecuteNonQuery(sql, null);
                    break;
                // Unknown operation types leave both tables and the log untouched.
                default:
                    break;
            }
        }

        /// <summary>
        /// 只保留数字和逗号的编号列表
        /// </summary>
        private static string FilterIdList(string ids)
        {
            // Example: "12, 34;x5" becomes "12,345", because every character except digits and
            // commas is removed. A null input returns null.
            return ids == null ? null : new string(ids.Where(c => (c >= '0' && c <= '9') || c == ',').ToArray());
        }
        #endregion

        #endregion
    }
}
