/*
 * Loads every row of the HIGHWAY_STORAGE.T_CONTROL table through a CONFIGURATION object on the
 * caller's transaction and maps each row to a ControlModel, with no filtering or paging.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.ServiceModel;
using System.Collections.Generic;
using System.Data;

namespace AlsaRen.Common.GeneralMethod
{
    public class ControlHelper
    {
        public static List<ControlModel> GetControlList(Transaction transaction, ref int TotalCount)
        {
            List<ControlModel> ret = new List<ControlModel>();
            var _CONFIGURATION = new CONFIGURATION(transaction);
            DataTable dt = _CONFIGURATION.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_CONTROL");
            // TotalCount always equals the number of returned models, because the whole table is
            // read.
            TotalCount = dt.Rows.Count;
            foreach (DataRow dr in dt.Rows)
            {
                ControlModel model = new ControlModel();
                model.CONTROL_ID = dr["CONTROL_ID"].TryParseToInt(0);
                model.DATATYPE_VALUE = dr["DATATYPE_VALUE"].TryParseToInt(0);
                model.DATATYPE_NAME = dr["DATATYPE_NAME"].ToString();
                // The parsed int is narrowed to short to fit UPLOAD_STATE.
                model.UPLOAD_STATE = (short)dr["UPLOAD_STATE"].TryParseToInt(0);
                ret.Add(model);
            }
            return ret;
        }

    }
}
