-- A sample catalog file SAMPLE.CAT of owner 3 (load after schema.sql; see README "Start"). It also carries the
-- owner 1 row with its groups and one new owner 1 picture, as exported catalogs do. Keys lie in owner 3's band, 3 * 65536 +/- 32768.
INSERT INTO WTData (MainVersion, Version, Release, Language) VALUES (6, 1, '2026-02-01 00:00:00', 'EN');
INSERT INTO Owner (Nr, Description, OName, ODate, Currency, Expert) VALUES
  (1, 'Catalog A', 'CATA', '2026-01-01 00:00:00', 'EUR', 0), (3, 'Catalog B', 'CATB', '2026-02-01 00:00:00', 'USD', 0);
INSERT INTO MatchCodes (ID, Nr, OwnerNr, Code, Text) VALUES (196609, 1, 3, 'SK40', 'SK40 interface');
INSERT INTO Groups (ID, Nr, OwnerNr, Name1, Name2, Active, UpperGroup, GroupID, Pos) VALUES
  (196609, 1, 3, 'Shell mills', '', 1, 1, NULL, 1), (196610, 2, 3, 'Face mills', 'D50-D125', 1, 0, 196609, 1),
  (196611, 3, 3, 'Face mills 45', 'D63', 1, 0, 196610, 1),
  (65537, 1, 1, 'Holders', 'HSK63', 1, 1, NULL, 1), (65538, 2, 1, 'Collets', 'ER32', 1, 0, 65537, 1);
INSERT INTO PartPics (ID, Nr, OwnerNr, Name1, Name2, MDate, PicDetail) VALUES
  (196609, 1, 3, 'Face mill', 'D63', '2026-02-01 00:00:00', X'89504E47'), (65538, 2, 1, 'Collet', 'ER32', '2026-02-01 00:00:00', NULL);
INSERT INTO Parts (ID, Nr, UNr, MID, UID, OwnerNr, Descript, Design, DMC, CLength, MaskNr, Teeth, NameGiving, Cutter, GroupID, PartPicID, OPrice) VALUES
  (196609, 1, 0, 'FM63-45', 'C3-1', 3, 'Face mill D63 45 deg', 'FM-63', 63, 40, 7, 5, 1, 1, 196611, 196609, 250),
  (196610, 2, 0, 'SK40-FM22', 'C3-2', 3, 'Arbor SK40 D22', 'SK40-22', 22, 60, 1, 0, 0, 0, 196610, NULL, 120);
INSERT INTO Masks (Nr, Text, Code, DMCCmt, CLengthCmt, U1Cmt) VALUES (7, 'Face mill', 'FM', 'D', 'L', 'Insert'), (1, 'End mill (catalog)', 'EM', 'D', 'L', 'Catalog U1');
INSERT INTO MasksSub (Nr, MaskNr, MasksSubCode) VALUES (7, 7, 'FM1');
