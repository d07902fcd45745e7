CREATE TABLE Books (
  Id uniqueidentifier NOT NULL PRIMARY KEY,
  Name nvarchar(100) NOT NULL,
  HeaderTableName nvarchar(128) NOT NULL
)
