CREATE TABLE ComplementosSAT (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  Descripcion nvarchar(100) NOT NULL,
  Valor nvarchar(20) NOT NULL
)
