CREATE TABLE Bitacora (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  Message nvarchar(1000) NULL,
  Evento nvarchar(50) NULL,
  FileName nvarchar(300) NULL,
  FullFileName nvarchar(1000) NULL,
  FechaImportacion datetime NULL,
  XML nvarchar(max) NULL,
  Origen nvarchar(20) NULL,
  FechaDeEvento datetime NULL,
  Usuario nvarchar(50) NULL
)
