CREATE TABLE Aud_ImpuestoProducto (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  UUID nvarchar(50) NOT NULL,
  NoIdentificacion nvarchar(100) NULL,
  Impuesto nvarchar(20) NULL,
  TipoFactor nvarchar(10) NULL,
  TasaOCuota decimal(18,6) NULL,
  Base decimal(18,2) NULL,
  Importe decimal(18,2) NULL
)
