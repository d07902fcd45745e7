CREATE TABLE ComercioExteriorMercanciaSAT (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  UUID nvarchar(50) NOT NULL,
  IdComercioExterior int NULL,
  NoIdentificacion nvarchar(100) NULL,
  FraccionArancelaria nvarchar(20) NULL,
  CantidadAduana decimal(18,3) NULL,
  UnidadAduana nvarchar(5) NULL,
  ValorUnitarioAduana decimal(18,2) NULL,
  ValorDolares decimal(18,2) NULL
)
