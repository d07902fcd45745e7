CREATE TABLE gMaestraSAT (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  UUID nvarchar(50) NOT NULL,
  RfcEmisor nvarchar(13) NULL,
  NombreEmisor nvarchar(300) NULL,
  RfcReceptor nvarchar(13) NULL,
  NombreReceptor nvarchar(300) NULL,
  FechaEmision datetime NULL,
  FechaCertificacion datetime NULL,
  Monto decimal(18,2) NULL,
  EfectoComprobante nvarchar(10) NULL,
  Estatus nvarchar(50) NULL,
  FechaCancelacion datetime NULL,
  Origen nvarchar(20) NULL,
  Mes nvarchar(20) NULL,
  Año nvarchar(4) NULL
)
