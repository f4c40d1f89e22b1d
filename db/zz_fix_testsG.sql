-- testsG: column types that the code's use needs (merged by the lead).
-- T_YSSELLDETAILS.CREATE_DATE is a numeric yyyyMMddHHmmss stamp (read as long), as in the other YS tables.
ALTER TABLE HIGHWAY_SELLDATA.T_YSSELLDETAILS MODIFY CREATE_DATE NUMBER(18);
