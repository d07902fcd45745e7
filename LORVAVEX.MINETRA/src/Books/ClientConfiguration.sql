CREATE TABLE ClientConfiguration (
  Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  SmtpServer nvarchar(200) NULL,
  SmtpPort int NOT NULL DEFAULT 25,
  SmtpLogin nvarchar(200) NULL,
  SmtpPass nvarchar(200) NULL,
  SmtpSSL bit NOT NULL DEFAULT 0,
  AdministratorEmail nvarchar(1000) NULL
)
