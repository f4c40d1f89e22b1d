// RTNOTICEINFOHelper: a notice's links to apps and members, saved and listed by the list filters.
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class RTNOTICEINFOHelperTests
    {
        private readonly Transaction _transaction;

        public RTNOTICEINFOHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        [Fact]
        public void LinksAreListedByTheirIdAndTextLists()
        {
            // Two links share notice 9181001 with different apps and members; the third belongs to
            // notice 9181002.
            foreach (var link in new[]
            {
                new RTNOTICEINFOModel { NOTICEINFO_ID = 9181001, APPGUID = "g181a", WECHATAPP_APPID = "wx181", MEMBERSHIP_TYPE = "2", MEMBERSHIP_ID = 9181 },
                new RTNOTICEINFOModel { NOTICEINFO_ID = 9181001, APPGUID = "g181b", WECHATAPP_APPID = "wx181", MEMBERSHIP_TYPE = "3", MEMBERSHIP_ID = 9182 },
                new RTNOTICEINFOModel { NOTICEINFO_ID = 9181002, APPGUID = "g181a", WECHATAPP_APPID = "wx181", MEMBERSHIP_TYPE = "2", MEMBERSHIP_ID = 9181 },
            })
                Assert.True(RTNOTICEINFOHelper.SynchroRTNOTICEINFO(_transaction, link));

            var found = RTNOTICEINFOHelper.GetRTNOTICEINFOList(_transaction, new SearchModel<RTNOTICEINFOModel>
            {
                SearchParameter = new RTNOTICEINFOModel { NOTICEINFO_IDS = "9181001, x", APPGUIDS = "g181a,g181b", WECHATAPP_APPIDS = "wx181", MEMBERSHIP_TYPES = "2,3", MEMBERSHIP_IDS = "9181" },
                PageIndex = 1, PageSize = 10
            });
            RTNOTICEINFOModel row = Assert.Single(found);
            Assert.Equal("g181a", row.APPGUID);

            // The row carries its id, so this save changes its membership type to "3".
            row.MEMBERSHIP_TYPE = "3";
            Assert.True(RTNOTICEINFOHelper.SynchroRTNOTICEINFO(_transaction, row));
            Assert.Equal("3", RTNOTICEINFOHelper.GetRTNOTICEINFODetail(_transaction, row.RTNOTICEINFO_ID.Value).MEMBERSHIP_TYPE);
            // An update of an id that does not exist returns false.
            Assert.False(RTNOTICEINFOHelper.SynchroRTNOTICEINFO(_transaction, new RTNOTICEINFOModel { RTNOTICEINFO_ID = -9181001 }));
        }
    }
}
