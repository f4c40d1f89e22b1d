/*
 * Queries customer abnormality records from T_YSABNORMALITY and attaches review comments from
 * T_VIDEOLOG. The list method builds its SQL condition in two stages: generic conditions from the
 * search parameter, then hand-built clauses for type, id lists and date range, with id lists
 * passed through SafeIdList before being inlined. Keyword filtering, sorting and paging then run
 * in memory. A second query loads type-2000 video logs, and the first match for each code becomes
 * that row's ApprovalComments. The detail method reads one record by code with the same column
 * mapping but no comment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.CoreFrameWork.Dictionary;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.ExchangeData.Business;
using HZQR.Common;
using HZQR.Common.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 客户异常推送接口数据操作类
    /// </summary>
    public class YSABNORMALITYHelper
    {
        /// <summary>
        /// 查询客户异常推送信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<YSABNORMALITYModel> GetYSABNORMALITYList(Transaction transaction, ref int TotalCount, SearchModel<YSABNORMALITYModel> searchModel)
        {
            var dataList = new List<YSABNORMALITYModel>();
            string whereSql = "";
            string kWhere = "";
            if (searchModel.SearchParameter != null)
            {
                // The extra names include the fields turned into clauses by hand below. At this
                // point whereSql is either empty or already starts with WHERE, so each later
                // clause checks for empty and adds WHERE or AND to match.
                whereSql = OperationDataHelper<YSABNORMALITYModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "Start_Date", "End_Date", "EXCEPTION_TYPE", "ABNORMALITY_TYPE", "ABNORMALITY_TYPES", "SERVERPART_IDS", "SERVERPARTSHOP_IDS", "ApprovalComments", "HasVideo");
                if (whereSql != "")
                {
                    whereSql = "WHERE " + whereSql;
                }
                //获取异常类型，含厂家自定义类型映射到标准异常类型
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.EXCEPTION_TYPE))
                {
                    // GetSubFieldEnum takes the dictionary entry for this value and rewrites
                    // fieldEnumValue by ref. Per the comment above, the rewritten value maps
                    // custom types to standard ones. It goes into the IN list after SafeIdList,
                    // with null treated as empty.
                    string fieldEnumValue = searchModel.SearchParameter.EXCEPTION_TYPE;
                    var fieldEnum = DictionaryHelper.GetFieldEnum("EXCEPTION_TYPE", fieldEnumValue, transaction);
                    SuperMap.RealEstate.HighWay.Storage.Business.CommonHelper.GetSubFieldEnum(transaction, fieldEnum.FieldExplain_ID.ToString(), FieldUsage.Query, ref fieldEnumValue, fieldEnum.KeyID, "", null);
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "ABNORMALITY_TYPE IN (" + SafeIdList(fieldEnumValue ?? "") + ")";
                }
                if (searchModel.SearchParameter.ABNORMALITY_TYPE.HasValue)
                {
                    // The same dictionary lookup and rewrite, applied to a single numeric
                    // ABNORMALITY_TYPE.
                    string fieldEnumValue = searchModel.SearchParameter.ABNORMALITY_TYPE.ToString();
                    var fieldEnum = DictionaryHelper.GetFieldEnum("ABNORMALITY_TYPE", fieldEnumValue, transaction);
                    SuperMap.RealEstate.HighWay.Storage.Business.CommonHelper.GetSubFieldEnum(transaction, fieldEnum.FieldExplain_ID.ToString(), FieldUsage.Query, ref fieldEnumValue, fieldEnum.KeyID, "", null);
                    whereSql += (whereSql == "" ? " WHERE " : " AND ") + "ABNORMALITY_TYPE IN (" + fieldEnumValue + ")";
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.ABNORMALITY_TYPES))
                {
                    // Comma lists are inlined after SafeIdList; for example, ABNORMALITY_TYPES "3,
                    // 5" gives ABNORMALITY_TYPE IN (3, 5). All given filters are joined with AND.
                    whereSql += (whereSql == "" ? "WHERE " : " AND ") + "ABNORMALITY_TYPE IN (" + SafeIdList(searchModel.SearchParameter.ABNORMALITY_TYPES) + ")";
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPART_IDS))
                {
                    whereSql += (whereSql == "" ? "WHERE " : " AND ") + "SERVERPART_ID IN (" + SafeIdList(searchModel.SearchParameter.SERVERPART_IDS) + ")";
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPARTSHOP_IDS))
                {
                    whereSql += (whereSql == "" ? "WHERE " : " AND ") + "SERVERPARTSHOP_ID IN (" + SafeIdList(searchModel.SearchParameter.SERVERPARTSHOP_IDS) + ")";
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.Start_Date))
                {
                    // ABNORMALITY_TIME is compared as a yyyyMMddHHmmss number, so the start date
                    // becomes that day at 000000, inclusive. DateTime.Parse throws on text it
                    // cannot read.
                    whereSql += (whereSql == "" ? "WHERE " : " AND ") + "ABNORMALITY_TIME >= " + DateTime.Parse(searchModel.SearchParameter.Start_Date).ToString("yyyyMMdd000000");
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.End_Date))
                {
                    // The end date is moved one day on and compared with <, so every record on the
                    // end day itself is included.
                    whereSql += (whereSql == "" ? "WHERE " : " AND ") + "ABNORMALITY_TIME < " + DateTime.Parse(searchModel.SearchParameter.End_Date).AddDays(1).ToString("yyyyMMdd000000");
                }
            }
            // The ABNORMALITY business object is used only to run this SQL with the full condition
            // built above.
            DataTable dt = new SuperMap.RealEstate.ExchangeData.Business.ABNORMALITY(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_EXCHANGE.T_YSABNORMALITY " + whereSql);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (var item in searchModel.keyWord.Key.Split(','))
                {
                    // Keyword columns are joined with or and tested with like, as in the EXTRANET
                    // list, with quotes in the value doubled.
                    kWhere += (kWhere == "" ? "" : " or ") + item + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }
            if (kWhere != "")
            {
                dt.DefaultView.RowFilter = kWhere;//设置过滤条件
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();//获取排序后table
            // Counted after the keyword filter and before paging, giving the total over all pages.
            TotalCount = dt.Rows.Count;//获取记录数
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            //查询视频批注
            whereSql = "";
            if (searchModel.SearchParameter != null && !string.IsNullOrWhiteSpace(searchModel.SearchParameter.Start_Date))
            {
                // Limits logs to those operated on or after the start date, at day precision via
                // TO_DATE.
                whereSql += " AND OPERATE_DATE >= TO_DATE('"+DateTime.Parse(searchModel.SearchParameter.Start_Date).ToString("yyyy/MM/dd") + "','YYYY/MM/DD')";
            }
            // For pages of up to 200 rows, the log query is also limited to the codes on the
            // current page. Larger page sizes skip that limit and load every matching log, for
            // example all type-2000 logs when no start date is given.
            if (searchModel.PageSize <= 200)
            {
                //加了传pageSiae判断
                List<string> fieldValueArr = CommonHelper.JoinListFromDataTable(dt, "ABNORMALITY_CODE");
                whereSql += " AND " + HZQR.Common.Common.Common.GetInString("ABNORMALITY_CODE", fieldValueArr);
            }
            DataTable videoLogDt = new SuperMap.RealEstate.ExchangeData.Business.ABNORMALITY(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_EXCHANGE.T_VIDEOLOG WHERE VIDEOLOG_TYPE = 2000" + whereSql);

            foreach (DataRow row in dt.Rows)
            {
                var ysabnormalityModel = new YSABNORMALITYModel();
                ysabnormalityModel.ABNORMALITY_CODE = row["ABNORMALITY_CODE"].ToString();
                ysabnormalityModel.SERVERPART_ID = row["SERVERPART_ID"].TryParseToInt();
                ysabnormalityModel.SERVERPART_NAME = row["SERVERPART_NAME"].ToString();
                ysabnormalityModel.SERVERPARTSHOP_ID = row["SERVERPARTSHOP_ID"].TryParseToInt();
                ysabnormalityModel.SHOPNAME = row["SHOPNAME"].ToString();
                ysabnormalityModel.MACHINECODE = row["MACHINECODE"].ToString();
                ysabnormalityModel.SELLWORK_NAME = row["SELLWORK_NAME"].ToString();
                ysabnormalityModel.ABNORMALITY_TIME = HZQR.Common.Common.Common.TranslateDateTime(row["ABNORMALITY_TIME"].ToString());
                ysabnormalityModel.ABNORMALITY_TYPE = row["ABNORMALITY_TYPE"].TryParseToShort();
                ysabnormalityModel.TICKET_CODE = row["TICKET_CODE"].ToString();
                ysabnormalityModel.COMMOTITY_COUNT = row["COMMOTITY_COUNT"].TryParseToDecimal();
                ysabnormalityModel.TOTALAMOUNT = row["TOTALAMOUNT"].TryParseToDecimal();
                ysabnormalityModel.SELLMASTER_CODE = row["SELLMASTER_CODE"].ToString();
                ysabnormalityModel.ABNORMALITY_DESC = row["ABNORMALITY_DESC"].ToString();
                // Each row scans the log table for the first log with its code. With no ORDER BY,
                // which of several logs for one code is chosen depends on the order the database
                // returns them.
                var logData = videoLogDt.AsEnumerable().FirstOrDefault((s) => { return s.Field<string>("ABNORMALITY_CODE") == ysabnormalityModel.ABNORMALITY_CODE; });
                if (logData != null)
                {
                    // The comment takes the form [OPERATE_DATE]USER_NAME：VIDEOLOG_DESC, with a
                    // full-width colon. Rows without a log leave ApprovalComments unset.
                    ysabnormalityModel.ApprovalComments = "["+logData["OPERATE_DATE"]?.ToString()+"]"+ logData["USER_NAME"]?.ToString() +"："+ logData["VIDEOLOG_DESC"]?.ToString();
                }
                dataList.Add(ysabnormalityModel);
            }
            return dataList;
        }

        /// <summary>
        /// 根据Id查询客户异常推送信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="AbnormalityCode"></param>
        /// <returns></returns>
        public static YSABNORMALITYModel GetYSABNORMALITYDetail(Transaction transaction, string AbnormalityCode)
        {
            // An unmatched code returns an empty model rather than null; only the first row is
            // read if several share the code.
            YSABNORMALITYModel ysabnormalityModel = new YSABNORMALITYModel();

            DataTable dt = new SuperMap.RealEstate.ExchangeData.Business.ABNORMALITY(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_EXCHANGE.T_YSABNORMALITY WHERE ABNORMALITY_CODE = '" + AbnormalityCode?.Replace("'", "''") + "'");
            if (dt.Rows.Count > 0)
            {
                var row = dt.Rows[0];
                ysabnormalityModel.ABNORMALITY_CODE = row["ABNORMALITY_CODE"].ToString();
                ysabnormalityModel.SERVERPART_ID = row["SERVERPART_ID"].TryParseToInt();
                ysabnormalityModel.SERVERPART_NAME = row["SERVERPART_NAME"].ToString();
                ysabnormalityModel.SERVERPARTSHOP_ID = row["SERVERPARTSHOP_ID"].TryParseToInt();
                ysabnormalityModel.SHOPNAME = row["SHOPNAME"].ToString();
                ysabnormalityModel.MACHINECODE = row["MACHINECODE"].ToString();
                ysabnormalityModel.SELLWORK_NAME = row["SELLWORK_NAME"].ToString();
                ysabnormalityModel.ABNORMALITY_TIME = HZQR.Common.Common.Common.TranslateDateTime(row["ABNORMALITY_TIME"].ToString());
                ysabnormalityModel.ABNORMALITY_TYPE = row["ABNORMALITY_TYPE"].TryParseToShort();
                ysabnormalityModel.TICKET_CODE = row["TICKET_CODE"].ToString();
                ysabnormalityModel.COMMOTITY_COUNT = row["COMMOTITY_COUNT"].TryParseToDecimal();
                ysabnormalityModel.TOTALAMOUNT = row["TOTALAMOUNT"].TryParseToDecimal();
                ysabnormalityModel.SELLMASTER_CODE = row["SELLMASTER_CODE"].ToString();
                ysabnormalityModel.ABNORMALITY_DESC = row["ABNORMALITY_DESC"].ToString();
            }
            return ysabnormalityModel;
        }

        /// <summary>
        /// 仅保留ID列表中的数字、逗号、负号和空白
        /// </summary>
        /// <param name="idList"></param>
        /// <returns></returns>
        private static string SafeIdList(string idList)
        {
            // Drops every character other than digits, commas, '-' and whitespace, so "12,3a; 4"
            // becomes "12,3 4". The input must not be null; callers check it first or pass ?? "".
            return new string(idList.Where(c => char.IsDigit(c) || c == ',' || c == '-' || char.IsWhiteSpace(c)).ToArray());
        }
    }
}
