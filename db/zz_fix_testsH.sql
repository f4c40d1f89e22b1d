-- Fixes found by the tests (helper testsH); loads twice harmlessly.
-- T_BID keeps its bid and effect dates as yyyyMMddHHmmss numbers (BIDHelper writes, compares and SUBSTRs them so).
ALTER TABLE SELLER_STORAGE.T_BID MODIFY EFFECT_STARTDATE NUMBER(18), MODIFY EFFECT_ENDDATE NUMBER(18), MODIFY START_DATE NUMBER(18), MODIFY END_DATE NUMBER(18);
-- T_MALLORDERDETAIL.PAY_SCORE is the points a line costs (points times count), a number the order detail reads as one.
ALTER TABLE MOBILESERVICE_PLATFORM.T_MALLORDERDETAIL MODIFY PAY_SCORE NUMBER(18,2);
