CREATE TABLE ConfigERP (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  TxtPath nvarchar(500) NULL,
  ExitososPath nvarchar(500) NULL,
  ErroresPath nvarchar(500) NULL
)
