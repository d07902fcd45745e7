CREATE TABLE eProduct (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  Codigo nvarchar(100) NOT NULL,
  Descripcion nvarchar(1000) NULL
)
