/*
 * Looks up highway service areas and their shops, either through the business entity classes bound
 * to a Transaction or through SQL strings run on an OracleHelper, and returns model objects,
 * entities or DataTables. Several lookups follow the same sequence: read a hash in Redis database
 * 5, query the database on a miss, build the model, and write it back to the same hash. The caches
 * are the only shared state: MemberShipShop holds per-member code lists, while ServerpartShopInfo
 * and ServerpartShopById hold shop models. ToNumberList and ToQuotedList normalise comma-separated
 * inputs before they are placed into SQL IN clauses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.HighWay.Storage.Business;
using HZQR.Common;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using System.Text;
using System.Data;
using AlsaRen.Common.Model;
using MSP = SuperMap.RealEstate.MobileServicePlatform.Business;
using Newtonsoft.Json.Linq;
namespace AlsaRen.Common
{
    /// <summary>
    /// 服务区基本信息
    /// </summary>
    public class Serverpart
    {
      /// <summary>
      /// Fills two comma-separated lists for a membership: the distinct province codes and the
      /// combined service-area-plus-shop codes the member may access. The lists are served from the
      /// MemberShipShop hash when present; otherwise they are built from the member's shop
      /// permission rows and then cached.
      /// </summary>
      public static void GetServerpartShopCode(Transaction transaction, int membershipId, ref string provinceCodes, ref string serverpartShopCodes)
      {
        // The ref arguments are reset first, so callers never see the values they passed in. If no
        // member is found, both stay empty and nothing is cached.
        provinceCodes = "";
        serverpartShopCodes = "";
        RedisHelp.RedisHelper redisHelper = new RedisHelp.RedisHelper(5);
        if (redisHelper.HashExists("MemberShipShop", membershipId.ToString()))
        {
          string jlist = redisHelper.HashGet("MemberShipShop", membershipId.ToString());
          var jsonObj = new JObject();
          // The cached JSON must hold both properties; if either is missing, the indexer yields
          // null and ToString throws.
          jsonObj = JObject.Parse(jlist);
          provinceCodes = jsonObj["provinceCodes"].ToString();

          serverpartShopCodes = jsonObj["serverpartShopCodes"].ToString();

          return;
        }
        // The member is resolved with a fixed application id, so the permission rows come from
        // that application's member record.
        RedisMember member = Member.GetBusinessMember(transaction, membershipId, "wx_logistics_appid_placeholder");
        if (member != null)
        {
          int userId = 0;
          userId = TypeParseExtenions.TryParseToInt(member.UserId);
          DataTable dtShopper = Member.GetShopPermission(transaction, userId);
          foreach (DataRow dr in dtShopper.Rows)
          {
            if (!provinceCodes.Contains(dr["PROVINCE_CODE"].ToString()))
            {
              provinceCodes += dr["PROVINCE_CODE"].ToString() + ",";
            }
            // Each entry is the service-area code followed directly by the shop code, with no
            // separator. This is the same key shape GetServerpartShopInfo uses, so rows
            // ("01","A01") and ("02","B02") give "01A01,02B02".
            serverpartShopCodes += dr["SERVERPART_CODE"] + dr["SHOPCODE"].ToString() + ",";
          }
          // The loop appends a comma after every item, so the trailing one is trimmed here; with
          // no rows, both strings stay empty.
          provinceCodes = provinceCodes.TrimEnd(',');
          serverpartShopCodes = serverpartShopCodes.TrimEnd(',');

          var newObj = new JObject();
          newObj["provinceCodes"] = provinceCodes;
          newObj["serverpartShopCodes"] = serverpartShopCodes;
          RedisHelp.RedisHelper redisHelper2 = new RedisHelp.RedisHelper(5);
          redisHelper2.HashSet<string>("MemberShipShop", membershipId.ToString(), newObj.ToString());
          // Redis expiry applies to the whole MemberShipShop hash, not to each member's field, so
          // every new write restarts the 12-hour lifetime for all cached members.
          redisHelper2.KeyExpire("MemberShipShop", new TimeSpan(12, 0, 0));
        }
      }
      /// <summary>
      /// 根据服务区ID和服务站id获取服务站信息
      /// </summary>
      /// <param name="transaction"></param>
      /// <param name="serverPartCode"></param>
      /// <param name="serverpartShopCode"></param>
      /// <returns></returns>
      public static ServerpartShop GetServerpartShopInfo(Transaction transaction,string serverPartCode,string serverpartShopCode)
      {
        // The cache field is the two codes joined as-is, e.g. "01" and "A01" give "01A01".
        string mapKey = serverPartCode + serverpartShopCode;
        ServerpartShop serverpartShop = Redis.HashGet<ServerpartShop>(5, "ServerpartShopInfo", mapKey);
        // On a miss, the service area is found by code first, and its SERVERPART_ID then narrows
        // the shop search, because shop codes are matched only within one area.
        if (serverpartShop == null)
        {
          serverpartShop = new ServerpartShop();
          MSP.SERVERPART serverpart = new MSP.SERVERPART(transaction);
          serverpart.AddSearchParameter("SERVERPART_CODE", serverPartCode);
          if (serverpart.Search())
          {
            MSP.SERVERPARTSHOP serverpartshop = new MSP.SERVERPARTSHOP(transaction);
            serverpartshop.AddSearchParameter("SHOPCODE", serverpartShopCode);
            serverpartshop.AddSearchParameter("SERVERPART_ID", serverpart.SERVERPART_ID);
            if (serverpartshop.Search())
            {
              serverpartShop.ServerpartShopId = TypeParseExtenions.TryParseToInt(serverpartshop.SERVERPARTSHOP_ID);
              serverpartShop.ServerpartShopCode = serverpartshop.SHOPCODE;
              serverpartShop.ServerpartShopName = serverpartshop.SHOPNAME;
              serverpartShop.ServerpartId = TypeParseExtenions.TryParseToInt(serverpartshop.SERVERPART_ID);
              serverpartShop.ServerpartCode = serverpart.SERVERPART_CODE;
              serverpartShop.ServerpartName = serverpart.SERVERPART_NAME;
              serverpartShop.ProvinceCode = TypeParseExtenions.TryParseToInt(serverpart.PROVINCE_CODE);

              Redis.HashSet(5, "ServerpartShopInfo", mapKey, serverpartShop);
            }
          }
        }
        // If either search finds nothing, an empty ServerpartShop is returned rather than null,
        // and it is not cached, so the next call queries the database again.
        return serverpartShop;
      }

      /// <summary>
      /// 获取服务区下的服务站信息
      /// </summary>
      /// <param name="transaction"></param>
      /// <param name="sellerId"></param>
      /// <returns></returns>
      public static DataTable GetServerpartShopList(Transaction transaction, int? sellerId = null,string provinceCode="",int? serverPartId=null)
      {
        var sbWhere = new StringBuilder();
        // "1=1" lets every optional filter below start with " AND" regardless of which filters
        // apply.
        sbWhere.Append("WHERE 1=1");
        // Province and service-area filters are applied only as a pair; if just one is supplied,
        // neither is used.
        if (!string.IsNullOrEmpty(provinceCode) && serverPartId.HasValue)
        {
          sbWhere.AppendFormat(" AND PROVINCE_CODE = '{0}'", provinceCode.Replace("'", "''"));
          sbWhere.AppendFormat(" AND SERVERPART_ID = {0}", serverPartId);
        }

        // The seller filter is independent of the pair above; with no arguments at all, every shop
        // row is returned.
        if (sellerId.HasValue)
        {
          sbWhere.AppendFormat(" AND SELLER_ID = {0}", sellerId.Value);
        }
        string sql = string.Format(@"
                    SELECT 
                        SERVERPARTSHOP_ID,SHOPCODE,SHOPNAME,SERVERPART_ID,SHOPDIRECTION 
                    FROM 
                        MOBILESERVICE_PLATFORM.T_SERVERPARTSHOP {0}", sbWhere);
        return new MSP.SERVERPARTSHOP(transaction).ExecuteDataTable(sql, null);
      }

      /// <summary>
      /// 根据ID获取服务站的详细信息 备注：此处ProvinceCode指的是TYPE PROVINCECODE
      /// </summary>
      /// <param name="transaction"></param>
      /// <param name="serverPartShopID"></param>
      /// <returns></returns>
      public static ServerpartShop GetServerpartShopInfoById(Transaction transaction, string provinceCode, int serverPartShopId)
      {
        // The key is province code followed by shop id, e.g. "340000" and 12 give "34000012". It
        // lives in its own hash, separate from the code-keyed ServerpartShopInfo cache.
        string mapKey = provinceCode + serverPartShopId.ToString();
        ServerpartShop serverpartShop = Redis.HashGet<ServerpartShop>(5, "ServerpartShopById", mapKey);
        if (serverpartShop == null)
        {
          serverpartShop = new ServerpartShop();
          MSP.SERVERPARTSHOP serverpartshop = new MSP.SERVERPARTSHOP(transaction);
          serverpartshop.AddSearchParameter("PROVINCE_CODE", provinceCode);
          serverpartshop.AddSearchParameter("SERVERPARTSHOP_ID", serverPartShopId);
          // Both the shop and its service area are searched within the same province code, so a
          // shop id from another province does not match.
          if (serverpartshop.Search())
          {
            MSP.SERVERPART serverpart = new MSP.SERVERPART(transaction);
            serverpart.AddSearchParameter("PROVINCE_CODE", provinceCode);
            serverpart.AddSearchParameter("SERVERPART_ID", serverpartshop.SERVERPART_ID);
            if (serverpart.Search())
            {
              serverpartShop.ServerpartShopId = TypeParseExtenions.TryParseToInt(serverpartshop.SERVERPARTSHOP_ID);
              serverpartShop.ServerpartShopCode = serverpartshop.SHOPCODE;
              serverpartShop.ServerpartShopName = serverpartshop.SHOPNAME;
              serverpartShop.ServerpartId = TypeParseExtenions.TryParseToInt(serverpartshop.SERVERPART_ID);
              serverpartShop.ServerpartCode = serverpart.SERVERPART_CODE;
              serverpartShop.ServerpartName = serverpart.SERVERPART_NAME;
              serverpartShop.ProvinceCode = TypeParseExtenions.TryParseToInt(serverpart.PROVINCE_CODE);
              // Only a fully resolved shop is cached; as in GetServerpartShopInfo, a miss returns
              // an empty object that is not stored.
              Redis.HashSet(5, "ServerpartShopById", mapKey, serverpartShop);
            }
          }
        }

        return serverpartShop;
      }

      /// <summary>
      /// 获取服务区经营业主列表
      /// </summary>
      /// <returns></returns>
      public static DataTable ServerpartOwnerList(Transaction transaction)
      {
        // Joins service-area ownership links to owner units and keeps only units whose
        // OWNERUNIT_NATURE is 1000; the query takes no parameters.
        string sql = string.Format(@"
                SELECT 
                    A.PROVINCE_CODE,A.SERVERPART_ID,A.OWNERUNIT_ID,A.OWNERUNIT_NAME,B.OWNERUNIT_PID
                FROM 
                    MOBILESERVICE_PLATFORM.T_OWNERSERVERPART A,T_OWNERUNIT B 
                WHERE 
                    A.OWNERUNIT_ID = B.OWNERUNIT_ID AND B.OWNERUNIT_NATURE = 1000");
        return new MSP.OWNERSERVERPART(transaction).ExecuteDataTable(sql, null);
      }

      /// <summary>
      /// 获取服务区基本信息
      /// </summary>
      /// <param name="transaction"></param>
      /// <param name="mapType"></param>
      /// <param name="statisticsType"></param>
      /// <param name="provinceCode"></param>
      /// <returns></returns>
      public static DataTable ServerpartList(Transaction transaction, int mapType = 1000, string statisticsType = "", int? provinceCode = null)
      {
        // The map-type filter is always applied, defaulting to 1000; the other filters are
        // optional.
        string sbWhere = "AND A.SERVERPARTMAP_TYPE = " + mapType;
        if (!string.IsNullOrEmpty(statisticsType))
        {
          // statisticsType is a list such as GetStatisticsType returns; ToNumberList rewrites
          // "1000, 1002" as "1000,1002" and throws FormatException on a non-numeric item.
          sbWhere += "AND B.STATISTICS_TYPE IN (" + ToNumberList(statisticsType) + ")";
        }
        if (provinceCode.HasValue)
        {
          sbWhere += " AND B.PROVINCE_CODE = " + provinceCode;
        }

        // Map points and service areas are joined on both id and province code, so each point
        // pairs only with the area of the same province.
        string sql = string.Format(@"
                SELECT 
                    A.PROVINCE_CODE,A.SERVERPARTMAP_X,A.SERVERPARTMAP_Y,A.SERVERPART_ID,
                    B.SERVERPART_CODE,B.SERVERPART_INDEX,B.SERVERPART_TEL,B.SERVERPART_NAME
                FROM 
                    MOBILESERVICE_PLATFORM.T_SERVERPARTMAP A,MOBILESERVICE_PLATFORM.T_SERVERPART B
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND 
                    A.PROVINCE_CODE = B.PROVINCE_CODE {0}", sbWhere);
        return new MSP.SERVERPART(transaction).ExecuteDataTable(sql, null);
      }

      /// <summary>
      /// Loads one service area together with its facility record, joined on id and province.
      /// Returns null when no row matches; otherwise only the first row is used.
      /// </summary>
      public static ServerpartEx GetServerpartDetail(Transaction transaction, int provinceCode, int serverpartId)
      {
        ServerpartEx serverpartEx = null;
        string sql = string.Format(@"
                SELECT 
                    A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,A.SERVERPART_TEL,A.SERVERPART_DESC,
                    B.BUSINESSTYPE,B.DININGROOMCOUNT,B.DININGBXCOUNT,B.POINTCONTROLCOUNT,
                    B.TOILETCOUNT,B.HASCHARGINGPILE,B.HASMOTHER,B.HASWATERROOM,B.HASWIFI,
                    B.HASREPAIRSHOP,B.HASPANTRY,B.HASPILOTLOUNGE,B.HASTHIRDTOILETS,
                    B.HASMESSAGESEARCH,B.HASCHILD,B.HASSHOWERROOM
                FROM 
                    MOBILESERVICE_PLATFORM.T_SERVERPART A,
                    MOBILESERVICE_PLATFORM.T_SERVERPARTINFO B 
                WHERE A.SERVERPART_ID = B.SERVERPART_ID AND A.PROVINCE_CODE = B.PROVINCE_CODE AND 
                    A.SERVERPART_ID = {0} AND A.PROVINCE_CODE = {1}", serverpartId, provinceCode);
        DataTable dt = new MSP.SERVERPART(transaction).ExecuteDataTable(sql, null);
        // Unlike the shop lookups above, a miss yields null here and nothing is cached.
        if (dt.Rows.Count > 0)
        {
          DataRow dr = dt.Rows[0];
          serverpartEx = new ServerpartEx();
          serverpartEx.ServerpartId = TypeParseExtenions.TryParseToInt(dr["SERVERPART_ID"]);
          serverpartEx.ServerpartCode = TypeParseExtenions.TryParseToString(dr["SERVERPART_CODE"]);
          serverpartEx.ServerpartTel = TypeParseExtenions.TryParseToString(dr["SERVERPART_TEL"]);
          serverpartEx.ServerpartName = TypeParseExtenions.TryParseToString(dr["SERVERPART_NAME"]);
          serverpartEx.ServerpartDesc = TypeParseExtenions.TryParseToString(dr["SERVERPART_DESC"]);

          serverpartEx.BusinessType = TypeParseExtenions.TryParseToString(dr["BUSINESSTYPE"]);
          // The count and Has* columns are read through TryParseToInt with 0 as the second
          // argument, whereas the text columns go through TryParseToString.
          serverpartEx.DiningRoomCount = TypeParseExtenions.TryParseToInt(dr["DININGROOMCOUNT"], 0);
          serverpartEx.DiningBxCount = TypeParseExtenions.TryParseToInt(dr["DININGBXCOUNT"], 0);
          serverpartEx.PointControlCount = TypeParseExtenions.TryParseToInt(dr["POINTCONTROLCOUNT"], 0);
          serverpartEx.ToiletCount = TypeParseExtenions.TryParseToInt(dr["TOILETCOUNT"], 0);
          serverpartEx.HasChargingPile = TypeParseExtenions.TryParseToInt(dr["HASCHARGINGPILE"], 0);
          serverpartEx.HasMother = TypeParseExtenions.TryParseToInt(dr["HASMOTHER"], 0);
          serverpartEx.HasWaterRoom = TypeParseExtenions.TryParseToInt(dr["HASWATERROOM"], 0);
          serverpartEx.HasWifi = TypeParseExtenions.TryParseToInt(dr["HASWIFI"], 0);
          serverpartEx.HasRepairShop = TypeParseExtenions.TryParseToInt(dr["HASREPAIRSHOP"], 0);
          serverpartEx.HasPantry = TypeParseExtenions.TryParseToInt(dr["HASPANTRY"], 0);
          serverpartEx.HasPilotLounge = TypeParseExtenions.TryParseToInt(dr["HASPILOTLOUNGE"], 0);
          serverpartEx.HasThirdToilets = TypeParseExtenions.TryParseToInt(dr["HASTHIRDTOILETS"], 0);
          serverpartEx.HasMessageSearch = TypeParseExtenions.TryParseToInt(dr["HASMESSAGESEARCH"], 0);
          serverpartEx.HasChild = TypeParseExtenions.TryParseToInt(dr["HASCHILD"], 0);
          serverpartEx.HasShowerRoom = TypeParseExtenions.TryParseToInt(dr["HASSHOWERROOM"], 0);
        }

        return serverpartEx;
      }

      /// <summary>
      /// 获取显示的数据类型
      /// </summary>
      /// <param name="membershipType"></param>
      /// <param name="wechatAppAppId"></param>
      /// <returns></returns>
      public static string GetStatisticsType(int membershipType, string wechatAppAppId)
      {
        // Every combination not matched below gets "1000". Membership 3000 adds 3010 only for one
        // specific app id; membership 9999 gets "1000,1002", plus 3010 for that same app id. The
        // result is the comma list that ServerpartList's statisticsType expects.
        string statisticsType = "1000"; // 服务区
        if (membershipType == 3000 && wechatAppAppId == "your-other-wechat-appid")
        {
          statisticsType = "1000,3010"; //服务区、道路救援站
        }
        else if (membershipType == 9999)
        {
          if (wechatAppAppId == "your-other-wechat-appid")
          {
            statisticsType = "1000,1002,3010"; //服务区、高速服务站、道路救援站
          }
          else
          {
            statisticsType = "1000,1002"; //服务区、高速服务站
          }
        }

        return statisticsType;
      }
      #region GetServerpart
      /// <summary>
      /// 获取服务区对象
      /// </summary>
      /// <param name="_Transaction"></param>
      /// <param name="ServerpartID"></param>
      /// <returns></returns>
      public static SERVERPART GetServerpartByID(Transaction _Transaction, int? ServerpartID)
      {
        // The id is set on the entity before Select, which loads the record by that key; the
        // entity is returned either way.
        SERVERPART ObjSERVERPART = new SERVERPART(_Transaction);
        ObjSERVERPART.SERVERPART_ID = ServerpartID;
        ObjSERVERPART.Select();
        return ObjSERVERPART;
      }
      /// <summary>
      /// 获取服务区对象
      /// </summary>
      /// <param name="_Transaction"></param>
      /// <param name="ServerpartCode"></param>
      /// <returns></returns>
      public static SERVERPART GetServerpartByCode(Transaction _Transaction, string ServerpartCode)
      {
        SERVERPART ObjSERVERPART = new SERVERPART(_Transaction);
        ObjSERVERPART.AddSearchParameter("SERVERPART_CODE", ServerpartCode);
        // The Search result is discarded, so the entity is returned whether or not a row matched,
        // and the caller must inspect its fields.
        ObjSERVERPART.Search();
        return ObjSERVERPART;
      }
      /// <summary>
      /// 根据传入的服务区编码获取服务站数据集
      /// </summary>
      /// <param name="_Transaction"></param>
      /// <param name="ServerpartCode"></param>
      /// <returns></returns>
      public static DataTable GetServerpartShopByCode(Transaction _Transaction, string ServerpartCode)
      {
        // Queries the HIGHWAY_STORAGE schema, not the MOBILESERVICE_PLATFORM one used above.
        // ServerpartCode may hold several codes, e.g. "01, '02'" becomes IN ('01','02'), with one
        // row per shop across those areas.
        return new SERVERPARTSHOP(_Transaction).ExecuteDataTable(@"SELECT A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,B.SERVERPARTSHOP_ID,B.SHOPCODE,B.SHOPNAME 
                FROM HIGHWAY_STORAGE.T_SERVERPART A,HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                WHERE A.SERVERPART_ID = B.SERVERPART_ID AND A.SERVERPART_CODE IN (" + ToQuotedList(ServerpartCode) + ")", null);

      }

      /// <summary>
      /// Splits on commas, drops empty items, trims, and reparses each item as int, e.g. "1000,
      /// 3010,," gives "1000,3010". Any item that is not an integer throws.
      /// </summary>
      private static string ToNumberList(string list)
      {
        return string.Join(",", list.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
          .Select(s => int.Parse(s.Trim()).ToString()));
      }

      /// <summary>
      /// Null is treated as empty. Each item is trimmed of spaces and of surrounding single quotes,
      /// inner quotes are doubled, and the item is rewrapped in quotes, e.g. " a,'b' " gives
      /// "'a','b'".
      /// </summary>
      private static string ToQuotedList(string list)
      {
        return string.Join(",", (list ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
          .Select(s => "'" + s.Trim().Trim('\'').Replace("'", "''") + "'"));
      }
      #endregion

      #region GetUniformServerpart
      /// <summary>
      /// 获取统一服务区
      /// </summary>
      /// <param name="_Transaction"></param>
      /// <param name="ProvinceID"></param>
      /// <returns></returns>
      public static SERVERPART GetUniformServerpart(Transaction _Transaction, int? ProvinceID)
      {
        // Searches by province code and STATISTIC_TYPE 4000; the Search result is not checked, as
        // in GetServerpartByCode.
        SERVERPART ObjSERVERPART = new SERVERPART(_Transaction);
        ObjSERVERPART.AddSearchParameter("PROVINCE_CODE", ProvinceID);
        ObjSERVERPART.AddSearchParameter("STATISTIC_TYPE", 4000);
        ObjSERVERPART.Search();
        return ObjSERVERPART;
      }
      #endregion

      #region GetFieldEnum
      /// <summary>
      /// 获取字典对象
      /// </summary>
      /// <param name="_Transaction"></param>
      /// <param name="FieldEnumID"></param>
      /// <returns></returns>
      public static FieldEnum GetFieldEnumByID(Transaction _Transaction, int? FieldEnumID)
      {
        // Loads a dictionary entry by its primary key through Select.
        FieldEnum ObjFieldEnum = new FieldEnum(_Transaction);
        ObjFieldEnum.FieldEnum_ID = FieldEnumID;
        ObjFieldEnum.Select();
        return ObjFieldEnum;
      }
      #endregion

      #region GetServerpartShopList
      /// <summary>
      /// 获取服务站对象
      /// </summary>
      /// <param name="_Transaction"></param>
      /// <param name="ServerpartShopID"></param>
      /// <returns></returns>
      public static SERVERPARTSHOP GetServerpartShopByID(Transaction _Transaction, int? ServerpartShopID)
      {
        // Same key-then-Select pattern as GetServerpartByID, applied to shops.
        SERVERPARTSHOP ObjSERVERPARTSHOP = new SERVERPARTSHOP(_Transaction);
        ObjSERVERPARTSHOP.SERVERPARTSHOP_ID = ServerpartShopID;
        ObjSERVERPARTSHOP.Select();
        return ObjSERVERPARTSHOP;
      }
      /// <summary>
      /// 获取服务站对象
      /// </summary>
      /// <param name="_Transaction"></param>
      /// <param name="ServerpartID"></param>
      /// <param name="ServerpartShopCode"></param>
      /// <returns></returns>
      public static SERVERPARTSHOP GetServerpartShopByCode(Transaction _Transaction, int? ServerpartID, string ServerpartShopCode)
      {
        // A shop code is matched within one service area, so both the area id and the code are
        // search parameters.
        SERVERPARTSHOP ObjSERVERPARTSHOP = new SERVERPARTSHOP(_Transaction);
        ObjSERVERPARTSHOP.AddSearchParameter("SERVERPART_ID", ServerpartID);
        ObjSERVERPARTSHOP.AddSearchParameter("SHOPCODE", ServerpartShopCode);
        ObjSERVERPARTSHOP.Search();
        return ObjSERVERPARTSHOP;
      }
      #endregion

      #region GetServerpart
      /// <summary>
      /// 获取服务区对象
      /// </summary>
      /// <param name="_OracleHelper"></param>
      /// <param name="ServerpartID"></param>
      /// <returns></returns>
      public static DataTable GetServerpartByID(OracleHelper _OracleHelper, int? ServerpartID)
      {
        // The OracleHelper overloads mirror the Transaction ones above but return every column as
        // a DataTable, taken as the first table of the dataset returned for the "Template"
        // argument.
        DataTable dt = new DataTable();
        string sql = "SELECT * FROM HIGHWAY_STORAGE.T_SERVERPART WHERE SERVERPART_ID = " + ServerpartID;
        dt = _OracleHelper.ExcuteSqlGetDataSet(sql, "Template").Tables[0];
        return dt;
      }
      /// <summary>
      /// 获取服务区对象
      /// </summary>
      /// <param name="_OracleHelper"></param>
      /// <param name="ServerpartCode"></param>
      /// <returns></returns>
      public static DataTable GetServerpartByCode(OracleHelper _OracleHelper, string ServerpartCode)
      {
        DataTable dt = new DataTable();
        // Null becomes an empty code, and single quotes are doubled so the value stays inside its
        // SQL literal.
        string sql = "SELECT * FROM HIGHWAY_STORAGE.T_SERVERPART WHERE SERVERPART_CODE = '" + (ServerpartCode ?? "").Replace("'", "''") + "'";
        dt = _OracleHelper.ExcuteSqlGetDataSet(sql, "Template").Tables[0];
        return dt;
      }
      #endregion

      #region GetUniformServerpart
      /// <summary>
      /// 获取统一服务区
      /// </summary>
      /// <param name="_OracleHelper"></param>
      /// <param name="ProvinceID"></param>
      /// <returns></returns>
      public static DataTable GetUniformServerpart(OracleHelper _OracleHelper, int? ProvinceID)
      {
        DataTable dt = new DataTable();
        // The province id and the fixed 4000 type are written straight into the SQL text.
        string sql = "SELECT * FROM HIGHWAY_STORAGE.T_SERVERPART WHERE PROVINCE_CODE = " + ProvinceID + " AND STATISTIC_TYPE = 4000";
        dt = _OracleHelper.ExcuteSqlGetDataSet(sql, "Template").Tables[0];
        return dt;
      }
      #endregion

      #region GetFieldEnum
      /// <summary>
      /// 获取字典对象
      /// </summary>
      /// <param name="_OracleHelper"></param>
      /// <param name="FieldEnumID"></param>
      /// <returns></returns>
      public static DataTable GetFieldEnumByID(OracleHelper _OracleHelper, int? FieldEnumID)
      {
        DataTable dt = new DataTable();
        // Reads from the PLATFORM_DICTIONARY schema rather than HIGHWAY_STORAGE.
        string sql = "SELECT * FROM PLATFORM_DICTIONARY.T_FIELDENUM WHERE FIELDENUM_ID = " + FieldEnumID;
        dt = _OracleHelper.ExcuteSqlGetDataSet(sql, "Template").Tables[0];
        return dt;
      }
      #endregion

      #region GetServerpartShopList
      /// <summary>
      /// 获取服务站对象
      /// </summary>
      /// <param name="_OracleHelper"></param>
      /// <param name="ServerpartShopID"></param>
      /// <returns></returns>
      public static DataTable GetServerpartShopByID(OracleHelper _OracleHelper, int? ServerpartShopID)
      {
        DataTable dt = new DataTable();
        // The shop id is written straight into the SQL text.
        string sql = "SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP WHERE SERVERPARTSHOP_ID = " + ServerpartShopID;
        dt = _OracleHelper.ExcuteSqlGetDataSet(sql, "Template").Tables[0];
        return dt;
      }
      /// <summary>
      /// 获取服务站对象
      /// </summary>
      /// <param name="_OracleHelper"></param>
      /// <param name="ServerpartID"></param>
      /// <param name="ServerpartShopCode"></param>
      /// <returns></returns>
      public static DataTable GetServerpartShopByCode(OracleHelper _OracleHelper, int? ServerpartID, string ServerpartShopCode)
      {
        DataTable dt = new DataTable();
        // Matches the shop code within one service area; the code's quotes are doubled as in
        // GetServerpartByCode.
        string sql = "SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP WHERE SERVERPART_ID = " + ServerpartID + " AND SHOPCODE = '" + (ServerpartShopCode ?? "").Replace("'", "''") + "'";
        dt = _OracleHelper.ExcuteSqlGetDataSet(sql, "Template").Tables[0];
          

        return dt;
      }
      #endregion
    }
}
