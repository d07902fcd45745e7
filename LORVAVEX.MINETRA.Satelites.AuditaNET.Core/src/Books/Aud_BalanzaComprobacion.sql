CREATE TABLE Aud_BalanzaComprobacion (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  Anio int NOT NULL,
  Mes nvarchar(2) NOT NULL,
  RFC nvarchar(13) NOT NULL,
  TipoEnvio nvarchar(1) NULL,
  NoCertificado nvarchar(20) NULL,
  Certificado nvarchar(max) NULL,
  Version nvarchar(5) NULL,
  Sello nvarchar(max) NULL
)
CREATE TABLE Aud_BalanzaComprobacionCtas (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  HeaderId int NOT NULL,
  NumCta nvarchar(100) NOT NULL,
  SaldoIni decimal(18,2) NOT NULL,
  Debe decimal(18,2) NOT NULL,
  Haber decimal(18,2) NOT NULL,
  SaldoFin decimal(18,2) NOT NULL
)
