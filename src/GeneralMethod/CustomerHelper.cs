/*
 * Reads monthly customer statistics for one service area from the HIGHWAY_SELLDATA tables and
 * reshapes the first matching row into small chart-style models. Every public method builds the
 * same filter first. It uses a ServerpartId, else a ServerpartCode, else a ProvinceCode, else a
 * clause that matches nothing, then adds a STATISTICS_MONTH that defaults to the previous calendar
 * month. The four ratio methods splice that filter into literal SQL run through
 * CONFIGURATION.ExecuteDataTable and read the result columns by position, so each SELECT list and
 * its index reads must change together. The two description methods read CUSTOMER_ANALYSIS
 * instead: one returns a list sorted by type and one returns a single record found through
 * AddSearchParameter and Search. Every call works inside the caller's Transaction, and no state is
 * kept between calls.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Web;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 客户相关方法
    /// </summary>
    public class CustomerHelper
    {
        #region 基础信息
        /// <summary>
        /// 获取客户性别组成及年龄段组成
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="StatisticsType"></param>
        /// <param name="ProvinceCode"></param>
        /// <param name="ServerpartId"></param>
        /// <param name="ServerpartCode"></param>
        /// <param name="StatisticsMonth"></param>
        /// <returns></returns>
        public static List<CustomerAnalysisModel> GetCustomerRatio(Transaction transaction, int StatisticsType,string ProvinceCode, int? ServerpartId = null, string ServerpartCode = "", int? StatisticsMonth = null)
        {
            List<CustomerAnalysisModel> list = new List<CustomerAnalysisModel>();
            #region 搜索条件
            // The filter is built as raw SQL text, and the first matching branch wins. A
            // ServerpartId outranks ServerpartCode, which outranks ProvinceCode, so passing
            // several narrows to the first one only.
            string StrWhere2 = "WHERE ";
            if (ServerpartId.HasValue)
            {
                StrWhere2 += $"SERVERPART_ID = {ServerpartId}";
            }
            else if (!string.IsNullOrWhiteSpace(ServerpartCode))
            {
                // Doubling each single quote keeps the value inside its SQL string literal, so a
                // code containing an apostrophe still produces a well-formed clause.
                StrWhere2 += $"SERVERPART_CODE = '{ServerpartCode.Replace("'", "''")}'";
            }
            else if (!string.IsNullOrWhiteSpace(ProvinceCode))
            {
                // ProvinceCode is compared against the SERVERPART_CODE column, the same column the
                // ServerpartCode branch uses.
                StrWhere2 += $"SERVERPART_CODE = '{ProvinceCode.Replace("'", "''")}'";
            }
            else
            {
                // 1 = 2 is never true, so with no location given the query returns no rows and the
                // method returns an empty list rather than failing.
                StrWhere2 += "1 = 2";
            }
            if (!StatisticsMonth.HasValue)
            {
                // The default is the previous month as a yyyyMM integer. Called in January of year
                // Y it becomes (Y-1)*100+12, because AddMonths(-1) rolls the year back.
                StatisticsMonth = DateTime.Now.AddMonths(-1).ToString("yyyyMM").TryParseToInt();
            }
            // The month is inserted unquoted as a number, and it is always present because of the
            // default above.
            StrWhere2 += $" AND STATISTICS_MONTH = {StatisticsMonth}";
            #endregion

            // An empty table is assigned first, so a StatisticsType other than 1 or 2 skips both
            // cases, leaves zero rows and yields an empty list.
            DataTable dt = new DataTable();
            switch (StatisticsType)
            {
                // Head counts: column 0 is the name, 1–4 are the age bands 00, 90, 80 and 70 in
                // that order, 5 is male and 6 is female. The reads below rely on these positions.
                case 1:
                    dt = new CONFIGURATION(transaction).ExecuteDataTable($@"SELECT SERVERPART_NAME,COUNT_00,COUNT_90,COUNT_80,COUNT_70,COUNT_MALE,COUNT_FEMALE FROM HIGHWAY_SELLDATA.T_CUSTOMERGROUP {StrWhere2}");
                    break;
                // Amounts use the same column positions as case 1, so one set of index reads below
                // serves both tables.
                case 2:
                    dt = new CONFIGURATION(transaction).ExecuteDataTable($@"SELECT SERVERPART_NAME,AMOUNT_00,AMOUNT_90,AMOUNT_80,AMOUNT_70,AMOUNT_MALE,AMOUNT_FEMALE FROM HIGHWAY_SELLDATA.T_CUSTOMERGROUP_AMOUNT {StrWhere2}");
                    break;
            }
            // Only the first returned row is used; any further rows for the same filter are
            // ignored.
            if (dt.Rows.Count > 0)
            {
                // The list always holds three entries in a fixed order when data exists: male with
                // one value, female with one value, then the four age values.
                list.Add(new CustomerAnalysisModel()
                {
                    name = "男性",
                    data = new decimal[] { dt.Rows[0][5].TryParseToDecimal() }
                });
                list.Add(new CustomerAnalysisModel()
                {
                    name = "女性",
                    data = new decimal[] { dt.Rows[0][6].TryParseToDecimal() }
                });
                // The age array follows the SELECT order, so data[0] is the 00 band and data[3]
                // the 70 band.
                list.Add(new CustomerAnalysisModel()
                {
                    name = "年龄",
                    data = new decimal[] { dt.Rows[0][1].TryParseToDecimal(), dt.Rows[0][2].TryParseToDecimal(), dt.Rows[0][3].TryParseToDecimal(), dt.Rows[0][4].TryParseToDecimal() }
                });
            }
            return list;
        }
        /// <summary>
        /// 获取消费金额组成
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode"></param>
        /// <param name="ServerpartId"></param>
        /// <param name="ServerpartCode"></param>
        /// <param name="StatisticsMonth"></param>
        /// <returns></returns>
        public static List<CustomerAnalysisModel> GetCustomerConsumeRatio(Transaction transaction, string ProvinceCode, int? ServerpartId = null, string ServerpartCode = "", int? StatisticsMonth = null)
        {
            List<CustomerAnalysisModel> list = new List<CustomerAnalysisModel>();
            #region 搜索条件
            // This uses the same location precedence and default-month rule as GetCustomerRatio,
            // with no type switch: this method always reads T_CUSTOMER_CONSUME.
            string StrWhere2 = "WHERE ";
            if (ServerpartId.HasValue)
            {
                StrWhere2 += $"SERVERPART_ID = {ServerpartId}";
            }
            else if (!string.IsNullOrWhiteSpace(ServerpartCode))
            {
                StrWhere2 += $"SERVERPART_CODE = '{ServerpartCode.Replace("'", "''")}'";
            }
            else if (!string.IsNullOrWhiteSpace(ProvinceCode))
            {
                StrWhere2 += $"SERVERPART_CODE = '{ProvinceCode.Replace("'", "''")}'";
            }
            else
            {
                StrWhere2 += "1 = 2";
            }
            if (!StatisticsMonth.HasValue)
            {
                StatisticsMonth = DateTime.Now.AddMonths(-1).ToString("yyyyMM").TryParseToInt();
            }
            StrWhere2 += $" AND STATISTICS_MONTH = {StatisticsMonth}";
            #endregion
            // Eight columns: indexes 0–3 are male and 4–7 female, each in the band order 30, 60,
            // 90, 90U, which the two arrays below copy position by position.
            DataTable dt = new CONFIGURATION(transaction).ExecuteDataTable($@"SELECT 
                    COUNT_MALE_30,COUNT_MALE_60,COUNT_MALE_90,COUNT_MALE_90U,
                    COUNT_FEMALE_30,COUNT_FEMALE_60,COUNT_FEMALE_90,COUNT_FEMALE_90U 
                FROM HIGHWAY_SELLDATA.T_CUSTOMER_CONSUME {StrWhere2}");
            // No matching row gives an empty list; otherwise male comes before female.
            if (dt.Rows.Count > 0)
            {
                list.Add(new CustomerAnalysisModel()
                {
                    name = "男性",
                    data = new decimal[] { dt.Rows[0][0].TryParseToDecimal(), dt.Rows[0][1].TryParseToDecimal(), dt.Rows[0][2].TryParseToDecimal(), dt.Rows[0][3].TryParseToDecimal() }
                });
                list.Add(new CustomerAnalysisModel()
                {
                    name = "女性",
                    data = new decimal[] { dt.Rows[0][4].TryParseToDecimal(), dt.Rows[0][5].TryParseToDecimal(), dt.Rows[0][6].TryParseToDecimal(), dt.Rows[0][7].TryParseToDecimal() }
                });
            }
            return list;
        }
        /// <summary>
        /// 获取客户性别年龄组成
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode"></param>
        /// <param name="ServerpartId"></param>
        /// <param name="ServerpartCode"></param>
        /// <param name="StatisticsMonth"></param>
        /// <returns></returns>
        public static List<CustomerAnalysisModel> GetCustomerAgeRatio(Transaction transaction, string ProvinceCode, int? ServerpartId = null, string ServerpartCode = "", int? StatisticsMonth = null)
        {
            List<CustomerAnalysisModel> list = new List<CustomerAnalysisModel>();
            #region 搜索条件
            // This is the same filter as the other ratio methods: location by precedence, then a
            // month defaulting to last month.
            string StrWhere2 = "WHERE ";
            if (ServerpartId.HasValue)
            {
                StrWhere2 += $"SERVERPART_ID = {ServerpartId}";
            }
            else if (!string.IsNullOrWhiteSpace(ServerpartCode))
            {
                StrWhere2 += $"SERVERPART_CODE = '{ServerpartCode.Replace("'", "''")}'";
            }
            else if (!string.IsNullOrWhiteSpace(ProvinceCode))
            {
                StrWhere2 += $"SERVERPART_CODE = '{ProvinceCode.Replace("'", "''")}'";
            }
            else
            {
                StrWhere2 += "1 = 2";
            }
            if (!StatisticsMonth.HasValue)
            {
                StatisticsMonth = DateTime.Now.AddMonths(-1).ToString("yyyyMM").TryParseToInt();
            }
            StrWhere2 += $" AND STATISTICS_MONTH = {StatisticsMonth}";
            #endregion
            // Per gender the bands run 00, 90, 80, 70, so index 0 is male 00 and index 4 is female
            // 00.
            DataTable dt = new CONFIGURATION(transaction).ExecuteDataTable($@"SELECT 
                    COUNT_MALE_00,COUNT_MALE_90,COUNT_MALE_80,COUNT_MALE_70,
		            COUNT_FEMALE_00,COUNT_FEMALE_90,COUNT_FEMALE_80,COUNT_FEMALE_70 
                FROM HIGHWAY_SELLDATA.T_CUSTOMER_AGE {StrWhere2}");
            // Each entry's four values line up with the age bands in SELECT order.
            if (dt.Rows.Count > 0)
            {
                list.Add(new CustomerAnalysisModel()
                {
                    name = "男性",
                    data = new decimal[] { dt.Rows[0][0].TryParseToDecimal(), dt.Rows[0][1].TryParseToDecimal(), dt.Rows[0][2].TryParseToDecimal(), dt.Rows[0][3].TryParseToDecimal() }
                });
                list.Add(new CustomerAnalysisModel()
                {
                    name = "女性",
                    data = new decimal[] { dt.Rows[0][4].TryParseToDecimal(), dt.Rows[0][5].TryParseToDecimal(), dt.Rows[0][6].TryParseToDecimal(), dt.Rows[0][7].TryParseToDecimal() }
                });
            }
            return list;
        }
        /// <summary>
        /// 获取客户性别年龄消费组成
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode"></param>
        /// <param name="ServerpartId"></param>
        /// <param name="ServerpartCode"></param>
        /// <param name="StatisticsMonth"></param>
        /// <returns></returns>
        public static List<CustomerGroupModel> GetCustomerGroupRatio(Transaction transaction, string ProvinceCode, int? ServerpartId = null, string ServerpartCode = "", int? StatisticsMonth = null)
        {
            List<CustomerGroupModel> list = new List<CustomerGroupModel>();
            #region 搜索条件
            // This has the same filter construction as the other methods, so an empty location
            // still yields no rows.
            string StrWhere2 = "WHERE ";
            if (ServerpartId.HasValue)
            {
                StrWhere2 += $"SERVERPART_ID = {ServerpartId}";
            }
            else if (!string.IsNullOrWhiteSpace(ServerpartCode))
            {
                StrWhere2 += $"SERVERPART_CODE = '{ServerpartCode.Replace("'", "''")}'";
            }
            else if (!string.IsNullOrWhiteSpace(ProvinceCode))
            {
                StrWhere2 += $"SERVERPART_CODE = '{ProvinceCode.Replace("'", "''")}'";
            }
            else
            {
                StrWhere2 += "1 = 2";
            }
            if (!StatisticsMonth.HasValue)
            {
                StatisticsMonth = DateTime.Now.AddMonths(-1).ToString("yyyyMM").TryParseToInt();
            }
            StrWhere2 += $" AND STATISTICS_MONTH = {StatisticsMonth}";
            #endregion
            // 32 columns in a fixed grid: index = gender*16 + age*4 + band, where gender is male 0
            // or female 1, age runs 00, 90, 80, 70 and band runs 30, 60, 90, 90U. For example,
            // COUNT_FEMALE_80_60 is 16 + 2*4 + 1 = 25.
            DataTable dt = new CONFIGURATION(transaction).ExecuteDataTable($@"SELECT 
                    COUNT_MALE_00_30,COUNT_MALE_00_60,COUNT_MALE_00_90,COUNT_MALE_00_90U,COUNT_MALE_90_30,
		            COUNT_MALE_90_60,COUNT_MALE_90_90,COUNT_MALE_90_90U,COUNT_MALE_80_30,COUNT_MALE_80_60,
		            COUNT_MALE_80_90,COUNT_MALE_80_90U,COUNT_MALE_70_30,COUNT_MALE_70_60,COUNT_MALE_70_90,
		            COUNT_MALE_70_90U,COUNT_FEMALE_00_30,COUNT_FEMALE_00_60,COUNT_FEMALE_00_90,COUNT_FEMALE_00_90U,
		            COUNT_FEMALE_90_30,COUNT_FEMALE_90_60,COUNT_FEMALE_90_90,COUNT_FEMALE_90_90U,COUNT_FEMALE_80_30,
		            COUNT_FEMALE_80_60,COUNT_FEMALE_80_90,COUNT_FEMALE_80_90U,COUNT_FEMALE_70_30,COUNT_FEMALE_70_60,
		            COUNT_FEMALE_70_90,COUNT_FEMALE_70_90U 
                FROM HIGHWAY_SELLDATA.T_CUSTOMER_GAC {StrWhere2}");
            if (dt.Rows.Count > 0)
            {
                // Each gender gets 16 slots, one for each age and band pair, filled in column
                // order by the loop.
                CustomerGroupModel cs = new CustomerGroupModel();
                cs.data = new decimal[16][];
                // One Random serves every point. Random.Next(min, max) excludes max, so
                // ran.Next(1, 30) yields 1 to 29.
                Random ran = new Random();
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    int year = 0, month = 0;
                    // Column 0 starts the male model; at column 16 the finished male model is
                    // added and a fresh female one takes its place.
                    if (i == 0)
                    {
                        cs.name = "男性";
                    }
                    else if (i == 16)
                    {
                        list.Add(cs);
                        cs = new CustomerGroupModel();
                        cs.data = new decimal[16][];
                        cs.name = "女性";
                    }
                    // Case pairs i and i+16 share ranges, so both genders draw from the same
                    // bounds. The block of four (i / 4 within a gender) picks the year range, and
                    // the position inside the block picks the month range.
                    switch (i)
                    {
                        case 0:
                        case 16:
                            // For the first age block the year is drawn from 10 up to one below
                            // the current year minus 2000. The four month ranges step by thirty:
                            // 1–29, 31–59, 61–89 and 91–119.
                            year = ran.Next(10, DateTime.Now.Year - 2000);
                            month = ran.Next(1, 30);
                            break;
                        case 1:
                        case 17:
                            year = ran.Next(10, DateTime.Now.Year - 2000);
                            month = ran.Next(31, 60);
                            break;
                        case 2:
                        case 18:
                            year = ran.Next(10, DateTime.Now.Year - 2000);
                            month = ran.Next(61, 90);
                            break;
                        case 3:
                        case 19:
                            year = ran.Next(10, DateTime.Now.Year - 2000);
                            month = ran.Next(91, 120);
                            break;
                        case 4:
                        case 20:
                            // The year bounds follow the current year. The lower bound is
                            // Year-1999 and the exclusive upper bound is Year-1990, giving nine
                            // possible values; the later blocks shift the same way.
                            year = ran.Next(DateTime.Now.Year - 1999, DateTime.Now.Year - 1990);
                            month = ran.Next(1, 30);
                            break;
                        case 5:
                        case 21:
                            year = ran.Next(DateTime.Now.Year - 1999, DateTime.Now.Year - 1990);
                            month = ran.Next(31, 60);
                            break;
                        case 6:
                        case 22:
                            year = ran.Next(DateTime.Now.Year - 1999, DateTime.Now.Year - 1990);
                            month = ran.Next(61, 90);
                            break;
                        case 7:
                        case 23:
                            year = ran.Next(DateTime.Now.Year - 1999, DateTime.Now.Year - 1990);
                            month = ran.Next(91, 120);
                            break;
                        case 8:
                        case 24:
                            year = ran.Next(DateTime.Now.Year - 1989, DateTime.Now.Year - 1980);
                            month = ran.Next(1, 30);
                            break;
                        case 9:
                        case 25:
                            year = ran.Next(DateTime.Now.Year - 1989, DateTime.Now.Year - 1980);
                            month = ran.Next(31, 60);
                            break;
                        case 10:
                        case 26:
                            year = ran.Next(DateTime.Now.Year - 1989, DateTime.Now.Year - 1980);
                            month = ran.Next(61, 90);
                            break;
                        case 11:
                        case 27:
                            year = ran.Next(DateTime.Now.Year - 1989, DateTime.Now.Year - 1980);
                            month = ran.Next(91, 120);
                            break;
                        case 12:
                        case 28:
                            // The last age block uses a wider window, Year-1979 up to Year-1961,
                            // so it has nineteen possible values instead of nine.
                            year = ran.Next(DateTime.Now.Year - 1979, DateTime.Now.Year - 1960);
                            month = ran.Next(1, 30);
                            break;
                        case 13:
                        case 29:
                            year = ran.Next(DateTime.Now.Year - 1979, DateTime.Now.Year - 1960);
                            month = ran.Next(31, 60);
                            break;
                        case 14:
                        case 30:
                            year = ran.Next(DateTime.Now.Year - 1979, DateTime.Now.Year - 1960);
                            month = ran.Next(61, 90);
                            break;
                        case 15:
                        case 31:
                            year = ran.Next(DateTime.Now.Year - 1979, DateTime.Now.Year - 1960);
                            month = ran.Next(91, 120);
                            break;
                    }
                    // Each slot holds a triple [year, month, count]. Female columns are folded
                    // back into 0–15, so column 25 lands in female slot 9. If fewer than 32
                    // columns came back, the trailing slots stay null.
                    cs.data[i > 15 ? i - 16 : i] = new decimal[] { year, month, dt.Rows[0][i].TryParseToDecimal() };
                };
                // The female model is added only here, after the loop; the male one was added at
                // column 16. The list is male first, then female.
                list.Add(cs);
            }
            return list;
        }
        /// <summary>
        /// 获取客户贡献度描述列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="StatisticsMonth"></param>
        /// <param name="ServerpartId"></param>
        /// <param name="ServerpartCode"></param>
        /// <param name="ProvinceCode"></param>
        /// <param name="StatisticsType"></param>
        public static List<AnalysisDescModel> GetAnalysisDescList(Transaction transaction, int? StatisticsMonth = null, int? ServerpartId = null, string ServerpartCode = "", string ProvinceCode = "", int? StatisticsType = null)
        {
            List<AnalysisDescModel> list = new List<AnalysisDescModel>();
            #region 搜索条件
            // Unlike the ratio methods, this one passes the filter text to
            // CUSTOMER_ANALYSIS.FillDataTable rather than to a hand-written SELECT.
            string StrWhere2 = "WHERE ";
            if (ServerpartId.HasValue)
            {
                StrWhere2 += $"SERVERPART_ID = {ServerpartId}";
            }
            else if (!string.IsNullOrWhiteSpace(ServerpartCode))
            {
                StrWhere2 += $"SERVERPART_CODE = '{ServerpartCode.Replace("'", "''")}'";
            }
            else if (!string.IsNullOrWhiteSpace(ProvinceCode))
            {
                StrWhere2 += $"SERVERPART_CODE = '{ProvinceCode.Replace("'", "''")}'";
            }
            else
            {
                StrWhere2 += "1 = 2";
            }

            // The type filter is optional. With no StatisticsType, every type for the location and
            // month is returned.
            if (StatisticsType.HasValue)
            {
                StrWhere2 += $" AND STATISTICS_TYPE = {StatisticsType}";
            }
            if (!StatisticsMonth.HasValue)
            {
                StatisticsMonth = DateTime.Now.AddMonths(-1).ToString("yyyyMM").TryParseToInt();
            }
            StrWhere2 += $" AND STATISTICS_MONTH = {StatisticsMonth}";
            #endregion
            DataTable dt = new CUSTOMER_ANALYSIS(transaction).FillDataTable(StrWhere2);
            // Sorting through DefaultView and then calling ToTable gives a table in
            // STATISTICS_TYPE order, so the returned list is ordered by type whatever order the
            // rows were fetched in.
            dt.DefaultView.Sort = "STATISTICS_TYPE";
            foreach (DataRow dr in dt.DefaultView.ToTable().Rows)
            {
                AnalysisDescModel item = new AnalysisDescModel();
                // TryParseToInt turns the stored type into an int for the model.
                item.Statistics_Type = dr["STATISTICS_TYPE"].TryParseToInt();
                // Calling ToString on a DBNull value gives an empty string, so null text columns
                // become "" rather than throwing.
                item.Serverpart_Name = dr["SERVERPART_NAME"].ToString();
                item.Analysis_Content = dr["ANALYSIS_CONTENT"].ToString();
                item.Key_Content = dr["KEY_CONTENT"].ToString();
                list.Add(item);
            }
            return list;
        }
        /// <summary>
        /// 获取客户贡献度描述详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="StatisticsType"></param>
        /// <param name="StatisticsMonth"></param>
        /// <param name="ServerpartId"></param>
        /// <param name="ServerpartCode"></param>
        /// <param name="ProvinceCode"></param>
        public static AnalysisDescModel GetAnalysisDescDetail(Transaction transaction, int StatisticsType, int? StatisticsMonth = null, int? ServerpartId = null, string ServerpartCode = "", string ProvinceCode = "")
        {
            // If no record matches, this freshly created model is returned with its default
            // values, never null.
            AnalysisDescModel result = new AnalysisDescModel();
            CUSTOMER_ANALYSIS cUSTOMER_ANALYSIS = new CUSTOMER_ANALYSIS(transaction);
            // This has the same location precedence as the other methods, but values go to
            // AddSearchParameter as they are, without the quote doubling used in the string-built
            // filters.
            if (ServerpartId.HasValue)
            {
                cUSTOMER_ANALYSIS.AddSearchParameter("SERVERPART_ID", ServerpartId);
            }
            else if (!string.IsNullOrWhiteSpace(ServerpartCode))
            {
                cUSTOMER_ANALYSIS.AddSearchParameter("SERVERPART_CODE", ServerpartCode);
            }
            else if (!string.IsNullOrWhiteSpace(ProvinceCode))
            {
                cUSTOMER_ANALYSIS.AddSearchParameter("SERVERPART_CODE", ProvinceCode);
            }
            else
            {
                // This call stands where the other methods append 1 = 2 when no location is given.
                cUSTOMER_ANALYSIS.AddSearchParameter("1", 2);
            }
            // Unlike GetAnalysisDescList, the type is required here, which narrows the search to
            // one kind of description.
            cUSTOMER_ANALYSIS.AddSearchParameter("STATISTICS_TYPE", StatisticsType);
            if (!StatisticsMonth.HasValue)
            {
                StatisticsMonth = DateTime.Now.AddMonths(-1).ToString("yyyyMM").TryParseToInt();
            }
            cUSTOMER_ANALYSIS.AddSearchParameter("STATISTICS_MONTH", StatisticsMonth);
            // Fields are copied only when Search reports a match; otherwise the default model is
            // returned.
            if (cUSTOMER_ANALYSIS.Search())
            {
                // Reading .Value on a Nullable<int> throws InvalidOperationException if the found
                // record has no STATISTICS_TYPE.
                result.Statistics_Type = cUSTOMER_ANALYSIS.STATISTICS_TYPE.Value;
                result.Serverpart_Name = cUSTOMER_ANALYSIS.SERVERPART_NAME;
                result.Analysis_Content = cUSTOMER_ANALYSIS.ANALYSIS_CONTENT;
                result.Key_Content = cUSTOMER_ANALYSIS.KEY_CONTENT;
            }
            return result;
        }
        #endregion
    }
}
