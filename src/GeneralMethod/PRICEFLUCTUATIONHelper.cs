/*
 * Lists, loads and saves price-fluctuation records in SENDREC_STORAGE.T_PRICEFLUCTUATION, sending
 * all SQL through a SENDRECPROINST object built on the caller's transaction. The list query builds
 * a WHERE clause from the search parameters and runs it on the database. Keyword filtering,
 * sorting, counting and paging then happen in memory on the returned DataTable. BindDataRowToModel
 * turns each row into a model, both for the list and for the single-record detail lookup. Saving
 * decides between update and insert by whether the model already has an ID. Inserts first take the
 * next value of SEQ_PRICEFLUCTUATION as the new key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.SendRec.Storage.Business;
using SuperMap.RealEstate.SendRec.Storage.Model;
using SuperMap.RealEstate.SendRec.Storage.References;
using System.Text.RegularExpressions;
using System.Web;
using GARNETO.Common;
using GARNETO.Common.Common;
using AlsaRen.Common.GeneralMethod;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Interface;

namespace AlsaRen.Common.GeneralMethod
{
    using Common = GARNETO.Common.Common.Common;

    /// <summary>
    /// 价格波动Helper
    /// </summary>
    public class PRICEFLUCTUATIONHelper
    {
        /// <summary>
        /// 获取价格波动Model集合
        /// </summary>
        /// <returns>价格波动Model集合</returns>
        public static List<PRICEFLUCTUATIONModel> GetPRICEFLUCTUATIONList(Transaction transaction, ref int TotalCount, SearchModel<PRICEFLUCTUATIONModel> searchModel)
        {
            List<PRICEFLUCTUATIONModel> PRICEFLUCTUATIONModels = new List<PRICEFLUCTUATIONModel>();
            string strSql = "";
            string strFilter = "";
            // With no SearchParameter, no WHERE clause is built, so every row of the table is
            // loaded and only the keyword, sort and paging steps below narrow the result.
            if (searchModel.SearchParameter != null)
            {
                // The property names after the empty string are the date-range and ID-list fields
                // that are turned into conditions by hand below. An empty return means GetWhereSQL
                // produced no condition.
                strSql = OperationDataHelper<PRICEFLUCTUATIONModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType,
                    "", "FLUCTUATION_STARTDATE_Start", "FLUCTUATION_STARTDATE_End",
                    "FLUCTUATION_ENDDATE_Start", "FLUCTUATION_ENDDATE_End",
                    "RAWMATERIAL_IDS", "RAWMATERIAL_TYPEIDS",
                    "SENDRECPROINST_IDS", "SERVERPART_IDS",
                    "SUPPLIER_IDS", "RAWMATERIALBASE_IDS");
                if (strSql != "")
                {
                    strSql = " WHERE " + strSql;
                }
                #region 时间筛选
                // Each later condition starts with WHERE if nothing was written yet, otherwise
                // with AND. A date bound becomes a 14-digit unquoted literal: the day's yyyyMMdd
                // plus 000000 for a lower bound, or plus 235959 for an upper bound, so both end
                // days are included whole. DateTime.Parse throws on text it cannot read, so a
                // malformed date aborts the query.
                if (string.IsNullOrWhiteSpace(TypeParseExtenions.TryParseToString(searchModel.SearchParameter.FLUCTUATION_STARTDATE_Start)) == false)
                {
                    strSql += (strSql == "" ? " WHERE " : " AND ") + "FLUCTUATION_STARTDATE >= " + DateTime.Parse(searchModel.SearchParameter.FLUCTUATION_STARTDATE_Start).ToString("yyyyMMdd000000");
                }
                if (string.IsNullOrWhiteSpace(TypeParseExtenions.TryParseToString(searchModel.SearchParameter.FLUCTUATION_STARTDATE_End)) == false)
                {
                    strSql += (strSql == "" ? " WHERE " : " AND ") + "FLUCTUATION_STARTDATE <= " + DateTime.Parse(searchModel.SearchParameter.FLUCTUATION_STARTDATE_End).ToString("yyyyMMdd235959");
                }
                if (string.IsNullOrWhiteSpace(TypeParseExtenions.TryParseToString(searchModel.SearchParameter.FLUCTUATION_ENDDATE_Start)) == false)
                {
                    strSql += (strSql == "" ? " WHERE " : " AND ") + "FLUCTUATION_ENDDATE >= " + DateTime.Parse(searchModel.SearchParameter.FLUCTUATION_ENDDATE_Start).ToString("yyyyMMdd000000");
                }
                if (string.IsNullOrWhiteSpace(TypeParseExtenions.TryParseToString(searchModel.SearchParameter.FLUCTUATION_ENDDATE_End)) == false)
                {
                    strSql += (strSql == "" ? " WHERE " : " AND ") + "FLUCTUATION_ENDDATE <= " + DateTime.Parse(searchModel.SearchParameter.FLUCTUATION_ENDDATE_End).ToString("yyyyMMdd235959");
                }
                #endregion
                #region 条件筛选
                // These ID lists are only split on commas and handed to Common.GetInString, while
                // the type, service-part and supplier lists below are first reduced to integer
                // tokens by GetSafeIdList.
                if (string.IsNullOrWhiteSpace(TypeParseExtenions.TryParseToString(searchModel.SearchParameter.RAWMATERIAL_IDS)) == false)
                {
                    strSql += (strSql == "" ? " WHERE " : " AND ") + Common.GetInString("RAWMATERIAL_ID", searchModel.SearchParameter.RAWMATERIAL_IDS.Split(',').ToList());
                }
                if (string.IsNullOrWhiteSpace(TypeParseExtenions.TryParseToString(searchModel.SearchParameter.RAWMATERIAL_TYPEIDS)) == false)
                {
                    // The cleaned type list is passed both as the ref target and as the input, so
                    // the list GetSubCommodityType writes back through the ref argument is the one
                    // placed in the IN clause.
                    string rawMaterialTypeids = GetSafeIdList(searchModel.SearchParameter.RAWMATERIAL_TYPEIDS);
                    COMMODITYTYPE bll = new COMMODITYTYPE(transaction);
                    bll.GetSubCommodityType(ref rawMaterialTypeids, rawMaterialTypeids, "");
                    strSql += (strSql == "" ? " WHERE " : " AND ") + "RAWMATERIAL_TYPEID IN (" + rawMaterialTypeids + ")";
                }
                if (string.IsNullOrWhiteSpace(TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SENDRECPROINST_IDS)) == false)
                {
                    strSql += (strSql == "" ? " WHERE " : " AND ") + Common.GetInString("SENDRECPROINST_ID", searchModel.SearchParameter.SENDRECPROINST_IDS.Split(',').ToList());
                }
                if (string.IsNullOrWhiteSpace(TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SERVERPART_IDS)) == false)
                {
                    // If GetSafeIdList finds no integer token it returns NULL, giving
                    // SERVERPART_ID IN (NULL). In SQL that matches no row, so a list of only
                    // non-numeric text empties the result instead of being ignored.
                    strSql += (strSql == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                if (string.IsNullOrWhiteSpace(TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SUPPLIER_IDS)) == false)
                {
                    strSql += (strSql == "" ? " WHERE " : " AND ") + "SUPPLIER_ID IN (" + GetSafeIdList(searchModel.SearchParameter.SUPPLIER_IDS) + ")";
                }

                if (string.IsNullOrWhiteSpace(TypeParseExtenions.TryParseToString(searchModel.SearchParameter.RAWMATERIALBASE_IDS)) == false)
                {
                    strSql += (strSql == "" ? " WHERE " : " AND ") + Common.GetInString("RAWMATERIALBASE_ID", searchModel.SearchParameter.RAWMATERIALBASE_IDS.Split(',').ToList()); ;
                }
                #endregion
            }
            // This is the only database read for the list. Every step after it works on the
            // in-memory DataTable.
            DataTable dt = new SENDRECPROINST(transaction).ExecuteDataTable(@"SELECT * FROM SENDREC_STORAGE.T_PRICEFLUCTUATION" + strSql);
            //关键字
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Single quotes in the keyword are doubled so the value stays one string literal
                // inside the DataView filter expression. Each comma-separated key names a column,
                // and the columns are joined with OR. For example, Key "A,B" and Value "x" give A
                // like '%x%' or B like '%x%'.
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                var keyArray = searchModel.keyWord.Key.Split(',');
                foreach (var key in keyArray)
                {
                    strFilter += (strFilter == "" ? "" : " or ") + key + " like '%" + keyValue + "%'";
                }
            }
            if (strFilter != "")
            {
                dt.DefaultView.RowFilter = strFilter;
            }
            //排序
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();

            // TotalCount is taken after keyword filtering but before paging, so it is the number
            // of matching rows across all pages, not the size of the returned page.
            TotalCount = dt.Rows.Count;

            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dt.Rows)
            {
                PRICEFLUCTUATIONModel pricefluctuationModel = new PRICEFLUCTUATIONModel();
                BindDataRowToModel(dr, pricefluctuationModel);

                PRICEFLUCTUATIONModels.Add(pricefluctuationModel);
            }
            return PRICEFLUCTUATIONModels;
        }
        /// <summary>
        /// 仅保留数字形式的序号，逗号分隔
        /// </summary>
        private static string GetSafeIdList(string ids)
        {
            // Tokens are trimmed and kept only if they are whole integers with an optional leading
            // minus. For example, " 12, abc,-3, 4.5" becomes "12,-3". Because only digits and
            // minus signs survive, the result can be put into SQL unquoted.
            List<string> idList = ids.Split(',').Select(id => id.Trim()).Where(id => Regex.IsMatch(id, @"^-?\d+$")).ToList();
            return idList.Count > 0 ? string.Join(",", idList) : "NULL";
        }
        /// <summary>
        /// 将DataRow装载进Model
        /// </summary>
        /// <param name="drPRICEFLUCTUATION">带有数据的DataRow</param>
        /// <param name="pricefluctuationModel">需要装载的Model</param>
        public static void BindDataRowToModel(DataRow drPRICEFLUCTUATION, PRICEFLUCTUATIONModel pricefluctuationModel)
        {
            #region 序号
            // Numeric columns are parsed only when their text is non-empty. A DBNull value prints
            // as an empty string, so a null column leaves the model property unset, while
            // unparseable text falls back to 0. Reading a column that the row lacks throws, so the
            // DataRow must carry every column named in this method.
            if (drPRICEFLUCTUATION["PRICEFLUCTUATION_ID"].ToString() != "")
            {
                pricefluctuationModel.PRICEFLUCTUATION_ID = TypeParseExtenions.TryParseToInt(drPRICEFLUCTUATION["PRICEFLUCTUATION_ID"], 0);
            }
            #endregion
            #region 波动时段开始日
            if (!string.IsNullOrWhiteSpace(drPRICEFLUCTUATION["FLUCTUATION_STARTDATE"].ToString()))
            {
                // Date columns are skipped when blank or whitespace, which is a wider check than
                // the empty-string test used for the numeric columns. Non-blank values are
                // converted by Common.TranslateDateTime.
                pricefluctuationModel.FLUCTUATION_STARTDATE = Common.TranslateDateTime(drPRICEFLUCTUATION["FLUCTUATION_STARTDATE"].ToString());
            }
            #endregion
            #region 波动时段结束日
            if (!string.IsNullOrWhiteSpace(drPRICEFLUCTUATION["FLUCTUATION_ENDDATE"].ToString()))
            {
                pricefluctuationModel.FLUCTUATION_ENDDATE = Common.TranslateDateTime( drPRICEFLUCTUATION["FLUCTUATION_ENDDATE"].ToString());
            }
            #endregion
            #region 波动原料序号
            if (drPRICEFLUCTUATION["RAWMATERIAL_ID"].ToString() != "")
            {
                pricefluctuationModel.RAWMATERIAL_ID = TypeParseExtenions.TryParseToInt(drPRICEFLUCTUATION["RAWMATERIAL_ID"], 0);
            }
            #endregion
            #region 波动原料名称
            // Text columns are copied with no check, so a null column becomes an empty string
            // rather than null.
            pricefluctuationModel.RAWMATERIAL_NAME = drPRICEFLUCTUATION["RAWMATERIAL_NAME"].ToString();
            #endregion
            #region 波动原料条码
            pricefluctuationModel.RAWMATERIAL_BARCODE = drPRICEFLUCTUATION["RAWMATERIAL_BARCODE"].ToString();
            #endregion
            #region 历史采购单价
            if (drPRICEFLUCTUATION["RAWMATERIAL_PURCHASEPRICE"].ToString() != "")
            {
                pricefluctuationModel.RAWMATERIAL_PURCHASEPRICE = TypeParseExtenions.TryParseToDouble(drPRICEFLUCTUATION["RAWMATERIAL_PURCHASEPRICE"], 0);
            }
            #endregion
            #region 计税单价
            if (drPRICEFLUCTUATION["DUTY_PARAGRAPH"].ToString() != "")
            {
                pricefluctuationModel.DUTY_PARAGRAPH = TypeParseExtenions.TryParseToDouble(drPRICEFLUCTUATION["DUTY_PARAGRAPH"], 0);
            }
            #endregion
            #region 波动原料类别
            if (drPRICEFLUCTUATION["RAWMATERIAL_TYPEID"].ToString() != "")
            {
                pricefluctuationModel.RAWMATERIAL_TYPEID = TypeParseExtenions.TryParseToInt(drPRICEFLUCTUATION["RAWMATERIAL_TYPEID"], 0);
            }
            #endregion
            #region 登记人员ID
            if (drPRICEFLUCTUATION["STAFF_ID"].ToString() != "")
            {
                pricefluctuationModel.STAFF_ID = TypeParseExtenions.TryParseToInt(drPRICEFLUCTUATION["STAFF_ID"], 0);
            }
            #endregion
            #region 登记人员名称
            pricefluctuationModel.STAFF_NAME = drPRICEFLUCTUATION["STAFF_NAME"].ToString();
            #endregion
            #region 登记日期
            if (drPRICEFLUCTUATION["OPERATE_DATE"].ToString() != "")
            {
                // OPERATE_DATE is kept as the raw long value read from the column and is not
                // converted like the two fluctuation dates.
                pricefluctuationModel.OPERATE_DATE = TypeParseExtenions.TryParseToLong(drPRICEFLUCTUATION["OPERATE_DATE"], 0);
            }
            #endregion
            #region 送货入库单序号
            if (drPRICEFLUCTUATION["SENDRECPROINST_ID"].ToString() != "")
            {
                pricefluctuationModel.SENDRECPROINST_ID = TypeParseExtenions.TryParseToInt(drPRICEFLUCTUATION["SENDRECPROINST_ID"], 0);
            }
            #endregion
            #region 单据编码
            pricefluctuationModel.SENDRECPROINST_CODE = drPRICEFLUCTUATION["SENDRECPROINST_CODE"].ToString();
            #endregion
            #region 门店序号
            if (drPRICEFLUCTUATION["SERVERPART_ID"].ToString() != "")
            {
                pricefluctuationModel.SERVERPART_ID = TypeParseExtenions.TryParseToInt(drPRICEFLUCTUATION["SERVERPART_ID"], 0);
            }
            #endregion
            #region 门店名称
            pricefluctuationModel.SERVERPART_NAME = drPRICEFLUCTUATION["SERVERPART_NAME"].ToString();
            #endregion
            #region 供应商序号
            if (drPRICEFLUCTUATION["SUPPLIER_ID"].ToString() != "")
            {
                pricefluctuationModel.SUPPLIER_ID = TypeParseExtenions.TryParseToInt(drPRICEFLUCTUATION["SUPPLIER_ID"], 0);
            }
            #endregion
            #region 供应商名称
            pricefluctuationModel.SUPPLIER_NAME = drPRICEFLUCTUATION["SUPPLIER_NAME"].ToString();
            #endregion
            #region 计量单位
            if (drPRICEFLUCTUATION["OPERATE_UNIT"].ToString() != "")
            {
                // The unit is parsed into a short, and text that does not fit or parse becomes 0.
                pricefluctuationModel.OPERATE_UNIT = TypeParseExtenions.TryParseToShort(drPRICEFLUCTUATION["OPERATE_UNIT"], (short)0);
            }
            #endregion
            #region 本次入库数量
            if (drPRICEFLUCTUATION["OPERATE_COUNT"].ToString() != "")
            {
                pricefluctuationModel.OPERATE_COUNT = TypeParseExtenions.TryParseToDouble(drPRICEFLUCTUATION["OPERATE_COUNT"], 0);
            }
            #endregion
            #region 本次入库金额
            if (drPRICEFLUCTUATION["TOTAL_COUNT"].ToString() != "")
            {
                pricefluctuationModel.TOTAL_COUNT = TypeParseExtenions.TryParseToDouble(drPRICEFLUCTUATION["TOTAL_COUNT"], 0);
            }
            #endregion
            #region 本次计税金额
            if (drPRICEFLUCTUATION["TOTAL_TAXPRICE"].ToString() != "")
            {
                pricefluctuationModel.TOTAL_TAXPRICE = TypeParseExtenions.TryParseToDouble(drPRICEFLUCTUATION["TOTAL_TAXPRICE"], 0);
            }
            #endregion
            #region 产品基础数据序号
            if (drPRICEFLUCTUATION["RAWMATERIALBASE_ID"].ToString() != "")
            {
                pricefluctuationModel.RAWMATERIALBASE_ID = TypeParseExtenions.TryParseToInt(drPRICEFLUCTUATION["RAWMATERIALBASE_ID"], 0);
            }
            #endregion
            #region 描述
            pricefluctuationModel.RAWMATERIAL_DESC = drPRICEFLUCTUATION["RAWMATERIAL_DESC"].ToString();
            #endregion
        }
        /// <summary>
        /// 获取价格波动Model
        /// </summary>
        /// <returns>价格波动Model</returns>
        public static PRICEFLUCTUATIONModel GetPRICEFLUCTUATIONDetail(Transaction transaction, int PRICEFLUCTUATIONId)
        {
            // When no row matches, the freshly built model is returned with its fields unset
            // instead of null, so callers can tell a missing record only by its unset ID.
            PRICEFLUCTUATIONModel pricefluctuationModel = new PRICEFLUCTUATIONModel();
            // The ID is an int, so joining it into the SQL text can only produce a number.
            string strWhere = "WHERE PRICEFLUCTUATION_ID = " + PRICEFLUCTUATIONId.ToString();
            DataTable dt = new SENDRECPROINST(transaction).ExecuteDataTable(@"SELECT * FROM SENDREC_STORAGE.T_PRICEFLUCTUATION " + strWhere);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], pricefluctuationModel);
            }
            return pricefluctuationModel;
        }
        /// <summary>
        /// 保存价格波动Model
        /// </summary>
        public static bool SynchroPRICEFLUCTUATION(Transaction transaction, PRICEFLUCTUATIONModel pricefluctuationModel)
        {
            // bre is never changed, so the method returns true once the statement has run. It
            // returns false only when an update targets an ID that is not in the table. Failures
            // inside the SQL calls surface as exceptions.
            bool bre = true;
            #region 属性赋值部分
            string strSql;
            // The exclusion list repeats the search-only property names that the list query hands
            // to GetWhereSQL, and it is passed as the exclusion argument to GetTableExcuteSQL.
            List<string> excludeFlag = new List<string>();//排除属性
            Dictionary<string, string> replaceRule = new Dictionary<string, string>();//例外或需要替换字段替换规则

            string TableName = "SENDREC_STORAGE.T_PRICEFLUCTUATION";
            string PRIMARYKEY = "PRICEFLUCTUATION_ID";
            string SEQUENCENAME = "SEQ_PRICEFLUCTUATION";

            SENDRECPROINST bll = new SENDRECPROINST(transaction);

            excludeFlag.Add("FLUCTUATION_STARTDATE_Start");
            excludeFlag.Add("FLUCTUATION_STARTDATE_End");
            excludeFlag.Add("FLUCTUATION_ENDDATE_Start");
            excludeFlag.Add("FLUCTUATION_ENDDATE_End");
            excludeFlag.Add("RAWMATERIAL_IDS");
            excludeFlag.Add("RAWMATERIAL_TYPEIDS");
            excludeFlag.Add("SENDRECPROINST_IDS");
            excludeFlag.Add("SERVERPART_IDS");
            excludeFlag.Add("SUPPLIER_IDS");
            excludeFlag.Add("RAWMATERIALBASE_IDS");

            // Dates are stored as yyyyMMddHHmmss, the same 14-digit form the list query's range
            // filters compare against. A blank date is replaced with the literal NULL so the
            // column is cleared. DateTime.Parse throws on unreadable text before any SQL is built
            // or run.
            if (!string.IsNullOrWhiteSpace(pricefluctuationModel.FLUCTUATION_STARTDATE))
            {
                replaceRule.Add("FLUCTUATION_STARTDATE", DateTime.Parse(pricefluctuationModel.FLUCTUATION_STARTDATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                replaceRule.Add("FLUCTUATION_STARTDATE", "NULL");
            }
            if (!string.IsNullOrWhiteSpace(pricefluctuationModel.FLUCTUATION_ENDDATE))
            {
                replaceRule.Add("FLUCTUATION_ENDDATE", DateTime.Parse(pricefluctuationModel.FLUCTUATION_ENDDATE).ToString("yyyyMMddHHmmss"));
            }
            else
            {
                replaceRule.Add("FLUCTUATION_ENDDATE", "NULL");
            }


            // A model that has an ID is only ever updated. If no row has that ID, nothing is
            // written and false is returned, so a caller cannot insert a row with an ID of its own
            // choosing.
            if (pricefluctuationModel.PRICEFLUCTUATION_ID != null)
            {
                string strSearchSql = " WHERE PRICEFLUCTUATION_ID = " + pricefluctuationModel.PRICEFLUCTUATION_ID.ToString();
                // Both the existence check and the update use the same WHERE text, so the update
                // affects exactly the row that was found.
                if (bll.ExecuteDataTable(@"SELECT * FROM SENDREC_STORAGE.T_PRICEFLUCTUATION" + strSearchSql).Rows.Count > 0)
                {
                    strSql = OperationDataHelper<PRICEFLUCTUATIONModel>.GetTableExcuteSQL(pricefluctuationModel,
                        (int)TableExcuteType.Update, TableName, PRIMARYKEY, SEQUENCENAME, replaceRule, excludeFlag, strSearchSql);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The next sequence value is read from DUAL and written into the model before the
                // insert SQL is built, so the generated statement carries the new key.
                var PrcPriceModelDT = bll.ExecuteDataTable(@"SELECT " + SEQUENCENAME + @".NEXTVAL FROM DUAL");
                pricefluctuationModel.PRICEFLUCTUATION_ID = TypeParseExtenions.TryParseToInt(PrcPriceModelDT.Rows[0][0]);

                strSql = OperationDataHelper<PRICEFLUCTUATIONModel>.GetTableExcuteSQL(pricefluctuationModel,
                    (int)TableExcuteType.Add, TableName, PRIMARYKEY, SEQUENCENAME, replaceRule, excludeFlag);
            }

            // The single generated statement runs on the caller's transaction, and it is not
            // committed here.
            bll.ExecuteNonQuery(strSql);

            #endregion

            return bre;
        }
        /// <summary>
        /// 删除价格波动
        /// </summary>
        /// <returns>是否</returns>
        public static bool DeletePRICEFLUCTUATION(Transaction transaction, int? PRICEFLUCTUATIONId)
        {
            bool bre = false;
            return bre;
        }

    }
}
