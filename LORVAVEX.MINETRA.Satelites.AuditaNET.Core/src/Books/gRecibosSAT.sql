CREATE TABLE gRecibosSAT (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  UUID nvarchar(50) NOT NULL,
  RfcEmisor nvarchar(13) NULL,
  RfcReceptor nvarchar(13) NULL,
  NombreReceptor nvarchar(300) NULL,
  Total decimal(18,2) NULL,
  Version nvarchar(10) NULL,
  TipoNomina nvarchar(5) NULL,
  NumEmpleado nvarchar(15) NULL,
  Curp nvarchar(18) NULL,
  FechaPago datetime NULL,
  FechaInicialPago datetime NULL,
  FechaFinalPago datetime NULL,
  NumDiasPagados decimal(18,3) NULL,
  TotalPercepciones decimal(18,2) NULL,
  TotalDeducciones decimal(18,2) NULL,
  TotalOtrosPagos decimal(18,2) NULL
)
