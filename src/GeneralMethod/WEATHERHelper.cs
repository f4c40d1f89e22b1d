/*
 * Reads, pages, writes and soft-deletes rows of HIGHWAY_STORAGE.T_WEATHER through HIGHWAYPROINST
 * inside a caller-supplied Transaction, and separately fetches raw weather text for a coordinate
 * over HTTP. The list query builds a SQL WHERE clause from the search parameters and loads the
 * matching rows. It then does keyword filtering, sorting and paging in memory on the DataTable's
 * DefaultView, and maps each row with BindDataRowToModel, which the detail lookup also uses.
 * SynchroWEATHER updates when WEATHER_ID is set and inserts otherwise, taking new ids from the
 * SEQ_WEATHER sequence. GetWeather does not touch the table and returns the response body
 * unparsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Sql;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.HighWay.Storage.Business;
using HZQR.Common.Common;
using AlsaRen.Common.Model;
using AlsaRen.Common.GeneralMethod;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds only static methods; the constants below are its only shared state, and only
    /// GetWeather uses them.
    /// </summary>
    public class WEATHERHelper
    {
        /// <summary>
        /// GetWeather joins host and path into the request URL, sends it with this method, and puts
        /// appcode in the Authorization header as "APPCODE " plus the value.
        /// </summary>
        private const string host = "https://weather01.market.alicloudapi.com";
        private const string path = "/gps-to-weather";
        private const string method = "GET";
        private const string appcode = "YOUR_APPCODE";
 
        #region 公共信息
        /// <summary>
        /// 获取天气信息列表
        /// </summary> 
        /// <param name="transaction"></param>
        /// <param name="searchModel">搜索条件</param>
        /// <returns>天气信息列表</returns>
        public static List<WEATHERModel> GetWEATHERList(Transaction transaction,SearchModel<WEATHERModel> searchModel)
        {
            // Convenience overload for callers that do not need the total; the count is computed
            // and then discarded.
            int TotalCount =0;
            return GetWEATHERList(transaction, ref TotalCount, searchModel);
        }
        /// <summary>
        /// TotalCount is set to the number of rows left after the keyword filter and before paging,
        /// so a pager can show the full match count while only one page is returned.
        /// </summary>
        public static List<WEATHERModel> GetWEATHERList(Transaction transaction,ref int TotalCount, SearchModel<WEATHERModel> searchModel)
        {
            List<WEATHERModel> modelList = new List<WEATHERModel>();
            string whereSQL = "";
            string andSQL = "";

            if (searchModel.SearchParameter != null)
            {
                // The date-range and id-list parameter names are passed to GetWhereSQL and then
                // turned into SQL by hand below.
                whereSQL = OperationDataHelper<WEATHERModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "STATISTICS_DATE_Start", "STATISTICS_DATE_End", "SERVERPART_IDS");
                // WHERE is added only when a clause exists, so each following condition can choose
                // between " WHERE " and " AND " by checking for an empty string.
                if (whereSQL != "")
                {
                    whereSQL = " WHERE " + whereSQL;
                }
                if (searchModel.SearchParameter.STATISTICS_DATE_Start.TryParseToString() != "")
                {
                    // The date is stored as an eight-digit yyyyMMdd number, so the range is a
                    // plain numeric comparison; DateTime.Parse throws if the text is not a date.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "STATISTICS_DATE >= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.STATISTICS_DATE_End.TryParseToString() != "")
                {
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "STATISTICS_DATE <= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_DATE_End).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    int serverpartId;
                    // Ids are trimmed, and any that do not parse as int are dropped, so "12, x ,7"
                    // becomes "12,7".
                    string serverpartIds = string.Join(",", searchModel.SearchParameter.SERVERPART_IDS.Split(',')
                        .Select(id => id.Trim()).Where(id => int.TryParse(id, out serverpartId)));
                    if (serverpartIds == "")
                    {
                        // When no id survives, IN (NULL) is used; it matches no rows, so the
                        // filter still applies instead of being dropped.
                        serverpartIds = "NULL";
                    }
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + serverpartIds + ")";
                }
            }

            // With an empty whereSQL, every row of the table is loaded before the in-memory steps.
            DataTable dt = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction).ExecuteDataTable(@"SELECT * FROM HIGHWAY_STORAGE.T_WEATHER" + whereSQL);

            // Key lists column names; each gets "column like '%value%'" joined with " or ", so Key
            // "A,B" and Value "x" give "A like '%x%' or B like '%x%'". Single quotes in the value
            // are doubled for the RowFilter expression syntax.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keyWriteColumns = searchModel.keyWord.Key.Split(',');
                string keyValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (string column in keyWriteColumns)
                {
                    andSQL += (andSQL == "" ? "" : " or ") + column + @" like '%" + keyValue + @"%'";
                }
            }
            if (andSQL != "")
            {
                // The keyword match runs as a DataView RowFilter on the loaded rows, not in the
                // database query.
                dt.DefaultView.RowFilter = andSQL;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the filtered, sorted view, so the count and the paging below
            // work on that result.
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow drWEATHER in dt.Rows)
            {
                WEATHERModel weatherModel = new WEATHERModel();
                BindDataRowToModel(drWEATHER, weatherModel);
                modelList.Add(weatherModel);
            }

            return modelList;
        }
        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="drWEATHER"></param>
        /// <param name="weatherModel"></param>
        public static void BindDataRowToModel(DataRow drWEATHER, WEATHERModel weatherModel)
        {
            // DBNull cells turn into "" under ToString, so numeric and date properties are
            // assigned only when a value exists and keep their model defaults otherwise; text
            // columns are copied directly and become "" for DBNull.
            if (drWEATHER["WEATHER_ID"].ToString() != "")
            {
                weatherModel.WEATHER_ID = drWEATHER["WEATHER_ID"].TryParseToInt(0);
            }
            if (!string.IsNullOrWhiteSpace(drWEATHER["STATISTICS_DATE"].ToString()))
            {
                weatherModel.STATISTICS_DATE = drWEATHER["STATISTICS_DATE"].ToString().TranslateDateTime();
            }
            if (drWEATHER["STATISTICS_HOUR"].ToString() != "")
            {
                weatherModel.STATISTICS_HOUR = drWEATHER["STATISTICS_HOUR"].TryParseToShort(0);
            }
            if (drWEATHER["SERVERPART_ID"].ToString() != "")
            {
                weatherModel.SERVERPART_ID = drWEATHER["SERVERPART_ID"].TryParseToInt(0);
            }
            weatherModel.SERVERPART_NAME = drWEATHER["SERVERPART_NAME"].ToString();
            weatherModel.CUR_WEATHER = drWEATHER["CUR_WEATHER"].ToString();
            weatherModel.CUR_WEATHER_PIC = drWEATHER["CUR_WEATHER_PIC"].ToString();
            if (drWEATHER["CUR_AIR_TEMPERATURE"].ToString() != "")
            {
                weatherModel.CUR_AIR_TEMPERATURE = drWEATHER["CUR_AIR_TEMPERATURE"].TryParseToDouble(0);
            }
            weatherModel.DAY_WEATHER = drWEATHER["DAY_WEATHER"].ToString();
            weatherModel.DAY_WEATHER_PIC = drWEATHER["DAY_WEATHER_PIC"].ToString();
            if (drWEATHER["DAY_AIR_TEMPERATURE"].ToString() != "")
            {
                weatherModel.DAY_AIR_TEMPERATURE = drWEATHER["DAY_AIR_TEMPERATURE"].TryParseToDouble(0);
            }
            weatherModel.NIGHT_WEATHER = drWEATHER["NIGHT_WEATHER"].ToString();
            weatherModel.NIGHT_WEATHER_PIC = drWEATHER["NIGHT_WEATHER_PIC"].ToString();
            if (drWEATHER["NIGHT_AIR_TEMPERATURE"].ToString() != "")
            {
                weatherModel.NIGHT_AIR_TEMPERATURE = drWEATHER["NIGHT_AIR_TEMPERATURE"].TryParseToDouble(0);
            }
            if (drWEATHER["WEATHER_STATE"].ToString() != "")
            {
                weatherModel.WEATHER_STATE = drWEATHER["WEATHER_STATE"].TryParseToShort(0);
            }
            if (drWEATHER["RECORD_DATE"].ToString() != "")
            {
                weatherModel.RECORD_DATE = drWEATHER["RECORD_DATE"].TryParseToDateTime();
            }          
        }
        /// <summary>
        /// 查看详情
        /// </summary> 
        /// <param name="transaction"></param> 
        /// <param name="WEATHERId">天气主键Id</param> 
        /// <returns>返回实体</returns>
        public static WEATHERModel GetWEATHERDetail(Transaction transaction, int WEATHERId)
        {
            WEATHERModel weatherModel = new WEATHERModel();
            // A missing id yields an empty model rather than null, so callers must check
            // WEATHER_ID.
            string whereSql = @"WHERE WEATHER_ID = " + WEATHERId.ToString();
            DataTable dt = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction).ExecuteDataTable(@"SELECT * FROM HIGHWAY_STORAGE.T_WEATHER " + whereSql);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], weatherModel);
            }
            return weatherModel;
        }

        /// <summary>
        /// Saves one weather record: it updates an existing row, or inserts a new one with a
        /// sequence id. It returns false only when an update targets an id that is not in the
        /// table.
        /// </summary>
        public static bool SynchroWEATHER(Transaction transaction, WEATHERModel weatherModel)
        {
            bool resutValue = true;

            #region 各表自定义变量
            // searchparameters names the model's query-only properties for GetTableExcuteSQL, and
            // columnValues supplies column values already formatted for SQL.
            List<string> searchparameters = new List<string>();
            Dictionary<string, string> columnValues = new Dictionary<string, string>();
            string tablename = "HIGHWAY_STORAGE.T_WEATHER";
            string IdcolumnName = "WEATHER_ID";
            string sequencename = "SEQ_WEATHER";
            SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST busTable = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
            searchparameters.Add("STATISTICS_DATE_Start");
            searchparameters.Add("STATISTICS_DATE_End");
            searchparameters.Add("SERVERPART_IDS");
            #endregion
            if (!string.IsNullOrWhiteSpace(weatherModel.STATISTICS_DATE))
            {
                // STATISTICS_DATE is written in the same yyyyMMdd form that the list filter
                // compares against; an empty date is written as the literal NULL.
                columnValues.Add("STATISTICS_DATE", DateTime.Parse(weatherModel.STATISTICS_DATE).ToString("yyyyMMdd"));
            }
            else
            {
                columnValues.Add("STATISTICS_DATE", "NULL");
            }


            #region 处理方法，核心
            string sqlAll = "";
            if (weatherModel.WEATHER_ID != null)
            {
                string whereSql = " WHERE WEATHER_ID = " + weatherModel.WEATHER_ID.ToString();
                if (busTable.ExecuteDataTable(@"SELECT * FROM HIGHWAY_STORAGE.T_WEATHER" + whereSql).Rows.Count > 0)
                {
                    // The flag 1 is passed with the WHERE clause for an update; the row must exist
                    // first, so an unknown id writes nothing.
                    sqlAll = OperationDataHelper<WEATHERModel>.GetTableExcuteSQL(weatherModel, 1, tablename, IdcolumnName, sequencename, columnValues, searchparameters, whereSql);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // The new id is read from the sequence before the insert and stored on the passed
                // model, so the caller sees the assigned WEATHER_ID afterwards.
                DataTable dtSeq = busTable.ExecuteDataTable(@"SELECT " + sequencename + ".NEXTVAL FROM DUAL");
                weatherModel.WEATHER_ID = dtSeq.Rows[0][0].TryParseToInt(0);
                sqlAll = OperationDataHelper<WEATHERModel>.GetTableExcuteSQL(weatherModel, 0, tablename, IdcolumnName, sequencename, columnValues, searchparameters, "");
            }
            // The result is true once the statement runs; the affected row count is not checked
            // here.
            busTable.ExecuteNonQuery(sqlAll);
            #endregion

            return resutValue;
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="transaction"></param> 
        /// <param name="WEATHERId">天气主键Id</param> 
        /// <returns></returns>
        public static bool DeleteWEATHER(Transaction transaction, int? WEATHERId)
        {
            bool resutValue = false;

            if (WEATHERId != null)
            {

                // Deletion is logical: WEATHER_STATE is set to 0 and the row stays in the table.
                string updateSql = "UPDATE HIGHWAY_STORAGE.T_WEATHER SET WEATHER_STATE = 0 WHERE WEATHER_ID = " + WEATHERId.ToString();

                // The result is true only when at least one row changed; a null id returns false
                // without running a query.
                if (new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction).ExecuteNonQuery(updateSql)>0)
                {
                    resutValue = true;
                }
            }
            return resutValue;
        }
        #endregion

        ///<summary>
        ///根据经纬度计算天气
        ///</summary>
        ///<returns></returns>
        public static string GetWeather(string longitude, string latitude)
        {
            //根绝经纬度获取天气
            String querys = "from=5&lng=" + longitude + "&lat=" + latitude + "&needMoreDay=0&needIndex=0&needHourData=0&need3HourForcast=0&needAlarm=0";
            // The coordinates are appended as given, and the need* switches are all 0; the request
            // has no body.
            String bodys = "";
            String url = host + path;
            System.Net.HttpWebRequest httpRequest = null;

            // querys is never empty here, so the query string is always appended.
            if (0 < querys.Length)
            {
                url = url + "?" + querys;
            }

            // host is an https constant, so this branch is the one taken. ServicePointManager's
            // callback is process-wide, so setting it affects every HTTPS request the application
            // makes afterwards.
            if (host.Contains("https://"))
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CheckValidationResult);
                httpRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.CreateDefault(new System.Uri(url));
            }
            else
            {
                httpRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
            }

            httpRequest.Method = method;
            httpRequest.Headers.Add("Authorization", "APPCODE " + appcode);
            // bodys is empty, so for this GET no request stream is opened.
            if (0 < bodys.Length)
            {
                byte[] data = Encoding.UTF8.GetBytes(bodys);
                using (System.IO.Stream stream = httpRequest.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }

            // HttpWebRequest.GetResponse throws WebException for error status codes, so only
            // successful responses reach the reader; the whole body is returned as text.
            using (System.Net.HttpWebResponse httpResponse = (System.Net.HttpWebResponse)httpRequest.GetResponse())
            using (System.IO.StreamReader reader = new System.IO.StreamReader(httpResponse.GetResponseStream()))
            {
                string result = reader.ReadToEnd();
                reader.Close();
                return result;
            }
        }

        /// <summary>
        /// Accepts a server certificate only when no SSL policy error was reported, which matches
        /// the framework's normal validation outcome.
        /// </summary>
        public static bool CheckValidationResult(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            return errors == System.Net.Security.SslPolicyErrors.None;
        }
    }
}
