CREATE TABLE GeneralConfig (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  ContrasenaSAT nvarchar(100) NULL,
  AutoImmportClient bit NOT NULL,
  AutoImmportSupplier bit NOT NULL,
  AutoImmportTrabajador bit NOT NULL,
  AutoImmportProduct bit NOT NULL,
  AutoImportSupplierProduct bit NOT NULL,
  AutoImportTrabajadorProduct bit NOT NULL,
  IntervalDays int NOT NULL,
  TryMonth bit NOT NULL,
  PartDay1 int NOT NULL,
  PartDay2 int NOT NULL,
  FolderFacturasEmitidas nvarchar(500) NULL,
  FolderFacturasRecibidas nvarchar(500) NULL,
  FolderRetencionesEmitidas nvarchar(500) NULL,
  FolderRetencionesRecibidas nvarchar(500) NULL
)
