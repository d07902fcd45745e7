CREATE TABLE FileFieldAttachment (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  BookId uniqueidentifier NOT NULL,
  Level nvarchar(1) NOT NULL,
  RecordId int NOT NULL,
  FieldName nvarchar(128) NOT NULL,
  FileName nvarchar(260) NOT NULL,
  FileData varbinary(max) NULL
)
