/*
 * Reads and saves service-area custom category records through the USERDEFINEDTYPE business
 * object, copying fields between it and UserdefindTypeModel. GetUserdefindTypeList builds a filter
 * clause and maps each record it gets back into a model. SaveUserdefindType checks each model,
 * then updates the stored record or inserts a new one. ChangUserdefindType does the field copy and
 * fills defaults for both the update and insert paths. All work runs on the caller's transaction,
 * and nothing here commits or rolls it back.
 */
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;

namespace AlsaRen.Common.GeneralMethod
{
    public class UserdefindTypeHelper
    {
        /// <summary>
        /// 获取服务区自定义商品类别
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="ServerpartID">服务区内码</param>
        /// <param name="BusinessType">所属业态1:商铺;2:广告;3:车位</param>
        /// <returns></returns>
        public static List<UserdefindTypeModel> GetUserdefindTypeList(Transaction transaction,int ServerpartID,int? BusinessType=null)
        {
            List<UserdefindTypeModel> dataList = new List<UserdefindTypeModel>();
            string strWhere = "";
            // A null BusinessType adds no業态 filter, so every category of the service area is
            // returned; for example, ServerpartID 12 with BusinessType 2 gives "WHERE
            // SERVERPART_ID =12 AND BUSINESSTYPE =2".
            if (BusinessType != null)
            {
                strWhere += " AND BUSINESSTYPE =" + BusinessType;
            }
            
            USERDEFINEDTYPE userdefingTypeBusiness = new USERDEFINEDTYPE(transaction);
            var collection = userdefingTypeBusiness.FillCollection("WHERE SERVERPART_ID ="+ ServerpartID + strWhere);
            // Each record is copied field by field into a new model, so the list keeps the order
            // in which the collection enumerates.
            foreach (var temp in collection)
            {
                UserdefindTypeModel groupModel = new UserdefindTypeModel();
                groupModel.UserDefinedType_Id = temp.USERDEFINEDTYPE_ID;
                groupModel.UserDefinedType_Pid = temp.USERDEFINEDTYPE_PID;
                groupModel.UserDefinedType_Name = temp.USERDEFINEDTYPE_NAME;
                groupModel.Serverpart_Id = temp.SERVERPART_ID;
                groupModel.ServerpartCode = temp.SERVERPARTCODE;
                groupModel.BusinessType = temp.BUSINESSTYPE;
                groupModel.UserDefinedType_Date = temp.USERDEFINEDTYPE_DATE;
                groupModel.UserDefinedType_Index = temp.USERDEFINEDTYPE_INDEX;
                groupModel.UserDefinedType_State = temp.USERDEFINEDTYPE_STATE;
                groupModel.Staff_Id = temp.STAFF_ID;
                groupModel.Staff_Name = temp.STAFF_NAME;
                groupModel.Operate_Date = temp.OPERATE_DATE;
                groupModel.UserDefinedType_Desc = temp.USERDEFINEDTYPE_DESC;
                dataList.Add(groupModel);
            }
            return dataList;
        }

        /// <summary>
        /// 保存自定义商品类别
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="userdefindTypeList">自定义类别信息</param>
        public static void SaveUserdefindType(Transaction transaction, List<UserdefindTypeModel> userdefindTypeList)
        {
            USERDEFINEDTYPE userdefindtypeBusiness = new USERDEFINEDTYPE(transaction);
            int update = 0;
            int insert = 0;
            // A model that fails any check below is logged as JSON and skipped without throwing,
            // so the rest of the list is still saved. The name check uses IsNullOrEmpty, so a
            // whitespace-only name passes, while the code check uses IsNullOrWhiteSpace.
            foreach (UserdefindTypeModel temp in userdefindTypeList)
            {
                if (String.IsNullOrEmpty(temp.UserDefinedType_Name))
                {
                    HZQR.Common.LogUtil.WriteLog("数据保存失败，自定义类别名称为空！\r\n 提交的信息：" + Newtonsoft.Json.JsonConvert.SerializeObject(temp));
                    continue;
                }

                if (temp.Serverpart_Id==null)
                {
                    HZQR.Common.LogUtil.WriteLog("数据保存失败，服务区内码为空！\r\n 提交的信息：" + Newtonsoft.Json.JsonConvert.SerializeObject(temp));
                    continue;
                }

                if (String.IsNullOrWhiteSpace(temp.ServerpartCode))
                {
                    HZQR.Common.LogUtil.WriteLog("数据保存失败，服务区编码为空！\r\n 提交的信息：" + Newtonsoft.Json.JsonConvert.SerializeObject(temp));
                    continue;
                }
                if (temp.BusinessType == null)
                {
                    HZQR.Common.LogUtil.WriteLog("数据保存失败，商品业态为空！\r\n 提交的信息：" + Newtonsoft.Json.JsonConvert.SerializeObject(temp));
                    continue;
                }

                // Only a model with an id is looked up: the key is set and Select decides between
                // updating the found record and inserting a fresh one. A model without an id is
                // always inserted.
                if (temp.UserDefinedType_Id!=null)
                {
                    userdefindtypeBusiness.USERDEFINEDTYPE_ID = temp.UserDefinedType_Id;
                    if (userdefindtypeBusiness.Select())
                    {
                        // ChangUserdefindType leaves USERDEFINEDTYPE_ID as set above, so Update
                        // targets the selected record.
                        userdefindtypeBusiness = ChangUserdefindType(userdefindtypeBusiness,temp);
                        userdefindtypeBusiness.Update();
                        update += 1;
                    }
                    else
                    {
                        // The variable now points at the newly inserted instance, and the next
                        // loop pass reuses that instance for its own lookup.
                        userdefindtypeBusiness = AddUserdefindType(transaction, temp);
                        insert += 1;
                    }
                }
                else
                {
                    userdefindtypeBusiness = AddUserdefindType(transaction, temp);
                    insert += 1;
                }

              
            }
            
            // Skipped models count in neither total; for example, 5 models with 1 skipped, 2 found
            // and 2 not found log 2 updates and 2 inserts.
            HZQR.Common.LogUtil.WriteLog("数据同步完成，数据更新" + update.ToString()+"条,数据插入"+ insert.ToString()+"条");
        }

        /// <summary>
        /// A new business object bound to the same transaction gets the model's fields and is
        /// inserted. ChangUserdefindType never copies UserDefinedType_Id, so the id is not taken
        /// from the model here.
        /// </summary>
        public static USERDEFINEDTYPE AddUserdefindType(Transaction transaction, UserdefindTypeModel userdefindType)
        {
            USERDEFINEDTYPE userdefindTypeBusiness = new USERDEFINEDTYPE(transaction);
            userdefindTypeBusiness = ChangUserdefindType(userdefindTypeBusiness, userdefindType);
            userdefindTypeBusiness.Insert();
            return userdefindTypeBusiness;
        }

        /// <summary>
        /// Mutates and returns the same instance it is given. Null parent id becomes -1, null state
        /// becomes 1, and a null category date or operate date becomes DateTime.Now. Every other
        /// field is copied as is, nulls included.
        /// </summary>
        public static USERDEFINEDTYPE ChangUserdefindType(USERDEFINEDTYPE userdefindTypemodel, UserdefindTypeModel userdefindType)
        {
            if (userdefindType.UserDefinedType_Pid == null)
            {
                userdefindTypemodel.USERDEFINEDTYPE_PID = -1;
            }
            else
            {
                userdefindTypemodel.USERDEFINEDTYPE_PID = userdefindType.UserDefinedType_Pid;
            }
            userdefindTypemodel.USERDEFINEDTYPE_NAME = userdefindType.UserDefinedType_Name;
            userdefindTypemodel.SERVERPART_ID = userdefindType.Serverpart_Id;
            userdefindTypemodel.SERVERPARTCODE = userdefindType.ServerpartCode;
            userdefindTypemodel.BUSINESSTYPE = userdefindType.BusinessType;
            if (userdefindType.UserDefinedType_Date == null)
            {
                userdefindTypemodel.USERDEFINEDTYPE_DATE = DateTime.Now;
            }
            else
            {
                userdefindTypemodel.USERDEFINEDTYPE_DATE = userdefindType.UserDefinedType_Date;
            }
            // The index has no default, so a null index from the model overwrites any stored value
            // on update.
            userdefindTypemodel.USERDEFINEDTYPE_INDEX = userdefindType.UserDefinedType_Index;
            if (userdefindType.UserDefinedType_State == null)
            {
                userdefindTypemodel.USERDEFINEDTYPE_STATE = 1;
            }
            else
            {
                userdefindTypemodel.USERDEFINEDTYPE_STATE = userdefindType.UserDefinedType_State;
            }
            
            userdefindTypemodel.STAFF_ID = userdefindType.Staff_Id;
            userdefindTypemodel.STAFF_NAME = userdefindType.Staff_Name;

            if (userdefindType.Operate_Date == null)
            {
                userdefindTypemodel.OPERATE_DATE = DateTime.Now;
            }
            else
            {
                userdefindTypemodel.OPERATE_DATE = userdefindType.Operate_Date;
            }
            userdefindTypemodel.USERDEFINEDTYPE_DESC = userdefindType.UserDefinedType_Desc;

            return userdefindTypemodel;
        }
    }
}
