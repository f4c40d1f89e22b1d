/*
 * Creates one empty copy of an Oracle template table for each partition code, giving each copy a
 * non-unique index on the given columns and re-adding the template's primary-key and unique
 * constraints under suffixed names. CreateTable checks its inputs and reads the template's
 * constraints from the data dictionary. It then collects all of the DDL into one list and passes
 * it to ExecuteSqlTran in a single call. IsSafeIdentifier checks every name that is concatenated
 * into the SQL text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace AlsaRen.Common
{
    public class CreateTableHelper
    {
        /// <summary>
        /// 创建表（分区表）
        /// </summary>
        /// <param name="ownerName">数据库所有者</param>
        /// <param name="tableName">模板表名称</param>
        /// <param name="indexNamePrefix">索引名前缀</param>
        /// <param name="serverPartCodeList">分区列表（区服标识）</param>
        /// <param name="tableIndexColumnList">索引列名集合</param>
        /// <returns></returns>
        public static bool CreateTable(OracleHelper oracleHelper, string ownerName, string tableName, string indexNamePrefix, List<string> serverPartCodeList, List<string> tableIndexColumnList)
        {
            // Returns false before any query runs if the helper is missing, if the owner, table or
            // prefix is blank, or if either list is empty.
            if (oracleHelper == null || string.IsNullOrWhiteSpace(ownerName) || string.IsNullOrWhiteSpace(tableName) || string.IsNullOrWhiteSpace(indexNamePrefix) || serverPartCodeList.Count == 0 || tableIndexColumnList.Count == 0)
            {
                return false;
            }
            // Each name, including every partition code and index column, must match the
            // IsSafeIdentifier pattern; one value such as "A-B" or "X Y" rejects the whole call.
            if (!IsSafeIdentifier(ownerName) || !IsSafeIdentifier(tableName) || !IsSafeIdentifier(indexNamePrefix) || !serverPartCodeList.All(IsSafeIdentifier) || !tableIndexColumnList.All(IsSafeIdentifier))
            {
                return false;
            }
            //获取表的约束条件
            System.Data.DataTable tableConstraint = oracleHelper.ExcuteSqlGetDataSet(@"SELECT A.OWNER,A.TABLE_NAME,A.CONSTRAINT_NAME,
	                CASE A.CONSTRAINT_TYPE WHEN 'P' THEN ' PRIMARY KEY (' ELSE ' UNIQUE (' END || 
                    WM_CONCAT(B.COLUMN_NAME) || ') USING INDEX' AS COLUMN_NAME
                FROM SYS.ALL_CONSTRAINTS A,SYS.ALL_CONS_COLUMNS B
                WHERE A.OWNER = B.OWNER AND A.TABLE_NAME = B.TABLE_NAME AND 
                    A.CONSTRAINT_NAME = B.CONSTRAINT_NAME AND A.OWNER = '" + ownerName + @"' AND 
	                A.TABLE_NAME = '" + tableName + @"' AND A.CONSTRAINT_TYPE IN ('P','U')
                GROUP BY A.OWNER,A.TABLE_NAME,A.CONSTRAINT_NAME,A.CONSTRAINT_TYPE", "Template").Tables[0];

            // Statements are added partition by partition: create the table, then its index, then
            // one ALTER per template constraint. For example, 2 codes and 1 constraint give 6
            // statements.
            List<string> createTableSingleSql = new List<string>();
            //为每个分区创建表
            foreach (string partitionKey in serverPartCodeList)
            {
                //创建表
                createTableSingleSql.Add(@"CREATE TABLE " + ownerName + "." + tableName + "_" + partitionKey + @" AS 
                    SELECT * FROM " + ownerName + "." + tableName + @" WHERE 1 = 2 ");

                //创建索引
                createTableSingleSql.Add(@"CREATE INDEX " + ownerName + ".INDEX_" + indexNamePrefix + "_" + partitionKey + @" 
                    ON " + ownerName + "." + tableName + "_" + partitionKey + @" ( " + string.Join(",", tableIndexColumnList.ToArray()) + @" )");

                //创建表的约束条件
                foreach (System.Data.DataRow item in tableConstraint.Rows)
                {
                    // Adding the partition code to the constraint name keeps it distinct from the
                    // template's name. COLUMN_NAME already holds text such as "PRIMARY KEY (A,B)
                    // USING INDEX" built by the query.
                    createTableSingleSql.Add(@"ALTER TABLE " + ownerName + "." + tableName + "_" + partitionKey + @"  
                        ADD CONSTRAINT " + item["CONSTRAINT_NAME"].ToString() + "_" + partitionKey + @" 
                        " + item["COLUMN_NAME"].ToString() + " ");
                }
            }
            //执行
            if (createTableSingleSql.Count > 0)
            {
                // The list is never empty here, because both input lists passed the non-empty
                // check.
                oracleHelper.ExecuteSqlTran(createTableSingleSql);
            }
            // The result of ExecuteSqlTran is not read, so true reflects only the input checks.
            return true;
        }

        /// <summary>
        /// 校验标识符（仅允许字母、数字、_、$、#）
        /// </summary>
        private static bool IsSafeIdentifier(string value)
        {
            // Null returns false, and the + quantifier also rejects an empty string.
            return value != null && Regex.IsMatch(value, @"^[A-Za-z0-9_$#]+$");
        }

    }
}
