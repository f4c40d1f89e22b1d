// Stand-in for the workflow engine's instance classes (SuperMap.RealEstate.WorkFlow.Instance.*, no
// registry serves them): running processes (T_PROINST), their step instances (T_ACTINST), the live
// steps waiting for a handler (T_NOWACTINST), the trace between steps (T_ROUTE) and the approval
// notes (T_APPROVED), in WORKFLOW_INSTANCE; the data-action interfaces that a deployment's plug-ins
// implement; and the engine's service client.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.WorkFlow.Instance.Business;
using SuperMap.RealEstate.WorkFlow.Support.Business;

namespace SuperMap.RealEstate.WorkFlow.Instance
{
    /// <summary>A process's plug-in (ProDef_FileName, ProDef_ClassName): storing, rolling back and clearing its data.</summary>
    public interface IWorkFlowProInstDataAction
    {
        bool PutInStorage(ProInst proInst);
        bool FallBackRunning(ProInst proInst);
        bool EndProcess(ProInst proInst);
    }

    /// <summary>A step's plug-in (ActDef_FileName, ActDef_ClassName): checks and follow-ups around moving a step.</summary>
    public interface IWorkFlowActInstDataAction
    {
        string ErrorString { get; }
        bool Transferring(ProInst proInst);
        bool Transfered(ProInst proInst);
        bool TurnOvering(ProInst proInst);
        bool OverRuled(ProInst proInst);
    }

    /// <summary>A branch step's plug-in that picks the routes a process takes from it.</summary>
    public interface IWorkFlowResetRouteDataAction
    {
        List<Support.Business.Route> ResetRouteCollection(ProInst proInst, List<Support.Business.Route> routeCollection);
    }
}

namespace SuperMap.RealEstate.WorkFlow.Client
{
    /// <summary>The engine's service client, reached through a table object's transaction.</summary>
    public class ServiceClient
    {
        private readonly Transaction _transaction;
        private readonly string _schema;

        public ServiceClient(Transaction transaction, string schema = null)
        {
            _transaction = transaction;
            _schema = schema;
        }

        /// <summary>Makes the logging info the one that the transaction's further work is recorded under.</summary>
        public void UpdateLogTransaction(LoggingInfo loggingInfo)
        {
            _transaction.LoggingInfo = loggingInfo;
        }

        /// <summary>Runs a statement (DDL such as CREATE SEQUENCE) in the schema of the table object it was
        /// reached through, on the service's own connection, so that its implicit commit leaves the
        /// caller's transaction open.</summary>
        public int ExecuteNonQuery(string sql, object parameters)
        {
            using (var own = new Transaction())
            {
                int count = own.ExecuteNonQuery(sql, parameters, _schema);
                own.Commit();
                return count;
            }
        }
    }
}

namespace SuperMap.RealEstate.WorkFlow.Instance.Business
{
    /// <summary>A running (or finished) process.</summary>
    public class ProInst : TableObject<ProInst>
    {
        private ProDef _proDef;
        private NowActInst _nowActInst;

        public ProInst() { }
        public ProInst(Transaction transaction) : base(transaction) { }
        public ProInst(TableObject other) : base(other) { }

        public long? ProInst_ID { get; set; }
        public int? ProDef_ID { get; set; }
        public string ProDef_Name { get; set; }
        public string ProInst_Name { get; set; }
        public string ProInst_Code { get; set; }
        public ProInstState? ProInst_State { get; set; }
        public ProInstType? ProInst_Type { get; set; }
        public DateTime? ProInst_StartDate { get; set; }
        public DateTime? ProInst_EndDate { get; set; }
        public DateTime? ProInst_FinishDate { get; set; }
        public int? Division_Code_BaseValue { get; set; }
        public int? Operation_Type_BaseValue { get; set; }
        public int? Department_Code { get; set; }
        public string Department_Name { get; set; }
        public int? Data_PutInStorage { get; set; }
        public int? Enabled_Statistics { get; set; }

        public string ProInst_ID_Encrypt
        {
            get { return EncryptKey(ProInst_ID); }
            set { SetEncryptedKey(value); }
        }

        public ProDef ProDef { get { return WorkFlowData.Get(this, ref _proDef, ProDef_ID); } }

        /// <summary>The process's live step (the earliest when there are several), loaded once; its
        /// ProInst is this object, so that what moving it changes shows here.</summary>
        public NowActInst NowActInst
        {
            get
            {
                if (ProInst_ID == null) return null;
                if (_nowActInst == null || _nowActInst.ProInst_ID != ProInst_ID)
                {
                    _nowActInst = new NowActInst(this).FillCollection("WHERE ProInst_ID = @p0 ORDER BY NowActInst_ID", WorkFlowData.Args(ProInst_ID), 0, 1).FirstOrDefault();
                    if (_nowActInst != null) _nowActInst.SetProInst(this);
                }
                return _nowActInst;
            }
        }

        public Client.ServiceClient ServiceClient { get { return new Client.ServiceClient(RequireTransaction(), Schema); } }

        public static class Field
        {
            public const string Department_Code = "Department_Code";
        }
    }

    /// <summary>One step of a process as a handler took or takes it.</summary>
    public class ActInst : TableObject<ActInst>
    {
        private ActDef _actDef;

        public ActInst() { }
        public ActInst(Transaction transaction) : base(transaction) { }
        public ActInst(TableObject other) : base(other) { }

        public long? ActInst_ID { get; set; }
        public long? ProInst_ID { get; set; }
        public int? ProDef_ID { get; set; }
        public int? ActDef_ID { get; set; }
        public ActDefType? ActDef_Type { get; set; }
        public string ActInst_Name { get; set; }
        public string ActInst_Desc { get; set; }
        public int? ActInst_PositionX { get; set; }
        public int? ActInst_PositionY { get; set; }
        public ActInstState? ActInst_State { get; set; }
        public ActInstType? ActInst_Type { get; set; }
        public DateTime? ActInst_StartDate { get; set; }
        public DateTime? ActInst_WorkDate { get; set; }
        public DateTime? ActInst_EndDate { get; set; }
        public DateTime? ActInst_FinishDate { get; set; }
        public int? User_ID { get; set; }
        public string User_Name { get; set; }
        public int? Department_Code { get; set; }
        public string Department_Name { get; set; }
        public int? Data_PutInStorage { get; set; }
        public int? Enabled_Statistics { get; set; }

        public string ActInst_ID_Encrypt
        {
            get { return EncryptKey(ActInst_ID); }
            set { SetEncryptedKey(value); }
        }

        public ActDef ActDef { get { return WorkFlowData.Get(this, ref _actDef, ActDef_ID); } }

        public bool Select(long actInstId)
        {
            ActInst_ID = actInstId;
            return Select();
        }
    }

    /// <summary>A live step: the work item that waits for its handler (or, without ActInst_ID, a
    /// branch waiting at a merge step, the source step's ActInst_ID kept in ActInst_Name).</summary>
    public class NowActInst : TableObject<NowActInst>
    {
        private ProInst _proInst;
        private ActDef _actDef;
        private ActInst _actInst;

        public NowActInst() { }
        public NowActInst(Transaction transaction) : base(transaction) { }
        public NowActInst(TableObject other) : base(other) { }
        public NowActInst(DataRow row, TableObject other) : base(other) { Load(row); }

        public long? NowActInst_ID { get; set; }
        public long? ProInst_ID { get; set; }
        public int? ProDef_ID { get; set; }
        public string ProDef_Name { get; set; }
        public int? ActDef_ID { get; set; }
        public long? ActInst_ID { get; set; }
        public string ActInst_Name { get; set; }
        public DateTime? ActInst_StartDate { get; set; }
        public DateTime? ActInst_WorkDate { get; set; }
        public int? User_ID { get; set; }
        public string User_Name { get; set; }
        public int? Role_ID { get; set; }
        public long? FromActInst_ID { get; set; }
        public int? FromUser_ID { get; set; }
        public string FromUser_Name { get; set; }
        public string NowActInst_Desc { get; set; }
        public sbyte? NowActInst_Locked { get; set; }
        public int? Data_PutInStorage { get; set; }

        public string NowActInst_ID_Encrypt
        {
            get { return EncryptKey(NowActInst_ID); }
            set { SetEncryptedKey(value); }
        }

        public ProInst ProInst { get { return WorkFlowData.Get(this, ref _proInst, ProInst_ID); } }
        public ProDef ProDef { get { return ProInst == null ? null : ProInst.ProDef; } }
        public ActDef ActDef { get { return WorkFlowData.Get(this, ref _actDef, ActDef_ID); } }
        public ActInst ActInst { get { return WorkFlowData.Get(this, ref _actInst, ActInst_ID); } }
        public ActEntDef ActEntDef { get { return ActDef == null ? null : ActDef.ActEntDef; } }

        internal void SetProInst(ProInst proInst) { _proInst = proInst; }

        /// <summary>The engine's own queries on its live steps give the id columns (NAME_ID) as Int32.</summary>
        public new DataTable ExecuteDataTable(string sql, object parameters = null, int startRecord = 0, int maxRecords = 0)
        {
            DataTable table = base.ExecuteDataTable(sql, parameters, startRecord, maxRecords), typed = table.Clone();
            foreach (DataColumn column in typed.Columns)
                if (column.DataType == typeof(decimal) && column.ColumnName.EndsWith("_ID", StringComparison.OrdinalIgnoreCase)) column.DataType = typeof(int);
            foreach (DataRow row in table.Rows) typed.ImportRow(row);
            return typed;
        }

        /// <summary>Moves the process from this live step to the step that nextActDefIdEncrypt names:
        /// closes this step, then opens the next one for each of the (encrypted, comma-separated) users
        /// with a live row, or waits at a merge step, or finishes the process at a final query step.
        /// sourceActDefType EndActDef_2030 says that the move leaves a merge step. The caller deletes
        /// this live row afterwards.</summary>
        public void Transfer(string nextActDefIdEncrypt, string userIdEncrypt, string userNames, ActDefType sourceActDefType)
        {
            if (ActDef.RouteCollection.Count != 1) throw new Exception("转出路由数量不正确，应该为一个路由条件。");
            ActDef next = new ActDef(this) { ActDef_ID_Encrypt = nextActDefIdEncrypt };
            if (!next.Select()) throw new Exception("无法获取定义的活动信息。");
            DateTime now = DateTime.Now;
            ActInst step = null;
            switch (next.ActDef_Type)
            {
                case ActDefType.EndActDef_2030:
                    CloseStep(now);
                    NowActInst waiting = NewLiveRow(null, next);
                    waiting.ActInst_Name = ActInst_ID.Value.ToString();
                    waiting.Insert();
                    break;
                case ActDefType.OperationalActDef_2010:
                    ExecuteNonQuery("UPDATE WORKFLOW_INSTANCE.T_ACTINST SET ActInst_WorkDate = @p0, ActInst_FinishDate = @p1, ActInst_Type = @p2, Data_PutInStorage = @p3 WHERE ActDef_ID = @p4 AND ProInst_ID = @p5",
                        WorkFlowData.Args(ActInst_WorkDate, now, (int)ActInstType.HistoryActivity_4, ProInst.Data_PutInStorage, ActDef_ID, ProInst_ID));
                    string users = DecryptKey(userIdEncrypt);
                    string[] ids = (users ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), names = (userNames ?? "").Split(',');
                    for (int i = 0; i < Math.Max(1, ids.Length); i++)
                    {
                        step = NewStep(next, now);
                        step.ActInst_Type = ActInstType.SchedulEd_2;
                        step.ActInst_EndDate = SupportHelper.GetEndDate(now, next.ActDef_TimeLimit.Value, Transaction);
                        if (ids.Length > 0)
                        {
                            step.User_ID = Convert.ToInt32(ids[i]);
                            step.User_Name = i < names.Length ? names[i] : null;
                        }
                        step.Insert();
                    }
                    AddTrace(ActInst_ID, step.ActInst_ID);
                    if (sourceActDefType == ActDefType.EndActDef_2030)
                    {
                        foreach (NowActInst merged in FillCollection("WHERE ActDef_ID = @p0 AND ProInst_ID = @p1", WorkFlowData.Args(ActDef.RouteCollection[0].NextActDef_ID, ProInst_ID)))
                        {
                            AddTrace(long.Parse(merged.ActInst_Name), step.ActInst_ID);
                            merged.Delete();
                        }
                    }
                    NowActInst live = NewLiveRow(step, next);
                    live.Role_ID = next.ActEntDef.Role_ID;
                    live.Insert();
                    break;
                case ActDefType.QueryActDef_5010:
                    CloseStep(now);
                    step = NewStep(next, now);
                    step.ActInst_Type = ActInstType.HistoryActivity_4;
                    step.ActInst_FinishDate = step.ActInst_WorkDate = step.ActInst_EndDate = now;
                    step.Enabled_Statistics = 0;
                    step.Insert();
                    AddTrace(ActInst_ID, step.ActInst_ID);
                    if (GetCount("WHERE ProInst_ID = @p0 AND NowActInst_ID <> @p1", WorkFlowData.Args(ProInst_ID, NowActInst_ID)) == 0)
                    {
                        ProInst.CopyFrom(ActInst, true);
                        ProInst.ProInst_FinishDate = now;
                        ProInst.ProInst_State = ProInstState.State_Accomplish_4;
                        ProInst.Update();
                    }
                    break;
                default:
                    throw new Exception("暂时只支持转到交互活动和终止路由。");
            }
        }

        private void CloseStep(DateTime now)
        {
            ActInst.CopyFrom(this, true);
            ActInst.ActInst_FinishDate = now;
            ActInst.ActInst_Type = ActInstType.HistoryActivity_4;
            ActInst.Data_PutInStorage = ProInst.Data_PutInStorage;
            ActInst.Update();
        }

        private ActInst NewStep(ActDef next, DateTime now)
        {
            var step = new ActInst(this);
            step.CopyFrom(next, true);
            step.ProInst_ID = ProInst_ID;
            step.ActInst_Name = next.ActDef_Name;
            step.ActInst_PositionX = next.ActDef_PositionX;
            step.ActInst_PositionY = next.ActDef_PositionY;
            step.ActInst_State = ActInstState.OnLine_1;
            step.ActInst_StartDate = now;
            step.Enabled_Statistics = ProInst.Enabled_Statistics;
            step.Data_PutInStorage = ProInst.Data_PutInStorage;
            return step;
        }

        private NowActInst NewLiveRow(ActInst step, ActDef next)
        {
            var live = new NowActInst(this);
            live.CopyFrom(ProInst, true);
            if (step != null) live.CopyFrom(step, true); else live.CopyFrom(next, true);
            live.CopyFrom(ProDef, true);
            live.NowActInst_ID = null;
            live.FromActInst_ID = ActInst_ID;
            live.FromUser_ID = User_ID;
            live.FromUser_Name = User_Name;
            live.Data_PutInStorage = ProInst.Data_PutInStorage;
            return live;
        }

        private void AddTrace(long? fromActInstId, long? toActInstId)
        {
            new Route(this) { ActInst_ID = fromActInstId, NextActInst_ID = toActInstId, ProInst_ID = ProInst_ID }.Insert();
        }

        public static class Field
        {
            public const string ActInst_ID = "ActInst_ID";
            public const string ProInst_ID = "ProInst_ID";
        }
    }

    /// <summary>The trace of a process: which step instance led to which.</summary>
    public class Route : TableObject<Route>
    {
        public Route() { }
        public Route(Transaction transaction) : base(transaction) { }
        public Route(TableObject other) : base(other) { }

        public long? Route_ID { get; set; }
        public long? ProInst_ID { get; set; }
        public long? ActInst_ID { get; set; }
        public long? NextActInst_ID { get; set; }
        public string Route_Name { get; set; }
        public string Route_Value { get; set; }
    }

    /// <summary>An approval note of a process.</summary>
    public class Approved : TableObject<Approved>
    {
        public Approved() { }
        public Approved(Transaction transaction) : base(transaction) { }
        public Approved(TableObject other) : base(other) { }

        public long? Approved_ID { get; set; }
        public long? Proinst_ID { get; set; }
        public int? Approved_Type { get; set; }
        public string Approved_Info { get; set; }
        public string Approved_Staff { get; set; }
        public DateTime? Approved_Date { get; set; }
        public int? Approved_Mark { get; set; }
    }
}
