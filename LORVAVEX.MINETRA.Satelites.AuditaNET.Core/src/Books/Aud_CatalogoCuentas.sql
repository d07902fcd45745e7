CREATE TABLE Aud_CatalogoCuentas (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  Anio int NOT NULL,
  Mes nvarchar(2) NOT NULL,
  RFC nvarchar(13) NOT NULL,
  NoCertificado nvarchar(20) NULL,
  Certificado nvarchar(max) NULL,
  Version nvarchar(5) NULL,
  Sello nvarchar(max) NULL
)
CREATE TABLE Aud_CatalogoCuentasCtas (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  HeaderId int NOT NULL,
  CodAgrup nvarchar(10) NOT NULL,
  NumCta nvarchar(100) NOT NULL,
  [Desc] nvarchar(400) NOT NULL,
  SubCtaDe nvarchar(100) NULL,
  Nivel int NOT NULL,
  Natur nvarchar(1) NOT NULL
)
