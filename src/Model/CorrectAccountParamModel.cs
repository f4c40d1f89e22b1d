/*
 * Bundles an optional user id, a month string and a list of RevenueRecognitionModel entries.
 */
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
    public class CorrectAccountParamModel
    {
        public int? UserId {  get; set; }

        public string StatisticsMonth { get; set; }

        public List<RevenueRecognitionModel> CorrectList {  get; set; }
    }
}
