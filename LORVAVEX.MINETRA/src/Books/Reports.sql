CREATE TABLE Reports (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  Name nvarchar(150) NOT NULL,
  Description nvarchar(500) NULL,
  ReportType int NOT NULL,
  SQLStatement nvarchar(max) NULL,
  ActualizarPorChk bit NOT NULL
)
