/*
 * Converts attachment records between database business objects and FATTACHMENTModel, and lists,
 * reads, saves and removes them inside a Transaction passed in by the caller. Reads choose between
 * two ATTACHMENT business classes: the Running one when DataType is 0, and the Storage one
 * otherwise. Saving and deleting work only through the Running class. List reads go through a
 * DataTable and BindDataRowToModel. Single reads and writes find a record by setting ATTACHMENT_ID
 * and calling Select, then copy properties directly between the model and the business object.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.Finance.Running.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Finance.Storage.Business;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 类说明:管理附件模型的类型转换
    /// 版 本 号:V1.0
    /// </summary>
    public class FATTACHMENTHelper
    {
        /// <summary>
        /// 获取管理附件列表
        /// </summary>
        public static List<FATTACHMENTModel> GetATTACHMENTList(Transaction transaction, int? FinanceProinstId, int? DataType)
        {
            List<FATTACHMENTModel> lstattachmentModel = new List<FATTACHMENTModel>();
            DataTable dtATTACHMENT = new DataTable();

            // When FinanceProinstId is null the filter stays empty, so every attachment row of the
            // chosen table is loaded; for 5 the filter becomes "WHERE PROINST_ID = 5".
            string WhereSQL = "";
            if (FinanceProinstId != null)
            {
                WhereSQL = "WHERE PROINST_ID = " + FinanceProinstId;
            }
            // A null DataType is not equal to 0, so it goes to the Storage table just like any
            // nonzero value.
            if (DataType == 0)
            {
                dtATTACHMENT = new SuperMap.RealEstate.Finance.Running.Business.ATTACHMENT(transaction).FillDataTable(WhereSQL);
            }
            else
            {
                dtATTACHMENT = new SuperMap.RealEstate.Finance.Storage.Business.ATTACHMENT(transaction).FillDataTable(WhereSQL);
            }
            
            // Each row is mapped into a fresh model, so the list keeps the table's row order and
            // is empty, not null, when no row matches.
            foreach (DataRow drATTACHMENT in dtATTACHMENT.Rows)
            {
                FATTACHMENTModel attachmentModel = new FATTACHMENTModel();
                BindDataRowToModel(drATTACHMENT, attachmentModel);
                lstattachmentModel.Add(attachmentModel);
            }
            return lstattachmentModel;
        }
        /// <summary>
        /// DataRow中的数据转换为FATTACHMENTModel
        /// </summary>
        public static void BindDataRowToModel(DataRow drATTACHMENT, FATTACHMENTModel attachmentModel)
        {
            // DBNull.ToString() yields an empty string, so a null column leaves the nullable model
            // property unset instead of being parsed; the same guard covers CREATEDATE and
            // PROINST_ID.
            if (drATTACHMENT["ATTACHMENT_ID"].ToString() != "")
            {
                attachmentModel.ATTACHMENT_ID = drATTACHMENT["ATTACHMENT_ID"].TryParseToInt();
            }
            // Text columns are copied with ToString(), so a database null arrives here as an empty
            // string rather than null.
            attachmentModel.ATTACHMENT_NAME = drATTACHMENT["ATTACHMENT_NAME"].ToString();
            attachmentModel.ATTACHMENT_DESC = drATTACHMENT["ATTACHMENT_DESC"].ToString();
            if (drATTACHMENT["CREATEDATE"].ToString() != "")
            {
                attachmentModel.CREATEDATE = drATTACHMENT["CREATEDATE"].TryParseToDateTime();
            }
            if (drATTACHMENT["PROINST_ID"].ToString() != "")
            {
                attachmentModel.PROINST_ID = drATTACHMENT["PROINST_ID"].TryParseToInt();
            }
            attachmentModel.PRESONNAME = drATTACHMENT["PRESONNAME"].ToString();
            attachmentModel.OTHER_NAME = drATTACHMENT["OTHER_NAME"].ToString();
        }
        /// <summary>
        /// 获取ATTACHMENT数据
        /// </summary>
        public static FATTACHMENTModel GetATTACHMENTDetail(Transaction transaction,int ATTACHMENTId, int DataType)
        {
            // The model is created up front and returned even when Select finds no row, so callers
            // get an object with unset fields instead of null and must check ATTACHMENT_ID
            // themselves.
            FATTACHMENTModel attachmentModel = new FATTACHMENTModel();
            if (DataType == 0)
            {
                SuperMap.RealEstate.Finance.Running.Business.ATTACHMENT _ATTACHMENT = new SuperMap.RealEstate.Finance.Running.Business.ATTACHMENT(transaction);

                // The key must be set before Select so the business object knows which record to
                // load; the Storage branch below repeats the same copy against the other table.
                _ATTACHMENT.ATTACHMENT_ID = ATTACHMENTId;
                if (_ATTACHMENT.Select())
                {
                    attachmentModel.ATTACHMENT_ID = _ATTACHMENT.ATTACHMENT_ID;
                    attachmentModel.ATTACHMENT_NAME = _ATTACHMENT.ATTACHMENT_NAME;
                    attachmentModel.ATTACHMENT_DESC = _ATTACHMENT.ATTACHMENT_DESC;
                    attachmentModel.CREATEDATE = _ATTACHMENT.CREATEDATE;
                    attachmentModel.PROINST_ID = _ATTACHMENT.PROINST_ID;
                    attachmentModel.PRESONNAME = _ATTACHMENT.PRESONNAME;
                    attachmentModel.OTHER_NAME = _ATTACHMENT.OTHER_NAME;
                }
            }
            else
            {
                SuperMap.RealEstate.Finance.Storage.Business.ATTACHMENT _ATTACHMENT = new SuperMap.RealEstate.Finance.Storage.Business.ATTACHMENT(transaction);

                _ATTACHMENT.ATTACHMENT_ID = ATTACHMENTId;
                if (_ATTACHMENT.Select())
                {
                    attachmentModel.ATTACHMENT_ID = _ATTACHMENT.ATTACHMENT_ID;
                    attachmentModel.ATTACHMENT_NAME = _ATTACHMENT.ATTACHMENT_NAME;
                    attachmentModel.ATTACHMENT_DESC = _ATTACHMENT.ATTACHMENT_DESC;
                    attachmentModel.CREATEDATE = _ATTACHMENT.CREATEDATE;
                    attachmentModel.PROINST_ID = _ATTACHMENT.PROINST_ID;
                    attachmentModel.PRESONNAME = _ATTACHMENT.PRESONNAME;
                    attachmentModel.OTHER_NAME = _ATTACHMENT.OTHER_NAME;
                }
            }

            return attachmentModel;
        }
        /// <summary>
        /// 新增或者修改ATTACHMENT
        /// </summary>
        /// <param name="attachmentModel">FATTACHMENTModel实例对象</param>       
        /// <returns>true:修改一条数据；false:无修改记录</returns>
        public static bool SynchroATTACHMENT(Transaction transaction,FATTACHMENTModel attachmentModel)
        {
            // Starts as true so that both the insert path and a found-and-updated record report
            // true; only a given ID with no matching record turns it false, and then nothing is
            // written.
            bool bResult = true;
            SuperMap.RealEstate.Finance.Running.Business.ATTACHMENT _ATTACHMENT = new SuperMap.RealEstate.Finance.Running.Business.ATTACHMENT(transaction);

            if (attachmentModel.ATTACHMENT_ID != null)
            {
                _ATTACHMENT.ATTACHMENT_ID = attachmentModel.ATTACHMENT_ID;

                // The existing row is loaded first so that Update writes the model's fields onto
                // that record.
                if (_ATTACHMENT.Select())
                {
                    SynchroModelToObject(_ATTACHMENT, attachmentModel);
                    _ATTACHMENT.Update();
                }
                else
                {
                    bResult = false;
                }
            }
            else
            {
                // A null ATTACHMENT_ID marks a new record; no key is copied from the model, so the
                // key value on insert is left to the business object's Insert.
                SynchroModelToObject(_ATTACHMENT, attachmentModel);
                _ATTACHMENT.Insert();
            }
            return bResult;

        }
        /// <summary>
        /// ATTACHMENTModel转换为ATTACHMENT
        /// </summary>
        public static void SynchroModelToObject(SuperMap.RealEstate.Finance.Running.Business.ATTACHMENT _ATTACHMENT, FATTACHMENTModel attachmentModel)
        {
            // ATTACHMENT_ID is not copied here; in the update path it was set on the object before
            // Select. Every other field is overwritten, so null model properties replace stored
            // values.
            _ATTACHMENT.ATTACHMENT_NAME = attachmentModel.ATTACHMENT_NAME;
            _ATTACHMENT.ATTACHMENT_DESC = attachmentModel.ATTACHMENT_DESC;
            _ATTACHMENT.CREATEDATE = attachmentModel.CREATEDATE;
            _ATTACHMENT.PROINST_ID = attachmentModel.PROINST_ID;
            _ATTACHMENT.PRESONNAME = attachmentModel.PRESONNAME;
            _ATTACHMENT.OTHER_NAME = attachmentModel.OTHER_NAME;
        }

        /// <summary>
        /// 删除ATTACHMENT
        /// </summary>
        /// <param name="ATTACHMENTId">ATTACHMENT内码</param>
        /// <returns>true:删除成功；false:删除失败</returns>
        public static bool DeleteATTACHMENT(Transaction transaction, int? ATTACHMENTId)
        {
            // Returns false when the ID is null or no Running record has it, and true only after
            // Delete has been called on a found record; the Storage table is never touched.
            bool bResult = false;
            if (ATTACHMENTId != null)
            {
                SuperMap.RealEstate.Finance.Running.Business.ATTACHMENT _ATTACHMENT = new SuperMap.RealEstate.Finance.Running.Business.ATTACHMENT(transaction);

                _ATTACHMENT.ATTACHMENT_ID = ATTACHMENTId;
                if (_ATTACHMENT.Select())
                {
                    _ATTACHMENT.Delete();
                    bResult = true;
                }
            }
            return bResult;
        }



    }
}
