/*
 * Builds a data-verification report for a set of service areas over a date range: one summary per
 * service area, with detail rows per shop group and a list of shop-day entries.
 * GetDataVerificationList loads account records, shop counts, service areas, their shops and the
 * province's brands once, then filters these lists in memory for each service area. Shops are
 * grouped by name, transfer type and business type. A group with matching account records gets a
 * detail row with totals and a treatment state. A group of 充值销售 shops with no records may instead
 * get an empty row with state -1, plus one entry per shop and day.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Finance.Running.Business;
using SuperMap.RealEstate.Finance.Running.Model;
using SuperMap.RealEstate.FrameWork;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.Highway.Running.Business;
using SuperMap.RealEstate.Highway.Running.Model;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using static SuperMap.RealEstate.HighWay.Storage.Common.ServerTypeEnum;
using HZQR.Common;
using SuperMap.RealEstate.SendRec.Storage.Business;
using AlsaRen.Common.Config;
using SuperMap.RealEstate.ExchangeData.Business;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 数据核查工具类
    /// </summary>
    public partial class DataVerificationHelper
    {
        #region 新封装方法
        /// <summary>
        /// 获取 数据核查数据
        /// </summary>
        /// <param name="transaction">数据事物</param>
        /// <param name="RoleType">RoleType(1：省中心 2：市中心)</param>
        /// <param name="ServerpartId">服务区编码（拼接）</param>
        /// <param name="StartDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        /// <param name="Business_Type">
        /// 业务类型 blank：全部 ；
        /// 1：联网稽核；
        /// 2：联网销售（充值）;
        /// 3：联网销售（提现）;
        /// 4：非联网销售;
        /// 5：数据交易（当前角色为市中心对应市下的所有服务区）
        /// </param>
        /// <returns></returns>
        public static List<DataVerificationModel> GetDataVerificationList(Transaction transaction, int RoleType, int ProvinceCode, string ServerpartId, string StartDate, string EndDate, string Business_Type)
        {
            // A null or empty ServerpartId is left unchanged; only a non-empty list is cleaned.
            if (!string.IsNullOrEmpty(ServerpartId))
            {
                // Keeps only the comma-separated entries that parse as int after trimming, so "
                // 12, abc,7" becomes "12,7"; the result is pasted straight into the SQL IN clauses
                // below.
                ServerpartId = string.Join(",", ServerpartId.Split(',').Select(s => s.Trim()).Where(s => int.TryParse(s, out _)));
            }
            var searchModel = new SearchModel() { Business_Type = Business_Type, EndDate = EndDate, StartDate = StartDate  };
            var ret = new List<DataVerificationModel> { };
            // One filter string is shared by the service-area query and the shop query, so both
            // load the same set of areas.
            var where = $"WHERE SERVERPART_ID IN ({ServerpartId})";
            // totalCount is passed by ref to both loaders and its value is never read here.
            int totalCount = 0;

            // Fetched once for all requested areas; each summary and detail row below filters this
            // list by Serverpart_Id and ISCASH == "1".
            var EndaccountList = EndaccountHelper.GetEndaccountList(transaction, ref totalCount, false, ServerpartId, "", "", searchModel.StartDate, searchModel.EndDate, "", 1, null, 10, "");
            // Feeds TotalShop_Count, summed per area through SHOP_TOTALCOUNT.
            var SHOPCOUNTList = SHOPCOUNTHelper.GetSHOPCOUNTList(transaction, ref totalCount, ProvinceCode.ToString(), searchModel.StartDate, searchModel.EndDate, ServerpartId);
            // The order of this list decides the order of the summaries returned, because ret is
            // filled while walking it.
            var _SERVERPARTList = new SERVERPART(transaction).FillCollection(where + " ORDER BY SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_CODE");
            // All shops of the requested areas are loaded in one query and filtered per area
            // inside the loop.
            var _SERVERPARTSHOPList = new SERVERPARTSHOP(transaction).FillCollection(where).OrderBy(d => d.SERVERPART_ID).OrderBy(d => d.SHOPNAME).OrderBy(d => d.BUSINESS_TYPE).ToList();
            // The brands of the province act as an icon lookup, matched later by BRAND_NAME
            // against the shop name.
            var _expressList = new BRAND(transaction).FillCollection($"WHERE PROVINCE_CODE = {ProvinceCode} AND BRAND_CATEGORY = 1000");
            searchModel.Treatment_MarkState = RoleType == 2 ? 1 : RoleType == 1 ? 0 : 3;
            foreach (var _SERVERPART in _SERVERPARTList)
            {
                // A service area is reported only if it has at least one account record or at
                // least one shop; any other area is left out of the result.
                if (EndaccountList.Exists(d => d.Serverpart_Id == _SERVERPART.SERVERPART_ID) || _SERVERPARTSHOPList.Exists(d => d.SERVERPART_ID == _SERVERPART.SERVERPART_ID))
                {
                    // Ticket_Count parses each TICKETVARIETY to decimal before summing, then
                    // converts the sum to int. Revenue_Amount sums OVERLINEAMOUNT over the area's
                    // ISCASH "1" records. Treatment_Count counts the area's records whose
                    // Treatment_MarkState is 2. TotalShop_Count starts from the shop-count totals
                    // and can grow in the unuploaded branch further down.
                    DataVerificationModel _DataVerificationModel = new DataVerificationModel()
                    {
                        Serverpart_Id = _SERVERPART.SERVERPART_ID,
                        Serverpart_Name = _SERVERPART.SERVERPART_NAME,
                        Ticket_Count = EndaccountList.Where(p => p.ISCASH == "1" && p.Serverpart_Id == _SERVERPART.SERVERPART_ID).Sum(p => p.TICKETVARIETY.TryParseToDecimal()).TryParseToInt(),
                        Revenue_Amount = EndaccountList.Where(p => p.ISCASH == "1" && p.Serverpart_Id == _SERVERPART.SERVERPART_ID).Sum(p => p.OVERLINEAMOUNT).TryParseToDecimal(),
                        Difference_Amount = EndaccountList.Where(p => p.ISCASH == "1" && p.Serverpart_Id == _SERVERPART.SERVERPART_ID).Sum(p => p.OVERLINEAMOUNT).TryParseToDecimal(),
                        Treatment_Count = EndaccountList.Count(p => p.Serverpart_Id == _SERVERPART.SERVERPART_ID && p.Treatment_MarkState == 2),
                        UploadShop_Count = EndaccountList.Where(p => p.ISCASH == "1").Select(p => new { p.ServerpartShop_Id, p.Statistics_Date }).Distinct().Count(),
                        TotalShop_Count = SHOPCOUNTList.Where(p => p.SERVERPART_ID == _SERVERPART.SERVERPART_ID).Sum(p => p.SHOP_TOTALCOUNT).TryParseToInt(),
                        UnUpLoadShopList = new List<UnUpLoadShopModel>(),
                        ShopDetailList = new List<DataVerificationDetailModel>()
                    };

                    #region 服务区下门店稽核数据
                    // The area's ISCASH "1" records are materialized once and reused by every shop
                    // group below.
                    var _endaccountList = EndaccountList.Where(p => p.ISCASH == "1" && p.Serverpart_Id == _SERVERPART.SERVERPART_ID).ToList();
                    foreach (var _endaccount in _endaccountList)
                    {
                        var unUpLoadShop = new UnUpLoadShopModel()
                        {
                            ServerpartShop_Name = _endaccount.ServerpartShop_Name,
                            Serverpart_ID = _endaccount.Serverpart_Id,
                            Serverpart_Name = _endaccount.Serverpart_Name,
                            Statistics_Date = _endaccount.Statistics_Date
                        };
                        _DataVerificationModel.UnUpLoadShopList.Add(unUpLoadShop);
                    }
                    #endregion

                    #region 服务区下门店 易流积分联网销售上传数据、易流积分非联网销售上传数据、易流点券联网销售上传数据、易流点券非联网销售上传数据
                    // There is one detail row per combination of shop name, transfer type and
                    // business type. The shop codes in a group are joined with commas.
                    var _SERVERPARTSHOPGroup = _SERVERPARTSHOPList.Where(d => d.SERVERPART_ID == _SERVERPART.SERVERPART_ID).GroupBy(d => new { d.SHOPNAME, d.TRANSFER_TYPE, d.BUSINESS_TYPE });
                    // Each group holds the shops of this area that share SHOPNAME, TRANSFER_TYPE
                    // and BUSINESS_TYPE; ServerpartShop_Code joins their SHOPCODE values.
                    foreach (var shopAccount in _SERVERPARTSHOPGroup)
                    {
                        var endaccountList = _endaccountList.Where(e => e.ISCASH == "1");
                        var shopModelList = shopAccount.ToList();
                        // The group counts as uploaded as soon as one of its shops has a
                        // STATISTIC_DATE equal to the Statistics_Date of any record in the full
                        // EndaccountList, not only this area's records.
                        bool upLoadShop = false;
                        foreach (var shopModel in shopModelList)
                        {
                            if (EndaccountList.Exists(p => p.Statistics_Date == shopModel.STATISTIC_DATE))
                            {
                                upLoadShop = true;
                                break;
                            }
                        }

                        if (upLoadShop)
                        {//已上传门店数据对账结果
                            // Deal_Count counts records with Statistics_Result 1 and Total_Count
                            // those with 0. Business_Type is taken from the first shop in the
                            // group. Transfer_Type takes the smallest TRANSFER_TYPE in the group.
                            var _DataVerificationDetailModel = new DataVerificationDetailModel()
                            {
                                Serverpart_Id = _DataVerificationModel.Serverpart_Id,
                                Serverpart_Name = _DataVerificationModel.Serverpart_Name,
                                ServerpartShop_Code = string.Join(",", shopAccount.Select(d => d.SHOPCODE)),
                                ServerpartShop_Name = shopAccount.Select(d => d.SHOPNAME).FirstOrDefault(),
                                Ticket_Count = endaccountList.Sum(p => p.TICKETVARIETY.TryParseToDecimal()).TryParseToInt(),
                                Revenue_Amount = endaccountList.Sum(p => p.OVERLINEAMOUNT).TryParseToDecimal(),
                                Difference_Amount = endaccountList.Sum(p => p.OVERLINEAMOUNT).TryParseToDecimal(),
                                Deal_Count = endaccountList.Count(d => d.Statistics_Result == 1),
                                Total_Count = endaccountList.Count(d => d.Statistics_Result == 0),
                                Business_Type = shopAccount.Select(p => p.BUSINESS_TYPE).FirstOrDefault(),
                                Transfer_Type = shopAccount.Min(d => d.TRANSFER_TYPE).TryParseToInt(),
                            };
                            // The province check only requires the brand list to be non-empty,
                            // since every brand was loaded for this province already. A brand
                            // whose name equals the shop name supplies BRAND_INTRO as the icon.
                            if (_expressList.Count(p => p.PROVINCE_CODE == ProvinceCode) > 0 && _expressList.Exists(p => p.BRAND_NAME == _DataVerificationDetailModel.ServerpartShop_Name))
                            {
                                var _expressCompany = _expressList.Find(p => p.BRAND_NAME == _DataVerificationDetailModel.ServerpartShop_Name);
                                _DataVerificationDetailModel.ServerpartShop_ICO = _expressCompany.BRAND_INTRO;
                                // A relative icon path gets the merchant base URL in front, so
                                // "/img/a.png" becomes AppSettings.CoopMerchantUrls followed by
                                // "/img/a.png"; any other non-empty value is kept as it stands.
                                if (!string.IsNullOrWhiteSpace(_expressCompany.BRAND_INTRO) && _expressCompany.BRAND_INTRO.StartsWith("/"))
                                {
                                    _DataVerificationDetailModel.ServerpartShop_ICO = $"{AppSettings.CoopMerchantUrls}{_expressCompany.BRAND_INTRO}";
                                }
                            }
                            if (_DataVerificationDetailModel.Business_Type != null)
                            {
                                // Enum.GetName returns null when the value is not defined in
                                // BusinessTypeEnum, so Business_TypeName can stay null even for a
                                // non-null type.
                                _DataVerificationDetailModel.Business_TypeName = Enum.GetName(typeof(BusinessTypeEnum), (BusinessTypeEnum)_DataVerificationDetailModel.Business_Type);
                            }
                            // State 1 when Deal_Count equals Total_Count, which includes both
                            // being 0. Otherwise the state is -1 when no record has
                            // Treatment_MarkState 2, and 0 when some do. Example: Deal 2, Total 5
                            // and no record marked 2 gives -1.
                            if (_DataVerificationDetailModel.Deal_Count == _DataVerificationDetailModel.Total_Count)
                            {//已处理
                                _DataVerificationDetailModel.Treatment_MarkState = 1;
                            }
                            else if (endaccountList.Count(p => p.Treatment_MarkState == 2) == 0)
                            {//未处理
                                _DataVerificationDetailModel.Treatment_MarkState = -1;
                            }
                            else
                            {//处理中
                                _DataVerificationDetailModel.Treatment_MarkState = 0;
                            }
                            _DataVerificationModel.ShopDetailList.Add(_DataVerificationDetailModel);
                        }
                        else if (shopAccount.Count(d => d.BUSINESS_TYPE == (short)SERVERPARTSHOP_BUSINESSTYPEEnum.充值销售) > 0)
                        {//未上传
                            // Only the group's 充值销售 shops are considered here. The list cannot be
                            // empty, since the branch requires at least one such shop.
                            string SERVERPARTSHOP_IDS = string.Join(",", shopAccount.Where(d => d.BUSINESS_TYPE == (short)SERVERPARTSHOP_BUSINESSTYPEEnum.充值销售).Select(d => d.SERVERPARTSHOP_ID));
                            // Related shop rows are loaded per group by the collected ids and
                            // matched below on SERVERPARTSHOP_CODE against each shop's KeyID.
                            var RTSHOPList = new RTSERVERPARTSHOP(transaction).FillCollection($"WHERE SERVERPARTSHOP_ID IN ({SERVERPARTSHOP_IDS})");
                            // The same string is reused from here on to collect the KeyIDs of the
                            // shops that qualify for an empty detail row.
                            SERVERPARTSHOP_IDS = "";
                            foreach (var _SHOP in shopAccount.Where(d => d.BUSINESS_TYPE == (short)SERVERPARTSHOP_BUSINESSTYPEEnum.充值销售))
                            {
                                // A shop with a related row qualifies at once. Otherwise it is
                                // checked further only when none of the loaded related rows has an
                                // OPENACCOUNTTIME.
                                if (RTSHOPList.Exists(d => d.SERVERPARTSHOP_CODE == _SHOP.KeyID))
                                {
                                    SERVERPARTSHOP_IDS += (SERVERPARTSHOP_IDS == "" ? "" : ",") + _SHOP.KeyID;
                                }
                                else if (RTSHOPList.Count(d => d.OPENACCOUNTTIME != null) == 0)
                                {
                                    // The shop needs at least one business date set, and its
                                    // business period must overlap the search range, with a
                                    // missing bound treated as open. Example: a period from day 5
                                    // to day 20 overlaps a search from day 10 to day 15.
                                    // DateTime.Parse throws if StartDate or EndDate cannot be
                                    // parsed.
                                    if ((_SHOP.BUSINESS_DATE != null || _SHOP.BUSINESS_ENDDATE != null) &&
                                        ((_SHOP.BUSINESS_DATE == null || _SHOP.BUSINESS_DATE <= DateTime.Parse(searchModel.EndDate)) &&
                                        (_SHOP.BUSINESS_ENDDATE == null || _SHOP.BUSINESS_ENDDATE >= DateTime.Parse(searchModel.StartDate))))
                                    {
                                        SERVERPARTSHOP_IDS += (SERVERPARTSHOP_IDS == "" ? "" : ",") + _SHOP.KeyID;
                                    }
                                    else if (_SHOP.BUSINESS_DATE == null && _SHOP.BUSINESS_ENDDATE == null && _SHOP.BUSINESS_STATE == 1000)
                                    {
                                        SERVERPARTSHOP_IDS += (SERVERPARTSHOP_IDS == "" ? "" : ",") + _SHOP.KeyID;
                                    }
                                }
                            }

                            // When at least one shop qualified, an empty row with state -1 is
                            // added. It has no amounts or counts, but it gets the same icon and
                            // type-name lookup as the uploaded case.
                            if (SERVERPARTSHOP_IDS != "")
                            {//门店信息为“空”
                                var _DataVerificationDetailModel = new DataVerificationDetailModel()
                                {
                                    Serverpart_Id = _DataVerificationModel.Serverpart_Id,
                                    Serverpart_Name = _DataVerificationModel.Serverpart_Name,
                                    ServerpartShop_Code = string.Join(",", shopAccount.Select(d => d.SHOPCODE)),
                                    ServerpartShop_Name = shopAccount.Select(d => d.SHOPNAME).FirstOrDefault(),
                                    Business_Type = shopAccount.Select(p => p.BUSINESS_TYPE).FirstOrDefault(),
                                    Transfer_Type = shopAccount.Min(d => d.TRANSFER_TYPE).TryParseToInt(),
                                };
                                if (_expressList.Count(p => p.PROVINCE_CODE == ProvinceCode) > 0 && _expressList.Exists(p => p.BRAND_NAME == _DataVerificationDetailModel.ServerpartShop_Name))
                                {
                                    var _expressCompany = _expressList.Find(p => p.BRAND_NAME == _DataVerificationDetailModel.ServerpartShop_Name);
                                    _DataVerificationDetailModel.ServerpartShop_ICO = _expressCompany.BRAND_INTRO;
                                    if (!string.IsNullOrWhiteSpace(_expressCompany.BRAND_INTRO) && _expressCompany.BRAND_INTRO.StartsWith("/"))
                                    {
                                        _DataVerificationDetailModel.ServerpartShop_ICO = $"{AppSettings.CoopMerchantUrls}{_expressCompany.BRAND_INTRO}";
                                    }
                                }
                                if (_DataVerificationDetailModel.Business_Type != null)
                                {
                                    _DataVerificationDetailModel.Business_TypeName = Enum.GetName(typeof(BusinessTypeEnum), (BusinessTypeEnum)_DataVerificationDetailModel.Business_Type);
                                }
                                _DataVerificationDetailModel.Treatment_MarkState = -1;
                                _DataVerificationModel.ShopDetailList.Add(_DataVerificationDetailModel);


                                #region 未上传门店稽核数据
                                // Walks every day from StartDate to EndDate inclusive; if
                                // StartDate is later than EndDate, the loop body never runs.
                                var curDate = DateTime.Parse(searchModel.StartDate);
                                while (curDate <= DateTime.Parse(searchModel.EndDate))
                                {
                                    // Every 充值销售 shop of the group gets one entry per day,
                                    // qualified or not. Example: 3 days and 2 such shops add 6
                                    // entries and raise TotalShop_Count by 6.
                                    foreach (var _shop in shopAccount.Where(p => p.BUSINESS_TYPE == (short)SERVERPARTSHOP_BUSINESSTYPEEnum.充值销售))
                                    {
                                        var unUpLoadShop = new UnUpLoadShopModel()
                                        {
                                            ServerpartShop_Name = _shop.SHOPNAME,
                                            Serverpart_ID = _shop.SERVERPART_ID,
                                            Serverpart_Name = _shop.SERVERPART_NAME,
                                            Statistics_Date = curDate.ToString("yyyy/MM/dd")
                                        };
                                        _DataVerificationModel.UnUpLoadShopList.Add(unUpLoadShop);
                                        _DataVerificationModel.TotalShop_Count++;
                                    }

                                    curDate = curDate.AddDays(1);//转换为下一天
                                }
                                #endregion
                            }
                        }
                    }

                    if (_DataVerificationModel.UnUpLoadShopList.Count > 0)
                    {
                        // OrderBy is a stable sort, so the second call decides the final order.
                        // Entries end up ordered by shop name, and entries of the same shop keep
                        // their date order from the first sort.
                        _DataVerificationModel.UnUpLoadShopList = _DataVerificationModel.UnUpLoadShopList
                            .OrderBy(p => p.Statistics_Date)
                            .OrderBy(p => p.ServerpartShop_Name)
                            .ToList();
                    }
                    #endregion
                    ret.Add(_DataVerificationModel);
                }
            }

            // The list follows the order of the service-area query; it is empty when no requested
            // area has records or shops.
            return ret;
        }
        #endregion
    }
}
