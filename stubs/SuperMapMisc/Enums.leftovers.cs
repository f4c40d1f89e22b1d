// Stand-in for the framework's shared enumerations (SuperMap.RealEstate.Enums, ServiceModel.Enums) and
// its web result type (SuperMap.RealEstate.Web.APIResult); values are those the files use for the same codes.
using System.Collections.Generic;
using System.ComponentModel;

namespace SuperMap.RealEstate.Enums
{
    /// <summary>A yes flag, as APPROVED_MARK stores it.</summary>
    public enum Yes
    {
        Y = 1
    }

    /// <summary>T_USER.USER_PATTERN as the seller reports read it: 1000 limited by USER_DESC's shop names, 2000 by the user's shops.</summary>
    public enum userpattern
    {
        无限制 = 1000,
        受服务商限制 = 2000
    }
}

namespace SuperMap.RealEstate.ServiceModel.Enums
{
    /// <summary>The kind of work a transaction's log is written under; the number follows the name.</summary>
    public enum LogTransaction_Model
    {
        [Description("工作流")]
        WorkFlow_40 = 40
    }

    /// <summary>The defaults of a transaction's logging info.</summary>
    public enum LoggingInfoDefaultState
    {
        [Description("默认组件")]
        Default_Component_ID = 0
    }
}

namespace SuperMap.RealEstate.Web
{
    /// <summary>The answer of a web data call: whether it worked and the rows it gave.</summary>
    public class APIResult<T>
    {
        public bool AjaxStatus { get; set; }
        public string Message { get; set; }
        public List<T> Data { get; set; } = new List<T>();
    }
}
