CREATE TABLE Solicitud (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  IdSolicitud nvarchar(50) NULL,
  VerReporte bit NOT NULL,
  RFCSolicitante nvarchar(13) NOT NULL,
  RFCEmisor nvarchar(13) NULL,
  RFCReceptor nvarchar(13) NULL,
  FechaInicial datetime NOT NULL,
  FechaFinal datetime NOT NULL,
  CodEstatus nvarchar(10) NULL,
  Mensaje nvarchar(500) NULL,
  EstatusAuditaNET int NULL,
  DescEstatusAuditaNET nvarchar(50) NULL
)
