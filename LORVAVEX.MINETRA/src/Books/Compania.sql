CREATE TABLE Compania (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  Rfc nvarchar(13) NOT NULL,
  RazonSocial nvarchar(300) NULL
)
