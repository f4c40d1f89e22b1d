/*
 * Pairs a commodity search request with one bid so both travel as a single parameter.
 */
namespace AlsaRen.Common.Model
{
    public class BIDGoodsParamModel
    {
        public SearchModel<SELLERCOMMODITYModel> searchModel { get; set; }

        public BIDModel bidModel { get; set; }
    }
}
