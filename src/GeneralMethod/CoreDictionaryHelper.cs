/*
 * Reads and maintains three levels of dictionary data through the ExplainType, FieldExplain and
 * FieldEnum business objects, each bound to the caller's Transaction. Explanation types nest by
 * parent ID. Field explanations belong to a type. Enum values belong to a field explanation and
 * can also nest by parent ID. List queries build a WHERE string and map business objects or
 * DataTable rows into the Common models, the Synchro methods insert or update one row, and the
 * delete methods refuse while dependent rows still point at the target. Tree methods load the
 * candidate rows once into a DataTable and recurse over it in memory, selecting children by parent
 * ID.
 */
using AlsaRen.Common.Model;
using AlsaRen.Common.Model.MainProject;
using HZQR.Common;
using SuperMap.RealEstate;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using SuperMap.RealEstate.CoreFrameWork.Enums;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 核心字典信息辅助
    /// </summary>
    public class CoreDictionaryHelper
    {
        #region 类型解释相关操作

        /// <summary>
        /// 根据查询获取类型解释列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ExplainType_ID"></param>
        /// <param name="ExplainType_Name"></param>
        /// <param name="ExplainType_PID"></param>
        /// <returns></returns>
        public static List<ExplainTypeModel> GetExplainTypeList(Transaction transaction, int? ExplainType_ID, string ExplainType_Name, int? ExplainType_PID)
        {
            // Stays null unless the query returns at least one row, so callers must check for null
            // rather than for an empty list.
            List<ExplainTypeModel> explainTypeModels = null;
            // 1=1 lets every optional filter below be appended with a leading AND, whether or not
            // an earlier filter was added.
            string stringWhere = "WHERE 1=1 ";

            if (ExplainType_ID != null)
                stringWhere += " AND EXPLAINTYPE_ID=" + ExplainType_ID;
            // Single quotes are doubled so a name such as a'b stays inside the LIKE literal; the
            // match is a substring match, %name%.
            if (!string.IsNullOrEmpty(ExplainType_Name))
                stringWhere += " AND EXPLAINTYPE_NAME LIKE '%" + ExplainType_Name.Replace("'", "''") + "%' ";
            if (ExplainType_PID != null)
                stringWhere += " AND EXPLAINTYPE_PID=" + ExplainType_PID;

            // FillCollection runs the accumulated WHERE clause against the explanation type table
            // and returns business objects.
            var list = new ExplainType(transaction).FillCollection(stringWhere);

            if (list.Count > 0)
            {
                explainTypeModels = new List<ExplainTypeModel>();
                foreach (var item in list)
                {
                    ExplainTypeModel model = new ExplainTypeModel();
                    // ID, PID and Index are read with .Value, so a row with any of them null
                    // throws InvalidOperationException; Name and Desc are copied as they are.
                    model.ExplainType_ID = item.ExplainType_ID.Value;
                    model.ExplainType_Name = item.ExplainType_Name;
                    model.ExplainType_PID = item.ExplainType_PID.Value;
                    model.ExplainType_Index = item.ExplainType_Index.Value;
                    model.ExplainType_Desc = item.ExplainType_Desc;
                    explainTypeModels.Add(model);
                }
            }
            return explainTypeModels;
        }

        /// <summary>
        /// 新增编辑类型解释
        /// </summary>
        /// <param name="ExplainType_ID"></param>
        /// <param name="ExplainType_Name"></param>
        /// <param name="ExplainType_PID"></param>
        /// <param name="ExplainType_Index"></param>
        /// <param name="ExplainType_Desc"></param>
        /// <returns></returns>
        public static bool SynchroExeplanType(Transaction transaction, int? ExplainType_ID, string ExplainType_Name, int? ExplainType_PID, int? ExplainType_Index, string ExplainType_Desc)
        {
            // The same ExplainType instance is used for the lookup, the update and the insert.
            ExplainType explanType = new ExplainType(transaction);

            // There are three paths. An ID that is found updates that row and returns Update's
            // result. An ID that is not found, or no ID at all, resets the object and inserts, and
            // then returns true without looking at Insert's outcome.
            if (ExplainType_ID != null)
            {
                explanType.ExplainType_ID = ExplainType_ID;
                if (explanType.Select())
                {
                    GetExplanTypeVlue(ExplainType_Name, ExplainType_PID, ExplainType_Index, ExplainType_Desc, explanType);
                    return explanType.Update();
                }
                else
                {
                    // ResetProperty runs before the values are copied in, so the insert starts
                    // from a reset object rather than the one used by the unsuccessful Select.
                    explanType.ResetProperty();
                    GetExplanTypeVlue(ExplainType_Name, ExplainType_PID, ExplainType_Index, ExplainType_Desc, explanType);
                    explanType.Insert();
                    return true;
                }
            }
            else
            {
                explanType.ResetProperty();
                GetExplanTypeVlue(ExplainType_Name, ExplainType_PID, ExplainType_Index, ExplainType_Desc, explanType);
                explanType.Insert();
                return true;
            }
        }

        /// <summary>
        /// Copies the four editable columns onto the business object; the ID is not touched here,
        /// so the caller sets it or leaves it before Update or Insert.
        /// </summary>
        private static void GetExplanTypeVlue(string ExplainType_Name, int? ExplainType_PID, int? ExplainType_Index, string ExplainType_Desc, ExplainType explanType)
        {
            explanType.ExplainType_Name = ExplainType_Name;
            explanType.ExplainType_PID = ExplainType_PID;
            explanType.ExplainType_Index = ExplainType_Index;
            explanType.ExplainType_Desc = ExplainType_Desc;
        }

        /// <summary>
        /// 删除类型解释
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ExplainType_ID"></param>
        /// <returns></returns>
        public static bool DeleteExplainType(Transaction transaction, int? ExplainType_ID)
        {
            ExplainType explanType = new ExplainType(transaction);
            FieldExplain fieldExplain = new FieldExplain(transaction);
            // Deletion is refused with false while any explanation type names this ID as its
            // parent or any field explanation belongs to it, so children must be removed first.
            if (explanType.GetCount(

                "WHERE ExplainType_PID=" + ExplainType_ID) > 0 ||
                fieldExplain.GetCount("WHERE ExplainType_ID=" + ExplainType_ID) > 0)
                return false;
            // Reached only when both counts are zero; Delete's outcome is not checked and true is
            // returned.
            explanType.Delete(ExplainType_ID);
            return true;
        }

        #endregion

        #region 字段解释相关操作

        /// <summary>
        /// 根据查询获取字段解释
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="FieldExplain_ID"></param>
        /// <param name="ExPlainType_ID"></param>
        /// <param name="FieldExplain_Name"></param>
        /// <returns></returns>
        public static List<FieldExplainModel> GetFieldExplainList(Transaction transaction, int? FieldExplain_ID, int? ExPlainType_ID, string FieldExplain_Name)
        {
            // Returns null when the join yields no rows.
            List<FieldExplainModel> fieldExplainModels = null;

            // This is an inner join, so a field explanation whose EXPLAINTYPE_ID has no matching
            // type row is left out. E contributes only the type name, so each row carries a single
            // EXPLAINTYPE_ID column, the one from F.*.
            string sql = string.Format(@" SELECT E.EXPLAINTYPE_NAME,F.* FROM PLATFORM_DICTIONARY.T_EXPLAINTYPE E, 
	            PLATFORM_DICTIONARY.T_FIELDEXPLAIN F WHERE E.EXPLAINTYPE_ID = F.EXPLAINTYPE_ID ");

            if (FieldExplain_ID != null)
                sql += " AND F.FIELDEXPLAIN_ID=" + FieldExplain_ID;
            if (ExPlainType_ID != null)
                sql += " AND F.EXPLAINTYPE_ID=" + ExPlainType_ID;
            if (!string.IsNullOrEmpty(FieldExplain_Name))
                sql += " AND F.FIELDEXPLAIN_NAME LIKE '%" + FieldExplain_Name.Replace("'", "''") + "%'";

            // The SQL is run as written through ExecuteDataTable rather than FillCollection,
            // because the result combines columns of two tables.
            DataTable table = new FieldExplain(transaction).ExecuteDataTable(sql, null);

            if (table.Rows.Count > 0)
            {
                fieldExplainModels = new List<FieldExplainModel>();

                foreach (DataRow row in table.Rows)
                {
                    FieldExplainModel model = new FieldExplainModel();
                    // Columns are read by mixed-case names; DataColumnCollection lookup falls back
                    // to a case-insensitive match when no exact-case column exists.
                    model.FieldExplain_ID = row["FieldExplain_ID"].TryParseToInt();
                    model.ExplainType_ID = row["ExplainType_ID"].TryParseToInt();
                    model.FieldExplain_Name = row["FieldExplain_Name"].ToString();
                    model.FieldExplain_Field = row["FieldExplain_Field"].ToString();
                    model.FieldExplain_Type = row["FieldExplain_Type"].ToString();
                    model.FieldExplain_Index = row["FieldExplain_Index"].TryParseToInt();
                    model.FieldExplain_Desc = row["FieldExplain_Desc"].ToString();
                    model.ExplainType_Name = row["ExplainType_Name"].ToString();
                    fieldExplainModels.Add(model);
                }
                // The table is cleared and disposed once its rows have been copied into models.
                table.Clear();
                table.Dispose();
            }
            return fieldExplainModels;
        }

        /// <summary>
        /// 新增编辑字段解释
        /// </summary>
        /// <param name="FieldExplain_ID"></param>
        /// <param name="ExplainType_ID"></param>
        /// <param name="FieldExplain_Name"></param>
        /// <param name="FieldExplain_Field"></param>
        /// <param name="FieldExplain_Type"></param>
        /// <param name="FieldExplain_Index"></param>
        /// <param name="FieldExplain_Desc"></param>
        /// <returns></returns>
        public static bool SynchroFieldExplain(Transaction transaction, int? FieldExplain_ID, int? ExplainType_ID, string FieldExplain_Name, string FieldExplain_Field, string FieldExplain_Type, int? FieldExplain_Index, string FieldExplain_Desc)
        {
            // Uses the same upsert scheme as SynchroExeplanType. A found ID is updated and
            // Update's result is returned; an unknown or missing ID is inserted and true is
            // returned.
            FieldExplain fieldExplain = new FieldExplain(transaction);
            if (FieldExplain_ID != null)
            {
                fieldExplain.FieldExplain_ID = FieldExplain_ID;
                if (fieldExplain.Select())
                {
                    GetFieldExplaineVlue(ExplainType_ID, FieldExplain_Name, FieldExplain_Field, FieldExplain_Type, FieldExplain_Index, FieldExplain_Desc, fieldExplain);
                    return fieldExplain.Update();
                }
                else
                {
                    fieldExplain.ResetProperty();
                    GetFieldExplaineVlue(ExplainType_ID, FieldExplain_Name, FieldExplain_Field, FieldExplain_Type, FieldExplain_Index, FieldExplain_Desc, fieldExplain);
                    fieldExplain.Insert();
                    return true;
                }
            }
            else
            {
                fieldExplain.ResetProperty();
                GetFieldExplaineVlue(ExplainType_ID, FieldExplain_Name, FieldExplain_Field, FieldExplain_Type, FieldExplain_Index, FieldExplain_Desc, fieldExplain);
                fieldExplain.Insert();
                return true;
            }
        }


        /// <summary>
        /// Sets the parent type and the five descriptive columns; the field explanation's own ID is
        /// left to the caller.
        /// </summary>
        private static void GetFieldExplaineVlue(int? ExplainType_ID, string FieldExplain_Name, string FieldExplain_Field, string FieldExplain_Type, int? FieldExplain_Index, string FieldExplain_Desc, FieldExplain fieldExplain)
        {
            fieldExplain.ExplainType_ID = ExplainType_ID;
            fieldExplain.FieldExplain_Name = FieldExplain_Name;
            fieldExplain.FieldExplain_Field = FieldExplain_Field;
            fieldExplain.FieldExplain_Type = FieldExplain_Type;
            fieldExplain.FieldExplain_Index = FieldExplain_Index;
            fieldExplain.FieldExplain_Desc = FieldExplain_Desc;
        }

        /// <summary>
        /// 删除字段解释
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="FieldExplain_ID"></param>
        /// <returns></returns>
        public static bool DeleteFieldExplain(Transaction transaction, int? FieldExplain_ID)
        {
            // Unlike DeleteExplainType and DeleteFieldEnum, no dependent rows are counted first,
            // and true is returned after Delete.
            new FieldExplain(transaction).Delete(FieldExplain_ID);
            return true;
        }
        #endregion

        #region 字段解释枚举值相关操作

        /// <summary>
        /// 根据查询获取字段解释枚举值
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="FieldEnum_ID"></param>
        /// <param name="FieldExplain_ID"></param>
        /// <param name="FieldexPlain_Field"></param>
        /// <param name="FieldEnum_Value"></param>
        /// <param name="FieldEnum_Name"></param>
        /// <returns></returns>
        public static List<FieldEnumModel> GetFieldEnumList(Transaction transaction, int? FieldEnum_ID, int? FieldExplain_ID, string FieldexPlain_Field = "", string FieldEnum_Value = "", string FieldEnum_Name = "")
        {
            // Null when nothing matches.
            List<FieldEnumModel> fieldEnumModels = null;
            string stringWhere = "WHERE 1=1";

            if (FieldEnum_ID != null)
                stringWhere += " AND FIELDENUM_ID = " + FieldEnum_ID;
            // An explicit FieldExplain_ID wins; the field name is used to find the explanation
            // only when no ID is given.
            if (FieldExplain_ID != null)
                stringWhere += " AND FIELDEXPLAIN_ID = " + FieldExplain_ID;
            else if (!string.IsNullOrWhiteSpace(FieldexPlain_Field))
            {
                // If the lookup by field name returns null, no explanation filter is added, and
                // the remaining filters apply across all field explanations.
                var explain = DictionaryHelper.GetFieldExplain(FieldexPlain_Field, transaction);
                if (explain != null)
                    stringWhere += " AND FIELDEXPLAIN_ID = " + explain.FieldExplain_ID;
            }
            // FieldEnum_Value may be a comma-separated list; BuildValueInList turns it into a
            // quoted IN list.
            if (!string.IsNullOrWhiteSpace(FieldEnum_Value))
                stringWhere += " AND FIELDENUM_VALUE IN (" + BuildValueInList(FieldEnum_Value) + ")";
            if (!string.IsNullOrEmpty(FieldEnum_Name))
                stringWhere += " AND FIELDENUM_NAME LIKE '%" + FieldEnum_Name.Replace("'", "''") + "%'";

            // Ordering by FieldEnum_Index happens in memory after the query, not in the SQL.
            var list = new FieldEnum(transaction).FillCollection(stringWhere).OrderBy(o => o.FieldEnum_Index).ToList();
            if (list.Count > 0)
            {
                fieldEnumModels = new List<FieldEnumModel>();
                foreach (var item in list)
                {
                    // FieldEnum_Index is read with .Value and throws on null; the status enum is
                    // cast to int?, so a null status stays null.
                    FieldEnumModel model = new FieldEnumModel()
                    {
                        FieldEnum_ID = item.FieldEnum_ID,
                        FieldExplain_ID = item.FieldExplain_ID,
                        FieldEnum_Name = item.FieldEnum_Name,
                        FieldEnum_Value = item.FieldEnum_Value,
                        FieldEnum_Key = item.FieldEnum_Key,
                        FieldEnum_Index = item.FieldEnum_Index.Value,
                        FieldEnum_Status = (int?)item.FieldEnum_Status,
                        FieldEnum_PID = item.FieldEnum_PID,
                        FieldEnum_Desc = item.FieldEnum_Desc
                    };

                    fieldEnumModels.Add(model);
                }
            }
            return fieldEnumModels;
        }

        /// <summary>
        /// Turns a comma-separated string into the body of a SQL IN list. For example, the input a,
        /// 'b',c splits into a, space-'b', c. Trim and then Trim of single quotes give a, b, c.
        /// Doubling any remaining quotes and wrapping each item yields 'a','b','c'.
        /// </summary>
        private static string BuildValueInList(string values)
        {
            // An empty item keeps its place: a,,b becomes 'a','','b'.
            return string.Join(",", values.Split(',').Select(v => "'" + v.Trim().Trim('\'').Replace("'", "''") + "'"));
        }

        /// <summary>
        /// 新增编辑字段解释枚举值
        /// </summary>
        /// <param name="FieldEnum_ID"></param>
        /// <param name="FieldExplain_ID"></param>
        /// <param name="FieldEnum_Name"></param>
        /// <param name="FieldEnum_Value"></param>
        /// <param name="FieldEnum_Key"></param>
        /// <param name="FieldEnum_Index"></param>
        /// <param name="FieldEnum_Status"></param>
        /// <param name="FieldEnum_PID"></param>
        /// <param name="FieldEnum_Desc"></param>
        /// <returns></returns>
        public static bool SynchroFieldEnum(Transaction transaction, int? FieldEnum_ID, int? FieldExplain_ID, string FieldEnum_Name, string FieldEnum_Value, string FieldEnum_Key, int? FieldEnum_Index, int? FieldEnum_Status, int? FieldEnum_PID, string FieldEnum_Desc)
        {
            // Created here and passed by ref into VerifyFieldEnum, which leaves the result of its
            // duplicate search on this same instance.
            FieldEnum fieldEnum = new FieldEnum(transaction);

            //避免重复录入一样的数据
            if (!VerifyFieldEnum(transaction, FieldEnum_ID, FieldExplain_ID, FieldEnum_Value, ref fieldEnum))
                return false;

            // After verification, a loaded PropertyObject with an ID means the search found the
            // row whose ID equals the one passed in, and that row is updated. When nothing
            // matched, for example because an edit changes FieldEnum_Value, control falls through
            // to the insert below.
            if (fieldEnum.PropertyObject != null)
            {
                if (fieldEnum.FieldEnum_ID != null)
                {
                    GetFieldEnumValue(FieldExplain_ID, FieldEnum_Name, FieldEnum_Value, FieldEnum_Key, FieldEnum_Index, FieldEnum_Status, FieldEnum_PID, FieldEnum_Desc, fieldEnum);
                    return fieldEnum.Update();
                }
            }

            // On the insert path the object is reset, the values are copied and the row is
            // inserted; true is returned without checking Insert.
            fieldEnum.ResetProperty();
            GetFieldEnumValue(FieldExplain_ID, FieldEnum_Name, FieldEnum_Value, FieldEnum_Key, FieldEnum_Index, FieldEnum_Status, FieldEnum_PID, FieldEnum_Desc, fieldEnum);
            fieldEnum.Insert();
            return true;
        }

        /// <summary>
        /// 验证新增字段值是否存在
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="FieldEnum_ID"></param>
        /// <param name="FieldExplain_ID"></param>
        /// <param name="FieldEnum_Value"></param>
        /// <param name="fieldEnum"></param>
        /// <returns></returns>
        private static bool VerifyFieldEnum(Transaction transaction, int? FieldEnum_ID, int? FieldExplain_ID, string FieldEnum_Value, ref FieldEnum fieldEnum)
        {
            // Searches for an existing enum with the same explanation ID and value. Returns true
            // when none exists or when the match is the record with the passed FieldEnum_ID, that
            // is, a record being saved over itself. Returns false when another record already
            // holds that value.
            fieldEnum.ResetProperty();
            fieldEnum.AddSearchParameter("FieldExplain_ID", FieldExplain_ID);
            fieldEnum.AddSearchParameter("FieldEnum_Value", FieldEnum_Value);
            fieldEnum.Search();

            // For example, saving ID 12 with value 3 finds the row with ID 12 and passes; a new
            // entry with a null ID and value 3 finds ID 12 and fails.
            if (fieldEnum.PropertyObject != null)
            {
                if(fieldEnum.FieldEnum_ID == FieldEnum_ID)
                    return true;
            }
            if (fieldEnum.PropertyObject == null)
                return true;
            return false;
        }

        /// <summary>
        /// Copies all editable columns; the int status is cast to the FieldEnumStatus enum, and
        /// null stays null.
        /// </summary>
        private static void GetFieldEnumValue(int? FieldExplain_ID, string FieldEnum_Name, string FieldEnum_Value, string FieldEnum_Key, int? FieldEnum_Index, int? FieldEnum_Status, int? FieldEnum_PID, string FieldEnum_Desc, FieldEnum fieldEnum)
        {
            fieldEnum.FieldExplain_ID = FieldExplain_ID;
            fieldEnum.FieldEnum_Name = FieldEnum_Name;
            fieldEnum.FieldEnum_Value = FieldEnum_Value;
            fieldEnum.FieldEnum_Key = FieldEnum_Key;
            fieldEnum.FieldEnum_Index = FieldEnum_Index;
            fieldEnum.FieldEnum_Status = (FieldEnumStatus?)FieldEnum_Status;
            fieldEnum.FieldEnum_PID = FieldEnum_PID;
            fieldEnum.FieldEnum_Desc = FieldEnum_Desc;
        }

        /// <summary>
        /// 删除字段解释枚举值
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="FieldEnum_ID"></param>
        /// <returns></returns>
        public static bool DeleteFieldEnum(Transaction transaction, int? FieldEnum_ID)
        {
            FieldEnum fieldEnum = new FieldEnum(transaction);
            // Refused with false while any enum names this one as its parent; the field
            // explanation the enum belongs to is not consulted.
            if (fieldEnum.GetCount(" WHERE FIELDENUM_PID=" + FieldEnum_ID) > 0)
                return false;
            // Reached only when there are no child enums; true is returned without checking
            // Delete.
            fieldEnum.Delete(FieldEnum_ID);
            return true;
        }

        #endregion

        #region 新增
        /// <summary>
        /// 获取类型解释的树形结构
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ExplainType_PID"></param>
        /// <returns></returns>
        public static List<NestingModel<ExplainTypeModel>> GetNestingExplainTypeList(Transaction transaction, int? ExplainType_PID)
        {
            // Returned empty, not null, when no row has the requested parent.
            List<NestingModel<ExplainTypeModel>> nestingModelList = new List<NestingModel<ExplainTypeModel>>();
            // Every explanation type is loaded in one query, and the tree is built from that table
            // in memory.
            string sql = string.Format(@"SELECT EXPLAINTYPE_ID,EXPLAINTYPE_NAME,EXPLAINTYPE_PID,EXPLAINTYPE_INDEX,EXPLAINTYPE_DESC 
                                        FROM PLATFORM_DICTIONARY.T_EXPLAINTYPE  ORDER BY EXPLAINTYPE_INDEX ASC");
            DataTable dt = new ExplainType(transaction).ExecuteDataTable(sql, null);

            // Top-level nodes are the rows whose EXPLAINTYPE_PID equals the argument; each one
            // gets a children list, which is empty when it has no children.
            foreach (DataRow pDr in dt.Select("EXPLAINTYPE_PID=" + ExplainType_PID))
            {
                NestingModel<ExplainTypeModel> model = new NestingModel<ExplainTypeModel>();
                ExplainTypeModel searchResultModel = new ExplainTypeModel();
                searchResultModel.ExplainType_ID = pDr["EXPLAINTYPE_ID"].TryParseToInt();
                searchResultModel.ExplainType_Name = pDr["EXPLAINTYPE_NAME"].ToString();
                searchResultModel.ExplainType_PID = pDr["EXPLAINTYPE_PID"].TryParseToInt();
                searchResultModel.ExplainType_Index = pDr["EXPLAINTYPE_INDEX"].TryParseToInt();
                searchResultModel.ExplainType_Desc = pDr["EXPLAINTYPE_DESC"].ToString();
                model.node = searchResultModel;

                List<NestingModel<ExplainTypeModel>> childNestingModelList = new List<NestingModel<ExplainTypeModel>>();
                // The recursion takes the new node's ID as the parent to look for.
                BindData(searchResultModel.ExplainType_ID, childNestingModelList, dt);
                model.children = childNestingModelList;
                nestingModelList.Add(model);
            }
            dt.Clear();
            dt.Dispose();
            return nestingModelList;
        }
        /// <summary>
        /// Appends one node per row whose EXPLAINTYPE_PID equals the given ID and recurses with
        /// each row's ID. Depth follows the parent chain, so the parent links must be free of
        /// cycles for the recursion to end.
        /// </summary>
        public static void BindData(int? ExplainType_PID, List<NestingModel<ExplainTypeModel>> nestingModelList, DataTable dataTable)
        {
            foreach (DataRow cDr in dataTable.Select("EXPLAINTYPE_PID=" + ExplainType_PID))
            {
                NestingModel<ExplainTypeModel> model = new NestingModel<ExplainTypeModel>();
                ExplainTypeModel searchResultModel = new ExplainTypeModel();
                searchResultModel.ExplainType_ID = cDr["EXPLAINTYPE_ID"].TryParseToInt();
                searchResultModel.ExplainType_Name = cDr["EXPLAINTYPE_NAME"].ToString();
                searchResultModel.ExplainType_PID = cDr["EXPLAINTYPE_PID"].TryParseToInt();
                searchResultModel.ExplainType_Index = cDr["EXPLAINTYPE_INDEX"].TryParseToInt();
                searchResultModel.ExplainType_Desc = cDr["EXPLAINTYPE_DESC"].ToString();
                model.node = searchResultModel;

                if (dataTable.Select("EXPLAINTYPE_PID=" + searchResultModel.ExplainType_PID).Length >= 0)
                {
                    List<NestingModel<ExplainTypeModel>> childNestingModelList = new List<NestingModel<ExplainTypeModel>>();
                    BindData(searchResultModel.ExplainType_ID, childNestingModelList, dataTable);
                    model.children = childNestingModelList;
                    nestingModelList.Add(model);
                }
            }
        }

        /// <summary>
        /// Loads every enum of one field explanation and nests them from the given parent ID down.
        /// </summary>
        public static List<NestingModel<FieldEnumModel>> GetNestingFieldEnumList(Transaction transaction, int? FieldExplain_ID, int? FieldEnum_PID)
        {
            List<NestingModel<FieldEnumModel>> nestingModelList = new List<NestingModel<FieldEnumModel>>();
            // Only the explanation filter goes to the database; parent selection and ordering
            // happen on the DataTable.
            string sql = string.Format("WHERE FIELDEXPLAIN_ID = {0}", FieldExplain_ID);
            DataTable dt = new FieldEnum(transaction).FillDataTable(sql, null);
            // Siblings are sorted by FIELDENUM_INDEX and then FIELDENUM_VALUE, each compared by
            // its column type in the table.
            foreach (DataRow pDr in dt.Select("FIELDENUM_PID=" + FieldEnum_PID, "FIELDENUM_INDEX,FIELDENUM_VALUE"))
            {
                NestingModel<FieldEnumModel> model = new NestingModel<FieldEnumModel>();
                FieldEnumModel searchResultModel = new FieldEnumModel();
                searchResultModel.FieldEnum_ID = pDr["FIELDENUM_ID"].TryParseToInt();
                searchResultModel.FieldExplain_ID = pDr["FIELDEXPLAIN_ID"].TryParseToInt();
                searchResultModel.FieldEnum_Name = pDr["FIELDENUM_NAME"].ToString();
                searchResultModel.FieldEnum_Value = pDr["FIELDENUM_VALUE"].ToString();
                searchResultModel.FieldEnum_Key = pDr["FIELDENUM_KEY"].ToString();
                searchResultModel.FieldEnum_Index = pDr["FIELDENUM_INDEX"].TryParseToInt();
                searchResultModel.FieldEnum_Status = pDr["FIELDENUM_STATUS"].TryParseToInt();
                searchResultModel.FieldEnum_PID = pDr["FIELDENUM_PID"].TryParseToInt();
                searchResultModel.FieldEnum_Desc = pDr["FIELDENUM_DESC"].ToString();
                model.node = searchResultModel;

                List<NestingModel<FieldEnumModel>> childNestingModelList = new List<NestingModel<FieldEnumModel>>();
                BindfieldEnumMData(searchResultModel.FieldEnum_ID, childNestingModelList, dt);
                model.children = childNestingModelList;
                nestingModelList.Add(model);
            }
            dt.Clear();
            dt.Dispose();
            return nestingModelList;
        }
        /// <summary>
        /// Follows the same recursion as BindData, but over enum rows: it takes the children of the
        /// given parent in index-then-value order and builds each one's child list from its
        /// FIELDENUM_ID.
        /// </summary>
        public static void BindfieldEnumMData(int? FieldEnum_PID, List<NestingModel<FieldEnumModel>> nestingModelList, DataTable dataTable)
        {
            foreach (DataRow cdr in dataTable.Select("FIELDENUM_PID = " + FieldEnum_PID, "FIELDENUM_INDEX,FIELDENUM_VALUE"))
            {
                NestingModel<FieldEnumModel> model = new NestingModel<FieldEnumModel>();
                FieldEnumModel searchResultModel = new FieldEnumModel();
                searchResultModel.FieldEnum_ID = cdr["FIELDENUM_ID"].TryParseToInt();
                searchResultModel.FieldExplain_ID = cdr["FIELDEXPLAIN_ID"].TryParseToInt();
                searchResultModel.FieldEnum_Name = cdr["FIELDENUM_NAME"].ToString();
                searchResultModel.FieldEnum_Value = cdr["FIELDENUM_VALUE"].ToString();
                searchResultModel.FieldEnum_Key = cdr["FIELDENUM_KEY"].ToString();
                searchResultModel.FieldEnum_Index = cdr["FIELDENUM_INDEX"].TryParseToInt();
                searchResultModel.FieldEnum_Status = cdr["FIELDENUM_STATUS"].TryParseToInt();
                searchResultModel.FieldEnum_PID = cdr["FIELDENUM_PID"].TryParseToInt();
                searchResultModel.FieldEnum_Desc = cdr["FIELDENUM_DESC"].ToString();
                model.node = searchResultModel;
                if (dataTable.Select("FIELDENUM_PID=" + searchResultModel.FieldEnum_PID).Length >= 0)
                {
                    List<NestingModel<FieldEnumModel>> childNestingModelList = new List<NestingModel<FieldEnumModel>>();
                    BindfieldEnumMData(searchResultModel.FieldEnum_ID, childNestingModelList, dataTable);
                    model.children = childNestingModelList;
                    nestingModelList.Add(model);
                }
            }
        }



        /// <summary>
        /// 只针对类型解释
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ExplainType_ID"></param>
        /// <returns></returns>
        public static ExplainTypeModel GetExplainType(Transaction transaction, int? ExplainType_ID)
        {
            // Null when no row matches. With a null ID every type is read, and when several rows
            // come back the model built from the last one is returned.
            ExplainTypeModel explainTypeModel = null;
            string stringWhere = " WHERE 1=1 ";

            if (ExplainType_ID != null)
                stringWhere += " AND EXPLAINTYPE_ID=" + ExplainType_ID;

            var list = new ExplainType(transaction).FillCollection(stringWhere);

            if (list.Count > 0)
            {
                // Each pass replaces the model, so only the last row read is kept.
                foreach (var item in list)
                {
                    explainTypeModel = new ExplainTypeModel();
                    explainTypeModel.ExplainType_ID = item.ExplainType_ID.Value;
                    explainTypeModel.ExplainType_Name = item.ExplainType_Name;
                    explainTypeModel.ExplainType_PID = item.ExplainType_PID.Value;
                    explainTypeModel.ExplainType_Index = item.ExplainType_Index.Value;
                    explainTypeModel.ExplainType_Desc = item.ExplainType_Desc;
                }
            }
            return explainTypeModel;
        }

        /// <summary>
        /// 只针对类型解释
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ExplainType_ID"></param>
        /// <returns></returns>
        public static FieldExplainModel GetFieldExplain(Transaction transaction, int? ExplainType_ID)
        {
            // Takes an explanation type ID and returns at most one field explanation of that type:
            // the last one read, or null when there is none. A null ID reads all field
            // explanations.
            FieldExplainModel searchModel = null;
            string stringWhere = " WHERE 1=1 ";

            if (ExplainType_ID != null)
                stringWhere += " AND EXPLAINTYPE_ID=" + ExplainType_ID;

            var list = new FieldExplain(transaction).FillCollection(stringWhere);

            if (list.Count > 0)
            {
                foreach (var item in list)
                {
                    searchModel = new FieldExplainModel();
                    searchModel.FieldExplain_ID = item.FieldExplain_ID.Value;
                    searchModel.ExplainType_ID = item.ExplainType_ID.Value;
                    searchModel.FieldExplain_Name = item.FieldExplain_Name;
                    searchModel.FieldExplain_Field = item.FieldExplain_Field;
                    searchModel.FieldExplain_Type = item.FieldExplain_Type;
                    searchModel.FieldExplain_Index = item.FieldExplain_Index.Value;
                    searchModel.FieldExplain_Desc = item.FieldExplain_Desc;
                }
            }
            return searchModel;
        }

        /// <summary>
        /// Reads one enum by ID into a model, or returns null when none matches.
        /// </summary>
        public static FieldEnumModel GetFieldEnum(Transaction transaction, int? FieldEnum_ID)
        {
            FieldEnumModel searchModel = null;
            string stringWhere = " WHERE 1=1 ";

            // stringWhere ends with a space, so appending AND without one still gives WHERE 1=1
            // AND FIELDENUM_ID=5.
            if (FieldEnum_ID != null)
                stringWhere += "AND FIELDENUM_ID=" + FieldEnum_ID;

            // Every nullable column read with .Value (ID, explanation ID, index, status and parent
            // ID) must be non-null, or InvalidOperationException is thrown.
            foreach (var item in new FieldEnum(transaction).FillCollection(stringWhere))
            {
                searchModel = new FieldEnumModel();
                searchModel.FieldEnum_ID = item.FieldEnum_ID.Value;
                searchModel.FieldExplain_ID = item.FieldExplain_ID.Value;
                searchModel.FieldEnum_Name = item.FieldEnum_Name;
                searchModel.FieldEnum_Value = item.FieldEnum_Value;
                searchModel.FieldEnum_Key = item.FieldEnum_Key;
                searchModel.FieldEnum_Index = item.FieldEnum_Index.Value;
                // The status enum is stored in the model as its int value.
                searchModel.FieldEnum_Status = (int)item.FieldEnum_Status.Value;
                searchModel.FieldEnum_PID = item.FieldEnum_PID.Value;
                searchModel.FieldEnum_Desc = item.FieldEnum_Desc;
            }
            return searchModel;
        }

        /// <summary>
        /// 通过explain field来获取枚举
        /// </summary>
        /// <param name="FieldExplainField">查询字段</param>
        /// <param name="FieldEnumStatus">状态（0-停用，1-启用）</param>
        /// <param name="FieldEnumValue">枚举值</param>
        /// <returns></returns>
        public static List<CommonModel> GetFieldEnumByField(Transaction transaction, string FieldExplainField, string FieldEnumStatus = "", string FieldEnumValue = "", int? ProvinceCode = 340000)
        {
            // An empty list is returned, never null, when no enum matches.
            List<CommonModel> ohterLabelValue = new List<CommonModel>();
            // The explanation is looked up by its field name and its ID is used directly, so the
            // field name must resolve to an explanation.
            var explain = DictionaryHelper.GetFieldExplain(FieldExplainField, transaction);
            string sql = "WHERE FIELDEXPLAIN_ID = " + explain.FieldExplain_ID;
            // Status is a comma list of numbers. The regex strips everything except digits,
            // commas, minus signs and whitespace, so 0,1 stays as it is and 1;x becomes 1.
            if (!string.IsNullOrWhiteSpace(FieldEnumStatus))
                sql += " AND FIELDENUM_STATUS IN (" + Regex.Replace(FieldEnumStatus, @"[^\d,\-\s]", "") + ")";
            // Values are quoted by doubling single quotes and turning each comma into ','; A,B
            // gives IN ('A','B'). Spaces are not trimmed, so A, B gives 'A' and ' B'.
            if (!string.IsNullOrWhiteSpace(FieldEnumValue))
                sql += " AND FIELDENUM_VALUE IN ('" + FieldEnumValue.Replace("'", "''").Replace(",", "','") + "')";

            // The else binds to the inner if, so both filters apply only to COMPACT_CHARACTER.
            // Province 420000 or 451200 keeps one-character values; any other code keeps values
            // that begin with its first two digits, so 340000 gives LIKE '34%'.
            if (FieldExplainField == "COMPACT_CHARACTER")
                if (ProvinceCode != null && (ProvinceCode == 420000 || ProvinceCode == 451200))
                    sql += " AND LENGTH(FIELDENUM_VALUE) = 1";
                else
                    sql += " AND FIELDENUM_VALUE LIKE '" + ProvinceCode.ToString().Substring(0, 2) + "%'";

            // Sorting is done on the DataTable by index, then value, then ID; the empty filter
            // keeps every row.
            var fieldEnumRow = new FieldEnum(transaction).FillDataTable(sql, null).Select("", "FIELDENUM_INDEX,FIELDENUM_VALUE,FIELDENUM_ID");
            foreach (var row in fieldEnumRow)
            {
                var temp = new CommonModel()
                {
                    label = row["FIELDENUM_NAME"].ToString(),
                    value = row["FIELDENUM_VALUE"].ToString()
                };
                ohterLabelValue.Add(temp);
            }

            return ohterLabelValue;
        }
        /// <summary>
        /// Builds a label/value tree of one field explanation's enums. FieldEnumPID -1 returns the
        /// nodes whose parent is -1, while any other ID returns that single enum as the root.
        /// DataType 0 uses FIELDENUM_VALUE for value and key; other DataType values use
        /// FIELDENUM_ID. ShowStatus keeps only rows with status above 0, ShowChild expands
        /// descendants, and SearchKey drops nodes without a child list whose text lacks it.
        /// </summary>
        public static List<NestingModel<LabelValueModel>> GetNestingFieldEnumTree(Transaction transaction, string FieldExplainField, int? FieldEnumPID, int DataType, bool ShowStatus, bool ShowChild, string SearchKey = "")
        {
            List<NestingModel<LabelValueModel>> nestingModelList = new List<NestingModel<LabelValueModel>>();
            var explain = DictionaryHelper.GetFieldExplain(FieldExplainField, transaction);
            string sql = "WHERE FIELDEXPLAIN_ID = " + explain.FieldExplain_ID;
            // The status filter applies to the table that children come from; the root loaded by
            // ID below is read through Select and is not filtered by status.
            if (ShowStatus)
                sql += " AND FIELDENUM_STATUS > 0";
            DataTable dt = new FieldEnum(transaction).FillDataTable(sql, null);

            // With -1, the rows whose FIELDENUM_PID is -1 become the returned nodes.
            if (FieldEnumPID == (-1))
                BindChildFieldEnum(nestingModelList, -1, dt, DataType, ShowChild, SearchKey);
            else
            {
                // A separate FieldEnum loads the requested parent by its ID; if it is not found,
                // the list stays empty.
                FieldEnum fieldEnum = new FieldEnum(transaction);
                fieldEnum.FieldEnum_ID = FieldEnumPID;
                if (fieldEnum.Select())
                {
                    NestingModel<LabelValueModel> model = new NestingModel<LabelValueModel>();
                    // With DataType 0 the value is FIELDENUM_VALUE converted through
                    // TryParseToDecimal; otherwise it is the enum ID as a decimal.
                    LabelValueModel searchResultModel = new LabelValueModel()
                    {
                        label = fieldEnum.FieldEnum_Name,
                        index = fieldEnum.FieldEnum_Index,
                        value = DataType == 0 ? fieldEnum.FieldEnum_Value.TryParseToDecimal(0) : fieldEnum.FieldEnum_ID == null ? (decimal?)null : (decimal)fieldEnum.FieldEnum_ID.Value
                    };
                    // Type 2 marks a node shown without children, and type 1 marks one that has
                    // children in the table and will be expanded. With ShowChild false the root is
                    // type 2 even when it has children.
                    if (!ShowChild || dt.Select("FIELDENUM_PID = " + fieldEnum.KeyID).Length == 0)
                        searchResultModel.type = 2;
                    else
                        searchResultModel.type = 1;
                    // The key is the type, a dash, then the value or ID, so a DataType 0 leaf with
                    // value 5 gets 2-5.
                    searchResultModel.key = searchResultModel.type + "-" + (DataType == 0 ? fieldEnum.FieldEnum_Value : fieldEnum.KeyID);
                    model.node = searchResultModel;
                    // Children are built only for an expanded root; otherwise children stays null,
                    // which the search check below relies on.
                    if (ShowChild && searchResultModel.type == 1)
                    {
                        List<NestingModel<LabelValueModel>> childNestingModelList = new List<NestingModel<LabelValueModel>>();
                        BindChildFieldEnum(childNestingModelList, fieldEnum.FieldEnum_ID.Value, dt, DataType, ShowChild, SearchKey);
                        model.children = childNestingModelList;
                    }
                    // The node is dropped only when it has no child list, a SearchKey is given,
                    // and neither the label nor the value text contains it. An expanded node is
                    // kept even if its list ends up empty after filtering.
                    if (model.children == null && !string.IsNullOrWhiteSpace(SearchKey) && !searchResultModel.label.Contains(SearchKey) && !searchResultModel.value.ToString().Contains(SearchKey))
                    { }
                    else
                        nestingModelList.Add(model);
                }
            }
            dt.Clear();
            dt.Dispose();
            return nestingModelList;
        }
        /// <summary>
        /// Appends one node per row of dtFieldEnum whose FIELDENUM_PID equals FieldEnumPId, in
        /// index-then-value order, and recurses into rows that have children when ShowChild is set.
        /// </summary>
        public static void BindChildFieldEnum(List<NestingModel<LabelValueModel>> nestingModelList, int FieldEnumPId, DataTable dtFieldEnum, int DataType, bool ShowChild, string SearchKey)
        {
            foreach (DataRow cDr in dtFieldEnum.Select("FIELDENUM_PID = " + FieldEnumPId, "FIELDENUM_INDEX,FIELDENUM_VALUE"))
            {
                NestingModel<LabelValueModel> model = new NestingModel<LabelValueModel>();
                LabelValueModel searchResultModel = new LabelValueModel()
                {
                    label = cDr["FIELDENUM_NAME"].ToString(),
                    index = cDr["FIELDENUM_INDEX"].TryParseToInt()
                };
                // The value comes from FIELDENUM_VALUE for DataType 0 and from FIELDENUM_ID
                // otherwise, both through TryParseToDecimal.
                if (DataType == 0)
                    searchResultModel.value = cDr["FIELDENUM_VALUE"].TryParseToDecimal(0);
                else
                    searchResultModel.value = cDr["FIELDENUM_ID"].TryParseToDecimal(0);
                // Here the type depends only on whether the table has child rows, not on
                // ShowChild, so with ShowChild false a parent still gets type 1 but no child list.
                if (dtFieldEnum.Select("FIELDENUM_PID = " + cDr["FIELDENUM_ID"]).Length == 0)
                    searchResultModel.type = 2;
                else
                    searchResultModel.type = 1;
                // The key has the same form as at the root: type, dash, then the raw value or ID
                // text, for example 1-12 for a parent with ID 12 when DataType is not 0.
                searchResultModel.key = searchResultModel.type + "-" + (DataType == 0 ? cDr["FIELDENUM_VALUE"].ToString() : cDr["FIELDENUM_ID"].ToString());
                model.node = searchResultModel;

                // The child ID is passed to the recursion as the next parent, and the same table,
                // DataType, ShowChild and SearchKey are carried down.
                if (ShowChild && searchResultModel.type == 1)
                {
                    List<NestingModel<LabelValueModel>> childNestingModelList = new List<NestingModel<LabelValueModel>>();
                    BindChildFieldEnum(childNestingModelList, cDr["FIELDENUM_ID"].TryParseToInt(), dtFieldEnum, DataType, ShowChild, SearchKey);
                    model.children = childNestingModelList;
                }
                // Uses the same search rule as at the root: a node without a child list whose
                // label and value text both lack SearchKey is skipped. For example, SearchKey ab
                // keeps a leaf labelled abc and skips one labelled xyz with value 7.
                if (model.children == null && !string.IsNullOrWhiteSpace(SearchKey) && !searchResultModel.label.Contains(SearchKey) && !searchResultModel.value.ToString().Contains(SearchKey))
                { }
                else
                    nestingModelList.Add(model);
            }
        }
        #endregion
    }
}
