CREATE TABLE gComprobanteSATENC_D (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  UUID nvarchar(50) NOT NULL,
  ClaveProdServ nvarchar(10) NULL,
  NoIdentificacion nvarchar(100) NULL,
  Cantidad decimal(18,6) NULL,
  Unidad nvarchar(20) NULL,
  Descripcion nvarchar(1000) NULL,
  ValorUnitario decimal(18,6) NULL,
  Importe decimal(18,2) NULL
)
