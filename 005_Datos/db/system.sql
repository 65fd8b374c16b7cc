-- Jet's workgroup information file (system.mdw) as the OleDb stand-in reads it (stubs/OleDb/OleDbConnection.cs):
-- the accounts a log-on must match. Account names are compared without case, passwords with case.
CREATE TABLE MSysAccounts (Name VARCHAR(255) COLLATE NOCASE PRIMARY KEY, Password VARCHAR(255));
INSERT INTO MSysAccounts (Name, Password) VALUES ('Admin', 'wtadmin'), ('User', 'user');
