/*
 * Reads mall goods data from the merchant tables by running SQL text through business-model
 * objects that share the caller's transaction. GetMallGoodsType and GetChildUserDefinedTypeList
 * read the custom category table, and the second builds a two-level parent and child tree from it.
 * GetMallGoodsList builds a filtered, paged list of active goods with their image URLs, and
 * GetMallGoodsInfo loads one goods record plus its head and detail image URL lists. Filter values
 * are written into the SQL text, with string values quote-escaped through Replace or ToSqlInList.
 * The image URL prefix is read from configuration once, when the type is first used.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Coop = SuperMap.RealEstate.Coop;
using MobileServicePlatform = SuperMap.RealEstate.MobileServicePlatform;


/// <summary>
/// 商品
/// </summary>
namespace AlsaRen.Common
{
      public class Goods
      {
            /// <summary>
            /// Read once in the static initializer, so a missing CoopMerchantUrls key makes
            /// ToString throw on null and the whole type fails to initialize. The value is
            /// prepended to each type-1000 image path in GetMallGoodsList.
            /// </summary>
            protected static string _CoopMerchantUrl = System.Configuration.ConfigurationManager.AppSettings["CoopMerchantUrls"].ToString();

            /// <summary>
            /// 商品分类
            /// </summary>
            /// <param name="transaction"></param>
            /// <param name="wechatAppAppId"></param>
            /// <param name="userdefinedtypeId"></param>
            /// <returns></returns>
            public static DataTable GetMallGoodsType(SuperMap.RealEstate.ServiceModel.Transaction transaction, string wechatAppAppId = "WECHAT_APP_ID", int? userdefinedtypeId = null)
            {
                  // Conditions are appended in order, and each clause after the first begins with
                  // AND, joining onto the WHERE opened by the app-id condition.
                  string strWhere = "";
                  #region 自定义业态
                  if (!string.IsNullOrEmpty(wechatAppAppId))
                  {
                        // Single quotes are doubled so the app id stays one SQL literal, e.g. O'K
                        // becomes 'O''K'.
                        strWhere += " where A.WECHATAPP_APPID = '" + wechatAppAppId.Replace("'", "''") + "'";
                  }
                  // A null id converts to an empty string through TryParseToString and takes the
                  // top-level branch below; a given id selects that single row.
                  if (!string.IsNullOrEmpty(userdefinedtypeId.TryParseToString())) //子类
                  {
                        strWhere += " AND A.USERDEFINEDTYPE_ID = '" + userdefinedtypeId + "'";
                  }
                  else //主类
                  {
                        // Without an id, only root rows (parent -1) with goods type 4000 are
                        // returned, ordered by parent and then by index.
                        strWhere += "and USERDEFINEDTYPE_PId = -1 AND GOODSTYPE = 4000 "; //品牌
                  }
                  var strSql = string.Format(@"SELECT 
                    A.USERDEFINEDTYPE_ID AS USERDEFINEDTYPE_ID,
                    A.USERDEFINEDTYPE_PId as USERDEFINEDTYPE_PId,
                    A.USERDEFINEDTYPE_NAME AS USERDEFINEDTYPE_NAME, 
                    A.USERDEFINEDTYPE_INDEX AS USERDEFINEDTYPE_INDEX,
                    A.USERDEFINEDTYPE_ICO AS USERDEFINEDTYPE_ICO,
                    A.USERDEFINEDTYPE_DESC AS USERDEFINEDTYPE_DESC
                FROM 
                    COOP_MERCHANT.T_USERDEFINEDTYPE A  {0}
                ORDER BY 
                    USERDEFINEDTYPE_PID,USERDEFINEDTYPE_INDEX", strWhere);
                  #endregion
                  // The AUTOTYPE model is used here only to execute the query text on the caller's
                  // transaction.
                  Coop.Merchant.Business.AUTOTYPE businessModel4 = new Coop.Merchant.Business.AUTOTYPE(transaction);
                  return businessModel4.ExecuteDataTable(strSql);
            }
            /// <summary>
            /// 
            /// </summary>
            /// <param name="PId"></param>
            /// <returns></returns>
            public static List<PUserDefinedType> GetChildUserDefinedTypeList(SuperMap.RealEstate.ServiceModel.Transaction transaction, int PId)
            {
                  // Self-join: C is each direct child of PId, and A is each of C's own children.
                  // Because of the LEFT JOIN with NVL, a C with no children still yields one row,
                  // with child id, parent and index 0 and the text columns null. Child rows must
                  // have scan-code-order 1 and goods type 4000, and nulls count as passing.
                  var strSql = string.Format(@"SELECT 
                    C.USERDEFINEDTYPE_ID AS USERDEFINEDTYPE_FID, 
			        C.USERDEFINEDTYPE_NAME AS USERDEFINEDTYPE_FNAME,
                    C.USERDEFINEDTYPE_INDEX AS USERDEFINEDTYPE_FINDEX,
                    C.USERDEFINEDTYPE_ICO AS USERDEFINEDTYPE_FICO,
                    C.USERDEFINEDTYPE_DESC AS USERDEFINEDTYPE_FDESC,
                    NVL(A.USERDEFINEDTYPE_ID , 0) AS USERDEFINEDTYPE_ID,
			        NVL(A.USERDEFINEDTYPE_PID , 0) AS USERDEFINEDTYPE_PID ,		
			        A.USERDEFINEDTYPE_NAME,
			        NVL(A.USERDEFINEDTYPE_INDEX , 0) AS USERDEFINEDTYPE_INDEX,
                    A.USERDEFINEDTYPE_ICO,
			        A.USERDEFINEDTYPE_DESC 
                FROM COOP_MERCHANT.T_USERDEFINEDTYPE C 
                    LEFT JOIN COOP_MERCHANT.T_USERDEFINEDTYPE A ON  A.USERDEFINEDTYPE_PID = C.USERDEFINEDTYPE_ID 
                WHERE NVL(A.SCANCODE_ORDER ,1) = 1 AND NVL(A.GOODSTYPE ,4000) = 4000  AND 
			        C.USERDEFINEDTYPE_PID = {0} AND  NVL(C.SCANCODE_ORDER,1) = 1 ORDER BY C.USERDEFINEDTYPE_ID ", PId);
                  //业务模型
                  Coop.Merchant.Business.USERDEFINEDTYPE businessModel = new Coop.Merchant.Business.USERDEFINEDTYPE(transaction);
                  DataTable dataTable = (DataTable)businessModel.ExecuteDataTable(strSql);
                  // The projection is deferred, so ReList is re-enumerated over the table by
                  // GroupBy and again by each group's Where below. The work grows with rows times
                  // parents.
                  var ReList = dataTable.AsEnumerable().Select(o => new
                  {
                        UserDefinedType_FId = TypeParseExtenions.TryParseToDecimal(o.Field<decimal>("USERDEFINEDTYPE_FId"), 0),
                        UserDefinedType_FNAME = o.Field<String>("USERDEFINEDTYPE_FNAME"),
                        UserDefinedType_FIndex = TypeParseExtenions.TryParseToDecimal(o.Field<decimal>("USERDEFINEDTYPE_FINDEX"), 0),
                        UserDefinedType_FICO = o.Field<String>("USERDEFINEDTYPE_FICO"),
                        UserDefinedType_FDesc = o.Field<String>("USERDEFINEDTYPE_FDESC"),
                        UserDefinedType_Id = TypeParseExtenions.TryParseToDecimal(o.Field<decimal>("USERDEFINEDTYPE_ID"), 0),
                        UserDefinedType_PId = TypeParseExtenions.TryParseToDecimal(o.Field<decimal>("USERDEFINEDTYPE_PID"), 0),
                        UserDefinedType_Name = o.Field<String>("USERDEFINEDTYPE_NAME"),
                        UserDefinedType_Index = TypeParseExtenions.TryParseToDecimal(o.Field<decimal>("USERDEFINEDTYPE_INDEX"), 0),
                        UserdefinedType_ICO = o.Field<String>("USERDEFINEDTYPE_ICO"),
                        UserDefinedType_Desc = o.Field<String>("USERDEFINEDTYPE_DESC")
                  });

                  // Grouping on every C column gives one PUserDefinedType per C, and its children
                  // are the rows whose child parent id equals C's id. Example: rows (C=5,A=51),
                  // (C=5,A=52), (C=6, no child) give group 5 with children 51 and 52. They also
                  // give group 6, whose NVL row has parent 0, so it matches no nonzero id and its
                  // child list is empty.
                  return ReList.GroupBy(x => new
                  {
                        UserDefinedTypeId = x.UserDefinedType_FId,
                        UserDefinedTypeName = x.UserDefinedType_FNAME,
                        UserDefinedTypeIndex = x.UserDefinedType_FIndex,
                        UserdefinedTypeICO = x.UserDefinedType_FICO,
                        UserdefinedTypeDesc = x.UserDefinedType_FDesc
                  }).Select(y => new PUserDefinedType()
                  {
                        UserDefinedTypeId = TypeParseExtenions.TryParseToInt(y.Key.UserDefinedTypeId, 0),
                        UserDefinedTypePId = PId,
                        UserDefinedTypeName = y.Key.UserDefinedTypeName,
                        UserDefinedTypeIndex = TypeParseExtenions.TryParseToInt(y.Key.UserDefinedTypeIndex, 0),
                        UserdefinedTypeICO = y.Key.UserdefinedTypeICO,
                        UserDefinedTypeDesc = y.Key.UserdefinedTypeDesc,
                        UserDefinedTypes = ReList.Where(o => o.UserDefinedType_PId == y.Key.UserDefinedTypeId).Select(UserDefinedType => new UserDefinedType
                        {
                              UserDefinedTypeId = TypeParseExtenions.TryParseToInt(UserDefinedType.UserDefinedType_Id, 0),
                              UserDefinedTypePId = TypeParseExtenions.TryParseToInt(UserDefinedType.UserDefinedType_PId, 0),
                              UserDefinedTypeName = UserDefinedType.UserDefinedType_Name,
                              UserDefinedTypeIndex = TypeParseExtenions.TryParseToInt(UserDefinedType.UserDefinedType_Index, 0),
                              UserdefinedTypeICO = UserDefinedType.UserdefinedType_ICO,
                              UserDefinedTypeDesc = UserDefinedType.UserDefinedType_Desc
                        }).ToList()
                  }).ToList();
            }

            /// <summary>
            /// 商品列表
            /// </summary>
            /// <param name="transaction"></param>
            /// <param name="wechatAppAppId"></param>
            /// <param name="userDefinedTypeId"></param>
            /// <param name="goodsNature">商品性质</param>
            /// <param name="memberShipId">会员ID</param>
            /// <returns></returns>
            public static DataTable GetMallGoodsList(SuperMap.RealEstate.ServiceModel.Transaction transaction, string wechatAppAppId = "WECHAT_APP_ID", string userDefinedTypeId = null, int? memberShipId = null, string goodsNature = null,int pageSize=10,int pageIndex=1)
            {
                  // By default only goods with DATAFORMAT 1 are listed. A member whose
                  // MEMBERSHIP_TYPE is 9999 clears this filter so that every format shows, and an
                  // unknown member id keeps the default.
                  string strwherenew = "AND B.DATAFORMAT=1";
                  if (memberShipId != null)
                  {
                        var businessModel = new MobileServicePlatform.Business.MEMBERSHIP(transaction);
                        businessModel.MEMBERSHIP_ID = TypeParseExtenions.TryParseToInt(memberShipId, 0);
                        // Select loads the member row by MEMBERSHIP_ID and returns false when no
                        // row is found.
                        if (businessModel.Select())
                        {
                              if (businessModel.MEMBERSHIP_TYPE == 9999)
                              {
                                    strwherenew = "";
                              }
                        }
                  }

                  if (!string.IsNullOrEmpty(wechatAppAppId))
                  {
                        strwherenew += " AND B.WECHATAPP_APPID = '" + wechatAppAppId.Replace("'", "''") + "'";
                  }
                  if (userDefinedTypeId != null)
                  {
                        // strId starts as the given id and is passed by ref to GetSubType.
                        // Whatever comma list it holds after the call becomes the IN filter.
                        string strId = userDefinedTypeId;
                        new Coop.Merchant.Business.USERDEFINEDTYPE(transaction).GetSubType(ref strId, userDefinedTypeId);
                        strwherenew = strwherenew + " AND B.USERDEFINEDTYPE_ID IN (" + ToSqlInList(strId) + ")";
                  }
                  if (!string.IsNullOrEmpty(goodsNature))
                  {
                        // A comma list such as "1,2" becomes IN ('1','2').
                        strwherenew = strwherenew + " AND B.MALLGOODS_NATURE IN (" + ToSqlInList(goodsNature) + ")";
                  }
                  // Lists active goods (state 1) with the extra filters in {1}. The subquery joins
                  // each goods' type-1000 image paths, each prefixed with _CoopMerchantUrl,
                  // through WM_CONCAT per TABLE_ID and IMAGE_CONTENT. The LEFT JOIN keeps goods
                  // that have no images, with IMAGE_PATH null.
                  var strSql = string.Format(@"SELECT  B.MALLGOODS_ID,B.MALLGOODS_NAME ,MALlGOODS_RETAILPRICE,MALLGOODS_MEMBERPRICE ,B.MALLGOODS_POINT, 
                        B.MALLGOODS_DESC ,MALLGOODS_NATURE,B.PAY_METHOD , D.IMAGE_PATH , B.MALLGOODS_STOCK,B.MALLGOODS_SALE,OWNERUNIT_NAME
                    FROM COOP_MERCHANT.T_MALLGOODS B 
                    LEFT JOIN 
	                    (SELECT IMAGE_CONTENT,TABLE_ID,
		                    WM_CONCAT(CASE WHEN IMAGE_TYPE = 1000 THEN '{0}' || to_char(IMAGE_PATH) END) AS IMAGE_PATH
		                FROM COOP_MERCHANT.T_IMAGE
		                WHERE TABLE_NAME = 'T_MALLGOODS' 
                            and Image_Type = '1000'
                        GROUP BY IMAGE_CONTENT,TABLE_ID
	                    ) D 
                    ON B.MALLGOODS_Id = D.TABLE_ID 
                    WHERE B.MALLGOODS_STATE = 1 {1}
                    ORDER BY B.MALLGOODS_INDEX,B.MALLGOODS_CODE", _CoopMerchantUrl, strwherenew);


                  // Row window example: pageSize 10 and pageIndex 3 give num 20 and an end bound
                  // of 30, which are passed to GetPageSql as start and end. A pageIndex below 1
                  // makes num negative.
                  var totalPages = pageSize * pageIndex;
                  var num = (pageIndex - 1) * pageSize;

                  strSql = CommonHelper.GetPageSql(strSql, num, totalPages);
                  Coop.Merchant.Business.MALLGOODS businessModel4 = new Coop.Merchant.Business.MALLGOODS(transaction);
                  return businessModel4.ExecuteDataTable(strSql);
            }

            /// <summary>
            /// Splits on commas, trims spaces and surrounding single quotes, doubles any inner
            /// quotes and re-quotes each item. Example: " 3,'4' " becomes '3','4'.
            /// </summary>
            private static string ToSqlInList(string values)
            {
                  return string.Join(",", values.Split(',')
                        .Select(v => "'" + v.Trim().Trim('\'').Replace("'", "''") + "'"));
            }
            /// <summary>
            /// 商品详情
            /// </summary>
            public static Model.Goods.GoodsInfo GetMallGoodsInfo(SuperMap.RealEstate.ServiceModel.Transaction transaction, int goodsId)
            {
                  // goodsId is an int, so it is written into the SQL directly; only active (state
                  // 1) goods match.
                  var strGoodsId = " MALLGOODS_ID =" + goodsId;
                  var sql = string.Format(
                   @"SELECT
                    MALLGOODS_NAME, MALLGOODS_STOCK, MALLGOODS_SALE, OWNERUNIT_NAME,MALLGOODS_RETAILPRICE,MALLGOODS_POINT,PAY_METHOD
                FROM 
                    COOP_MERCHANT.T_MALLGOODS 
                WHERE 
                    MALLGOODS_STATE =1 AND {0} ", strGoodsId);
                  Coop.Merchant.Business.MALLGOODS businessModel = new Coop.Merchant.Business.MALLGOODS(transaction);
                  DataTable dataTable = (DataTable)businessModel.ExecuteDataTable(sql);

                  // Reads Rows[0] without a count check, so a missing or inactive id throws
                  // IndexOutOfRangeException, and if several rows match only the first is used.
                  // Numeric fields go through the TryParse helpers, while the name uses plain
                  // ToString.
                  Model.Goods.GoodsInfo Info = new Model.Goods.GoodsInfo()
                  {
                        GoodsName = dataTable.Rows[0]["MALLGOODS_NAME"].ToString(),
                        GoodsStock = dataTable.Rows[0]["MALLGOODS_STOCK"].TryParseToInt(),
                        GoodsSale = dataTable.Rows[0]["MALLGOODS_SALE"].TryParseToInt(),
                        OwnerUnitName = dataTable.Rows[0]["OWNERUNIT_NAME"].TryParseToString(),
                        GoodsPrice = dataTable.Rows[0]["MALLGOODS_RETAILPRICE"].TryParseToDouble(),
                        GoodsPoint = dataTable.Rows[0]["MALLGOODS_POINT"].TryParseToDouble(),
                        PayMothed = dataTable.Rows[0]["PAY_METHOD"].TryParseToInt()
                  };

                  // Loads the T_MALLGOODS image rows once. GetImgUrls then picks this goods'
                  // type-2000 images for the head list and its type-5000 images for the detail
                  // list.
                  var dt = Base.ImageList(transaction, "T_MALLGOODS");
                  Info.HeadImagPathList = Base.GetImgUrls(dt, goodsId, 2000);
                  Info.InfoImagPathList = Base.GetImgUrls(dt, goodsId, 5000);
                  return Info;


            }
      }
}
