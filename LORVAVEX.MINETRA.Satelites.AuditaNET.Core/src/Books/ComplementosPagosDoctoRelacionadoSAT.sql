CREATE TABLE ComplementosPagosDoctoRelacionadoSAT (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  IdDocumentoSAT nvarchar(50) NULL,
  SerieSAT nvarchar(25) NULL,
  FolioSAT nvarchar(40) NULL,
  MonedaDRSAT nvarchar(5) NULL,
  TipoCambioDRSAT decimal(18,6) NULL,
  MetodoDePagoDRSAT nvarchar(5) NULL,
  NumParcialidadSAT int NULL,
  ImpSaldoAntSAT decimal(18,2) NULL,
  ImpPagadoSAT decimal(18,2) NULL,
  ImpSaldoInsolutoSAT decimal(18,2) NULL,
  OperacionIdSAT int NULL
)
