/*
 * Moves service-area shop records between the SERVERPARTSHOP data object and the
 * SERVERPARTSHOPModel transfer object. Each method works on the Transaction the caller passes in.
 * GetSERVERPARTSHOPDetail reads one row by id into a new model, and SynchroModelToObject copies a
 * model's fields back onto a data object. SynchroSERVERPARTSHOP fills in derived fields, then
 * either updates an existing row or inserts a new one. DeleteSERVERPARTSHOP only marks a row
 * invalid. Both paths that update a row read the stored ISVALID and BUSINESS_STATE before changing
 * the object, then pass the old and new values to OperatePropertyShopStatus after Update.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 服务区商铺通用方法
    /// </summary>
    public partial class ServerpartShopHelper
    {
        /// <summary>
        /// 获取服务区商铺详细
        /// </summary>
        /// <param name="SERVERPARTSHOPId">服务区商铺编号</param>
        /// <returns>服务区商铺信息</returns>
        public static SERVERPARTSHOPModel GetSERVERPARTSHOPDetail(Transaction transaction, int SERVERPARTSHOPId)
        {
            // The model is created before the lookup, so a missing row yields an empty model with
            // SERVERPARTSHOP_ID null rather than a null reference; callers detect "not found" by
            // checking that id.
            SERVERPARTSHOPModel model = new SERVERPARTSHOPModel();
            SERVERPARTSHOP SERVERPART = new SERVERPARTSHOP(transaction);
            SERVERPART.SERVERPARTSHOP_ID = SERVERPARTSHOPId;
            // Select looks the row up by the SERVERPARTSHOP_ID set just above and fills the
            // object's fields only when it returns true.
            if (SERVERPART.Select())
            {
                // The copy is field by field, so a column added to SERVERPARTSHOP must also be
                // added here and in SynchroModelToObject, or it will not survive a read-then-save
                // round trip.
                model.SERVERPARTSHOP_ID = SERVERPART.SERVERPARTSHOP_ID;
                model.SHOPTRADE = SERVERPART.SHOPTRADE;
                model.SHOPNAME = SERVERPART.SHOPNAME;
                model.SHOPSHORTNAME = SERVERPART.SHOPSHORTNAME;
                model.ISVALID = SERVERPART.ISVALID;
                model.SERVERPARTSHOP_INDEX = SERVERPART.SERVERPARTSHOP_INDEX;
                model.TOPPERSON = SERVERPART.TOPPERSON;
                model.TOPPERSON_MOBILE = SERVERPART.TOPPERSON_MOBILE;
                model.LINKMAN = SERVERPART.LINKMAN;
                model.LINKMAN_MOBILE = SERVERPART.LINKMAN_MOBILE;
                model.SERVERPART_ID = SERVERPART.SERVERPART_ID;
                model.SHOPREGION = SERVERPART.SHOPREGION;
                model.STOREHOUSE_TYPE = SERVERPART.STOREHOUSE_TYPE;
                model.UNIFORMMANAGE_TYPE = SERVERPART.UNIFORMMANAGE_TYPE;
                model.AUDIT_UPLOADSTATE = SERVERPART.AUDIT_UPLOADSTATE;
                model.REVENUE_UPLOADSTATE = SERVERPART.REVENUE_UPLOADSTATE;
                model.SALECOUNT_LIMIT = SERVERPART.SALECOUNT_LIMIT;
                model.SALEAMOUNT_LIMIT = SERVERPART.SALEAMOUNT_LIMIT;
                model.SHOPCODE = SERVERPART.SHOPCODE;
                model.ROYALTYRATE = SERVERPART.ROYALTYRATE;
                model.BUSINESS_UNIT = SERVERPART.BUSINESS_UNIT;
                model.BUSINESS_DATE = SERVERPART.BUSINESS_DATE;
                model.BUS_STARTDATE = SERVERPART.BUS_STARTDATE;
                model.BUSINESSAREA = SERVERPART.BUSINESSAREA;
                model.SETTLINGACCOUNTS = SERVERPART.SETTLINGACCOUNTS;
                model.SELLER_ID = SERVERPART.SELLER_ID;
                model.BUSINESS_TYPE = SERVERPART.BUSINESS_TYPE;
                model.BUSINESS_STATE = SERVERPART.BUSINESS_STATE;
                model.BUSINESS_REGION = SERVERPART.BUSINESS_REGION;
                model.BUSINESS_NATURE = SERVERPART.BUSINESS_NATURE;
                model.STATISTIC_TYPE = SERVERPART.STATISTIC_TYPE;
                model.BUSINESS_ENDDATE = SERVERPART.BUSINESS_ENDDATE;
                model.REGISTERCOMPACT_ID = SERVERPART.REGISTERCOMPACT_ID;
                model.SERVERPART_NAME = SERVERPART.SERVERPART_NAME;
                model.BUSINESS_BRAND = SERVERPART.BUSINESS_BRAND;
                model.BUSINESS_TRADE = SERVERPART.BUSINESS_TRADE;
                model.STATISTICS_TYPE = SERVERPART.STATISTICS_TYPE;
                model.STAFF_ID = SERVERPART.STAFF_ID;
                model.STAFF_NAME = SERVERPART.STAFF_NAME;
                model.OPERATE_DATE = SERVERPART.OPERATE_DATE;
                model.SERVERPARTSHOP_DESC = SERVERPART.SERVERPARTSHOP_DESC;
                model.SELLER_NAME = SERVERPART.SELLER_NAME;
                model.REGISTERCOMPACT_NAME = SERVERPART.REGISTERCOMPACT_NAME;
                model.BUSINESS_TRADENAME = SERVERPART.BUSINESS_TRADENAME;
                model.BRAND_NAME = SERVERPART.BRAND_NAME;
                model.SERVERPART_CODE = SERVERPART.SERVERPART_CODE;
                model.RECORD_DISCOUNT = SERVERPART.RECORD_DISCOUNT;
                model.OWNERUNIT_ID = SERVERPART.OWNERUNIT_ID;
                model.OWNERUNIT_NAME = SERVERPART.OWNERUNIT_NAME;
                model.REVENUE_INCLUDE = SERVERPART.REVENUE_INCLUDE;
                model.TRANSFER_TYPE = SERVERPART.TRANSFER_TYPE;
                model.APPROVAL_TYPE = SERVERPART.APPROVAL_TYPE;
                model.INSALES_TYPE = SERVERPART.INSALES_TYPE;
            }
            return model;
        }

        /// <summary>
        /// 将SERVERPARTSHOPModel转为SERVERPARTSHOP对象
        /// </summary>
        /// <param name="_SERVERPARTSHOP">　服务区商铺 对象</param>
        /// <param name="serverpartshopModel">服务区商铺 数据传输对象 </param>
        public static void SynchroModelToObject(SERVERPARTSHOP _SERVERPARTSHOP, AlsaRen.Common.Model.SERVERPARTSHOPModel serverpartshopModel)
        {
            // SERVERPARTSHOP_ID is not copied, so the target keeps the key it already holds: the
            // id set before Select on update, or the one read back after Insert. Every other
            // assignment is unconditional, so null or default values in a partly filled model
            // overwrite the stored columns when the object is later updated.
            _SERVERPARTSHOP.SHOPTRADE = serverpartshopModel.SHOPTRADE;
            _SERVERPARTSHOP.SHOPNAME = serverpartshopModel.SHOPNAME;
            _SERVERPARTSHOP.SHOPSHORTNAME = serverpartshopModel.SHOPSHORTNAME;
            _SERVERPARTSHOP.ISVALID = serverpartshopModel.ISVALID;
            _SERVERPARTSHOP.SERVERPARTSHOP_INDEX = serverpartshopModel.SERVERPARTSHOP_INDEX;
            _SERVERPARTSHOP.TOPPERSON = serverpartshopModel.TOPPERSON;
            _SERVERPARTSHOP.TOPPERSON_MOBILE = serverpartshopModel.TOPPERSON_MOBILE;
            _SERVERPARTSHOP.LINKMAN = serverpartshopModel.LINKMAN;
            _SERVERPARTSHOP.LINKMAN_MOBILE = serverpartshopModel.LINKMAN_MOBILE;
            _SERVERPARTSHOP.SERVERPART_ID = serverpartshopModel.SERVERPART_ID;
            _SERVERPARTSHOP.SHOPREGION = serverpartshopModel.SHOPREGION;
            _SERVERPARTSHOP.STOREHOUSE_TYPE = serverpartshopModel.STOREHOUSE_TYPE;
            _SERVERPARTSHOP.UNIFORMMANAGE_TYPE = serverpartshopModel.UNIFORMMANAGE_TYPE;
            _SERVERPARTSHOP.AUDIT_UPLOADSTATE = serverpartshopModel.AUDIT_UPLOADSTATE;
            _SERVERPARTSHOP.REVENUE_UPLOADSTATE = serverpartshopModel.REVENUE_UPLOADSTATE;
            _SERVERPARTSHOP.SALECOUNT_LIMIT = serverpartshopModel.SALECOUNT_LIMIT;
            _SERVERPARTSHOP.SALEAMOUNT_LIMIT = serverpartshopModel.SALEAMOUNT_LIMIT;
            _SERVERPARTSHOP.SHOPCODE = serverpartshopModel.SHOPCODE;
            _SERVERPARTSHOP.ROYALTYRATE = serverpartshopModel.ROYALTYRATE;
            _SERVERPARTSHOP.BUSINESS_UNIT = serverpartshopModel.BUSINESS_UNIT;
            _SERVERPARTSHOP.BUSINESS_DATE = serverpartshopModel.BUSINESS_DATE;
            _SERVERPARTSHOP.BUS_STARTDATE = serverpartshopModel.BUS_STARTDATE;
            _SERVERPARTSHOP.BUSINESSAREA = serverpartshopModel.BUSINESSAREA;
            _SERVERPARTSHOP.SETTLINGACCOUNTS = serverpartshopModel.SETTLINGACCOUNTS;
            _SERVERPARTSHOP.SELLER_ID = serverpartshopModel.SELLER_ID;
            _SERVERPARTSHOP.BUSINESS_TYPE = serverpartshopModel.BUSINESS_TYPE;
            _SERVERPARTSHOP.BUSINESS_STATE = serverpartshopModel.BUSINESS_STATE;
            _SERVERPARTSHOP.BUSINESS_REGION = serverpartshopModel.BUSINESS_REGION;
            _SERVERPARTSHOP.BUSINESS_NATURE = serverpartshopModel.BUSINESS_NATURE;
            _SERVERPARTSHOP.STATISTIC_TYPE = serverpartshopModel.STATISTIC_TYPE;
            _SERVERPARTSHOP.BUSINESS_ENDDATE = serverpartshopModel.BUSINESS_ENDDATE;
            _SERVERPARTSHOP.REGISTERCOMPACT_ID = serverpartshopModel.REGISTERCOMPACT_ID;
            _SERVERPARTSHOP.SERVERPART_NAME = serverpartshopModel.SERVERPART_NAME;
            _SERVERPARTSHOP.BUSINESS_BRAND = serverpartshopModel.BUSINESS_BRAND;
            _SERVERPARTSHOP.BUSINESS_TRADE = serverpartshopModel.BUSINESS_TRADE;
            _SERVERPARTSHOP.STATISTICS_TYPE = serverpartshopModel.STATISTICS_TYPE;
            _SERVERPARTSHOP.STAFF_ID = serverpartshopModel.STAFF_ID;
            _SERVERPARTSHOP.STAFF_NAME = serverpartshopModel.STAFF_NAME;
            _SERVERPARTSHOP.OPERATE_DATE = serverpartshopModel.OPERATE_DATE;
            _SERVERPARTSHOP.SERVERPARTSHOP_DESC = serverpartshopModel.SERVERPARTSHOP_DESC;
            _SERVERPARTSHOP.SELLER_NAME = serverpartshopModel.SELLER_NAME;
            _SERVERPARTSHOP.REGISTERCOMPACT_NAME = serverpartshopModel.REGISTERCOMPACT_NAME;
            _SERVERPARTSHOP.BUSINESS_TRADENAME = serverpartshopModel.BUSINESS_TRADENAME;
            _SERVERPARTSHOP.BRAND_NAME = serverpartshopModel.BRAND_NAME;
            _SERVERPARTSHOP.SERVERPART_CODE = serverpartshopModel.SERVERPART_CODE;
            _SERVERPARTSHOP.RECORD_DISCOUNT = serverpartshopModel.RECORD_DISCOUNT;
            _SERVERPARTSHOP.OWNERUNIT_ID = serverpartshopModel.OWNERUNIT_ID;
            _SERVERPARTSHOP.OWNERUNIT_NAME = serverpartshopModel.OWNERUNIT_NAME;
            _SERVERPARTSHOP.REVENUE_INCLUDE = serverpartshopModel.REVENUE_INCLUDE;
            _SERVERPARTSHOP.TRANSFER_TYPE = serverpartshopModel.TRANSFER_TYPE;
            _SERVERPARTSHOP.APPROVAL_TYPE = serverpartshopModel.APPROVAL_TYPE;
            _SERVERPARTSHOP.INSALES_TYPE = serverpartshopModel.INSALES_TYPE;
        }

        /// <summary>
        /// 同步服务区商铺数据
        /// </summary>
        /// <param name="serverpartshopModel">服务区商铺信息</param>
        /// <returns>true:同步成功 false：同步失败</returns>
        public static bool SynchroSERVERPARTSHOP(Transaction transaction, SERVERPARTSHOPModel serverpartshopModel)
        {
            // Only the update branch can set result to false; the insert branch leaves it true
            // whenever Insert returns without throwing.
            bool result = true;
            // The server-area code, name and owner unit are looked up only when an area id is
            // given and no code is supplied. For example, SERVERPART_ID=5 with SERVERPART_CODE=""
            // takes all four fields from area 5. A model that already carries a code keeps its own
            // name and owner fields as they are.
            if (serverpartshopModel.SERVERPART_ID.HasValue && string.IsNullOrWhiteSpace(serverpartshopModel.SERVERPART_CODE))
            {
                var serverpartmodel = ServerpartHelper.GetSERVERPARTDetail(transaction, serverpartshopModel.SERVERPART_ID.Value, null);
                serverpartshopModel.SERVERPART_CODE = serverpartmodel.SERVERPART_CODE;
                serverpartshopModel.SERVERPART_NAME = serverpartmodel.SERVERPART_NAME;
                serverpartshopModel.OWNERUNIT_ID = serverpartmodel.OWNERUNIT_ID;
                serverpartshopModel.OWNERUNIT_NAME = serverpartmodel.OWNERUNIT_NAME;
            }
            // A model without an operate date is stamped with the local server time, so both
            // insert and update record when the change was made.
            if (!serverpartshopModel.OPERATE_DATE.HasValue)
            {
                serverpartshopModel.OPERATE_DATE = DateTime.Now;
            }
            SERVERPARTSHOP serverpartshop = new SERVERPARTSHOP(transaction);
            // The presence of SERVERPARTSHOP_ID chooses update over insert. An id that matches no
            // row returns false and inserts nothing.
            if (serverpartshopModel.SERVERPARTSHOP_ID.HasValue)
            {
                serverpartshop.SERVERPARTSHOP_ID = serverpartshopModel.SERVERPARTSHOP_ID;

                if (serverpartshop.Select())
                {
                    // The stored ISVALID and BUSINESS_STATE are read before SynchroModelToObject
                    // overwrites them. Otherwise the status call below would see the new values on
                    // both sides.
                    var isvalid = serverpartshop.ISVALID;
                    var businessState = serverpartshop.BUSINESS_STATE;
                    // SaveModifyLog runs while the object still holds the stored row and receives
                    // the incoming values as strings, together with the operator built from
                    // STAFF_ID and STAFF_NAME. It must stay before SynchroModelToObject, because
                    // after that call the stored values are gone.
                    serverpartshop.SaveModifyLog(serverpartshopModel.SELLER_ID.TryParseToString(), serverpartshopModel.SHOPNAME, serverpartshopModel.SHOPTRADE, serverpartshopModel.SHOPREGION.TryParseToString(), serverpartshopModel.SERVERPARTSHOP_INDEX.TryParseToString(), serverpartshopModel.SHOPSHORTNAME, serverpartshopModel.ISVALID.TryParseToString(), serverpartshopModel.BUSINESS_TRADE.TryParseToString(), serverpartshopModel.BUSINESS_BRAND.TryParseToString(), serverpartshopModel.STATISTICS_TYPE.TryParseToString(), serverpartshopModel.BUSINESS_TYPE.TryParseToString(), serverpartshopModel.BUSINESS_STATE.TryParseToString(), serverpartshopModel.BUSINESS_REGION.TryParseToString(), serverpartshopModel.BUSINESS_NATURE.TryParseToString(), serverpartshopModel.STATISTIC_TYPE.TryParseToString(), serverpartshopModel.SETTLINGACCOUNTS.TryParseToString(), serverpartshopModel.BUSINESS_DATE.TryParseToString(), serverpartshopModel.BUSINESS_ENDDATE.TryParseToString(), serverpartshopModel.SERVERPARTSHOP_ID, serverpartshopModel.SERVERPARTSHOP_DESC, new PassportInfo { ID = (int?)serverpartshopModel.STAFF_ID, Name = serverpartshopModel.STAFF_NAME });
                    SynchroModelToObject(serverpartshop, serverpartshopModel);
                    result = serverpartshop.Update();
                    // This call runs whatever Update returned. Each state is cast to int? so a
                    // missing value passes through as null.
                    OperatePropertyShopStatus(transaction, serverpartshop, (int?)businessState, isvalid, (int?)serverpartshopModel.BUSINESS_STATE, serverpartshopModel.ISVALID);
                }
                else
                {
                    // The id points at no existing row, so nothing is written and the caller gets
                    // false.
                    result = false;
                }
            }
            else
            {
                SynchroModelToObject(serverpartshop, serverpartshopModel);
                serverpartshop.Insert();
                // The key assigned by Insert is written back onto the caller's model, so the same
                // model can be used afterwards to address the new row.
                serverpartshopModel.SERVERPARTSHOP_ID = serverpartshop.SERVERPARTSHOP_ID;
            }
            return result;
        }

        /// <summary>
        /// 删除服务区商铺
        /// </summary>
        /// <param name="model">服务区商铺标识信息：服务区商铺标识、操作人ID、操作人姓名</param>
        public static bool DeleteSERVERPARTSHOP(Transaction transaction, BaseOperateModel model)
        {
            // An id of zero or less, or an id with no matching row, returns false and changes
            // nothing.
            bool result = false;
            var serverpartshopId = model.Id;
            if (serverpartshopId > 0)
            {
                SERVERPARTSHOP _SERVERPARTSHOP = new SERVERPARTSHOP(transaction);
                _SERVERPARTSHOP.SERVERPARTSHOP_ID = serverpartshopId;
                if (_SERVERPARTSHOP.Select())
                {
                    // The stored ISVALID must be non-null, since reading Value on a null nullable
                    // throws InvalidOperationException.
                    var isvalid = _SERVERPARTSHOP.ISVALID.Value;
                    // The delete is logical: the row stays in place, ISVALID becomes 0, and the
                    // operator from the request is recorded on it.
                    _SERVERPARTSHOP.ISVALID = 0;
                    _SERVERPARTSHOP.STAFF_ID = model.OperateId;
                    _SERVERPARTSHOP.STAFF_NAME = model.OperateName;
                    result = _SERVERPARTSHOP.Update();
                    // BUSINESS_STATE is passed as both the old and the new value because a delete
                    // does not change it. Only the ISVALID transition differs, for example 1
                    // before and 0 after.
                    OperatePropertyShopStatus(transaction, _SERVERPARTSHOP, (int?)_SERVERPARTSHOP.BUSINESS_STATE, isvalid, (int?)_SERVERPARTSHOP.BUSINESS_STATE, 0);
                }
            }
            return result;
        }
    }
}
