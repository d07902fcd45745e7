CREATE TABLE ComplementosPagosSAT (
  Num_Doc int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  VersionSAT nvarchar(10) NULL,
  OperacionIdSAT int NULL,
  OperacionBookIdSAT nvarchar(50) NULL,
  OperacionGenericIdSAT int NULL
)
