/*
 * Reads, filters and writes service-area rows through the storage business class for the
 * SERVERPART table, and turns them into SERVERPARTModel objects, flat lists and trees for
 * selection controls. The list and tree methods build a WHERE clause from caller strings. Numeric
 * lists are checked by ToNumberList, and code lists have their single quotes doubled. Each method
 * then loads a DataTable and filters, sorts or pages it in memory. GetServerpartTree can add shop
 * counts or contract tallies and passes the grouping to the two GetServerpartList overloads.
 * SynchroSERVERPART saves the area, then its region link, its RtServerPart and each
 * ServerPartInfo, in that order, and SolidServerpartWeather upserts today's and tomorrow's weather
 * per area.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.CoreFrameWork.Dictionary;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// The class has no fields, so every method is static and stateless. Each method takes the
    /// caller's Transaction and passes it to every business object it creates, so all reads and
    /// writes in one call go through that transaction.
    /// </summary>
    public class ServerpartHelper
    {
        /// <summary>
        /// Checks a comma-separated list of whole numbers and rebuilds it in invariant-culture form
        /// so it can go unquoted inside an SQL IN (...) clause. Blank items are dropped, and any
        /// item that is not a whole number within long range throws ArgumentException before any
        /// query runs. Example: " 3, -7,,12 " becomes "3,-7,12", while "3,a" throws.
        /// </summary>
        private static string ToNumberList(string values)
        {
            // Null, empty or whitespace-only input is returned unchanged rather than turned into
            // an empty list, so callers still test the result before adding a clause.
            if (string.IsNullOrWhiteSpace(values))
            {
                return values;
            }
            List<string> items = new List<string>();
            foreach (string item in values.Split(','))
            {
                string value = item.Trim();
                // Items are trimmed before this test, so doubled or trailing commas such as
                // "1,,2," yield "1,2".
                if (value == "")
                {
                    continue;
                }
                long number;
                // AllowLeadingSign accepts an optional + or - but rejects decimals, thousands
                // separators and spaces inside the number. Surrounding spaces were already trimmed
                // above.
                if (!long.TryParse(value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out number))
                {
                    throw new ArgumentException("Invalid numeric list value: " + value);
                }
                // The parsed number is written back instead of the raw text, so "+05" becomes "5"
                // and only digits and a minus sign reach the SQL.
                items.Add(number.ToString(CultureInfo.InvariantCulture));
            }
            // Input made only of commas and spaces, such as ", ,", produces an empty string here.
            return string.Join(",", items);
        }
        /// <summary>
        /// Convenience overload for callers that only need the rows. The total-count output of the
        /// main overload is discarded.
        /// </summary>
        public static List<SERVERPARTModel> GetSERVERPARTList(Transaction transaction, SearchModel<SERVERPARTModel> searchModel)
        {
            int totalCount = 0;
            return GetSERVERPARTList(transaction, ref totalCount, searchModel);
        }
        /// <summary>
        /// 获取SERVERPART列表
        /// </summary>
        /// <param name="transaction">数据库连接</param>
        /// <param name="TotalCount">总条数</param>
        /// <param name="searchModel">查询条件</param>
        /// <returns>返回数据列表</returns>
        public static List<SERVERPARTModel> GetSERVERPARTList(Transaction transaction, ref int TotalCount, SearchModel<SERVERPARTModel> searchModel)
        {
            // The result holds only the rows of the requested page. The ref TotalCount reports how
            // many rows matched before paging.
            List<SERVERPARTModel> serverpartlList = new List<SERVERPARTModel>();
            string whereSql = "", whereStr = "";
            // Without a SearchParameter no SQL filter is built and the whole table is loaded.
            // Keyword filtering, sorting and paging below still apply.
            if (searchModel.SearchParameter != null)
            {
                //拼接查询条件
                whereSql = OperationDataHelper<SERVERPARTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SERVERPART_IDS", "SERVERPART_CODES" });
                // The array passed to GetWhereSQL names the two list fields SERVERPART_IDS and
                // SERVERPART_CODES, which are added below as IN clauses. The WHERE prefix is added
                // only when GetWhereSQL produced a condition.
                if (whereSql != "")
                {
                    whereSql = "WHERE " + whereSql;
                }

                // Each extra clause opens with WHERE when nothing precedes it and with AND
                // otherwise. The IDs go through ToNumberList, which throws on any non-numeric
                // item. Example: SERVERPART_IDS "12, 15" with no other condition gives WHERE
                // SERVERPART_ID IN (12,15).
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    whereSql = whereSql + (whereSql == "" ? "WHERE " : " AND ") + "SERVERPART_ID IN (" + ToNumberList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                // Each code is quoted on its own. Single quotes are doubled first, then each comma
                // becomes ',' so "A01,B02" gives SERVERPART_CODE IN ('A01','B02'). Spaces next to
                // the commas stay part of the codes.
                if (searchModel.SearchParameter.SERVERPART_CODES.TryParseToString() != "")
                {
                    whereSql = whereSql + (whereSql == "" ? "WHERE " : " AND ") + "SERVERPART_CODE IN ('" + searchModel.SearchParameter.SERVERPART_CODES.Replace("'", "''").Replace(",", "','") + "')";
                }
            }

            // Loads every row that matches the SQL filter. Everything after this acts on the
            // in-memory table.
            DataTable serverpartDataTable = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction).FillDataTable(whereSql, null, 0, 0);
            // keyWord.Key is a comma-separated list of column names. Each column is matched with
            // LIKE against the same Value and the terms are joined with or. For Key
            // "SERVERPART_NAME,SERVERPART_CODE" and Value "A", the filter is SERVERPART_NAME like
            // '%A%' or SERVERPART_CODE like '%A%'. A null Value leaves the pattern '%%'.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    whereStr = whereStr + (whereStr == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }

            if (whereStr != "")
            {
                // RowFilter uses the DataColumn expression syntax rather than database SQL. Every
                // column named in Key must exist in the loaded table, or setting the filter
                // throws.
                serverpartDataTable.DefaultView.RowFilter = whereStr;
            }
            // SortStr is used as a DataView sort expression. ToTable then copies the filtered and
            // sorted view into a new table, so paging sees the rows in that order.
            serverpartDataTable.DefaultView.Sort = searchModel.SortStr;
            serverpartDataTable = serverpartDataTable.DefaultView.ToTable();

            // Counted after keyword filtering but before paging, so TotalCount reports every match
            // and not just the page size.
            TotalCount = serverpartDataTable.Rows.Count;
            // Paging is done by CommonHelper using PageSize and PageIndex. Only the rows of that
            // page are turned into models below.
            serverpartDataTable = CommonHelper.GetDataTableWithPageSize(serverpartDataTable, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in serverpartDataTable.Rows)
            {
                SERVERPARTModel serverpartModel = new SERVERPARTModel();
                BindDataRowToModel(dr, serverpartModel);
                serverpartlList.Add(serverpartModel);
            }
            return serverpartlList;
        }
        /// <summary>
        /// 数据绑定
        /// </summary>
        /// <param name="drSERVERPART"></param>
        /// <param name="serverpartModel"></param>
        public static void BindDataRowToModel(DataRow drSERVERPART, SERVERPARTModel serverpartModel)
        {
            // The row must contain every column read in this method, because the DataRow indexer
            // throws ArgumentException for an unknown column name. Each numeric or date column is
            // parsed only when its text is non-empty, so a DBNull value leaves that model property
            // unset. String columns are copied directly, and DBNull becomes an empty string.
            if (drSERVERPART["SERVERPART_ID"].ToString() != "")
            {
                serverpartModel.SERVERPART_ID = drSERVERPART["SERVERPART_ID"].TryParseToInt();
            }
            serverpartModel.SERVERPART_NAME = drSERVERPART["SERVERPART_NAME"].ToString();
            serverpartModel.SERVERPART_ADDRESS = drSERVERPART["SERVERPART_ADDRESS"].ToString();
            if (drSERVERPART["SERVERPART_INDEX"].ToString() != "")
            {
                serverpartModel.SERVERPART_INDEX = drSERVERPART["SERVERPART_INDEX"].TryParseToInt();
            }
            serverpartModel.EXPRESSWAY_NAME = drSERVERPART["EXPRESSWAY_NAME"].ToString();
            if (drSERVERPART["SELLERCOUNT"].ToString() != "")
            {
                // SELLERCOUNT is parsed as a long, while the ID and code columns around it are
                // parsed as int.
                serverpartModel.SELLERCOUNT = drSERVERPART["SELLERCOUNT"].TryParseToLong();
            }
            if (drSERVERPART["SERVERPART_AREA"].ToString() != "")
            {
                serverpartModel.SERVERPART_AREA = drSERVERPART["SERVERPART_AREA"].TryParseToDouble();
            }
            if (drSERVERPART["SERVERPART_X"].ToString() != "")
            {
                serverpartModel.SERVERPART_X = drSERVERPART["SERVERPART_X"].TryParseToDecimal();
            }
            if (drSERVERPART["SERVERPART_Y"].ToString() != "")
            {
                serverpartModel.SERVERPART_Y = drSERVERPART["SERVERPART_Y"].TryParseToDecimal();
            }
            serverpartModel.SERVERPART_TEL = drSERVERPART["SERVERPART_TEL"].ToString();
            serverpartModel.SERVERPART_INFO = drSERVERPART["SERVERPART_INFO"].ToString();
            if (drSERVERPART["PROVINCE_CODE"].ToString() != "")
            {
                serverpartModel.PROVINCE_CODE = drSERVERPART["PROVINCE_CODE"].TryParseToInt();
            }
            if (drSERVERPART["CITY_CODE"].ToString() != "")
            {
                serverpartModel.CITY_CODE = drSERVERPART["CITY_CODE"].TryParseToInt();
            }
            if (drSERVERPART["COUNTY_CODE"].ToString() != "")
            {
                serverpartModel.COUNTY_CODE = drSERVERPART["COUNTY_CODE"].TryParseToInt();
            }
            serverpartModel.SERVERPART_CODE = drSERVERPART["SERVERPART_CODE"].ToString();
            if (drSERVERPART["FIELDENUM_ID"].ToString() != "")
            {
                serverpartModel.FIELDENUM_ID = drSERVERPART["FIELDENUM_ID"].TryParseToInt();
            }
            serverpartModel.SERVERPART_IPADDRESS = drSERVERPART["SERVERPART_IPADDRESS"].ToString();
            if (drSERVERPART["SERVERPART_TYPE"].ToString() != "")
            {
                serverpartModel.SERVERPART_TYPE = drSERVERPART["SERVERPART_TYPE"].TryParseToInt();
            }
            if (drSERVERPART["DAYINCAR"].ToString() != "")
            {
                serverpartModel.DAYINCAR = drSERVERPART["DAYINCAR"].TryParseToDouble();
            }
            // HKBL is copied as plain text with no parsing.
            serverpartModel.HKBL = drSERVERPART["HKBL"].ToString();
            if (drSERVERPART["STARTDATE"].ToString() != "")
            {
                serverpartModel.STARTDATE = drSERVERPART["STARTDATE"].TryParseToDateTime();
            }
            serverpartModel.OWNEDCOMPANY = drSERVERPART["OWNEDCOMPANY"].ToString();
            if (drSERVERPART["FLOORAREA"].ToString() != "")
            {
                serverpartModel.FLOORAREA = drSERVERPART["FLOORAREA"].TryParseToDouble();
            }
            if (drSERVERPART["BUSINESSAREA"].ToString() != "")
            {
                serverpartModel.BUSINESSAREA = drSERVERPART["BUSINESSAREA"].TryParseToDouble();
            }
            if (drSERVERPART["SHAREAREA"].ToString() != "")
            {
                serverpartModel.SHAREAREA = drSERVERPART["SHAREAREA"].TryParseToDouble();
            }
            if (drSERVERPART["TOTALPARKING"].ToString() != "")
            {
                serverpartModel.TOTALPARKING = drSERVERPART["TOTALPARKING"].TryParseToInt();
            }
            serverpartModel.MANAGERCOMPANY = drSERVERPART["MANAGERCOMPANY"].ToString();
            serverpartModel.SHORTNAME = drSERVERPART["SHORTNAME"].ToString();
            if (drSERVERPART["REGIONTYPE_ID"].ToString() != "")
            {
                serverpartModel.REGIONTYPE_ID = drSERVERPART["REGIONTYPE_ID"].TryParseToInt();
            }
            if (drSERVERPART["STATISTIC_TYPE"].ToString() != "")
            {
                // STATISTIC_TYPE is parsed to a short. The similarly named STATISTICS_TYPE below
                // is kept as a string. The list methods filter on both columns separately.
                serverpartModel.STATISTIC_TYPE = drSERVERPART["STATISTIC_TYPE"].TryParseToShort();
            }
            serverpartModel.PROVINCE_NAME = drSERVERPART["PROVINCE_NAME"].ToString();
            if (drSERVERPART["SPREGIONTYPE_ID"].ToString() != "")
            {
                serverpartModel.SPREGIONTYPE_ID = drSERVERPART["SPREGIONTYPE_ID"].TryParseToInt();
            }
            serverpartModel.SPREGIONTYPE_NAME = drSERVERPART["SPREGIONTYPE_NAME"].ToString();
            if (drSERVERPART["SPREGIONTYPE_INDEX"].ToString() != "")
            {
                serverpartModel.SPREGIONTYPE_INDEX = drSERVERPART["SPREGIONTYPE_INDEX"].TryParseToInt();
            }
            serverpartModel.REGIONTYPE_NAME = drSERVERPART["REGIONTYPE_NAME"].ToString();
            // STATISTICS_TYPE is the column that the ServerpartType and ServerpartSiteType
            // arguments of the list and tree methods are matched against.
            serverpartModel.STATISTICS_TYPE = drSERVERPART["STATISTICS_TYPE"].ToString();
            if (drSERVERPART["STAFF_ID"].ToString() != "")
            {
                serverpartModel.STAFF_ID = drSERVERPART["STAFF_ID"].TryParseToInt();
            }
            serverpartModel.STAFF_NAME = drSERVERPART["STAFF_NAME"].ToString();
            if (drSERVERPART["OPERATE_DATE"].ToString() != "")
            {
                serverpartModel.OPERATE_DATE = drSERVERPART["OPERATE_DATE"].TryParseToDateTime();
            }
            serverpartModel.SERVERPART_DESC = drSERVERPART["SERVERPART_DESC"].ToString();
            if (drSERVERPART["OWNERUNIT_ID"].ToString() != "")
            {
                serverpartModel.OWNERUNIT_ID = drSERVERPART["OWNERUNIT_ID"].TryParseToInt();
            }
            serverpartModel.OWNERUNIT_NAME = drSERVERPART["OWNERUNIT_NAME"].ToString();
        }
        /// <summary>
        /// 删除服务区
        /// </summary>
        /// <param name="transaction">数据库连接</param>
        /// <param name="SERVERPARTId">服务区Id</param>
        /// <returns>返回操作结果</returns>
        public static bool DeleteSERVERPART(Transaction transaction, int? SERVERPARTId)
        {
            // Returns true on every path that does not throw. A null ID, or an ID with no stored
            // row, counts as nothing to delete.
            bool isSuccess = true;
            if (SERVERPARTId != null)
            {
                var serverPart = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction);
                serverPart.SERVERPART_ID = SERVERPARTId;
                // Select loads the row for the ID assigned above, and Delete runs only when that
                // lookup found one.
                if (serverPart.Select())
                {
                    serverPart.Delete();
                }
            }
            return isSuccess;
        }
        /// <summary>
        /// 获取嵌套树形结构数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartCodes"></param>
        /// <param name="ProvinceCode"></param>
        /// <param name="ServerpartType"></param>
        /// <param name="StatisticsType"></param>
        /// <param name="SearchKey"></param>
        /// <returns></returns>
        public static List<NestingModel<CommonTypeModel>> GetNestingServerpartTree(Transaction transaction, string ServerpartCodes, string ProvinceCode, string ServerpartType, string StatisticsType, string SearchKey)
        {
            // Each entry wraps one service-area node. The list is flat and no children are filled.
            List<NestingModel<CommonTypeModel>> serverpartTreeList = new List<NestingModel<CommonTypeModel>>();
            string whereStr = "", whereSql = "";
            // Both type lists are inserted unquoted into IN clauses, so they are checked here. A
            // non-numeric item throws ArgumentException before any query.
            ServerpartType = ToNumberList(ServerpartType);
            StatisticsType = ToNumberList(StatisticsType);
            // Codes are quoted one by one as in GetSERVERPARTList, so "A01,B02" gives
            // SERVERPART_CODE IN ('A01','B02').
            if (!string.IsNullOrWhiteSpace(ServerpartCodes))
            {
                whereStr = whereStr + (whereStr == "" ? "WHERE " : " AND ") + "SERVERPART_CODE IN ('" + ServerpartCodes.Replace("'", "''").Replace(",", "','") + "')";
            }
            // ProvinceCode is looked up as a value in the DIVISION_CODE dictionary. The filter
            // compares PROVINCE_CODE with that entry's KeyID rather than with the code itself.
            if (!string.IsNullOrWhiteSpace(ProvinceCode))
            {
                SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum divisioncodeFieldEnum = DictionaryHelper.GetFieldEnum("DIVISION_CODE", ProvinceCode, transaction);
                whereStr = whereStr + (whereStr == "" ? "WHERE " : " AND ") + "PROVINCE_CODE = " + divisioncodeFieldEnum.KeyID;
            }
            // ServerpartType filters the STATISTICS_TYPE column and StatisticsType filters the
            // STATISTIC_TYPE column.
            if (!string.IsNullOrWhiteSpace(ServerpartType))
            {
                whereStr = whereStr + (whereStr == "" ? "WHERE " : " AND ") + "STATISTICS_TYPE IN (" + ServerpartType + ")";
            }
            if (!string.IsNullOrWhiteSpace(StatisticsType))
            {
                whereStr = whereStr + (whereStr == "" ? "WHERE " : " AND ") + "STATISTIC_TYPE IN (" + StatisticsType + ")";
            }
            // The search key is kept out of the SQL clause and applied afterwards as a
            // DataTable.Select filter that matches either the name or the code. With no key,
            // whereSql stays empty and Select returns every loaded row.
            if (!string.IsNullOrWhiteSpace(SearchKey))
            {
                string searchKeyStr = SearchKey.Replace("'", "''");
                whereSql = "SERVERPART_NAME like '%" + searchKeyStr + "%' or SERVERPART_CODE like '%" + searchKeyStr + "%'";
            }
            DataTable dtServerpart = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction).FillDataTable(whereStr, null, 0, 0);
            // Matching rows are taken in SERVERPART_INDEX order, then by SERVERPART_CODE.
            foreach (var serverpartDR in dtServerpart.Select(whereSql, "SERVERPART_INDEX,SERVERPART_CODE"))
            {
                NestingModel<CommonTypeModel> serverpartTypeM = new NestingModel<CommonTypeModel>();
                CommonTypeModel serverpartTypeModel = new CommonTypeModel
                {
                    label = serverpartDR["SERVERPART_NAME"].ToString(),
                    value = serverpartDR["SERVERPART_ID"].TryParseToInt(),
                    type = 1
                };
                // Node keys have the form type-value, so area 42 gets key "1-42". Type 1 is used
                // for area nodes here and in GetServerpartTree, where region nodes use type 0.
                serverpartTypeModel.key = $"{serverpartTypeModel.type}-{serverpartTypeModel.value}";

                serverpartTypeM.node = serverpartTypeModel;
                serverpartTreeList.Add(serverpartTypeM);
            }

            return serverpartTreeList;
        }
        /// <summary>
        /// 获取服务区下拉列表（按条件）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartCodes"></param>
        /// <param name="ProvinceCode"></param>
        /// <param name="ServerpartType"></param>
        /// <param name="StatisticsType"></param>
        /// <returns></returns>
        public static List<CommonModel> GetServerpartDDL(Transaction transaction, string ServerpartCodes, string ProvinceCode, string ServerpartType, string StatisticsType)
        {
            List<CommonModel> serverpartTreeList = new List<CommonModel>();
            string whereStr = "";
            // Builds the same SQL filter as GetNestingServerpartTree but has no keyword step. It
            // returns every matching area as a plain label/value pair.
            ServerpartType = ToNumberList(ServerpartType);
            StatisticsType = ToNumberList(StatisticsType);
            // Single quotes in the codes are doubled and commas become ',' so each code is quoted
            // separately.
            if (!string.IsNullOrWhiteSpace(ServerpartCodes))
            {
                whereStr = whereStr + (whereStr == "" ? "WHERE " : " AND ") + "SERVERPART_CODE IN ('" + ServerpartCodes.Replace("'", "''").Replace(",", "','") + "')";
            }
            // The province filter uses the KeyID of the DIVISION_CODE dictionary entry, as in the
            // nesting tree.
            if (!string.IsNullOrWhiteSpace(ProvinceCode))
            {
                SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum divisioncodeFieldEnum = DictionaryHelper.GetFieldEnum("DIVISION_CODE", ProvinceCode, transaction);
                whereStr = whereStr + (whereStr == "" ? "WHERE " : " AND ") + "PROVINCE_CODE = " + divisioncodeFieldEnum.KeyID;
            }
            if (!string.IsNullOrWhiteSpace(ServerpartType))
            {
                whereStr = whereStr + (whereStr == "" ? "WHERE " : " AND ") + "STATISTICS_TYPE IN (" + ServerpartType + ")";
            }
            if (!string.IsNullOrWhiteSpace(StatisticsType))
            {
                whereStr = whereStr + (whereStr == "" ? "WHERE " : " AND ") + "STATISTIC_TYPE IN (" + StatisticsType + ")";
            }
            DataTable dtServerpart = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction).FillDataTable(whereStr, null, 0, 0);
            // Sorted by SERVERPART_INDEX then SERVERPART_CODE. The value carries the area ID as
            // text rather than as an int.
            foreach (var serverpartDR in dtServerpart.Select("", "SERVERPART_INDEX,SERVERPART_CODE"))
            {
                CommonModel serverpartTypeModel = new CommonModel
                {
                    label = serverpartDR["SERVERPART_NAME"].ToString(),
                    value = serverpartDR["SERVERPART_ID"].ToString()
                };
                serverpartTreeList.Add(serverpartTypeModel);
            }
            return serverpartTreeList;
        }
        /// <summary>
        /// 获取服务区树形结构数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode"></param>
        /// <param name="SPRegionType_ID"></param>
        /// <param name="ServerpartSiteType"></param>
        /// <param name="StatisticsType"></param>
        /// <param name="ServerpartIds"></param>
        /// <returns></returns>
        public static List<CommonTypeTreeModel> GetServerpartTree(Transaction transaction, int? ProvinceCode, int? SPRegionType_ID, string ServerpartSiteType, string StatisticsType, string ServerpartIds, string ServerpartCodes, bool ShowSPRegion, bool ShowRoyalty, bool ShowCompactCount)
        {
            // The result is either flat area nodes or, with ShowSPRegion, region nodes with their
            // areas as children followed by areas that have no region. Each node's desc can carry
            // a shop count or a contract tally.
            List<CommonTypeTreeModel> serverpartTreeList = new List<CommonTypeTreeModel>();
            // All three lists go unquoted into IN clauses, so they are checked first.
            // ServerpartSiteType is always placed in the leading STATISTICS_TYPE clause below.
            ServerpartSiteType = ToNumberList(ServerpartSiteType);
            StatisticsType = ToNumberList(StatisticsType);
            ServerpartIds = ToNumberList(ServerpartIds);
            // With ShowRoyalty the query joins two tables aliased A and B, so every column in the
            // WHERE clause gets the A. prefix to stay unambiguous. The single-table FillDataTable
            // path needs no prefix.
            string tableFilter = ShowRoyalty ? "A." : "";
            // The clause always opens with the STATISTICS_TYPE condition, so every later condition
            // is appended with AND. Example: ServerpartSiteType "1,2" and StatisticsType "3"
            // without ShowRoyalty give WHERE STATISTICS_TYPE IN (1,2) AND STATISTIC_TYPE IN (3).
            string whereStr = $"WHERE {tableFilter}STATISTICS_TYPE IN ({ServerpartSiteType})";
            if (!string.IsNullOrWhiteSpace(StatisticsType))
            {
                whereStr = whereStr + $" AND {tableFilter}STATISTIC_TYPE IN ({StatisticsType})";
            }
            // The region filter takes the value of the non-null ID, so only that single region
            // matches.
            if (SPRegionType_ID != null)
            {
                whereStr = whereStr + $" AND {tableFilter}SPREGIONTYPE_ID IN ({(int)SPRegionType_ID})";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                whereStr = whereStr + $" AND {tableFilter}SERVERPART_ID IN ({ServerpartIds})";
            }
            // Area codes take precedence over ProvinceCode. When codes are given, the province
            // condition is not added at all.
            if (!string.IsNullOrWhiteSpace(ServerpartCodes))
            {
                whereStr = whereStr + $" AND {tableFilter}SERVERPART_CODE IN ('" + ServerpartCodes.Replace("'", "''").Replace(",", "','") + "')";
            }
            else if (ProvinceCode != null)
            {
                // The province is looked up in the DIVISION_CODE dictionary and matched by the
                // entry's KeyID.
                SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum divisioncodeFieldEnum = DictionaryHelper.GetFieldEnum("DIVISION_CODE", ProvinceCode.ToString(), transaction);
                whereStr = whereStr + $" AND {tableFilter}PROVINCE_CODE = " + divisioncodeFieldEnum.KeyID;
            }
            DataTable dtServerpart;
            DataTable dtCompact = null;
            // With ShowRoyalty, areas are joined to their shops and only shops with a non-null
            // ROYALTYRATE are kept. Each area row gains SHOP_COUNT, the number of distinct shop
            // short names. The comma join is an inner join, so areas without such a shop drop out.
            if (ShowRoyalty)
            {
                // whereStr is spliced in ahead of the join conditions. This works only because it
                // always begins with WHERE, which lets the join conditions follow with AND.
                string sqlStr = $@"SELECT 
                        A.SERVERPART_ID,A.SERVERPART_NAME,A.SERVERPART_INDEX,A.SERVERPART_CODE,A.PROVINCE_CODE,
                        A.SERVERPART_TYPE,A.STATISTIC_TYPE,A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,A.SPREGIONTYPE_INDEX,
                        COUNT(DISTINCT B.SHOPSHORTNAME) AS SHOP_COUNT 
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPART A,
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                    {whereStr} AND A.SERVERPART_ID = B.SERVERPART_ID AND B.ROYALTYRATE IS NOT NULL 
                    GROUP BY 
                        A.SERVERPART_ID,A.SERVERPART_NAME,A.SERVERPART_INDEX,A.SERVERPART_CODE,A.PROVINCE_CODE,
                        A.SERVERPART_TYPE,A.STATISTIC_TYPE,A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,A.SPREGIONTYPE_INDEX";
                // Only the grouped columns plus SHOP_COUNT come back, which covers every column
                // the tree builders read.
                dtServerpart = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction).ExecuteDataTable(sqlStr, null, 0, 0);
            }
            else
            {
                // Without ShowRoyalty the full SERVERPART rows are loaded, and there is no
                // SHOP_COUNT column.
                dtServerpart = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction).FillDataTable(whereStr, null, 0, 0);
            }
            // With ShowCompactCount, contracts whose COMPACT_STATE is not 0 are loaded with the
            // region of their linked area, one row per distinct set of grouped columns. Only the
            // ServerpartIds list narrows this query; the other area filters do not.
            if (ShowCompactCount)
            {
                string sqlStrCompact = $@"SELECT D.SPREGIONTYPE_ID,C.OPERATING_SCOPE,
                        A.REGISTERCOMPACT_ID,A.SECONDPART_NAME,A.SECONDPART_MOBILE,A.SECONDPART_LINKMAN,
                        A.SECONDPART_ID,A.ATTACHMENT_STATE,A.DURATION,B.SERVERPART_ID,C.COMPACT_CHILDTYPE,
	                    A.COMPACT_NAME,C.BUSINESS_TRADE,C.BUSINESS_TYPE,C.OPERATING_AREA,C.SETTLEMENT_MODES 
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPART D,
                        CONTRACT_STORAGE.T_REGISTERCOMPACT A,
                        CONTRACT_STORAGE.T_RTREGISTERCOMPACT B,
                        CONTRACT_STORAGE.T_REGISTERCOMPACTSUB C 
                    WHERE 
                        D.SERVERPART_ID = B.SERVERPART_ID AND 
                        A.REGISTERCOMPACT_ID = B.REGISTERCOMPACT_ID AND 
                        A.REGISTERCOMPACT_ID = C.REGISTERCOMPACT_ID AND 
                        A.COMPACT_STATE <> 0{(!string.IsNullOrWhiteSpace(ServerpartIds) ? $" AND B.SERVERPART_ID IN ({ServerpartIds})" : "")} 
                    GROUP BY D.SPREGIONTYPE_ID,C.OPERATING_SCOPE,
                        A.REGISTERCOMPACT_ID,A.SECONDPART_NAME,A.SECONDPART_MOBILE,A.SECONDPART_LINKMAN,
                        A.SECONDPART_ID,A.ATTACHMENT_STATE,A.DURATION,B.SERVERPART_ID,C.COMPACT_CHILDTYPE,
	                    A.COMPACT_NAME,C.BUSINESS_TRADE,C.BUSINESS_TYPE,C.OPERATING_AREA,C.SETTLEMENT_MODES";
                // When ShowCompactCount is false, dtCompact stays null. The builders then leave
                // desc unset, unless SHOP_COUNT is present.
                dtCompact = new SuperMap.RealEstate.Contract.Storage.Business.REGISTERCOMPACT(transaction).ExecuteDataTable(sqlStrCompact, null, 0, 0);
            }
            // probCompactRule is a DataTable filter expression. It matches contract rows where any
            // listed field is null, SECONDPART_ID is -1, or ATTACHMENT_STATE is 0. Counting the
            // rows that match it against all rows for the same area or region gives desc values
            // such as "2/5".
            string probCompactRule = @"(COMPACT_CHILDTYPE is null or SECONDPART_ID = -1 or SECONDPART_ID is null or SECONDPART_MOBILE is null or SECONDPART_LINKMAN is null or COMPACT_CHILDTYPE is null or BUSINESS_TRADE is null or BUSINESS_TYPE is null or OPERATING_AREA is null or SETTLEMENT_MODES is null or OPERATING_SCOPE is null or ATTACHMENT_STATE is null or ATTACHMENT_STATE = 0)";

            // With ShowSPRegion, the region types of the province become type 0 nodes whose
            // children are their areas. SPRegionType_ID, when given, narrows this to one type.
            // Areas with no region are appended afterwards as top-level nodes.
            if (ShowSPRegion)
            {
                SERVERPARTTYPE spType = new SERVERPARTTYPE(transaction);
                // Region types are read from SERVERPARTTYPE rows whose SERVERPARTSTATICTYPE_ID is
                // 1000 and whose PROVINCE_CODE equals ProvinceCode as passed. The optional type ID
                // is appended only when it is set.
                DataTable dtServerpartType = spType.FillDataTable($"WHERE SERVERPARTSTATICTYPE_ID = 1000 AND PROVINCE_CODE = {ProvinceCode}{(SPRegionType_ID != null ? " AND SERVERPARTTYPE_ID = " + SPRegionType_ID : "")}", null, 0, 0);
                string filterStr;
                // Region nodes are added in TYPE_INDEX order, then by SERVERPARTTYPE_ID.
                foreach (var spRegionTypeDR in dtServerpartType.Select("", "TYPE_INDEX,SERVERPARTTYPE_ID"))
                {
                    CommonTypeTreeModel spRegionTreeModel = new CommonTypeTreeModel
                    {
                        label = spRegionTypeDR["TYPE_NAME"].ToString(),
                        value = spRegionTypeDR["SERVERPARTTYPE_ID"].TryParseToInt(),
                        type = 0
                    };
                    // Region keys use type 0, so region 7 gets key "0-7", distinct from area 7's
                    // key "1-7".
                    spRegionTreeModel.key = $"{spRegionTreeModel.type}-{spRegionTreeModel.value}";

                    filterStr = $"SPREGIONTYPE_ID = {spRegionTreeModel.value}";
                    // A region is added only when at least one loaded area belongs to it, so empty
                    // regions are left out of the tree.
                    if (dtServerpart.Select(filterStr).Length > 0)
                    {
                        // The children come from the ID-based overload, which filters the same
                        // area table down to this region.
                        spRegionTreeModel.children = GetServerpartList(spRegionTreeModel.value, dtServerpart, dtCompact, probCompactRule);
                        // With contract data, the region's desc is its problem contracts over all
                        // its contracts. Both counts come from the SPREGIONTYPE_ID column of the
                        // contract rows themselves.
                        if (dtCompact != null)
                        {
                            spRegionTreeModel.desc = $"{dtCompact.Select($"{filterStr} and {probCompactRule}").Length.ToString()}/{dtCompact.Select(filterStr).Length.ToString()}";
                        }
                        else
                        {
                            // Without contract data, the region's desc becomes the sum of its
                            // children's desc values, each step parsing the running text back to
                            // an int. For children with shop counts 3 and 4 it ends as "7".
                            foreach (CommonTypeModel ctModel in spRegionTreeModel.children)
                            {
                                spRegionTreeModel.desc = (spRegionTreeModel.desc.TryParseToInt() + ctModel.desc.TryParseToInt()).ToString();
                            }
                        }
                        serverpartTreeList.Add(spRegionTreeModel);
                    }
                }
                // After the region pass, the table is narrowed to rows with no region. These areas
                // are appended after every region node.
                dtServerpart.DefaultView.RowFilter = $"SPREGIONTYPE_ID is null";
                dtServerpart = dtServerpart.DefaultView.ToTable();
                GetServerpartList(serverpartTreeList, dtServerpart, dtCompact, probCompactRule);
                // The region type table is no longer needed once its rows have produced nodes.
                dtServerpartType.Clear();
                dtServerpartType.Dispose();
            }
            else
            {
                // Without region grouping, every loaded area becomes a top-level node in the sort
                // order used by the overload.
                GetServerpartList(serverpartTreeList, dtServerpart, dtCompact, probCompactRule);
            }
            // The area table is released before returning. The returned models hold only values
            // copied out of it.
            dtServerpart.Clear();
            dtServerpart.Dispose();
            return serverpartTreeList;
        }
        /// <summary>
        /// 获取服务区列表
        /// </summary>
        /// <param name="SPRegionType_ID">枚举ID</param>
        /// <param name="dtServerpart">表结构</param>
        /// <param name="dtCompact">合同表</param>
        /// <param name="probCompactRule">问题合同数量规则</param>
        /// <returns></returns>
        public static List<CommonTypeModel> GetServerpartList(int? SPRegionType_ID, DataTable dtServerpart, DataTable dtCompact, string probCompactRule)
        {
            // Builds area nodes for one region, for areas without a region, or for every row of
            // the given table. The caller gets a new list.
            List<CommonTypeModel> serverpartList = new List<CommonTypeModel>();
            string filterStr = "";
            // -1 selects areas whose region is null, and null applies no filter. Any other value
            // selects that region, so 5 gives the filter SPREGIONTYPE_ID = 5.
            if (SPRegionType_ID == -1)
            {
                filterStr = "SPREGIONTYPE_ID is null";
            }
            else if (SPRegionType_ID != null)
            {
                filterStr = "SPREGIONTYPE_ID = " + SPRegionType_ID;
            }

            string SERVERPART_ID;
            // Rows are sorted by region index and ID, then by area index and code, so areas of one
            // region stay together when no filter is applied.
            foreach (var serverpartDR in dtServerpart.Select(filterStr, "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_CODE"))
            {
                // Builds an ID filter such as "SERVERPART_ID = 42", which both contract counts
                // below reuse.
                SERVERPART_ID = "SERVERPART_ID = " + serverpartDR["SERVERPART_ID"]?.ToString();
                CommonTypeModel serverpartModel = new CommonTypeModel
                {
                    value = serverpartDR["SERVERPART_ID"].TryParseToInt(),
                    label = serverpartDR["SERVERPART_NAME"].ToString(),
                    type = 1
                };
                serverpartModel.key = $"{serverpartModel.type}-{serverpartModel.value}";
                // SHOP_COUNT exists only in the ShowRoyalty query. When it is present it takes
                // precedence over contract counts, even if contract data was also loaded.
                if (dtServerpart.Columns.Contains("SHOP_COUNT"))
                {
                    serverpartModel.desc = serverpartDR["SHOP_COUNT"].ToString();
                }
                else if (dtCompact != null)
                {
                    // desc is the number of contract rows for this area that match the problem
                    // rule over the number of all its contract rows. With 5 rows of which 2 match,
                    // it reads "2/5".
                    serverpartModel.desc = dtCompact.Select($"{SERVERPART_ID} and {probCompactRule}").Length.ToString() + "/" + dtCompact.Select($"{SERVERPART_ID}").Length.ToString();
                }
                serverpartList.Add(serverpartModel);
            }
            return serverpartList;
        }
        /// <summary>
        /// 获取服务区列表
        /// </summary>
        /// <param name="ServerpartTreeList">递归容器</param>
        /// <param name="dtServerpart">表结构</param>
        /// <param name="dtCompact">合同表</param>
        /// <param name="probCompactRule">问题合同数量规则</param>
        public static void GetServerpartList(List<CommonTypeTreeModel> ServerpartTreeList, DataTable dtServerpart, DataTable dtCompact, string probCompactRule)
        {
            // Appends into the caller's list instead of returning a new one, so its nodes can
            // follow region nodes already added. It builds nodes the same way as the other
            // overload, but over every row of the table.
            string SERVERPART_ID;
            // An empty filter takes every row, sorted by region first, then by area index and
            // code.
            foreach (var serverpartDR in dtServerpart.Select("", "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_CODE"))
            {
                SERVERPART_ID = "SERVERPART_ID = " + serverpartDR["SERVERPART_ID"]?.ToString();
                CommonTypeTreeModel serverpartModel = new CommonTypeTreeModel
                {
                    value = serverpartDR["SERVERPART_ID"].TryParseToInt(),
                    label = serverpartDR["SERVERPART_NAME"].ToString(),
                    type = 1
                };
                serverpartModel.key = $"{serverpartModel.type}-{serverpartModel.value}";
                // desc follows the same order as in the other overload: the shop count first, then
                // the contract tally when contract data exists.
                if (dtServerpart.Columns.Contains("SHOP_COUNT"))
                {
                    serverpartModel.desc = serverpartDR["SHOP_COUNT"].ToString();
                }
                else if (dtCompact != null)
                {
                    // The tally reads problem contracts over all contracts for the area, for
                    // example "0/3" when none of three rows match the rule.
                    serverpartModel.desc = dtCompact.Select($"{SERVERPART_ID} and {probCompactRule}").Length.ToString() + "/" + dtCompact.Select($"{SERVERPART_ID}").Length.ToString();
                }
                ServerpartTreeList.Add(serverpartModel);
            }
        }
        /// <summary>
        /// 获取服务区IDs
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode"></param>
        /// <param name="ServerpartCodes"></param>
        /// <param name="ServerpartType"></param>
        /// <param name="statisticType"></param>
        /// <returns></returns>
        public static string GetServerpartIdsByCodes(Transaction transaction, int? ProvinceCode, string ServerpartCodes, string ServerpartType = "", string statisticType = "")
        {
            // Returns the matching area IDs as one comma-joined string, or an empty string when
            // nothing matches.
            string ServerpartIds = "";
            string whereStr;
            // The two type lists are checked because they are inserted unquoted into IN clauses
            // below.
            ServerpartType = ToNumberList(ServerpartType);
            statisticType = ToNumberList(statisticType);
            // Codes take precedence over ProvinceCode. With neither, the clause WHERE 1 = 2
            // matches no row, and the type conditions below can still be appended with AND.
            if (!string.IsNullOrWhiteSpace(ServerpartCodes))
            {
                whereStr = $" WHERE SERVERPART_CODE IN ('" + ServerpartCodes.Replace("'", "''").Replace(",", "','") + "')";
            }
            else if (ProvinceCode != null)
            {
                // This province filter uses the dictionary entry's FieldEnum_ID, whereas the tree
                // methods use KeyID. If the lookup throws, the raw province code is used instead.
                try
                {
                    SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum divisioncodeFieldEnum = DictionaryHelper.GetFieldEnum("DIVISION_CODE", ProvinceCode + "", transaction);
                    whereStr = $" WHERE PROVINCE_CODE = " + divisioncodeFieldEnum.FieldEnum_ID;
                }
                catch
                {
                    whereStr = $" WHERE PROVINCE_CODE = {ProvinceCode}";
                }
            }
            else
            {
                whereStr = $" WHERE 1 = 2";
            }
            if (!string.IsNullOrWhiteSpace(ServerpartType))
            {
                // ServerpartType restricts STATISTICS_TYPE and statisticType restricts
                // STATISTIC_TYPE, as in the other list methods.
                whereStr = whereStr + " AND STATISTICS_TYPE IN (" + ServerpartType + ")";
            }
            if (!string.IsNullOrWhiteSpace(statisticType))
            {
                whereStr = whereStr + " AND STATISTIC_TYPE IN (" + statisticType + ")";
            }
            // WM_CONCAT is an Oracle aggregate that joins all matching IDs with commas into one
            // value, so the query returns a single row. When nothing matches, that value is null
            // and ToString on the DBNull gives an empty string.
            DataTable dtServerpart = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction).ExecuteDataTable("SELECT WM_CONCAT(SERVERPART_ID) FROM HIGHWAY_STORAGE.T_SERVERPART" + whereStr, null, 0, 0);
            if (dtServerpart.Rows.Count > 0)
            {
                ServerpartIds = dtServerpart.Rows[0][0].ToString();
            }
            return ServerpartIds;
        }
        /// <summary>
        /// 获取服务区ID和名称
        /// </summary>
        /// <param name="dtServerpart"></param>
        /// <param name="SPRegionId"></param>
        /// <param name="SPRegionName"></param>
        /// <param name="ServerpartId"></param>
        /// <param name="ServerpartName"></param>
        public static void GetServerpartId(DataTable dtServerpart, ref string SPRegionId, ref string SPRegionName, ref string ServerpartId, ref string ServerpartName)
        {
            // Finds an area by name in a table that is already loaded and fills all four ref
            // outputs from the first match. With no match, every ref value keeps what the caller
            // passed. Single quotes in the name are doubled so the name can sit inside the filter
            // expression.
            string serverpartNameStr = ServerpartName?.Replace("'", "''");
            // First tries an exact match on the given name with the fixed suffix appended.
            if (dtServerpart.Select($"SERVERPART_NAME = '{serverpartNameStr}服务区'").Length > 0)
            {
                // Uses the first exact match, and takes the region ID and name from the same row.
                var serpartDR = dtServerpart.Select($"SERVERPART_NAME = '{serverpartNameStr}服务区'")[0];
                SPRegionId = serpartDR["SPREGIONTYPE_ID"].ToString();
                SPRegionName = serpartDR["SPREGIONTYPE_NAME"].ToString();
                ServerpartId = serpartDR["SERVERPART_ID"].ToString();
                ServerpartName = serpartDR["SERVERPART_NAME"].ToString();
            }
            else if (dtServerpart.Select($"SERVERPART_NAME like '{serverpartNameStr}%'").Length > 0)
            {
                // Otherwise it uses the first row whose name starts with the given text. No sort
                // is given, so with several candidates the choice follows the table's row order.
                var serpartDR = dtServerpart.Select($"SERVERPART_NAME like '{serverpartNameStr}%'")[0];
                SPRegionId = serpartDR["SPREGIONTYPE_ID"].ToString();
                SPRegionName = serpartDR["SPREGIONTYPE_NAME"].ToString();
                ServerpartId = serpartDR["SERVERPART_ID"].ToString();
                ServerpartName = serpartDR["SERVERPART_NAME"].ToString();
            }
        }
        public static List<CommonModel> GetServerpartShopTrade(Transaction transaction, int? ProvinceCode, int? ServerpartId)
        {
            // Lists distinct business types and their names from V_BUSINESSTYPE for one area or,
            // failing that, for a province. With neither ID it returns an empty list without
            // querying.
            SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum divisioncodeFieldEnum;
            string whereStr;
            // ServerpartId takes precedence over ProvinceCode when both are supplied.
            if (ServerpartId != null)
            {
                whereStr = "SERVERPART_ID = " + ServerpartId;
            }
            else if (ProvinceCode != null)
            {
                // The province code is looked up in the DIVISION_CODE dictionary and matched by
                // the entry's KeyID.
                divisioncodeFieldEnum = DictionaryHelper.GetFieldEnum("DIVISION_CODE", ProvinceCode.ToString(), transaction);
                whereStr = "PROVINCE_CODE = " + divisioncodeFieldEnum.KeyID;
            }
            else
            {
                return new List<CommonModel>();
            }
            List<CommonModel> shopTradeList = new List<CommonModel>();
            // GROUP BY collapses repeated rows, so each pair of business type and name appears
            // once.
            string sqlStr = $@"SELECT BUSINESSTYPE,FIELDENUM_NAME FROM HIGHWAY_STORAGE.V_BUSINESSTYPE 
                WHERE {whereStr} GROUP BY BUSINESSTYPE,FIELDENUM_NAME";
            DataTable dtBusinessTrade = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction).ExecuteDataTable(sqlStr, null, 0, 0);
            // Pairs are listed in BUSINESSTYPE order, and value carries the type as text.
            foreach (var shopDR in dtBusinessTrade.Select("", "BUSINESSTYPE"))
            {
                CommonModel sTModel = new CommonModel
                {
                    label = shopDR["FIELDENUM_NAME"].ToString(),
                    value = shopDR["BUSINESSTYPE"].ToString()
                };
                shopTradeList.Add(sTModel);
            }
            return shopTradeList;
        }
        /// <summary>
        /// 省份编码转换为ID
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode"></param>
        /// <returns></returns>
        public static int? GetProvinceIdByCode(Transaction transaction, int? ProvinceCode)
        {
            // When TryParseToInt yields 0, the method returns null without a dictionary lookup.
            if (ProvinceCode.TryParseToInt() == 0)
            {
                return null;
            }
            // Returns the FieldEnum_ID of the matching DIVISION_CODE entry.
            // GetServerpartIdsByCodes filters PROVINCE_CODE on the same kind of ID.
            SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum divisioncodeFieldEnum = DictionaryHelper.GetFieldEnum("DIVISION_CODE", ProvinceCode.ToString(), transaction);
            return divisioncodeFieldEnum.FieldEnum_ID;
        }
        /// <summary>
        /// 获取服务区详情
        /// </summary>
        /// <param name="transaction">数据库连接</param>
        /// <param name="serverPartId">服务区Id</param>
        /// <returns>SERVERPART实体</returns>
        public static SERVERPARTModel GetSERVERPARTDetail(Transaction transaction, int? serverPartId, int? FieldEnumId = null)
        {
            // An empty model is returned when both IDs are null or when no area is found, so
            // callers can test SERVERPART_ID for null.
            SERVERPARTModel serverpartModel = new SERVERPARTModel();
            SERVERPART serverPart = new SERVERPART(transaction);
            // The area ID is preferred. FieldEnumId is used only when the area ID is null, through
            // a search on FIELDENUM_ID.
            if (serverPartId != null)
            {
                serverPart.SERVERPART_ID = serverPartId;
                serverPart.Select();
            }
            else if (FieldEnumId != null)
            {
                serverPart.AddSearchParameter("FIELDENUM_ID", FieldEnumId);
                serverPart.Search();
            }
            else
            {
                return serverpartModel;
            }
            // Fields are copied only when the business object holds a loaded row with an ID. The
            // copy covers the same fields as BindDataRowToModel but reads typed properties instead
            // of row text.
            if (serverPart != null && serverPart.PropertyObject != null)
            {
                if (serverPart.SERVERPART_ID != null)
                {
                    serverpartModel.SERVERPART_ID = serverPart.SERVERPART_ID;
                    serverpartModel.SERVERPART_NAME = serverPart.SERVERPART_NAME;
                    serverpartModel.SERVERPART_ADDRESS = serverPart.SERVERPART_ADDRESS;
                    serverpartModel.SERVERPART_INDEX = serverPart.SERVERPART_INDEX;
                    serverpartModel.EXPRESSWAY_NAME = serverPart.EXPRESSWAY_NAME;
                    serverpartModel.SELLERCOUNT = serverPart.SELLERCOUNT;
                    serverpartModel.SERVERPART_AREA = serverPart.SERVERPART_AREA;
                    serverpartModel.SERVERPART_X = serverPart.SERVERPART_X;
                    serverpartModel.SERVERPART_Y = serverPart.SERVERPART_Y;
                    serverpartModel.SERVERPART_TEL = serverPart.SERVERPART_TEL;
                    serverpartModel.SERVERPART_INFO = serverPart.SERVERPART_INFO;
                    serverpartModel.PROVINCE_CODE = serverPart.PROVINCE_CODE;
                    serverpartModel.CITY_CODE = serverPart.CITY_CODE;
                    serverpartModel.COUNTY_CODE = serverPart.COUNTY_CODE;
                    serverpartModel.SERVERPART_CODE = serverPart.SERVERPART_CODE;
                    serverpartModel.FIELDENUM_ID = serverPart.FIELDENUM_ID;
                    serverpartModel.SERVERPART_IPADDRESS = serverPart.SERVERPART_IPADDRESS;
                    serverpartModel.SERVERPART_TYPE = serverPart.SERVERPART_TYPE;
                    serverpartModel.DAYINCAR = serverPart.DAYINCAR;
                    serverpartModel.HKBL = serverPart.HKBL;
                    serverpartModel.STARTDATE = serverPart.STARTDATE;
                    serverpartModel.OWNEDCOMPANY = serverPart.OWNEDCOMPANY;
                    serverpartModel.FLOORAREA = serverPart.FLOORAREA;
                    serverpartModel.BUSINESSAREA = serverPart.BUSINESSAREA;
                    serverpartModel.SHAREAREA = serverPart.SHAREAREA;
                    serverpartModel.TOTALPARKING = serverPart.TOTALPARKING;
                    serverpartModel.MANAGERCOMPANY = serverPart.MANAGERCOMPANY;
                    serverpartModel.SHORTNAME = serverPart.SHORTNAME;
                    serverpartModel.REGIONTYPE_ID = serverPart.REGIONTYPE_ID;
                    serverpartModel.STATISTIC_TYPE = serverPart.STATISTIC_TYPE;
                    serverpartModel.PROVINCE_NAME = serverPart.PROVINCE_NAME;
                    serverpartModel.SPREGIONTYPE_ID = serverPart.SPREGIONTYPE_ID;
                    serverpartModel.SPREGIONTYPE_NAME = serverPart.SPREGIONTYPE_NAME;
                    serverpartModel.SPREGIONTYPE_INDEX = serverPart.SPREGIONTYPE_INDEX;
                    serverpartModel.REGIONTYPE_NAME = serverPart.REGIONTYPE_NAME;
                    serverpartModel.STATISTICS_TYPE = serverPart.STATISTICS_TYPE;
                    serverpartModel.STAFF_ID = serverPart.STAFF_ID;
                    serverpartModel.STAFF_NAME = serverPart.STAFF_NAME;
                    serverpartModel.OPERATE_DATE = serverPart.OPERATE_DATE;
                    serverpartModel.SERVERPART_DESC = serverPart.SERVERPART_DESC;
                    serverpartModel.OWNERUNIT_ID = serverPart.OWNERUNIT_ID;
                    serverpartModel.OWNERUNIT_NAME = serverPart.OWNERUNIT_NAME;
                    // The related RtServerPart record is loaded by this area's ID.
                    serverpartModel.RtServerPart = RTSERVERPARTHelper.GetRTSERVERPARTDetail(transaction, null, serverPart.SERVERPART_ID);

                    // The area's ServerPartInfo rows are loaded sorted by SERVERPART_REGION. No
                    // page values are set on this search model.
                    SearchModel<SERVERPARTINFOModel> serverpartInfoSearchModel = new SearchModel<SERVERPARTINFOModel>()
                    {
                        SearchParameter = new SERVERPARTINFOModel()
                        {
                            SERVERPART_ID = serverPart.SERVERPART_ID
                        },
                        SortStr = "SERVERPART_REGION"
                    };
                    serverpartModel.ServerPartInfo = SERVERPARTINFOHelper.GetSERVERPARTINFOList(transaction, serverpartInfoSearchModel);
                }
            }
            return serverpartModel;
        }
        /// <summary>
        /// 同步服务区数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="serverpartModel">服务区数据</param>
        /// <returns></returns>
        public static bool SynchroSERVERPART(Transaction transaction, SERVERPARTModel serverpartModel)
        {
            // Returns false when the code's dictionary entry already belongs to another area, or
            // when an update targets an ID with no stored row. Otherwise the result comes from the
            // RtServerPart and info syncs.
            bool isSuccess = true;
            SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART _SERVERPART;
            // Without a linked dictionary entry, the area code is looked up in DIVISION_CODE. An
            // entry that no area uses yet is linked to this model.
            if (serverpartModel.FIELDENUM_ID == null)
            {
                try
                {
                    SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum divisioncodeFieldEnum = DictionaryHelper.GetFieldEnum("DIVISION_CODE", serverpartModel.SERVERPART_CODE, transaction);
                    SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART serversToCheck = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction);
                    serversToCheck.AddSearchParameter("FIELDENUM_ID", divisioncodeFieldEnum.FieldEnum_ID);
                    // If any area already points at that entry, the method returns false before
                    // anything is written. This keeps one area per dictionary entry.
                    if (serversToCheck.Search())
                    {
                        return false;
                    }
                    serverpartModel.FIELDENUM_ID = divisioncodeFieldEnum.FieldEnum_ID;
                }
                catch
                {
                    // When the lookup throws, a new DIVISION_CODE entry is created from the area.
                    // It uses the area name as name, the code as value, the code parsed to an int
                    // as index, and the province code as parent.
                    SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldExplain fieldExplain = DictionaryHelper.GetFieldExplain("DIVISION_CODE", transaction);

                    SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum divisioncodeFieldEnum = new SuperMap.RealEstate.CoreFrameWork.Dictionary.Business.FieldEnum(transaction);
                    divisioncodeFieldEnum.FieldExplain_ID = fieldExplain.FieldExplain_ID;
                    divisioncodeFieldEnum.FieldEnum_Name = serverpartModel.SERVERPART_NAME;
                    divisioncodeFieldEnum.FieldEnum_Value = serverpartModel.SERVERPART_CODE;
                    divisioncodeFieldEnum.FieldEnum_Index = serverpartModel.SERVERPART_CODE.TryParseToInt();
                    divisioncodeFieldEnum.FieldEnum_PID = serverpartModel.PROVINCE_CODE;
                    divisioncodeFieldEnum.Insert();
                    // The new entry's ID is read from the entry after Insert and stored in the
                    // model, so SynchroModelToObject writes it to FIELDENUM_ID.
                    serverpartModel.FIELDENUM_ID = divisioncodeFieldEnum.FieldEnum_ID;
                }
            }
            _SERVERPART = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction);

            // With an ID, the stored row is updated, and a missing row returns false before any
            // related record is touched. Without an ID, a new row is inserted and its ID is
            // written back to the model so the records below can refer to it.
            if (serverpartModel.SERVERPART_ID != null)
            {
                _SERVERPART.SERVERPART_ID = serverpartModel.SERVERPART_ID;
                if (_SERVERPART.Select())
                {
                    SynchroModelToObject(_SERVERPART, serverpartModel);
                    _SERVERPART.Update();
                }
                else
                {
                    return false;
                }
            }
            else
            {
                SynchroModelToObject(_SERVERPART, serverpartModel);
                _SERVERPART.Insert();
                serverpartModel.SERVERPART_ID = _SERVERPART.SERVERPART_ID;
            }
            if (isSuccess)
            {
                // When a region is set, a link row in T_SPSTATICTYPE is created if the area has
                // none. It is replaced when the area's links do not include this region, and
                // nothing changes when the pair already exists.
                if (serverpartModel.SPREGIONTYPE_ID != null)
                {
                    SuperMap.RealEstate.HighWay.Storage.Business.SPSTATICTYPE SPSTATICTYPE = new SuperMap.RealEstate.HighWay.Storage.Business.SPSTATICTYPE(transaction);
                    if (SPSTATICTYPE.GetCount("WHERE SERVERPART_ID = " + serverpartModel.SERVERPART_ID.ToString()) == 0)
                    {
                        SPSTATICTYPE.SERVERPART_ID = serverpartModel.SERVERPART_ID;
                        SPSTATICTYPE.SERVERPARTTYPE_ID = serverpartModel.SPREGIONTYPE_ID;
                        SPSTATICTYPE.Insert();
                    }
                    else if (SPSTATICTYPE.GetCount("WHERE SERVERPART_ID = " + serverpartModel.SERVERPART_ID.ToString() + " AND SERVERPARTTYPE_ID = " + serverpartModel.SPREGIONTYPE_ID.ToString()) == 0)
                    {
                        // Removes the area's link rows only when the area also has a
                        // SERVERPARTTYPE row with SERVERPARTSTATICTYPE_ID 1000. The new link is
                        // inserted after that.
                        string sqlStr = $@"DELETE FROM HIGHWAY_STORAGE.T_SPSTATICTYPE A 
                            WHERE EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPARTTYPE B 
                                WHERE A.SERVERPART_ID = B.SERVERPART_ID AND B.SERVERPARTSTATICTYPE_ID = 1000) AND 
                                A.SERVERPART_ID = " + serverpartModel.SERVERPART_ID.ToString();
                        SPSTATICTYPE.ExecuteNonQuery(sqlStr);
                        SPSTATICTYPE.SERVERPART_ID = serverpartModel.SERVERPART_ID;
                        SPSTATICTYPE.SERVERPARTTYPE_ID = serverpartModel.SPREGIONTYPE_ID;
                        SPSTATICTYPE.Insert();
                    }
                }
                // RtServerPart is read without a null check, so the model must carry one. When it
                // has no area ID, it takes the parent's ID.
                if (serverpartModel.RtServerPart.SERVERPART_ID == null)
                {
                    serverpartModel.RtServerPart.SERVERPART_ID = serverpartModel.SERVERPART_ID;
                }
                // The info rows are synced only when the RtServerPart sync reports success.
                isSuccess = RTSERVERPARTHelper.SynchroRTSERVERPART(transaction, serverpartModel.RtServerPart);
                if (isSuccess)
                {
                    // Each info row takes the area ID when it has none, then is synced in list
                    // order.
                    foreach (SERVERPARTINFOModel serverpartInfoModel in serverpartModel.ServerPartInfo)
                    {
                        if (serverpartInfoModel.SERVERPART_ID == null)
                        {
                            serverpartInfoModel.SERVERPART_ID = serverpartModel.SERVERPART_ID;
                        }
                        isSuccess = SERVERPARTINFOHelper.SynchroSERVERPARTINFO(transaction, serverpartInfoModel);
                    }
                }
            }
            return isSuccess;
        }
        /// <summary>
        /// model转换对象
        /// </summary>
        /// <param name="_SERVERPART"></param>
        /// <param name="serverpartModel"></param>
        public static void SynchroModelToObject(SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART _SERVERPART, SERVERPARTModel serverpartModel)
        {
            // Copies every model field onto the business object. Only PROVINCE_CODE is guarded, so
            // null model values overwrite stored ones on update.
            _SERVERPART.SERVERPART_NAME = serverpartModel.SERVERPART_NAME;
            _SERVERPART.SERVERPART_ADDRESS = serverpartModel.SERVERPART_ADDRESS;
            _SERVERPART.SERVERPART_INDEX = serverpartModel.SERVERPART_INDEX;
            _SERVERPART.EXPRESSWAY_NAME = serverpartModel.EXPRESSWAY_NAME;
            _SERVERPART.SELLERCOUNT = serverpartModel.SELLERCOUNT;
            _SERVERPART.SERVERPART_AREA = serverpartModel.SERVERPART_AREA;
            _SERVERPART.SERVERPART_X = serverpartModel.SERVERPART_X;
            _SERVERPART.SERVERPART_Y = serverpartModel.SERVERPART_Y;
            _SERVERPART.SERVERPART_TEL = serverpartModel.SERVERPART_TEL;
            _SERVERPART.SERVERPART_INFO = serverpartModel.SERVERPART_INFO;
            // PROVINCE_CODE is set only when the object has none yet. An update therefore keeps
            // the stored province even when the model carries a different one.
            if (_SERVERPART.PROVINCE_CODE == null)
            {
                _SERVERPART.PROVINCE_CODE = serverpartModel.PROVINCE_CODE;
            }
            _SERVERPART.CITY_CODE = serverpartModel.CITY_CODE;
            _SERVERPART.COUNTY_CODE = serverpartModel.COUNTY_CODE;
            _SERVERPART.SERVERPART_CODE = serverpartModel.SERVERPART_CODE;
            _SERVERPART.FIELDENUM_ID = serverpartModel.FIELDENUM_ID;
            _SERVERPART.SERVERPART_IPADDRESS = serverpartModel.SERVERPART_IPADDRESS;
            _SERVERPART.SERVERPART_TYPE = serverpartModel.SERVERPART_TYPE;
            _SERVERPART.DAYINCAR = serverpartModel.DAYINCAR;
            _SERVERPART.HKBL = serverpartModel.HKBL;
            _SERVERPART.STARTDATE = serverpartModel.STARTDATE;
            _SERVERPART.OWNEDCOMPANY = serverpartModel.OWNEDCOMPANY;
            _SERVERPART.FLOORAREA = serverpartModel.FLOORAREA;
            _SERVERPART.BUSINESSAREA = serverpartModel.BUSINESSAREA;
            _SERVERPART.SHAREAREA = serverpartModel.SHAREAREA;
            _SERVERPART.TOTALPARKING = serverpartModel.TOTALPARKING;
            _SERVERPART.MANAGERCOMPANY = serverpartModel.MANAGERCOMPANY;
            _SERVERPART.SHORTNAME = serverpartModel.SHORTNAME;
            _SERVERPART.REGIONTYPE_ID = serverpartModel.REGIONTYPE_ID;
            _SERVERPART.STATISTIC_TYPE = serverpartModel.STATISTIC_TYPE;
            _SERVERPART.PROVINCE_NAME = serverpartModel.PROVINCE_NAME;
            _SERVERPART.SPREGIONTYPE_ID = serverpartModel.SPREGIONTYPE_ID;
            _SERVERPART.SPREGIONTYPE_NAME = serverpartModel.SPREGIONTYPE_NAME;
            _SERVERPART.SPREGIONTYPE_INDEX = serverpartModel.SPREGIONTYPE_INDEX;
            _SERVERPART.REGIONTYPE_NAME = serverpartModel.REGIONTYPE_NAME;
            _SERVERPART.STATISTICS_TYPE = serverpartModel.STATISTICS_TYPE;
            _SERVERPART.STAFF_ID = serverpartModel.STAFF_ID;
            _SERVERPART.STAFF_NAME = serverpartModel.STAFF_NAME;
            _SERVERPART.OPERATE_DATE = serverpartModel.OPERATE_DATE;
            _SERVERPART.SERVERPART_DESC = serverpartModel.SERVERPART_DESC;
            _SERVERPART.OWNERUNIT_ID = serverpartModel.OWNERUNIT_ID;
            _SERVERPART.OWNERUNIT_NAME = serverpartModel.OWNERUNIT_NAME;
        }
        /// <summary>
        /// 同步服务区信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartId"></param>
        /// <returns></returns>
        public static bool SolidServerpartWeather(Transaction transaction, string ServerpartId)
        {
            // curDate is midnight of the local current day. It is used both to find stored rows
            // and as the STATISTICS_DATE of new ones.
            DateTime curDate = DateTime.Now.Date;
            // Stored weather rows for the listed areas from today through tomorrow are loaded
            // once, up to 9999 rows, and matched in memory per area and date below.
            List<WEATHERModel> weatherModelList = WEATHERHelper.GetWEATHERList(transaction, new SearchModel<WEATHERModel>()
            {
                SearchParameter = new WEATHERModel()
                {
                    SERVERPART_IDS = ServerpartId,
                    STATISTICS_DATE_Start = curDate.ToShortDateString(),
                    STATISTICS_DATE_End = curDate.AddDays(1).ToShortDateString()
                },
                PageIndex = 1,
                PageSize = 9999
            });
            // Areas come from GetSERVERPARTList with the same ID list, so a non-numeric item in
            // ServerpartId makes ToNumberList throw.
            foreach (SERVERPARTModel serverpartModel in GetSERVERPARTList(transaction, new SearchModel<SERVERPARTModel>()
            {
                SearchParameter = new SERVERPARTModel()
                {
                    SERVERPART_IDS = ServerpartId
                },
                PageIndex = 1,
                PageSize = 9999
            }))
            {
                // Areas without both coordinates are skipped, because the forecast is requested by
                // position.
                if (serverpartModel.SERVERPART_X == null) continue;
                if (serverpartModel.SERVERPART_Y == null) continue;
                string respJson;
                // A failed request skips only this area, and the loop goes on with the next one.
                try
                {
                    respJson = WEATHERHelper.GetWeather(serverpartModel.SERVERPART_X + "", serverpartModel.SERVERPART_Y + "");
                }
                catch
                {
                    continue;
                }
                // The response is used only when showapi_res_code reads "0". Any other code leaves
                // the area's rows unchanged.
                JObject respJObj = JObject.Parse(respJson);
                if (respJObj["showapi_res_code"] + "" == "0")
                {
                    // now holds current conditions, f1 holds the forecast written to today's row,
                    // and f2 the forecast for tomorrow's row.
                    var weatherData = respJObj["showapi_res_body"];

                    WEATHERModel newWeatherModel;
                    // An existing row for this area dated today is updated in place. Otherwise a
                    // new row with WEATHER_STATE 1 is built.
                    if (weatherModelList.Exists(o => o.SERVERPART_ID == serverpartModel.SERVERPART_ID && o.STATISTICS_DATE.TryParseToDateTime() == curDate))
                    {
                        newWeatherModel = weatherModelList.Find(o => o.SERVERPART_ID == serverpartModel.SERVERPART_ID && o.STATISTICS_DATE.TryParseToDateTime() == curDate);
                        newWeatherModel.CUR_WEATHER = weatherData["now"]["weather"] + "";
                        newWeatherModel.CUR_WEATHER_PIC = weatherData["now"]["weather_pic"] + "";
                        // Each temperature is parsed as a decimal and then cast to a nullable
                        // double.
                        newWeatherModel.CUR_AIR_TEMPERATURE = (double?)weatherData["now"]["temperature"].TryParseToDecimal();
                        newWeatherModel.DAY_WEATHER = weatherData["f1"]["day_weather"] + "";
                        newWeatherModel.DAY_WEATHER_PIC = weatherData["f1"]["day_weather_pic"] + "";
                        newWeatherModel.DAY_AIR_TEMPERATURE = (double?)weatherData["f1"]["day_air_temperature"].TryParseToDecimal();
                        newWeatherModel.NIGHT_WEATHER = weatherData["f1"]["night_weather"] + "";
                        newWeatherModel.NIGHT_WEATHER_PIC = weatherData["f1"]["night_weather_pic"] + "";
                        newWeatherModel.NIGHT_AIR_TEMPERATURE = (double?)weatherData["f1"]["night_air_temperature"].TryParseToDecimal();
                        newWeatherModel.RECORD_DATE = DateTime.Now;
                    }
                    else
                    {
                        newWeatherModel = new WEATHERModel()
                        {
                            STATISTICS_DATE = curDate.ToShortDateString(),
                            SERVERPART_ID = serverpartModel.SERVERPART_ID,
                            SERVERPART_NAME = serverpartModel.SERVERPART_NAME,
                            CUR_WEATHER = weatherData["now"]["weather"] + "",
                            CUR_WEATHER_PIC = weatherData["now"]["weather_pic"] + "",
                            CUR_AIR_TEMPERATURE = (double?)weatherData["now"]["temperature"].TryParseToDecimal(),
                            DAY_WEATHER = weatherData["f1"]["day_weather"] + "",
                            DAY_WEATHER_PIC = weatherData["f1"]["day_weather_pic"] + "",
                            DAY_AIR_TEMPERATURE = (double?)weatherData["f1"]["day_air_temperature"].TryParseToDecimal(),
                            NIGHT_WEATHER = weatherData["f1"]["night_weather"] + "",
                            NIGHT_WEATHER_PIC = weatherData["f1"]["night_weather_pic"] + "",
                            NIGHT_AIR_TEMPERATURE = (double?)weatherData["f1"]["night_air_temperature"].TryParseToDecimal(),
                            WEATHER_STATE = 1,
                            RECORD_DATE = DateTime.Now
                        };
                    }

                    // Today's row is saved before tomorrow's is prepared, because newWeatherModel
                    // is reused for both.
                    WEATHERHelper.SynchroWEATHER(transaction, newWeatherModel);

                    // Tomorrow's row gets only the day and night fields from f2, so a new row
                    // leaves the current-condition fields unset.
                    if (weatherModelList.Exists(o => o.SERVERPART_ID == serverpartModel.SERVERPART_ID && o.STATISTICS_DATE.TryParseToDateTime() == curDate.AddDays(1)))
                    {
                        newWeatherModel = weatherModelList.Find(o => o.SERVERPART_ID == serverpartModel.SERVERPART_ID && o.STATISTICS_DATE.TryParseToDateTime() == curDate.AddDays(1));

                        newWeatherModel.DAY_WEATHER = weatherData["f2"]["day_weather"] + "";
                        newWeatherModel.DAY_WEATHER_PIC = weatherData["f2"]["day_weather_pic"] + "";
                        newWeatherModel.DAY_AIR_TEMPERATURE = (double?)weatherData["f2"]["day_air_temperature"].TryParseToDecimal();
                        newWeatherModel.NIGHT_WEATHER = weatherData["f2"]["night_weather"] + "";
                        newWeatherModel.NIGHT_WEATHER_PIC = weatherData["f2"]["night_weather_pic"] + "";
                        newWeatherModel.NIGHT_AIR_TEMPERATURE = (double?)weatherData["f2"]["night_air_temperature"].TryParseToDecimal();
                        newWeatherModel.RECORD_DATE = DateTime.Now;
                    }
                    else
                    {
                        newWeatherModel = new WEATHERModel()
                        {
                            STATISTICS_DATE = curDate.AddDays(1).ToShortDateString(),
                            SERVERPART_ID = serverpartModel.SERVERPART_ID,
                            SERVERPART_NAME = serverpartModel.SERVERPART_NAME,
                            DAY_WEATHER = weatherData["f2"]["day_weather"] + "",
                            DAY_WEATHER_PIC = weatherData["f2"]["day_weather_pic"] + "",
                            DAY_AIR_TEMPERATURE = (double?)weatherData["f2"]["day_air_temperature"].TryParseToDecimal(),
                            NIGHT_WEATHER = weatherData["f2"]["night_weather"] + "",
                            NIGHT_WEATHER_PIC = weatherData["f2"]["night_weather_pic"] + "",
                            NIGHT_AIR_TEMPERATURE = (double?)weatherData["f2"]["night_air_temperature"].TryParseToDecimal(),
                            WEATHER_STATE = 1,
                            RECORD_DATE = DateTime.Now
                        };
                    }
                    // Saves tomorrow's row through the same sync call used for today's.
                    WEATHERHelper.SynchroWEATHER(transaction, newWeatherModel);
                }
            }
            // Returns true whenever the loop finishes without throwing, even when areas were
            // skipped.
            return true;
        }
    }
}
