CREATE TABLE eTrabajador (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  RFC nvarchar(13) NOT NULL,
  Nombre nvarchar(300) NULL
)
