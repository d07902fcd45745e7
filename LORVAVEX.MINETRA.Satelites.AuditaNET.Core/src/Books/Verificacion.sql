CREATE TABLE Verificacion (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  IdSolicitud nvarchar(50) NOT NULL,
  RFCSolicitante nvarchar(13) NULL,
  EstadoSolicitud nvarchar(10) NULL,
  CodigoEstadoSolicitud nvarchar(10) NULL,
  CodEstatus nvarchar(10) NULL,
  Mensaje nvarchar(500) NULL,
  NumeroCFDIs int NOT NULL,
  IdsPaquete nvarchar(max) NULL,
  EstatusAuditaNET int NOT NULL
)
