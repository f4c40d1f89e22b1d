/*
 * Saves evaluation rules through a helper, then checks two list queries and a batch save on the
 * shared transaction. The view list pairs each active rule with the user's department link from
 * T_RTMERCHANTSEVALUATION, filling USER_ID only where such a link exists. It returns nothing when
 * no user is given. The batch save is all or nothing: one unknown id makes it fail and leaves the
 * known rule unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class EVALUATIONRULESHelperTests
    {
        private const int Unit = 9000102;
        private readonly Transaction _transaction;

        public EVALUATIONRULESHelperTests(DatabaseFixture fixture)
        {
            _transaction = fixture.Transaction;
        }

        /// <summary>
        /// Builds a rule with standard score 10, saves it (asserting success) and returns it
        /// carrying its assigned id.
        /// </summary>
        private EVALUATIONRULESModel Rule(int department, int index, short state = 1, int unit = Unit)
        {
            var rule = new EVALUATIONRULESModel
            {
                OWNERUNIT_ID = unit, PROVINCE_CODE = 340000, EVALUATIONRULES_TYPE = 1000, EVALUATION_DEPARTMENT_ID = department,
                EVALUATION_DEPARTMENT = "dept", EVALUATIONRULES_INDEX = index, EVALUATIONRULES_STATE = state, STANDARD_SCORE = 10
            };
            Assert.True(EVALUATIONRULESHelper.SynchroEVALUATIONRULES(_transaction, rule));
            return rule;
        }

        [Fact]
        public void ViewListsActiveRulesWithTheUsersDepartmentLink()
        {
            // Two rules of department 9000102 (index 1 and 3) and one of 9000103 (index 2); the
            // third is deleted, so it must drop out of the lists.
            EVALUATIONRULESModel linked = Rule(9000102, 1), other = Rule(9000103, 2), gone = Rule(9000102, 3);
            Assert.True(EVALUATIONRULESHelper.DeleteEVALUATIONRULES(_transaction, gone.EVALUATIONRULES_ID));
            // A link row of type 3000 tying department 9000102 to user 77.
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_RTMERCHANTSEVALUATION (RTMERCHANTSEVALUATION_ID, RTMERCHANTSEVALUATION_TYPE, RTMERCHANTSEVALUATION_VALUE, USER_ID) VALUES (@id, 3000, 9000102, 77)",
                new Dictionary<string, object> { { "id", 9000102 } });

            int total = 0;
            var search = new SearchModel<EVALUATIONRULESViewModel>
            {
                SearchParameter = new EVALUATIONRULESViewModel { PROVINCE_CODE = 340000, OWNERUNIT_ID = Unit, USER_ID = 77 }, PageIndex = 1, PageSize = 10
            };
            var list = EVALUATIONRULESHelper.GetEVALUATIONRULESViewList(_transaction, ref total, search);
            // Active rules come in index order: the linked rule carries user 77 and the other has
            // a null USER_ID.
            Assert.Equal(new[] { linked.EVALUATIONRULES_ID, other.EVALUATIONRULES_ID }, list.Select(r => r.EVALUATIONRULES_ID));
            Assert.Equal(77, list[0].USER_ID);
            Assert.Null(list[1].USER_ID);

            search.SearchParameter.USER_ID = null;
            Assert.Empty(EVALUATIONRULESHelper.GetEVALUATIONRULESViewList(_transaction, ref total, search));
            // The plain list filters by department ids; the stray x is ignored and only the
            // 9000103 rule matches.
            var plain = EVALUATIONRULESHelper.GetEVALUATIONRULESList(_transaction, ref total, new SearchModel<EVALUATIONRULESViewModel>
            {
                SearchParameter = new EVALUATIONRULESViewModel { OWNERUNIT_ID = Unit, EVALUATION_DEPARTMENT_IDS = "9000103,x" }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(other.EVALUATIONRULES_ID, Assert.Single(plain).EVALUATIONRULES_ID);
        }

        [Fact]
        public void BatchWithAnUnknownIdWritesNothing()
        {
            EVALUATIONRULESModel rule = Rule(9000104, 1, unit: 9000104);
            rule.STANDARD_SCORE = 20;
            // Unit 9000104 keeps this rule apart from the first test. Its score is raised to 20,
            // but the unknown id -9000102 makes the batch fail, so the stored score stays 10.
            var result = EVALUATIONRULESHelper.BatchSynchroEVALUATIONRULES(_transaction, new List<EVALUATIONRULESModel> { rule, new EVALUATIONRULESModel { EVALUATIONRULES_ID = -9000102 } });
            Assert.False(result.Success);
            Assert.Equal(10, EVALUATIONRULESHelper.GetEVALUATIONRULESDetail(_transaction, rule.EVALUATIONRULES_ID.Value).STANDARD_SCORE);

            // With a new rule in place of the unknown id, the batch succeeds and the update to 20
            // is stored.
            result = EVALUATIONRULESHelper.BatchSynchroEVALUATIONRULES(_transaction, new List<EVALUATIONRULESModel> { rule, new EVALUATIONRULESModel { OWNERUNIT_ID = 9000104, EVALUATION_DEPARTMENT_ID = 9000104 } });
            Assert.True(result.Success);
            Assert.Equal(20, EVALUATIONRULESHelper.GetEVALUATIONRULESDetail(_transaction, rule.EVALUATIONRULES_ID.Value).STANDARD_SCORE);
        }
    }
}
