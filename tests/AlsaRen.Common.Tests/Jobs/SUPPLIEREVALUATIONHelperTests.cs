/*
 * Two tests of SUPPLIEREVALUATIONHelper on the shared transaction. The first saves plain
 * evaluations, lists them by supplier and day with the supplier name joined in, then updates one
 * and soft-deletes it. The second saves evaluations with detail lines through
 * SynchroSupplierEvaluationAndDetail. That call sums the line scores into EVALUATION_SCORE and
 * TOTAL_SCORE and takes EVALUATION_DEGREE from the owner unit's level ranges. The test then checks
 * the per-supplier count, average and maximum from the sum list.
 */
using System;
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.ServiceModel;
using Xunit;

namespace AlsaRen.Common.Tests
{
    [Collection("Database")]
    public class SUPPLIEREVALUATIONHelperTests
    {
        private readonly Transaction _transaction;

        public SUPPLIEREVALUATIONHelperTests(DatabaseFixture fixture) { _transaction = fixture.Transaction; }

        [Fact]
        public void EvaluationIsSavedListedBySupplierAndDayAndSoftDeleted()
        {
            // This supplier row lets the list return SUPPLIER_NAME.
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_SUPPLIER (SUPPLIER_ID, SUPPLIER_NAME) VALUES (9217001, 'farm217')");
            var march = new SUPPLIEREVALUATIONModel { SUPPLIER_ID = 9217001, EVALUATION_DATE = new DateTime(2024, 3, 5, 16, 0, 0), EVALUATION_SCORE = 88.5, SUPPLIEREVALUATION_STATE = 1 };
            Assert.True(SUPPLIEREVALUATIONHelper.SynchroSUPPLIEREVALUATION(_transaction, march));
            // A second evaluation falls on 6 March, outside the day searched below.
            Assert.True(SUPPLIEREVALUATIONHelper.SynchroSUPPLIEREVALUATION(_transaction, new SUPPLIEREVALUATIONModel { SUPPLIER_ID = 9217001, EVALUATION_DATE = new DateTime(2024, 3, 6), SUPPLIEREVALUATION_STATE = 1 }));

            int total = 0;
            var row = Assert.Single(SUPPLIEREVALUATIONHelper.GetSUPPLIEREVALUATIONList(_transaction, ref total, new SearchModel<SUPPLIEREVALUATIONModel>
            {
                SearchParameter = new SUPPLIEREVALUATIONModel { SUPPLIER_IDS = "9217001", EVALUATION_DATE_Start = "2024/03/05", EVALUATION_DATE_End = "2024/03/05 08:00:00" },
                PageIndex = 1, PageSize = 10
            }));
            Assert.Equal(march.SUPPLIEREVALUATION_ID, row.SUPPLIEREVALUATION_ID);
            Assert.Equal("farm217", row.SUPPLIER_NAME);
            Assert.Equal(88.5, row.EVALUATION_SCORE);

            march.EVALUATION_SCORE = 90;
            Assert.True(SUPPLIEREVALUATIONHelper.SynchroSUPPLIEREVALUATION(_transaction, march));
            Assert.Equal(90, SUPPLIEREVALUATIONHelper.GetSUPPLIEREVALUATIONDetail(_transaction, march.SUPPLIEREVALUATION_ID.Value).EVALUATION_SCORE);
            // An unknown id is not inserted and returns false.
            Assert.False(SUPPLIEREVALUATIONHelper.SynchroSUPPLIEREVALUATION(_transaction, new SUPPLIEREVALUATIONModel { SUPPLIEREVALUATION_ID = 999999917 }));
            Assert.True(SUPPLIEREVALUATIONHelper.DeleteSUPPLIEREVALUATION(_transaction, march.SUPPLIEREVALUATION_ID));
            // A deleted evaluation can still be read, with state 0.
            Assert.Equal(0, SUPPLIEREVALUATIONHelper.GetSUPPLIEREVALUATIONDetail(_transaction, march.SUPPLIEREVALUATION_ID.Value).SUPPLIEREVALUATION_STATE);
        }

        [Fact]
        public void EvaluationScoresSumTheirLinesTakeTheirGradeAndAverageOverTheSupplier()
        {
            _transaction.ExecuteNonQuery("INSERT INTO COOP_MERCHANT.T_SUPPLIER (SUPPLIER_ID, OWNERUNIT_ID, SUPPLIER_NAME) VALUES (9217101, 9217, 'farm217')");
            // Two active type-1000 levels for owner unit 9217. Scores from 0 to 15 get degree 3,
            // and scores from 15 with no upper end get degree 1.
            _transaction.ExecuteNonQuery(@"INSERT INTO COOP_MERCHANT.T_EVALUATIONLEVEL (EVALUATIONLEVEL_ID, OWNERUNIT_ID, EVALUATIONLEVEL_TYPE, EVALUATIONLEVEL_STATE, SCORE_START, SCORE_END, EVALUATIONLEVEL_VALUE)
                VALUES (9217101, 9217, 1000, 1, 0, 15, 3), (9217102, 9217, 1000, 1, 15, NULL, 1)");
            // Each evaluation has two lines with standard score 10, so TOTAL_SCORE is always 20
            // and EVALUATION_SCORE is a + b.
            SUPPLIEREVALUATIONOperateModel Evaluation(double a, double b) => new SUPPLIEREVALUATIONOperateModel
            {
                OWNERUNIT_ID = 9217, SUPPLIER_ID = 9217101, STATISTICS_TYPE = "1000", SUPPLIEREVALUATION_STATE = 1, EVALUATION_DATE = new DateTime(2024, 3, 1),
                DetailList = new System.Collections.Generic.List<SUPPLIEREVALUATIONINFOModel> { new SUPPLIEREVALUATIONINFOModel { STANDARD_SCORE = 10, EVALUATION_SCORE = a }, new SUPPLIEREVALUATIONINFOModel { STANDARD_SCORE = 10, EVALUATION_SCORE = b } }
            };
            // 9 + 8 = 17 falls in the open range and gets degree 1. 5 + 4 = 9 falls in 0 to 15 and
            // gets degree 3.
            Assert.True(SUPPLIEREVALUATIONHelper.SynchroSupplierEvaluationAndDetail(_transaction, Evaluation(9, 8)).Success);
            Assert.True(SUPPLIEREVALUATIONHelper.SynchroSupplierEvaluationAndDetail(_transaction, Evaluation(5, 4)).Success);
            // Ordered by score, so the 9-point row comes first.
            var grades = _transaction.ExecuteDataTable("SELECT EVALUATION_SCORE, TOTAL_SCORE, EVALUATION_DEGREE FROM COOP_MERCHANT.T_SUPPLIEREVALUATION WHERE SUPPLIER_ID = 9217101 ORDER BY EVALUATION_SCORE").Rows;
            Assert.Equal(new object[] { 9m, 20m, 3m }, grades[0].ItemArray);
            Assert.Equal(new object[] { 17m, 20m, 1m }, grades[1].ItemArray);
            // Both lines of each evaluation are stored, giving 2 × 2 = 4 rows.
            Assert.Equal(4m, _transaction.ExecuteScalar("SELECT COUNT(1) FROM COOP_MERCHANT.T_SUPPLIEREVALUATIONINFO A, COOP_MERCHANT.T_SUPPLIEREVALUATION B WHERE A.SUPPLIEREVALUATION_ID = B.SUPPLIEREVALUATION_ID AND B.SUPPLIER_ID = 9217101"));
            var edit = Evaluation(1, 1);
            // Setting an evaluation id makes the call an edit. Its lines carry no ids, so it is
            // refused with this message.
            edit.SUPPLIEREVALUATION_ID = 1;
            Assert.Equal("编辑操作，考评明细列表Id不能为空", SUPPLIEREVALUATIONHelper.SynchroSupplierEvaluationAndDetail(_transaction, edit).Message);

            int total = 0;
            // The sum list gives one row per supplier and type: 2 evaluations, an average of (9 +
            // 17) / 2 = 13, and a maximum of 17.
            var sum = Assert.Single(SUPPLIEREVALUATIONHelper.GetSUPPLIEREVALUATIONSumList(_transaction, ref total, new SearchModel<SUPPLIEREVALUATIONSearchModel>
            {
                SearchParameter = new SUPPLIEREVALUATIONSearchModel { SUPPLIER_IDS = "9217101", STATISTICS_TYPE = "1000" }, PageIndex = 1, PageSize = 10
            }));
            Assert.Equal(2, sum.EVALUATION_COUNT);
            Assert.Equal(13, sum.AVG_SCORE);
            Assert.Equal(17, sum.MAX_SCORE);
        }
    }
}
