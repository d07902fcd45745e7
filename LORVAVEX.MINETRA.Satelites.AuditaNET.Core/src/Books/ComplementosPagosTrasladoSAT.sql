CREATE TABLE ComplementosPagosTrasladoSAT (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  ImpuestoSAT nvarchar(5) NULL,
  TipoFactorSAT nvarchar(10) NULL,
  TasaOCuotaSAT decimal(18,6) NULL,
  ImporteSAT decimal(18,2) NULL,
  OperacionIdSAT int NULL
)
