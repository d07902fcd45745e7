CREATE TABLE Agrupaciones (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  Nombre nvarchar(100) NOT NULL,
  Origen nvarchar(20) NOT NULL,
  TipoDeComprobante nvarchar(20) NULL
)
