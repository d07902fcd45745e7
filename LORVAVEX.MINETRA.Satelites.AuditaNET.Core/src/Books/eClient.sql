CREATE TABLE eClient (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  RFC nvarchar(13) NOT NULL,
  Tipo nvarchar(10) NOT NULL,
  Nombre nvarchar(300) NULL
)
