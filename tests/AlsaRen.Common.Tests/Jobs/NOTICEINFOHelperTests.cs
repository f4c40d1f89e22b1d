// NOTICEINFOHelper: notices saved with their app links, listed by area, date range and linked app, soft-deleted.
using System.Collections.Generic;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    /// <summary>
    /// The Database collection gives this class the DatabaseFixture, whose Transaction every helper
    /// call in this test shares.
    /// </summary>
    [Collection("Database")]
    public class NOTICEINFOHelperTests
    {
        /// <summary>
        /// Server area id that each notice is saved under and that the list search filters on
        /// through SERVERPART_IDS.
        /// </summary>
        private const int Serverpart = 9135001;
        private readonly Transaction _transaction;

        public NOTICEINFOHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Saves a live notice (state 1) linked to one app through RelateInfo and asserts
        /// SynchroNOTICEINFO reports success. The returned model is then expected to carry the
        /// assigned NOTICEINFO_ID, which the delete and detail calls use.
        /// </summary>
        private NOTICEINFOModel Add(string title, string start, string app)
        {
            var notice = new NOTICEINFOModel
            {
                NOTICEINFO_TITLE = title, SERVERPART_ID = Serverpart, START_DATE = start, NOTICEINFO_STATE = 1,
                RelateInfo = new List<RTNOTICEINFOModel> { new RTNOTICEINFOModel { APPGUID = app, MEMBERSHIP_TYPE = "2" } }
            };
            Assert.True(NOTICEINFOHelper.SynchroNOTICEINFO(_transaction, notice));
            return notice;
        }

        [Fact]
        public void NoticesAreListedByDateAndLinkedAppThenSoftDeleted()
        {
            var notice = Add("n135a", "2023/05/03 18:00:00", "app135");
            Add("n135b", "2023/05/03 09:00:00", "other135");
            Add("n135c", "2023/05/04 00:00:00", "app135");

            int total = 0;
            // The search is for the day 2023/05/03 and the apps app135 and x135, where x135
            // matches no notice. n135b drops out for its other app, and n135c drops out for
            // falling on 05/04. Only n135a at 18:00 remains, so the test expects an end bound of
            // 08:00 to still cover the whole of that day.
            var found = NOTICEINFOHelper.GetNOTICEINFOList(_transaction, ref total, new SearchModel<NOTICEINFOSearchModel>
            {
                SearchParameter = new NOTICEINFOSearchModel { SERVERPART_IDS = Serverpart.ToString(), START_DATE_Start = "2023/05/03", START_DATE_End = "2023/05/03 08:00", APPGUID = "app135,x135" },
                PageIndex = 1, PageSize = 10
            });
            Assert.Equal("n135a", Assert.Single(found).NOTICEINFO_TITLE);

            // This is a soft delete: the row stays readable through GetNOTICEINFODetail with
            // NOTICEINFO_STATE set to 0.
            Assert.True(NOTICEINFOHelper.DeleteNOTICEINFO(_transaction, notice.NOTICEINFO_ID));
            Assert.Equal((short)0, NOTICEINFOHelper.GetNOTICEINFODetail(_transaction, notice.NOTICEINFO_ID.Value).NOTICEINFO_STATE);
            // Saving with an id that matches no row reports false instead of inserting.
            Assert.False(NOTICEINFOHelper.SynchroNOTICEINFO(_transaction, new NOTICEINFOModel { NOTICEINFO_ID = -9135001 }));
        }
    }
}
