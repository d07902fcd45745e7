CREATE TABLE Conf_Import_SP (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  Servidor nvarchar(100) NULL,
  Service_Name nvarchar(100) NULL,
  [DataBase] nvarchar(100) NULL,
  Puerto nvarchar(10) NULL,
  Protocolo nvarchar(10) NULL,
  USR nvarchar(100) NULL,
  Password nvarchar(100) NULL,
  Origen nvarchar(20) NULL,
  TablaCancelaciones nvarchar(128) NULL,
  MultiEmpresa bit NOT NULL DEFAULT 0,
  LicenciaM nvarchar(100) NULL,
  Id_Proyecto int NOT NULL DEFAULT 0
)
