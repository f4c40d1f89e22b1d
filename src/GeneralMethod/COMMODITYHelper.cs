/*
 * Lists, loads, saves and retires commodity rows by building SQL text and running it through
 * storage business objects that share one caller-supplied Transaction. Most queries read the base
 * T_COMMODITY table when the province code matches the configured default, and otherwise a
 * T_COMMODITY table with "_" plus the code appended. That makes DefaultPCode the one piece of
 * shared state. The list methods work in a fixed order: build WHERE fragments from ID lists
 * cleaned by SafeIdList, run the SQL, and optionally add extra rows for province code 620000. They
 * then filter, sort and count in memory through the DataTable's DefaultView, page, and map rows to
 * models. Saving fills derived fields (province, date, price, code, barcode), writes one INSERT or
 * UPDATE, and then posts a table-download command to the socket service.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using SuperMap.RealEstate;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using HZQR.Common.Common;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// All members are static and hold no per-call state. The only shared value is DefaultPCode, so
    /// the methods can be called in any order as long as each receives a Transaction.
    /// </summary>
    public class COMMODITYHelper
    {  //默认省份
        /// <summary>
        /// Read once, when the type is first used, from the PROVINCE_CODE app setting, and null
        /// when that key is absent. The table-choosing methods compare the caller's province code
        /// with it to pick between the base T_COMMODITY table and a suffixed per-province table.
        /// </summary>
        protected static string DefaultPCode = System.Configuration.ConfigurationManager.AppSettings["PROVINCE_CODE"];
        /// <summary>
        /// 获取商品列表信息(返回泛型List)
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount">总行数</param>
        /// <param name="searchModel">查询参数</param>
        /// <param name="ProvinceCode">省代码</param>
        /// <param name="SPRegionTypeID">检索服务分部分区ID</param>
        /// <param name="ServerpartShopID">门店标识列表</param>
        /// <param name="UserDefinedTypeId">自定义商品类型ID</param>
        /// <param name="ShowJustUDType">是否只查询有自定义商品类型的商品</param>
        /// <returns>返回商品泛型列表</returns>
        public static List<AlsaRen.Common.Model.COMMODITYModel> GetCOMMODITYList(Transaction transaction
            , ref int TotalCount, AlsaRen.Common.Model.SearchModel<AlsaRen.Common.Model.COMMODITYModel> searchModel, string ProvinceCode, string SPRegionTypeID, string ServerpartShopID
            , string UserDefinedTypeId = default(string), bool? ShowJustUDType = null)
        {
            // Stays empty when no row survives the SQL, the in-memory filter and the requested
            // page.
            List<AlsaRen.Common.Model.COMMODITYModel> COMMODITYList = new List<AlsaRen.Common.Model.COMMODITYModel>();
            // Each appended clause checks whether where is still empty to choose " WHERE " or "
            // AND ", so any combination of the conditions below yields valid SQL.
            string where = "";
            // Unlike where, this holds DataView RowFilter syntax that is applied in memory after
            // the query, not SQL.
            string searchWhere = "";
            // Remembers raw list text so the province 620000 step can later decide whether to add
            // its extra rows.
            string businessType = string.Empty;

            //添加查询参数检索条件
            if (searchModel.SearchParameter != null)
            {
                where = string.Format("{0}", OperationDataHelper<AlsaRen.Common.Model.COMMODITYModel>.GetWhereSQL(
                    searchModel.SearchParameter, searchModel.QueryType, "", "COMMODITY_TYPE", "OPERATE_DATE_Start", "OPERATE_DATE_End", "SERVERPART_IDS", "BUSINESSTYPES", "COMMODITY_STATES"));

                // GetWhereSQL returns its clauses without the keyword, so WHERE is prefixed only
                // when it returned something. The property names passed to it are the ones turned
                // into clauses explicitly below.
                if (where != "")
                {
                    where = " WHERE " + where;
                }
                // Only the text before the first space is kept, so a value carrying a clock time
                // keeps just its day part. Single quotes are doubled before the text goes into
                // TO_DATE.
                if (searchModel.SearchParameter.OPERATE_DATE_Start.TryParseToString() != "")
                {
                    where += (where == "" ? " WHERE " : " AND ") + "OPERATE_DATE >= TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }
                // The end bound is exclusive and falls one day after the given day, so rows
                // stamped at any time on the end day still match.
                if (searchModel.SearchParameter.OPERATE_DATE_End.TryParseToString() != "")
                {
                    where += (where == "" ? " WHERE " : " AND ") + "OPERATE_DATE < TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }
                // The list is pasted into SQL text, so it first passes through SafeIdList, which
                // keeps only digits, commas and minus signs.
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    where += (where == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + SafeIdList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                if (searchModel.SearchParameter.BUSINESSTYPES.TryParseToString() != "")
                {
                    // Keeps the raw BUSINESSTYPES text, which the province 620000 check later
                    // searches for the substring "1000".
                    businessType = searchModel.SearchParameter.BUSINESSTYPES;
                    where += (where == "" ? " WHERE " : " AND ") + "BUSINESSTYPE IN (" + SafeIdList(searchModel.SearchParameter.BUSINESSTYPES) + ")";
                }
                if (searchModel.SearchParameter.COMMODITY_STATES.TryParseToString() != "")
                {
                    // This assignment replaces any value stored from BUSINESSTYPES. When both
                    // lists are given, the later 620000 test therefore looks at the
                    // COMMODITY_STATES text.
                    businessType = searchModel.SearchParameter.COMMODITY_STATES;
                    where += (where == "" ? " WHERE " : " AND ") + "COMMODITY_STATE IN (" + SafeIdList(searchModel.SearchParameter.COMMODITY_STATES) + ")";
                }
                //添加物品类型检索条件
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.COMMODITY_TYPE))
                {
                    // Passed by ref, so it is overwritten with the list GetSubCommodityType
                    // returns. Commas are then turned into quote-comma-quote so that each ID is
                    // quoted separately: "3,7" becomes COMMODITY_TYPE IN ('3','7').
                    string typeIds = searchModel.SearchParameter.COMMODITY_TYPE;
                    //获取物品类型ID包含子类型ID
                    new COMMODITYTYPE(transaction).GetSubCommodityType(ref typeIds, typeIds);

                    where += (where == "" ? " WHERE " : " AND ") + string.Format("COMMODITY_TYPE IN ('{0}')", typeIds.Replace("'", "''").Replace(",", "','"));
                }
            }

            //添加门店分区检索条件
            if (!string.IsNullOrWhiteSpace(SPRegionTypeID))
            {
                where += (where == "" ? " WHERE " : " AND ") + string.Format(@"EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE A.SERVERPART_ID = B.SERVERPART_ID AND B.SPREGIONTYPE_ID IN ({0}))", SafeIdList(SPRegionTypeID));
            }

            //添加门店检索条件
            if (!string.IsNullOrWhiteSpace(ServerpartShopID))
            {
                where += (where == "" ? " WHERE " : " AND ") + string.Format(@"EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                    WHERE A.SERVERPART_ID = C.SERVERPART_ID AND A.BUSINESSTYPE = C.SHOPTRADE AND 
                        C.SERVERPARTSHOP_ID IN ({0}))", SafeIdList(ServerpartShopID));
            }

            //用户自定义商品类型id，获取指定用户自定义商品类下面的商品列表
            if (!string.IsNullOrWhiteSpace(UserDefinedTypeId))
            {
                where += (where == "" ? " WHERE " : " AND ") + "USERDEFINEDTYPE_ID IN (" + SafeIdList(UserDefinedTypeId) + ")";
            }
            else if (ShowJustUDType != null)
            {
                // Reached only when no UserDefinedTypeId list was given, so an explicit ID list
                // takes precedence. true keeps rows that have a user-defined type, false keeps
                // rows without one, and null adds no condition. The region and shop EXISTS clauses
                // above refer to the outer alias A declared in the SQL built next.
                if (ShowJustUDType.Value == true)
                {
                    where += (where == "" ? " WHERE " : " AND ") + "USERDEFINEDTYPE_ID IS NOT NULL";
                }
                else
                {
                    where += (where == "" ? " WHERE " : " AND ") + "USERDEFINEDTYPE_ID IS NULL";
                }
            }

            // An empty code or the default code reads the base table. Any other code must pass
            // CheckProvinceCode, which throws ArgumentException for non-digit text. For example,
            // "410000" gives SELECT * FROM HIGHWAY_STORAGE.T_COMMODITY_410000 A plus the collected
            // where.
            string sql = "SELECT * FROM HIGHWAY_STORAGE.T_COMMODITY" + (ProvinceCode == DefaultPCode || string.IsNullOrWhiteSpace(ProvinceCode) ? "" : "_" + CheckProvinceCode(ProvinceCode)) + $" A{where}";

            //查询商品列表
            DataTable dtCommodity = new HIGHWAYPROINST(transaction).
                ExecuteDataTable(sql, null, 0, 0);

            // Only for province code "620000": after the chosen table has been read, rows from the
            // base T_COMMODITY table are added. These rows belong to serverparts with
            // STATISTIC_TYPE 4000 and have BUSINESSTYPE 1000.
            if (ProvinceCode == "620000")
            {
                // Added when no list text was remembered, or when that text contains "1000". The
                // test is a substring test, so a list such as "10001" also passes.
                if (string.IsNullOrWhiteSpace(businessType) || businessType.Contains("1000"))
                {
                    // None of the conditions collected in where apply to this query. Only the
                    // keyword filter, sort and paging below affect these rows, and each row
                    // carries the fixed SERVERPART_NAME label.
                    sql = @"SELECT 
                        A.*,'统一定价' AS SERVERPART_NAME 
                    FROM 
                        HIGHWAY_STORAGE.T_COMMODITY A,
                        HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND 
                        B.STATISTIC_TYPE = 4000 AND A.BUSINESSTYPE = 1000";

                    // Run through a SERVERPART object on the same transaction, so it sees the same
                    // uncommitted state as the first query.
                    DataTable dtTemp = new SERVERPART(transaction).ExecuteDataTable(sql, null, 0, 0);
                    // By default, DataTable.Merge adds the extra SERVERPART_NAME column to
                    // dtCommodity and brings the rows in. The merged rows then take part in
                    // filtering, sorting, counting and paging.
                    dtCommodity.Merge(dtTemp);
                }
            }

            //对商品表列排序
            ////dtCommodity组合查询，查询商品名称，规格型号
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key is a comma list of column names, and each name becomes one LIKE term joined
                // by "or" against the same value. Key "COMMODITY_NAME,COMMODITY_BARCODE" with
                // Value "tea" gives "COMMODITY_NAME like '%tea%' or COMMODITY_BARCODE like
                // '%tea%'".
                foreach (string item in searchModel.keyWord.Key.Split(','))
                {
                    // Only the value has its quotes doubled. Column names go in as given, and the
                    // RowFilter assignment throws if a name is not a column of the table.
                    searchWhere += (searchWhere == "" ? "" : " or ") + item + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }
            if (searchWhere != "")
            {
                // The filter narrows the view in memory. When searchWhere is empty, every fetched
                // row stays visible.
                dtCommodity.DefaultView.RowFilter = searchWhere;
            }
            // Uses DataView.Sort syntax such as "COMMODITY_NAME DESC". A null or empty SortStr
            // leaves the rows in query order.
            dtCommodity.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the filtered rows, in sorted order, into a new table, so the
            // count and paging below follow that order.
            dtCommodity = dtCommodity.DefaultView.ToTable();

            // Counted before paging, so callers get the total number of matching rows rather than
            // the size of one page.
            TotalCount = dtCommodity.Rows.Count;

            //对检索结果分页
            dtCommodity = dtCommodity.GetDataTableWithPageSize(searchModel.PageSize, searchModel.PageIndex);


            //对商品数据设置导出格式
            foreach (DataRow drCOMMODITY in dtCommodity.Rows)
            {
                AlsaRen.Common.Model.COMMODITYModel commodityModel = new AlsaRen.Common.Model.COMMODITYModel();
                // Uses the same mapping as the single-record lookup, so list rows and detail
                // records fill the model identically.
                BindDataRowToModel(drCOMMODITY, commodityModel);
                COMMODITYList.Add(commodityModel);
            }

            return COMMODITYList;
        }

        /// <summary>
        /// 绑定datarow到model
        /// </summary>
        /// <param name="drCOMMODITY">dataRow对象</param>
        /// <param name="commodityModel">model对象</param>
        public static void BindDataRowToModel(DataRow drCOMMODITY, AlsaRen.Common.Model.COMMODITYModel commodityModel)
        {
            // Every column is read by name, so the row must come from a full T_COMMODITY select;
            // the DataRow indexer throws ArgumentException for a missing column. Numeric and date
            // properties are set only when the cell text is non-empty, and DBNull's text is empty,
            // so NULL columns leave whatever the model already held. The 0 given to the TryParse
            // helpers is the fallback for text that does not parse.
            if (drCOMMODITY["COMMODITY_ID"].ToString() != "")
            {
                commodityModel.COMMODITY_ID = drCOMMODITY["COMMODITY_ID"].TryParseToInt(0);
            }
            // Text columns are copied unconditionally, so a NULL cell becomes an empty string
            // rather than null.
            commodityModel.COMMODITY_TYPE = drCOMMODITY["COMMODITY_TYPE"].ToString();
            commodityModel.COMMODITY_CODE = drCOMMODITY["COMMODITY_CODE"].ToString();
            commodityModel.COMMODITY_NAME = drCOMMODITY["COMMODITY_NAME"].ToString();
            commodityModel.COMMODITY_BARCODE = drCOMMODITY["COMMODITY_BARCODE"].ToString();
            commodityModel.COMMODITY_ALLNAME = drCOMMODITY["COMMODITY_ALLNAME"].ToString();
            commodityModel.COMMODITY_EN = drCOMMODITY["COMMODITY_EN"].ToString();
            commodityModel.COMMODITY_UNIT = drCOMMODITY["COMMODITY_UNIT"].ToString();
            commodityModel.COMMODITY_RULE = drCOMMODITY["COMMODITY_RULE"].ToString();
            commodityModel.COMMODITY_ORI = drCOMMODITY["COMMODITY_ORI"].ToString();
            commodityModel.COMMODITY_GRADE = drCOMMODITY["COMMODITY_GRADE"].ToString();
            if (drCOMMODITY["COMMODITY_RETAILPRICE"].ToString() != "")
            {
                commodityModel.COMMODITY_RETAILPRICE = drCOMMODITY["COMMODITY_RETAILPRICE"].TryParseToDouble(0);
            }
            if (drCOMMODITY["COMMODITY_MEMBERPRICE"].ToString() != "")
            {
                commodityModel.COMMODITY_MEMBERPRICE = drCOMMODITY["COMMODITY_MEMBERPRICE"].TryParseToDouble(0);
            }
            if (drCOMMODITY["COMMODITY_PURCHASEPRICE"].ToString() != "")
            {
                commodityModel.COMMODITY_PURCHASEPRICE = drCOMMODITY["COMMODITY_PURCHASEPRICE"].TryParseToDouble(0);
            }
            if (drCOMMODITY["DUTY_PARAGRAPH"].ToString() != "")
            {
                // These two columns are narrowed to short, unlike the other numeric IDs, which are
                // read as int.
                commodityModel.DUTY_PARAGRAPH = drCOMMODITY["DUTY_PARAGRAPH"].TryParseToShort(0);
            }
            if (drCOMMODITY["RETAIL_DUTY"].ToString() != "")
            {
                commodityModel.RETAIL_DUTY = drCOMMODITY["RETAIL_DUTY"].TryParseToShort(0);
            }
            if (drCOMMODITY["CANSALE"].ToString() != "")
            {
                commodityModel.CANSALE = drCOMMODITY["CANSALE"].TryParseToInt(0);
            }
            if (drCOMMODITY["SERVERPART_ID"].ToString() != "")
            {
                commodityModel.SERVERPART_ID = drCOMMODITY["SERVERPART_ID"].TryParseToInt(0);
            }
            if (drCOMMODITY["PROVINCE_CODE"].ToString() != "")
            {
                commodityModel.PROVINCE_CODE = drCOMMODITY["PROVINCE_CODE"].TryParseToInt(0);
            }
            if (drCOMMODITY["BUSINESSTYPE"].ToString() != "")
            {
                commodityModel.BUSINESSTYPE = drCOMMODITY["BUSINESSTYPE"].TryParseToInt(0);
            }
            if (drCOMMODITY["ISBULK"].ToString() != "")
            {
                commodityModel.ISBULK = drCOMMODITY["ISBULK"].TryParseToInt(0);
            }
            if (drCOMMODITY["METERINGMETHOD"].ToString() != "")
            {
                commodityModel.METERINGMETHOD = drCOMMODITY["METERINGMETHOD"].TryParseToInt(0);
            }
            commodityModel.COMMODITY_HOTKEY = drCOMMODITY["COMMODITY_HOTKEY"].ToString();
            if (drCOMMODITY["USERDEFINEDTYPE_ID"].ToString() != "")
            {
                commodityModel.USERDEFINEDTYPE_ID = drCOMMODITY["USERDEFINEDTYPE_ID"].TryParseToInt(0);
            }
            if (drCOMMODITY["COMMODITY_STATE"].ToString() != "")
            {
                commodityModel.COMMODITY_STATE = drCOMMODITY["COMMODITY_STATE"].TryParseToInt(0);
            }
            if (drCOMMODITY["ADDTIME"].ToString() != "")
            {
                // ADDTIME is parsed into a DateTime, while OPERATE_DATE below is kept as text.
                commodityModel.ADDTIME = drCOMMODITY["ADDTIME"].TryParseToDateTime();
            }
            // Uses a whitespace test instead of the empty-text test used elsewhere, so a
            // blank-only cell also leaves OPERATE_DATE untouched.
            if (!string.IsNullOrWhiteSpace(drCOMMODITY["OPERATE_DATE"].ToString()))
            {
                commodityModel.OPERATE_DATE = drCOMMODITY["OPERATE_DATE"].ToString();
            }
            commodityModel.COMMODITY_DESC = drCOMMODITY["COMMODITY_DESC"].ToString();
            commodityModel.COMMODITY_SERVERCODE = drCOMMODITY["COMMODITY_SERVERCODE"].ToString();
            if (drCOMMODITY["COMMODITY_CURRPRICE"].ToString() != "")
            {
                commodityModel.COMMODITY_CURRPRICE = drCOMMODITY["COMMODITY_CURRPRICE"].TryParseToDouble(0);
            }
            if (drCOMMODITY["COMMODITY_ORIPRICE"].ToString() != "")
            {
                commodityModel.COMMODITY_ORIPRICE = drCOMMODITY["COMMODITY_ORIPRICE"].TryParseToDouble(0);
            }
            if (drCOMMODITY["COMMODITY_MAXPRICE"].ToString() != "")
            {
                commodityModel.COMMODITY_MAXPRICE = drCOMMODITY["COMMODITY_MAXPRICE"].TryParseToDouble(0);
            }
            if (drCOMMODITY["COMMODITY_MINPRICE"].ToString() != "")
            {
                commodityModel.COMMODITY_MINPRICE = drCOMMODITY["COMMODITY_MINPRICE"].TryParseToDouble(0);
            }
            if (drCOMMODITY["COMMODITY_PROMOTIONPRICE"].ToString() != "")
            {
                commodityModel.COMMODITY_PROMOTIONPRICE = drCOMMODITY["COMMODITY_PROMOTIONPRICE"].TryParseToDouble(0);
            }
            if (drCOMMODITY["COMMODITY_UNIFORMPRICE"].ToString() != "")
            {
                commodityModel.COMMODITY_UNIFORMPRICE = drCOMMODITY["COMMODITY_UNIFORMPRICE"].TryParseToDouble(0);
            }
            if (drCOMMODITY["COMMODITY_GROUPPRICE"].ToString() != "")
            {
                commodityModel.COMMODITY_GROUPPRICE = drCOMMODITY["COMMODITY_GROUPPRICE"].TryParseToDouble(0);
            }
            if (drCOMMODITY["SUPPLIER_ID"].ToString() != "")
            {
                commodityModel.SUPPLIER_ID = drCOMMODITY["SUPPLIER_ID"].TryParseToInt(0);
            }
            commodityModel.COMMODITY_BRAND = drCOMMODITY["COMMODITY_BRAND"].ToString();
            if (drCOMMODITY["COMMODITY_COUNT"].ToString() != "")
            {
                // Stock counts are read as long, unlike the int IDs.
                commodityModel.COMMODITY_COUNT = drCOMMODITY["COMMODITY_COUNT"].TryParseToLong(0);
            }
            if (drCOMMODITY["COMMODITY_FROZENCOUNT"].ToString() != "")
            {
                commodityModel.COMMODITY_FROZENCOUNT = drCOMMODITY["COMMODITY_FROZENCOUNT"].TryParseToLong(0);
            }
            commodityModel.COMMODITY_SYMBOL = drCOMMODITY["COMMODITY_SYMBOL"].ToString();
        }

        /// <summary>
        /// 获取商品基础信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="COMMODITYId">商品ID</param>
        /// <param name="ProvinceCode">省代码</param>
        /// <returns></returns>
        public static AlsaRen.Common.Model.COMMODITYModel GetCOMMODITYDetail(Transaction transaction, int COMMODITYId, string ProvinceCode)
        {
            // Returned even when nothing matches, so callers receive an empty model rather than
            // null and can only tell "not found" by its unset COMMODITY_ID.
            AlsaRen.Common.Model.COMMODITYModel commodityModel = new AlsaRen.Common.Model.COMMODITYModel();

            // COMMODITYId is an int, so its text can go straight into the SQL.
            string where = " WHERE COMMODITY_ID = " + COMMODITYId.ToString();

            //查询商品详细信息
            DataTable dtCommodity = new HIGHWAYPROINST(transaction).
                ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_COMMODITY" + (ProvinceCode == DefaultPCode || string.IsNullOrWhiteSpace(ProvinceCode) ? "" : "_" + CheckProvinceCode(ProvinceCode)) + where, null, 0, 0);
            DataRow drCOMMODITY;
            // COMMODITY_ID is expected to be unique; only the first returned row is mapped.
            if (dtCommodity.Rows.Count > 0)
            {
                drCOMMODITY = dtCommodity.Rows[0];

                BindDataRowToModel(drCOMMODITY, commodityModel);
            }
            return commodityModel;
        }

        /// <summary>
        /// 更新或者添加商品信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="commodityModel">商品信息实例</param>
        /// <param name="ProvinceCode">省代码</param>
        /// <returns>成功返回true,失败返回false</returns>
        public static bool SynchroCOMMODITY(Transaction transaction, AlsaRen.Common.Model.COMMODITYModel commodityModel, string ProvinceCode)
        {
            // Stays true unless the update path finds no existing row. A duplicate hot key throws
            // instead of returning false.
            bool blnReturn = true;

            HIGHWAYPROINST hPROINST = new HIGHWAYPROINST(transaction);
            // The same COMMODITY object is used for the hot-key check and for reloading the saved
            // row before notification.
            COMMODITY COMMODITY = new COMMODITY(transaction);
            string sqlStr;
            List<string> columns = new List<string>();
            Dictionary<string, string> dicOther = new Dictionary<string, string>();

            // Holds "_" plus the province code, or stays empty for the default province. It is
            // passed to IsDuplicateHotKey and COMMODITY.Select along with the other arguments.
            string CommodityBarcode = "";

            string TableName = "HIGHWAY_STORAGE.T_COMMODITY";
            string ID = "COMMODITY_ID";
            string sequenceName = "SEQ_COMMODITY";

            // Unlike the read paths, an empty or null code is not treated as the default here. Any
            // value other than DefaultPCode goes through CheckProvinceCode, which throws
            // ArgumentException for null, empty or non-digit text such as "41A".
            if (ProvinceCode != DefaultPCode)
            {
                CommodityBarcode = "_" + CheckProvinceCode(ProvinceCode);
                TableName = TableName + "_" + ProvinceCode;
            }

            //验证省份编码
            if (commodityModel.PROVINCE_CODE == null && commodityModel.SERVERPART_ID != null)
            {
                // The province is looked up only when the model names a serverpart but no
                // province. If Select finds no serverpart, PROVINCE_CODE stays as it was.
                SERVERPART serverPart = new SERVERPART(transaction);
                serverPart.SERVERPART_ID = commodityModel.SERVERPART_ID;
                if (serverPart.Select())
                {
                    //对于客户端保存商品来说，此省代码可能为0，需要根据指定的服务分部ID来设置省代码
                    commodityModel.PROVINCE_CODE = serverPart.PROVINCE_CODE;
                }
            }

            //更新操作日期
            if (string.IsNullOrWhiteSpace(commodityModel.OPERATE_DATE) || commodityModel.OPERATE_DATE.TryParseToDateTime() < DateTime.Now)
            {
                // An empty date, or one earlier than the current time, is replaced by the current
                // time's text. A future value is kept, so the saved stamp is never earlier than
                // the save.
                commodityModel.OPERATE_DATE = DateTime.Now.ToString();
            }

            //判断商品价格是否为空
            if (commodityModel.COMMODITY_CURRPRICE == null || commodityModel.COMMODITY_CURRPRICE == 0)
            {
                // The current price falls back to the retail price when it is missing or zero, and
                // this happens before the SQL is generated, so the fallback is what gets written.
                commodityModel.COMMODITY_CURRPRICE = commodityModel.COMMODITY_RETAILPRICE;
            }

            //商品编码不合法
            if (string.IsNullOrEmpty(commodityModel.COMMODITY_CODE))
            {
                // Generated from the province code before the barcode step, because the barcode is
                // derived from this code.
                commodityModel.COMMODITY_CODE = new COMMODITY(transaction).GetCommodityCode(commodityModel.PROVINCE_CODE.ToString());
            }

            //商品条形码不合法
            if (string.IsNullOrEmpty(commodityModel.COMMODITY_BARCODE))
            {
                // CreateBarCode yields a 13-digit barcode only for an 8-character code. Any other
                // code is returned with "0" appended.
                commodityModel.COMMODITY_BARCODE = CreateBarCode(commodityModel.COMMODITY_CODE);
            }

            //查询时需要忽视的字段
            columns.Add("COMMODITY_STATES");
            // Together with COMMODITY_STATES, these search-only model properties are handed to
            // GetTableExcuteSQL as the names to leave out of the generated INSERT or UPDATE.
            columns.Add("SERVERPART_IDS");
            columns.Add("BUSINESSTYPES");
            columns.Add("OPERATE_DATE_Start");
            columns.Add("OPERATE_DATE_End");

            //检查快捷键是否重复
            if (!string.IsNullOrWhiteSpace(commodityModel.COMMODITY_HOTKEY))
            {
                // Runs before any write, so a duplicate hot key stops the save with nothing
                // changed. A null COMMODITY_ID or BUSINESSTYPE is passed as an empty string.
                if (COMMODITY.IsDuplicateHotKey(commodityModel.COMMODITY_ID?.ToString() ?? ""
                    , commodityModel.COMMODITY_HOTKEY, commodityModel.SERVERPART_ID.ToString(), commodityModel.BUSINESSTYPE?.ToString() ?? "", CommodityBarcode))
                {
                    throw new Exception("注意:该商品快捷键已存在!请验证后重新录入!");
                }
            }

            if (!string.IsNullOrWhiteSpace(commodityModel.OPERATE_DATE))
            {
                // OPERATE_DATE is supplied through dicOther as a TO_DATE expression instead of a
                // plain value, with quotes doubled, so the column is written as a date.
                dicOther.Add("OPERATE_DATE", "TO_DATE('" + commodityModel.OPERATE_DATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                dicOther.Add("OPERATE_DATE", "NULL");
            }

            // A model with an ID is treated as an update only. If that ID has no row in the target
            // table, nothing is inserted.
            if (commodityModel.COMMODITY_ID != null)
            {
                string whereSql = " WHERE COMMODITY_ID = " + commodityModel.COMMODITY_ID;
                if (hPROINST.ExecuteDataTable("SELECT * FROM " + TableName + whereSql, null).Rows.Count > 0)
                {
                    // Mode 1 together with whereSql makes GetTableExcuteSQL build the UPDATE for
                    // this single row.
                    sqlStr = OperationDataHelper<AlsaRen.Common.Model.COMMODITYModel>.GetTableExcuteSQL(commodityModel, 1, TableName, ID, sequenceName, dicOther, columns, whereSql);
                }
                else
                {
                    // Returns before executing anything, so no write happens and no socket command
                    // is sent.
                    return false;
                }
            }
            else
            {
                // The sequence value is fetched first and stored on the model, so the INSERT
                // carries an explicit key and the reload below can find the new row.
                DataTable dtt = hPROINST.ExecuteDataTable("SELECT " + sequenceName + ".NEXTVAL FROM DUAL", null);

                commodityModel.COMMODITY_ID = dtt.Rows[0][0].TryParseToInt();

                // Mode 0 without a where clause builds the INSERT.
                sqlStr = OperationDataHelper<AlsaRen.Common.Model.COMMODITYModel>.GetTableExcuteSQL(commodityModel, 0, TableName, ID, sequenceName, dicOther, columns);
            }

            // The one write statement, shared by both the update and insert paths.
            hPROINST.ExecuteNonQuery(sqlStr, null);

            // Looks up the province's serverpart by the numeric province code. When none is found,
            // PropertyObject is null and "0" is used, so the comparison below takes the
            // per-serverpart branch for any real SERVERPART_ID.
            SERVERPART serverpart = AlsaRen.Common.Serverpart.GetUniformServerpart(transaction, ProvinceCode.TryParseToInt(0));
            string serverpartID = serverpart.PropertyObject != null ? serverpart.KeyID : "0";
            //如果服务分部是统一定价的服务分部,触发WebSocket
            COMMODITY.COMMODITY_ID = commodityModel.COMMODITY_ID;
            // Reloads the saved row from the table the suffix selects. The socket command is
            // posted only if that row is found.
            if (COMMODITY.Select(CommodityBarcode))
            {
                // A commodity belonging to the province's uniform serverpart is sent to shop codes
                // for its whole province and business type. Any other commodity is sent only to
                // shop codes of its own serverpart and business type.
                string businessTypeCode = COMMODITY.SERVERPART_ID.ToString() == serverpartID ? SERVERPARTSHOP.GetUniformSPShopCodeS(
                    transaction, COMMODITY.PROVINCE_CODE.ToString(), "", COMMODITY.BUSINESSTYPE.TryParseToString()) :
                    SERVERPARTSHOP.GetSPShopCodeSBySPID(transaction, COMMODITY.SERVERPART_ID.ToString(), COMMODITY.BUSINESSTYPE.TryParseToString());

                // The table identifier is the 商品表 enum value as integer text, and the reloaded
                // OPERATE_DATE goes with it.
                HZQR.Common.Common.CommonHelper.PostCommandToSocketService(businessTypeCode, ((int)WebSocketEnum.DownloadTable.商品表).ToString(), COMMODITY.OPERATE_DATE.ToString());
            }

            return blnReturn;
        }

        /// <summary>
        /// 废止物品
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="COMMODITYId">商品ID</param>
        /// <param name="ProvinceCode">省代码</param>
        /// <returns>删除成功返回true,失败返回false</returns>
        public static bool DeleteCOMMODITY(Transaction transaction, int? COMMODITYId, string ProvinceCode)
        {
            // Stays false when no ID is given or when the UPDATE touches no row.
            bool Deleted = false;

            if (COMMODITYId != null)
            {
                string tabName = "HIGHWAY_STORAGE.T_COMMODITY";
                // As in the save path, any code other than DefaultPCode must pass
                // CheckProvinceCode. A null or empty code therefore throws instead of selecting
                // the base table.
                if (ProvinceCode != DefaultPCode)
                {
                    tabName = tabName + "_" + CheckProvinceCode(ProvinceCode);
                }

                // Retires the row by setting COMMODITY_STATE to 0 instead of deleting it. The
                // basic-list and label queries read only state 1, so the row drops out of them,
                // but the standard list still returns it.
                string updateCommendData = "UPDATE " + tabName + " SET COMMODITY_STATE = 0 WHERE COMMODITY_ID = " + COMMODITYId;
                if (new HIGHWAYPROINST(transaction).ExecuteNonQuery(updateCommendData, null) > 0)
                    Deleted = true;
            }

            return Deleted;
        }

        /// <summary>
        /// 由2600+商品编码（8位）+校验位，组成13位的条码
        /// </summary>
        /// <param name="CommodityCode"></param>
        /// <returns></returns>
        public static string CreateBarCode(string CommodityCode)
        {
            string BarCode = CommodityCode;
            int SumValue = 0;
            // Only an 8-character code gets the prefix and check digit. For any other length
            // SumValue stays 0, so "123" comes back as "1230".
            if (BarCode.Length == 8)
            {
                BarCode = "2600" + BarCode;
                // EAN-13 check-digit weighting over the 12 digits, counted from 1 on the left:
                // even positions count three times, odd positions once. For "12345678" the padded
                // text is 260012345678; the odd positions give 2+0+1+3+5+7=18, the even ones give
                // (6+0+2+4+6+8)*3=78, and the sum is 96.
                for (int i = 1; i <= 12; i++)
                {
                    // int.Parse throws FormatException if the 8-character code contains anything
                    // but digits.
                    int Value = int.Parse(BarCode.Substring(i - 1, 1));
                    if (i % 2 == 0)
                    {
                        SumValue += Value * 3;
                    }
                    else
                    {
                        SumValue += Value;
                    }
                }
                // Continuing the example, 10-(96%10)=4, so the result is 2600123456784.
                SumValue = 10 - (SumValue % 10);
                // When the sum is a multiple of 10 the formula gives 10, which is folded to the
                // single digit 0.
                if (SumValue == 10)
                {
                    SumValue = 0;
                }
            }
            return BarCode + SumValue.ToString();
        }

        /// <summary>
        /// 过滤ID列表，只保留数字、逗号和负号
        /// </summary>
        /// <param name="ids">逗号分隔的ID列表</param>
        /// <returns></returns>
        private static string SafeIdList(string ids)
        {
            // Removes every character except digits, commas and minus signs, and returns null
            // unchanged. "1, 2;3" becomes "1,23", because the semicolon is dropped rather than
            // turned into a separator.
            return ids == null ? null : Regex.Replace(ids, @"[^0-9,\-]", "");
        }

        /// <summary>
        /// 校验省代码，只允许数字
        /// </summary>
        /// <param name="provinceCode">省代码</param>
        /// <returns></returns>
        private static string CheckProvinceCode(string provinceCode)
        {
            // Requires at least one digit and nothing else. Null and empty strings throw, and a
            // valid code is returned unchanged so it can be spliced straight into a table name.
            if (provinceCode == null || !Regex.IsMatch(provinceCode, @"^[0-9]+$"))
            {
                throw new ArgumentException("省代码格式不正确", nameof(provinceCode));
            }
            return provinceCode;
        }

        #region 获取商品

        #region 基础信息
        /// <summary>
        /// 获取条码商品基础信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode">省代码</param>
        /// <param name="SPRegionTypeID">检索服务分部分区ID</param>
        /// <param name="ServerpartID">检索服务分部ID</param>
        /// <param name="ServerpartShopID">检索门店ID</param>
        /// <param name="ShopTrade">检索商品类别</param>
        /// <param name="TotalCount">总行数</param>
        /// <param name="SearchKey">搜索键</param>
        /// <param name="SearchValue">搜索值</param>
        /// <param name="PageIndex">当前页</param>
        /// <param name="PageSize">每页记录数</param>
        /// <param name="SortStr">排序字符串</param>
        /// <returns></returns>
        public static List<AlsaRen.Common.Model.CommodityBasicModel> GetCommodityBasicList(Transaction transaction, int ProvinceCode, string SPRegionTypeID, string ServerpartID, string ServerpartShopID, string ShopTrade,
            ref int TotalCount, string SearchKey, string SearchValue, int? PageIndex, int? PageSize, string SortStr)
        {
            List<AlsaRen.Common.Model.CommodityBasicModel> CommodityList = new List<AlsaRen.Common.Model.CommodityBasicModel>();

            // Each fragment starts with " AND " because it is appended after the fixed join
            // conditions. A is the commodity table and B is T_SERVERPART.
            string commodityWhere = "";
            string serverpartWhere = "";
            string serchWhere = "";

            if (!string.IsNullOrWhiteSpace(ServerpartID))
            {
                commodityWhere += " AND B.SERVERPART_ID IN (" + SafeIdList(ServerpartID) + ")";
            }
            if (!string.IsNullOrWhiteSpace(SPRegionTypeID))
            {
                commodityWhere += " AND B.SPREGIONTYPE_ID IN (" + SafeIdList(SPRegionTypeID) + ")";
            }
            //添加门店检索条件
            if (!string.IsNullOrWhiteSpace(ServerpartShopID))
            {
                // Kept in its own string but always placed right after commodityWhere, so the two
                // together form one AND chain.
                serverpartWhere += string.Format(@" AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                    WHERE A.SERVERPART_ID = C.SERVERPART_ID AND A.BUSINESSTYPE = C.SHOPTRADE AND 
                        C.SERVERPARTSHOP_ID IN ({0}))", SafeIdList(ServerpartShopID));
            }
            if (!string.IsNullOrWhiteSpace(ShopTrade))
            {
                commodityWhere += " AND A.BUSINESSTYPE IN (" + SafeIdList(ShopTrade) + ")";
            }
            //县公司部分门店可能会查询到统一定价的药品
            //推送前将县统一定价的药品类型修改为药品类型

            string sql;
            // ProvinceCode is an int in this method, so the comparison is numeric rather than
            // textual.
            if (ProvinceCode == 620000)
            {
                // Uses the same substring test on the ShopTrade list text as the general list
                // method, so any list text containing "1000" qualifies.
                if (string.IsNullOrWhiteSpace(ShopTrade) || ShopTrade.Contains("1000"))
                {
                    // The inner first part groups filtered, state-1 rows of non-4000 serverparts
                    // in the base table by barcode and price. UNION ALL adds unfiltered state-1,
                    // BUSINESSTYPE 1000 rows from STATISTIC_TYPE 4000 serverparts. The outer GROUP
                    // BY then collapses pairs from both parts that share barcode and price into
                    // one row with the larger name.
                    sql = $@"SELECT 
                        MAX(COMMODITY_NAME) AS COMMODITY_NAME,
                        COMMODITY_BARCODE,COMMODITY_RETAILPRICE 
                    FROM 
                    (
                        SELECT 
                            MAX(A.COMMODITY_NAME) AS COMMODITY_NAME,
                            A.COMMODITY_BARCODE,A.COMMODITY_RETAILPRICE 
                        FROM 
                            HIGHWAY_STORAGE.T_COMMODITY A,
                            HIGHWAY_STORAGE.T_SERVERPART B 
                        WHERE 
                            A.SERVERPART_ID = B.SERVERPART_ID AND 
                            A.COMMODITY_STATE = 1 AND 
                            B.STATISTIC_TYPE <> 4000{commodityWhere}{serverpartWhere} 
                        GROUP BY 
                            A.COMMODITY_BARCODE,A.COMMODITY_RETAILPRICE 
                        UNION ALL
                        SELECT 
                            A.COMMODITY_NAME,A.COMMODITY_BARCODE,A.COMMODITY_RETAILPRICE 
                        FROM 
                            HIGHWAY_STORAGE.T_COMMODITY A,
                            HIGHWAY_STORAGE.T_SERVERPART B 
                        WHERE 
                            A.SERVERPART_ID = B.SERVERPART_ID AND A.COMMODITY_STATE = 1 AND 
                            B.STATISTIC_TYPE = 4000 AND A.BUSINESSTYPE = 1000
                    )
                    GROUP BY 
                        COMMODITY_BARCODE,COMMODITY_RETAILPRICE";
                }
                else
                {
                    // For other business types, province 620000 runs the same grouped query as
                    // every other province, reading the table the suffix selects.
                    sql = $@"SELECT 
                        MAX(A.COMMODITY_NAME) AS COMMODITY_NAME,A.COMMODITY_BARCODE,A.COMMODITY_RETAILPRICE 
                    FROM 
                        HIGHWAY_STORAGE.T_COMMODITY{(ProvinceCode == DefaultPCode.TryParseToInt(0) ? "" : "_" + ProvinceCode)} A,
                        HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND 
                        A.COMMODITY_STATE = 1 AND 
                        B.STATISTIC_TYPE <> 4000{commodityWhere}{serverpartWhere} 
                    GROUP BY 
                        A.COMMODITY_BARCODE,A.COMMODITY_RETAILPRICE";
                }
            }
            else
            {
                // One row per distinct barcode and retail-price pair, with MAX picking one name,
                // from state-1 rows of serverparts whose STATISTIC_TYPE is not 4000. A code such
                // as 410000 that is not the default reads T_COMMODITY_410000.
                sql = $@"SELECT 
                        MAX(A.COMMODITY_NAME) AS COMMODITY_NAME,A.COMMODITY_BARCODE,A.COMMODITY_RETAILPRICE 
                    FROM 
                        HIGHWAY_STORAGE.T_COMMODITY{(ProvinceCode == DefaultPCode.TryParseToInt(0) ? "" : "_" + ProvinceCode)} A,
                        HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND 
                        A.COMMODITY_STATE = 1 AND 
                        B.STATISTIC_TYPE <> 4000{commodityWhere}{serverpartWhere} 
                    GROUP BY 
                        A.COMMODITY_BARCODE,A.COMMODITY_RETAILPRICE";
            }

            //查询商品级品牌表信息
            DataTable dtCommodityBasicModels = new SERVERPART(transaction)
                .ExecuteDataTable(sql, null, 0, 0);

            //对商品表列排序
            //dtCOMMODITY组合查询列
            if (!string.IsNullOrWhiteSpace(SearchKey))
            {
                // The result has only COMMODITY_NAME, COMMODITY_BARCODE and COMMODITY_RETAILPRICE,
                // so SearchKey may name only these columns.
                foreach (string item in SearchKey.Split(','))
                {
                    serchWhere += (serchWhere == "" ? "" : " or ") + item + " like '%" + SearchValue?.Replace("'", "''") + "%'";
                }
            }
            if (serchWhere != "")
            {
                dtCommodityBasicModels.DefaultView.RowFilter = serchWhere;
            }

            // A null or empty SortStr keeps the grouped query's order.
            dtCommodityBasicModels.DefaultView.Sort = SortStr;
            dtCommodityBasicModels = dtCommodityBasicModels.DefaultView.ToTable();

            // Set before paging, so it counts all rows that passed the filter.
            TotalCount = dtCommodityBasicModels.Rows.Count;


            //对检索条件分页



            if (PageSize != null && PageIndex != null)
            {
                // Paging applies only when both values are given. Otherwise every filtered row is
                // returned.
                dtCommodityBasicModels = dtCommodityBasicModels.GetDataTableWithPageSize((int)PageSize, (int)PageIndex);
            }

            //对推送数据设置导出格式
            foreach (DataRow drCOMMODITYBasic in dtCommodityBasicModels.Rows)
            {
                AlsaRen.Common.Model.CommodityBasicModel CommodityBasicModel = new AlsaRen.Common.Model.CommodityBasicModel
                {
                    COMMODITY_NAME = drCOMMODITYBasic["COMMODITY_NAME"].ToString(),
                    COMMODITY_BARCODE = drCOMMODITYBasic["COMMODITY_BARCODE"].ToString()
                };
                if (drCOMMODITYBasic["COMMODITY_RETAILPRICE"].ToString() != "")
                {
                    // The price is read as decimal here, whereas BindDataRowToModel reads prices
                    // as double.
                    CommodityBasicModel.COMMODITY_RETAILPRICE = drCOMMODITYBasic["COMMODITY_RETAILPRICE"].TryParseToDecimal();
                }
                CommodityList.Add(CommodityBasicModel);
            }
            return CommodityList;
        }
        #endregion

        #region 其他信息
        /// <summary>
        /// 获取商品列表信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount">总行数</param>
        /// <param name="ProvinceCode">省代码</param>
        /// <param name="SPRegionTypeID">检索服务分部分区ID</param>
        /// <param name="ServerpartID">检索服务分部ID</param>
        /// <param name="ServerpartShopID">检索门店ID</param>
        /// <param name="ShopTrade">检索商品类别</param>
        /// <param name="SearchKey">搜索键</param>
        /// <param name="SearchValue">搜索值</param>
        /// <param name="PageIndex">当前页</param>
        /// <param name="PageSize">每页记录数</param>
        /// <param name="SortStr">排序字符串</param>
        /// <returns>返回商品泛型列表</returns>
        public static List<AlsaRen.Common.Model.CommodityStdModel> GetCommodityStdList(Transaction transaction, int ProvinceCode, string SPRegionTypeID, string ServerpartID, string ServerpartShopID, string ShopTrade,
            ref int TotalCount, string SearchKey = "", string SearchValue = "", int? PageIndex = null, int? PageSize = null, string SortStr = "")
        {
            List<AlsaRen.Common.Model.CommodityStdModel> CommodityList = new List<AlsaRen.Common.Model.CommodityStdModel>();

            string commodityWhere = "";
            string serverpartWhere = "";
            string serchWhere = "";

            // Builds the same filter fragments as the basic list. The query below, however, has no
            // COMMODITY_STATE condition, so retired rows with state 0 are returned, and it does no
            // grouping: each commodity row yields one result.
            if (!string.IsNullOrWhiteSpace(ServerpartID))
            {
                commodityWhere += " AND B.SERVERPART_ID IN (" + SafeIdList(ServerpartID) + ")";
            }
            if (!string.IsNullOrWhiteSpace(SPRegionTypeID))
            {
                commodityWhere += " AND B.SPREGIONTYPE_ID IN (" + SafeIdList(SPRegionTypeID) + ")";
            }
            //添加门店检索条件
            if (!string.IsNullOrWhiteSpace(ServerpartShopID))
            {
                serverpartWhere += string.Format(@" AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                    WHERE A.SERVERPART_ID = C.SERVERPART_ID AND A.BUSINESSTYPE = C.SHOPTRADE AND 
                        C.SERVERPARTSHOP_ID IN ({0}))", SafeIdList(ServerpartShopID));
            }
            if (!string.IsNullOrWhiteSpace(ShopTrade))
            {
                commodityWhere += " AND A.BUSINESSTYPE IN (" + SafeIdList(ShopTrade) + ")";
            }

            //查询商品级品牌表信息
            string sql = $@"SELECT 
                    A.COMMODITY_ID,A.COMMODITY_TYPE,A.COMMODITY_NAME,A.COMMODITY_BARCODE,
                    A.COMMODITY_RETAILPRICE,A.BUSINESSTYPE,A.COMMODITY_STATE,A.OPERATE_DATE,B.SERVERPART_NAME 
                FROM 
                    HIGHWAY_STORAGE.T_COMMODITY{(ProvinceCode == DefaultPCode.TryParseToInt(0) ? "" : "_" + ProvinceCode)} A,
                    HIGHWAY_STORAGE.T_SERVERPART B 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND 
                    B.STATISTIC_TYPE <> 4000{commodityWhere}{serverpartWhere}";

            // SERVERPART_NAME comes from the joined serverpart row here. The merged rows below
            // replace it with a fixed label.
            DataTable dtCommodityBrands = new SERVERPART(transaction)
                .ExecuteDataTable(sql, null, 0, 0);

            //县公司部分门店可能会查询到统一定价的药品
            //推送前将县统一定价的药品类型修改为药品类型
            if (ProvinceCode == 620000)
            {
                // The added rows come from the base table regardless of commodity state, matching
                // the main query, which also has no state filter.
                if (string.IsNullOrWhiteSpace(ShopTrade) || ShopTrade.Contains("1000"))
                {
                    sql = @"SELECT 
                        A.COMMODITY_ID,A.COMMODITY_TYPE,A.COMMODITY_NAME,A.COMMODITY_BARCODE,
                        A.COMMODITY_RETAILPRICE,A.BUSINESSTYPE,A.COMMODITY_STATE,A.OPERATE_DATE,
                        '统一定价' AS SERVERPART_NAME 
                    FROM 
                        HIGHWAY_STORAGE.T_COMMODITY A,
                        HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND 
                        B.STATISTIC_TYPE = 4000 AND A.BUSINESSTYPE = 1000";

                    DataTable dtTemp = new SERVERPART(transaction)
                        .ExecuteDataTable(sql, null, 0, 0);
                    // Merged before filtering, so the added rows are counted and paged with the
                    // rest.
                    dtCommodityBrands.Merge(dtTemp);
                }
            }

            //对商品表列排序
            //dtCOMMODITY组合查询列
            if (!string.IsNullOrWhiteSpace(SearchKey))
            {
                foreach (string item in SearchKey.Split(','))
                {
                    serchWhere += (serchWhere == "" ? "" : " or ") + item + " like '%" + SearchValue?.Replace("'", "''") + "%'";
                }
            }
            if (serchWhere != "")
            {
                dtCommodityBrands.DefaultView.RowFilter = serchWhere;
            }

            dtCommodityBrands.DefaultView.Sort = SortStr;
            dtCommodityBrands = dtCommodityBrands.DefaultView.ToTable();

            TotalCount = dtCommodityBrands.Rows.Count;


            if (PageSize != null && PageIndex != null)
            {
                dtCommodityBrands = dtCommodityBrands.GetDataTableWithPageSize((int)PageSize, (int)PageIndex);
            }

            // Commodity type rows for the province are loaded once before the loop, so each row's
            // type ID can be turned into a name without another query per row.
            DataTable drType = new COMMODITYTYPE(transaction).FillDataTable(
                    "WHERE PROVINCE_CODE = " + ProvinceCode, null);

            // Loaded once. It maps business-type code text to display names for the loop below.
            Dictionary<string, string> BusinessType = DictionaryHelper.GetDictionaryKeyValue(transaction, "BUSINESSTYPE");
            //对推送数据设置导出格式
            foreach (DataRow drCOMMODITYStd in dtCommodityBrands.Rows)
            {
                // These two use TryParseToInt without a fallback argument, unlike the explicit 0
                // passed in BindDataRowToModel.
                AlsaRen.Common.Model.CommodityStdModel CommodityStdModel = new AlsaRen.Common.Model.CommodityStdModel
                {
                    COMMODITY_ID = drCOMMODITYStd["COMMODITY_ID"].TryParseToInt(),
                    COMMODITY_NAME = drCOMMODITYStd["COMMODITY_NAME"].ToString(),
                    COMMODITY_BARCODE = drCOMMODITYStd["COMMODITY_BARCODE"].ToString(),
                    SERVERPART_NAME = drCOMMODITYStd["SERVERPART_NAME"].ToString(),
                    COMMODITY_STATE = drCOMMODITYStd["COMMODITY_STATE"].TryParseToInt(),
                    OPERATE_DATE = drCOMMODITYStd["OPERATE_DATE"].ToString()
                };
                if (drCOMMODITYStd["COMMODITY_RETAILPRICE"].ToString() != "")
                {
                    CommodityStdModel.COMMODITY_RETAILPRICE = drCOMMODITYStd["COMMODITY_RETAILPRICE"].TryParseToDecimal();
                }
                if (!string.IsNullOrWhiteSpace(drCOMMODITYStd["COMMODITY_TYPE"].ToString()))
                {
                    // The filter expression is built from the raw type ID text. When no type row
                    // matches, COMMODITY_TYPE stays unset, so the model never holds a raw ID in
                    // place of a name.
                    if (drType.Select("COMMODITYTYPE_ID = " + drCOMMODITYStd["COMMODITY_TYPE"].ToString()).Length > 0)
                    {
                        CommodityStdModel.COMMODITY_TYPE = drType.Select("COMMODITYTYPE_ID = " + drCOMMODITYStd["COMMODITY_TYPE"].ToString())[0]["COMMODITYTYPE_NAME"].ToString();
                    }
                }
                // A code missing from the dictionary leaves BUSINESSTYPE_NAME unset instead of
                // throwing.
                if (BusinessType.ContainsKey(drCOMMODITYStd["BUSINESSTYPE"].ToString()))
                {
                    CommodityStdModel.BUSINESSTYPE_NAME = BusinessType[drCOMMODITYStd["BUSINESSTYPE"].ToString()];
                }
                CommodityList.Add(CommodityStdModel);
            }
            return CommodityList;
        }
        #endregion

        #region 商品标签

        /// <summary>
        /// 获取商品标签列表信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode">省代码</param>
        /// <param name="SPRegionTypeID">检索服务分部分区ID</param>
        /// <param name="ServerpartID">检索服务分部ID</param>
        /// <param name="ServerpartShopID">检索门店ID</param>
        /// <param name="ShopTrade">检索商品类别</param>
        /// <param name="SearchKey">搜索键</param>
        /// <param name="SearchValue">搜索值</param>
        /// <param name="TotalCount">总行数</param>
        /// <param name="PageIndex">当前页</param>
        /// <param name="PageSize">每页记录数</param>
        /// <param name="SortStr">排序字符串</param>
        /// <returns>返回商品泛型列表</returns>
        public static List<AlsaRen.Common.Model.CommodityLabelModel> GetCommodityLabelList(Transaction transaction, int ProvinceCode, string SPRegionTypeID, string ServerpartID, string ServerpartShopID, string ShopTrade,
            ref int TotalCount, string SearchKey, string SearchValue, int? PageIndex, int? PageSize, string SortStr)
        {
            List<AlsaRen.Common.Model.CommodityLabelModel> CommodityList = new List<AlsaRen.Common.Model.CommodityLabelModel>();

            string commodityWhere = "";
            string serverpartWhere = "";
            string serchWhere = "";

            // Same filter fragments as the basic list. The query below keeps only state-1 rows,
            // and it selects the code, unit, rule and origin text used on labels.
            if (!string.IsNullOrWhiteSpace(ServerpartID))
            {
                commodityWhere += " AND B.SERVERPART_ID IN (" + SafeIdList(ServerpartID) + ")";
            }
            if (!string.IsNullOrWhiteSpace(SPRegionTypeID))
            {
                commodityWhere += " AND B.SPREGIONTYPE_ID IN (" + SafeIdList(SPRegionTypeID) + ")";
            }
            //添加门店检索条件
            if (!string.IsNullOrWhiteSpace(ServerpartShopID))
            {
                serverpartWhere += string.Format(@" AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                    WHERE A.SERVERPART_ID = C.SERVERPART_ID AND A.BUSINESSTYPE = C.SHOPTRADE AND 
                        C.SERVERPARTSHOP_ID IN ({0}))", SafeIdList(ServerpartShopID));
            }
            if (!string.IsNullOrWhiteSpace(ShopTrade))
            {
                commodityWhere += " AND A.BUSINESSTYPE IN (" + SafeIdList(ShopTrade) + ")";
            }

            //查询商品级品牌表信息
            string sql = $@"SELECT 
                    A.COMMODITY_CODE,A.COMMODITY_NAME,A.COMMODITY_BARCODE,
                    A.COMMODITY_UNIT,A.COMMODITY_RULE,A.COMMODITY_ORI,
                    A.COMMODITY_RETAILPRICE,A.OPERATE_DATE,B.SERVERPART_NAME 
                FROM 
                    HIGHWAY_STORAGE.T_COMMODITY{(ProvinceCode == DefaultPCode.TryParseToInt(0) ? "" : "_" + ProvinceCode)} A,
                    HIGHWAY_STORAGE.T_SERVERPART B 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND 
                    A.COMMODITY_STATE = 1 AND 
                    B.STATISTIC_TYPE <> 4000{commodityWhere}{serverpartWhere}";

            DataTable dtCommodityBrands = new SERVERPART(transaction)
                .ExecuteDataTable(sql, null, 0, 0);

            //县公司部分门店可能会查询到统一定价的药品
            if (ProvinceCode == 620000)
            {
                // Unlike the standard list, the added base-table rows are also limited to state 1,
                // so retired commodities never appear on labels.
                if (string.IsNullOrWhiteSpace(ShopTrade) || ShopTrade.Contains("1000"))
                {
                    sql = @"SELECT 
                        A.COMMODITY_CODE,A.COMMODITY_NAME,A.COMMODITY_BARCODE,
                        A.COMMODITY_UNIT,A.COMMODITY_RULE,A.COMMODITY_ORI,
                        A.COMMODITY_RETAILPRICE,A.OPERATE_DATE,'统一定价' AS SERVERPART_NAME 
                    FROM 
                        HIGHWAY_STORAGE.T_COMMODITY A,
                        HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND A.COMMODITY_STATE = 1 AND 
                        B.STATISTIC_TYPE = 4000 AND A.BUSINESSTYPE = 1000";

                    DataTable dtTemp = new SERVERPART(transaction)
                        .ExecuteDataTable(sql, null, 0, 0);
                    dtCommodityBrands.Merge(dtTemp);
                }
            }

            //对商品表列排序
            //dtCOMMODITY组合查询列
            if (!string.IsNullOrWhiteSpace(SearchKey))
            {
                foreach (string item in SearchKey.Split(','))
                {
                    serchWhere += (serchWhere == "" ? "" : " or ") + item + " like '%" + SearchValue?.Replace("'", "''") + "%'";
                }
            }
            if (serchWhere != "")
            {
                dtCommodityBrands.DefaultView.RowFilter = serchWhere;
            }

            dtCommodityBrands.DefaultView.Sort = SortStr;
            dtCommodityBrands = dtCommodityBrands.DefaultView.ToTable();

            // Counted after the keyword filter and before paging, following the same order as the
            // other list methods.
            TotalCount = dtCommodityBrands.Rows.Count;

            if (PageSize != null && PageIndex != null)
            {
                dtCommodityBrands = dtCommodityBrands.GetDataTableWithPageSize((int)PageSize, (int)PageIndex);
            }

            //对推送数据设置导出格式
            foreach (DataRow drCOMMODITYStd in dtCommodityBrands.Rows)
            {
                AlsaRen.Common.Model.CommodityLabelModel CommodityStdModel = new AlsaRen.Common.Model.CommodityLabelModel
                {
                    COMMODITY_CODE = drCOMMODITYStd["COMMODITY_CODE"].ToString(),
                    COMMODITY_NAME = drCOMMODITYStd["COMMODITY_NAME"].ToString(),
                    COMMODITY_BARCODE = drCOMMODITYStd["COMMODITY_BARCODE"].ToString(),
                    COMMODITY_UNIT = drCOMMODITYStd["COMMODITY_UNIT"].ToString(),
                    COMMODITY_RULE = drCOMMODITYStd["COMMODITY_RULE"].ToString(),
                    COMMODITY_ORI = drCOMMODITYStd["COMMODITY_ORI"].ToString(),
                    SERVERPART_NAME = drCOMMODITYStd["SERVERPART_NAME"].ToString(),
                    OPERATE_DATE = drCOMMODITYStd["OPERATE_DATE"].ToString()
                };
                if (drCOMMODITYStd["COMMODITY_RETAILPRICE"].ToString() != "")
                {
                    // Read as decimal, like the other list models in this file.
                    CommodityStdModel.COMMODITY_RETAILPRICE = drCOMMODITYStd["COMMODITY_RETAILPRICE"].TryParseToDecimal();
                }
                CommodityList.Add(CommodityStdModel);
            }
            return CommodityList;
        }
        #endregion 
        #endregion
    }
}
