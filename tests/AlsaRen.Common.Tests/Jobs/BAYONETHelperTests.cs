// BAYONETHelper: vehicle passes added in a batch (statistics day taken from the pass time),
// listed by direction, vehicle type and day, updated by id, and soft-deleted.
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class BAYONETHelperTests
    {
        private readonly Transaction _transaction;

        public BAYONETHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        private int?[] Ids(BAYONETModel filter)
        {
            int total = 0;
            return BAYONETHelper.GetBAYONETList(_transaction, ref total, new SearchModel<BAYONETModel> { SearchParameter = filter, PageIndex = 1, PageSize = 10, SortStr = "BAYONET_ID" })
                .Select(b => b.BAYONET_ID).ToArray();
        }

        [Fact]
        public void PassesAreAddedListedAndSoftDeleted()
        {
            var passes = new List<BAYONETModel>
            {
                new BAYONETModel { SERVERPART_ID = 9530001, INOUT_TYPE = 1, INOUT_TIME = "20240305123000", VEHICLE_TYPE = "小型车", BAYONET_STATUS = 1 },
                new BAYONETModel { SERVERPART_ID = 9530001, INOUT_TYPE = 2, INOUT_TIME = "20240305133000", VEHICLE_TYPE = "大型车", BAYONET_STATUS = 1 },
                new BAYONETModel { SERVERPART_ID = 9530001, INOUT_TYPE = 1, INOUT_TIME = "20240306080000", VEHICLE_TYPE = "小型车", BAYONET_STATUS = 1 },
            };
            BAYONETHelper.AddBayonet(_transaction, passes);
            Assert.Equal("20240305", BAYONETHelper.GetBAYONETDetail(_transaction, passes[0].BAYONET_ID.Value).STATISTICS_DATE);

            Assert.Equal(new[] { passes[0].BAYONET_ID, passes[1].BAYONET_ID },
                Ids(new BAYONETModel { SERVERPART_ID = 9530001, STATISTICS_DATE_Start = "2024-03-05", STATISTICS_DATE_End = "2024-03-05" }));
            Assert.Equal(new[] { passes[1].BAYONET_ID }, Ids(new BAYONETModel { SERVERPART_ID = 9530001, INOUT_TYPES = "2", VEHICLE_TYPES = "大型车,中型车" }));

            passes[2].VEHICLE_TYPE = "大型车";
            passes.Add(new BAYONETModel { BAYONET_ID = -9530001, SERVERPART_ID = 9530001 });
            BAYONETHelper.AddBayonet(_transaction, passes);
            Assert.Equal(3, Ids(new BAYONETModel { SERVERPART_ID = 9530001 }).Length);
            Assert.Equal(2, Ids(new BAYONETModel { SERVERPART_ID = 9530001, VEHICLE_TYPES = "大型车" }).Length);

            Assert.True(BAYONETHelper.DeleteBAYONET(_transaction, passes[0].BAYONET_ID));
            Assert.Equal((short)0, BAYONETHelper.GetBAYONETDetail(_transaction, passes[0].BAYONET_ID.Value).BAYONET_STATUS);
            Assert.False(BAYONETHelper.DeleteBAYONET(_transaction, -9530001));
        }
    }
}
