CREATE TABLE ValesDeDespensaSAT (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  UUID nvarchar(50) NOT NULL,
  TipoOperacion nvarchar(20) NULL,
  RegistroPatronal nvarchar(20) NULL,
  NumeroDeCuenta nvarchar(20) NULL,
  Total decimal(18,2) NULL
)
