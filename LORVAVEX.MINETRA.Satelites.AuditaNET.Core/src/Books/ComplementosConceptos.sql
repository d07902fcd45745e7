CREATE TABLE ComplementosConceptos (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  Elemento nvarchar(100) NOT NULL,
  Nombre nvarchar(20) NOT NULL
)
INSERT INTO ComplementosConceptos (Elemento, Nombre) VALUES ('Nomina', 'Recibos de Nómina')
