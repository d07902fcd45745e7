CREATE TABLE Aud_FielTemporal (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  RFC nvarchar(13) NOT NULL,
  ClavePrivada nvarchar(100) NULL,
  RutaCertificado nvarchar(260) NULL,
  RutaKey nvarchar(260) NULL
)
