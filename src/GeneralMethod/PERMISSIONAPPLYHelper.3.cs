/*
 * Saves a permission application and its related records inside the caller's transaction. Type
 * 1000 applications must pass RegisterValidate first. For type 4000 applications, the merchant ID
 * and ID card are filled in from the user and owner-unit tables before SynchroPERMISSIONAPPLY
 * writes the main record. Only when that write returns true does the code copy the merchant's
 * images, build the approval model, and save the detail rows, shop changes and pictures under the
 * application's PERMISSIONAPPLY_ID. It then starts a background notification that uses its own
 * transaction.
 */
using System;
using System.Data;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.Interface;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using System.Threading.Tasks;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class PERMISSIONAPPLYHelper
    {
        /// <summary>
        /// 创建商户ID
        /// </summary>
        /// <returns></returns>
        public static bool CreateMerchantApply(Transaction transaction, ref int ResultCode, ref string FailureString, PermissionProinstModel PPModel)
        {
            if (PPModel.PermissionApplyModel.PERMISSIONAPPLY_TYPE == 1000)
            {
                // Registration is checked against the mobile phone and identity code. On failure,
                // ResultCode becomes 200 and the method returns before anything is written.
                bool isValidate = RegisterValidate(transaction, ref FailureString, PPModel.PermissionApplyModel.USER_MOBILEPHONE, PPModel.PermissionApplyModel.IDENTITY_CODE);
                if (!isValidate)
                {
                    ResultCode = 200;
                    return false;
                }
            }
            if (PPModel.PermissionApplyModel.PERMISSIONAPPLY_TYPE == 4000)
            {
                //填充操作（解决修改时，商户ID不穿问题）
                if (PPModel.PermissionApplyModel.BUSINESSMAN_ID == null)
                {
                    // When BUSINESSMAN_ID is missing, it is taken from the user whose USER_ID
                    // equals STAFF_ID. If no such user is found it stays null, and the owner-unit
                    // lookup and image copy below are skipped.
                    USER user = new USER(transaction);
                    user.USER_ID = PPModel.PermissionApplyModel.STAFF_ID;
                    if (user.Select())
                    {
                        PPModel.PermissionApplyModel.BUSINESSMAN_ID = user.BUSINESSMAN_ID;
                        PPModel.PermissionApplyModel.BUSINESSMAN_NAME = user.BUSINESSMAN_NAME;
                    }
                }
                if (PPModel.PermissionApplyModel.BUSINESSMAN_ID != null)
                {
                    OWNERUNITDETAIL OWNERUNITDETAIL = new OWNERUNITDETAIL(transaction);
                    // The owner unit matched by the merchant ID supplies the linkman's ID card,
                    // which is stored as USER_IDCARD.
                    OWNERUNITDETAIL.AddSearchParameter("OWNERUNIT_ID", PPModel.PermissionApplyModel.BUSINESSMAN_ID);
                    if (OWNERUNITDETAIL.Search())
                    {
                        PPModel.PermissionApplyModel.USER_IDCARD = OWNERUNITDETAIL.OWNERUNIT_LINKMANIDCARD;
                    }
                }

            }

            // Every step below reads PERMISSIONAPPLY_ID from the model after this call, so all of
            // them run only when this call returns true.
            bool result = SynchroPERMISSIONAPPLY(transaction, PPModel.PermissionApplyModel);
            if (result)
            {
                // 保存其它信息
                if (PPModel.PermissionApplyModel.PERMISSIONAPPLY_TYPE == 4000)
                {
                    //获取（修改后的图片信息）保存商户图片时插入图片表修改之前的流程信息     20190314
                    if (PPModel.PermissionApplyModel.BUSINESSMAN_ID != null)
                    {
                        SuperMap.RealEstate.Coop.Merchant.Business.IMAGE image = new SuperMap.RealEstate.Coop.Merchant.Business.IMAGE(transaction);
                        // Selects images of types 3000 and 4000 attached to the merchant's
                        // T_OWNERUNIT row.
                        string strSql = "WHERE TABLE_ID = " + PPModel.PermissionApplyModel.BUSINESSMAN_ID.ToString() + " AND IMAGE_TYPE IN (3000,4000) AND TABLE_NAME = 'T_OWNERUNIT'";
                        foreach (SuperMap.RealEstate.Coop.Merchant.Business.IMAGE pic in image.FillCollection(strSql, null))
                        {
                            SuperMap.RealEstate.HighWay.Storage.Business.IMAGE img = new SuperMap.RealEstate.HighWay.Storage.Business.IMAGE(transaction);
                            img.CopyFrom(pic, true);
                            // Clearing Image_ID and pointing Table_ID and Table_Name at the
                            // application makes each copy a new row that belongs to the
                            // application rather than to the merchant.
                            img.Image_ID = null;
                            img.Table_ID = PPModel.PermissionApplyModel.PERMISSIONAPPLY_ID;
                            img.Table_Name = "T_PERMISSIONAPPLY";
                            img.IMAGE_DATE = DateTime.Now;
                            img.Insert();
                        }
                    }
                }

                string ProvinceCode = "";
                DataTable dtNextApproveStaff = new DataTable();
                BUSINESSAPPROVALModel businessapprovalModel = new BUSINESSAPPROVALModel();
                // Fills businessapprovalModel and ProvinceCode, and may change result through its
                // ref parameter. The returned table holds the staff to notify; if it has no rows,
                // no notification is started.
                dtNextApproveStaff = BindPPModelToBusinessApproval(transaction, ref result, ref ProvinceCode, PPModel.PermissionApplyModel, businessapprovalModel);

                // 保存帖子类型
                if (PPModel.PermissionApplyDetailList != null)
                {
                    foreach (PERMISSIONAPPLYDETAILModel detailmodel in PPModel.PermissionApplyDetailList)
                    {
                        detailmodel.PERMISSIONAPPLY_ID = PPModel.PermissionApplyModel.PERMISSIONAPPLY_ID;
                        // result takes the value of each save in turn. The method returns
                        // whichever of these assignments ran last.
                        result = PERMISSIONAPPLYDETAILHelper.SynchroPERMISSIONAPPLYDETAIL(transaction, detailmodel);
                    }
                }

                //保存修改租赁场商户信息
                if (PPModel.ShopModifyList != null)
                {
                    foreach (ShopModifyModel model in PPModel.ShopModifyList)
                    {
                        //获取租赁场摊位修改之前的流程信息
                        SERVERPARTSHOP shop = new SERVERPARTSHOP(transaction);
                        shop.SERVERPARTSHOP_ID = model.SERVERPARTSHOP_ID;
                        if (shop.Select())
                        {
                            // The shop's current BUSINESS_STATE is kept as the original state
                            // before the modification is saved; if the shop is not found,
                            // BUSINESS_ORISTATE keeps its incoming value.
                            model.BUSINESS_ORISTATE = shop.BUSINESS_STATE;
                        }
                        //修改摊位时可修改租户营业执照等信息时修改有效日期
                        model.PERMISSIONAPPLY_ID = PPModel.PermissionApplyModel.PERMISSIONAPPLY_ID;
                        result = ServerpartShopHelper.SynchroShopModify(transaction, model);
                    }

                }

                //保存图片
                if (PPModel.PictureList != null)
                {
                    foreach (PictureModel mdl in PPModel.PictureList)
                    {
                        // Value throws InvalidOperationException if PERMISSIONAPPLY_ID is null.
                        int i = PPModel.PermissionApplyModel.PERMISSIONAPPLY_ID.Value;
                        PictureHelper.SaveDataToOracle(transaction, i, "T_PERMISSIONAPPLY", mdl);
                    }
                }

                //异步读取推送人员信息
                if (dtNextApproveStaff.Rows.Count > 0)
                {
                    // The push runs as a task with a new Transaction, not the caller's, and this
                    // method does not wait for it. The lambda captures ProvinceCode, the staff
                    // table and both models.
                    Task.Factory.StartNew(() =>
                    {
                        using (Transaction transaction2 = new Transaction())
                        {
                            MessagePush(transaction2, ProvinceCode, dtNextApproveStaff, PPModel.PermissionApplyModel, businessapprovalModel);
                            transaction2.Release();
                        }
                        return;
                    });
                }
            }
            else
            {
                // Only the message is set here; ResultCode is left as the caller passed it.
                FailureString = "流程信息不存在！";
            }

            return result;
        }

    }
}
