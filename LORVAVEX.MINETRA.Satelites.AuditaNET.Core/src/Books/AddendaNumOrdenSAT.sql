CREATE TABLE AddendaNumOrdenSAT (
  NUM_DOC int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  UUID nvarchar(50) NOT NULL,
  NumOrden nvarchar(100) NULL
)
