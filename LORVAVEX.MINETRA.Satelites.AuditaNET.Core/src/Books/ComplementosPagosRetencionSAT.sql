CREATE TABLE ComplementosPagosRetencionSAT (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  ImpuestoSAT nvarchar(5) NULL,
  ImporteSAT decimal(18,2) NULL,
  OperacionIdSAT int NULL
)
