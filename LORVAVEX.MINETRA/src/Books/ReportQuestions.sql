CREATE TABLE ReportQuestions (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  ReportId int NOT NULL,
  FilterName nvarchar(50) NOT NULL,
  FilterPrompt nvarchar(100) NULL,
  FieldType nvarchar(20) NULL,
  CompareOperator nvarchar(10) NULL,
  Obligatorio bit NOT NULL
)
