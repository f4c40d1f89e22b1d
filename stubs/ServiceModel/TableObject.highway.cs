// Stand-in for the data-access framework's model interfaces: IBusinessModel, which every table object
// is, and BusinessModelLogging<TModel, TClient, TSchema>, the view of a table class that the files
// cast to before calling its data methods. Both are met by the members of TableObject.
using System.Data;

namespace SuperMap.RealEstate.ServiceModel
{
    public interface IBusinessModel { }

    public interface BusinessModelLogging<TModel, TClient, TSchema> : IBusinessModel
    {
        Transaction Transaction { get; set; }
        bool Select();
        bool Search();
        bool Insert();
        bool Update();
        bool Delete();
        void ResetProperty();
        void AddSearchParameter(string columnName, object value);
        void CopyFrom(IBusinessModel source, bool copyKey = false);
        DataTable ExecuteDataTable(string sql, object parameters = null, int pageIndex = 0, int pageSize = 0);
        int ExecuteNonQuery(string sql, object parameters = null);
        DataTable FillDataTable(string whereClause, object parameters = null, int pageIndex = 0, int pageSize = 0);
        int GetCount(string whereClause = "", object parameters = null);
    }

    public abstract partial class TableObject : IBusinessModel
    {
        public void CopyFrom(IBusinessModel source, bool copyKey = false)
        {
            CopyFrom(source as TableObject, copyKey);
        }
    }
}
