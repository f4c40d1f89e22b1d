/*
 * Reads and maintains shop video records, and builds the connection details a client needs to open
 * a shop's video channel, optionally paired with an incident to review. The list, detail, sync and
 * delete methods map between SHOPVIDEO data objects and SHOPVIDEOModel, all bound to the caller's
 * Transaction. GetShopVideoInfo and GetYSShopVideoInfo follow one flow: pick a video row for a
 * serverpart and shop, copy its connection fields, then attach at most one AbnormalityModel from
 * whichever context argument is checked first, with a review window of 90 seconds on each side.
 * The private ToSql and ToFilter helpers prepare values before they are spliced into SQL text or
 * DataView filter expressions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using GARNETO.Common;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.ExchangeData.Business;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds only static methods with no shared state, so every call depends only on its arguments
    /// and the Transaction passed in.
    /// </summary>
    public class ShopVideoHelper
    {

        #region  视图

        /// <summary>
        /// 获得店铺视图列表
        /// </summary>
        public static List<SHOPVIDEOModel> GetSHOPVIDEOList(Transaction transaction, ref int TotalCount, SearchModel<SHOPVIDEOModel> searchModel)
        {
            // The list stays empty rather than null when nothing matches, so callers can iterate
            // it without a null check.
            List<SHOPVIDEOModel> list = new List<SHOPVIDEOModel>();
            var _V_SHOPVIDEO = new SHOPVIDEO(transaction);
            string searchwhere = "";
            string KeyWordStr = "";
            // Filtering runs in two stages: structured search parameters become a SQL WHERE clause
            // run by the database, and the free-text keyword is applied afterwards in memory
            // through the DataView.
            if (searchModel.SearchParameter != null)
            {
                // GetWhereSQL may return an empty string, and the WHERE keyword is added only when
                // there is a condition, so FillDataTable gets either an empty string or a full
                // clause.
                searchwhere = OperationDataHelper<SHOPVIDEOModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (searchwhere != "")
                {
                    searchwhere = "WHERE " + searchwhere;
                }
            }
            // The whole result of the SQL filter is loaded into memory here; keyword filtering,
            // sorting, counting and paging all work on this DataTable.
            DataTable dt = _V_SHOPVIDEO.FillDataTable(searchwhere);

            #region keyWord

            // Key is a comma-separated list of column names, and Value is the text searched in
            // each of them; with no keyword object or a blank Key the keyword stage is skipped.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] keyarr = searchModel.keyWord.Key.Split(',');
                foreach (var key in keyarr)
                {
                    // Each column name is used exactly as given, while only the search value
                    // passes through ToFilterLikeText. For Key "SHOPCODE,MACHINENAME" and Value
                    // "a'b" the filter becomes "SHOPCODE like '%a''b%' or MACHINENAME like
                    // '%a''b%'". A null Value concatenates as empty text, giving the pattern '%%'.
                    KeyWordStr += (KeyWordStr == "" ? "" : " or ") + key + " like '%" + ToFilterLikeText(searchModel.keyWord.Value) + "%'";
                }
            }
            #endregion

            // RowFilter is set only when a keyword expression was built, so without one the view
            // keeps every row of the SQL result.
            if (KeyWordStr != "")
            {
                dt.DefaultView.RowFilter = KeyWordStr;
            }
            // The sort is applied to the view and ToTable then copies the filtered, sorted rows
            // into a new table, so the paging below sees rows in the requested order.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            // TotalCount is taken before paging, so it reports every row that passed both filters,
            // not just the rows on the returned page.
            TotalCount = dt.Rows.Count;
            // Paging comes last; the returned list holds only the rows of the requested page.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                SHOPVIDEOModel model = new SHOPVIDEOModel();
                // The integer columns fall back to 0 when the cell cannot be parsed, while the
                // text columns take whatever ToString gives, which is empty text for a database
                // null.
                model.SHOPVIDEO_ID = dr["SHOPVIDEO_ID"].TryParseToInt(0);
                model.EXTRANETDETAIL_ID = dr["EXTRANETDETAIL_ID"].TryParseToInt(0);
                model.SERVERPARTCODE = dr["SERVERPARTCODE"].ToString();
                model.SHOPCODE = dr["SHOPCODE"].ToString();
                model.MACHINENAME = dr["MACHINENAME"].ToString();
                model.MACHINE_IP = dr["MACHINE_IP"].ToString();
                model.VIDEO_IP = dr["VIDEO_IP"].ToString();
                model.VIDEOPORT = dr["VIDEOPORT"].ToString();
                model.CHANEL_NAME = dr["CHANEL_NAME"].ToString();
                model.SHOPVIDEO_DESC = dr["SHOPVIDEO_DESC"].ToString();
                list.Add(model);
            }

            return list;
        }

        /// <summary> 
        /// 获得店铺视图详细信息 
        /// </summary> 
        public static SHOPVIDEOModel GetSHOPVIDEODetail(Transaction transaction, int SHOPVIDEOId)
        {
            // The model is created before the lookup, so a missing record yields a model with
            // default fields rather than null.
            SHOPVIDEOModel model = new SHOPVIDEOModel();
            SHOPVIDEO _V_SHOPVIDEO = new SHOPVIDEO(transaction);
            _V_SHOPVIDEO.SHOPVIDEO_ID = SHOPVIDEOId;
            // Select loads the record whose SHOPVIDEO_ID was set just above; the fields are copied
            // only when it reports a match.
            if (_V_SHOPVIDEO.Select())
            {
                model.SHOPVIDEO_ID = _V_SHOPVIDEO.SHOPVIDEO_ID;
                model.EXTRANETDETAIL_ID = _V_SHOPVIDEO.EXTRANETDETAIL_ID;
                model.SERVERPARTCODE = _V_SHOPVIDEO.SERVERPARTCODE;
                model.SHOPCODE = _V_SHOPVIDEO.SHOPCODE;
                model.MACHINENAME = _V_SHOPVIDEO.MACHINENAME;
                model.MACHINE_IP = _V_SHOPVIDEO.MACHINE_IP;
                model.VIDEO_IP = _V_SHOPVIDEO.VIDEO_IP;
                model.VIDEOPORT = _V_SHOPVIDEO.VIDEOPORT;
                model.CHANEL_NAME = _V_SHOPVIDEO.CHANEL_NAME;
                model.SHOPVIDEO_DESC = _V_SHOPVIDEO.SHOPVIDEO_DESC;
            }

            // Callers cannot tell a missing record from a found one by a null check; they have to
            // inspect the returned fields.
            return model;
        }

        /// <summary> 
        /// 同步店铺视图信息 
        /// </summary> 
        public static bool SynchroSHOPVIDEO(Transaction transaction, SHOPVIDEOModel shopvideoModel)
        {
            // The result is false only when an ID was supplied but no matching record exists; the
            // insert path and a successful update both return true.
            bool rein = true;
            SHOPVIDEO _V_SHOPVIDEO = new SHOPVIDEO(transaction);
            // A non-null SHOPVIDEO_ID selects the update path; a null one means a new record.
            if (shopvideoModel.SHOPVIDEO_ID != null)
            {
                _V_SHOPVIDEO.SHOPVIDEO_ID = shopvideoModel.SHOPVIDEO_ID;
                if (_V_SHOPVIDEO.Select())
                {
                    // Select loads the stored record first, and SynchroModelToObject then
                    // overwrites every field except the ID, so Update writes the model's values
                    // over the stored ones.
                    SynchroModelToObject(_V_SHOPVIDEO, shopvideoModel);
                    _V_SHOPVIDEO.Update();
                }
                else
                {
                    // No insert is tried when the given ID is not found; the caller gets false and
                    // nothing is written.
                    rein = false;
                }
            }
            else
            {
                // On the insert path the object's SHOPVIDEO_ID is left as the constructor made it,
                // since SynchroModelToObject never copies the ID.
                SynchroModelToObject(_V_SHOPVIDEO, shopvideoModel);
                _V_SHOPVIDEO.Insert();
                // Whatever SHOPVIDEO_ID the object holds after Insert is written back into the
                // caller's model, so the same model can be passed in again to take the update
                // path.
                shopvideoModel.SHOPVIDEO_ID = _V_SHOPVIDEO.SHOPVIDEO_ID;
            }
            return rein;
        }

        /// <summary> 
        /// 将店铺视图模型信息同步到店铺视图对象信息 
        /// </summary> 
        public static void SynchroModelToObject(SHOPVIDEO _SHOPVIDEO, SHOPVIDEOModel shopvideoModel)
        {
            // Copies every field except SHOPVIDEO_ID, including nulls and empty values, so a model
            // with blank fields clears them on the object.
            _SHOPVIDEO.EXTRANETDETAIL_ID = shopvideoModel.EXTRANETDETAIL_ID;
            _SHOPVIDEO.SERVERPARTCODE = shopvideoModel.SERVERPARTCODE;
            _SHOPVIDEO.SHOPCODE = shopvideoModel.SHOPCODE;
            _SHOPVIDEO.MACHINENAME = shopvideoModel.MACHINENAME;
            _SHOPVIDEO.MACHINE_IP = shopvideoModel.MACHINE_IP;
            _SHOPVIDEO.VIDEO_IP = shopvideoModel.VIDEO_IP;
            _SHOPVIDEO.VIDEOPORT = shopvideoModel.VIDEOPORT;
            _SHOPVIDEO.CHANEL_NAME = shopvideoModel.CHANEL_NAME;
            _SHOPVIDEO.SHOPVIDEO_DESC = shopvideoModel.SHOPVIDEO_DESC;
        }

        /// <summary> 
        /// 删除店铺视图信息 
        /// </summary> 
        public static bool DeleteSHOPVIDEO(Transaction transaction, int? SHOPVIDEOId)
        {
            // rein is never changed, so the method returns true whether the ID was null, no record
            // was found, or a record was deleted.
            bool rein = true;
            // A null ID does nothing at all, not even a lookup.
            if (SHOPVIDEOId != null)
            {
                SHOPVIDEO _SHOPVIDEO = new SHOPVIDEO(transaction);
                _SHOPVIDEO.SHOPVIDEO_ID = SHOPVIDEOId;
                // Delete is reached only after Select finds the record, so a missing ID is skipped
                // quietly instead of issuing a delete.
                if (_SHOPVIDEO.Select())
                {
                    _SHOPVIDEO.Delete();
                }
            }
            return rein;
        }

        #endregion

        #region SQL文本处理
        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        private static string ToSqlText(string value)
        {
            // Doubling each single quote keeps the value inside the quoted SQL literal it is
            // placed in; for example O'Neil becomes O''Neil. A null input returns null, which
            // concatenates as empty text.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 表名后缀只保留字母、数字和下划线
        /// </summary>
        private static string ToSqlName(string value)
        {
            // Used where a value becomes part of a table name and cannot be quoted; every
            // character other than a letter, digit or underscore is dropped, so "A-01 x" becomes
            // "A01x". char.IsLetterOrDigit also accepts non-Latin letters.
            return value == null ? null : new string(value.Where(c => char.IsLetterOrDigit(c) || c == '_').ToArray());
        }

        /// <summary>
        /// 转义DataView筛选表达式LIKE值中的单引号和通配符
        /// </summary>
        private static string ToFilterLikeText(string value)
        {
            // In DataView filter expressions a quote is doubled and each of [, ], * and % is
            // wrapped in brackets so it matches literally; for example 50%[a] becomes
            // 50[%][[]a[]]. A null input returns null.
            return value == null ? null : string.Concat(value.Select(c => c == '\'' ? "''" :
                (c == '[' || c == ']' || c == '*' || c == '%') ? "[" + c + "]" : c.ToString()));
        }
        #endregion

        #region 获取指定门店视频信息
        /// <summary>
        /// 获取指定门店视频信息
        /// </summary>
        public static ShopVideoModel GetShopVideoInfo(Transaction transaction, string ServerpartCode, string ServerpartShopCode, string MachineCode, string AbnormalityCode, int? CheckEndaccount_ID, int? AbnormalAudit_ID, int? Endaccount_ID)
        {
            // The model is filled only if a video row is found; otherwise the method returns null,
            // unlike GetSHOPVIDEODetail, which never returns null.
            ShopVideoModel _ShopVideo = new ShopVideoModel();
            SHOPVIDEO _v_shopvideo = new SHOPVIDEO(transaction);
            // Fetches every video row for the serverpart and shop; the choice among several rows
            // is made in memory below.
            DataTable _dt = _v_shopvideo.ExecuteDataTable("SELECT * FROM HIGHWAY_EXCHANGE.V_SHOPVIDEO WHERE SERVERPARTCODE = '" + ToSqlText(ServerpartCode) + "' AND SHOPCODE = '" + ToSqlText(ServerpartShopCode) + "'");
            DataRow _dr = null;
            // Rows are chosen in falling order of preference: VEDIO_TYPE 2000 with a matching
            // MACHINECODE, then VEDIO_TYPE 2000 with MachineCode matching MACHINENAME, then any
            // VEDIO_TYPE 2000 row, then the first row of any type. With rows {1000, M1} and {2000,
            // M2} and MachineCode M1, the first two tests fail because M1 is not type 2000, and
            // the third picks the M2 row.
            if (_dt.Select("VEDIO_TYPE = 2000 AND MACHINECODE = '" + ToSqlText(MachineCode) + "'").Length > 0)
            {
                _dr = _dt.Select("VEDIO_TYPE = 2000 AND MACHINECODE = '" + ToSqlText(MachineCode) + "'")[0];
            }
            else if (_dt.Select("VEDIO_TYPE = 2000 AND MACHINENAME = '" + ToSqlText(MachineCode) + "'").Length > 0)
            {
                _dr = _dt.Select("VEDIO_TYPE = 2000 AND MACHINENAME = '" + ToSqlText(MachineCode) + "'")[0];
            }
            else if (_dt.Select("VEDIO_TYPE = 2000").Length > 0)
            {
                _dr = _dt.Select("VEDIO_TYPE = 2000")[0];
            }
            else if (_dt.Rows.Count > 0)
            {
                _dr = _dt.Rows[0];
            }
            // From here on _ShopVideo is always returned, even when no incident context below
            // matches.
            if (_dr != null)
            {
                // This method fills VideoIP from EXTRANET_IP only; GetYSShopVideoInfo prefers
                // VIDEO_PUBLICIP instead.
                _ShopVideo.VideoIP = _dr["EXTRANET_IP"].ToString();
                _ShopVideo.LogUserName = _dr["LOGUSERNAME"].ToString();
                _ShopVideo.LogPassword = _dr["LOGPASSWORD"].ToString();
                _ShopVideo.LoginPort = _dr["LOGINPORT"].ToString();
                _ShopVideo.VideoPort = _dr["VIDEOPORT"].ToString();
                // ChannelIP is an integer: an empty VIDEO_IP gives -1, while any non-numeric text
                // makes int.Parse throw a FormatException.
                _ShopVideo.ChannelIP = string.IsNullOrEmpty(_dr["VIDEO_IP"].ToString()) ? -1 : int.Parse(_dr["VIDEO_IP"].ToString());
                _ShopVideo.ChannelName = _dr["CHANEL_NAME"].ToString();

                #region 异常信息
                // The incident contexts are checked in order AbnormalityCode, Endaccount_ID,
                // CheckEndaccount_ID, AbnormalAudit_ID, and only the first one supplied is used.
                // If AbnormalityCode is given but not found, the later IDs are not tried and no
                // AbnormalityModel is attached.
                if (!string.IsNullOrWhiteSpace(AbnormalityCode))
                {
                    var _v_abnormality = new ABNORMALITY(transaction);
                    // Incidents are kept in one table per serverpart, so the serverpart code is
                    // stripped by ToSqlName and appended to the table name, while the incident
                    // code is quoted as a value.
                    DataTable _dt_abnormality = _v_abnormality.ExecuteDataTable("SELECT * FROM T_ABNORMALITY_" + ToSqlName(ServerpartCode) + " WHERE ABNORMALITY_CODE = '" + ToSqlText(AbnormalityCode) + "'");
                    if (_dt_abnormality.Rows.Count > 0)
                    {
                        var _dr_abnormality = _dt_abnormality.Rows[0];
                        AbnormalityModel _abnormality = new AbnormalityModel();
                        _abnormality.Abnormality_ID = _dr_abnormality["ABNORMALITY_ID"].TryParseToInt(0);
                        _abnormality.Abnormality_Code = _dr_abnormality["ABNORMALITY_CODE"].ToString();
                        _abnormality.Abnormality_PCode = _dr_abnormality["ABNORMALITY_PCODE"].ToString();
                        _abnormality.Serverpart_Name = _dr_abnormality["SERVERPART_NAME"].ToString();
                        _abnormality.ServerpartShop_Name = _dr_abnormality["SHOPNAME"].ToString();
                        // The cashier name is looked up only when the incident names a seller
                        // login; if the search finds no match, SellWorker_Name stays unset.
                        if (_dr_abnormality["SELLWORK_CODE"].ToString() != "")
                        {
                            CASHWORKER cws = new CASHWORKER(transaction);
                            cws.AddSearchParameter("SERVERPART_CODE", ServerpartCode);
                            cws.AddSearchParameter("CASHWORKER_LOGINNAME", _dr_abnormality["SELLWORK_CODE"].ToString());
                            if (cws.Search())
                            {
                                _abnormality.SellWorker_Name = cws.CASHWORKER_NAME;
                            }
                        }
                        // Abnormality_Time must hold a value, because the next lines call .Value
                        // on it, which throws when the nullable is empty.
                        _abnormality.Abnormality_Time = _dr_abnormality["ABNORMALITY_TIME"].TryParseToDateTime();
                        // The review window closes 90 seconds after the incident time.
                        _abnormality.Abnormality_EndTime = _abnormality.Abnormality_Time.Value.AddSeconds(90);
                        // The window opens 90 seconds before ABNORMALITY_START when that column is
                        // filled, otherwise 90 seconds before the incident time. For a 10:00:00
                        // incident with start 09:58:30, the window runs from 09:57:00 to 10:01:30.
                        if (_dr_abnormality["ABNORMALITY_START"].ToString() != "")
                        {
                            _abnormality.Abnormality_StartTime = _dr_abnormality["ABNORMALITY_START"].TryParseToDateTime().Value.AddSeconds(-90); ;
                        }
                        else
                        {
                            _abnormality.Abnormality_StartTime = _abnormality.Abnormality_Time.Value.AddSeconds(-90);
                        }
                        // The raw ABNORMALITY_TYPE code is passed to DictionaryHelper under the
                        // EXCEPTION_TYPE field for Abnormality_Type, while the switch below still
                        // branches on the raw code.
                        _abnormality.Abnormality_Type = DictionaryHelper.GetFieldEnumName("EXCEPTION_TYPE", _dr_abnormality["ABNORMALITY_TYPE"].ToString(), transaction);
                        _abnormality.Serial_Code = _dr_abnormality["SERIAL_CODE"].ToString();
                        _abnormality.Abnormal_Count = _dr_abnormality["COMMOTITY_COUNT"].TryParseToDouble();
                        _abnormality.Abnormal_Amount = _dr_abnormality["ACTUALAMOUNT"].TryParseToDouble();
                        _ShopVideo.AbnormalityModel = _abnormality;
                        // Detail lines are read by the parent code when ABNORMALITY_PCODE is
                        // filled, otherwise by the incident's own code. DETILS joins every item as
                        // name(count, price), while EXCOUNT and EXAMOUNT add only items whose
                        // ABNORMALITY_STATE is 1. Because of GROUP BY, an incident with no detail
                        // rows returns no rows at all.
                        string _sql = string.Format(@"SELECT 
                                WM_CONCAT(COMMODITY_NAME || '(数量:' || COMMODITY_COUNT || ',单价:' || COMMODITY_PRICE || ')') AS DETILS,
                                NVL(SUM(CASE WHEN ABNORMALITY_STATE = 1 THEN COMMODITY_COUNT ELSE 0 END),0) AS EXCOUNT,
                                NVL(SUM(CASE WHEN ABNORMALITY_STATE = 1 THEN TOTALAMOUNT ELSE 0 END),0) AS EXAMOUNT,ABNORMALITY_CODE 
                            FROM HIGHWAY_EXCHANGE.T_ABNORMALITYDETAIL_{0} A 
                            WHERE ABNORMALITY_CODE = '{1}' GROUP BY ABNORMALITY_CODE", ToSqlName(ServerpartCode), ToSqlText(string.IsNullOrWhiteSpace(_abnormality.Abnormality_PCode) ? _abnormality.Abnormality_Code : _abnormality.Abnormality_PCode));
                        // This query runs for every incident type, including 1060, whose text
                        // below does not use its result.
                        DataTable _dt_abnormalitydetil = _v_abnormality.ExecuteDataTable(_sql);
                        // The switch picks a text prefix by raw type code; every branch except
                        // 1060 and 1099 leaves AbnormalityDetails unset when the detail query
                        // returned no rows.
                        switch (_dr_abnormality["ABNORMALITY_TYPE"].ToString())
                        {
                            #region case
                            // Type 1060 takes its text only from ABNORMALITY_START on the incident
                            // row, not from the detail lines.
                            case "1060":
                                _ShopVideo.AbnormalityDetails = "商品单清操作时间:" + _dr_abnormality["ABNORMALITY_START"].ToString();
                                break;
                            // 1020 and 1011 share one prefix; the same pattern follows for the
                            // other grouped codes below.
                            case "1020":
                            case "1011":
                                if (_dt_abnormalitydetil.Rows.Count > 0)
                                {
                                    _ShopVideo.AbnormalityDetails = "清除商品:" + _dt_abnormalitydetil.Rows[0]["DETILS"].ToString();
                                }
                                break;

                            case "1050":
                                if (_dt_abnormalitydetil.Rows.Count > 0)
                                {
                                    _ShopVideo.AbnormalityDetails = "商品明细:" + _dt_abnormalitydetil.Rows[0]["DETILS"].ToString();
                                }
                                break;
                            case "3010":
                            case "3020":
                            case "3990":
                                if (_dt_abnormalitydetil.Rows.Count > 0)
                                {
                                    _ShopVideo.AbnormalityDetails = "商品明细:" + _dt_abnormalitydetil.Rows[0]["DETILS"].ToString();
                                }
                                break;
                            case "2010":
                            case "2011":
                                if (_dt_abnormalitydetil.Rows.Count > 0)
                                {
                                    _ShopVideo.AbnormalityDetails = "重打单号交易时间:" + _dr_abnormality["ABNORMALITY_START"].ToString() + ",商品明细:" + _dt_abnormalitydetil.Rows[0]["DETILS"].ToString();
                                }
                                break;
                            // Type 1099 always gets the two times from the incident row, and the
                            // item list is appended on a new line only when detail rows exist.
                            case "1099":
                                _ShopVideo.AbnormalityDetails = "挂单时间:" + _dr_abnormality["ABNORMALITY_START"].ToString() + ",商品清除时间:" + _dr_abnormality["ABNORMALITY_TIME"].ToString();
                                if (_dt_abnormalitydetil.Rows.Count > 0)
                                {
                                    _ShopVideo.AbnormalityDetails += "\r\n,商品明细:" + _dt_abnormalitydetil.Rows[0]["DETILS"].ToString();
                                }
                                break;
                            case "3030":
                            case "3050":
                            case "3060":
                            case "3040":
                                if (_dt_abnormalitydetil.Rows.Count > 0)
                                {
                                    _ShopVideo.AbnormalityDetails = "改价商品:" + _dt_abnormalitydetil.Rows[0]["DETILS"].ToString();
                                }
                                break;
                            // Any code not listed, including 1050 and the 3010 group, whose
                            // branches match this one, gets the generic item-list prefix.
                            default:
                                if (_dt_abnormalitydetil.Rows.Count > 0)
                                {
                                    _ShopVideo.AbnormalityDetails = "商品明细:" + _dt_abnormalitydetil.Rows[0]["DETILS"].ToString();
                                }

                                break;
                                #endregion
                        }
                    }
                }
                #endregion

                #region 日结账
                else if (Endaccount_ID != null)
                {
                    // A day-end record builds a synthetic incident when found; when it is not
                    // found, nothing is attached and the later contexts are not tried.
                    ENDACCOUNT _v_endaccount = new ENDACCOUNT(transaction);
                    _v_endaccount.ENDACCOUNT_ID = Endaccount_ID;
                    if (_v_endaccount.Select())
                    {
                        AbnormalityModel _abnormality = new AbnormalityModel();
                        _abnormality.Abnormality_ID = _v_endaccount.ENDACCOUNT_ID;
                        // The code is the serverpart, shop and machine codes followed by the
                        // period start formatted yyyyMMddHHmmss, so ENDACCOUNT_STARTDATE must have
                        // a value or .Value throws.
                        _abnormality.Abnormality_Code = _v_endaccount.SERVERPARTCODE + _v_endaccount.SHOPCODE + _v_endaccount.MACHINECODE + _v_endaccount.ENDACCOUNT_STARTDATE.Value.ToString("yyyyMMddHHmmss");
                        _abnormality.Serverpart_Name = _v_endaccount.SERVERPART_NAME;
                        _abnormality.ServerpartShop_Name = _v_endaccount.SHOPNAME;
                        _abnormality.SellWorker_Name = _v_endaccount.CASHIER_NAME;
                        _abnormality.Abnormality_Time = _v_endaccount.ENDACCOUNT_DATE;
                        // Unlike the other contexts, the window spans the whole period: from 90
                        // seconds before the period start to 90 seconds after ENDACCOUNT_DATE.
                        _abnormality.Abnormality_EndTime = _v_endaccount.ENDACCOUNT_DATE.Value.AddSeconds(90);
                        _abnormality.Abnormality_StartTime = _v_endaccount.ENDACCOUNT_STARTDATE.Value.AddSeconds(-90);
                        _abnormality.Abnormality_Type = "日结账期";
                        _ShopVideo.AbnormalityModel = _abnormality;
                    }
                }
                else if (CheckEndaccount_ID != null)
                {
                    // A check record yields a fixed-window incident centred on CHECK_ENDDATE,
                    // which must have a value for the .Value calls below.
                    CHECKACCOUNT _v_checkaccount = new CHECKACCOUNT(transaction);
                    _v_checkaccount.CHECKACCOUNT_ID = CheckEndaccount_ID;
                    if (_v_checkaccount.Select())
                    {
                        AbnormalityModel _abnormality = new AbnormalityModel();
                        _abnormality.Abnormality_ID = _v_checkaccount.CHECKACCOUNT_ID;
                        _abnormality.Abnormality_Code = _v_checkaccount.CHECKACCOUNT_CODE;
                        _abnormality.Serverpart_Name = _v_checkaccount.SERVERPART_NAME;
                        _abnormality.ServerpartShop_Name = _v_checkaccount.SHOPNAME;
                        _abnormality.SellWorker_Name = _v_checkaccount.CASHIER_NAME;
                        _abnormality.Abnormality_Time = _v_checkaccount.CHECK_ENDDATE;
                        // The window is 90 seconds on each side of the check end time, so for
                        // 14:00:00 it runs from 13:58:30 to 14:01:30.
                        _abnormality.Abnormality_EndTime = _abnormality.Abnormality_Time.Value.AddSeconds(90);
                        _abnormality.Abnormality_StartTime = _abnormality.Abnormality_Time.Value.AddSeconds(-90);
                        _abnormality.Abnormality_Type = "现场稽查";
                        _ShopVideo.AbnormalityModel = _abnormality;
                    }
                }
                else if (AbnormalAudit_ID != null)
                {
                    // An audit record sets no Abnormality_Code and shares its Abnormality_Type
                    // label with the check record branch above.
                    ABNORMALAUDIT _v_abnormalaudit = new ABNORMALAUDIT(transaction);
                    _v_abnormalaudit.ABNORMALAUDIT_ID = AbnormalAudit_ID;
                    if (_v_abnormalaudit.Select())
                    {
                        AbnormalityModel _abnormality = new AbnormalityModel();
                        _abnormality.Abnormality_ID = _v_abnormalaudit.ABNORMALAUDIT_ID;
                        _abnormality.Serverpart_Name = _v_abnormalaudit.SERVERPART_NAME;
                        _abnormality.ServerpartShop_Name = _v_abnormalaudit.SHOPNAME;
                        _abnormality.SellWorker_Name = _v_abnormalaudit.CASHIER_NAME;
                        // CHECK_ENDDATE is turned into text, normalised by TranslateDateTime and
                        // parsed again; the window lines then call .Value, so a result that cannot
                        // be parsed would throw.
                        _abnormality.Abnormality_Time = GARNETO.Common.Common.Common.TranslateDateTime(_v_abnormalaudit.CHECK_ENDDATE.ToString()).TryParseToDateTime();
                        _abnormality.Abnormality_EndTime = _abnormality.Abnormality_Time.Value.AddSeconds(90);
                        _abnormality.Abnormality_StartTime = _abnormality.Abnormality_Time.Value.AddSeconds(-90);
                        _abnormality.Abnormality_Type = "现场稽查";
                        _ShopVideo.AbnormalityModel = _abnormality;
                    }
                }
                #endregion
                // Returned whether or not an AbnormalityModel was attached; callers check
                // AbnormalityModel for null to tell.
                return _ShopVideo;
            }
            // Null means no video row exists for this serverpart and shop.
            return null;
        }
        #endregion

        #region 获取指定门店视频信息
        /// <summary>
        /// 获取指定门店视频信息
        /// </summary>
        public static ShopVideoModel GetYSShopVideoInfo(Transaction transaction, string ServerpartCode, string ServerpartShopCode, string MachineCode, string AbnormalityCode, int? CheckEndaccount_ID, int? AbnormalAudit_ID, int? Endaccount_ID)
        {
            // Mirrors GetShopVideoInfo; the differences are the public IP preference, the intranet
            // IP, a single shared incident table, and a second item source taken from sale
            // records.
            ShopVideoModel _ShopVideo = new ShopVideoModel();
            SHOPVIDEO _v_shopvideo = new SHOPVIDEO(transaction);
            // Same shop lookup as in GetShopVideoInfo; the row preference below is also the same.
            DataTable _dt = _v_shopvideo.ExecuteDataTable("SELECT * FROM HIGHWAY_EXCHANGE.V_SHOPVIDEO WHERE SERVERPARTCODE = '" + ToSqlText(ServerpartCode) + "' AND SHOPCODE = '" + ToSqlText(ServerpartShopCode) + "'");
            DataRow _dr = null;
            // Same four-step row preference: VEDIO_TYPE 2000 with matching MACHINECODE, then
            // matching MACHINENAME, then any VEDIO_TYPE 2000 row, then the first row.
            if (_dt.Select("VEDIO_TYPE = 2000 AND MACHINECODE = '" + ToSqlText(MachineCode) + "'").Length > 0)
            {
                _dr = _dt.Select("VEDIO_TYPE = 2000 AND MACHINECODE = '" + ToSqlText(MachineCode) + "'")[0];
            }
            else if (_dt.Select("VEDIO_TYPE = 2000 AND MACHINENAME = '" + ToSqlText(MachineCode) + "'").Length > 0)
            {
                _dr = _dt.Select("VEDIO_TYPE = 2000 AND MACHINENAME = '" + ToSqlText(MachineCode) + "'")[0];
            }
            else if (_dt.Select("VEDIO_TYPE = 2000").Length > 0)
            {
                _dr = _dt.Select("VEDIO_TYPE = 2000")[0];
            }
            else if (_dt.Rows.Count > 0)
            {
                _dr = _dt.Rows[0];
            }
            // When no row was chosen, the method skips all incident lookups and returns null.
            if (_dr != null)
            {
                // VIDEO_PUBLICIP wins when it holds any non-blank text; otherwise EXTRANET_IP is
                // used, as in GetShopVideoInfo.
                if (!string.IsNullOrWhiteSpace(_dr["VIDEO_PUBLICIP"].ToString()))
                {
                    _ShopVideo.VideoIP = _dr["VIDEO_PUBLICIP"].ToString();
                }
                else
                {
                    _ShopVideo.VideoIP = _dr["EXTRANET_IP"].ToString();
                }
                // Only this method fills Video_IntranetIP.
                _ShopVideo.Video_IntranetIP = _dr["VIDEO_INTRANETIP"].ToString();
                _ShopVideo.LogUserName = _dr["LOGUSERNAME"].ToString();
                _ShopVideo.LogPassword = _dr["LOGPASSWORD"].ToString();
                _ShopVideo.LoginPort = _dr["LOGINPORT"].ToString();
                _ShopVideo.VideoPort = _dr["VIDEOPORT"].ToString();
                // Same rule as GetShopVideoInfo: empty gives -1, and non-numeric text throws.
                _ShopVideo.ChannelIP = string.IsNullOrEmpty(_dr["VIDEO_IP"].ToString()) ? -1 : int.Parse(_dr["VIDEO_IP"].ToString());
                _ShopVideo.ChannelName = _dr["CHANEL_NAME"].ToString();

                #region 异常信息
                // Same context precedence as GetShopVideoInfo: the incident code first, then the
                // day-end, check and audit IDs, using only the first one supplied.
                if (!string.IsNullOrWhiteSpace(AbnormalityCode))
                {
                    ABNORMALITY _v_abnormality = new ABNORMALITY(transaction);
                    // Incidents come from one table for all serverparts, so the serverpart code is
                    // not part of this query.
                    DataTable _dt_abnormality = _v_abnormality.ExecuteDataTable("SELECT * FROM T_YSABNORMALITY WHERE ABNORMALITY_CODE = '" + ToSqlText(AbnormalityCode) + "'");
                    if (_dt_abnormality.Rows.Count > 0)
                    {
                        DataRow _dr_abnormality = _dt_abnormality.Rows[0];
                        AbnormalityModel _abnormality = new AbnormalityModel();
                        _abnormality.Abnormality_Code = _dr_abnormality["ABNORMALITY_CODE"].ToString();
                        _abnormality.Serverpart_Name = _dr_abnormality["SERVERPART_NAME"].ToString();
                        _abnormality.ServerpartShop_Name = _dr_abnormality["SHOPNAME"].ToString();
                        // The seller name is read straight from the incident row, with no cashier
                        // lookup.
                        _abnormality.SellWorker_Name = _dr_abnormality["SELLWORK_NAME"].ToString();
                        // DateTime.Parse throws on text it cannot read, so an incident with an
                        // empty or malformed time fails the whole call instead of leaving the time
                        // unset. No Abnormality_ID is set in this method.
                        _abnormality.Abnormality_Time = DateTime.Parse(GARNETO.Common.Common.Common.TranslateDateTime(_dr_abnormality["ABNORMALITY_TIME"].ToString()));
                        _abnormality.Abnormality_EndTime = _abnormality.Abnormality_Time.Value.AddSeconds(90);
                        // The window is always 90 seconds on each side of the incident time; no
                        // separate start column is read here.
                        _abnormality.Abnormality_StartTime = _abnormality.Abnormality_Time.Value.AddSeconds(-90);
                        _abnormality.Abnormality_Type = DictionaryHelper.GetFieldEnumName("EXCEPTION_TYPE", _dr_abnormality["ABNORMALITY_TYPE"].ToString(), transaction);
                        // The serial code comes from TICKET_CODE, and the amount below from
                        // TOTALAMOUNT rather than ACTUALAMOUNT.
                        _abnormality.Serial_Code = _dr_abnormality["TICKET_CODE"].ToString();
                        _abnormality.Abnormal_Count = _dr_abnormality["COMMOTITY_COUNT"].TryParseToDouble();
                        _abnormality.Abnormal_Amount = _dr_abnormality["TOTALAMOUNT"].TryParseToDouble();
                        _ShopVideo.AbnormalityModel = _abnormality;
                        // This aggregate has no GROUP BY, so it always returns exactly one row,
                        // with DETILS empty when no detail lines match; that is why the branches
                        // below test column 0 for empty text and not just the row count.
                        string _sql = string.Format(@"SELECT 
                                WM_CONCAT(COMMODITY_NAME || '(数量:' || COMMODITY_COUNT || 
                                    ',单价:' || COMMODITY_PRICE || ')') AS DETILS,
                                NVL(SUM(COMMODITY_COUNT),0) AS EXCOUNT,NVL(SUM(TOTALAMOUNT),0) AS EXAMOUNT 
                            FROM HIGHWAY_EXCHANGE.T_YSABNORMALITYDETAIL A 
                            WHERE ABNORMALITY_CODE = '{0}'", ToSqlText(_abnormality.Abnormality_Code));
                        DataTable _dt_abnormalitydetil = _v_abnormality.ExecuteDataTable(_sql);
                        // Starts as an empty table so the fallback tests below see zero rows when
                        // no sale code exists.
                        DataTable _dt_selldetail = new DataTable();

                        // When the incident points to a sale, that sale's lines are read as a
                        // second source of items; column 0 of the result is DETILS, which the
                        // fallbacks read by index.
                        if (_dr_abnormality["SELLMASTER_CODE"].ToString() != "")
                        {
                            _sql = string.Format(@"SELECT 
                                    WM_CONCAT(COMMODITY_NAME || '(数量:' || SELLDETAILS_COUNT || 
                                        ',单价:' || SELLDETAILS_PRICE || ')') AS DETILS,
                                    NVL(SUM(SELLDETAILS_COUNT),0) AS EXCOUNT,NVL(SUM(SELLDETAILS_AMOUNT),0) AS EXAMOUNT 
                                FROM HIGHWAY_SELLDATA.T_SELLDETAILS A 
                                WHERE SELLMASTER_CODE = '{0}'", ToSqlText(_dr_abnormality["SELLMASTER_CODE"].ToString()));
                            _dt_selldetail = _v_abnormality.ExecuteDataTable(_sql);
                        }

                        // Each branch prefers the incident's own detail lines, then falls back to
                        // the sale's lines; type 1060 has no branch here and goes to default.
                        switch (_dr_abnormality["ABNORMALITY_TYPE"].ToString())
                        {
                            #region case
                            case "1020":
                            case "1011":
                                // Column 0 is DETILS; an empty value means the always-present
                                // aggregate row matched nothing.
                                if (_dt_abnormalitydetil.Rows.Count > 0 && _dt_abnormalitydetil.Rows[0][0].ToString() != "")
                                {
                                    _ShopVideo.AbnormalityDetails = "清除商品:" + _dt_abnormalitydetil.Rows[0]["DETILS"].ToString();
                                }
                                break;
                            // Type 1050 starts from ABNORMALITY_DESC and appends the returned
                            // items on a new line when either source has them.
                            case "1050":
                                _ShopVideo.AbnormalityDetails = _dr_abnormality["ABNORMALITY_DESC"].ToString();
                                if (_dt_abnormalitydetil.Rows.Count > 0 && _dt_abnormalitydetil.Rows[0][0].ToString() != "")
                                {
                                    _ShopVideo.AbnormalityDetails += "\r\n,退货商品明细:" + _dt_abnormalitydetil.Rows[0]["DETILS"].ToString();
                                }
                                else if (_dt_selldetail.Rows.Count > 0 && _dt_selldetail.Rows[0][0].ToString() != "")
                                {
                                    // The sale lines are used only when the incident's own detail
                                    // lines were empty.
                                    _ShopVideo.AbnormalityDetails += "\r\n,退货商品明细:" + _dt_selldetail.Rows[0][0].ToString();
                                }
                                break;
                            case "3010":
                            case "3020":
                            case "3990":
                                if (_dt_abnormalitydetil.Rows.Count > 0 && _dt_abnormalitydetil.Rows[0][0].ToString() != "")
                                {
                                    _ShopVideo.AbnormalityDetails = "商品明细:" + _dt_abnormalitydetil.Rows[0]["DETILS"].ToString();
                                }
                                else if (_dt_selldetail.Rows.Count > 0 && _dt_selldetail.Rows[0][0].ToString() != "")
                                {
                                    _ShopVideo.AbnormalityDetails = "商品明细:" + _dt_selldetail.Rows[0][0].ToString();
                                }
                                break;
                            case "2010":
                            case "2011":
                                if (_dt_abnormalitydetil.Rows.Count > 0 && _dt_abnormalitydetil.Rows[0][0].ToString() != "")
                                {
                                    _ShopVideo.AbnormalityDetails = "商品明细:" + _dt_abnormalitydetil.Rows[0]["DETILS"].ToString();
                                }
                                else if (_dt_selldetail.Rows.Count > 0 && _dt_selldetail.Rows[0][0].ToString() != "")
                                {
                                    _ShopVideo.AbnormalityDetails = "商品明细:" + _dt_selldetail.Rows[0][0].ToString();
                                }
                                break;
                            // Type 1099 also starts from ABNORMALITY_DESC and appends items from
                            // whichever source has them first.
                            case "1099":
                                _ShopVideo.AbnormalityDetails = _dr_abnormality["ABNORMALITY_DESC"].ToString();
                                if (_dt_abnormalitydetil.Rows.Count > 0 && _dt_abnormalitydetil.Rows[0][0].ToString() != "")
                                {
                                    _ShopVideo.AbnormalityDetails += "\r\n,商品明细:" + _dt_abnormalitydetil.Rows[0]["DETILS"].ToString();
                                }
                                else if (_dt_selldetail.Rows.Count > 0 && _dt_selldetail.Rows[0][0].ToString() != "")
                                {
                                    _ShopVideo.AbnormalityDetails += "\r\n,商品明细:" + _dt_selldetail.Rows[0][0].ToString();
                                }
                                break;
                            case "3030":
                            case "3050":
                            case "3060":
                            case "3040":
                                if (_dt_abnormalitydetil.Rows.Count > 0 && _dt_abnormalitydetil.Rows[0][0].ToString() != "")
                                {
                                    _ShopVideo.AbnormalityDetails = "改价商品:" + _dt_abnormalitydetil.Rows[0]["DETILS"].ToString();
                                }
                                else if (_dt_selldetail.Rows.Count > 0 && _dt_selldetail.Rows[0][0].ToString() != "")
                                {
                                    _ShopVideo.AbnormalityDetails = "改价商品:" + _dt_selldetail.Rows[0][0].ToString();
                                }
                                break;
                            // Unlisted codes use the item list from either source, and fall back
                            // to the incident's description when both are empty, so this branch
                            // always sets AbnormalityDetails.
                            default:
                                if (_dt_abnormalitydetil.Rows.Count > 0 && _dt_abnormalitydetil.Rows[0][0].ToString() != "")
                                {
                                    _ShopVideo.AbnormalityDetails = "商品明细:" + _dt_abnormalitydetil.Rows[0]["DETILS"].ToString();
                                }
                                else if (_dt_selldetail.Rows.Count > 0 && _dt_selldetail.Rows[0][0].ToString() != "")
                                {
                                    _ShopVideo.AbnormalityDetails = "商品明细:" + _dt_selldetail.Rows[0][0].ToString();
                                }
                                else
                                {
                                    _ShopVideo.AbnormalityDetails = _dr_abnormality["ABNORMALITY_DESC"].ToString();
                                }
                                break;
                                #endregion
                        }
                    }
                }
                #endregion

                #region 日结账
                else if (Endaccount_ID != null)
                {
                    // The day-end, check and audit branches from here on repeat those in
                    // GetShopVideoInfo, including their windows and .Value requirements.
                    ENDACCOUNT _v_endaccount = new ENDACCOUNT(transaction);
                    _v_endaccount.ENDACCOUNT_ID = Endaccount_ID;
                    if (_v_endaccount.Select())
                    {
                        AbnormalityModel _abnormality = new AbnormalityModel();
                        _abnormality.Abnormality_ID = _v_endaccount.ENDACCOUNT_ID;
                        // Same synthetic code as in GetShopVideoInfo: serverpart, shop and machine
                        // codes plus the period start as yyyyMMddHHmmss.
                        _abnormality.Abnormality_Code = _v_endaccount.SERVERPARTCODE + _v_endaccount.SHOPCODE + _v_endaccount.MACHINECODE + _v_endaccount.ENDACCOUNT_STARTDATE.Value.ToString("yyyyMMddHHmmss");
                        _abnormality.Serverpart_Name = _v_endaccount.SERVERPART_NAME;
                        _abnormality.ServerpartShop_Name = _v_endaccount.SHOPNAME;
                        _abnormality.SellWorker_Name = _v_endaccount.CASHIER_NAME;
                        _abnormality.Abnormality_Time = _v_endaccount.ENDACCOUNT_DATE;
                        _abnormality.Abnormality_EndTime = _v_endaccount.ENDACCOUNT_DATE.Value.AddSeconds(90);
                        // The window opens 90 seconds before the period start and closes 90
                        // seconds after ENDACCOUNT_DATE.
                        _abnormality.Abnormality_StartTime = _v_endaccount.ENDACCOUNT_STARTDATE.Value.AddSeconds(-90);
                        _abnormality.Abnormality_Type = "日结账期";
                        _ShopVideo.AbnormalityModel = _abnormality;
                    }
                }
                else if (CheckEndaccount_ID != null)
                {
                    // The window is centred on CHECK_ENDDATE, 90 seconds each side.
                    CHECKACCOUNT _v_checkaccount = new CHECKACCOUNT(transaction);
                    _v_checkaccount.CHECKACCOUNT_ID = CheckEndaccount_ID;
                    if (_v_checkaccount.Select())
                    {
                        AbnormalityModel _abnormality = new AbnormalityModel();
                        _abnormality.Abnormality_ID = _v_checkaccount.CHECKACCOUNT_ID;
                        _abnormality.Abnormality_Code = _v_checkaccount.CHECKACCOUNT_CODE;
                        _abnormality.Serverpart_Name = _v_checkaccount.SERVERPART_NAME;
                        _abnormality.ServerpartShop_Name = _v_checkaccount.SHOPNAME;
                        _abnormality.SellWorker_Name = _v_checkaccount.CASHIER_NAME;
                        _abnormality.Abnormality_Time = _v_checkaccount.CHECK_ENDDATE;
                        _abnormality.Abnormality_EndTime = _abnormality.Abnormality_Time.Value.AddSeconds(90);
                        _abnormality.Abnormality_StartTime = _abnormality.Abnormality_Time.Value.AddSeconds(-90);
                        _abnormality.Abnormality_Type = "现场稽查";
                        _ShopVideo.AbnormalityModel = _abnormality;
                    }
                }
                else if (AbnormalAudit_ID != null)
                {
                    // No Abnormality_Code is set for audit records.
                    ABNORMALAUDIT _v_abnormalaudit = new ABNORMALAUDIT(transaction);
                    _v_abnormalaudit.ABNORMALAUDIT_ID = AbnormalAudit_ID;
                    if (_v_abnormalaudit.Select())
                    {
                        AbnormalityModel _abnormality = new AbnormalityModel();
                        _abnormality.Abnormality_ID = _v_abnormalaudit.ABNORMALAUDIT_ID;
                        _abnormality.Serverpart_Name = _v_abnormalaudit.SERVERPART_NAME;
                        _abnormality.ServerpartShop_Name = _v_abnormalaudit.SHOPNAME;
                        _abnormality.SellWorker_Name = _v_abnormalaudit.CASHIER_NAME;
                        // CHECK_ENDDATE is converted to text, normalised and parsed back, as in
                        // GetShopVideoInfo.
                        _abnormality.Abnormality_Time = GARNETO.Common.Common.Common.TranslateDateTime(_v_abnormalaudit.CHECK_ENDDATE.ToString()).TryParseToDateTime();
                        _abnormality.Abnormality_EndTime = _abnormality.Abnormality_Time.Value.AddSeconds(90);
                        _abnormality.Abnormality_StartTime = _abnormality.Abnormality_Time.Value.AddSeconds(-90);
                        _abnormality.Abnormality_Type = "现场稽查";
                        _ShopVideo.AbnormalityModel = _abnormality;
                    }
                }
                #endregion
                // Returned with or without an attached incident.
                return _ShopVideo;
            }
            // No video row was found for the serverpart and shop.
            return null;
        }
        #endregion
    }
}
