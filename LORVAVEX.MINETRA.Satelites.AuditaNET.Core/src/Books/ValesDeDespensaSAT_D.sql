CREATE TABLE ValesDeDespensaSAT_D (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  UUID nvarchar(50) NOT NULL,
  Identificador nvarchar(20) NULL,
  Fecha datetime NULL,
  Rfc nvarchar(13) NULL,
  Curp nvarchar(18) NULL,
  Nombre nvarchar(100) NULL,
  NumSeguridadSocial nvarchar(15) NULL,
  Importe decimal(18,2) NULL
)
