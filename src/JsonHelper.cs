using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;

namespace AlsaRen.Common
{
    /// <summary>JSON texts that the tills upload and that the library hands back.</summary>
    public static class JsonHelper
    {
        /// <summary>The JSON array as a list of T; dates given in UTC (with Z or as /Date(ms)/) become local time. An empty text gives an empty list.</summary>
        public static List<T> JSONStringToListUTC<T>(string jsonString)
        {
            if (string.IsNullOrWhiteSpace(jsonString)) return new List<T>();
            return JsonConvert.DeserializeObject<List<T>>(jsonString, new JsonSerializerSettings
            {
                DateTimeZoneHandling = DateTimeZoneHandling.Local
            }) ?? new List<T>();
        }

        /// <summary>The data set as {"TABLENAME": [rows as objects], ...}; dates as yyyy/MM/dd HH:mm:ss.</summary>
        public static string DataSetToJson(DataSet dataSet)
        {
            return JsonConvert.SerializeObject(dataSet, new JsonSerializerSettings { DateFormatString = "yyyy/MM/dd HH:mm:ss" });
        }
    }
}
