// Stand-in for the members of the framework's generated HighWay table classes that are not columns:
// the encrypted keys, the column-name constants and the helper queries that the files call on them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.HighWay
{
    /// <summary>Shared pieces of the helper queries below.</summary>
    internal static class HighWayData
    {
        /// <summary>The whole numbers of a comma- or space-separated list, for an IN (...) list; "" when there are none.</summary>
        internal static string NumberList(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return "";
            return string.Join(",", text.Split(new[] { ',', ' ', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(t => t.Trim()).Where(t => long.TryParse(t, out _)).Distinct());
        }

        internal static Dictionary<string, object> Args(params object[] values)
        {
            var args = new Dictionary<string, object>();
            for (int i = 0; i < values.Length; i++) args["p" + i] = values[i];
            return args;
        }

        /// <summary>The shop codes (service area code followed by shop code) of the shops that the clause picks, comma-joined.</summary>
        internal static string ShopCodes(Transaction transaction, string where, Dictionary<string, object> args, string businessType)
        {
            if (!string.IsNullOrWhiteSpace(businessType))
            {
                where += " AND A.SHOPTRADE = @trade";
                args["trade"] = businessType.Trim();
            }
            DataTable table = transaction.ExecuteDataTable("SELECT DISTINCT A.SERVERPART_CODE || A.SHOPCODE AS SHOP_CODE FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP A " +
                "WHERE A.SHOPCODE IS NOT NULL AND " + where + " ORDER BY 1", args);
            return string.Join(",", table.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        /// <summary>The text of a value as a change log shows it: dates without the time when it is midnight.</summary>
        internal static string Text(object value)
        {
            if (value == null) return "";
            if (value is DateTime date) return date.TimeOfDay == TimeSpan.Zero ? date.ToString("yyyy/MM/dd") : date.ToString("yyyy/MM/dd HH:mm:ss");
            return value.ToString();
        }

        /// <summary>Whether a stored value and the text of a new one differ (dates and numbers compared as such).</summary>
        internal static bool Differs(object stored, string text)
        {
            string old = Text(stored);
            text = text ?? "";
            if (old == text) return false;
            if (stored is DateTime date && DateTime.TryParse(text, out DateTime parsed)) return date != parsed;
            if (stored != null && !(stored is string) && decimal.TryParse(old, out decimal a) && decimal.TryParse(text, out decimal b)) return a != b;
            return true;
        }
    }
}

namespace SuperMap.RealEstate.HighWay.Storage.Business
{
    public partial class SERVERPART
    {
        /// <summary>Column names of T_SERVERPART.</summary>
        public static class _
        {
            public const string SERVERPART_CODE = "SERVERPART_CODE";
        }

        public string SERVERPART_ID_Encrypt { set { SetEncryptedKey(value); } }

        /// <summary>The ids, comma-joined, of the service areas in the cities or provinces that a user's city authority
        /// (division codes separated by spaces or commas) names.</summary>
        public string GetPassportServerPartID(string cityAuthority)
        {
            string codes = HighWayData.NumberList(cityAuthority);
            if (codes == "") return "";
            DataTable table = ExecuteDataTable("SELECT SERVERPART_ID FROM " + TableName + " WHERE CITY_CODE IN (" + codes +
                ") OR PROVINCE_CODE IN (" + codes + ") ORDER BY SERVERPART_ID");
            return string.Join(",", table.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }
    }

    public partial class SERVERPARTSHOP
    {
        public string SERVERPARTSHOP_ID_Encrypt { set { SetEncryptedKey(value); } }

        /// <summary>The shop codes of the service areas with these ids (comma-separated), of one business type when it is given.</summary>
        public static string GetSPShopCodeSBySPID(Transaction transaction, string serverpartIds, string businessType)
        {
            string ids = HighWayData.NumberList(serverpartIds);
            if (ids == "") return "";
            return HighWayData.ShopCodes(transaction, "A.SERVERPART_ID IN (" + ids + ")", new Dictionary<string, object>(), businessType);
        }

        /// <summary>The shop codes of the service area with this code, of one business type when it is given.</summary>
        public static string GetSPShopCodeSBySPCode(Transaction transaction, string serverpartCode, string businessType)
        {
            return HighWayData.ShopCodes(transaction, "A.SERVERPART_CODE = @code", HighWayData.Args().With("code", serverpartCode), businessType);
        }

        /// <summary>The shop codes of every service area of a province (its id in the division dictionary, as T_SERVERPART keeps it).</summary>
        public static string GetSPShopCodeSByProvinceCode(Transaction transaction, string provinceCode, string businessType)
        {
            return HighWayData.ShopCodes(transaction, "EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPART B WHERE B.SERVERPART_ID = A.SERVERPART_ID AND B.PROVINCE_CODE = @province)",
                HighWayData.Args().With("province", provinceCode), businessType);
        }

        /// <summary>The shop codes of a province that uniform pricing reaches: all its service areas, or those of serverpartIds when given.</summary>
        public static string GetUniformSPShopCodeS(Transaction transaction, string provinceCode, string serverpartIds, string businessType)
        {
            string where = "EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPART B WHERE B.SERVERPART_ID = A.SERVERPART_ID AND B.PROVINCE_CODE = @province)";
            string ids = HighWayData.NumberList(serverpartIds);
            if (ids != "") where += " AND A.SERVERPART_ID IN (" + ids + ")";
            return HighWayData.ShopCodes(transaction, where, HighWayData.Args().With("province", provinceCode), businessType);
        }

        /// <summary>Writes a snapshot of the stored shop to T_SERVERPARTSHOP_LOG, described by the fields whose new values
        /// differ from the ones this object holds; nothing when none differ. passport gives the operator (its ID and Name).</summary>
        public bool SaveModifyLog(string sellerId, string shopName, string shopTrade, string shopRegion, string shopIndex,
            string shopShortName, string isValid, string businessTrade, string businessBrand, string statisticsType,
            string businessType, string businessState, string businessRegion, string businessNature, string statisticType,
            string settlingAccounts, string businessDate, string businessEndDate, int? serverpartShopId, string shopDesc, object passport)
        {
            var changes = new StringBuilder();
            void Compare(string column, string value)
            {
                object stored = GetType().GetProperty(column).GetValue(this);
                if (HighWayData.Differs(stored, value))
                    changes.AppendFormat(" {0}:[{1}]改为[{2}],", column, HighWayData.Text(stored), value);
            }
            Compare("SELLER_ID", sellerId); Compare("SHOPNAME", shopName); Compare("SHOPTRADE", shopTrade);
            Compare("SHOPREGION", shopRegion); Compare("SERVERPARTSHOP_INDEX", shopIndex); Compare("SHOPSHORTNAME", shopShortName);
            Compare("ISVALID", isValid); Compare("BUSINESS_TRADE", businessTrade); Compare("BUSINESS_BRAND", businessBrand);
            Compare("STATISTICS_TYPE", statisticsType); Compare("BUSINESS_TYPE", businessType); Compare("BUSINESS_STATE", businessState);
            Compare("BUSINESS_REGION", businessRegion); Compare("BUSINESS_NATURE", businessNature); Compare("STATISTIC_TYPE", statisticType);
            Compare("SETTLINGACCOUNTS", settlingAccounts); Compare("BUSINESS_DATE", businessDate); Compare("BUSINESS_ENDDATE", businessEndDate);
            Compare("SERVERPARTSHOP_DESC", shopDesc);
            int? shopId = serverpartShopId ?? SERVERPARTSHOP_ID;
            if (changes.Length == 0 || shopId == null) return true;
            object staffId = passport == null ? null : passport.GetType().GetProperty("ID")?.GetValue(passport);
            object staffName = passport == null ? null : passport.GetType().GetProperty("Name")?.GetValue(passport);
            string description = string.Format("{0}在{1:yyyy-MM-dd HH:mm:ss}修改门店信息：{2}", staffName, DateTime.Now, changes.ToString().TrimEnd(','));
            const string columns = "SERVERPARTSHOP_ID,SHOPTRADE,SHOPNAME,SHOPSHORTNAME,ISVALID,SERVERPARTSHOP_INDEX,TOPPERSON,TOPPERSON_MOBILE," +
                "LINKMAN,LINKMAN_MOBILE,SERVERPART_ID,SERVERPART_NAME,SHOPREGION,SHOPCODE,ROYALTYRATE,BUSINESS_UNIT,BUSINESS_DATE," +
                "BUS_STARTDATE,BUSINESSAREA,SETTLINGACCOUNTS,SELLER_ID,BUSINESS_TYPE,BUSINESS_STATE,BUSINESS_REGION,BUSINESS_NATURE," +
                "STATISTIC_TYPE,BUSINESS_ENDDATE,REGISTERCOMPACT_ID,BUSINESS_TRADE,BUSINESS_BRAND,STATISTICS_TYPE";
            return ExecuteNonQuery("INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP_LOG (" + columns + ",STAFF_ID,STAFF_NAME,OPERATE_DATE,SERVERPARTSHOP_DESC) " +
                "SELECT " + columns + ",@p0,@p1,SYSDATE,@p2 FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP WHERE SERVERPARTSHOP_ID = @p3",
                HighWayData.Args(staffId, staffName, description, shopId)) > 0;
        }
    }

    public partial class COMMODITY
    {
        private string _provinceTable;

        /// <summary>The commodity table of a province: T_COMMODITY for none or the default province (setting PROVINCE_CODE),
        /// else T_COMMODITY_ and the province code (given as "340000" or as the suffix "_340000").</summary>
        public override string TableName
        {
            get { return _provinceTable ?? base.TableName; }
        }

        /// <summary>The province tables share the sequence of T_COMMODITY.</summary>
        public override string SequenceName
        {
            get { return SchemaOf(GetType()) + ".SEQ_COMMODITY"; }
        }

        public bool Select(string province) { return OnProvinceTable(province, () => Select()); }

        public bool Insert(string province) { return OnProvinceTable(province, () => Insert()); }

        public bool Delete(string province) { return OnProvinceTable(province, () => Delete()); }

        public DataTable FillDataTable(string whereClause, string province) { return OnProvinceTable(province, () => FillDataTable(whereClause)); }

        private T OnProvinceTable<T>(string province, Func<T> action)
        {
            string code = (province ?? "").Trim().TrimStart('_');
            if (code != "" && !code.All(char.IsDigit)) throw new ArgumentException("Not a province code: " + province);
            string table = base.TableName;
            if (code != "" && code != System.Configuration.ConfigurationManager.AppSettings["PROVINCE_CODE"]) table += "_" + code;
            _provinceTable = table;
            try { return action(); }
            finally { _provinceTable = null; }
        }

        /// <summary>The next free eight-digit commodity code of a province.</summary>
        public string GetCommodityCode(string provinceCode)
        {
            DataTable table = ExecuteDataTable("SELECT COMMODITY_CODE FROM " + TableName + " WHERE PROVINCE_CODE = @p0", HighWayData.Args(provinceCode));
            long last = table.Rows.Cast<DataRow>().Select(r => long.TryParse(r[0].ToString(), out long code) && r[0].ToString().Length <= 8 ? code : 0).DefaultIfEmpty(0).Max();
            return (last + 1).ToString().PadLeft(8, '0');
        }

        /// <summary>Whether another commodity of the service area and business type already has this hotkey,
        /// in the commodity table of the province (as Select(province) picks it).</summary>
        public bool IsDuplicateHotKey(string commodityId, string hotKey, string serverpartId, string businessType, string province)
        {
            return OnProvinceTable(province, () =>
            {
                string sql = "SELECT COUNT(1) FROM " + TableName + " WHERE COMMODITY_HOTKEY = @p0 AND SERVERPART_ID = @p1";
                var args = HighWayData.Args(hotKey, serverpartId);
                if (!string.IsNullOrWhiteSpace(businessType)) { sql += " AND BUSINESSTYPE = @p2"; args["p2"] = businessType; }
                if (!string.IsNullOrWhiteSpace(commodityId)) { sql += " AND COMMODITY_ID <> @p3"; args["p3"] = commodityId; }
                return Convert.ToInt32(ExecuteDataTable(sql, args).Rows[0][0]) > 0;
            });
        }
    }

    public partial class COMMODITYTYPE
    {
        public string COMMODITYTYPE_ID_Encrypt { set { SetEncryptedKey(value); } }

        /// <summary>Sets typeIds to parentIds followed by the ids of every type below them (by COMMODITYTYPE_PID), comma-joined.
        /// otherWhere narrows the types looked at; invalid types count only with includeInvalid; types, when given, is the
        /// T_COMMODITYTYPE rows to search instead of the table.</summary>
        public void GetSubCommodityType(ref string typeIds, string parentIds, string otherWhere = "", bool includeInvalid = false, DataTable types = null)
        {
            var result = HighWayData.NumberList(parentIds).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (result.Count == 0) return;
            if (types == null)
            {
                var where = new List<string>();
                if (!includeInvalid) where.Add("(COMMODITYTYPE_VALID IS NULL OR COMMODITYTYPE_VALID <> 0)");
                if (!string.IsNullOrWhiteSpace(otherWhere)) where.Add("(" + otherWhere + ")");
                types = ExecuteDataTable("SELECT COMMODITYTYPE_ID, COMMODITYTYPE_PID FROM " + TableName + (where.Count == 0 ? "" : " WHERE " + string.Join(" AND ", where)));
            }
            var children = types.Rows.Cast<DataRow>().Where(r => r["COMMODITYTYPE_PID"] != DBNull.Value)
                .ToLookup(r => r["COMMODITYTYPE_PID"].ToString(), r => r["COMMODITYTYPE_ID"].ToString());
            var seen = new HashSet<string>(result);
            for (int i = 0; i < result.Count; i++)
                foreach (string child in children[result[i]])
                    if (seen.Add(child)) result.Add(child);
            typeIds = string.Join(",", result);
        }
    }

    public partial class COMMODITY_BUSINESS
    {
        /// <summary>Gives the commodity a 13-digit barcode when it has none: "2600", its id as eight digits
        /// and the EAN-13 check digit.</summary>
        public void GetCommodityBarCode()
        {
            if (!string.IsNullOrWhiteSpace(COMMODITY_BARCODE)) return;
            if (COMMODITY_BUSINESS_ID == null) return;
            string code = "2600" + (COMMODITY_BUSINESS_ID.Value % 100000000).ToString("D8");
            int sum = 0;
            for (int i = 0; i < 12; i++) sum += (code[i] - '0') * (i % 2 == 0 ? 1 : 3);
            COMMODITY_BARCODE = code + ((10 - sum % 10) % 10);
        }
    }

    public partial class CUSTOMTYPE
    {
        public string CUSTOMTYPE_ID_Encrypt { set { SetEncryptedKey(value); } }
    }

    public partial class MERCHANTS
    {
        public string MERCHANTS_ID_Encrypt { set { SetEncryptedKey(value); } }
    }

    public partial class USERDEFINEDTYPE
    {
        public string USERDEFINEDTYPE_ID_Encrypt { set { SetEncryptedKey(value); } }
    }
}

namespace SuperMap.RealEstate.HighWay.SellData.Business
{
    public partial class ABNORMALAUDIT
    {
        public string ABNORMALAUDIT_ID_Encrypt { set { SetEncryptedKey(value); } }
    }

    public partial class ENDACCOUNT
    {
        public string ENDACCOUNT_ID_Encrypt
        {
            get { return ENDACCOUNT_ID == null ? null : HZQR.Common.EncryptExtensions.ToEncrypt(ENDACCOUNT_ID); }
            set { SetEncryptedKey(value); }
        }

        /// <summary>Records in PLATFORM_FRAMEWORK.T_OPERATELOG (type 3001, module 4146) the columns of a settlement whose
        /// values in the object differ from the stored row, before the object is written.</summary>
        public static void SaveModifyLog(Transaction transaction, ENDACCOUNT endaccount, int? staffId, string staffName)
        {
            if (endaccount == null || endaccount.ENDACCOUNT_ID == null) return;
            var stored = new ENDACCOUNT(transaction) { ENDACCOUNT_ID = endaccount.ENDACCOUNT_ID };
            if (!stored.Select()) return;
            var changes = new StringBuilder();
            foreach (var property in typeof(ENDACCOUNT).GetProperties().Where(p => p.CanRead && p.CanWrite && p.DeclaringType == typeof(ENDACCOUNT) && !p.Name.EndsWith("_Encrypt")))
            {
                object value = property.GetValue(endaccount);
                if (value == null) continue;
                object old = property.GetValue(stored);
                if (HighWayData.Differs(old, HighWayData.Text(value)))
                    changes.AppendFormat(" {0}:[{1}]改为[{2}],", property.Name, HighWayData.Text(old), HighWayData.Text(value));
            }
            if (changes.Length == 0) return;
            string description = (stored.SERVERPART_NAME + stored.SHOPNAME + "【" + stored.MACHINECODE + "】" + HighWayData.Text(stored.ENDACCOUNT_DATE) + "：" + changes).TrimEnd(',');
            SaveStateChangeLog(transaction, stored.KeyID, stored.STATISTICS_DATE?.ToString("yyyyMMddHHmmss"), stored.SERVERPART_ID, stored.SHOPCODE,
                3001, description, staffId, staffName, "", "4146");
        }

        /// <summary>Records a change of a settlement in PLATFORM_FRAMEWORK.T_OPERATELOG: the settlement id as MODULE_ID, the module's
        /// name and guid from T_MODULE, the shop from T_SERVERPARTSHOP and the statistics date (yyyyMMddHHmmss) as BUSINESS_DATE.
        /// As the files' own log inserts do, nothing is written when no shop has this service area and shop code.</summary>
        public static void SaveStateChangeLog(Transaction transaction, string endaccountId, string businessDate, int? serverpartId, string shopCode,
            int operateLogType, string description, int? staffId, string staffName, string userPassport, string moduleId)
        {
            transaction.ExecuteNonQuery(@"INSERT INTO PLATFORM_FRAMEWORK.T_OPERATELOG (
                    OPERATELOG_ID,OPERATELOG_TYPE,USER_ID,USER_NAME,USER_PASSPORT,MODULE_ID,MODULE_NAME,MODULE_GUID,
                    SERVERPART_ID,SERVERPART_CODE,SERVERPARTSHOP_ID,SHOPCODE,BUSINESSTYPE,BUSINESS_DATE,OPERATE_DATE,OPERATELOG_DESC)
                SELECT PLATFORM_FRAMEWORK.SEQ_OPERATELOG.NEXTVAL,@p0,@p1,@p2,@p3,@p4,A.MODULE_NAME,A.MODULE_GUID,
                    B.SERVERPART_ID,B.SERVERPART_CODE,B.SERVERPARTSHOP_ID,B.SHOPCODE,B.SHOPTRADE,@p8,SYSDATE,@p9
                FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP B LEFT JOIN PLATFORM_FRAMEWORK.T_MODULE A ON A.MODULE_ID = @p5
                WHERE B.SERVERPART_ID = @p6 AND B.SHOPCODE = @p7",
                HighWayData.Args(operateLogType, staffId, staffName, userPassport, endaccountId, moduleId, serverpartId, shopCode, businessDate, description));
        }
    }
}

namespace SuperMap.RealEstate.HighWay.Running.Business
{
    public partial class HIGHWAYPROINST
    {
        private SuperMap.RealEstate.WorkFlow.Instance.Business.ProInst _proInst;

        public string HIGHWAYPROINST_ID_Encrypt { set { SetEncryptedKey(value); } }

        /// <summary>The workflow process instance (Proinst_ID) that this business instance runs in; null when there is none.</summary>
        public SuperMap.RealEstate.WorkFlow.Instance.Business.ProInst __ProInst
        {
            get
            {
                if (Proinst_ID == null) return null;
                if (_proInst == null || _proInst.ProInst_ID != Proinst_ID)
                {
                    var proInst = new SuperMap.RealEstate.WorkFlow.Instance.Business.ProInst(this) { ProInst_ID = Proinst_ID };
                    _proInst = proInst.Select() ? proInst : null;
                }
                return _proInst;
            }
        }

        /// <summary>Stand-in for the framework's push of an approval message to the finance system, an outside
        /// service that is not part of this library: nothing is sent.</summary>
        public void PushFinanceMessage(int highwayProinstId, string provinceCode, int pushType, int operationType,
            string nextStaffIds = "", int? approvedStaffId = null, string approvedStaffName = "")
        {
        }
    }
}

namespace SuperMap.RealEstate.HighWay
{
    internal static class DictionaryExtensions
    {
        internal static Dictionary<string, object> With(this Dictionary<string, object> args, string name, object value)
        {
            args[name] = value;
            return args;
        }
    }
}
