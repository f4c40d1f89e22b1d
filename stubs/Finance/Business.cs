// Stand-in for the framework's generated table classes of SuperMap.RealEstate.Finance.* (no registry serves them).
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.Finance.Running.Business
{
    [Table("FINANCE_RUNNING.T_APPLYAPPROVE")]
    public partial class APPLYAPPROVE : TableObject<APPLYAPPROVE>
    {
        public APPLYAPPROVE() { }
        public APPLYAPPROVE(Transaction transaction) : base(transaction) { }
        public APPLYAPPROVE(TableObject other) : base(other) { }
        public int? APPLYAPPROVE_ID { get; set; }
        public string ACTINST_NAME { get; set; }
        public DateTime? APPROVE_DATE { get; set; }
        public string APPROVE_DESC { get; set; }
        public string APPROVE_INFO { get; set; }
        public int? APPROVE_STATE { get; set; }
        public int? APPROVE_TYPE { get; set; }
        public int? FINANCEPROINST_ID { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
    }

    [Table("FINANCE_RUNNING.T_APPROVED")]
    public partial class APPROVED : TableObject<APPROVED>
    {
        public APPROVED() { }
        public APPROVED(Transaction transaction) : base(transaction) { }
        public APPROVED(TableObject other) : base(other) { }
        public int? APPROVED_ID { get; set; }
        public DateTime? APPROVED_DATE { get; set; }
        public string APPROVED_DESC { get; set; }
        public string APPROVED_INFO { get; set; }
        public int? APPROVED_MARK { get; set; }
        public string APPROVED_NAME { get; set; }
        public string APPROVED_STAFF { get; set; }
        public int? APPROVED_TYPE { get; set; }
        public string DEPARTMENT_NAME { get; set; }
        public int? FINANCEPROINST_ID { get; set; }
        public int? PRODEF_ID { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public double? TIME_EFFICIENCY { get; set; }
    }

    [Table("FINANCE_RUNNING.T_ATTACHMENT")]
    public partial class ATTACHMENT : TableObject<ATTACHMENT>
    {
        public ATTACHMENT() { }
        public ATTACHMENT(Transaction transaction) : base(transaction) { }
        public ATTACHMENT(TableObject other) : base(other) { }
        public int? ATTACHMENT_ID { get; set; }
        public string ATTACHMENT_DESC { get; set; }
        public string ATTACHMENT_NAME { get; set; }
        public DateTime? CREATEDATE { get; set; }
        public string OTHER_NAME { get; set; }
        public string PRESONNAME { get; set; }
        public int? PROINST_ID { get; set; }
    }

    [Table("FINANCE_RUNNING.T_FINANCEPROINST")]
    public partial class FINANCEPROINST : TableObject<FINANCEPROINST>
    {
        public FINANCEPROINST() { }
        public FINANCEPROINST(Transaction transaction) : base(transaction) { }
        public FINANCEPROINST(TableObject other) : base(other) { }
        public int? FINANCEPROINST_ID { get; set; }
        public string ACCEPT_NAME { get; set; }
        public int? ACCEPT_TYPE { get; set; }
        public DateTime? FINANCEPROINST_ENDDATE { get; set; }
        public int? FINANCEPROINST_NEXTID { get; set; }
        public string NOWACTDEF_IDS { get; set; }
        public int? NOWSTAFF_ID { get; set; }
        public string NOWSTAFF_NAME { get; set; }
        public int? PRODEF_ID { get; set; }
        public int? PROINST_ID { get; set; }
        private SuperMap.RealEstate.WorkFlow.Instance.Business.ProInst _proInst;

        public string FINANCEPROINST_ID_Encrypt { set { SetEncryptedKey(value); } }

        /// <summary>The workflow process instance (PROINST_ID) that this finance case runs in; null when there is none.</summary>
        public SuperMap.RealEstate.WorkFlow.Instance.Business.ProInst __ProInst
        {
            get
            {
                if (PROINST_ID == null) return null;
                if (_proInst == null || _proInst.ProInst_ID != PROINST_ID)
                {
                    var proInst = new SuperMap.RealEstate.WorkFlow.Instance.Business.ProInst(this) { ProInst_ID = PROINST_ID };
                    _proInst = proInst.Select() ? proInst : null;
                }
                return _proInst;
            }
        }

        public SuperMap.RealEstate.WorkFlow.Instance.Business.ProInst ProInst
        {
            get { return __ProInst; }
        }

        /// <summary>Archives an ended case: its row and the rows of its approvals (T_APPLYAPPROVE, T_APPROVED) and attachments
        /// (T_ATTACHMENT, by PROINST_ID) move from FINANCE_RUNNING to FINANCE_STORAGE, replacing copies archived before. The
        /// accept type adds no step: every finance case keeps its data in these tables.</summary>
        public void EndProinst(string financeProinstId, int acceptType)
        {
            if (string.IsNullOrEmpty(financeProinstId)) return;
            var id = new Dictionary<string, object> { { "id", financeProinstId } };
            foreach (var table in new[] { "T_FINANCEPROINST|FINANCEPROINST_ID", "T_APPLYAPPROVE|FINANCEPROINST_ID", "T_APPROVED|FINANCEPROINST_ID", "T_ATTACHMENT|PROINST_ID" })
            {
                string name = table.Split('|')[0], key = table.Split('|')[1];
                var columns = new List<string>();
                foreach (DataRow row in ExecuteDataTable("SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = 'FINANCE_RUNNING' AND TABLE_NAME = @t " +
                    "AND COLUMN_NAME IN (SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = 'FINANCE_STORAGE' AND TABLE_NAME = @t)",
                    new Dictionary<string, object> { { "t", name } }).Rows)
                    columns.Add(row[0].ToString());
                string list = string.Join(",", columns);
                ExecuteNonQuery("DELETE FROM FINANCE_STORAGE." + name + " WHERE " + key + " = @id", id);
                ExecuteNonQuery("INSERT INTO FINANCE_STORAGE." + name + " (" + list + ") SELECT " + list + " FROM FINANCE_RUNNING." + name + " WHERE " + key + " = @id", id);
                ExecuteNonQuery("DELETE FROM FINANCE_RUNNING." + name + " WHERE " + key + " = @id", id);
            }
        }

        /// <summary>Stand-in for the framework's push of an approval message to the finance system, an outside
        /// service that is not part of this library: nothing is sent.</summary>
        public void PushFinanceMessage(int financeProinstId, string provinceCode, int pushType, int operationType)
        {
        }
    }
}

namespace SuperMap.RealEstate.Finance.Storage.Business
{
    public partial class ATTACHMENT : TableObject<ATTACHMENT>
    {
        public ATTACHMENT() { }
        public ATTACHMENT(Transaction transaction) : base(transaction) { }
        public ATTACHMENT(TableObject other) : base(other) { }
        public int? ATTACHMENT_ID { get; set; }
        public string ATTACHMENT_DESC { get; set; }
        public string ATTACHMENT_NAME { get; set; }
        public DateTime? CREATEDATE { get; set; }
        public string OTHER_NAME { get; set; }
        public string PRESONNAME { get; set; }
        public int? PROINST_ID { get; set; }
    }

    public partial class BUDGETPROJECT : TableObject<BUDGETPROJECT>
    {
        public BUDGETPROJECT() { }
        public BUDGETPROJECT(Transaction transaction) : base(transaction) { }
        public BUDGETPROJECT(TableObject other) : base(other) { }
        public int? BUDGETPROJECT_ID { get; set; }
    }

    public partial class FINANCEPROINST : TableObject<FINANCEPROINST>
    {
        public FINANCEPROINST() { }
        public FINANCEPROINST(Transaction transaction) : base(transaction) { }
        public FINANCEPROINST(TableObject other) : base(other) { }
        public int? FINANCEPROINST_ID { get; set; }
        public string FINANCEPROINST_ID_Encrypt { set { SetEncryptedKey(value); } }
    }

    public partial class IMAGE : TableObject<IMAGE>
    {
        public IMAGE() { }
        public IMAGE(Transaction transaction) : base(transaction) { }
        public IMAGE(TableObject other) : base(other) { }
        public int? IMAGE_ID { get; set; }
        public DateTime? IMAGE_DATE { get; set; }
        public int? IMAGE_INDEX { get; set; }
        public string IMAGE_PATH { get; set; }
        public string IMAGE_TITLE { get; set; }
        public short? IMAGE_TYPE { get; set; }
        public string IMAGE_URL { get; set; }
        public int? ISVALID { get; set; }
        public int? TABLE_ID { get; set; }
        public string TABLE_NAME { get; set; }
    }
}
