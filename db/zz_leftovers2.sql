-- Columns of the table classes that the leftover files read (helper leftovers2); loadable twice.
ALTER TABLE HIGHWAY_STORAGE.T_SERVERPARTSHOP ADD COLUMN IF NOT EXISTS STATISTIC_DATE VARCHAR2(20);
