// claimed by testsG
