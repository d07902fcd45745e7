CREATE TABLE ComercioExteriorSAT (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  UUID nvarchar(50) NOT NULL,
  Version nvarchar(10) NULL,
  MotivoTraslado nvarchar(5) NULL,
  TipoOperacion nvarchar(5) NULL,
  ClaveDePedimento nvarchar(5) NULL,
  CertificadoOrigen int NULL,
  NumCertificadoOrigen nvarchar(40) NULL,
  NumeroExportadorConfiable nvarchar(50) NULL,
  Incoterm nvarchar(5) NULL,
  Subdivision int NULL,
  Observaciones nvarchar(300) NULL,
  TipoCambioUSD decimal(18,6) NULL,
  TotalUSD decimal(18,2) NULL
)
