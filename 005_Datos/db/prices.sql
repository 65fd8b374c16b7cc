-- The price file template PricesTemplate.MDB (SQLite; see README "Start"): the owner's price facts and the part prices.
CREATE TABLE OwnerPrices (
  Nr INT PRIMARY KEY, PriceDate DATETIME, [Currency] VARCHAR(255) COLLATE NOCASE,
  Description VARCHAR(255) COLLATE NOCASE);
CREATE TABLE PartsPrices (
  ID INT PRIMARY KEY, Nr INT, OPrice DOUBLE, OStock VARCHAR(255) COLLATE NOCASE);
