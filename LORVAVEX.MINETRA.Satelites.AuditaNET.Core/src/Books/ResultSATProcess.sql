CREATE TABLE ResultSATProcess (
  ProcessId int NOT NULL PRIMARY KEY,
  InitialDate datetime NOT NULL,
  FinalDate datetime NOT NULL,
  StartOn datetime NULL,
  ProcessUser nvarchar(50) NULL,
  FoundInvoices int NOT NULL,
  FoundReceived int NOT NULL,
  FoundCancelled int NOT NULL,
  Downloaded int NOT NULL,
  Imported int NOT NULL
)
