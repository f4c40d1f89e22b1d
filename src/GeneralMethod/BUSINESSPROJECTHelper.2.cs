/*
 * Reads and writes business project rows in CONTRACT_STORAGE.T_BUSINESSPROJECT, running every
 * statement on the caller's transaction and never committing or rolling back here.
 * GetBUSINESSPROJECTDetail loads one project into a model and adds service-area and region names,
 * its filtered change logs, a brand intro and the switch logs of its linked shops.
 * SynchroBUSINESSPROJECT updates or inserts a project. An update copies the old row to history and
 * records a type-14 log of the changed fields, which the detail method later reads back. An insert
 * takes a sequence id and writes a link row. When the shop, business type or settlement mode
 * changes, it rewrites commission settings on the linked shops. ToIdList reduces comma-separated
 * shop ids to numbers before both methods put them into IN clauses.
 */
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class BUSINESSPROJECTHelper
    {
        /// <summary>
        /// 获取经营项目详细 - 后台权限验证
        /// </summary>
        /// <param name="transaction">当前数据连接</param>
        /// <param name="BUSINESSPROJECTId">经营项目ID</param>
        /// <returns>AlsaRen.Common.ModelBUSINESSPROJECTModel</returns>
        public static AlsaRen.Common.Model.BUSINESSPROJECTModel GetBUSINESSPROJECTDetail(Transaction transaction, int BUSINESSPROJECTId)
        {
            // The model is created before the query, so an id with no matching row returns this
            // empty model, not null.
            AlsaRen.Common.Model.BUSINESSPROJECTModel businessprojectModel = new AlsaRen.Common.Model.BUSINESSPROJECTModel();
            // BUSINESSPROJECTId is an int, so the condition always renders as a plain number.
            string conditions = "WHERE BUSINESSPROJECT_ID = " + BUSINESSPROJECTId;
            DataTable dataTablebusinessproject = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction).ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_BUSINESSPROJECT " + conditions, null);
            // Only the first row is used, and every enrichment step below sits inside this branch,
            // so a missing project skips them all.
            if (dataTablebusinessproject.Rows.Count > 0)
            {
                DataRow drbusinessproject = dataTablebusinessproject.Rows[0];
                BindDataRowToModel(drbusinessproject, businessprojectModel);
                // The encrypted merchant id is set alongside the raw MERCHANTS_ID, which stays on
                // the model.
                businessprojectModel.MerchantsIdEncrypted = RealEstate_Extend.ToEncrypt(businessprojectModel.MERCHANTS_ID);

                //查询点位
                var serverpartDt = GetProjectServerpart(transaction, drbusinessproject["BUSINESSPROJECT_ID"].ToString(), "", "");
                // Columns are read by position, so GetProjectServerpart must keep returning ids,
                // name, region type ids and region type name in that order.
                if(serverpartDt.Rows.Count > 0)
                {
                    businessprojectModel.SERVERPART_IDS = serverpartDt.Rows[0][0].ToString();
                    businessprojectModel.SERVERPART_NAME = serverpartDt.Rows[0][1].ToString();
                    businessprojectModel.SPREGIONTYPE_IDS = serverpartDt.Rows[0][2].ToString();
                    businessprojectModel.SPREGIONTYPE_NAME = serverpartDt.Rows[0][3].ToString();
                }
                
                
                //项目日志
                AlsaRen.Common.Model.SearchModel<AlsaRen.Common.Model.BUSINESSLOGModel> logSearchModel = new AlsaRen.Common.Model.SearchModel<AlsaRen.Common.Model.BUSINESSLOGModel>
                {
                    SearchParameter = new AlsaRen.Common.Model.BUSINESSLOGModel
                    {
                        BUSINESSLOG_TYPE = 14,
                        BUSINESS_ID = BUSINESSPROJECTId,
                        TABLE_NAMES = "T_BUSINESSPROJECT",
                    },
                    PageIndex = 1,
                    PageSize = 9999,
                    SortStr = "BUSINESSLOG_ID desc"
                };
                // Type 14 and table name T_BUSINESSPROJECT are the same keys
                // SynchroBUSINESSPROJECT passes to RecordBusinessLog. Page size 9999 fetches them
                // in one page, newest first by BUSINESSLOG_ID.
                foreach (AlsaRen.Common.Model.BUSINESSLOGModel model in BusinessLogHelper.GetBUSINESSLOGList(transaction, logSearchModel))
                {
                    // Entries that are blank or end with the full-width colon carry no change text
                    // and are skipped. For example, a log from SynchroBUSINESSPROJECT with an
                    // empty project name and no tracked change ends in "修改经营项目：".
                    if (!string.IsNullOrWhiteSpace(model.BUSINESSLOG_CONTENT) && !model.BUSINESSLOG_CONTENT.EndsWith("："))
                    {
                        // LogList stays null when no entry qualifies, so callers get null rather
                        // than an empty list.
                        if (businessprojectModel.LogList == null)
                        {
                            businessprojectModel.LogList = new List<AlsaRen.Common.Model.BUSINESSLOGModel>();
                        }
                        businessprojectModel.LogList.Add(model);
                    }
                }

                //2021年4月22日 结算模式为共享时候的切换记录
                if (!string.IsNullOrWhiteSpace(businessprojectModel.SERVERPARTSHOP_ID))
                {
                    // 1.获取经营门店的品牌ID
                    List <AlsaRen.Common.Model.SERVERPARTSHOPModel> shopList = AlsaRen.Common.GeneralMethod.ServerpartShopHelper.GetSERVERPARTSHOPList(transaction, new Model.SearchModel<Model.SERVERPARTSHOPModel>
                    {
                        SearchParameter= new Model.SERVERPARTSHOPModel {
                            SERVERPARTSHOP_IDS = businessprojectModel.SERVERPARTSHOP_ID
                        },
                         PageIndex=1,
                          PageSize = 999,
                    });
                    // Exists and Find use the same predicate, so Find is never null here. Only the
                    // first shop with a brand is used, even if several linked shops have different
                    // brands.
                    if (shopList.Exists(o=>o.BUSINESS_BRAND.HasValue)) {
                        AlsaRen.Common.Model.BRANDModel brandDetail = AlsaRen.Common.GeneralMethod.BRANDHelper.GetBRANDDetail(transaction, shopList.Find(o => o.BUSINESS_BRAND.HasValue).BUSINESS_BRAND.Value);

                        if (brandDetail != null)
                        {
                            if (brandDetail.BRAND_ID.HasValue)
                            {
                                // Project_ICO receives the brand's BRAND_INTRO text, and only when
                                // the brand detail was found and has a BRAND_ID.
                                businessprojectModel.Project_ICO = brandDetail.BRAND_INTRO;
                            }
                        }

                    }

                    // 2.查询前台门店下发切换日志
                    string logSwitchSql = string.Format(@"SELECT 
                            A.*,B.SERVERPARTSHOP_ID,B.SERVERPART_NAME,B.SHOPNAME 
                        FROM 
                            PLATFORM_FRAMEWORK.T_BUSINESSLOG A,
                            HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                        WHERE 
                            A.SERVERPARTCODE = B.SERVERPART_CODE AND A.SHOPCODE = B.SHOPCODE AND 
                            A.BUSINESSLOG_TYPE = 10 AND B.SERVERPARTSHOP_ID IN ({0})", ToIdList(businessprojectModel.SERVERPARTSHOP_ID));
                    // The log is joined to shops on service-area code plus shop code, limited to
                    // type 10. If SERVERPARTSHOP_ID has no numeric ids, ToIdList yields "NULL", so
                    // IN (NULL) returns no rows.
                    DataTable switchlogDt = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction).ExecuteDataTable(logSwitchSql, null);

                    if (switchlogDt.Rows.Count > 0)
                    {
                        // SwitchLogList is created only when rows exist; otherwise it stays null,
                        // like LogList.
                        businessprojectModel.SwitchLogList = new List<AlsaRen.Common.Model.BUSINESSLOGModel>();
                        // An empty filter selects all rows, sorted ascending by operate date, then
                        // statistics date, then log id. That is oldest first, unlike LogList,
                        // which is newest first.
                        var rows = switchlogDt.Select("", "OPERATE_DATE,STATISTICS_DATE,BUSINESSLOG_ID");
                        foreach(DataRow dr in rows)
                        {
                            AlsaRen.Common.Model.BUSINESSLOGModel model = new AlsaRen.Common.Model.BUSINESSLOGModel();
                            // Binding fills the log fields from the joined row. The content bound
                            // here is then replaced by the text built below.
                            BusinessLogHelper.BindDataRowToModel(dr, model);
                            // Both amounts are divided by 100 to print percentages; for example
                            // DAILY_AMOUNT 6000 and CHANNEL_AMOUNT 4000 print as 60% and 40%.
                            model.BUSINESSLOG_CONTENT = dr["SERVERPART_NAME"].ToString() + dr["SHOPNAME"]?.ToString() + "下发切换比例：云帆" + (dr["DAILY_AMOUNT"].TryParseToDecimal() / 100).ToString() + "%，商家" + (dr["CHANNEL_AMOUNT"].TryParseToDecimal() / 100).ToString() + "%，"
                                + "操作时间：" + HZQR.Common.Common.Common.TranslateDateTime(dr["OPERATE_DATE"].ToString())
                                + "，生效时间：" + HZQR.Common.Common.Common.TranslateDateTime(dr["STATISTICS_DATE"].ToString());

                            businessprojectModel.SwitchLogList.Add(model);
                        }
                    }

                }
            }
            // Returns the same instance created at the top, whether or not the row was found.
            return businessprojectModel;
        }

        /// <summary>
        /// 同步修改经营项目信息
        /// </summary>
        /// <param name="transaction">当前数据连接</param>
        /// <param name="businessprojectModel">经营项目model信息</param>
        /// <param name="UserId">操作人ID</param>
        /// <param name="UserName">操作人姓名</param>
        /// <returns></returns>
        public static bool SynchroBUSINESSPROJECT(Transaction transaction, AlsaRen.Common.Model.BUSINESSPROJECTModel businessprojectModel, int? UserId, string UserName)
        {
            // Controls the shop rewrite at the end. It is cleared when an edit leaves shop, type
            // and settlement unchanged, or when a new project has no shop.
            bool isChangeMerchats = true;     //是否有修改项目的门店或结算方式

            // These are model property names handed to GetTableExcuteSQL. They include every
            // property GetBUSINESSPROJECTDetail fills from outside the table row: the service-area
            // fields, MerchantsIdEncrypted, LogList, SwitchLogList and Project_ICO.
            List<string> lstSingleQuotes = new List<string>();
            // Maps column names to raw SQL expressions passed to GetTableExcuteSQL for the date
            // columns. Each branch below adds every key exactly once, so Add never meets a
            // duplicate.
            Dictionary<string, string> dicNextVal = new Dictionary<string, string>();

            string strSQL;
            string strTableFullName = "CONTRACT_STORAGE.T_BUSINESSPROJECT";
            string strTableKeyIdName = "BUSINESSPROJECT_ID";
            string strSequenceName = "SEQ_BUSINESSPROJECT";
            SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT _BUSINESSPROJECT = new SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT(transaction);

            lstSingleQuotes.Add("SERVERPART_IDS");
            lstSingleQuotes.Add("SERVERPART_NAME");
            lstSingleQuotes.Add("SPREGIONTYPE_IDS");
            lstSingleQuotes.Add("SPREGIONTYPE_NAME");
            lstSingleQuotes.Add("MerchantsIdEncrypted");
            lstSingleQuotes.Add("ShowShare");
            lstSingleQuotes.Add("ProjectStateSearch");
            lstSingleQuotes.Add("LogList");
            lstSingleQuotes.Add("SwitchLogList");
            lstSingleQuotes.Add("ROYALTY_PRICE");
            lstSingleQuotes.Add("EXPIREDAYS");
            lstSingleQuotes.Add("PROJECT_ENDDATE_Start");
            lstSingleQuotes.Add("PROJECT_ENDDATE_End");
            lstSingleQuotes.Add("MERCHANTS_IDS");
            lstSingleQuotes.Add("BUSINESSAPPROVAL_ID");
            lstSingleQuotes.Add("DueDate_Start");
            lstSingleQuotes.Add("DueDate_End");
            lstSingleQuotes.Add("ProjectTypeSearch");
            lstSingleQuotes.Add("Period_Count");
            lstSingleQuotes.Add("Period_AvgAmount");
            lstSingleQuotes.Add("Project_ICO");
            lstSingleQuotes.Add("CLOSED_DATE_Start");
            lstSingleQuotes.Add("CLOSED_DATE_End");

            // The TO_DATE mask only matches if the current culture renders DateTime as
            // year/month/day with a 24-hour time. Another culture's ToString output would not fit
            // the mask.
            if (businessprojectModel.PROJECT_STARTDATE != null)
            { dicNextVal.Add("PROJECT_STARTDATE", "TO_DATE('" + businessprojectModel.PROJECT_STARTDATE.ToString() + "','YYYY/MM/DD HH24:MI:SS')"); }
            else
            { dicNextVal.Add("PROJECT_STARTDATE", "NULL"); }

            if (businessprojectModel.PROJECT_ENDDATE != null)
            { dicNextVal.Add("PROJECT_ENDDATE", "TO_DATE('" + businessprojectModel.PROJECT_ENDDATE.ToString() + "','YYYY/MM/DD HH24:MI:SS')"); }
            else
            { dicNextVal.Add("PROJECT_ENDDATE", "NULL"); }

            // CLOSED_DATE is written as unquoted yyyyMMdd digits. DateTime.Parse throws on an
            // unparsable string, so the method aborts before any database write.
            if (!string.IsNullOrWhiteSpace(businessprojectModel.CLOSED_DATE))
            { dicNextVal.Add("CLOSED_DATE", DateTime.Parse(businessprojectModel.CLOSED_DATE).ToString("yyyyMMdd")); }
            else
            { dicNextVal.Add("CLOSED_DATE", "NULL"); }

            // 242-共享-切换日期
            if (!string.IsNullOrWhiteSpace(businessprojectModel.SWITCH_DATE))
            {
                // A space is taken to mean a time part is present, giving 14 digits
                // (yyyyMMddHHmmss); a date alone gives 8 digits.
                if (businessprojectModel.SWITCH_DATE.Contains(" "))
                { 
                    dicNextVal.Add("SWITCH_DATE", DateTime.Parse(businessprojectModel.SWITCH_DATE).ToString("yyyyMMddHHmmss")); 
                }
                else
                {
                    dicNextVal.Add("SWITCH_DATE", DateTime.Parse(businessprojectModel.SWITCH_DATE).ToString("yyyyMMdd"));
                }
            }
            else
            { dicNextVal.Add("SWITCH_DATE", "NULL"); }


            /*
             * 经营项目ID不为空,则进行修改操作
             * 经营项目ID为空,则进行添加操作
             */
            if (businessprojectModel.BUSINESSPROJECT_ID != null)
            {
                //判断此次修改是否有相应的项目门店和结算方式
                string strWhere = " WHERE BUSINESSPROJECT_ID = " + businessprojectModel.BUSINESSPROJECT_ID;
                // The stored row is read before anything is written, so the comparisons below see
                // the old values.
                DataTable dt = _BUSINESSPROJECT.ExecuteDataTable("SELECT * FROM CONTRACT_STORAGE.T_BUSINESSPROJECT" + strWhere, null);
                if (dt.Rows.Count > 0)
                {
                    var tmpDr = dt.Rows[0];
                    // The flag is cleared if no shop is given, or if shop id, business type and
                    // settlement mode all equal the stored text. A difference in any one keeps it
                    // true, and the shops are rewritten.
                    if (string.IsNullOrWhiteSpace(businessprojectModel.SERVERPARTSHOP_ID) || 
                        (tmpDr["SERVERPARTSHOP_ID"].ToString() == businessprojectModel.SERVERPARTSHOP_ID.TryParseToString() 
                            && tmpDr["BUSINESS_TYPE"].ToString() == businessprojectModel.BUSINESS_TYPE.TryParseToString()
                             && tmpDr["SETTLEMENT_MODES"].ToString() == businessprojectModel.SETTLEMENT_MODES.TryParseToString()))
                    {
                        isChangeMerchats = false;
                    }

                    // 修改记录历史 2021-08-04 修改时候记录到历史表，方便查询
                    strSQL = @"INSERT INTO CONTRACT_HISTORY.T_BUSINESSPROJECT 
                        SELECT * FROM CONTRACT_STORAGE.T_BUSINESSPROJECT 
                        WHERE BUSINESSPROJECT_ID = " + businessprojectModel.BUSINESSPROJECT_ID;
                    // The copy to CONTRACT_HISTORY runs before the update, so history holds the
                    // values as they were before this edit.
                    _BUSINESSPROJECT.ExecuteNonQuery(strSQL, null);


                    // 记录日志
                    string logContent = "";
                    // Each changed field appends a full-width comma plus old and new values. The
                    // leading comma then follows the project name in the final text.
                    if (tmpDr["BUSINESSPROJECT_NAME"].ToString() != businessprojectModel.BUSINESSPROJECT_NAME.TryParseToString())
                    {
                        logContent += "，项目名称原【" + tmpDr["BUSINESSPROJECT_NAME"]?.ToString() + "】变更为【" + businessprojectModel.BUSINESSPROJECT_NAME + "】";
                    }

                    // A merchant change also updates MERCHANTS_ID on this project's rows in
                    // T_BUSINESSPROJECTSPLIT, keeping them aligned with the project.
                    if (tmpDr["MERCHANTS_ID"].TryParseToDecimal() != businessprojectModel.MERCHANTS_ID.TryParseToDecimal() || tmpDr["MERCHANTS_NAME"].ToString() != businessprojectModel.MERCHANTS_NAME.TryParseToString())
                    {
                        logContent += "，经营商户原【" + tmpDr["MERCHANTS_NAME"]?.ToString() + "】变更为【" + businessprojectModel.MERCHANTS_NAME + "】";

                        strSQL = string.Format("UPDATE PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT SET MERCHANTS_ID = {0} WHERE BUSINESSPROJECT_ID = {1}", 
                            businessprojectModel.MERCHANTS_ID, businessprojectModel.BUSINESSPROJECT_ID);
                        _BUSINESSPROJECT.ExecuteNonQuery(strSQL, null);
                    }

                    // Compared as decimals, so 100 and 100.00 count as equal and log nothing.
                    if (tmpDr["GUARANTEE_PRICE"].TryParseToDecimal() != businessprojectModel.GUARANTEE_PRICE.TryParseToDecimal())
                    {
                        logContent += "，项目金额原【" + tmpDr["GUARANTEE_PRICE"]?.ToString() + "】变更为【" + businessprojectModel.GUARANTEE_PRICE.ToString() + "】";
                    }

                    if (tmpDr["SERVERPARTSHOP_NAME"].ToString() != businessprojectModel.SERVERPARTSHOP_NAME.TryParseToString())
                    {
                        logContent += "，经营门店原【" + tmpDr["SERVERPARTSHOP_NAME"]?.ToString() + "】变更为【" + businessprojectModel.SERVERPARTSHOP_NAME + "】";
                    }

                    // With no tracked change, the text ends with the project name, and that entry
                    // is still recorded.
                    logContent = UserName + "于" + DateTime.Now + "修改经营项目：" + businessprojectModel.BUSINESSPROJECT_NAME + logContent;
                    // Type 14 and T_BUSINESSPROJECT are the keys GetBUSINESSPROJECTDetail uses to
                    // list these logs.
                    BusinessLogHelper.RecordBusinessLog(transaction, 14, businessprojectModel.BUSINESSPROJECT_ID.Value, "T_BUSINESSPROJECT", "CONTRACT_STORAGE", logContent, 1, 1, UserId);


                    // Mode 1 together with strWhere builds the update for this project row.
                    strSQL = OperationDataHelper<AlsaRen.Common.Model.BUSINESSPROJECTModel>.GetTableExcuteSQL(
                        businessprojectModel,
                        1,
                        strTableFullName,
                        strTableKeyIdName,
                        strSequenceName,
                        dicNextVal,
                        lstSingleQuotes,
                        strWhere);
                    // The update runs after the history copy and the log, all on the same
                    // transaction.
                    _BUSINESSPROJECT.ExecuteNonQuery(strSQL, null);
                }
                else
                {
                    // An id that matches no row returns false without writing history, log or
                    // update.
                    return false;
                }
            }
            else
            {
                // The new id is taken from the sequence before the insert. It is written back onto
                // the model, so the caller sees it after the call.
                DataTable dtSequence = _BUSINESSPROJECT.ExecuteDataTable("SELECT " + strSequenceName + ".NEXTVAL FROM DUAL", null);
                // Only the first column of the single returned row is used.
                businessprojectModel.BUSINESSPROJECT_ID = dtSequence.Rows[0][0].TryParseToInt();
                // Mode 0 with no where clause builds the insert.
                strSQL = OperationDataHelper<AlsaRen.Common.Model.BUSINESSPROJECTModel>.GetTableExcuteSQL(
                   businessprojectModel,
                   0,
                   strTableFullName,
                   strTableKeyIdName,
                   strSequenceName,
                   dicNextVal,
                   lstSingleQuotes);
                _BUSINESSPROJECT.ExecuteNonQuery(strSQL, null);

                // The link row ties the contract REGISTERCOMPACT_ID to the new project id, and is
                // written only for inserts.
                SuperMap.RealEstate.Contract.Storage.Business.RTBUSINESSPROJECT _RTBUSINESSPROJECT = new SuperMap.RealEstate.Contract.Storage.Business.RTBUSINESSPROJECT(transaction);
                _RTBUSINESSPROJECT.REGISTERCOMPACT_ID = businessprojectModel.REGISTERCOMPACT_ID;
                _RTBUSINESSPROJECT.BUSINESSPROJECT_ID = businessprojectModel.BUSINESSPROJECT_ID;
                _RTBUSINESSPROJECT.Insert();

                //经营项目无相关门店
                if (string.IsNullOrWhiteSpace(businessprojectModel.SERVERPARTSHOP_ID))
                {
                    // A new project without shops has nothing to rewrite, so the flag is cleared.
                    isChangeMerchats = false;
                }
            }


            /*
             * 如果经营项目中存在关联门店，则根据经营项目前后两次结算方式是否有修改，
                决定是否修改门店信息
            */
            if (isChangeMerchats)
            {
                // Maps business type and settlement mode to COMMISSION_TYPE. Type 1000 gives 2000
                // for mode 9998, 3000 for 9999 and 1000 otherwise; type 3000 gives 1000; type 4000
                // gives 5000. Any other type stays null, so SQL NULL is written. Example: type
                // 1000 with mode 9999 sets 3000.
                short? AmountingType = null;
                switch (businessprojectModel.BUSINESS_TYPE)
                {
                    //经营
                    case 1000:
                        switch (businessprojectModel.SETTLEMENT_MODES)
                        {
                            //结算模式为提成时，是否有保底
                            case 9998:
                                //有保底
                                AmountingType = 2000;
                                break;
                            case 9999:
                                //无保底
                                AmountingType = 3000;
                                break;
                            default:
                                AmountingType = 1000;
                                break;
                        }
                        break;
                    //授权
                    case 3000:
                        AmountingType = 1000;
                        break;
                    case 4000: //班车推广
                        AmountingType = 5000;
                        break;
                    default:
                        break;
                };

                // ROYALTYRATE receives the SETTLEMENT_MODES value itself, and the shop ids pass
                // through ToIdList before entering the IN list.
                strSQL = string.Format("UPDATE HIGHWAY_STORAGE.T_SERVERPARTSHOP SET COMMISSION_TYPE = {0},ROYALTYRATE = {1} WHERE SERVERPARTSHOP_ID IN ({2})",
                   AmountingType == null ? "NULL" : AmountingType.ToString(), businessprojectModel.SETTLEMENT_MODES, ToIdList(businessprojectModel.SERVERPARTSHOP_ID));

                _BUSINESSPROJECT.ExecuteNonQuery(strSQL, null);
            }


            // Reached after a successful update or insert, whether or not the shops were
            // rewritten.
            return true;
        }


        /// <summary>
        /// 同步Model信息到BUSINESSPROJECT
        /// </summary>
        /// <param name="_BUSINESSPROJECT"></param>
        /// <param name="businessprojectModel"></param>
        public static void SynchroModelToObject(
            SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT _BUSINESSPROJECT,
            AlsaRen.Common.Model.BUSINESSPROJECTModel businessprojectModel
        )
        {
            // Copies only these fields onto the storage object. It neither sets BUSINESSPROJECT_ID
            // nor saves anything, so the caller must persist the object.
            _BUSINESSPROJECT.BUSINESSPROJECT_NAME = businessprojectModel.BUSINESSPROJECT_NAME;
            _BUSINESSPROJECT.SERVERPARTSHOP_ID = businessprojectModel.SERVERPARTSHOP_ID;
            _BUSINESSPROJECT.SERVERPARTSHOP_NAME = businessprojectModel.SERVERPARTSHOP_NAME;
            _BUSINESSPROJECT.PROJECT_STARTDATE = businessprojectModel.PROJECT_STARTDATE;
            _BUSINESSPROJECT.PROJECT_ENDDATE = businessprojectModel.PROJECT_ENDDATE;
            _BUSINESSPROJECT.PROJECT_DAYS = businessprojectModel.PROJECT_DAYS;
            _BUSINESSPROJECT.GUARANTEE_RATE = businessprojectModel.GUARANTEE_RATE;
            _BUSINESSPROJECT.GUARANTEE_PRICE = businessprojectModel.GUARANTEE_PRICE;
            _BUSINESSPROJECT.OVERGUARANTEE_RATE = businessprojectModel.OVERGUARANTEE_RATE;
            _BUSINESSPROJECT.REGISTERCOMPACT_ID = businessprojectModel.REGISTERCOMPACT_ID;
            _BUSINESSPROJECT.COMPACT_NAME = businessprojectModel.COMPACT_NAME;
            _BUSINESSPROJECT.MULTIPROJECT_STATE = businessprojectModel.MULTIPROJECT_STATE;
            _BUSINESSPROJECT.MERCHANTS_ID = businessprojectModel.MERCHANTS_ID;
            _BUSINESSPROJECT.MERCHANTS_NAME = businessprojectModel.MERCHANTS_NAME;
            _BUSINESSPROJECT.BUSINESS_TYPE = businessprojectModel.BUSINESS_TYPE;
            _BUSINESSPROJECT.SETTLEMENT_MODES = businessprojectModel.SETTLEMENT_MODES;
            _BUSINESSPROJECT.SETTLEMENT_CYCLE = businessprojectModel.SETTLEMENT_CYCLE;
            _BUSINESSPROJECT.STAFF_ID = businessprojectModel.STAFF_ID;
            _BUSINESSPROJECT.STAFF_NAME = businessprojectModel.STAFF_NAME;
            _BUSINESSPROJECT.OPERATE_DATE = businessprojectModel.OPERATE_DATE;
            _BUSINESSPROJECT.PROJECT_VALID = businessprojectModel.PROJECT_VALID;
            _BUSINESSPROJECT.BUSINESSPROJECT_DESC = businessprojectModel.BUSINESSPROJECT_DESC;
        }

        /// <summary>
        /// 只保留由数字ID组成的逗号分隔列表
        /// </summary>
        /// <param name="ids">逗号分隔的ID</param>
        /// <returns></returns>
        private static string ToIdList(string ids)
        {
            // Splits on commas, trims each part and keeps only parts that parse as long. Keeping
            // digits only makes the result fit an IN clause.
            List<string> idList = new List<string>();
            foreach (string id in (ids ?? "").Split(','))
            {
                long value;
                if (long.TryParse(id.Trim(), out value))
                {
                    // Re-rendering the parsed value normalises the text; for example " 12,
                    // abc,007" becomes "12,7".
                    idList.Add(value.ToString());
                }
            }
            // Null input or input with no numeric id returns "NULL", so IN (NULL) matches no rows
            // instead of producing an empty list.
            return idList.Count > 0 ? string.Join(",", idList) : "NULL";
        }
    }
}
