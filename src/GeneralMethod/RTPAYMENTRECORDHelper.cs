/*
 * Reads and writes RTPAYMENTRECORD entries, each of which ties a SEPARATE_AMOUNT to two
 * T_PAYMENTCONFIRM rows: one named by PAYMENTCONFIRM_ID and one named by SEPARATE_ID. The list
 * query joins both confirm rows and applies SQL conditions built from the search model. It then
 * filters, sorts and pages in memory, and adds server-part and project names from a second lookup.
 * Single records go through the storage entity's Select, Update and Insert, with
 * SynchroModelToObject copying model fields and storing OPERATE_DATE as a yyyyMMdd integer.
 * Deletion marks the record invalid, then recomputes the paid and balance totals on both linked
 * confirm rows.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
	public class RTPAYMENTRECORDHelper
	{



		/// <summary>
		/// Builds a WHERE suffix in three parts: generic conditions on alias A from the search
		/// parameters, a merchant condition on B, and a project IN list on C. Each part is prefixed
		/// with AND because the base query already ends in join conditions.
		/// </summary>
		public static List<RTPAYMENTRECORDModel> GetRTPAYMENTRECORDList(Transaction transaction, ref int TotalCount, SearchModel<RTPAYMENTRECORDModel> searchModel)
		{
			List<RTPAYMENTRECORDModel> rtpaymentrecordModels = new List<RTPAYMENTRECORDModel>();
			string whereStr = "";
			string filterStr = "";
            string merchantsIdStr = "";
            string businessProIdStr = "";
			//按条件查询
			if (searchModel.SearchParameter != null)
			{
				// MERCHANTS_ID and BUSINESSPROJECT_ID are passed in this list and get their own
				// clauses below, since one arrives encrypted and the other as a comma list.
				whereStr = OperationDataHelper<RTPAYMENTRECORDModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "A.", new string[] {"MERCHANTS_ID","BUSINESSPROJECT_ID", });

				if (whereStr != "")
				{
					//添加AND和参数编码标识
					whereStr = " AND " + whereStr;
				}
                //商户ID
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.MERCHANTS_ID))
                {
                    long merchantsId;
                    // The id is decrypted, then parsed. A value that does not parse leaves
                    // merchantsId at 0, giving the clause B.MERCHANTS_ID = 0, so only a parsed
                    // number reaches the SQL.
                    long.TryParse(searchModel.SearchParameter.MERCHANTS_ID.ToDecrypt(), out merchantsId);
                    whereStr += " AND B.MERCHANTS_ID = " + merchantsId;
                    merchantsIdStr = merchantsId.ToString();
                }
                //项目ID
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.BUSINESSPROJECT_ID))
                {
                    // Each comma-separated id is trimmed and parsed to int, so an input of " 3, 7"
                    // becomes "3,7" for the IN list. The same string is later passed to the name
                    // lookup.
                    businessProIdStr = string.Join(",", searchModel.SearchParameter.BUSINESSPROJECT_ID.Split(',').Select(id => id.Trim().TryParseToInt()));
                    whereStr += " AND C.BUSINESSPROJECT_ID IN (" + businessProIdStr + ")";
                }
			}

			//关键字查询
			//前台关键字组合成一个字符串，是一个自由组合拼接字符串的过程，无法采用预编译方法进行参数化处理
			if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
			{
				foreach (string key in searchModel.keyWord.Key.Split(','))
				{
					// Every listed column is matched against the same keyword, and the tests are
					// joined with or: keys "A,B" and value x give "[A] like '%x%' or [B] like
					// '%x%'". The filter runs on the DataView, so it uses DataColumn expression
					// syntax, not SQL.
					filterStr += (filterStr == "" ? "" : " or ") + EscapeFilterColumn(key) + " like '%" + EscapeLikeValue(searchModel.keyWord.Value) + "%'";
				}
			}

            // T_PAYMENTCONFIRM is joined twice. B, reached through PAYMENTCONFIRM_ID, supplies
            // ACTUAL_PAYMENT from its ACCOUNT_AMOUNT. C, reached through SEPARATE_ID, supplies the
            // merchant, project, account amount and account date. The where suffix is appended
            // right after the join conditions, so it must be empty or start with AND.
            string selectSql = string.Format(@"SELECT 
                    A.*,B.ACCOUNT_AMOUNT AS ACTUAL_PAYMENT,C.MERCHANTS_ID,
                    C.ACCOUNT_AMOUNT,C.ACCOUNT_DATE,C.BUSINESSPROJECT_ID 
                FROM 
                    CONTRACT_STORAGE.T_RTPAYMENTRECORD A,
                    CONTRACT_STORAGE.T_PAYMENTCONFIRM B,
                    CONTRACT_STORAGE.T_PAYMENTCONFIRM C 
                WHERE 
                    A.PAYMENTCONFIRM_ID = B.PAYMENTCONFIRM_ID AND 
                    A.SEPARATE_ID = C.PAYMENTCONFIRM_ID{0}", whereStr);

            DataTable dtResult = new SuperMap.RealEstate.Contract.Storage.Business.RTPAYMENTRECORD(transaction).ExecuteDataTable(selectSql);
			//进行过滤
			if (filterStr != "")
			{
				dtResult.DefaultView.RowFilter = filterStr;
			}

			// Sorting and counting happen before paging, so TotalCount covers every filtered row,
			// not only the returned page.
			dtResult.DefaultView.Sort = searchModel.SortStr;//排序
			dtResult = dtResult.DefaultView.ToTable();//返回dataview中的行的新MyDataTable
			TotalCount = dtResult.Rows.Count;//总记录数

			dtResult = CommonHelper.GetDataTableWithPageSize(dtResult, searchModel.PageSize, searchModel.PageIndex);

            //查询项目ID和名称、服务局名称
            DataTable dt_BUSINESSPROJECT_NAME = BUSINESSPROJECTHelper.GetProjectServerpart(transaction, businessProIdStr, merchantsIdStr, "", null);

			//赋值，构造返回的目标集合
			foreach (DataRow dr in dtResult.Rows)
			{
				RTPAYMENTRECORDModel rtpaymentrecordModel = new RTPAYMENTRECORDModel();
				rtpaymentrecordModel.RTPAYMENTRECORD_ID = dr["RTPAYMENTRECORD_ID"].ToString().TryParseToInt();
				rtpaymentrecordModel.PAYMENTCONFIRM_ID = dr["PAYMENTCONFIRM_ID"].ToString().TryParseToInt();
				rtpaymentrecordModel.SEPARATE_ID = dr["SEPARATE_ID"].ToString().TryParseToInt();
				rtpaymentrecordModel.SEPARATE_AMOUNT = dr["SEPARATE_AMOUNT"].ToString().TryParseToDouble().Round(2);
                //查询相应的支出凭证信息
                rtpaymentrecordModel.MERCHANTS_ID = dr["MERCHANTS_ID"].ToString();
                // Rows whose project has no match in the lookup keep SERVERPART_NAME and
                // BUSINESSPROJECT_NAME unset; when several rows match, the first is used.
                if (dt_BUSINESSPROJECT_NAME.Select("BUSINESSPROJECT_ID = " + dr["BUSINESSPROJECT_ID"]?.ToString()).Length != 0)
                {
                    DataRow _PAYMENT_INFO = dt_BUSINESSPROJECT_NAME.Select("BUSINESSPROJECT_ID = " + dr["BUSINESSPROJECT_ID"]?.ToString())[0];
                    rtpaymentrecordModel.SERVERPART_NAME = _PAYMENT_INFO["SERVERPART_NAME"].ToString();
                    rtpaymentrecordModel.BUSINESSPROJECT_NAME = _PAYMENT_INFO["BUSINESSPROJECT_NAME"].ToString();
                }
                rtpaymentrecordModel.ACCOUNT_AMOUNT = dr["ACCOUNT_AMOUNT"].ToString().TryParseToDouble();
                rtpaymentrecordModel.ACCOUNT_DATE = dr["ACCOUNT_DATE"].ToString().TranslateDateTime();

                rtpaymentrecordModel.ACTUAL_PAYMENT = dr["ACTUAL_PAYMENT"].ToString().TryParseToDouble();
				rtpaymentrecordModel.STAFF_NAME = dr["STAFF_NAME"].ToString();
                // OPERATE_DATE and RECORD_DATE stay unset when the column is empty, instead of
                // receiving a converted blank.
                if (dr["OPERATE_DATE"].ToString() != "")
                {
                    rtpaymentrecordModel.OPERATE_DATE = dr["OPERATE_DATE"].ToString().TranslateDateTime();
                }
                if (dr["RECORD_DATE"].ToString() != "")
                {
                    rtpaymentrecordModel.RECORD_DATE = dr["RECORD_DATE"].ToString();
                }
				// The validity flag is parsed as int and narrowed to short? to fit the model.
				rtpaymentrecordModel.RTPAYMENTRECORD_VALID = (short?)dr["RTPAYMENTRECORD_VALID"].ToString().TryParseToInt();
				rtpaymentrecordModel.RTPAYMENTRECORD_DESC = dr["RTPAYMENTRECORD_DESC"].ToString();
                rtpaymentrecordModels.Add(rtpaymentrecordModel);
			}

			return rtpaymentrecordModels;
		}

		/// <summary>
		/// Turns a user-given column name into a bracketed identifier for a DataView filter. It
		/// trims the name, doubles backslashes and escapes a closing bracket, so " A]b " becomes
		/// "[A\]b]" and cannot end the identifier early.
		/// </summary>
		private static string EscapeFilterColumn(string name)
		{
			return "[" + name.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
		}

		/// <summary>
		/// Escapes a keyword for use inside '%...%' in a DataView LIKE. The characters *, %, [ and
		/// ] are wrapped in brackets so they are taken literally, and a single quote is doubled so
		/// it cannot close the string. For example, 5%'s becomes 5[%]''s, and null yields an empty
		/// string, giving the pattern '%%'.
		/// </summary>
		private static string EscapeLikeValue(string value)
		{
			if (value == null)
			{
				return "";
			}
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in value)
			{
				if (c == '*' || c == '%' || c == '[' || c == ']')
				{
					sb.Append('[').Append(c).Append(']');
				}
				else if (c == '\'')
				{
					sb.Append("''");
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
        
        
		/// <summary>
		/// Returns an empty model, not null, when no row has the id. OPERATE_DATE, stored as a
		/// number, is turned into text only when present.
		/// </summary>
		public static RTPAYMENTRECORDModel GetRTPAYMENTRECORDDetail(Transaction transaction, int RTPAYMENTRECORDId)
		{
            RTPAYMENTRECORDModel rtpaymentrecordModel = new RTPAYMENTRECORDModel();
            SuperMap.RealEstate.Contract.Storage.Business.RTPAYMENTRECORD _RTPAYMENTRECORD = new SuperMap.RealEstate.Contract.Storage.Business.RTPAYMENTRECORD(transaction);
            _RTPAYMENTRECORD.RTPAYMENTRECORD_ID = RTPAYMENTRECORDId;

            if (_RTPAYMENTRECORD.Select())
            {
                rtpaymentrecordModel.RTPAYMENTRECORD_ID = _RTPAYMENTRECORD.RTPAYMENTRECORD_ID;
                rtpaymentrecordModel.PAYMENTCONFIRM_ID = _RTPAYMENTRECORD.PAYMENTCONFIRM_ID;
                rtpaymentrecordModel.SEPARATE_ID = _RTPAYMENTRECORD.SEPARATE_ID;
                rtpaymentrecordModel.SEPARATE_AMOUNT = _RTPAYMENTRECORD.SEPARATE_AMOUNT;
                rtpaymentrecordModel.STAFF_NAME = _RTPAYMENTRECORD.STAFF_NAME;
                if (_RTPAYMENTRECORD.OPERATE_DATE != null)
                {
                    rtpaymentrecordModel.OPERATE_DATE = _RTPAYMENTRECORD.OPERATE_DATE.ToString().TranslateDateTime();
                }
                rtpaymentrecordModel.RTPAYMENTRECORD_VALID = _RTPAYMENTRECORD.RTPAYMENTRECORD_VALID;
                rtpaymentrecordModel.RTPAYMENTRECORD_DESC = _RTPAYMENTRECORD.RTPAYMENTRECORD_DESC;
            }
			
			return rtpaymentrecordModel;
		}
        
        
		/// <summary>
		/// A null key inserts. A key with no stored row returns false without writing. True does
		/// not report whether Update or Insert succeeded.
		/// </summary>
		public static bool SynchroRTPAYMENTRECORD(Transaction transaction, RTPAYMENTRECORDModel rtpaymentrecordModel)
		{
			bool blSuccess = true;

            SuperMap.RealEstate.Contract.Storage.Business.RTPAYMENTRECORD _RTPAYMENTRECORD = new SuperMap.RealEstate.Contract.Storage.Business.RTPAYMENTRECORD(transaction);
            
            if (rtpaymentrecordModel.RTPAYMENTRECORD_ID != null)
			{
                _RTPAYMENTRECORD.RTPAYMENTRECORD_ID = rtpaymentrecordModel.RTPAYMENTRECORD_ID;
                if (_RTPAYMENTRECORD.Select())
				{
                    SynchroModelToObject(_RTPAYMENTRECORD, rtpaymentrecordModel);
				    _RTPAYMENTRECORD.Update();
				}
				else
				{
					blSuccess = false;
				}
			}
			else
			{
                SynchroModelToObject(_RTPAYMENTRECORD, rtpaymentrecordModel);
				_RTPAYMENTRECORD.Insert();
			}

			return blSuccess;
		}
        
        
		/// <summary>
		/// Copies every field except the key. OPERATE_DATE is stored as an eight-digit yyyyMMdd
		/// integer: a blank model value becomes today's date, and anything else goes through
		/// DateTime.Parse, which throws on text it cannot read.
		/// </summary>
		public static void SynchroModelToObject(SuperMap.RealEstate.Contract.Storage.Business.RTPAYMENTRECORD _RTPAYMENTRECORD, RTPAYMENTRECORDModel rtpaymentrecordModel)
		{
			_RTPAYMENTRECORD.PAYMENTCONFIRM_ID = rtpaymentrecordModel.PAYMENTCONFIRM_ID;
			_RTPAYMENTRECORD.SEPARATE_ID = rtpaymentrecordModel.SEPARATE_ID;
			_RTPAYMENTRECORD.SEPARATE_AMOUNT = rtpaymentrecordModel.SEPARATE_AMOUNT;
			_RTPAYMENTRECORD.STAFF_NAME = rtpaymentrecordModel.STAFF_NAME;
            if (string.IsNullOrWhiteSpace(rtpaymentrecordModel.OPERATE_DATE))
            {
                _RTPAYMENTRECORD.OPERATE_DATE = DateTime.Now.ToString("yyyyMMdd").TryParseToInt();
            }
            else
            {
                _RTPAYMENTRECORD.OPERATE_DATE = DateTime.Parse(rtpaymentrecordModel.OPERATE_DATE).ToString("yyyyMMdd").TryParseToInt();
            }
			_RTPAYMENTRECORD.RTPAYMENTRECORD_VALID = rtpaymentrecordModel.RTPAYMENTRECORD_VALID;
			_RTPAYMENTRECORD.RTPAYMENTRECORD_DESC = rtpaymentrecordModel.RTPAYMENTRECORD_DESC;
		}
        
        
		/// <summary>
		/// Soft delete: the record stays, but its RTPAYMENTRECORD_VALID is set to 0. The result
		/// reflects only that Update, not the total recalculations that follow.
		/// </summary>
		public static bool DeleteRTPAYMENTRECORD(Transaction transaction, int? RTPAYMENTRECORDId)
		{
			bool blSuccess = false;

			if (RTPAYMENTRECORDId != null)
			{
                SuperMap.RealEstate.Contract.Storage.Business.RTPAYMENTRECORD _RTPAYMENTRECORD = new SuperMap.RealEstate.Contract.Storage.Business.RTPAYMENTRECORD(transaction);
                _RTPAYMENTRECORD.RTPAYMENTRECORD_ID = RTPAYMENTRECORDId;
                if (_RTPAYMENTRECORD.Select())
                {
                    _RTPAYMENTRECORD.RTPAYMENTRECORD_VALID = 0;
                    blSuccess = _RTPAYMENTRECORD.Update();
                    // The recalculation must follow the flag change, because both statements sum
                    // SEPARATE_AMOUNT only over records still valid, which now excludes this one.
                    // Example: a confirm row with ACCOUNT_AMOUNT 1000 and valid records of 300 and
                    // 200 gets ACTUAL_PAYMENT 300 and CURRENTBALANCE 700 after the 200 is deleted.
                    // With no valid records left, NVL gives 0 and the balance returns to
                    // ACCOUNT_AMOUNT.
                    if (blSuccess)
                    {
                        //更新金额及状态 PAYMENTCONFIRM_ID=SEPARATE_ID
                        string updataSql = @"UPDATE CONTRACT_STORAGE.T_PAYMENTCONFIRM A 
                            SET (ACTUAL_PAYMENT,CURRENTBALANCE) = (SELECT 
                                    NVL(SUM(B.SEPARATE_AMOUNT),0),
                                    A.ACCOUNT_AMOUNT - NVL(SUM(B.SEPARATE_AMOUNT),0) 
                                FROM CONTRACT_STORAGE.T_RTPAYMENTRECORD B 
                                WHERE A.PAYMENTCONFIRM_ID = B.SEPARATE_ID AND 
                                    B.RTPAYMENTRECORD_VALID = 1) 
                            WHERE A.PAYMENTCONFIRM_ID = " + _RTPAYMENTRECORD.SEPARATE_ID.ToString();
                        _RTPAYMENTRECORD.ExecuteNonQuery(updataSql);
                        //更新金额及状态PAYMENTCONFIRM_ID=PAYMENTCONFIRM_ID
                        updataSql = @"UPDATE CONTRACT_STORAGE.T_PAYMENTCONFIRM A 
                            SET (ACTUAL_PAYMENT,CURRENTBALANCE) = (SELECT 
                                    NVL(SUM(B.SEPARATE_AMOUNT),0),
                                    A.ACCOUNT_AMOUNT - NVL(SUM(B.SEPARATE_AMOUNT),0) 
                                FROM CONTRACT_STORAGE.T_RTPAYMENTRECORD B 
                                WHERE A.PAYMENTCONFIRM_ID = B.PAYMENTCONFIRM_ID AND 
                                    B.RTPAYMENTRECORD_VALID = 1) 
                            WHERE A.PAYMENTCONFIRM_ID = " + _RTPAYMENTRECORD.PAYMENTCONFIRM_ID.ToString();
                        // Runs the same recalculation for the confirm row this record references
                        // through PAYMENTCONFIRM_ID, this time matching records on that column
                        // instead of SEPARATE_ID.
                        _RTPAYMENTRECORD.ExecuteNonQuery(updataSql);
                    }
                }
			}

			return blSuccess;
		}
	}
}
