/*
 * Starts workflow process instances and moves them between steps, using definition entities
 * (ProDef, ActDef, Route) and instance entities (ProInst, ActInst, NowActInst, InstanceRoute).
 * Starting a process inserts a ProInst, then one ActInst for the single start step, then a
 * NowActInst row that marks that step as live. TurnOver, Transfer and OverRule then close the
 * source step's ActInst, insert new ActInst and NowActInst rows, and record InstanceRoute rows
 * that link the old step instance to the new one. The route checks search the definition's route
 * list recursively, forward or backward. The plugin lookups build candidate class names and try
 * each one with PluginManager until one loads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.ServiceModel.Enums;
using SuperMap.RealEstate.WorkFlow;
using SuperMap.RealEstate.WorkFlow.Instance;
using SuperMap.RealEstate.WorkFlow.Instance.Business;
using SuperMap.RealEstate.WorkFlow.Support.Business;
using SuperMap.RealEstate.Plugin;
using Route = SuperMap.RealEstate.WorkFlow.Support.Business.Route;
using InstanceRoute = SuperMap.RealEstate.WorkFlow.Instance.Business.Route;
using HZQR.Common;

namespace AlsaRen.Common
{
    /// <summary>
    /// Stateless static helper. Each method works only through the entities it is given or builds
    /// from them, so persistence and commit follow the Transaction those entities carry.
    /// </summary>
    public class InstanceHelper
    {
        /// <summary>
        /// 协议备案
        /// </summary>
        public const string Guid_AcceptProInst = "SR01";
        /// <summary>
        /// 材料表
        /// </summary>
        public const string Guid_Material = "SR02";
        /// <summary>
        /// 联系人
        /// </summary>
        public const string Guid_LinkMan = "SR03";
        /// <summary>
        /// 委托人
        /// </summary>
        public const string Guid_Consignor = "SR04";
        /// <summary>
        /// 证件类型：营业执照
        /// </summary>
        public const string Enum_Certificate_Type_BusinessLicence = "3001";
        #region 创建业务信息

        /// <summary>
        /// 只创建业务信息
        /// </summary>
        /// <param name="_Transaction">事务的提交，取消由外部接管</param>
        /// <param name="_User">受理人</param>
        /// <param name="ProDef_ID_Encrypt">办理事项加密编号</param>
        /// <param name="RDivision_Code">所在区域编号</param>
        /// <param name="ProinstName">业务名字</param>
        /// <returns>流转实例</returns>
        public static NowActInst CreateProInst(Transaction _Transaction, USER _User, string ProDef_ID_Encrypt, string RDivision_Code, string ProinstName)
        {
            // The process definition is looked up by its encrypted id, and the method stops before
            // inserting anything if it is not found.
            ProDef _ProDef = new ProDef(_Transaction);
            _ProDef.ProDef_ID_Encrypt = ProDef_ID_Encrypt;
            if (!_ProDef.Select())
            {
                throw new Exception("流程不存在！");
            }
            // Exactly one start step is required: none and more than one both throw, so lstStae[0]
            // below always has a definite entry point.
            List<ActDef> lstStae = _ProDef.GetActDefCollection(ActDefType.StarterActDef_1010);
            if (lstStae.Count == 0)
            {
                throw new Exception("流程" + _ProDef.ProDef_Name + "未定义开始节点！");
            }
            if (lstStae.Count > 1)
            {
                throw new Exception("流程" + _ProDef.ProDef_Name + "定义了多个开始节点！");
            }
            ActDef _ActDef = lstStae[0];
            // One timestamp is reused for the process start, the step start and work dates, and
            // both deadline calculations, so all of them agree to the tick.
            DateTime CreateTime = DateTime.Now;
            //创建业务
            ProInst _ProInst = new ProInst(_Transaction);
            _ProInst.CopyFrom(_ProDef, true);
            _ProInst.ProInst_StartDate = DateTime.Now;
            _ProInst.ProInst_State = ProInstState.OnLine_1;
            _ProInst.ProInst_Type = ProInstType.BusinessProcessing_10;
            _ProInst.ProInst_StartDate = CreateTime;
            _ProInst.ProInst_Name = ProinstName;
            // When the definition has division handling switched on, a division code is mandatory.
            // The caller's RDivision_Code is used first. If it is empty and the user's
            // USER_CITYAUTHORITY holds a single code with no comma, that code is used instead. For
            // example, "" with authority "3301" gives 3301, while "" with "3301,3302" throws.
            // int.Parse throws FormatException on a non-numeric code.
            if (_ProDef.Enabled_Division.GetValueOrDefault() == 1)
            {
                string RDivision_CodeSet = RDivision_Code;
                if (string.IsNullOrEmpty(RDivision_CodeSet) && _User.USER_CITYAUTHORITY.IndexOf(",") < 0)
                {
                    RDivision_CodeSet = _User.USER_CITYAUTHORITY;
                }
                if (string.IsNullOrEmpty(RDivision_CodeSet))
                {
                    throw new Exception("启用城区的流程必须传递城区参数！");
                }
                _ProInst.Division_Code_BaseValue = int.Parse(RDivision_CodeSet);
            }
            // The process deadline is computed from CreateTime and the definition's time limit.
            // ProDef_TimeLimit must have a value, because .Value throws InvalidOperationException
            // on null.
            _ProInst.ProInst_EndDate = SupportHelper.GetEndDate(CreateTime, _ProDef.ProDef_TimeLimit.Value, _Transaction);

            // Department_Code arrives through CopyFrom from the definition. Its display name is
            // resolved through the dictionary, with ',' as the separator for multi-valued codes.
            if (_ProInst.Department_Code.HasValue)
            {
                _ProInst.Department_Name = DictionaryHelper.GetFieldEnumName(ProInst.Field.Department_Code, _ProInst.Department_Code.ToString(), _Transaction, ',');
            }
            // The process row is inserted before the step instance is built, because the copy
            // below and the log record read _ProInst.ProInst_ID.
            _ProInst.Insert();
            //创建流转实例
            ActInst _ActInst = new ActInst(_ProInst);
            // The step definition is copied after the process, so where both carry a field, the
            // step's value is applied last.
            _ActInst.CopyFrom(_ProInst, true);
            _ActInst.CopyFrom(_ActDef, true);
            _ActInst.ActInst_Name = _ActDef.ActDef_Name;
            _ActInst.ActInst_PositionX = _ActDef.ActDef_PositionX;
            _ActInst.ActInst_PositionY = _ActDef.ActDef_PositionY;
            _ActInst.User_ID = _User.USER_ID;
            _ActInst.User_Name = _User.USER_NAME;
            // When the user has a type that can be loaded, its name is appended in 【】 brackets,
            // giving "USER_NAME【USERTYPE_NAME】".
            if (_User.USERTYPE_ID != null)
            {
                USERTYPE _USERTYPE = new USERTYPE(_Transaction);
                _USERTYPE.USERTYPE_ID = _User.USERTYPE_ID;
                if (_USERTYPE.Select())
                {
                    _ActInst.User_Name = _ActInst.User_Name + "【" + _USERTYPE.USERTYPE_NAME + "】";
                }
            }
            _ActInst.ActInst_State = ActInstState.OnLine_1;
            _ActInst.ActInst_Type = ActInstType.WorkImg_1;
            _ActInst.ActInst_StartDate = CreateTime;
            _ActInst.ActInst_WorkDate = CreateTime;
            _ActInst.Data_PutInStorage = 0;
            // The step deadline uses the step definition's own time limit, which must be non-null,
            // independent of the process deadline.
            _ActInst.ActInst_EndDate = SupportHelper.GetEndDate(CreateTime, _ActDef.ActDef_TimeLimit.Value, _Transaction);


            // The step's department comes from the step definition, not the process. With no
            // department, the name is set to an empty string rather than left unset.
            _ActInst.Department_Code = _ActDef.Department_Code;
            if (_ActInst.Department_Code != null)
            {
                _ActInst.Department_Name = DictionaryHelper.GetFieldEnumName(ProInst.Field.Department_Code, _ActInst.Department_Code.ToString(), _Transaction, ',');
            }
            else
            {
                _ActInst.Department_Name = "";
            }
            _ActInst.Insert();
            // The transaction's logging record is filled as a workflow-type entry named after the
            // process definition, tied to the new process and step ids, and then sent through the
            // ServiceClient.
            _Transaction.LoggingInfo.LogTransaction_Model = ((Enum)(LogTransaction_Model.WorkFlow_40)).ToInt16();
            _Transaction.LoggingInfo.LogTransaction_Name = ((Enum)(LogTransaction_Model.WorkFlow_40)).ToDescription() + "_" + _ProInst.ProDef_Name;
            _Transaction.LoggingInfo.LogTransaction_KeyValue = "";
            _Transaction.LoggingInfo.ProInst_ID = _ProInst.ProInst_ID.Value;
            _Transaction.LoggingInfo.ActInst_ID = _ActInst.ActInst_ID;
            _Transaction.LoggingInfo.ActInst_Name = _ActInst.ActInst_Name;
            _Transaction.LoggingInfo.Component_ID = ((Enum)LoggingInfoDefaultState.Default_Component_ID).ToInt32();
            _Transaction.LoggingInfo.Component_Name = ((Enum)LoggingInfoDefaultState.Default_Component_ID).ToDescription();
            _ProInst.ServiceClient.UpdateLogTransaction(_Transaction.LoggingInfo);
            //创建正在流转实例
            NowActInst _NowActInst = new NowActInst(_Transaction);
            _NowActInst.CopyFrom(_ActInst, true);
            _NowActInst.CopyFrom(_ProInst, true);
            _NowActInst.Role_ID = _ActDef.ActEntDef.Role_ID;
            _NowActInst.NowActInst_Locked = (sbyte)(ProInstLock.NotLocked_1);
            _NowActInst.Insert();
            // No commit is issued here, unlike the overload below with AutoCommit.
            return _NowActInst;
        }
        #endregion

        #region 创建办件
        /// <summary>
        /// 启动业务
        /// </summary>
        /// <param name="_User">办件的企业</param>
        /// <param name="ProDef_ID_Encrypt">流程定义编号</param>
        /// <param name="ProInst_ID_Encrypt">返回业务编号</param>
        /// <param name="ProInst_Name">业务名称</param>
        /// <param name="CreateProinstCode">是否创建收件编号</param>
        /// <param name="AutoCommit">是否自提交</param>
        /// <param name="_Transaction">事务</param>
        /// <returns></returns>
        public static NowActInst CreateProInst(USER _User, string ProDef_ID_Encrypt, out string ProInst_ID_Encrypt, string ProInst_Name = "", bool CreateProinstCode = true, bool AutoCommit = true, Transaction _Transaction = null)
        {
            // The out parameter is assigned first so that every return path has a value. It
            // receives the real encrypted id only after the insert below.
            ProInst_ID_Encrypt = "";
            ProDef _ProDef = new ProDef(_Transaction);
            _ProDef.ProDef_ID_Encrypt = ProDef_ID_Encrypt;
            if (!_ProDef.Select())
            {
                throw new Exception("流程不存在！");
            }
            List<ActDef> lstStae = _ProDef.GetActDefCollection(ActDefType.StarterActDef_1010);
            if (lstStae.Count == 0)
            {
                throw new Exception("流程" + _ProDef.ProDef_Name + "未定义开始节点！");
            }
            if (lstStae.Count > 1)
            {
                throw new Exception("流程" + _ProDef.ProDef_Name + "定义了多个开始节点！");
            }
            ActDef _ActDef = lstStae[0];
            // Permission gate: the user must hold the role attached to the start step's entry
            // definition, or the method throws before anything is written. Role_ID must be
            // non-null.
            UserRole _UserRole = new UserRole(_Transaction);
            _UserRole.AddSearchParameter(UserRole.Field.User_ID, _User.USER_ID);
            _UserRole.AddSearchParameter(UserRole.Field.Role_ID, _ActDef.ActEntDef.Role_ID.Value);
            if (!_UserRole.Search())
            {
                throw new Exception("您可能无权受理" + _ProDef.ProDef_Name + "！");
            }
            DateTime CreateTime = DateTime.Now;
            //创建业务
            ProInst _ProInst = new ProInst(_Transaction);
            _ProInst.CopyFrom(_ProDef, true);
            _ProInst.ProInst_Name = ProInst_Name;
            _ProInst.ProInst_StartDate = DateTime.Now;
            _ProInst.ProInst_State = ProInstState.OnLine_1;
            _ProInst.ProInst_Type = ProInstType.BusinessProcessing_10;
            _ProInst.ProInst_StartDate = CreateTime;
            _ProInst.ProInst_EndDate = SupportHelper.GetEndDate(CreateTime, _ProDef.ProDef_TimeLimit.Value, _Transaction);
            // Failures while resolving the department name are swallowed, so an unknown code
            // leaves the name as CopyFrom set it instead of aborting the start.
            if (_ProInst.Department_Code != null)
            {
                try
                {
                    _ProInst.Department_Name = DictionaryHelper.GetFieldEnumName(ProInst.Field.Department_Code, _ProInst.Department_Code.ToString(), _Transaction, ',');
                }
                catch
                {
                }
            }
            // The accept code is generated before the insert so that it is stored with the row.
            // When CreateProinstCode is false, ProInst_Code keeps whatever the definition copy
            // gave it.
            if (CreateProinstCode)
            {
                _ProInst.ProInst_Code = CreateAcceptCode(_ProInst);
            }
            _ProInst.Insert();
            // The encrypted id is read only after Insert, since the new row's identity exists only
            // from that point.
            ProInst_ID_Encrypt = _ProInst.ProInst_ID_Encrypt;
            //创建流转实例
            ActInst _ActInst = new ActInst(_ProInst);
            _ActInst.CopyFrom(_ProInst, true);
            _ActInst.CopyFrom(_ActDef, true);
            _ActInst.ActInst_Name = _ActDef.ActDef_Name;
            _ActInst.ActInst_PositionX = _ActDef.ActDef_PositionX;
            _ActInst.ActInst_PositionY = _ActDef.ActDef_PositionY;
            _ActInst.User_ID = _User.USER_ID;
            _ActInst.User_Name = _User.USER_NAME;
            // Unlike the other overload, the user type is looked up without first checking
            // USERTYPE_ID; the Select result alone decides whether the bracketed type name is
            // appended.
            USERTYPE _USERTYPE = new USERTYPE(_Transaction);
            _USERTYPE.USERTYPE_ID = _User.USERTYPE_ID;
            if (_USERTYPE.Select())
            {
                _ActInst.User_Name = _ActInst.User_Name + "【" + _USERTYPE.USERTYPE_NAME + "】";
            }
            _ActInst.ActInst_State = ActInstState.OnLine_1;
            _ActInst.ActInst_Type = ActInstType.WorkImg_1;
            _ActInst.ActInst_StartDate = CreateTime;
            _ActInst.ActInst_WorkDate = CreateTime;
            _ActInst.Data_PutInStorage = 0;
            _ActInst.ActInst_EndDate = SupportHelper.GetEndDate(CreateTime, _ActDef.ActDef_TimeLimit.Value, _Transaction);
            _ActInst.Department_Code = _ActDef.Department_Code;

            if (_ActInst.Department_Code != null)
            {
                _ActInst.Department_Name = DictionaryHelper.GetFieldEnumName(ProInst.Field.Department_Code, _ActInst.Department_Code.ToString(), _Transaction, ',');
            }
            else
            {
                _ActInst.Department_Name = "";
            }
            _ActInst.Insert();
            _Transaction.LoggingInfo.LogTransaction_Model = ((Enum)(LogTransaction_Model.WorkFlow_40)).ToInt16();
            _Transaction.LoggingInfo.LogTransaction_Name = ((Enum)(LogTransaction_Model.WorkFlow_40)).ToDescription() + "_" + _ProInst.ProDef_Name;
            _Transaction.LoggingInfo.LogTransaction_KeyValue = "";
            _Transaction.LoggingInfo.ProInst_ID = _ProInst.ProInst_ID.Value;
            _Transaction.LoggingInfo.ActInst_ID = _ActInst.ActInst_ID;
            _Transaction.LoggingInfo.ActInst_Name = _ActInst.ActInst_Name;
            _Transaction.LoggingInfo.Component_ID = ((Enum)LoggingInfoDefaultState.Default_Component_ID).ToInt32();
            _Transaction.LoggingInfo.Component_Name = ((Enum)LoggingInfoDefaultState.Default_Component_ID).ToDescription();
            _ProInst.ServiceClient.UpdateLogTransaction(_Transaction.LoggingInfo);
            //创建正在流转实例
            NowActInst _NowActInst = new NowActInst(_Transaction);
            _NowActInst.CopyFrom(_ActInst, true);
            _NowActInst.CopyFrom(_ProInst, true);
            _NowActInst.Role_ID = _ActDef.ActEntDef.Role_ID;
            _NowActInst.NowActInst_Locked = (sbyte)(ProInstLock.NotLocked_1);
            _NowActInst.Insert();
            // With AutoCommit the transaction is finished here. Passing false leaves the commit to
            // the caller, for example when more writes must join the same unit of work.
            if (AutoCommit)
                _Transaction.AutoCommit();
            return _NowActInst;
        }
        /// <summary>
        /// 自动获取受理编号
        /// </summary>
        /// <param name="proInst"></param>
        public static string CreateAcceptCode(ProInst proInst)
        {
            // When a code already exists, only its prefix is rebuilt. The text from the first '-'
            // onward is kept and the instance type value is prepended, plus ProCode_Type when that
            // is non-zero. For example, "A-yyyy-0012" with type value T and ProCode_Type 1 becomes
            // "T1-yyyy-0012". The code must contain '-', because IndexOf returns -1 otherwise and
            // Substring(-1) throws.
            if (!string.IsNullOrEmpty(proInst.ProInst_Code))
            {
                if (proInst.ProDef.ProCode_Type == 0)
                {
                    return EnumHelper.ToValue(proInst.ProInst_Type) + proInst.ProInst_Code.Substring(proInst.ProInst_Code.IndexOf("-"));
                }
                return EnumHelper.ToValue(proInst.ProInst_Type) + proInst.ProDef.ProCode_Type.ToString() + proInst.ProInst_Code.Substring(proInst.ProInst_Code.IndexOf("-"));
            }

            // The code is assembled as a list of segments joined with '-': a prefix, an optional
            // mode segment, a period segment and a sequence number. The Oracle sequence name is
            // built in step with it, so each distinct numbering scope gets its own counter.
            DateTime now = DateTime.Now.Date;
            List<string> be = new List<string>();
            string ce = string.Empty;

            // Prefix segment: the instance type value alone for ProCode_Type 0, or followed by
            // ProCode_Type otherwise.
            if (proInst.ProDef.ProCode_Type == 0)
            {
                be.Add(EnumHelper.ToValue(proInst.ProInst_Type));
            }
            else
            {
                be.Add(EnumHelper.ToValue(proInst.ProInst_Type) + proInst.ProDef.ProCode_Type.ToString());
            }

            // In the ProCode_Type 0 branch the sequence name is "_glb_full" for every mode, so all
            // such processes share one counter per period. Mode 1 adds Operation_Type_BaseValue as
            // a segment and mode 2 adds ProDef_ID. A null int? prints as "", so no segment is
            // added in that case.
            string sequence_name = "seq_code";
            switch (proInst.ProDef.ProCode_Type)
            {
                case 0:
                    sequence_name += "_glb_full";
                    switch (proInst.ProDef.ProCode_Mode)
                    {
                        case 0:
                            {
                                int? tmpCode = proInst.Operation_Type_BaseValue;
                                int tmpCodeLength = tmpCode.ToString().Length;
                                break;
                            }
                        case 1:
                            {
                                int? tmpCode = proInst.Operation_Type_BaseValue;
                                ce = tmpCode.ToString();
                                break;
                            }
                        case 2:
                            {
                                int? tmpCode = proInst.ProDef_ID;
                                ce = tmpCode.ToString();
                                break;
                            }
                        default:
                            throw new Exception("错误的编号呈现类型");
                    }
                    // With ProCode_Completed 1, the mode segment is left-padded to the digit count
                    // of Operation_Type_BaseValue. For example, ProDef_ID 7 with base value 1203
                    // gives "0007".
                    if (!string.IsNullOrEmpty(ce))
                    {
                        if (proInst.ProDef.ProCode_Completed == 1)
                        {
                            ce = ce.PadLeft(proInst.Operation_Type_BaseValue.ToString().Length, '0');
                        }
                        be.Add(ce);
                    }
                    break;
                // In the ProCode_Type 1 branch each mode gets its own sequence suffix ("_full",
                // "_oprt", "_prdf"), so the three modes count independently.
                case 1:
                    sequence_name += "_prv";
                    switch (proInst.ProDef.ProCode_Mode)
                    {
                        case 0:
                            {
                                int? tmpCode = proInst.Operation_Type_BaseValue;
                                int tmpCodeLength = tmpCode.ToString().Length;
                                sequence_name += "_full";
                            }
                            break;
                        case 1:
                            {
                                int? tmpCode = proInst.Operation_Type_BaseValue;
                                ce = tmpCode.ToString();
                                sequence_name += "_oprt";
                            }
                            break;
                        case 2:
                            {
                                int? tmpCode = proInst.ProDef_ID;
                                ce = tmpCode.ToString();
                                sequence_name += "_prdf";
                            }
                            break;
                        default:
                            throw new Exception("错误的编号呈现类型");
                    }
                    if (!string.IsNullOrEmpty(ce))
                    {
                        if (proInst.ProDef.ProCode_Completed == 1)
                        {
                            ce = ce.PadLeft(proInst.Operation_Type_BaseValue.ToString().Length, '0');
                        }
                        be.Add(ce);
                    }
                    break;
                default:
                    throw new Exception("错误的收件编号类型");
            }
            // The reset cycle ties the sequence name to the current period, so a new period uses a
            // fresh sequence that starts at 1. Cycle 0 adds the constant "00000" and never resets,
            // though the segment still shows the year. Cycle 1 adds "_yy000".
            switch (proInst.ProDef.ProCode_ResetCycle)
            {
                case 0:
                    sequence_name += "00000";
                    be.Add(now.ToString("yyyy"));
                    break;
                case 1:
                    sequence_name += "_" + now.ToString("yy") + "000";
                    be.Add(now.ToString("yyyy"));
                    break;
                // Quarter = floor((Month-1)/3)+1. For example, May gives floor(4/3)+1 = 2 and
                // November gives floor(10/3)+1 = 4, so a May name ends in "_yy200" and the segment
                // is yyyy followed by "2".
                case 2:
                    sequence_name += "_" + now.ToString("yy") + (Math.Floor((now.Month - 1d) / 3) + 1).ToString() + "00";
                    be.Add(now.ToString("yyyy") + (Math.Floor((now.Month - 1d) / 3) + 1).ToString());
                    break;
                // Monthly cycle: quarter digit followed by two-digit month. For November the name
                // ends in "_yy411" and the segment is yyyy followed by "411".
                case 3:
                    sequence_name += "_" + now.ToString("yy") + (Math.Floor((now.Month - 1d) / 3) + 1).ToString() + now.ToString("MM");
                    be.Add(now.ToString("yyyy") + (Math.Floor((now.Month - 1d) / 3) + 1).ToString() + now.ToString("MM"));
                    break;
                default:
                    throw new Exception("错误的编号重置周期");
            }
            // The number comes from the named Oracle sequence through dual. On ORA-02289 the
            // sequence is created starting at 1 and read once more. Any other error propagates.
            try
            {
                ce = proInst.ExecuteDataTable("select " + sequence_name + ".nextval from dual", null, 0, 0).Rows[0][0].ToString();
            }
            catch (Exception ee)
            {
                if (ee.Message.StartsWith("ORA-02289"))
                {
                    proInst.ServiceClient.ExecuteNonQuery("CREATE SEQUENCE " + sequence_name + " INCREMENT BY 1 START WITH 1 NOMAXVALUE NOMINVALUE NOCYCLE CACHE 5 NOORDER ", null);
                    ce = proInst.ExecuteDataTable("select " + sequence_name + ".nextval from dual", null, 0, 0).Rows[0][0].ToString();
                }
                else
                {
                    throw ee;
                }
            }
            // With ProCode_Completed 1 the number is padded to at least 4 digits, and to 7 under
            // the never-resetting cycle 0. For example, 15 becomes "0015", then "0000015".
            if (proInst.ProDef.ProCode_Completed == 1)
            {
                if (ce.Length < 4)
                {
                    ce = ce.PadLeft(4, '0');
                }
                if (proInst.ProDef.ProCode_ResetCycle == 0)
                {
                    ce = ce.PadLeft("1011234".Length, '0');
                }
            }
            // The width is then fixed by cycle whatever ProCode_Completed says: 7 digits for
            // yearly, 6 for quarterly, 4 for monthly. Only cycle 0 with ProCode_Completed 0 leaves
            // the number unpadded. For example, quarterly 15 becomes "000015".
            switch (proInst.ProDef.ProCode_ResetCycle)
            {
                case 1://年
                    ce = ce.PadLeft("1011234".Length, '0');
                    break;
                case 2://季度
                    ce = ce.PadLeft("011234".Length, '0');
                    break;
                case 3://月
                    ce = ce.PadLeft("1234".Length, '0');
                    break;
            }
            // Example result: ProCode_Type 1, mode 2 with ProDef_ID 7, yearly cycle and next value
            // 15 give "T1-7-yyyy-0000015", where T is the type value.
            be.Add(ce);
            return String.Join("-", be.ToArray());
        }

        #endregion
        #region 超越办理

        /// <summary>
        /// 检查是否超越业务
        /// </summary>
        /// <param name="SourceNowActInst">超越人的当前活动</param>
        /// <param name="ToActInst_ID">超越人跳转环节id</param>
        public static bool CheckOverRulePutInStorage(NowActInst SourceNowActInst, long ToActInst_ID)
        {
            // The result starts false and becomes true only through the early return inside the
            // loop.
            bool ExistsFire = false;
            // Snapshot of every other live-step row of the same process, excluding the caller's
            // own row. Only the id and step definition columns are read.
            string StrSql = "select NowActInst_ID,ActDef_ID from T_NowActInst where ProInst_ID = " + SourceNowActInst.ProInst_ID.Value.ToString() + " and NowActInst_ID !=" + SourceNowActInst.NowActInst_ID.Value.ToString();
            DataTable Table = SourceNowActInst.ExecuteDataTable(StrSql, null);
            ActInst AimActInst = new ActInst(SourceNowActInst);
            AimActInst.ActInst_ID = ToActInst_ID;
            // The jump target must be an existing step instance. Its ActDef_ID anchors the
            // reachability tests below.
            if (!AimActInst.Select())
            {
                throw new Exception("目标环节不存在！");
            }
            foreach (DataRow row in Table.Rows)
            {
                NowActInst _NowActInst = new NowActInst(row, SourceNowActInst);
                if (_NowActInst.Select())
                {
                    // A row counts only when both the caller's step and that row's step lie
                    // downstream of the target step along the defined routes. In other words, a
                    // jump back to the target would overtake both.
                    if (CheckNextActDef(SourceNowActInst.ProDef.RouteCollection, AimActInst.ActDef_ID.Value, SourceNowActInst.ActDef_ID.Value))
                    {
                        if (CheckNextActDef(SourceNowActInst.ProDef.RouteCollection, AimActInst.ActDef_ID.Value, (int)row["ActDef_ID"]))
                        {
                            // Rows waiting at a merge step have no ActInst id of their own. The id
                            // of the step instance that produced them is stored as text in
                            // ActInst_Name, as Transfer writes it, and is parsed back here.
                            if (_NowActInst.ActInst_ID == null)  //并行分支检查
                            {
                                _NowActInst.ActInst_ID = long.Parse(_NowActInst.ActInst_Name);
                            }
                            // True when the caller's data is marked as stored (1) while an
                            // overtaken branch's step instance is still at 0.
                            if (SourceNowActInst.Data_PutInStorage == 1)
                            {
                                if (_NowActInst.ActInst.Data_PutInStorage == 0)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return ExistsFire;
        }

        /// <summary>
        /// 执行超越办理
        /// </summary>
        /// <param name="SourceNowActInst">超越人的当前活动</param>
        /// <param name="ToActInst_ID">超越人跳转环节id</param>
        /// <param name="Message">提示信息</param>
        public static bool OverRule(NowActInst SourceNowActInst, long ToActInst_ID, ref string Message)
        {
            // The target step instance and its definition must both exist, otherwise the method
            // throws before changing anything.
            ActInst AimActInst = new ActInst(SourceNowActInst);
            AimActInst.ActInst_ID = ToActInst_ID;
            if (!AimActInst.Select())
            {
                throw new Exception("目标环节不存在！");
            }
            if (AimActInst.ActDef == null)
            {
                throw new Exception("目标环节定义信息不存在！");
            }
            // The other live rows are captured before any insert, so the live row created below is
            // never among those forced back.
            DataTable Table = SourceNowActInst.ExecuteDataTable("select NowActInst_ID,ActDef_ID from T_NowActInst where ProInst_ID = " + SourceNowActInst.ProInst_ID.Value.ToString() + " and NowActInst_ID !=" + SourceNowActInst.NowActInst_ID.Value.ToString(), null);
            DateTime m_Now = DateTime.Now;
            // The caller's step instance is closed as an overrule: fields are copied from the live
            // row, the finish time is set, and the description names the target step and its
            // handler.
            SourceNowActInst.ActInst.CopyFrom(SourceNowActInst, true);
            SourceNowActInst.ActInst.ActInst_FinishDate = m_Now;
            SourceNowActInst.ActInst.Data_PutInStorage = SourceNowActInst.ProInst.Data_PutInStorage;
            SourceNowActInst.ActInst.ActInst_Type = ActInstType.OverRule_16; //超越办理
            SourceNowActInst.ActInst.ActInst_Desc = "回退到「" + AimActInst.ActInst_Name + "」给「" + AimActInst.User_Name + "」";
            SourceNowActInst.ActInst.Update();
            NowActInst newNowActInst = new NowActInst(SourceNowActInst);
            ActInst newActInst = new ActInst(SourceNowActInst);
            // Decides between two cases: the target step instance is no longer live (first branch)
            // or is still live in this process (else branch).
            newNowActInst.AddSearchParameter(NowActInst.Field.ActInst_ID, ToActInst_ID);
            newNowActInst.AddSearchParameter(NowActInst.Field.ProInst_ID, SourceNowActInst.ProInst_ID);
            if (!newNowActInst.Search()) //执行过的环节倒退流程
            {
                // For a target that is no longer live, a new step instance is cloned from the
                // target. Nulling ActInst_ID makes Insert create a new row, and its deadline
                // restarts now with the target definition's full time limit.
                newActInst.CopyFrom(AimActInst, true);
                newActInst.ActInst_State = ActInstState.History_4;
                // A return to the start step is typed as a work-image step and any other target as
                // scheduled.
                if (AimActInst.ActDef_Type == ActDefType.StarterActDef_1010)
                {
                    newActInst.ActInst_Type = ActInstType.WorkImg_1;
                }
                else
                {
                    newActInst.ActInst_Type = ActInstType.SchedulEd_2; //已调度
                }
                newActInst.ActInst_StartDate = m_Now;
                newActInst.ActInst_EndDate = SupportHelper.GetEndDate(m_Now,AimActInst.ActDef.ActDef_TimeLimit.Value,newActInst.Transaction);
                newActInst.Enabled_Statistics = SourceNowActInst.ProInst.Enabled_Statistics;
                newActInst.Data_PutInStorage = SourceNowActInst.ProInst.Data_PutInStorage;
                newActInst.ActInst_ID = null;
                newActInst.Insert();
                // A "回退" route row links the closed source step instance to the new one, which
                // keeps the history chain continuous.
                InstanceRoute _Route = new InstanceRoute(SourceNowActInst);//执行轨迹
                _Route.Route_Name = "回退";
                _Route.ActInst_ID = SourceNowActInst.ActInst.ActInst_ID;
                _Route.NextActInst_ID = newActInst.ActInst_ID;
                _Route.ProInst_ID = SourceNowActInst.ProInst_ID;
                _Route.Insert();
                // ResetProperty clears what Search loaded or left on the object, so the new live
                // row is built only from the process, the new step instance and the fields set
                // below.
                newNowActInst.ResetProperty();
                newNowActInst.CopyFrom(SourceNowActInst.ProInst, true);
                newNowActInst.CopyFrom(newActInst, true);
                newNowActInst.Role_ID = AimActInst.ActDef.ActEntDef.Role_ID;
                newNowActInst.FromActInst_ID = SourceNowActInst.ActInst_ID.Value;
                newNowActInst.FromUser_ID = SourceNowActInst.User_ID;
                newNowActInst.FromUser_Name = SourceNowActInst.User_Name;
                newNowActInst.NowActInst_Desc = "「" + m_Now.ToString("MM-dd HH:mm") + "」由「" + SourceNowActInst.User_Name + "」从「" + SourceNowActInst.ActInst.ActInst_Name + "」回退；\r\n";
                newNowActInst.Data_PutInStorage = SourceNowActInst.ProInst.Data_PutInStorage;
                newNowActInst.NowActInst_ID = null;
                newNowActInst.Insert();
            }
            else //当前正在流转的环节倒退流程
            {
                // For a target that is still live, no new step instance is created. The existing
                // one is reloaded and only its stored-data flag is refreshed from the process.
                newActInst.Select(ToActInst_ID);
                newActInst.Data_PutInStorage = SourceNowActInst.ProInst.Data_PutInStorage;
                newActInst.Update();
                InstanceRoute _Route = new InstanceRoute(SourceNowActInst);//执行轨迹
                _Route.Route_Name = "回退";
                _Route.ActInst_ID = SourceNowActInst.ActInst.ActInst_ID;
                _Route.NextActInst_ID = newActInst.ActInst_ID;
                _Route.ProInst_ID = SourceNowActInst.ProInst_ID;
                _Route.Insert();
                // The return note is appended to the live row's existing description instead of
                // replacing it, so earlier notes survive.
                newNowActInst.NowActInst_Desc += "「" + m_Now.ToString("MM-dd HH:mm") + "」由「" + SourceNowActInst.User_Name + "」从「" + SourceNowActInst.ActInst.ActInst_Name + "」回退；\r\n";
                newNowActInst.Data_PutInStorage = SourceNowActInst.ProInst.Data_PutInStorage;
                newNowActInst.Update();
                // The target's own live row is removed from the snapshot so that the loop below
                // does not force it back and delete it.
                for (int i = Table.Rows.Count - 1; i >= 0; i--) //去除当前环节
                {
                    if ((int)Table.Rows[i]["NowActInst_ID"] == newNowActInst.NowActInst_ID)
                    {
                        Table.Rows.RemoveAt(i);
                        break;
                    }
                }
            }
            // With no other live rows there is nothing to force back, and the method returns
            // false.
            if (Table.Rows.Count == 0) return false;
            bool ExistsFire = false;
            foreach (DataRow row in Table.Rows)
            {
                NowActInst _NowActInst = new NowActInst(row, SourceNowActInst);
                if (_NowActInst.Select())
                {
                    // Same downstream test as CheckOverRulePutInStorage. The first condition does
                    // not depend on the row, so if the caller's step is not downstream of the
                    // target, no row is touched.
                    if (CheckNextActDef(newNowActInst.ProDef.RouteCollection, AimActInst.ActDef_ID.Value, SourceNowActInst.ActDef_ID.Value))
                    {
                        if (CheckNextActDef(newNowActInst.ProDef.RouteCollection, AimActInst.ActDef_ID.Value, (int)row["ActDef_ID"]))
                        {
                            // For a merge-waiting row, the producing step instance's id is
                            // recovered from ActInst_Name and the note is appended. For an
                            // ordinary row, the step instance first takes the live row's fields
                            // and the note replaces the description.
                            if (_NowActInst.ActInst_ID == null)  //并行分支检查
                            {
                                _NowActInst.ActInst_ID = long.Parse(_NowActInst.ActInst_Name);
                                _NowActInst.ActInst.ActInst_Desc += m_Now.ToString("MM月dd日HH点mm分") + " 由「" + SourceNowActInst.User_Name + "」在「" + SourceNowActInst.ActInst.ActInst_Name + "」强制回退到「" + newActInst.ActInst_Name + "」给「" + newActInst.User_Name + "」";
                            }
                            else
                            {
                                _NowActInst.ActInst.CopyFrom(_NowActInst, true);
                                _NowActInst.ActInst.ActInst_Desc = m_Now.ToString("MM月dd日HH点mm分") + " 由「" + SourceNowActInst.User_Name + "」在「" + SourceNowActInst.ActInst.ActInst_Name + "」强制回退到「" + newActInst.ActInst_Name + "」给「" + newActInst.User_Name + "」";
                            }
                            // Each forced-back step adds one line to Message, which is passed by
                            // ref, so the caller can collect text across calls.
                            Message = Message + "\r\n强制回退「" + _NowActInst.ActInst.ActInst_Name + "」到「" + newActInst.ActInst_Name + "」;";
                            // Each overtaken step instance is closed as an overrule, linked to the
                            // target by a "强制回退" route, and its live row is deleted. The result
                            // becomes true once any row is handled.
                            _NowActInst.ActInst.ActInst_Type = ActInstType.OverRule_16; //超越办理
                            _NowActInst.ActInst.Update();
                            InstanceRoute _Route1 = new InstanceRoute(SourceNowActInst);//执行轨迹
                            _Route1.Route_Name = "强制回退";
                            _Route1.ActInst_ID = _NowActInst.ActInst_ID;
                            _Route1.NextActInst_ID = newActInst.ActInst_ID;
                            _Route1.ProInst_ID = SourceNowActInst.ProInst_ID;
                            _Route1.Insert();
                            _NowActInst.Delete();
                            ExistsFire = true;
                        }
                    }
                }
            }
            return ExistsFire;
        }

        /// <summary>
        /// 检查是否为项目目标
        /// </summary>
        /// <param name="RouteCollection">路由集合</param>
        /// <param name="FromActDef_ID">当前位置id</param>
        /// <param name="ToActDef_ID">目标id</param>
        /// <returns></returns>
        private static bool CheckNextActDef(List<Route> RouteCollection, int FromActDef_ID, int ToActDef_ID)
        {
            // Depth-first search forward along routes: returns true if ToActDef_ID can be reached
            // from FromActDef_ID through one or more routes. For example, with A→B and B→C,
            // checking A to C finds A→B, recurses from B and finds B→C. A step does not reach
            // itself unless some route leads back to it.
            foreach (Route r in RouteCollection)
            {
                if (r.ActDef_ID == FromActDef_ID)
                {
                    if (r.NextActDef_ID == ToActDef_ID) return true;
                    if (CheckNextActDef(RouteCollection, r.NextActDef_ID.Value, ToActDef_ID)) return true;
                }
            }
            return false;
        }

        #endregion
        #region 移交办理
        /// <summary>
        ///  移交办理，创建环节实例
        /// </summary>
        /// <param name="SourceNowActInst">移交环节实例</param>
        /// <param name="User_ID">被移交人编号</param>
        /// <param name="User_Name">被移交人名称</param>
        public static NowActInst TurnOver(NowActInst SourceNowActInst, string User_ID, string User_Name)
        {
            // The handover clones the caller's current step instance into a new row for the
            // receiving user. Its state is future, and its start, work and end dates restart from
            // now with the step's full time limit.
            ActInst AimActInst = new ActInst(SourceNowActInst);
            DateTime m_DateTime = DateTime.Now;
            AimActInst.CopyFrom(SourceNowActInst.ActInst, true);
            AimActInst.ActInst_ID = null;
            AimActInst.ActInst_State = ActInstState.Future_2;  //状态 （未来）
            AimActInst.ActInst_StartDate = m_DateTime;
            AimActInst.ActInst_WorkDate = m_DateTime;
            AimActInst.ActInst_EndDate = SupportHelper.GetEndDate(m_DateTime, SourceNowActInst.ActDef.ActDef_TimeLimit.Value, AimActInst.Transaction);
            // User_ID arrives as text and must parse as an int, or int.Parse throws before
            // anything is inserted.
            AimActInst.User_ID = int.Parse(User_ID);
            AimActInst.User_Name = User_Name;
            AimActInst.ActInst_State = ActInstState.Future_2;  //状态 （未来）
            AimActInst.ActInst_Desc = "";
            AimActInst.Insert();
            // The new live row copies the process and then the cloned step instance, keeps the
            // source's role, and gets a note saying who handed it over and when.
            NowActInst NewNowActInst = new NowActInst(SourceNowActInst);
            NewNowActInst.CopyFrom(SourceNowActInst.ProInst, true);
            NewNowActInst.CopyFrom(AimActInst, true);
            NewNowActInst.User_ID = int.Parse(User_ID);
            NewNowActInst.User_Name = User_Name;
            NewNowActInst.Role_ID = SourceNowActInst.Role_ID;
            NewNowActInst.NowActInst_ID = null;
            NewNowActInst.NowActInst_Desc = SourceNowActInst.User_Name + "移交给您「" + m_DateTime.ToString("MM-dd HH:mm") + "」。";
            NewNowActInst.Insert();
            // The source step instance is closed as transferred. A "移交" route then links it to the
            // new step instance, whose id exists only after the Insert above.
            SourceNowActInst.ActInst.ActInst_FinishDate = m_DateTime;
            SourceNowActInst.ActInst.ActInst_Type = ActInstType.UserTransferred_8;    //状态 （已移交）
            SourceNowActInst.ActInst.ActInst_Desc = "移交给「" + User_Name + "」";
            SourceNowActInst.ActInst.Update();
            InstanceRoute _Route = new InstanceRoute(SourceNowActInst);//执行轨迹
            _Route.ActInst_ID = SourceNowActInst.ActInst_ID;
            _Route.ProInst_ID = SourceNowActInst.ProInst_ID;
            _Route.NextActInst_ID = AimActInst.ActInst_ID;
            _Route.Route_Name = "移交";
            _Route.Route_Value = "移交";
            _Route.Insert();
            return NewNowActInst;
        }
        #endregion
        #region 下一步办理，创建历史环节实例、未来环节实例
        /// <summary>
        /// 下一步办理，创建历史环节实例、未来环节实例
        /// </summary>
        /// <param name="SourceNowActInst">转出的来源环节</param>
        /// <param name="NextActDef_ID_Encrypt">转出目标环节编号</param>
        /// <param name="User_ID">被转出用户id</param>
        /// <param name="User_Name">被转出用户名称</param>
        /// <param name="SourceActDefType">当前环节类型</param>
        public static void Transfer(NowActInst SourceNowActInst, string NextActDef_ID_Encrypt, string User_ID, string User_Name, ActDefType SourceActDefType)
        {
            // The source step must have exactly one outgoing route. Code further down reads
            // RouteCollection[0] on that basis.
            if (SourceNowActInst.ActDef.RouteCollection.Count != 1)
            {
                throw new Exception("转出路由数量不正确，应该为一个路由条件。");
            }
            ActDef _NextActDef = new ActDef(SourceNowActInst);
            _NextActDef.ActDef_ID_Encrypt = NextActDef_ID_Encrypt;
            if (!_NextActDef.Select())
            {
                throw new Exception("无法获取定义的活动信息。");
            }
            // Parsing the name of the stored type gives the same ActDefType value, which then
            // selects one of three supported target kinds. Any other kind throws in the default
            // case.
            ActDefType _NextActDefType = (ActDefType)Enum.Parse(typeof(ActDefType), _NextActDef.ActDef_Type.Value.ToString());
            ActInst AimActInst;
            DateTime m_Now = DateTime.Now;
            switch (_NextActDefType)
            {
                case ActDefType.EndActDef_2030:
                    #region 最后环节
                    // Moving to an end or merge step: the source step instance is closed as
                    // history, and only a waiting live row is created, with no step instance of
                    // its own.
                    SourceNowActInst.ActInst.CopyFrom(SourceNowActInst, true);
                    SourceNowActInst.ActInst.ActInst_FinishDate = m_Now;
                    SourceNowActInst.ActInst.ActInst_Type = ActInstType.HistoryActivity_4;
                    SourceNowActInst.ActInst.Data_PutInStorage = SourceNowActInst.ProInst.Data_PutInStorage;
                    SourceNowActInst.ActInst.Update();
                    NowActInst newNowActInst = new NowActInst(SourceNowActInst);
                    newNowActInst.CopyFrom(SourceNowActInst.ProInst, true);
                    newNowActInst.CopyFrom(_NextActDef, true);
                    newNowActInst.CopyFrom(SourceNowActInst.ProDef, true);
                    newNowActInst.NowActInst_ID = null;
                    newNowActInst.FromActInst_ID= SourceNowActInst.ActInst_ID.Value;
                    newNowActInst.FromUser_ID = SourceNowActInst.User_ID;
                    newNowActInst.FromUser_Name = SourceNowActInst.User_Name;
                    newNowActInst.Data_PutInStorage = SourceNowActInst.ProInst.Data_PutInStorage;
                    // The waiting row stores the source step instance's id as text in
                    // ActInst_Name. OverRule, CheckOverRulePutInStorage and the merge clean-up
                    // below parse it back with long.Parse.
                    newNowActInst.ActInst_Name = SourceNowActInst.ActInst_ID.Value.ToString();
                    newNowActInst.Insert();
                    break;
                #endregion
                case ActDefType.OperationalActDef_2010:
                    #region 交互环节
                    // Every step instance of the source step definition in this process is closed
                    // in one statement, not just the current one. The DateTime arguments are
                    // formatted with the default culture pattern and must parse under the TO_DATE
                    // mask.
                    string strUpadate = string.Format(@"UPDATE  WORKFLOW_INSTANCE.T_ACTINST 
                                                 SET 
                                                    ACTINST_WORKDATE = TO_DATE('{0}','YYYY/MM/DD hh24:mi:ss'),
                                                    ActInst_FinishDate = TO_DATE('{1}','YYYY/MM/DD hh24:mi:ss'),
                                                    ActInst_Type={2},Data_PutInStorage={3} 
                                                 WHERE ActDef_ID = {4} AND ProInst_ID = {5}",
                             SourceNowActInst.ActInst_WorkDate,
                             m_Now,
                             (int)ActInstType.HistoryActivity_4,
                             SourceNowActInst.ProInst.Data_PutInStorage,

                             SourceNowActInst.ActDef_ID,
                             SourceNowActInst.ProInst_ID);
                    SourceNowActInst.ExecuteNonQuery(strUpadate, null);
                    AimActInst = new ActInst(SourceNowActInst);
                    // User_ID carries an encrypted, comma-separated list of user ids. After
                    // decryption, one scheduled step instance is inserted per id, and names are
                    // taken from User_Name at the same index. For example, "12,15" with
                    // "nameA,nameB" gives two rows, (12, nameA) and (15, nameB). User_Name must
                    // have at least as many entries as there are ids.
                    string person = User_ID.ToDecrypt();
                    if (!string.IsNullOrEmpty(person))
                    {
                        for (int i = 0; i < System.RealEstate_Extend.Split(person, ",").Length; i++)
                        {
                            // The same entity object is reset and reused on each pass. After the
                            // loop it holds the last inserted row, which is the one the route and
                            // the new live row below point to.
                            AimActInst.ResetProperty();
                            AimActInst.CopyFrom(_NextActDef, true);
                            AimActInst.ProInst_ID = SourceNowActInst.ProInst_ID;
                            AimActInst.ActInst_Name = _NextActDef.ActDef_Name;
                            AimActInst.ActInst_PositionX = _NextActDef.ActDef_PositionX;
                            AimActInst.ActInst_PositionY = _NextActDef.ActDef_PositionY;
                            AimActInst.ActInst_StartDate = DateTime.Now;
                            AimActInst.ActInst_State = ActInstState.OnLine_1;
                            AimActInst.ActInst_Type = ActInstType.SchedulEd_2;

                            AimActInst.ActInst_StartDate = m_Now;
                            AimActInst.ActInst_EndDate = SupportHelper.GetEndDate(m_Now, _NextActDef.ActDef_TimeLimit.Value, AimActInst.Transaction);
                            AimActInst.Enabled_Statistics = SourceNowActInst.ProInst.Enabled_Statistics;
                            AimActInst.Data_PutInStorage = SourceNowActInst.ProInst.Data_PutInStorage;
                            AimActInst.ActInst_ID = null;
                            AimActInst.User_ID = System.Convert.ToInt32(System.RealEstate_Extend.Split(person, ",")[i]);
                            AimActInst.User_Name = System.RealEstate_Extend.Split(User_Name, ",")[i];
                            AimActInst.Insert();
                        }
                    }
                    else
                    {
                        // With no users to assign, a single scheduled step instance is created
                        // with no user set.
                        AimActInst.ResetProperty();
                        AimActInst.CopyFrom(_NextActDef, true);
                        AimActInst.ProInst_ID = SourceNowActInst.ProInst_ID;
                        AimActInst.ActInst_Name = _NextActDef.ActDef_Name;
                        AimActInst.ActInst_PositionX = _NextActDef.ActDef_PositionX;
                        AimActInst.ActInst_PositionY = _NextActDef.ActDef_PositionY;
                        AimActInst.ActInst_StartDate = DateTime.Now;
                        AimActInst.ActInst_State = ActInstState.OnLine_1;
                        AimActInst.ActInst_Type = ActInstType.SchedulEd_2;

                        AimActInst.ActInst_StartDate = m_Now;
                        AimActInst.ActInst_EndDate = SupportHelper.GetEndDate(m_Now, _NextActDef.ActDef_TimeLimit.Value, AimActInst.Transaction);
                        AimActInst.Enabled_Statistics = SourceNowActInst.ProInst.Enabled_Statistics;
                        AimActInst.Data_PutInStorage = SourceNowActInst.ProInst.Data_PutInStorage;
                        AimActInst.ActInst_ID = null;
                        AimActInst.Insert();
                    }
                    InstanceRoute _Route = new InstanceRoute(SourceNowActInst);
                    _Route.ActInst_ID = SourceNowActInst.ActInst_ID;
                    _Route.NextActInst_ID = AimActInst.ActInst_ID;
                    _Route.ProInst_ID = SourceNowActInst.ProInst_ID;
                    _Route.Insert();



                    // When leaving a merge step, every waiting row whose definition is the one the
                    // source's single route points to is linked by a route from its stored source
                    // step instance id to the new step instance, and then deleted.
                    if (SourceActDefType == ActDefType.EndActDef_2030)
                    {
                        List<NowActInst> NowActInstCollection = SourceNowActInst.FillCollection("where ActDef_ID = " + SourceNowActInst.ActDef.RouteCollection[0].NextActDef_ID.Value.ToString() + " and ProInst_ID=" + SourceNowActInst.ProInst_ID.Value.ToString());
                        NowActInst _NowActInst = null;
                        for (int i = NowActInstCollection.Count - 1; i >= 0; i--)
                        {
                            _NowActInst = NowActInstCollection[i];
                            InstanceRoute _Route1 = new InstanceRoute(SourceNowActInst);
                            _Route1.ActInst_ID = long.Parse(_NowActInst.ActInst_Name);
                            _Route1.NextActInst_ID = AimActInst.ActInst_ID;
                            _Route1.ProInst_ID = SourceNowActInst.ProInst_ID;
                            _Route1.Insert();

                            _NowActInst.Delete();
                        }
                    }
                    #endregion
                    #region 创建流程实例
                    // The new live row takes process, step instance and definition fields. Its
                    // role comes from the next step's entry definition and its From fields from
                    // the source.
                    newNowActInst = new NowActInst(SourceNowActInst);
                    newNowActInst.CopyFrom(SourceNowActInst.ProInst, true);
                    newNowActInst.CopyFrom(AimActInst, true);
                    newNowActInst.CopyFrom(SourceNowActInst.ProDef, true);
                    newNowActInst.NowActInst_ID = null;
                    newNowActInst.Role_ID = _NextActDef.ActEntDef.Role_ID;
                    newNowActInst.FromActInst_ID = SourceNowActInst.ActInst_ID.Value;
                    newNowActInst.FromUser_ID = SourceNowActInst.User_ID;
                    newNowActInst.FromUser_Name = SourceNowActInst.User_Name;
                    newNowActInst.Data_PutInStorage = SourceNowActInst.ProInst.Data_PutInStorage;
                    newNowActInst.Insert();
                    #endregion
                    break;
                case ActDefType.QueryActDef_5010:
                    #region 查询环节
                    // A query step is recorded as already finished: the source is closed, and the
                    // query step instance is inserted with start, work, finish and end all set to
                    // now and statistics off. No live row is created for it.
                    SourceNowActInst.ActInst.CopyFrom(SourceNowActInst, true);
                    SourceNowActInst.ActInst.ActInst_FinishDate = m_Now;
                    SourceNowActInst.ActInst.ActInst_Type = ActInstType.HistoryActivity_4;
                    SourceNowActInst.ActInst.Data_PutInStorage = SourceNowActInst.ProInst.Data_PutInStorage;
                    SourceNowActInst.ActInst.Update();
                    AimActInst = new ActInst(SourceNowActInst);
                    AimActInst.CopyFrom(_NextActDef, true);
                    AimActInst.ProInst_ID = SourceNowActInst.ProInst_ID;
                    AimActInst.ActInst_Name = _NextActDef.ActDef_Name;
                    AimActInst.ActInst_PositionX = _NextActDef.ActDef_PositionX;
                    AimActInst.ActInst_PositionY = _NextActDef.ActDef_PositionY;
                    AimActInst.ActInst_State = ActInstState.OnLine_1;
                    AimActInst.ActInst_Type = ActInstType.HistoryActivity_4;
                    AimActInst.ActInst_StartDate = m_Now;
                    AimActInst.ActInst_FinishDate = m_Now;
                    AimActInst.ActInst_WorkDate = m_Now;
                    AimActInst.ActInst_EndDate = m_Now;
                    AimActInst.Enabled_Statistics = 0;
                    AimActInst.Data_PutInStorage = SourceNowActInst.ProInst.Data_PutInStorage;
                    AimActInst.ActInst_ID = null;
                    AimActInst.Insert();
                    InstanceRoute _Route2 = new InstanceRoute(SourceNowActInst);//执行轨迹
                    _Route2.ActInst_ID = SourceNowActInst.ActInst_ID;
                    _Route2.NextActInst_ID = AimActInst.ActInst_ID;
                    _Route2.ProInst_ID = SourceNowActInst.ProInst_ID;
                    _Route2.Insert();
                    // When no other live row remains besides the source's, the process is marked
                    // accomplished with a finish time of now.
                    if (int.Parse(SourceNowActInst.ExecuteDataTable("select count(NowActInst_ID) from T_NowActInst where ProInst_ID=" + SourceNowActInst.ProInst_ID.Value.ToString() + " and NowActInst_ID !=" + SourceNowActInst.NowActInst_ID.Value.ToString(), null).Rows[0][0].ToString()) == 0)
                    {
                        SourceNowActInst.ProInst.CopyFrom(SourceNowActInst.ActInst, true);
                        SourceNowActInst.ProInst.ProInst_FinishDate = m_Now;
                        SourceNowActInst.ProInst.ProInst_State = ProInstState.State_Accomplish_4;
                        SourceNowActInst.ProInst.Update();
                    }
                    #endregion
                    break;
                default:
                    throw new Exception("暂时只支持转到交互活动和终止路由。");
            }
        }
        #endregion
        #region 办理前判断
        /// <summary>
        /// 办理前判断，是否满足办理条件
        /// </summary>
        /// <param name="SourceNowActInst">主流转实例</param>
        public static bool TransferBefore(NowActInst SourceNowActInst)
        {
            // Every other live row of the process is checked. A row whose step lies upstream of
            // the caller's step means the process was sent back, and the method throws with a
            // message naming that step. It therefore returns true or throws, and never returns
            // false.
            StringBuilder SbSql = new StringBuilder();
            SbSql.Append("select NowActInst_ID,ActDef_ID from T_NowActInst where ProInst_ID = ");
            SbSql.Append(SourceNowActInst.ProInst_ID.Value.ToString());
            SbSql.Append(" and NowActInst_ID != ");
            SbSql.Append(SourceNowActInst.NowActInst_ID.Value.ToString());
            DataTable Table = SourceNowActInst.ExecuteDataTable(SbSql.ToString(), null);
            foreach (DataRow row in Table.Rows)
            {
                if (!TransferBefore(SourceNowActInst.ProDef.RouteCollection, SourceNowActInst.ActDef_ID.Value, (int)row["ActDef_ID"]))
                {
                    NowActInst _NowActInst = new NowActInst(row, SourceNowActInst);
                    if (!_NowActInst.Select())
                    {
                        throw new Exception("无法获取当前流程实例，编号为：" + row["NowActInst_ID"].ToString());
                    }
                    throw new Exception("业务曾回退，请等待「" + SourceNowActInst.User_Name + "」从「" + _NowActInst.ActInst_Name + "」转出。");
                }
            }
            return true;
        }
        /// <summary>
        /// 办理前判断，判断用户是否是当前环节办理或去往环节办理
        /// </summary>
        /// <param name="RouteCollection">路由集合</param>
        /// <param name="CurrActDef_ID">当前环节编号</param>
        /// <param name="TargetActDef_ID">转出环节编号</param>
        /// <returns></returns>
        private static bool TransferBefore(List<Route> RouteCollection, int CurrActDef_ID, int TargetActDef_ID)
        {
            // Backward search: returns false when TargetActDef_ID is a predecessor of
            // CurrActDef_ID at any depth. For example, with A→B→C, current C and target A: B→C is
            // followed back to B, then A→B matches A, so false comes back.
            foreach (Route r in RouteCollection)
            {
                if (r.NextActDef_ID == CurrActDef_ID)
                {
                    if (r.ActDef_ID == TargetActDef_ID)
                        return false;
                    else if (!TransferBefore(RouteCollection, (int)r.ActDef_ID, TargetActDef_ID))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion
        #region 检查下一步,同时获取下一步
        /// <summary>
        /// Returns the type of the node after the current step and lists the step definitions a
        /// user can move to. Exactly one outgoing route is required, so the loop runs once.
        /// </summary>
        private static ActDefType GetSupportNextActDef(ProInst ProInst, ActDef currActDef, out List<ActDef> ListActDef)
        {
            ListActDef = new List<ActDef>();
            ActDefType nextActDef_Type = ActDefType.Null_0000;
            if (currActDef.RouteCollection.Count > 1)
            {
                throw new Exception("过多转出路由定义，请检查流程定义。");
            }
            if (currActDef.RouteCollection.Count == 0)
            {
                throw new Exception("未定义转出路由，请检查流程定义。");
            }
            foreach (Route route in currActDef.RouteCollection)
            {
                nextActDef_Type = route.NextActDef.ActDef_Type.Value;
                DateTime now = DateTime.Now;
                switch (nextActDef_Type)
                {
                    // For an end, decision or concurrent node, the selectable steps are those one
                    // route past that node, and the node's type is returned instead of theirs.
                    case ActDefType.EndActDef_2030:
                    case ActDefType.BranchingDecisionsActDef_3010: //分支判断
                    case ActDefType.BranchingConcurrentActDef_3020: //并行分支
                        ActDefType _NextActDefType = ActDefType.Null_0000;
                        List<Route> RouteCollection = route.NextActDef.RouteCollection;
                        // Decision and concurrent nodes may have their route list rewritten by a
                        // plugin on the node's definition. When none is configured, the defined
                        // routes are used unchanged.
                        if (nextActDef_Type != ActDefType.EndActDef_2030)
                        {
                            IWorkFlowResetRouteDataAction workFlowResetRouteDataAction = ResetRouteDataAction(route.NextActDef);
                            if (workFlowResetRouteDataAction != null)
                            {
                                RouteCollection = workFlowResetRouteDataAction.ResetRouteCollection(ProInst, RouteCollection);
                            }
                        }
                        foreach (Route _Route in RouteCollection)
                        {
                            _NextActDefType = _Route.NextActDef.ActDef_Type.Value;
                            // Every step behind the node must be interactive or query, otherwise
                            // the whole lookup throws.
                            switch (_NextActDefType)
                            {
                                case ActDefType.OperationalActDef_2010: //交互环节
                                case ActDefType.QueryActDef_5010: //查询环节
                                    ListActDef.Add(_Route.NextActDef);
                                    break;
                                default:
                                    throw new Exception("路由模式，暂时只支持交互活动，请修改流程定义的路由指向。");
                            }
                        }
                        return nextActDef_Type;
                    case ActDefType.OperationalActDef_2010: //交互环节
                    case ActDefType.QueryActDef_5010: //查询环节
                        ListActDef.Add(route.NextActDef);
                        break;
                    default:
                        throw new Exception("暂不支持 " + nextActDef_Type.ToString() + "模式！");
                }
            }
            return nextActDef_Type;
        }
        /// <summary>
        /// 获取对应过的环节
        /// </summary>
        /// <param name="SourceNowActInst"></param>
        /// <param name="ListActDef"></param>
        /// <returns></returns>
        public static ActDefType GetNextActDef(NowActInst SourceNowActInst, out List<ActDef> ListActDef, out string ErrorString)
        {
            // Before offering the merge step, the method checks whether sibling branches are still
            // live. Every interactive or start step upstream of the merge is collected, the
            // caller's own step is dropped, and live rows on the rest are counted.
            ErrorString = string.Empty;
            ActDefType _NextActDefType = GetSupportNextActDef(SourceNowActInst.ProInst, SourceNowActInst.ActDef, out ListActDef);
            if (_NextActDefType == ActDefType.EndActDef_2030) //接下来的环节是合并环节，检查是否能合并办理 
            {
                ActDef nextActDef = SourceNowActInst.ActDef.RouteCollection[0].NextActDef; //只有一个合并

                List<int> ActivityMerge = new List<int>();
                FindBeforeMergeActDefID(SourceNowActInst, nextActDef.ActDef_ID.Value, ActivityMerge);
                ActivityMerge.Remove(SourceNowActInst.ActDef_ID.Value);
                // If any sibling is still live, the list is replaced by the merge step alone, and
                // its in-memory name gets a waiting suffix. For example, with A→M and B→M, a
                // caller at A while B is live sees only M "[等待其他环节办结]".
                if (SourceNowActInst.GetCount("where ActDef_ID in (" + string.Join(",", ActivityMerge.ToArray()) + ") and ProInst_ID=" + SourceNowActInst.ProInst_ID.Value.ToString()) > 0)
                {
                    ListActDef.Clear();
                    nextActDef.ActDef_Name += "[等待其他环节办结]";
                    ListActDef.Add(nextActDef);
                }
            }
            return _NextActDefType;
        }
        /// <summary>
        /// Collects, at any depth, every step that routes into ActivityMerge_ID. All predecessors
        /// are walked through, but only interactive and start steps are kept, and Contains prevents
        /// duplicates.
        /// </summary>
        private static void FindBeforeMergeActDefID(NowActInst SourceNowActInst, int ActivityMerge_ID, List<int> _ActivityMerge)
        {
            foreach (Route r in SourceNowActInst.ProDef.RouteCollection)
            {
                if (r.NextActDef_ID == ActivityMerge_ID)
                {
                    //排除环接、串联环节
                    if (r.ActDef.ActDef_Type.Value == ActDefType.OperationalActDef_2010 || r.ActDef.ActDef_Type.Value == ActDefType.StarterActDef_1010)
                    {
                        if (!_ActivityMerge.Contains(r.ActDef_ID.Value))
                        {
                            _ActivityMerge.Add(r.ActDef_ID.Value);
                        }
                    }
                    FindBeforeMergeActDefID(SourceNowActInst, r.ActDef_ID.Value, _ActivityMerge);
                }
            }
        }

        /// <summary>
        /// 获取路由重置对象
        /// </summary>
        /// <param name="CurrActDef">当前活动定义，或路由节点后续指向的活动定义对象</param>
        /// <returns>路由重置对象</returns>
        public static IWorkFlowResetRouteDataAction ResetRouteDataAction(ActDef CurrActDef)
        {
            // No file name or no class name means no plugin is configured, and null tells the
            // caller to keep the defined routes.
            if (string.IsNullOrEmpty(CurrActDef.ActDef_FileName))
            {
                return null;
            }
            if (string.IsNullOrEmpty(CurrActDef.ActDef_ClassName))
            {
                return null;
            }
            string classname = CurrActDef.ActDef_ClassName;
            string dllname = CurrActDef.ActDef_FileName;
            // The ".dll" extension is removed whatever its case, so the bare name serves both as
            // the assembly name and in candidate namespaces.
            if (dllname.EndsWith(".dll", StringComparison.CurrentCultureIgnoreCase))
            {
                dllname = dllname.Substring(0, dllname.Length - 4);
            }
            List<string> ListClassName = new List<string>();
            // Candidate class names: "RealEstate.X" becomes "SuperMap.RealEstate.X". A name
            // starting with the assembly name gets only the "SuperMap.RealEstate." prefix.
            // Otherwise two candidates are tried, with and without the assembly namespace. For
            // example, file "Acme.Ext.dll" and class "Rules.Reset" give
            // "SuperMap.RealEstate.Acme.Ext.Rules.Reset", then "SuperMap.RealEstate.Rules.Reset".
            if (classname.StartsWith("RealEstate."))
            {
                ListClassName.Add("SuperMap." + classname);
            }
            else
            {
                if (!classname.StartsWith("SuperMap.RealEstate."))
                {
                    if (classname.StartsWith(dllname))
                    {
                        ListClassName.Add("SuperMap.RealEstate." + classname);
                    }
                    else
                    {
                        ListClassName.Add("SuperMap.RealEstate." + dllname + "." + classname);
                        ListClassName.Add("SuperMap.RealEstate." + classname);
                    }
                }
            }
            object temp = null;
            Exception PluginManagerEx = null;
            // The first candidate that PluginManager creates without throwing wins. The most
            // recent failure is kept so it can be attached as the inner exception.
            foreach (string _classname in ListClassName)
            {
                try
                {
                    temp = PluginManager.CreateInstance(dllname, _classname);
                    break;
                }
                catch (Exception ex)
                {
                    PluginManagerEx = ex;
                }
            }
            // A null instance or one that does not implement the interface both end in an
            // exception rather than a null return.
            if (temp is IWorkFlowResetRouteDataAction)
            {
                return temp as IWorkFlowResetRouteDataAction;
            }
            throw new Exception("路由的扩展对象，必须基于IWorkFlowResetRouteDataAction接口。", PluginManagerEx);
        }

        /// <summary>
        /// 获取环节实例扩展对象
        /// </summary>
        /// <param name="_NowActInst">正在流转的实例</param>
        /// <returns>环节实例扩展对象</returns>
        public static IWorkFlowActInstDataAction GetActInstDataAction(NowActInst _NowActInst)
        {
            // Same lookup as ResetRouteDataAction, driven by the live row's step definition. An
            // unconfigured step returns null.
            if (string.IsNullOrEmpty(_NowActInst.ActDef.ActDef_FileName))
            {
                return null;
            }
            if (string.IsNullOrEmpty(_NowActInst.ActDef.ActDef_ClassName))
            {
                return null;
            }
            string classname = _NowActInst.ActDef.ActDef_ClassName;
            string dllname = _NowActInst.ActDef.ActDef_FileName;
            if (dllname.EndsWith(".dll", StringComparison.CurrentCultureIgnoreCase))
            {
                dllname = dllname.Substring(0, dllname.Length - 4);
            }
            List<string> ListClassName = new List<string>();
            if (classname.StartsWith("RealEstate."))
            {
                ListClassName.Add("SuperMap." + classname);
            }
            else
            {
                if (!classname.StartsWith("SuperMap.RealEstate."))
                {
                    if (classname.StartsWith(dllname))
                    {
                        ListClassName.Add("SuperMap.RealEstate." + classname);
                    }
                    else
                    {
                        ListClassName.Add("SuperMap.RealEstate." + dllname + "." + classname);
                        ListClassName.Add("SuperMap.RealEstate." + classname);
                    }
                }
            }
            object temp = null;
            Exception PluginManagerEx = null;
            foreach (string _classname in ListClassName)
            {
                try
                {
                    temp = PluginManager.CreateInstance(dllname, _classname);
                    break;
                }
                catch (Exception ex)
                {
                    PluginManagerEx = ex;
                }
            }
            // The loaded object must implement the step-instance action interface. Otherwise the
            // last load failure is attached as the inner exception.
            if (temp is IWorkFlowActInstDataAction)
            {
                return temp as IWorkFlowActInstDataAction;
            }
            throw new Exception("活动的扩展对象，必须基于IWorkFlowActInstDataAction接口。", PluginManagerEx);
        }

        /// <summary>
        /// 获取流程实例扩展对象
        /// </summary>
        /// <param name="_NowActInst">正在流转的实例</param>
        /// <returns>流程实例扩展对象</returns>
        public static IWorkFlowProInstDataAction GetProInstDataAction(NowActInst _NowActInst)
        {
            //1.流程事项定义为空
            if (string.IsNullOrEmpty(_NowActInst.ProDef.ProDef_FileName))
            {
                // Unlike the step-level lookups, a process definition without a plugin file or
                // class is treated as an error, not as null.
                throw new Exception("执行操作失败，流程配置中未定义扩展文件！");
            }
            if (string.IsNullOrEmpty(_NowActInst.ProDef.ProDef_ClassName))
            {
                throw new Exception("执行操作失败，流程配置中未定义扩展对象！");
            }

            string classname = _NowActInst.ProDef.ProDef_ClassName;
            string dllname = _NowActInst.ProDef.ProDef_FileName;
            if (dllname.EndsWith(".dll", StringComparison.CurrentCultureIgnoreCase))
            {
                dllname = dllname.Substring(0, dllname.Length - 4);
            }
            List<string> ListClassName = new List<string>();
            if (classname.StartsWith("RealEstate."))
            {
                ListClassName.Add("SuperMap." + classname);
            }
            else
            {
                // This check tests the prefix without the trailing dot, unlike the two lookups
                // above, so any name starting with "SuperMap.RealEstate" produces no candidate.
                if (!classname.StartsWith("SuperMap.RealEstate"))
                {
                    if (classname.StartsWith(dllname))
                    {
                        ListClassName.Add("SuperMap.RealEstate." + classname);
                    }
                    else
                    {
                        ListClassName.Add("SuperMap.RealEstate." + dllname + "." + classname);
                        ListClassName.Add("SuperMap.RealEstate." + classname);
                    }
                }
            }
            object temp = null;
            Exception PluginManagerEx = null;
            foreach (string _classname in ListClassName)
            {
                try
                {
                    temp = PluginManager.CreateInstance(dllname, _classname);
                    break;
                }
                catch (Exception ex)
                {
                    PluginManagerEx = ex;
                }
            }
            // The loaded object must implement the process-instance action interface. Otherwise
            // the method throws with the last load failure attached.
            if (temp is IWorkFlowProInstDataAction)
            {
                return temp as IWorkFlowProInstDataAction;
            }
            throw new Exception("流程的扩展对象，必须基于IWorkFlowProInstDataAction接口。", PluginManagerEx);
        }
        #endregion
    }
}
