CREATE TABLE Solicitud (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  IdSolicitud nvarchar(50) NULL,
  VerReporte bit NOT NULL
)
