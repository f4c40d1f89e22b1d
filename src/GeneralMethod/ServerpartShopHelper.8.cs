/*
 * Writes an audit log row for shop edits and passes validity or business-state changes on to a
 * property-shop status update. SaveModifyLog compares an old and a new shop model field by field
 * and builds a readable change summary. When anything changed, it copies the shop's current table
 * row into the log table with that summary attached, inside the caller's transaction. The first
 * OperatePropertyShopStatus overload takes the ids from a shop entity and hands them to the second
 * overload. The second overload picks an operation code and calls
 * PROPERTYSHOPHelper.UpdatePROPERTYSHOPStatus at most once.
 */
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.HighWay.Storage.References;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Text;
using AlsaRen.Common.Model;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class ServerpartShopHelper
    {
        /// <summary>
        /// Both models must be non-null. Returns true when no compared field differs, since nothing
        /// is written. Otherwise it returns true only if the insert added at least one row.
        /// </summary>
        public static bool SaveModifyLog(Transaction transaction, SERVERPARTSHOPModel oldServerPartShopModel, SERVERPARTSHOPModel model)
        {
            // Each changed field appends a fragment shaped like "label:[old]改为[new],". The
            // trailing comma stays on the last fragment as well. Fields not checked below are
            // never described, though the log row still copies them from the table.
            var logUpdateDescriptions = new StringBuilder();
            // String fields use value equality, so null and an empty string count as a change.
            // Nullable numbers use lifted comparison, so null and 0 also differ.
            if (oldServerPartShopModel.BUSINESS_UNIT != model.BUSINESS_UNIT)
            {
                logUpdateDescriptions.Append(" 经营商户:[" + oldServerPartShopModel.BUSINESS_UNIT + "]改为[" + model.BUSINESS_UNIT + "],");
            }
            if (oldServerPartShopModel.SHOPNAME != model.SHOPNAME)
            {
                logUpdateDescriptions.Append(" 门店名称:[" + oldServerPartShopModel.SHOPNAME + "]改为[" + model.SHOPNAME + "],");
            }
            if (oldServerPartShopModel.SHOPTRADE != model.SHOPTRADE)
            {
                // Blank trade codes skip the dictionary lookup and show as empty brackets. Set
                // codes are translated through the BUSINESSTYPE dictionary with ',' as the last
                // argument.
                string old = string.IsNullOrWhiteSpace(oldServerPartShopModel.SHOPTRADE) ? "" : DictionaryHelper.GetFieldEnumName("BUSINESSTYPE", oldServerPartShopModel.SHOPTRADE, transaction, ',');
                string @new = string.IsNullOrWhiteSpace(model.SHOPTRADE) ? "" : DictionaryHelper.GetFieldEnumName("BUSINESSTYPE", model.SHOPTRADE, transaction, ',');
                logUpdateDescriptions.Append(" 商品业态:[" + old + "]改为[" + @new + "],");
            }
            if (oldServerPartShopModel.SHOPREGION != model.SHOPREGION)
            {
                // A null side shows as empty. A set value is turned into a string and looked up in
                // the SHOPREGION dictionary, and the same pattern repeats for ISVALID,
                // BUSINESSSTATE and SETTLINGACCOUNTS.
                var oldSHOPREGION = oldServerPartShopModel.SHOPREGION.HasValue ? DictionaryHelper.GetFieldEnumName("SHOPREGION", oldServerPartShopModel.SHOPREGION.ToString(), transaction, ',') : "";
                var newSHOPREGION = model.SHOPREGION.HasValue ? DictionaryHelper.GetFieldEnumName("SHOPREGION", model.SHOPREGION.ToString(), transaction, ',') : "";
                logUpdateDescriptions.Append("门店方位:[" + oldSHOPREGION + "]改为[" + newSHOPREGION + "],");
            }
            if (oldServerPartShopModel.SERVERPARTSHOP_INDEX != model.SERVERPARTSHOP_INDEX)
            {
                // Logged as raw values with no dictionary lookup. string.Format prints a null
                // argument as an empty string, so null to 5 logs as "[]改为[5]".
                logUpdateDescriptions.Append(string.Format("显示顺序:[{0}]改为[{1}],", oldServerPartShopModel.SERVERPARTSHOP_INDEX, model.SERVERPARTSHOP_INDEX));
            }
            if (oldServerPartShopModel.SHOPSHORTNAME != model.SHOPSHORTNAME)
            {
                logUpdateDescriptions.Append("门店简称:[" + oldServerPartShopModel.SHOPSHORTNAME + "]改为[" + model.SHOPSHORTNAME + "],");
            }
            if (oldServerPartShopModel.ISVALID != model.ISVALID)
            {
                var oldISVALID = oldServerPartShopModel.ISVALID.HasValue ? DictionaryHelper.GetFieldEnumName("ISVALID", oldServerPartShopModel.ISVALID.ToString(), transaction, ',') : "";
                var newISVALID = model.ISVALID.HasValue ? DictionaryHelper.GetFieldEnumName("ISVALID", model.ISVALID.ToString(), transaction, ',') : "";
                logUpdateDescriptions.Append("有效状态:[" + oldISVALID + "]改为[" + newISVALID + "],");
            }
            if (oldServerPartShopModel.BUSINESS_TRADENAME != model.BUSINESS_TRADENAME)
            {
                logUpdateDescriptions.Append("经营业态:[" + oldServerPartShopModel.BUSINESS_TRADENAME + "]改为[" + model.BUSINESS_TRADENAME + "],");
            }
            if (oldServerPartShopModel.BRAND_NAME != model.BRAND_NAME)
            {
                logUpdateDescriptions.Append("经营品牌:[" + oldServerPartShopModel.BRAND_NAME + "]改为[" + model.BRAND_NAME + "],");
            }
            if (oldServerPartShopModel.STATISTICS_TYPE != model.STATISTICS_TYPE)
            {
                logUpdateDescriptions.Append("统计归口:[" + oldServerPartShopModel.STATISTICS_TYPE + "]改为[" + model.STATISTICS_TYPE + "],");
            }
            if (oldServerPartShopModel.BUSINESS_TYPE != model.BUSINESS_TYPE)
            {
                // The stored number is cast to BusinessTypeEnum and shown as that enum's
                // description text. A null side shows as empty.
                var old = oldServerPartShopModel.BUSINESS_TYPE == null ? "" : DescriptionHelper.GetEnumDescription((BusinessTypeEnum)oldServerPartShopModel.BUSINESS_TYPE.Value);
                var @new = model.BUSINESS_TYPE == null ? "" : DescriptionHelper.GetEnumDescription((BusinessTypeEnum)model.BUSINESS_TYPE.Value);
                logUpdateDescriptions.Append(" 经营模式:[" + old + "]改为[" + @new + "],");
            }
            if (oldServerPartShopModel.BUSINESS_STATE != model.BUSINESS_STATE)
            {
                var oldBUSINESS_STATE = oldServerPartShopModel.BUSINESS_STATE.HasValue ? DictionaryHelper.GetFieldEnumName("BUSINESSSTATE", oldServerPartShopModel.BUSINESS_STATE.ToString(), transaction, ',') : "";
                var newBUSINESS_STATE = model.BUSINESS_STATE.HasValue ? DictionaryHelper.GetFieldEnumName("BUSINESSSTATE", model.BUSINESS_STATE.ToString(), transaction, ',') : "";
                logUpdateDescriptions.Append(" 经营状态:[" + oldBUSINESS_STATE + "]改为[" + newBUSINESS_STATE + "],");
            }
            if (oldServerPartShopModel.BUSINESS_REGION != model.BUSINESS_REGION)
            {
                // Region, nature, statistic type and the two dates below are printed as their
                // default string form, without translation.
                logUpdateDescriptions.Append(string.Format(" 经营区域:[{0}]改为[{1}],", oldServerPartShopModel.BUSINESS_REGION, model.BUSINESS_REGION));
            }
            if (oldServerPartShopModel.BUSINESS_NATURE != model.BUSINESS_NATURE)
            {
                logUpdateDescriptions.Append(string.Format(" 配送模式:[{0}]改为[{1}],", oldServerPartShopModel.BUSINESS_NATURE, model.BUSINESS_NATURE));
            }
            if (oldServerPartShopModel.STATISTIC_TYPE != model.STATISTIC_TYPE)
            {
                logUpdateDescriptions.Append(string.Format(" 统计类型:[{0}]改为[{1}],", oldServerPartShopModel.STATISTIC_TYPE, model.STATISTIC_TYPE));
            }
            if (oldServerPartShopModel.SETTLINGACCOUNTS != model.SETTLINGACCOUNTS)
            {
                var oldSETTLINGACCOUNTS = oldServerPartShopModel.SETTLINGACCOUNTS.HasValue ? DictionaryHelper.GetFieldEnumName("SETTLINGACCOUNTS", oldServerPartShopModel.SETTLINGACCOUNTS.ToString(), transaction, ',') : "";
                var newSETTLINGACCOUNTS = model.SETTLINGACCOUNTS.HasValue ? DictionaryHelper.GetFieldEnumName("SETTLINGACCOUNTS", model.SETTLINGACCOUNTS.ToString(), transaction, ',') : "";
                logUpdateDescriptions.Append(" 结算方式:[" + oldSETTLINGACCOUNTS + "]改为[" + newSETTLINGACCOUNTS + "],");
            }
            if (oldServerPartShopModel.BUSINESS_DATE != model.BUSINESS_DATE)
            {
                logUpdateDescriptions.Append(string.Format(" 开始经营日期:[{0}]改为[{1}],", oldServerPartShopModel.BUSINESS_DATE, model.BUSINESS_DATE));
            }
            if (oldServerPartShopModel.BUSINESS_ENDDATE != model.BUSINESS_ENDDATE)
            {
                logUpdateDescriptions.Append(string.Format(" 结束经营日期:[{0}]改为[{1}],", oldServerPartShopModel.BUSINESS_ENDDATE, model.BUSINESS_ENDDATE));
            }
            // The log row is inserted only when at least one fragment was appended.
            if (logUpdateDescriptions.Length > 0)
            {
                //保存修改日志
                var logDesc = string.Format("{0}在{1:yyyy-MM-dd HH:mm:ss}{2}修改门店信息明细：{3}", System.Environment.NewLine, DateTime.Now, model.STAFF_NAME, logUpdateDescriptions);
                // The new row is copied from the shop table as it stands at this moment in the
                // transaction. Calling this before or after the shop row is updated therefore
                // decides whether the snapshot holds old or new values. Single quotes in the
                // description are doubled so the SQL literal stays intact. OPERATE_DATE comes from
                // the database's SYSDATE, while the text timestamp uses DateTime.Now on the
                // application side, so the two times can differ.
                var sql = string.Format(@"INSERT INTO HIGHWAY_STORAGE.T_SERVERPARTSHOP_LOG(
                            SERVERPARTSHOP_ID,SHOPTRADE,SHOPNAME,SHOPSHORTNAME,ISVALID,SERVERPARTSHOP_INDEX,TOPPERSON,
                            TOPPERSON_MOBILE,LINKMAN,LINKMAN_MOBILE,SERVERPART_ID,
                            SERVERPART_NAME,SHOPREGION,SHOPCODE,ROYALTYRATE,BUSINESS_UNIT,
                            BUSINESS_DATE,BUS_STARTDATE,BUSINESSAREA,SETTLINGACCOUNTS,SELLER_ID,
                            BUSINESS_TYPE,BUSINESS_STATE,BUSINESS_REGION,BUSINESS_NATURE,
                            STATISTIC_TYPE,BUSINESS_ENDDATE,REGISTERCOMPACT_ID,BUSINESS_TRADE,BUSINESS_BRAND,
                            STATISTICS_TYPE,STAFF_ID,STAFF_NAME,OPERATE_DATE,SERVERPARTSHOP_DESC)
                        SELECT SERVERPARTSHOP_ID,SHOPTRADE,SHOPNAME,SHOPSHORTNAME,ISVALID,SERVERPARTSHOP_INDEX,TOPPERSON,
                            TOPPERSON_MOBILE,LINKMAN,LINKMAN_MOBILE,SERVERPART_ID,
                            SERVERPART_NAME,SHOPREGION,SHOPCODE,ROYALTYRATE,BUSINESS_UNIT,
                            BUSINESS_DATE,BUS_STARTDATE,BUSINESSAREA,SETTLINGACCOUNTS,SELLER_ID,
                            BUSINESS_TYPE,BUSINESS_STATE,BUSINESS_REGION,BUSINESS_NATURE,
                            STATISTIC_TYPE,BUSINESS_ENDDATE,REGISTERCOMPACT_ID,BUSINESS_TRADE,BUSINESS_BRAND,
                            STATISTICS_TYPE,STAFF_ID,STAFF_NAME,SYSDATE,'{0}'
                        FROM HIGHWAY_STORAGE.T_SERVERPARTSHOP A WHERE A.SERVERPARTSHOP_ID = {1}", logDesc.Replace("'", "''"), model.SERVERPARTSHOP_ID);
                // ExecuteNonQuery returns the affected row count. This is 0 when no shop row has
                // the given SERVERPARTSHOP_ID, so the method then returns false.
                return new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction).ExecuteNonQuery(sql, null) > 0;
            }
            return true;
        }

        #region // 作废工作项恢复铺位状态
        /// <summary>
        /// 作废工作项恢复铺位状态
        /// </summary>
        private static void OperatePropertyShopStatus(Transaction transaction, SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP oldModel, int? businessState, int? isValid, int? newBusinessState, int? newIsValid)
        {
            // Without both ids no status update is attempted, and the call returns silently.
            if (!(oldModel.SERVERPART_ID.HasValue) || !(oldModel.SERVERPARTSHOP_ID.HasValue))
                return;

            int operateId = 0;
            string operateName = oldModel.STAFF_NAME;
            // STAFF_ID must have a value here, because .Value is read before parsing. If parsing
            // fails, TryParse leaves operateId at 0.
            Int32.TryParse(oldModel.STAFF_ID.Value.ToString(), out operateId);

            OperatePropertyShopStatus(transaction, operateId, operateName, oldModel.SERVERPART_ID.Value, oldModel.SERVERPARTSHOP_ID.Value, businessState, isValid, newBusinessState, newIsValid);
        }
        /// <summary>
        /// 作废工作项恢复铺位状态
        /// </summary>
        private static void OperatePropertyShopStatus(Transaction transaction, int operateId, string operateName, int SERVERPART_ID, int SERVERPARTSHOP_ID, int? businessState, int? isValid, int? newBusinessState, int? newIsValid)
        {
            // 2、收回/释放/启用/停用/恢复

            int _opBll_Enum = 2;

            // doIt is set only when the validity or the business state actually changes, so that
            // unchanged shops trigger no property-shop update.
            bool doIt = false;

            // A validity change takes priority, and business-state changes are looked at only when
            // validity stays the same. Both values must be set here for the casts to work.
            // Example: isValid 0 to newIsValid 1 sets code 1, while 1 to 0 keeps code 2.
            if (newIsValid != isValid)
            {
                // Any validity change triggers the update, not only the 0 to 1 case.
                int num = (int)isValid;
                int value = (int)newIsValid;

                // 启用铺位
                if (num == 0 && value == 1)
                    _opBll_Enum = 1;
                doIt = true;
            }
            else
            {
                // With unchanged validity, an update happens only if the shop stays valid (1) and
                // its business state changed. Both states must be set for the casts below to work.
                if ((int)newIsValid == (int)1 &&
                    newBusinessState != businessState)
                {
                    // Example: businessState 3000 to newBusinessState 1000 or 2000 gives code 1.
                    // Any other change, such as 1000 to 3000, keeps code 2.
                    int value = (int)businessState;
                    int num = (int)newBusinessState;

                    // 3000 = 已出租
                    if (value == 3000)
                    {
                        // 1000 = 空置租
                        // 2000 = 免租期
                        if (num == 1000 || num == 2000)
                            _opBll_Enum = 1;
                    }
                    doIt = true;
                }
            }

            // Runs at most one status update per call, using the code chosen above.
            if (doIt)
            {
                PROPERTYSHOPHelper.UpdatePROPERTYSHOPStatus(transaction, operateId, operateName, SERVERPART_ID, SERVERPARTSHOP_ID, _opBll_Enum);
            }
        }
        #endregion

    }
}
