-- Sample data of the WTData database: load after schema.sql (see README "Start").
-- CutData.Metric set means inch values (CutData.IsMetric is !Metric).
-- Catalog keys (ID) lie in the owner's band, OwnerNr * 65536 +/- 32768 (FKOwner).
-- Users: Admin with an empty password, User with the password "user" (PHash as AppUser.CreatePasswordHash makes it).
INSERT INTO WTData (MainVersion, Version, Release, Language) VALUES (6, 2, '2026-01-15 00:00:00', 'EN');
INSERT INTO LanriNor (MainVersion, Version, WTInitialized) VALUES (6, 2, 1);
INSERT INTO AppSettings (Setting, ValB, ValC, ValL) VALUES ('TrackMode', NULL, NULL, 0), ('TrackParts', 1, NULL, NULL);

INSERT INTO AppUsers (AppUserId, Name, Comment, PHash) VALUES
  (1, 'Admin', 'Administrator', '475a8640ae7caa13254788921d232ba8'),
  (2, 'User', 'Operator', 'a794bca2f57203c5383ba9d9d91403d6');
INSERT INTO AppUserRoles (UserRoleId, UserRole, DisplayName, Description) VALUES
  (1, 'Admins', 'Admins', 'Administrators'), (2, 'Users', 'Users', 'Users');
INSERT INTO AppUserRights (AppRightId, Name, Description) VALUES (1, 'EditTools', 'Edit tools'), (2, 'EditUsers', 'Edit users');
INSERT INTO AppUserRoleLinks (AppUserId, UserRoleId) VALUES (1, 1), (2, 2);
INSERT INTO AppRoleRightLinks (UserRoleId, AppRightId) VALUES (1, 1), (1, 2), (2, 1);

INSERT INTO LangTexts (App, Lang, Obj, Name, Caption, ToolTip, HelpContextId) VALUES
  ('WTT', 'EN', 'App', 'Name', 'Tool management', '', 0), ('WTT', 'EN', 'Msg', '090', 'Record not found', '', 0);

-- English texts of the screens (WTLanguage): captions by form and control name, messages ("Msg", "BoxMsg") by number.
INSERT INTO LangTexts (App, Lang, Obj, Name, Caption, ToolTip, HelpContextId) SELECT 'WTT', 'EN', column1, column2, column3, '', 0 FROM (VALUES
  ('frmAppUsers', 'frmAppUsers', 'Users'), ('frmAppUsers', 'btnUserRoles', 'User Roles'), ('frmAppUsers', 'btnRoleRights', 'Role Rights'),
  ('frmAppUsers', 'btnClose', 'Close'),
  ('frmRoles', 'frmRoles', 'User Roles'), ('frmRoles', 'lblAvailRoles', 'Available Roles'), ('frmRoles', 'btnNew', 'New...'),
  ('frmRoles', 'btnDelete', 'Delete'), ('frmRoles', 'lblAssignedUsers', 'Assigned Users'), ('frmRoles', 'btnRUChange', 'Change'),
  ('frmRoles', 'lblAvailUsers', 'Available Users'), ('frmRoles', 'btnUNew', 'New...'), ('frmRoles', 'btnUChange', 'Change'),
  ('frmRoles', 'btnUDelete', 'Delete'), ('frmRoles', 'cmtNameWithStar', '* = No password assigned' || char(13, 10) || '! = Login only allowed with AD'),
  ('frmRoles', 'btnClose', 'Close'),
  ('frmRolesAdd', 'frmRolesAdd', 'New Role'), ('frmRolesAdd', 'lblName', 'Name'), ('frmRolesAdd', 'lblDescription', 'Description'),
  ('frmRolesAdd', 'btnOK', 'OK'), ('frmRolesAdd', 'btnCancel', 'Cancel'),
  ('frmAddUser', 'lblName', 'User'), ('frmAddUser', 'lblPassword', 'Password'), ('frmAddUser', 'lblConfirm', 'Confirm'),
  ('frmAddUser', 'btnOK', 'OK'), ('frmAddUser', 'btnCancel', 'Cancel'), ('frmRoleRights', 'btnClose', 'Close'),
  ('ChangeUser', 'ChangeUser', 'Change User'), ('ChangeUser', 'cmtUserName', 'User'), ('ChangeUser', 'cmtComment', 'Comment'),
  ('ChangeUser', 'chkChangePwd', 'Change password'), ('ChangeUser', 'chkNoLogin', 'No login'), ('ChangeUser', 'cmtOldPwd', 'Old password'),
  ('ChangeUser', 'cmtNewPwd', 'New password'), ('ChangeUser', 'cmtRepeatPwd', 'Repeat password'),
  ('ChangeUser', 'lblPWDNoMatch', 'The passwords do not match.'), ('ChangeUser', 'btnOk', 'OK'), ('ChangeUser', 'btnCancel', 'Cancel'),
  ('ChangePassword', 'ChangePassword', 'Change Password'), ('ChangePassword', 'cmtOldPwd', 'Old password'),
  ('ChangePassword', 'cmtNewPwd', 'New password'), ('ChangePassword', 'cmtRepeatPwd', 'Repeat password'),
  ('ChangePassword', 'lblPWDNoMatch', 'The passwords do not match.'), ('ChangePassword', 'btnOk', 'OK'), ('ChangePassword', 'btnCancel', 'Cancel'),
  ('SetSentinelServer', 'SetSentinelServer', 'Set Sentinel Server'), ('SetSentinelServer', 'rbtLocal', 'Local'),
  ('SetSentinelServer', 'rbtBackup', 'Backup server'), ('SetSentinelServer', 'rbtServer', 'Server'), ('SetSentinelServer', 'btnOK', 'OK'),
  ('SetSentinelServer', 'btnCancel', 'Cancel'),
  ('ExpertHandlingForm', 'ExpertHandlingForm', 'Expert Handling'), ('ExpertHandlingForm', 'lbl_lboMissing', 'Experts available but not on the disk'),
  ('ExpertHandlingForm', 'lbl_lboInstalled', 'Experts on the disk'), ('ExpertHandlingForm', 'btnOk', 'Close'),
  ('SelectOwnerForm', 'SelectOwnerForm', 'Select Owner'), ('SelectOwnerForm', 'btnOK', 'OK'), ('SelectOwnerForm', 'btnEsc', 'Cancel'),
  ('SelectOwnerForm', 'btnPrint', 'Print'),
  ('ToolSelectionForm', 'ToolSelectionForm', 'Search for assemblies'), ('ToolSelectionForm', 'chkAllClasses', 'All'),
  ('ToolSelectionForm', 'lblMachineType', 'Machine type'), ('ToolSelectionForm', 'chkAllMachineTypes', 'All'), ('ToolSelectionForm', 'lblState', 'State'),
  ('ToolSelectionForm', 'chkAllStates', 'All'), ('ToolSelectionForm', 'lblCuttingConditions', 'With cutting conditions for'),
  ('ToolSelectionForm', 'chkAllMaterials', 'All'), ('ToolSelectionForm', 'btnSearch', 'Search'), ('ToolSelectionForm', 'chkPreferredOnly', 'Preferred only'),
  ('ToolSelectionForm', 'tabToolImage', 'Graphic'), ('ToolSelectionForm', 'tabToolData', 'Tool Data'), ('ToolSelectionForm', 'tabCutData', 'Cut Data'),
  ('ToolSelectionForm', 'btnOK', 'OK'), ('ToolSelectionForm', 'btnEsc', 'Cancel'),
  ('ToolListSelectionForm', 'ToolListSelectionForm', 'Search for tool lists'), ('ToolListSelectionForm', 'chkAllMachineTypes', 'All'),
  ('ToolListSelectionForm', 'btnSearch', 'Search'), ('ToolListSelectionForm', 'btnOK', 'OK'), ('ToolListSelectionForm', 'btnEsc', 'Cancel'),
  ('MachineSelectionForm', 'MachineSelectionForm', 'Search for machines'), ('MachineSelectionForm', 'btnSearch', 'Search'),
  ('MachineSelectionForm', 'btnOK', 'OK'), ('MachineSelectionForm', 'btnEsc', 'Cancel'),
  ('ClassSearchBaseForm', 'ClassSearchBaseForm', 'Class search'), ('ClassSearchBaseForm', 'lbl_Lbos', 'Class groups and classes'),
  ('ClassSearchBaseForm', 'btn_OK', 'Select'), ('ClassSearchBaseForm', 'btn_Cancel', 'Cancel'),
  ('MaterialForm', 'MaterialForm', 'Materials'), ('MaterialForm', 'tabClassification', 'Classification'), ('MaterialForm', 'tabMaterials', 'Materials'),
  ('MaterialForm', 'chkMineOnly', 'Mine only'), ('MaterialForm', 'btnEdit', 'Edit'), ('MaterialForm', 'btnOK', 'Select'), ('MaterialForm', 'btnCancel', 'Cancel'),
  ('EditMaterialForm', 'EditMaterialForm', 'Edit Material'), ('EditMaterialForm', 'btnNew', 'New'), ('EditMaterialForm', 'btnSave', 'Save'),
  ('EditMaterialForm', 'btnDelete', 'Delete'), ('EditMaterialForm', 'btnCopy', 'Copy'), ('EditMaterialForm', 'btnPrev', '<'), ('EditMaterialForm', 'btnNext', '>'),
  ('EditMaterialForm', 'btnSearchMaterials', 'Materials'), ('EditMaterialForm', 'lblMatClass', 'Material class'), ('EditMaterialForm', 'lblQuality', 'Quality'),
  ('EditMaterialForm', 'lblDescription', 'Description'), ('EditMaterialForm', 'lblStNr', 'Material No.'), ('EditMaterialForm', 'lblDIN', 'DIN'),
  ('EditMaterialForm', 'lblAFNOR', 'AFNOR'), ('EditMaterialForm', 'lblBS', 'BS'), ('EditMaterialForm', 'lblJIS', 'JIS'), ('EditMaterialForm', 'lblSS', 'SS'),
  ('EditMaterialForm', 'lblGOST', 'GOST'), ('EditMaterialForm', 'lblUNS', 'UNS'), ('EditMaterialForm', 'lblANSI', 'ANSI'), ('EditMaterialForm', 'lblUNI', 'UNI'),
  ('EditMaterialForm', 'lblUser', 'User'), ('EditMaterialForm', 'btnOK', 'OK'), ('EditMaterialForm', 'btnCancel', 'Cancel'),
  ('Msg', '100', 'User {0} is not found.'), ('Msg', '403', 'There already exists a User Role stored as "<1>"'),
  ('Msg', '412', 'Do you really want to delete the role "<1>" including all rights for this role?'),
  ('Msg', '451', 'Do you really want to delete the user "<1>"?'), ('Msg', '452', 'The user "<1>" must not be deleted.'),
  ('Msg', '453', 'The role "<1>" must not be deleted.'), ('Msg', '450', 'There already exists a user stored as "<1>"'),
  ('Msg', '454', 'Enter the user''s name.'), ('Msg', '455', 'The passwords differ.'), ('Msg', '140', 'Symbol Only'), ('Msg', '141', 'Release'),
  ('Msg', '020', 'Component'), ('Msg', '021', 'Tool'), ('Msg', '024', 'Should the text in the user interface be replaced?'),
  ('Msg', '025', 'Catalog can not be deleted, there are {0} records ' || char(10) || 'in the folder "- {1} -" referring to it.' || char(10, 10) || 'Do you want to view these records?'),
  ('Msg', '026', 'Import Catalog'), ('Msg', '027', 'Generate Catalog'), ('Msg', '028', 'Should the text in the userfields U1Cmt to U9Cmt be replaced?'),
  ('Msg', '069', 'Database with Prices'),
  ('Msg', '087', 'Depending on the catalog size, the import may take a long time. Start this function only if there is enough time.'),
  ('Msg', '088', 'Depending on the catalog size, deleting may take a long time. Start this function only if there is enough time.'),
  ('Msg', '091', 'Continue anyway?'), ('Msg', '267', 'Load the following price list file?'), ('Msg', '400', 'An error has occured: '),
  ('Msg', '420', 'Initialization'), ('Msg', '421', 'Importing {0}'), ('Msg', '422', 'Exporting {0}'), ('Msg', '423', 'Deleting {0}'),
  ('Msg', '424', 'Owner'), ('Msg', '425', 'MatchCodes'), ('Msg', '426', 'Groups'), ('Msg', '427', 'Components'), ('Msg', '428', 'Pictures'),
  ('Msg', '429', 'New Datos Pictures'), ('Msg', '430', 'Datos Pictures'), ('Msg', '431', 'Owner price information'), ('Msg', '432', 'WTData'),
  ('Msg', '433', 'Prices'), ('Msg', '434', 'Prices of Components'), ('Msg', '435', 'Masks'), ('Msg', '436', 'MasksSub'),
  ('BoxMsg', '021', 'File name is not valid.'),
  ('BoxMsg', '023', 'The catalog version is outdated. Please get an updated version.' || char(13, 10, 13, 10) || 'Requirement: Structure version 1.15'),
  ('BoxMsg', '036', 'Error executing the function! Reason unknown.'),
  ('BoxMsg', '061', 'Catalog data for this price list is not available in the database.'),
  ('BoxMsg', '067', 'The catalog version is newer than the LanriNor version. Get an new LanriNor version.'),
  ('BoxMsg', '068', 'The {0} database doesn''t have enough free space to import the catalog.' || char(10, 10) || 'To create free space, you can' || char(10) || '- delete unused catalogs or' || char(10) || '- migrate the database to {1}'));
INSERT INTO LangTexts (App, Lang, Obj, Name, Caption, ToolTip, HelpContextId) VALUES ('ZENDAVIA', 'EN', 'Msg', '002', 'New material', '', 0);

INSERT INTO RCStates (ID, Name) VALUES (1, 'Edit'), (2, 'Release'), (3, 'Lock'), (4, 'Archive');
INSERT INTO CoolentTypes (Nr, CoolentName) VALUES (1, 'Emulsion'), (2, 'Air'), (3, 'Oil');
INSERT INTO TypeOfCut (Nr, TypeOfCut) VALUES (1, 'Roughing'), (2, 'Finishing');

INSERT INTO Owner (Nr, Description, OName, ODate, Currency, Expert) VALUES
  (0, 'Own parts', 'WT', '2026-01-01 00:00:00', 'EUR', 0), (1, 'Catalog A', 'CATA', '2026-01-01 00:00:00', 'EUR', 0);
INSERT INTO Groups (ID, Nr, OwnerNr, Name1, Name2, Active, UpperGroup, GroupID, Pos) VALUES
  (65537, 1, 1, 'Holders', 'HSK63', 1, 1, NULL, 1), (65538, 2, 1, 'Collets', 'ER32', 1, 0, 65537, 1);
INSERT INTO MatchCodes (ID, Nr, OwnerNr, Code, Text) VALUES (65537, 1, 1, 'HSK63', 'HSK63 interface');
INSERT INTO PartPics (ID, Nr, OwnerNr, Name1, Name2, MDate, Ref1X, Ref1Z) VALUES (65537, 1, 1, 'Holder', 'HSK63', '2026-01-01 00:00:00', 0, 0);
INSERT INTO Masks (Nr, Text, Code, DMCCmt, CLengthCmt) VALUES (1, 'End mill', 'EM', 'D', 'L'), (5, 'Drill', 'DR', 'D', 'L');
INSERT INTO MasksSub (Nr, MaskNr, MasksSubCode) VALUES (1, 1, 'EM1');

INSERT INTO ClassGroups1 (Nr, Name) VALUES (1, 'Milling');
INSERT INTO ClassGroups2 (Nr, Name, ClassGroup1Nr) VALUES (1, 'End mills', 1), (2, 'Drills', 1);
INSERT INTO Classes (Nr, Name, Comment, ClassGroup2Nr) VALUES (1, 'Flat end mill', '', 1), (2, 'Twist drill', '', 2);
INSERT INTO Machines (Nr, Name, Rem, DisableTools, DisableToolLists, MatchC, Clutch) VALUES
  (1, 'Mill 1', 'Vertical mill', 0, 0, 65537, 65537), (2, 'Lathe 1', 'No tools', 1, 0, 2, 2);

INSERT INTO Tools (Nr, DMC, CLength, CRadius, CWidth, CArc, LColl, CMainArc, Descript, Design, Sort, MaskNr, Teeth, NonMetric,
    [T-Number], ToolLife, CoolentType, Drawing, ClassNr, MachineNr, Preferred, DModified, MDate, MSign) VALUES
  (1, 10, 75, 0, 10, 0, 30, 90, 'End mill D10', 'EM-10', 'EM', 1, 4, 0, 1, 60, 1, X'0A0B0C0D', 1, 1, 1, 0, '2026-01-10 00:00:00', 'Admin'),
  (2, 0.25, 2.5, 0, 0.25, 0, 1, 90, 'End mill 1/4 in', 'EM-025', 'EM', 1, 2, 1, 2, 60, 0, NULL, 1, 1, 0, 0, '2026-01-10 00:00:00', 'Admin'),
  (3, 8, 90, 0, 8, 118, 40, 118, 'Twist drill D8', 'DR-8', 'DR', 5, 2, 0, 3, 30, 1, NULL, 2, 1, 1, 0, '2026-01-10 00:00:00', 'Admin');
INSERT INTO Parts (ID, Nr, UNr, UClass, MID, UID, OwnerNr, Descript, Design, DMC, CLength, NeckDia, ZMin, MaskNr, Teeth, NameGiving, Cutter,
    AddOn, MeasurePoint, NonMetric) VALUES
  (65537, 1, 1001, NULL, 'HSK63-ER32', 'U1001', 1, 'Holder HSK63 ER32', 'H-1', 40, 100, 0, 0, 1, 0, 0, 0, 0, 0, 0),
  (2, 2, 1002, 1, 'EM10-4F', 'U1002', 0, 'End mill D10 4 flutes', 'EM-10', 10, 75, 9.5, 0, 1, 4, 1, 1, 0, 0, 0),
  (3, 3, 1003, 2, 'DR8', 'U1003', 0, 'Twist drill D8', 'DR-8', 8, 90, 7.8, 0, 5, 2, 1, 1, 0, 0, 0);
INSERT INTO ToolParts (ToolNr, Pos, PartID, Nbr) VALUES (1, 1, 65537, 1), (1, 2, 2, 1), (3, 1, 65537, 1), (3, 2, 3, 1);
INSERT INTO RCTools (ID, ToolsNr, Revision, ChangeDate, LanriNorUser, WindowsUser, ChangeReason, ChangeFromState, ChangeToState, Mode) VALUES
  (1, 1, 1, '2026-01-10 00:00:00', 'Admin', 'admin', 'New', 1, 1, 0),
  (2, 1, 2, '2026-01-11 00:00:00', 'Admin', 'admin', 'Released', 1, 2, 0);
INSERT INTO RCParts (ID, PartID, Revision, ChangeDate, LanriNorUser, ChangeFromState, ChangeToState, Mode) VALUES
  (1, 2, 1, '2026-01-10 00:00:00', 'Admin', 1, 1, 0);

INSERT INTO MatGroups1 (Nr, Pos, Description) VALUES (1, 1, 'Steel'), (2, 2, 'Aluminium');
INSERT INTO MatGroups2 (Nr, Pos, Description, MatGroup1Nr) VALUES (1, 1, 'Unalloyed steel', 1), (2, 2, 'Wrought aluminium', 2);
INSERT INTO MatClasses (Nr, DMC, Description, Quality, MatGroup2Nr, Pos) VALUES
  (1, 'P1', 'Steel up to 500 N/mm2', 'unalloyed', 1, 1), (2, 'N1', 'Aluminium alloys', 'wrought', 2, 2);
INSERT INTO Materials (Nr, MatClassNr, Description, Quality, StNr, DIN, AFNOR, User) VALUES
  (1, 1, 'Carbon steel', 'C45', '1.0503', 'C45', 'XC45', ''),
  (2, 1, 'Free cutting steel', '11SMn30', '1.0715', '11SMn30', 'S250', ''),
  (3, 2, 'Aluminium', 'AlMg3', '3.3535', 'AlMg3', '5754', 'Admin');
INSERT INTO CutData (Nr, ToolNr, PartId, MatClassNr, MaterialNr, Vc, ap, ae, DM, fz, [Time], P, F, L, tc, Teeth, S, Metric,
    Rem, CoolentType, TypeOfCut) VALUES
  (1, 1, NULL, 1, 1, 120, 5, 2, 10, 0.05, 0, 0, 764, 0, 0, 4, 3820, 0, '', 1, 1),
  (2, 1, NULL, 2, 3, 400, 5, 2, 10, 0.08, 0, 0, 4074, 0, 0, 4, 12732, 0, '', 1, 1),
  (3, 3, NULL, 1, 1, 80, 0, 0, 8, 0.12, 0, 0, 764, 0, 0, 1, 3183, 0, '', 1, 1),
  (4, 2, NULL, 1, 1, 394, 0.2, 0.1, 0.25, 0.002, 0, 0, 48, 0, 0, 2, 6020, 1, '', 2, 2);

INSERT INTO ToolLists (Nr, Ident, Descript, MatClassNr, MaterialNr, MachineNr, NCP, [Order]) VALUES
  (1, 'TL-001', 'Housing', 1, 1, 1, 'P1000', 'A-17');
INSERT INTO ToolList (Nr, ToolListNr, ToolNr, T, Pos, S) VALUES (1, 1, 1, 1, 1, 0), (2, 1, 3, 2, 2, 0);
INSERT INTO RCToolLists (ID, ToolListsNr, Revision, ChangeDate, LanriNorUser, ChangeFromState, ChangeToState, Mode) VALUES
  (1, 1, 1, '2026-01-12 00:00:00', 'Admin', 1, 1, 0);

INSERT INTO LocationTypes (LocationTypeId, Name) VALUES (1, 'Group'), (2, 'Tool crib'), (3, 'Machine'), (4, 'Stock'), (5, 'Stock section');
INSERT INTO Locations (LocationId, Name, LocationTypeId, Dimensions, RealPlaces) VALUES (1, 'Mill 1 magazine', 3, 1, 24), (2, 'Crib', 2, 2, 100);
INSERT INTO LocationPlaces (ID, LocationId, Dim1, Dim2, Dim3, Name) VALUES (1, 1, 1, 0, 0, 'P1');
INSERT INTO ToolDuplos (ID, ToolNr, DuploNr, CurLoc, CurPlace, T, ToolLife) VALUES (1, 1, 1, 1, 1, 1, 0.6);
INSERT INTO Workstations (WorkstationId, Name, Comment, FontSize, SiteNr) VALUES (1, 'PC-007', 'Shop floor', 8, 0);
INSERT INTO JobMaster (ID, Name, JobType) VALUES (1, 'Standard', 0);
INSERT INTO Jobs (ID, OrderNo, Qty, Status, ToolListNr, GDate, GUser) VALUES (1, 'ORD-1', 10, 0, 1, '2026-01-12 00:00:00', 'Admin');

INSERT INTO NCMachines (Nr, Name, Descript) VALUES (1, 'Mill 1', 'Vertical mill');
INSERT INTO NCFolderStati (Nr, Pos, Descript) VALUES (1, 1, 'New'), (2, 2, 'Released');
INSERT INTO NCObjectTypes (Nr, Caption, Descript, InternalServerType, FileExtension, FileNameType, FileNameLengthMax, EnableRCTool) VALUES
  (1, 'NC', 'NC program', 0, '.nc', 0, 64, 0);
INSERT INTO NCObjectVerbs (Nr, Name, Descript) VALUES (1, 'Open', 'Open file');
INSERT INTO NCObjectTypeVerbs (Nr, NCObjectTypeNr, NCObjectVerbNr, Parameter) VALUES (1, 1, 1, '');
INSERT INTO NCMachinePath (Nr, NCMachineNr, NCObjectTypeNr, FilePath) VALUES (1, 1, 1, 'nc');
INSERT INTO NCFolders (Nr, NCMachineNr, Name, [No], Descript1, NCFolderStatusNr) VALUES (1, 1, '1000', 1, 'Housing', 1);
INSERT INTO NCObjectsFiles (Nr, NCFolderNr, NCObjectTypeNr, FileName, RelDir, Comment, Revision) VALUES (1, 1, 1, 'O1000', '', 'Roughing', 0);
INSERT INTO NCRoleMachines (UserRoleId, NCMachineNr) VALUES (1, 1);
INSERT INTO NCRoleObjectTypes (UserRoleId, NCObjectTypeNr) VALUES (1, 1);
INSERT INTO NCRoleObjectTypeVerbs (UserRoleId, NCObjectTypeVerbNr) VALUES (1, 1);
INSERT INTO NCRoleFolderStati (UserRoleId, NCFolderStatusNr) VALUES (1, 1), (1, 2);

-- 004
INSERT INTO Sites (Nr, [Name]) VALUES (1, 'Main plant'), (2, 'North plant');
INSERT INTO SiteUserRoleLinks (UserRoleId, SiteNr) VALUES (1, 1);
INSERT INTO SiteParts (SiteNr, PartId, Price, Place, PSUsed, Stock, Available) VALUES
  (1, 65537, 120.5, 'A-01', 1, 4, 3), (2, 65537, 99, 'N-07', 1, 1, 1), (1, 2, 35, 'B-02', 0, 0, 0);
INSERT INTO CAMs (ID, [Name], Tag, Visible) VALUES (1, 'Alphacam', 'AC', 1);
INSERT INTO CAMTools (ID, CamID, ToolNr, Transferred, UserModel) VALUES (1, 1, 1, 1, 0), (2, 1, 3, 1, 0);
INSERT INTO JobSteps (ID, JobMasterId, JobStep, AutoNext, PreHalt, PreHidden, PostErr, PostHidden) VALUES
  (1, 1, 0, 0, 1, 0, 1, 0), (2, 1, 10, 0, 1, 0, 1, 0), (3, 1, 50, 1, 1, 0, 1, 0);
UPDATE ToolList SET [Time]=600, OperatingTime=1800 WHERE Nr=1;
UPDATE ToolList SET OperatingTime=900 WHERE Nr=2;
UPDATE ToolList SET S=1, IsJobToolList=1 WHERE Nr=1;
UPDATE Tools SET Price=80, Weight=0.4 WHERE Nr=1;
INSERT INTO CustomData (ID, ToolListNr, [Name], [Value]) VALUES (1, 1, 'Coolant', 'Oil'), (2, 2, 'Coolant', 'Air');
INSERT INTO JobDuplos (ID, JobId, ToolListTool, DuploID) VALUES (1, 1, 2, 1);
UPDATE Parts SET UActiv=1;
