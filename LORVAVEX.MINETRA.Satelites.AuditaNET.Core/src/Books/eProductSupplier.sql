CREATE TABLE eProductSupplier (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  RFC nvarchar(13) NOT NULL,
  Codigo nvarchar(100) NOT NULL,
  Descripcion nvarchar(1000) NULL
)
