CREATE TABLE MercanciaDescripcionEspecificaSAT (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  UUID nvarchar(50) NOT NULL,
  IdComercioExterior int NULL,
  NoIdentificacion nvarchar(100) NULL,
  Marca nvarchar(35) NULL,
  Modelo nvarchar(80) NULL,
  SubModelo nvarchar(50) NULL,
  NumeroSerie nvarchar(40) NULL
)
