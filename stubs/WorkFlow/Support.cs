// Stand-in for the workflow engine's definition classes (SuperMap.RealEstate.WorkFlow.Support.*, no
// registry serves them): processes (T_PRODEF), their steps (T_ACTDEF) with each step's role and
// form (T_ACTENTDEF) and the routes between steps (T_ROUTE), in WORKFLOW_SUPPORT; and the working-day
// arithmetic that the instances take their deadlines from (SupportHelper over T_HOLIDAY).
using System;
using System.Collections.Generic;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.WorkFlow
{
    public static class SupportHelper
    {
        /// <summary>The moment that lies timeLimit working days after start; Saturdays, Sundays and the
        /// days in WORKFLOW_SUPPORT.T_HOLIDAY are not working days.</summary>
        public static DateTime GetEndDate(DateTime start, int timeLimit, Transaction transaction)
        {
            var holidays = new HashSet<DateTime>();
            var rows = transaction.ExecuteDataTable("SELECT HOLIDAY_DATE FROM WORKFLOW_SUPPORT.T_HOLIDAY WHERE HOLIDAY_DATE >= @p0 AND HOLIDAY_DATE < @p1",
                WorkFlowData.Args(start.Date, start.Date.AddDays(timeLimit * 2 + 60)));
            foreach (System.Data.DataRow row in rows.Rows) holidays.Add(Convert.ToDateTime(row[0]).Date);
            DateTime end = start;
            for (int days = 0; days < timeLimit;)
            {
                end = end.AddDays(1);
                if (end.DayOfWeek != DayOfWeek.Saturday && end.DayOfWeek != DayOfWeek.Sunday && !holidays.Contains(end.Date)) days++;
            }
            return end;
        }
    }

    /// <summary>Loads the related rows of the workflow's table classes once.</summary>
    internal static class WorkFlowData
    {
        internal static T Get<T>(TableObject owner, ref T cache, object id) where T : TableObject
        {
            if (id == null) return null;
            if (cache != null && cache.KeyID == id.ToString()) return cache;
            var item = (T)Activator.CreateInstance(typeof(T), owner);
            var key = typeof(T).GetProperty(item.KeyName);
            key.SetValue(item, TableObject.ConvertTo(id, key.PropertyType));
            cache = item.Select() ? item : null;
            return cache;
        }

        internal static Dictionary<string, object> Args(params object[] values)
        {
            var args = new Dictionary<string, object>();
            for (int i = 0; i < values.Length; i++) args["p" + i] = values[i];
            return args;
        }
    }
}

namespace SuperMap.RealEstate.WorkFlow.Support.Interface
{
    public sealed class TableSchema_ActEntDef
    {
        public const string ACTDEF_ID = "ACTDEF_ID";
    }
}

namespace SuperMap.RealEstate.WorkFlow.Support.Business
{
    /// <summary>A process definition.</summary>
    public class ProDef : TableObject<ProDef>
    {
        private List<Route> _routes;
        private string _routesOf;

        public ProDef() { }
        public ProDef(Transaction transaction) : base(transaction) { }
        public ProDef(TableObject other) : base(other) { }

        public int? ProDef_ID { get; set; }
        public string ProDef_Name { get; set; }
        public int? ProDef_TimeLimit { get; set; }
        public int? Enabled_Division { get; set; }
        public int? Enabled_Statistics { get; set; }
        public int? Operation_Type_BaseValue { get; set; }
        public int? Department_Code { get; set; }
        public string ProDef_FileName { get; set; }
        public string ProDef_ClassName { get; set; }
        public int? ProCode_Type { get; set; }
        public int? ProCode_Mode { get; set; }
        public int? ProCode_Completed { get; set; }
        public int? ProCode_ResetCycle { get; set; }
        public RollBackModel? Rollback_Model { get; set; }

        public string ProDef_ID_Encrypt
        {
            get { return EncryptKey(ProDef_ID); }
            set { SetEncryptedKey(value); }
        }

        /// <summary>Every route of this process.</summary>
        public List<Route> RouteCollection
        {
            get
            {
                if (_routes == null || _routesOf != KeyID)
                {
                    _routes = new Route(this).FillCollection("WHERE ProDef_ID = @p0 ORDER BY Route_ID", WorkFlowData.Args(ProDef_ID));
                    _routesOf = KeyID;
                }
                return _routes;
            }
        }

        /// <summary>The steps of this process of the given kind.</summary>
        public List<ActDef> GetActDefCollection(ActDefType actDefType)
        {
            return new ActDef(this).FillCollection("WHERE ProDef_ID = @p0 AND ActDef_Type = @p1 ORDER BY ActDef_ID", WorkFlowData.Args(ProDef_ID, (int)actDefType));
        }
    }

    /// <summary>A step definition of a process.</summary>
    public class ActDef : TableObject<ActDef>
    {
        private ProDef _proDef;
        private ActEntDef _actEntDef;
        private List<Route> _routes;
        private string _routesOf;

        public ActDef() { }
        public ActDef(Transaction transaction) : base(transaction) { }
        public ActDef(TableObject other) : base(other) { }

        public int? ActDef_ID { get; set; }
        public int? ProDef_ID { get; set; }
        public string ActDef_Name { get; set; }
        public ActDefType? ActDef_Type { get; set; }
        public int? ActDef_PositionX { get; set; }
        public int? ActDef_PositionY { get; set; }
        public int? ActDef_TimeLimit { get; set; }
        public int? Department_Code { get; set; }
        public int? Data_PutInStorage { get; set; }
        public string ActDef_FileName { get; set; }
        public string ActDef_ClassName { get; set; }

        public string ActDef_ID_Encrypt
        {
            get { return EncryptKey(ActDef_ID); }
            set { SetEncryptedKey(value); }
        }

        public ProDef ProDef { get { return WorkFlowData.Get(this, ref _proDef, ProDef_ID); } }

        /// <summary>The step's role and form; an empty one when the step has none.</summary>
        public ActEntDef ActEntDef
        {
            get
            {
                if (_actEntDef == null || _actEntDef.ActDef_ID != ActDef_ID)
                {
                    _actEntDef = new ActEntDef(this);
                    _actEntDef.AddSearchParameter("ActDef_ID", ActDef_ID);
                    if (!_actEntDef.Search()) _actEntDef.ActDef_ID = ActDef_ID;
                }
                return _actEntDef;
            }
        }

        /// <summary>The routes that leave this step.</summary>
        public List<Route> RouteCollection
        {
            get
            {
                if (_routes == null || _routesOf != KeyID)
                {
                    _routes = new Route(this).FillCollection("WHERE ActDef_ID = @p0 ORDER BY Route_ID", WorkFlowData.Args(ActDef_ID));
                    _routesOf = KeyID;
                }
                return _routes;
            }
        }
    }

    /// <summary>The role that handles a step and the form it shows.</summary>
    public class ActEntDef : TableObject<ActEntDef>
    {
        public ActEntDef() { }
        public ActEntDef(Transaction transaction) : base(transaction) { }
        public ActEntDef(TableObject other) : base(other) { }

        public int? ActEntDef_ID { get; set; }
        public int? ActDef_ID { get; set; }
        public int? Role_ID { get; set; }
        public RollBackModel? Rollback_Model { get; set; }
    }

    /// <summary>A route from one step definition to the next.</summary>
    public class Route : TableObject<Route>
    {
        private ActDef _actDef, _nextActDef;

        public Route() { }
        public Route(Transaction transaction) : base(transaction) { }
        public Route(TableObject other) : base(other) { }

        public int? Route_ID { get; set; }
        public int? ProDef_ID { get; set; }
        public int? ActDef_ID { get; set; }
        public int? NextActDef_ID { get; set; }

        public ActDef ActDef { get { return WorkFlowData.Get(this, ref _actDef, ActDef_ID); } }
        public ActDef NextActDef { get { return WorkFlowData.Get(this, ref _nextActDef, NextActDef_ID); } }
    }

    /// <summary>A form component (T_COMPONENT).</summary>
    public class Component : TableObject<Component>
    {
        public Component() { }
        public Component(Transaction transaction) : base(transaction) { }
        public Component(TableObject other) : base(other) { }

        public int? Component_ID { get; set; }
    }

    /// <summary>A role that a user holds.</summary>
    public class UserRole : TableObject<UserRole>
    {
        public UserRole() { }
        public UserRole(Transaction transaction) : base(transaction) { }
        public UserRole(TableObject other) : base(other) { }

        public int? UserRole_ID { get; set; }
        public int? User_ID { get; set; }
        public int? Role_ID { get; set; }

        public static class Field
        {
            public const string User_ID = "User_ID";
            public const string Role_ID = "Role_ID";
        }
    }
}
