// Reads a forum post and saves its counters (COOP_MERCHANT.T_POST), for the post entries of POSTDETAILHelper.
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    public class POSTHelper
    {
        /// <summary>The post with this id; an empty model (POST_ID unset) when there is none.</summary>
        public static Model.POSTModel GetPOSTDetail(Transaction transaction, int POSTId)
        {
            // When no row matches, this empty model is returned unchanged, so callers detect a
            // missing post by its POST_ID being null, as SynchroPOST does.
            Model.POSTModel postModel = new Model.POSTModel();
            // The id is sent as a parameter. Only the id and the three counters are read, so every
            // other model member keeps its default.
            DataTable dtPOST = new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(transaction).ExecuteDataTable(
                "SELECT POST_ID,POST_VIEWCOUNT,POST_LIKECOUNT,POST_COMMENTCOUNT FROM COOP_MERCHANT.T_POST WHERE POST_ID = @POST_ID",
                new Dictionary<string, object> { { "POST_ID", POSTId } });
            if (dtPOST.Rows.Count > 0)
            {
                // Only the first row is used, since a POST_ID lookup is expected to give at most
                // one row.
                DataRow drPOST = dtPOST.Rows[0];
                // ToInt turns a database NULL into null, so a counter that is NULL in the table
                // stays null on the model.
                postModel.POST_ID = ToInt(drPOST["POST_ID"]);
                postModel.POST_VIEWCOUNT = ToInt(drPOST["POST_VIEWCOUNT"]);
                postModel.POST_LIKECOUNT = ToInt(drPOST["POST_LIKECOUNT"]);
                postModel.POST_COMMENTCOUNT = ToInt(drPOST["POST_COMMENTCOUNT"]);
            }
            return postModel;
        }

        /// <summary>Writes the post's counters; false when the post does not exist.</summary>
        public static bool SynchroPOST(Transaction transaction, Model.POSTModel postModel)
        {
            // A model that GetPOSTDetail built for a missing post has no POST_ID, so nothing is
            // written and the caller gets false.
            if (postModel.POST_ID == null)
            {
                return false;
            }
            // The three counters are overwritten with the model's values, not incremented, so
            // changes should be read with GetPOSTDetail and saved here in the same transaction.
            // The result is true only if at least one row was updated.
            return new SuperMap.RealEstate.Coop.Merchant.Business.OWNERUNIT(transaction).ExecuteNonQuery(
                "UPDATE COOP_MERCHANT.T_POST SET POST_VIEWCOUNT = @POST_VIEWCOUNT,POST_LIKECOUNT = @POST_LIKECOUNT," +
                "POST_COMMENTCOUNT = @POST_COMMENTCOUNT WHERE POST_ID = @POST_ID",
                new Dictionary<string, object>
                {
                    { "POST_VIEWCOUNT", postModel.POST_VIEWCOUNT },
                    { "POST_LIKECOUNT", postModel.POST_LIKECOUNT },
                    { "POST_COMMENTCOUNT", postModel.POST_COMMENTCOUNT },
                    { "POST_ID", postModel.POST_ID }
                }) > 0;
        }

        private static int? ToInt(object value)
        {
            // Null and DBNull both give null; any other value goes through Convert.ToInt32, so a
            // numeric 12.0 becomes 12 and non-numeric text throws.
            return value == null || value == DBNull.Value ? (int?)null : Convert.ToInt32(value);
        }
    }
}
