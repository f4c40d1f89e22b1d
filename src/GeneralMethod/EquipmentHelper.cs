/*
 * Reads device status feedback and shop and service-area tables through the transaction's business
 * objects, then turns the rows into view models. GetMachineState returns the newest feedback for
 * one device. GetStateFeedBackList joins feedback with service-area and shop rows, then adds a
 * per-shop commodity count from a second query. GetDailyRevenueReport sums today's feedback into a
 * tree of region type, service area and shop nodes. SQL text is built by string interpolation, so
 * free-text values go through EscapeSql and id lists through ToIdList first, and the Bind methods
 * copy row or table columns into model properties for both paths.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using HZQR.Common;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.HighWay.Storage.Business;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 智能设备通用方法类
    /// </summary>
    public class EquipmentHelper
    {
        /// <summary>
        /// 默认省份代码
        /// </summary>
        protected static string DefaultPCode = System.Configuration.ConfigurationManager.AppSettings["PROVINCE_CODE"];
        /// <summary>
        /// 获取设备状态
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartCode">商管机构编号</param>
        /// <param name="ShopCode">商户机构编号</param>
        /// <param name="MachineCode">设备机构编号</param>
        /// <returns></returns>
        public static ConnectStateModel GetMachineState(SuperMap.RealEstate.ServiceModel.Transaction transaction, string ServerpartCode, string ShopCode, string MachineCode)
        {
            // The model is returned with its defaults when no row matches, so callers get an empty
            // state rather than null.
            ConnectStateModel connectState = new ConnectStateModel();
            // Reads from the HIGHWAY_EXCHANGE schema, not the HIGHWAY_STORAGE schema used by the
            // other queries. Each of the three codes is quote-doubled by EscapeSql before it is
            // placed inside a quoted literal.
            DataTable dt_feedback = new CONNECTPOINT(transaction).ExecuteDataTable($@"
                SELECT * FROM HIGHWAY_EXCHANGE.T_STATEFEEDBACK 
                WHERE SERVERPARTCODE = '{EscapeSql(ServerpartCode)}' AND SHOPCODE = '{EscapeSql(ShopCode)}' AND MACHINECODE = '{EscapeSql(MachineCode)}'");
            if (dt_feedback.Rows.Count > 0)
            {
                // Several feedback rows can match one device; sorting by CONNECT_DATE descending
                // and taking the first row picks the most recent report.
                DataRow drFeedBack = dt_feedback.Select("", "CONNECT_DATE desc")[0];
                connectState.Connect_Date = drFeedBack["CONNECT_DATE"].ToString();
                // Only the date, amount, ticket count, IP and version are copied; the other
                // columns of the row are ignored.
                connectState.Current_Amount = drFeedBack["CURRENT_SELLAMOUNT"].TryParseToDecimal(0);
                connectState.CurrentTicket_Count = drFeedBack["CURRENT_TICKETCOUNT"].TryParseToDecimal(0);
                connectState.Machine_IP = drFeedBack["CONNECT_IP"].ToString();
                connectState.Version_Num = drFeedBack["VERSION_NUM"].ToString();
            }
            return connectState;
        }
        /// <summary>
        /// 获取设备状态数据列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="provinceCode">省代码</param>
        /// <param name="ServerpartCode">商管机构编号</param>
        /// <param name="ShopCode">商户机构编号</param>
        /// <param name="ServerpartIds">商管机构IdS</param>
        /// <param name="ServerpartShopIds">商户机构IdS</param>
        /// <param name="StartDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        /// <returns></returns>
        public static List<StateFeedBackModel> GetStateFeedBackList(SuperMap.RealEstate.ServiceModel.Transaction transaction, string provinceCode, string ServerpartCode, string ShopCode, string ServerpartIds, string ServerpartShopIds, string StartDate, string EndDate)
        {
            List<StateFeedBackModel> stateFeedBackModelist = new List<StateFeedBackModel>();

            string whereStr = "";
            string whereStr_other = "";
            // The province code is mapped through the DIVISION_CODE dictionary, and its KeyID, not
            // the code itself, is compared with B.PROVINCE_CODE. It is inserted unquoted, so it is
            // compared as a number.
            string shoptraderid = DictionaryHelper.GetFieldEnum("DIVISION_CODE", provinceCode, transaction).KeyID;
            // whereStr filters the feedback query (A is feedback, B service area, C shop).
            // whereStr_other filters the commodity query, where B is the shop and C the service
            // area, so each filter is written twice with the aliases swapped.
            whereStr = $@" AND B.PROVINCE_CODE = {shoptraderid}";
            if (!string.IsNullOrWhiteSpace(ServerpartCode))
            {
                whereStr += $@" AND A.SERVERPARTCODE = '{EscapeSql(ServerpartCode)}'";
                whereStr_other += $@" AND C.SERVERPART_CODE = '{EscapeSql(ServerpartCode)}'";
            }
            if (!string.IsNullOrWhiteSpace(ShopCode))
            {
                whereStr += $@" AND A.SHOPCODE = '{EscapeSql(ShopCode)}'";
                whereStr_other += $@" AND B.SHOPCODE = '{EscapeSql(ShopCode)}'";

            }
            //商管规则  ，2018/2/23，此处查询角色管理权限
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                // The id list is validated once and reused in both filters; an invalid list throws
                // ArgumentException before any query runs.
                string serverpartIdList = ToIdList(ServerpartIds);
                whereStr += $@" AND B.SERVERPART_ID IN ({serverpartIdList})";
                whereStr_other += $@"  AND C.SERVERPART_ID IN ({serverpartIdList})";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                string serverpartShopIdList = ToIdList(ServerpartShopIds);
                whereStr += $@" AND C.SERVERPARTSHOP_ID IN ({serverpartShopIdList})";
                whereStr_other += $@"  AND B.SERVERPARTSHOP_ID IN ({serverpartShopIdList})";
            }
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                // Only the part before the first space is kept, so a date followed by a time
                // becomes just the date, which must fit the YYYY/MM/DD mask of TO_DATE. The date
                // filters apply only to the feedback query, not to the commodity count.
                whereStr += $@" AND A.CONNECT_DATE >= TO_DATE('{EscapeSql(StartDate.Split(' ')[0])}','YYYY/MM/DD')";
            }
            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                // Adding one day to the end date and using a strict less-than includes every
                // moment of the end day. Together with the start filter this forms a half-open
                // range.
                whereStr += $@" AND A.CONNECT_DATE < TO_DATE('{EscapeSql(EndDate.Split(' ')[0])}','YYYY/MM/DD') + 1";
            }
            string sql = $@"SELECT 
                    B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,
                    B.SERVERPART_ID,B.SERVERPART_NAME,B.SERVERPART_INDEX,
                    C.SERVERPARTSHOP_ID,C.SHOPSHORTNAME,C.SHOPTRADE,
                    C.SHOPNAME,A.CONNECT_DATE,A.SERVERPARTCODE,A.SHOPCODE,A.MACHINECODE,
	                A.MACHINENAME,A.MACHINE_MACADDRESS,A.CONNECT_IP,A.CURRENT_SELLAMOUNT,
	                A.CURRENT_SELLCOUNT,A.CURRENT_TICKETCOUNT,A.CURRENT_GOODSCOUNT,A.CURRENT_PERSON,
	                A.SELL_CONTENT,A.VERSION_NUM,A.CONFIG_CONTENT,A.BUSINESSTYPE,A.TYPE_NAME,
	                A.STATEFEEDBACK_DESC,A.VIDEO_STATE,A.CURRENT_CASHPAY,A.CURRENT_MOBILEPAY,
	                A.CURRENT_ALIPAY,A.CURRENT_WECHAT,A.CURRENT_UNIONPAY
                FROM 
                    HIGHWAY_STORAGE.T_STATEFEEDBACK A,
                    HIGHWAY_STORAGE.T_SERVERPART B,
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                WHERE 
                    A.SERVERPARTCODE = B.SERVERPART_CODE AND 
                    A.SHOPCODE = C.SHOPCODE AND 
                    B.SERVERPART_ID = C.SERVERPART_ID{whereStr}";
            // The three tables are joined on service area code, shop code and service area id. A
            // feedback row whose codes do not match both a service area and one of its shops is
            // dropped.
            DataTable dt = new SERVERPARTSHOP(transaction).ExecuteDataTable(sql);

            string shareDbName = "";
            // When the requested province is not the configured default, the commodity table name
            // gets a province suffix. For provinceCode 12 the query reads T_COMMODITY_12, while
            // the default province reads plain T_COMMODITY.
            if (provinceCode != DefaultPCode)
            {
                shareDbName = "_" + provinceCode;
            }
            // provinceCode is parsed as an integer with 0 as the fallback argument. If the
            // returned object has no PropertyObject, "0" is used as the id, so the IN list below
            // always holds two values.
            SERVERPART serverpart = Serverpart.GetUniformServerpart(transaction, provinceCode.TryParseToInt(0));
            string uniformServerpartId = serverpart.PropertyObject == null ? "0" : serverpart.KeyID;

            //查询商户商品条数
            string sql_commodity = $@"SELECT COUNT(1),B.SHOPCODE,C.SERVERPART_ID 
                FROM 
                    HIGHWAY_STORAGE.T_COMMODITY{shareDbName} A,
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B,
                    HIGHWAY_STORAGE.T_SERVERPART C 
                WHERE 
                    B.SERVERPART_ID = C.SERVERPART_ID AND B.SHOPTRADE = A.BUSINESSTYPE AND 
                    A.PROVINCE_CODE = C.PROVINCE_CODE AND COMMODITY_STATE = 1 AND 
                    A.SERVERPART_ID IN ({uniformServerpartId},C.SERVERPART_ID) AND 
                    B.SHOPCODE IS NOT NULL{whereStr_other} 
                GROUP BY 
                    B.SHOPCODE,C.SERVERPART_ID";
            // Counts active commodities (COMMODITY_STATE = 1) per shop code and service area,
            // matching the shop's trade to the commodity's business type. It accepts commodities
            // owned by the shop's own service area or by the id from GetUniformServerpart, and
            // COUNT(1) is the first column of each result row.
            DataTable dt_PassCommodity = new COMMODITY(transaction).ExecuteDataTable(sql_commodity);

            // Rows are ordered by region type index and id, then by service area index and code,
            // so the returned list keeps that order.
            foreach (DataRow drFeedBack in dt.Select("", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPARTCODE"))
            {
                StateFeedBackModel stateFeedBackModel = new StateFeedBackModel();
                // BindDataRowToModel fills the fields taken from the joined row; PassCommCount is
                // set separately because it comes from the second query.
                BindDataRowToModel(drFeedBack, stateFeedBackModel);
                // whereStr is reused here as a DataTable.Select filter, not as SQL. It matches the
                // commodity rows for this row's service area id and shop code.
                whereStr = $@"SERVERPART_ID = {drFeedBack["SERVERPART_ID"]} AND SHOPCODE = '{ drFeedBack["SHOPCODE"]}'";
                if (dt_PassCommodity.Select(whereStr).Length > 0)
                {
                    // [0][0] reads the COUNT(1) column of the first match; because the commodity
                    // query groups by shop code and service area, at most one row matches. When
                    // none matches, PassCommCount keeps the model's default.
                    stateFeedBackModel.PassCommCount = dt_PassCommodity.Select(whereStr)[0][0].TryParseToDecimal(0);
                }
                // Every joined feedback row yields one model, whether or not a commodity count was
                // found for it.
                stateFeedBackModelist.Add(stateFeedBackModel);
            }
            return stateFeedBackModelist;
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubling each single quote keeps a value inside its quoted SQL literal, so a'b
            // becomes a''b. Null stays null, and interpolating null yields an empty string, so the
            // query then compares with ''.
            return value?.Replace("'", "''");
        }
        /// <summary>
        /// 校验并整理逗号分隔的数字ID列表
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string ToIdList(string ids)
        {
            List<string> idList = new List<string>();
            // Example: " 3, 5,,7 " splits into " 3", " 5" and "7 " once empty entries are removed,
            // and the method returns "3,5,7". The input "3,a" throws because "a" is not a long.
            foreach (string id in ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string trimmed = id.Trim();
                // Entries made only of spaces survive RemoveEmptyEntries, so they are skipped here
                // after trimming.
                if (trimmed.Length == 0)
                {
                    continue;
                }
                // Each entry must parse as a 64-bit integer with at most a leading sign under the
                // invariant culture. This keeps anything but digits and a sign out of the IN (...)
                // list.
                if (!long.TryParse(trimmed, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out _))
                {
                    throw new ArgumentException("Invalid id list.", nameof(ids));
                }
                idList.Add(trimmed);
            }
            // An input made only of commas and spaces, such as ", ,", leaves no ids and throws,
            // since an empty IN () list is invalid SQL.
            if (idList.Count == 0)
            {
                throw new ArgumentException("Invalid id list.", nameof(ids));
            }
            return string.Join(",", idList);
        }
        /// <summary>
        /// 绑定查询model
        /// </summary>
        /// <param name="drFeedBack"></param>
        /// <param name="stateFeedBackModel"></param>
        public static void BindDataRowToModel(DataRow drFeedBack, StateFeedBackModel stateFeedBackModel)
        {
            // DBNull.ToString() returns an empty string, so this test skips null dates.
            // Connect_Date then keeps its default instead of reaching Convert.ToDateTime.
            if (drFeedBack["CONNECT_DATE"].ToString() != "")
            {
                stateFeedBackModel.Connect_Date = Convert.ToDateTime(drFeedBack["CONNECT_DATE"]);
            }
            // Text columns are copied with ToString(), so a null column becomes an empty string,
            // not null.
            stateFeedBackModel.Serverpart_Code = drFeedBack["SERVERPARTCODE"].ToString();
            stateFeedBackModel.Serverpart_Name = drFeedBack["SERVERPART_NAME"].ToString();
            stateFeedBackModel.ServerpartShop_Code = drFeedBack["SHOPCODE"].ToString();
            stateFeedBackModel.ServerpartShop_Name = drFeedBack["SHOPNAME"].ToString();
            stateFeedBackModel.MachineCode = drFeedBack["MACHINECODE"].ToString();
            stateFeedBackModel.Machine_MacAddress = drFeedBack["MACHINE_MACADDRESS"].ToString();
            stateFeedBackModel.Connect_IP = drFeedBack["CONNECT_IP"].ToString();
            // Each numeric column is checked the same way, so a null value leaves the model
            // property unchanged instead of being parsed. Sell amount is parsed with
            // TryParseToInt, while the counts and payments use TryParseToDecimal.
            if (drFeedBack["CURRENT_SELLAMOUNT"].ToString() != "")
            {
                stateFeedBackModel.Current_SellAmount = drFeedBack["CURRENT_SELLAMOUNT"].TryParseToInt(0);
            }
            if (drFeedBack["CURRENT_SELLCOUNT"].ToString() != "")
            {
                stateFeedBackModel.Current_SellCount = drFeedBack["CURRENT_SELLCOUNT"].TryParseToDecimal(0);
            }
            if (drFeedBack["CURRENT_TICKETCOUNT"].ToString() != "")
            {
                stateFeedBackModel.Current_TicketCount = drFeedBack["CURRENT_TICKETCOUNT"].TryParseToDecimal(0);
            }
            if (drFeedBack["CURRENT_GOODSCOUNT"].ToString() != "")
            {
                stateFeedBackModel.Current_GoodsCount = drFeedBack["CURRENT_GOODSCOUNT"].TryParseToDecimal(0);
            }
            // CURRENT_CASHPAY and CURRENT_MOBILEPAY fill Current_Cash and Current_MobilePayment.
            // The Alipay, WeChat and UnionPay columns that the list query selects are not copied.
            if (drFeedBack["CURRENT_CASHPAY"].ToString() != "")
            {
                stateFeedBackModel.Current_Cash = drFeedBack["CURRENT_CASHPAY"].TryParseToDecimal(0);
            }
            if (drFeedBack["CURRENT_MOBILEPAY"].ToString() != "")
            {
                stateFeedBackModel.Current_MobilePayment = drFeedBack["CURRENT_MOBILEPAY"].TryParseToDecimal(0);
            }
            stateFeedBackModel.Current_Person = drFeedBack["CURRENT_PERSON"].ToString();
            stateFeedBackModel.Sell_Content = drFeedBack["SELL_CONTENT"].ToString();
            stateFeedBackModel.Version_Num = drFeedBack["VERSION_NUM"].ToString();
        }
        /// <summary>
        /// 获取每日营收数据报表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="provinceCode"></param>
        /// <param name="ServerpartIds"></param>
        /// <param name="ServerpartShopIds"></param>
        /// <returns></returns>
        public static List<NestingModel<DailyRevenueModel>> GetDailyRevenueReport(SuperMap.RealEstate.ServiceModel.Transaction transaction, string provinceCode, string ServerpartIds, string ServerpartShopIds)
        {
            // Uses the same province and id filters as GetStateFeedBackList but takes no shop code
            // or dates; the date range is fixed inside the SQL.
            string whereStr = "";
            string shoptraderid = DictionaryHelper.GetFieldEnum("DIVISION_CODE", provinceCode, transaction).KeyID;
            whereStr = $@" AND B.PROVINCE_CODE = {shoptraderid}";
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                whereStr += $@" AND B.SERVERPART_ID IN ({ToIdList(ServerpartIds)})";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartShopIds))
            {
                whereStr += $@" AND C.SERVERPARTSHOP_ID IN ({ToIdList(ServerpartShopIds)})";
            }
            // Only feedback whose CONNECT_DATE falls in today by the database clock
            // (TRUNC(SYSDATE) up to the next midnight) is counted. Rows are grouped per service
            // area and per shop short name plus trade, so shops sharing those values merge, and
            // WM_CONCAT joins their ids. Columns with suffix _A sum shops whose SHOPREGION is
            // below 30, and suffix _B those at 30 or above.
            string sql = $@"SELECT 
                    B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,
                    B.SERVERPART_ID,B.SERVERPART_NAME,B.SERVERPART_INDEX,
                    B.SERVERPART_CODE,C.SHOPSHORTNAME,C.SHOPTRADE,
                    WM_CONCAT(C.SERVERPARTSHOP_ID) AS SERVERPARTSHOP_ID,
                    MAX(A.CONNECT_DATE) AS CONNECT_DATE,
                    SUM(A.CURRENT_SELLAMOUNT) AS CURRENT_SELLAMOUNT,
	                SUM(A.CURRENT_SELLCOUNT) AS CURRENT_SELLCOUNT,
                    SUM(A.CURRENT_TICKETCOUNT) AS CURRENT_TICKETCOUNT,

                    MAX(CASE WHEN C.SHOPREGION < 30 THEN A.CONNECT_DATE END) AS CONNECT_DATE_A,
                    SUM(CASE WHEN C.SHOPREGION < 30 THEN A.CURRENT_SELLAMOUNT END) AS CURRENT_SELLAMOUNT_A,
	                SUM(CASE WHEN C.SHOPREGION < 30 THEN A.CURRENT_SELLCOUNT END) AS CURRENT_SELLCOUNT_A,
                    SUM(CASE WHEN C.SHOPREGION < 30 THEN A.CURRENT_TICKETCOUNT END) AS CURRENT_TICKETCOUNT_A,

                    MAX(CASE WHEN C.SHOPREGION >= 30 THEN A.CONNECT_DATE END) AS CONNECT_DATE_B,
                    SUM(CASE WHEN C.SHOPREGION >= 30 THEN A.CURRENT_SELLAMOUNT END) AS CURRENT_SELLAMOUNT_B,
	                SUM(CASE WHEN C.SHOPREGION >= 30 THEN A.CURRENT_SELLCOUNT END) AS CURRENT_SELLCOUNT_B,
                    SUM(CASE WHEN C.SHOPREGION >= 30 THEN A.CURRENT_TICKETCOUNT END) AS CURRENT_TICKETCOUNT_B 
                FROM 
                    HIGHWAY_STORAGE.T_STATEFEEDBACK A,
                    HIGHWAY_STORAGE.T_SERVERPART B,
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP C 
                WHERE 
                    A.SERVERPARTCODE = B.SERVERPART_CODE AND 
                    A.SHOPCODE = C.SHOPCODE AND 
                    B.SERVERPART_ID = C.SERVERPART_ID AND 
                    A.CONNECT_DATE >= TRUNC(SYSDATE) AND 
                    A.CONNECT_DATE < TRUNC(SYSDATE) + 1{whereStr} 
                GROUP BY 
                    B.SPREGIONTYPE_ID,B.SPREGIONTYPE_NAME,B.SPREGIONTYPE_INDEX,
                    B.SERVERPART_ID,B.SERVERPART_NAME,B.SERVERPART_INDEX,B.SERVERPART_CODE,
                    C.SHOPSHORTNAME,C.SHOPTRADE";
            DataTable dt = new SERVERPARTSHOP(transaction).ExecuteDataTable(sql);
            // When the query returns nothing, a new empty list is returned below rather than null.
            if (dt.Rows.Count > 0)
            {
                List<NestingModel<DailyRevenueModel>> DailyRevenueReport = new List<NestingModel<DailyRevenueModel>>();
                // ToTable(true, ...) builds the distinct region types. Null region types are left
                // out here and handled after the loop, and the groups are ordered by index, then
                // id.
                foreach (DataRow drSpregionType in dt.DefaultView.ToTable(true, new string[] { "SPREGIONTYPE_ID", "SPREGIONTYPE_NAME", "SPREGIONTYPE_INDEX" }).Select("SPREGIONTYPE_ID is not null", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID"))
                {
                    // A region type node starts with only its id and name. Its totals come from
                    // all of the region's rows, and its children are service area nodes.
                    NestingModel<DailyRevenueModel> nestingModelSpregionType = new NestingModel<DailyRevenueModel>() { node = new DailyRevenueModel() { SpregionType_Id = drSpregionType[0].TryParseToInt(0), SpregionType_Name = drSpregionType[1].ToString() }, children = new List<NestingModel<DailyRevenueModel>>() };
                    whereStr = "SPREGIONTYPE_ID = " + drSpregionType[0]?.ToString();
                    // The filter always matches at least one row because the id came from dt
                    // itself, so CopyToDataTable, which throws on an empty set, never gets an
                    // empty one here.
                    DataTable dtSpregionType = dt.Select(whereStr).CopyToDataTable();
                    //绑定营收数据
                    BindDailyRevenue(dtSpregionType, nestingModelSpregionType.node);
                    //数据处理
                    BindServerpartRevenue(nestingModelSpregionType.children, dtSpregionType);

                    DailyRevenueReport.Add(nestingModelSpregionType);
                }
                //未绑定商圈番号的商管机构
                whereStr = "SPREGIONTYPE_ID is null";
                // Service areas with no region type are added directly to the top level after all
                // region type nodes, so the list mixes region nodes and service area nodes.
                if (dt.Select(whereStr).Length > 0)
                {
                    BindServerpartRevenue(DailyRevenueReport, dt.Select(whereStr).CopyToDataTable());
                }
                return DailyRevenueReport;
            }
            return new List<NestingModel<DailyRevenueModel>>();
        }
        /// <summary>
        /// 绑定商管机构数据
        /// </summary>
        /// <param name="DailyRevenueReport"></param>
        /// <param name="dtDailyRevenue"></param>
        public static void BindServerpartRevenue(List<NestingModel<DailyRevenueModel>> DailyRevenueReport, DataTable dtDailyRevenue)
        {
            // Distinct service areas are ordered by index, then code. Each becomes a node whose
            // totals cover all of its rows and whose children are one leaf per row.
            foreach (DataRow drServerpart in dtDailyRevenue.DefaultView.ToTable(true, new string[] { "SERVERPART_ID", "SERVERPART_NAME", "SERVERPART_INDEX", "SERVERPART_CODE" }).Select("", "SERVERPART_INDEX,SERVERPART_CODE"))
            {
                NestingModel<DailyRevenueModel> nestingModelServerpart = new NestingModel<DailyRevenueModel>() { node = new DailyRevenueModel() { ServerPart_Id = drServerpart[0].TryParseToInt(0), ServerPart_Name = drServerpart[1].ToString() }, children = new List<NestingModel<DailyRevenueModel>>() };
                // Built as a DataTable.Select filter on the numeric id; the same filter selects
                // the rows for the totals and for the leaves.
                string whereStr = "SERVERPART_ID = " + drServerpart[0]?.ToString();
                //绑定商管机构数据
                BindDailyRevenue(dtDailyRevenue.Select(whereStr).CopyToDataTable(), nestingModelServerpart.node);
                // Each row here is one shop group from the GROUP BY, so a leaf may stand for
                // several shops. Its ServerPartShop_Id is then the comma-joined list from
                // WM_CONCAT, and leaves are ordered by short name.
                foreach (DataRow drServerpartShop in dtDailyRevenue.Select(whereStr, "SHOPSHORTNAME"))
                {
                    NestingModel<DailyRevenueModel> nestingModelServerpartShop = new NestingModel<DailyRevenueModel>() { node = new DailyRevenueModel() { ServerPart_Id = drServerpart[0].TryParseToInt(0), ServerPart_Name = drServerpart[1].ToString(), ServerPartShop_Id = drServerpartShop["SERVERPARTSHOP_ID"].ToString(), ServerPartShop_Name = drServerpartShop["SHOPSHORTNAME"].ToString() } };
                    //绑定商户档数据
                    BindDailyRevenue(drServerpartShop, nestingModelServerpartShop.node);
                    // The DataRow overload of BindDailyRevenue sets TradeDate only on
                    // TotalRevenue. The latest in-store and non-in-store connect dates are
                    // therefore filled in here, and a null column gives an empty string.
                    nestingModelServerpartShop.node.RevenueA.TradeDate = drServerpartShop["CONNECT_DATE_A"].ToString();
                    nestingModelServerpartShop.node.RevenueB.TradeDate = drServerpartShop["CONNECT_DATE_B"].ToString();
                    nestingModelServerpart.children.Add(nestingModelServerpartShop);
                }
                DailyRevenueReport.Add(nestingModelServerpart);
            }
        }
        /// <summary>
        /// 绑定营收数据
        /// </summary>
        /// <param name="dtDailyRevenue">营收数据集</param>
        /// <param name="dailyRevenueModel"></param>
        public static void BindDailyRevenue(DataTable dtDailyRevenue, DailyRevenueModel dailyRevenueModel)
        {
            //总营收
            dailyRevenueModel.TotalRevenue = new RevenueTrendChartModel()
            {
                TotalAmount = dtDailyRevenue.Compute("sum(CURRENT_SELLAMOUNT)", "").TryParseToDecimal(0)
                ,
                TicketCount = dtDailyRevenue.Compute("sum(CURRENT_SELLCOUNT)", "").TryParseToDecimal(0)
                ,
                TotalCount = dtDailyRevenue.Compute("sum(CURRENT_TICKETCOUNT)", "").TryParseToDecimal(0)
                ,
                TradeDate = dtDailyRevenue.Compute("max(CONNECT_DATE)", "").ToString()

            };
            // TotalAmount sums CURRENT_SELLAMOUNT, TicketCount sums CURRENT_SELLCOUNT and
            // TotalCount sums CURRENT_TICKETCOUNT, each via DataTable.Compute over all rows.
            // TradeDate is the latest CONNECT_DATE as text.
            if (dailyRevenueModel.TotalRevenue.TicketCount != 0)
            {
                // The zero check is needed because decimal division by zero throws
                // DivideByZeroException; without it the average keeps its default. Example: 1000
                // over 3 gives 333.33, and Math.Round uses banker's rounding by default, so 2.345
                // becomes 2.34.
                dailyRevenueModel.TotalRevenue.AvgTicketAmount = Math.Round(dailyRevenueModel.TotalRevenue.TotalAmount / dailyRevenueModel.TotalRevenue.TicketCount, 2);
            }
            //入店营收
            dailyRevenueModel.RevenueA = new RevenueTrendChartModel()
            {
                TotalAmount = dtDailyRevenue.Compute("sum(CURRENT_SELLAMOUNT_A)", "").TryParseToDecimal(0)
                ,
                TicketCount = dtDailyRevenue.Compute("sum(CURRENT_SELLCOUNT_A)", "").TryParseToDecimal(0)
                ,
                TotalCount = dtDailyRevenue.Compute("sum(CURRENT_TICKETCOUNT_A)", "").TryParseToDecimal(0)
            };
            // The same sums over the _A columns give the in-store figures. No TradeDate is set on
            // RevenueA or RevenueB in this overload.
            if (dailyRevenueModel.RevenueA.TicketCount != 0)
            {
                dailyRevenueModel.RevenueA.AvgTicketAmount = Math.Round(dailyRevenueModel.RevenueA.TotalAmount / dailyRevenueModel.RevenueA.TicketCount, 2);
            }
            //未入店营收
            dailyRevenueModel.RevenueB = new RevenueTrendChartModel()
            {
                TotalAmount = dtDailyRevenue.Compute("sum(CURRENT_SELLAMOUNT_B)", "").TryParseToDecimal(0)
                ,
                TicketCount = dtDailyRevenue.Compute("sum(CURRENT_SELLCOUNT_B)", "").TryParseToDecimal(0)
                ,
                TotalCount = dtDailyRevenue.Compute("sum(CURRENT_TICKETCOUNT_B)", "").TryParseToDecimal(0)

            };
            // The _B columns give the non-in-store figures, with the same zero guard on the
            // average.
            if (dailyRevenueModel.RevenueB.TicketCount != 0)
            {
                dailyRevenueModel.RevenueB.AvgTicketAmount = Math.Round(dailyRevenueModel.RevenueB.TotalAmount / dailyRevenueModel.RevenueB.TicketCount, 2);
            }
        }
        /// <summary>
        /// 绑定营收数据
        /// </summary>
        /// <param name="drDailyRevenue">营收数据集</param>
        /// <param name="dailyRevenueModel"></param>
        public static void BindDailyRevenue(DataRow drDailyRevenue, DailyRevenueModel dailyRevenueModel)
        {
            //总营收
            dailyRevenueModel.TotalRevenue = new RevenueTrendChartModel()
            {
                TotalAmount = drDailyRevenue["CURRENT_SELLAMOUNT"].TryParseToDecimal(0)
                ,
                TicketCount = drDailyRevenue["CURRENT_SELLCOUNT"].TryParseToDecimal(0)
                ,
                TotalCount = drDailyRevenue["CURRENT_TICKETCOUNT"].TryParseToDecimal(0)
                ,
                TradeDate = drDailyRevenue["CONNECT_DATE"].ToString()

            };
            // Reads one grouped row directly instead of summing a table. The column mapping and
            // averaging match the DataTable overload; for example, amount 90 over sell count 4
            // gives 22.5.
            if (dailyRevenueModel.TotalRevenue.TicketCount != 0)
            {
                dailyRevenueModel.TotalRevenue.AvgTicketAmount = Math.Round(dailyRevenueModel.TotalRevenue.TotalAmount / dailyRevenueModel.TotalRevenue.TicketCount, 2);
            }
            //入店营收
            dailyRevenueModel.RevenueA = new RevenueTrendChartModel()
            {
                TotalAmount = drDailyRevenue["CURRENT_SELLAMOUNT_A"].TryParseToDecimal(0)
                ,
                TicketCount = drDailyRevenue["CURRENT_SELLCOUNT_A"].TryParseToDecimal(0)
                ,
                TotalCount = drDailyRevenue["CURRENT_TICKETCOUNT_A"].TryParseToDecimal(0)
            };
            // RevenueA reads the _A columns. A SQL SUM over a group with no matching shops gives
            // null, which reaches TryParseToDecimal with 0 as the fallback argument.
            if (dailyRevenueModel.RevenueA.TicketCount != 0)
            {
                dailyRevenueModel.RevenueA.AvgTicketAmount = Math.Round(dailyRevenueModel.RevenueA.TotalAmount / dailyRevenueModel.RevenueA.TicketCount, 2);
            }
            //未入店营收
            dailyRevenueModel.RevenueB = new RevenueTrendChartModel()
            {
                TotalAmount = drDailyRevenue["CURRENT_SELLAMOUNT_B"].TryParseToDecimal(0)
                ,
                TicketCount = drDailyRevenue["CURRENT_SELLCOUNT_B"].TryParseToDecimal(0)
                ,
                TotalCount = drDailyRevenue["CURRENT_TICKETCOUNT_B"].TryParseToDecimal(0)

            };
            // RevenueB reads the _B columns and leaves TradeDate unset; BindServerpartRevenue
            // fills it afterward.
            if (dailyRevenueModel.RevenueB.TicketCount != 0)
            {
                dailyRevenueModel.RevenueB.AvgTicketAmount = Math.Round(dailyRevenueModel.RevenueB.TotalAmount / dailyRevenueModel.RevenueB.TicketCount, 2);
            }
        }
    }
}
