CREATE TABLE Paquete (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  IdVerificacion int NOT NULL,
  IdPaquete nvarchar(100) NOT NULL
)
