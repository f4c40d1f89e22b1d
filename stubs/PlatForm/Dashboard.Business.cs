// Stand-in for the framework's generated table classes of PLATFORM_DASHBOARD (SuperMap.RealEstate.PlatForm.Dashboard.Business).
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.PlatForm.Dashboard.Business
{
    public class CATERINGGROSSMARGIN : TableObject<CATERINGGROSSMARGIN>, BusinessModelLogging<SuperMap.RealEstate.PlatForm.Dashboard.Model.CATERINGGROSSMARGIN, SuperMap.RealEstate.PlatForm.Dashboard.References.ServiceClient, SuperMap.RealEstate.PlatForm.Dashboard.Interface.TableSchema_CATERINGGROSSMARGIN>
    {
        public CATERINGGROSSMARGIN() { }
        public CATERINGGROSSMARGIN(Transaction transaction) : base(transaction) { }
        public CATERINGGROSSMARGIN(TableObject other) : base(other) { }
        public int? CATERINGGROSSMARGIN_ID { get; set; }
    }

    public class RAWMATERIALRANK : TableObject<RAWMATERIALRANK>
    {
        public RAWMATERIALRANK() { }
        public RAWMATERIALRANK(Transaction transaction) : base(transaction) { }
        public RAWMATERIALRANK(TableObject other) : base(other) { }
        public int? RAWMATERIALRANK_ID { get; set; }
    }
}

namespace SuperMap.RealEstate.PlatForm.Dashboard.References
{
    public class ServiceClient
    {
    }
}

namespace SuperMap.RealEstate.PlatForm.Dashboard.Model
{
    public class CATERINGGROSSMARGIN
    {
    }
}

namespace SuperMap.RealEstate.PlatForm.Dashboard.Interface
{
    public sealed class TableSchema_CATERINGGROSSMARGIN
    {
    }
}
