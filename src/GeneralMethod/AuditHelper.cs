/*
 * Builds and updates audit records for cash checks. GetAuditDetils reads one record through
 * Audit.GetAuditDetils and maps its first row into an AuditModels. It then adds the record's
 * images, a store video reference and the video log rows, all read through the caller's
 * transaction. UpLoadAuditExplain loads a record by id, can store an uploaded image, sets the
 * state and added amount when a payment is reported, and saves the calibrator with a "【移】" suffix.
 * GetAuditDetils later reads that suffix to set Calibrator_Mark.
 */
using HZQR.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate;
using SuperMap.RealEstate.HighWay.SellData.Model;
using SuperMap.RealEstate.MemberShip.Storage.BusinessLogic;
using SuperMap.RealEstate.MemberShip.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class AuditHelper
    {
        #region 得到单条稽查数据
        /// <summary>
        /// 得到稽查详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="CheckAccount_Id">稽查单ID</param>
        /// <returns></returns>
        public static Common.Model.AuditModels GetAuditDetils(Transaction transaction, int CheckAccount_Id)
        {
            // This is set to true and never changed here, so the model's AuditIurisdiction is
            // always 1.
            bool AuditIurisdiction = true;


            DataTable dt = Audit.GetAuditDetils(transaction, CheckAccount_Id);
            // An id with no matching row returns null instead of an empty model, so callers must
            // check for null.
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            // Only the first row is used, even if the query returns more than one.
            DataRow dw = dt.Rows[0];
            Common.Model.AuditModels AuModel = new Common.Model.AuditModels
            {
                Shop_Name = dw["SHOPNAME"].ToString(),
                Serverpart_Name = dw["SERVERPART_NAME"].ToString(),
                Different_Price = dw["DIFFERENT_PRICE"].TryParseToDouble().Round(2),
                Cashier_Name = dw["CASHIER_NAME"].ToString(),
                Audit_Type = dw["CHECK_TYPE"].ToString(),
                Audit_Time = dw["CHECK_ENDDATE"].TryParseToDateTime(),
                Check_StartDate = dw["CHECK_STARTDATE"].TryParseToDateTime(),
                Check_EndDate = dw["ENDACCOUNT_DATE"].TryParseToDateTime(),
                TotalSell_Amount = dw["TOTALSELLAMOUNT"].TryParseToDouble().Round(2),
                Cash = dw["CASH"].TryParseToDouble().Round(2),
                Cash_Pay = dw["CASHPAY"].TryParseToDouble().Round(2),
                CheckAccount_Desc = dw["CHECKACCOUNT_DESC"].ToString(),
                AuditIurisdiction = AuditIurisdiction ? 1 : 0,
                Audit_State = dw["CHECK_STATE"].TryParseToInt(0),
                Worker_Name = dw["WORKER_NAME"].ToString() == "智能稽查" ? dw["CASHIER_NAME"].ToString() : dw["WORKER_NAME"].ToString(),
                Calibrator_Name = dw["CALIBRATOR_NAME"].ToString().Replace("【移】", ""),
                ImageList = new List<Common.Model.ImageList>(),
                VideoLogList = new List<Common.Model.VIDEOLOGModel>()
            };

            // Add_Amount is left at its default when the column text is empty, which includes
            // DBNull because its ToString is empty.
            if (dw["ADDAMOUNT"].ToString() != "")
            {
                AuModel.Add_Amount = dw["ADDAMOUNT"].TryParseToDouble().Round(2);
            }

            // UpLoadAuditExplain appends this suffix, so records saved through it get mark 2000
            // and all others get 1. The displayed Calibrator_Name has the suffix stripped above.
            if (dw["CALIBRATOR_NAME"].ToString().Contains("【移】"))
            {
                AuModel.Calibrator_Mark = 2000;
            }
            else
            {
                AuModel.Calibrator_Mark = 1;
            }

            // The rate is |Different_Price / Cash × 100| rounded to two places. For example, a
            // difference of -12.5 on cash of 500 gives "2.5%". Zero cash skips the division and
            // reports "100%".
            AuModel.Audit_ErrorRate = dw["CASH"].TryParseToDecimal() != 0 ? Math.Abs(AuModel.Different_Price / dw["CASH"].TryParseToDouble() * 100).Round(2).ToString() + "%" : "100%";
            AuModel.Check_State = dw["CHECK_STATE"].TryParseToInt(0);

            //稽查图片
            var imgTable = Audit.GetAuditImageList(transaction, CheckAccount_Id);
            foreach (DataRow row in imgTable.Rows)
            {
                var imgModel = new Common.Model.ImageList()
                {
                    ImageId = row["IMAGE_ID"].TryParseToInt(0),
                    ImageName = row["IMAGE_TITLE"].ToString(),
                    ImagePath = row["IMAGE_PATH"].ToString(),
                    ImageUrl = row["IMAGE_URL"].ToString(),
                };
                AuModel.ImageList.Add(imgModel);
            }


            // 获取门店视频数据
            string sqlString = string.Format(@"SELECT * FROM HIGHWAY_EXCHANGE.V_SHOPVIDEO 
                WHERE SERVERPART_ID = {0} AND SHOPCODE = '{1}' AND VEDIO_TYPE = 2000 AND EXTRANETDETAIL_DESC IS NOT NULL",
                dw["SERVERPART_ID"].ToString(), dw["SHOPCODE"].ToString().Replace("'", "''"));

            // SHOPCODE has its single quotes doubled before it goes into the SQL text, but
            // SERVERPART_ID is inserted as read. Only type-2000 videos with a non-null
            // EXTRANETDETAIL_DESC match.
            var videoLogInfo = new SuperMap.RealEstate.ExchangeData.Business.SHOPVIDEO(transaction).ExecuteDataTable(sqlString);
            if (videoLogInfo.Rows.Count > 0)
            {
                // ShowView is 1 only when a matching video exists. The first row gives the serial,
                // the channel is VIDEO_IP plus one, and a new token is fetched on every call.
                AuModel.ShowView = 1;
                Common.Model.VideoModel videoModel = new Common.Model.VideoModel
                {
                    token = VideoHelper.GetVideoToken(),
                    VideoSerno = videoLogInfo.Rows[0]["EXTRANETDETAIL_DESC"].ToString(),
                    ChannelID = videoLogInfo.Rows[0]["VIDEO_IP"].TryParseToInt() + 1
                };
                AuModel.videoModel = videoModel;
            }
            else
            {
                AuModel.ShowView = 0;
            }

            sqlString = "SELECT * FROM HIGHWAY_EXCHANGE.T_VIDEOLOG WHERE CHECKACCOUNT_ID = " + CheckAccount_Id;
            var videoLog = new SuperMap.RealEstate.ExchangeData.Business.SHOPVIDEO(transaction).ExecuteDataTable(sqlString);
            // An empty filter keeps every row, and the sort puts the newest OPERATE_DATE first in
            // VideoLogList.
            var derow = videoLog.Select("", "OPERATE_DATE desc");

            foreach (DataRow item in derow)
            {
                Common.Model.VIDEOLOGModel videoLogModel = new Common.Model.VIDEOLOGModel();
                VIDEOLOGHelper.BindDataRowToObject(item, videoLogModel);
                AuModel.VideoLogList.Add(videoLogModel);
            }

            return AuModel;
        }
        #endregion

        #region 上传图片上传说明
        /// <summary>
        /// 上传图片上传说明
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="CheckAccount_Id">稽查单ID</param>
        /// <param name="imageInfo">图片信息</param>
        /// <param name="isAddIn">是否有添加款</param>
        /// <param name="auditExplain">稽查说明</param>
        /// <param name="addAmout">添加的款数</param>
        /// <returns></returns>
        public static bool UpLoadAuditExplain(Transaction transaction, int CheckAccount_Id, string imageInfo, bool isAddIn, string auditExplain, double? addAmout, int? StaffId, string StaffName)
        {
            SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT CheckAccount = new SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT(transaction);
            CheckAccount.CHECKACCOUNT_ID = CheckAccount_Id;
            // An unknown id returns false and writes nothing.
            if (CheckAccount.Select())
            {
                if (!string.IsNullOrEmpty(imageInfo))
                {
                    // The image is stored only when imageInfo is non-empty, and it is keyed by
                    // this id and the T_CHECKACCOUNT table name.
                    Base.UploadHWSImage(transaction, imageInfo,
                        CheckAccount_Id.TryParseToInt(), "HIGHWAY_SELLDATA.T_CHECKACCOUNT",
                        "/UploadImageDir/CHECKACCOUNT/");
                }
                // The state changes only when an added payment is reported. A positive
                // DIFFERENT_PRICE gives state 1, and zero or negative gives state 2.
                if (isAddIn)
                {
                    if (CheckAccount.DIFFERENT_PRICE > 0)
                    {
                        CheckAccount.CHECK_STATE = 1;
                    }
                    else
                    {
                        CheckAccount.CHECK_STATE = 2;
                    }
                    CheckAccount.REPLENISH_AMOUNT = addAmout.TryParseToDouble().Round(2);
                }

                // These fields are overwritten on every call, even when isAddIn is false. The
                // suffix is what GetAuditDetils detects.
                CheckAccount.CALIBRATOR_ID = StaffId;
                CheckAccount.CALIBRATOR_NAME = StaffName + "【移】";
                CheckAccount.CALIBRATOR_DATE = DateTime.Now;
                CheckAccount.CHECKACCOUNT_DESC = auditExplain;
                CheckAccount.Update();

                // The replenish entry is added after Update, using the same loaded object. It
                // needs a positive difference, a non-null amount and isAddIn; otherwise only the
                // record update above takes effect.
                if (CheckAccount.DIFFERENT_PRICE > 0 && addAmout != null && isAddIn)
                {
                    //添加稽查补款信息
                    Audit.AddAuditReplenish(transaction, CheckAccount, StaffName, addAmout.TryParseToDouble().Round(2));
                }
                return true;
            }
            return false;
        }
        #endregion

    }
}
