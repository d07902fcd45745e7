CREATE TABLE Aud_ImpuestosRetenciones (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  UUID nvarchar(50) NOT NULL,
  Impuesto nvarchar(20) NULL,
  TasaOCuota decimal(18,6) NULL,
  Importe decimal(18,2) NULL,
  ImpuestoLocal bit NOT NULL DEFAULT 0
)
