CREATE TABLE ComplementosPagosImpuestosSAT (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  TotalImpuestosRetenidosSAT decimal(18,2) NULL,
  TotalImpuestosTrasladadosSAT decimal(18,2) NULL,
  OperacionIdSAT int NULL
)
