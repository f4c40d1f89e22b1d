/*
 * Tests SUPPLIEREVALUATIONINFOHelper. The first test saves one detail line, lists it by evaluation
 * id, updates it, and checks that an unknown id is refused. The second seeds evaluation rules and
 * a user-to-department mapping, then saves one line per rule. The view list must keep only the
 * type-1000 rules in index order and set USER_ID only on the line in the user's department. With
 * no USER_ID given, it must return nothing.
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
    public class SUPPLIEREVALUATIONINFOHelperTests
    {
        private readonly Transaction _transaction;

        public SUPPLIEREVALUATIONINFOHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void InfoIsWrittenListedByEvaluationAndUpdated()
        {
            var info = new SUPPLIEREVALUATIONINFOModel { SUPPLIEREVALUATION_ID = 9110001, EVALUATION_SCORE = 8.5, DEDUCT_REASON = "late" };
            Assert.True(SUPPLIEREVALUATIONINFOHelper.SynchroSUPPLIEREVALUATIONINFO(_transaction, info));

            int total = 0;
            // The list takes the view model as its search parameter and filters on
            // SUPPLIEREVALUATION_ID.
            var found = SUPPLIEREVALUATIONINFOHelper.GetSUPPLIEREVALUATIONINFOList(_transaction, ref total, new SearchModel<SUPPLIEREVALUATIONINFOViewModel>
            {
                SearchParameter = new SUPPLIEREVALUATIONINFOViewModel { SUPPLIEREVALUATION_ID = 9110001 }, PageIndex = 1, PageSize = 10
            });
            Assert.Equal(8.5, Assert.Single(found).EVALUATION_SCORE);

            info.EVALUATION_SCORE = 6;
            // info has its id from the first save, so this call is an update.
            Assert.True(SUPPLIEREVALUATIONINFOHelper.SynchroSUPPLIEREVALUATIONINFO(_transaction, info));
            Assert.Equal(6, SUPPLIEREVALUATIONINFOHelper.GetSUPPLIEREVALUATIONINFODetail(_transaction, info.SUPPLIEREVALUATIONINFO_ID.Value).EVALUATION_SCORE);
            Assert.False(SUPPLIEREVALUATIONINFOHelper.SynchroSUPPLIEREVALUATIONINFO(_transaction, new SUPPLIEREVALUATIONINFOModel { SUPPLIEREVALUATIONINFO_ID = 999999991 }));
        }

        [Fact]
        public void ViewListKeepsSupplierRulesAndMarksTheUsersDepartment()
        {
            // Rules 9110011 and 9110012 are type 1000 with indexes 2 and 1, and 9110013 is type
            // 2000. The rows are selected from DUAL with UNION ALL so that all three go in with
            // one insert.
            _transaction.ExecuteNonQuery(@"INSERT INTO COOP_MERCHANT.T_EVALUATIONRULES (EVALUATIONRULES_ID, EVALUATIONRULES_TYPE, EVALUATION_DEPARTMENT_ID, EVALUATION_DEPARTMENT, EVALUATIONRULES_INDEX)
                SELECT 9110011, 1000, 9110077, 'quality', 2 FROM DUAL UNION ALL SELECT 9110012, 1000, 9110078, 'finance', 1 FROM DUAL UNION ALL SELECT 9110013, 2000, 9110077, 'quality', 1 FROM DUAL");
            // Maps user 9110005 to department 9110077, which is the department of rules 9110011
            // and 9110013.
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_RTMERCHANTSEVALUATION (RTMERCHANTSEVALUATION_ID, RTMERCHANTSEVALUATION_TYPE, RTMERCHANTSEVALUATION_VALUE, USER_ID) VALUES (9110021, 3000, 9110077, 9110005)");
            foreach (int rule in new[] { 9110011, 9110012, 9110013 })
                Assert.True(SUPPLIEREVALUATIONINFOHelper.SynchroSUPPLIEREVALUATIONINFO(_transaction, new SUPPLIEREVALUATIONINFOModel { SUPPLIEREVALUATION_ID = 9110002, EVALUATIONRULES_ID = rule }));

            int total = 0;
            var rows = SUPPLIEREVALUATIONINFOHelper.GetSUPPLIEREVALUATIONINFOViewList(_transaction, ref total, new SearchModel<SUPPLIEREVALUATIONINFOViewModel>
            {
                SearchParameter = new SUPPLIEREVALUATIONINFOViewModel { SUPPLIEREVALUATION_ID = 9110002, USER_ID = 9110005 }, PageIndex = 1, PageSize = 10
            });
            // The type-2000 rule 9110013 is left out. Index 1 (9110012) sorts before index 2
            // (9110011).
            Assert.Equal(new int?[] { 9110012, 9110011 }, rows.Select(r => r.EVALUATIONRULES_ID));
            // Only the rule in the user's department 9110077 gets USER_ID. The finance rule's
            // USER_ID is null.
            Assert.Equal(new int?[] { null, 9110005 }, rows.Select(r => r.USER_ID));

            // Without a USER_ID the same search returns no rows.
            Assert.Empty(SUPPLIEREVALUATIONINFOHelper.GetSUPPLIEREVALUATIONINFOViewList(_transaction, ref total, new SearchModel<SUPPLIEREVALUATIONINFOViewModel>
            {
                SearchParameter = new SUPPLIEREVALUATIONINFOViewModel { SUPPLIEREVALUATION_ID = 9110002 }, PageIndex = 1, PageSize = 10
            }));
        }
    }
}
