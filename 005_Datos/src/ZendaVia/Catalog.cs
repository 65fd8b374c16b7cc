/*
 * Moves catalog data between the main database and a separate Access file in both directions: .CAT
 * files for catalogs and .PRI files for prices. It can also delete one owner's catalog from the
 * main database. Each import or export opens the file into WTDPCat through OpenConnection and
 * links the file's tables into the main connection under the cat_ prefix with LinkedTablesAction.
 * It then calls ImportTableData once per table, which builds UPDATE and INSERT statements from
 * CatalogProperties templates over the columns both tables share. Groups are copied as a tree,
 * parent before children, and the selected owner number scopes most statements.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Datos.WTNT.Util;
using Datos.ZendaVia.WTEntities;

namespace Datos.ZendaVia {

    /// <summary>
    /// The export / import of catalogs.
    /// </summary>
    public class Catalog : ICaller {
        /// <summary>
        /// Static logger shared by all instances. ImportTableData logs per-table insert and update
        /// counts to it, DeleteCat logs deleted counts, and ExportPrices logs its progress and any
        /// failure.
        /// </summary>
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Expected catalog extension in upper case. OpenExportCat compares it with the upper-cased
        /// extension of the chosen path, so ".cat" and ".CAT" both pass.
        /// </summary>
        private const String DEF_FILE_EXT       = ".CAT";
        /// <summary>
        /// Template files for catalogs and for price files. OpenExportCat copies them from the
        /// folder of WTDP.ServerPath to the chosen export path.
        /// </summary>
        private const String TEMPLATE_FILE      = "Template.MDB";
        private const String PRICES_TEMPLATE_FILE = "PricesTemplate.MDB";
        /// <summary>
        /// Fixed file paths that replace the file dialogs when WTDebug.Is_alk_local is set. In
        /// order they serve catalog import, catalog export, price import and price export.
        /// </summary>
        private const String DEBUG_CAT_PATH     = @"r:\WTUS\SAMPLE-D.CAT";
        private const String DEBUG_GENCAT_PATH  = @"r:\WTUS\GENERATED.CAT";
        private const String DEBUG_PRICES_PATH  = @"r:\WTUS\DATOS.PRI";
        private const String DEBUG_GENPRICES_PATH = @"r:\WTUS\GENERATED.PRI";

        /// <summary>
        /// Table and key column of the group tree. InsertGroups and InsertGroupLevel bind each
        /// row's key as the parameter "@" + this name.
        /// </summary>
        private const String groups_tblName     = "Groups";
        private const String groups_keyFieldName= "ID";
        /// <summary>
        /// Prefix for the link names passed to LinkedTablesAction. ImportTableData then addresses
        /// the linked file tables by these names, e.g. cat_Parts, next to the main tables of the
        /// same base name.
        /// </summary>
        private const String link_prefix        = "cat_";

        /// <summary>
        /// Cached group transfer statements. Being static, they are shared by every instance.
        /// InsertGroups clears both before walking a tree and InsertGroupLevel builds each on first
        /// need, so they match the table pair of the current walk.
        /// </summary>
        private static String InsertQ           = null;
        private static String UpdateQ           = null;

        /// <summary>
        /// WTDP is the main database. WTDPCat is the catalog or price file, and every
        /// OpenConnection call replaces it with a new provider.
        /// </summary>
        private WTADODataProvider WTDP;
        private WTADODataProvider WTDPCat;
        protected WTLanguage WTL;
        
        /// <summary>
        /// Path of the catalog or price file. An empty string makes the open methods ask the user
        /// through a file dialog.
        /// </summary>
        public String FilePath { get; set; }

        /// <summary>
        /// Progress display driven by the import, export and delete methods. Each sets its step
        /// count with Init and hides the display in a finally block.
        /// </summary>
        private IProgressIndicator progress;

        /** Caller implementation */
        public Object Parent { get; set; }
        /// <summary>
        /// Owner whose catalog is imported, exported or deleted. It stays -1 until a constructor,
        /// Update or the owner dialog sets it.
        /// </summary>
        private int selectedOwnerNr = -1;

        /// <summary>
        /// Default constructor of Catalog
        /// </summary>
        public Catalog() {
            // An empty path means the file is chosen interactively on first open.
            this.FilePath = "";
            // The instance acts as its own ICaller parent.
            this.Parent = this;
        }

        public Catalog(WTDataProvider wtdp, IProgressIndicator progressIndicator) : this() {
            // The passed provider is wrapped in a WTADODataProvider. The rest of the class uses
            // its ADOConnWrapper, ServerPath, SysDBPath and UserId.
            this.WTDP = new WTADODataProvider(wtdp);
            this.WTL = WTLanguage.GetInstance("WTT");
            this.progress = progressIndicator;
        }

        public Catalog(WTDataProvider wtdp, IProgressIndicator progressIndicator, int _selectedOwnerNr) : this(wtdp, progressIndicator) {
            // Presets the owner by assigning the field directly, so AppUserSelections is left
            // untouched, unlike SetSelectedOwnerNr.
            this.selectedOwnerNr = _selectedOwnerNr;
        }

        private void AskUserForFilePath(String title, String filter) {
            // The dialog starts in WTDP.ServerPath, and its result overwrites FilePath.
            FilePath = WTForms.AskUserForOpenFilePath(WTDP.ServerPath, title, filter);
        }

        /// <summary>
        /// Creates the Access database with the given FilePath and opens it.
        /// </summary>
        private bool OpenMainCat() {
            // Only asks when no path is preset, so ImportCat's debug path or a path set by the
            // caller skips the dialog.
            if (FilePath == "") {
                AskUserForFilePath(WTL.GetMsgSafe(26, "Import Catalog"), "Catalog files (*.CAT)|*.cat");
            }

            OpenConnection();
            // Success is judged only by whether the new file connection is active after
            // OpenConnection.
            return WTDPCat.IsConnectionActive();
        }

        private void OpenConnection() {
            // Builds a fresh provider for FilePath using the main provider's SysDBPath and UserId,
            // replacing any earlier WTDPCat. The connection is opened only if it is not already
            // active after construction.
            WTDPCat = new WTADODataProvider(FilePath, WTDP.SysDBPath, WTDP.UserId);
            
            if (! WTDPCat.IsConnectionActive()) {
                WTDPCat.OpenConnection();
            }
        }

        private bool OpenPricesCat()
        {
            if (WTDebug.Is_alk_local)
            {
                // Forces the fixed price file path, so the dialog below is skipped.
                FilePath = Catalog.DEBUG_PRICES_PATH;
            }

            if (FilePath == "")
            {
                AskUserForFilePath(WTL.GetMsgSafe(69, "Database with Prices"), "Prices databases (*.PRI)|*.pri");
            }

            OpenConnection();
            return WTDPCat.IsConnectionActive();
        }

        public void ImportPrices()
        {
            if (!OpenPricesCat())
            {
                // Nothing has been opened when this fails, so there is nothing to close.
                return;
            }

            // Reads the price header from the file through OwnersPricesDefinition on WTDPCat. Its
            // Nr picks the main owner, and its Description, PriceDate and Currency are shown for
            // confirmation.
            OwnersPricesDefinition o_pricesdef = new OwnersPricesDefinition(this.WTDPCat, 0);
            try
            {
                o_pricesdef.FillData(false);
            }
            catch (WTDataBoundException e) when (e.InnerException is WTRecordNotFoundException)
            {
                WTForms.ShowErrorMessageBox(WTL.GetBoxMsgSafe(36, "Error executing the function! Reason unknown."), WTL);
                // A missing definition record ends the import; the price file opened above is
                // closed before returning.
                CloseCatConnection();
                return;
            }

            // yes, skip this test if run on developer machines.
            if (!WTDebug.Is_alk_local
                && DialogResult.OK != WTForms.ShowWarningMessageBox(string.Format("{0}\n\n{1}\n{2}\n{3}", WTL.GetMsgSafe(267, "Load the following price list file?"), o_pricesdef.Description, o_pricesdef.PriceDate, o_pricesdef.Currency), 
                                WTL))
            {
                // Declining the confirmation leaves the main database unchanged.
                CloseCatConnection();
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                progress.Show();
                // Three steps: initialization, owner price data and part prices.
                progress.Init(3);
                progress.SetText(WTL.GetMsgSafe(420, "Initialization")); //"Initialization"
                progress.PerformStep();

                {   // fill these information into the Owner table
                    progress.SetText(String.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(431, "Owner price information"))); //"Importing Owner"
                    // The main Owner row is looked up by the number stored in the price file, not
                    // by selectedOwnerNr.
                    Owner owner = new Owner(this.WTDP, o_pricesdef.Nr);
                    try
                    {
                        owner.FillData(false);
                    }
                    catch (WTDataBoundException e) when (e.InnerException is WTRecordNotFoundException)
                    {
                        WTForms.ShowErrorMessageBox(WTL.GetBoxMsgSafe(61, "Catalog data for this price list is not available in the database."), WTL);
                        // This return still runs the finally block below, which restores the
                        // cursor, hides the progress and closes the price file.
                        return;
                    } 
                    // Currency and price date are copied onto the main owner and saved before any
                    // part price is changed.
                    owner.Currency = o_pricesdef.Currency;
                    owner.PriceDate = o_pricesdef.PriceDate;
                    owner.DBUpdate();
                    progress.PerformStep();
                }

                {
                    // The link named cat_Parts points at the file's PartsPrices table, so the
                    // price data is addressed under the catalog's table name.
                    String[] uselinks = { link_prefix + "Parts" };
                    String[] origTables = { "PartsPrices" };
                    progress.SetText(String.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(433, "Prices"))); //"Importing Prices"
                    using (LinkedTablesAction.GetInstance(WTDP.ADOConnWrapper, uselinks, WTDPCat.Datasource, origTables))
                    {
                        // Update only. The empty insert template skips the INSERT, and the include
                        // list limits the SET clause to the price columns. "ID" is the key field
                        // and selectedOwnerNr fills the template's key value.
                        ImportTableData("Parts", link_prefix + "Parts", CatalogProperties.Prices_SQL_UpdateQuery, CatalogProperties.Prices_Update_IncludeFields, "", "", "", "", selectedOwnerNr);
                    }
                }
                progress.PerformStep();
            }
            catch
            {
                // Errors propagate unchanged, and the finally block still cleans up.
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                progress.Hide();

                CloseCatConnection();
            }
        }

        /* Read the mdb file and open a recordset of Owner table.
         */
        public void ImportCat()
        {
            try
            {   // Configuration failure catcher

                if (WTDebug.Is_alk_local)
                {   // yes, skip this test if run on developer machines.
                    // The fixed sample path makes OpenMainCat skip its dialog.
                    FilePath = DEBUG_CAT_PATH;
                }

                // Each check below throws instead of returning. The outer catch then wraps the
                // error in WTCatalogException (or passes a WTUserAbortException through), and the
                // finally block closes the file.
                if (!OpenMainCat())
                {   // open the *.CAT file ass mdb (file path was set before, using the file selection dialog) 
                    throw new WTUserAbortException("Catalog file selection failed");
                }

                // The size check runs before the user is asked to start, so an oversized catalog
                // is rejected without the long-duration prompt.
                if (!DBSizeAndCatSizeSumOK())
                {   // check sizes of database and catalog
                    throw new WTCatalogException("Catalog is too big for current database");
                }

                // ask the user if import of the data shouldn't be started             
                if (!WTDebug.Is_alk_local // yes, skip this test if run on developer machines.
                 && DialogResult.OK != WTForms.ShowResultMessageBox(WTL.GetMsgSafe(87, "Depending on the catalog size, the import may take a long time. Start this function only if there is enough time."), WTL))
                {
                    throw new WTUserAbortException("User aborted the operation");
                }

                // CatSuitsByVersion shows its own error message before this throw.
                if (!CatSuitsByVersion())
                {   // test version structure, programm and oss version matching
                    throw new WTCatalogException("Catalog doesn't suit by version");
                }

                if (WTDebug.Is_alk_local)
                {   // use owner 3 when debugging
                    // Update also stores the owner in AppUserSelections, as the dialog path does
                    // through OwnerSelected.
                    this.Update(3);
                }
                else if (!GetUserSelectedOwnerNr())
                {
                    // selectedOwnerNr is set here only through the dialog's DataChanged event, and
                    // anything but OK aborts.
                    throw new WTUserAbortException("User aborted the operation");
                }

                // remove all not available tables ing the current catalog db
                List<String> tblNames = null;

                // RemoveLackingTables runs on the catalog connection and returns the list of
                // names. Each import step below runs only if its table is in that list.
                using (ADOConnectionAction.GetInstance(WTDPCat.ADOConnWrapper, false, false))
                {
                    tblNames = WTDPCat.ADOConnWrapper.RemoveLackingTables(new String[] { "Owner", "MatchCodes", groups_tblName, "PartPics", "Parts", "Masks", "MasksSub" } );
                }
                // Link names are built only for the tables that remain, e.g. Parts becomes
                // cat_Parts.
                String[] uselinks = StringExtensions.PrefixNames(link_prefix, tblNames.ToArray());

                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    progress.Show();
                    progress.Init(tblNames.Count + 1);
                    progress.SetText(WTL.GetMsgSafe(420, "Initialization")); //"Initialization"
                    progress.PerformStep();

                    // The main connection is opened explicitly for the whole import and closed in
                    // the finally block below if still open.
                    WTDP.ADOConnWrapper.Open();

                    using (LinkedTablesAction.GetInstance(WTDP.ADOConnWrapper, uselinks, WTDPCat.Datasource, tblNames.ToArray()))
                    {
                        // Steps run in a fixed order: Owner, MatchCodes, Groups, pictures, Parts,
                        // then Masks. Each one copies from its cat_ link into the main table of
                        // the same base name.
                        if (tblNames.Contains("Owner"))
                        {
                            progress.SetText(String.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(424, "Owner"))); //"Importing Owner"
                            InsertOwner();
                            progress.PerformStep();
                        }
                        if (tblNames.Contains("MatchCodes"))
                        {
                            progress.SetText(String.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(425, "MatchCodes"))); //"Importing MatchCodes"
                            InsertMatchCodes();
                            progress.PerformStep();
                        }
                        if (tblNames.Contains(Catalog.groups_tblName))
                        {
                            progress.SetText(String.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(426, Catalog.groups_tblName))); //"Importing Groups"
                            // Direction is file to main: the cat_Groups link is the source and
                            // Groups the target.
                            InsertGroups(link_prefix + Catalog.groups_tblName, Catalog.groups_tblName);
                            progress.PerformStep();
                        }
                        if (tblNames.Contains("PartPics"))
                        {
                            progress.SetText(String.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(428, "Pictures"))); //"Importing PartPics"           
                            // Pictures are done in two passes, update plus insert and then an
                            // insert-only pass with a separate template. Each pass advances the
                            // progress once.
                            InsertPartPics();
                            progress.PerformStep();

                            progress.SetText(String.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(429, "New Datos Pictures"))); //"Importing Datos PartPics"
                            InsertNewDatosPartPics();
                            progress.PerformStep();
                        }
                        if (tblNames.Contains("Parts"))
                        {
                            progress.SetText(String.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(427, "Components"))); //"Importing Parts"
                            // UIDs are carried over only if the file's Parts table has a non-empty
                            // UID and the ini key TransferUID is "1". Otherwise UID stays in the
                            // exclusion lists.
                            if (CatPartsHasUIDData() && WTApplication.IniFile.ReadValue("TransferUID", "0").Equals("1"))
                            {
                                InsertParts(true);
                            }
                            else
                            {
                                InsertParts(false);
                            }
                            progress.PerformStep();
                        }
                        if (tblNames.Contains("Masks"))
                        {
                            progress.SetText(String.Format(WTL.GetMsgSafe(421, "Importing {0}"), WTL.GetMsgSafe(435, "Masks"))); //"Importing Masks"
                            // Masks are imported only when the selected owner is
                            // Owner.DATOS_OWNERNR; for other owners the step is only counted.
                            // MasksSub follows only if the file has that table.
                            if (selectedOwnerNr == Owner.DATOS_OWNERNR)
                            {
                                InsertMasks(tblNames.Contains("MasksSub"));
                            }
                            progress.PerformStep();
                        }
                        
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                    progress.Hide();

                    // The main connection is closed only if it is open, so a failure of the Open
                    // call above does not raise a second error here.
                    if (WTDP.ADOConnWrapper.IsOpened)
                    {
                        WTDP.ADOConnWrapper.Close();
                    }
                }
            }
            catch (WTUserAbortException)
            {
                // User aborts keep their type, so callers can tell them apart from failures. Every
                // other exception, including a WTCatalogException thrown above, is wrapped in a
                // new WTCatalogException.
                throw;
            }
            catch (Exception wte)
            {
                throw new WTCatalogException("Catalog exception happened. See inner exception for details.", wte);
            }
            finally
            {
                // Runs on every exit path, including aborts before any file was opened, which is
                // why CloseCatConnection checks for null.
                CloseCatConnection();
            }

        }   // *-* ImportCat() *-*

        private void CloseCatConnection()
        {
            // WTDPCat stays null until the first OpenConnection.
            if (WTDPCat != null)
            {
                WTDPCat.CloseConnection();
            }
        }

        private ulong InsertMasks(bool importMasksSub)
        {
            ulong affectedRows = 0;

            // Decides whether existing masks are updated at all. When false, the update template
            // is passed empty, so only new rows are inserted.
            bool replaceUserFields = WTDebug.Is_alk_local // don't ask when debugging
                                  || DialogResult.OK == WTForms.ShowResultMessageBox(WTL.GetMsgSafe(024, "Should the text in the user interface be replaced?"), WTL);

            // Keyed on "Nr" with a null key value, which String.Format renders as an empty string
            // in the template.
            affectedRows = ImportTableData("Masks", link_prefix + "Masks",
                                            replaceUserFields ? CatalogProperties.Masks_SQL_UpdateQuery : "",
                                            "",
                                            MaskUserFields(replaceUserFields),
                                            CatalogProperties.Masks_SQL_InsertQuery,
                                            "",
                                            "", 
                                            "Nr",
                                            null);

            // import records into MasksSub. Doesn't matter when Mask wasn't imported because of existing datasets, as the data relevant doesn't change a lot:
            // users come mostly to the user defined Mask data, changing their names.
            if (importMasksSub)
            {
                // MasksSub follows the same update decision, and the counts of both tables are
                // summed into the return value.
                affectedRows += ImportTableData("MasksSub", link_prefix + "MasksSub",
                                            replaceUserFields ? CatalogProperties.MasksSub_SQL_UpdateQuery : "",
                                            "",
                                            "",
                                            CatalogProperties.MasksSub_SQL_InsertQuery,
                                            "",
                                            "",
                                            "Nr",
                                            null);
            }

            return affectedRows;
        }   // *-* InsertMasks() *-*

        private string MaskUserFields(bool addAndReplace)
        {
            // Starts from the base exclusion list. The second question is asked only when
            // addAndReplace is true.
            string excludeFields = CatalogProperties.Masks_Update_ExcludeFields;

            if (addAndReplace
             && DialogResult.No == MessageBox.Show(WTL.GetMsgSafe(28, "Should the text in the userfields U1Cmt to U9Cmt be replaced?"), WTL.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                // Answering No also excludes the user fields from the update, so their current
                // text stays. The space separator and the Trim keep the list space-separated even
                // if the base list is empty; for example "A B" plus "C D" gives "A B C D".
                excludeFields += " " + CatalogProperties.Masks_Update_ExcludeUserFields;
            }

            return excludeFields.Trim();
        }   // *-* MaskUserFields() *-*

        /* Insert records from CAT.Parts into Parts.
         */
        private void InsertParts(bool dontExcludeUIDField)
        {
            // UID is removed from the exclusion lists only when the caller asks for UID transfer.
            string updateExcludeFields = dontExcludeUIDField ? RemoveFieldExclusion(CatalogProperties.Parts_Update_ExcludeFields, "UID") : CatalogProperties.Parts_Update_ExcludeFields;
            String insertExcludeFields = dontExcludeUIDField ? RemoveFieldExclusion(CatalogProperties.Parts_Insert_ExcludeFields, "UID") : CatalogProperties.Parts_Insert_ExcludeFields;

            // First pass updates existing parts and inserts new ones for selectedOwnerNr, applying
            // the exclusion lists.
            ImportTableData("Parts", link_prefix + "Parts",
                                    CatalogProperties.Parts_SQL_UpdateQuery,
                                    "",
                                    updateExcludeFields,
                                    CatalogProperties.Parts_SQL_InsertQuery,
                                    "",
                                    insertExcludeFields,
                                    this.selectedOwnerNr);

            // Second pass is update only, limited to the Parts_UMDate_Update_IncludeFields columns
            // and run with key value 0 instead of the selected owner.
            ImportTableData("Parts", link_prefix + "Parts",
                                    CatalogProperties.Parts_UMDate_SQL_UpdateQuery,
                                    CatalogProperties.Parts_UMDate_Update_IncludeFields, 
                                    "",
                                    "",
                                    "",
                                    "",
                                    0);
        }   // *-* InsertParts() *-*

        private string RemoveFieldExclusion(string fields, string fieldToRemove)
        {
            // Splits the space-separated list. For example, "ID UID Name" with "uid" gives [ID,
            // UID, Name]; the case-insensitive RemoveAll drops UID and the join returns "ID Name".
            // Every occurrence is removed, and a name not in the list leaves it as it was.
            List<String> fieldList = new List<string>(fields.Trim().Split(' '));

            fieldList.RemoveAll(f => f.Equals(fieldToRemove, StringComparison.InvariantCultureIgnoreCase));
            string[] fl = new string[fieldList.Count];
            fieldList.CopyTo(fl, 0);
            return string.Join(" ", fl); // sadly string.Join(...) doesn't accept list objects directly :(
        }   // *-* RemoveFieldExclusion() *-*

        /* Insert records from CAT.PartPics into PartPics.
         */
        private void InsertPartPics()
        {
            // Updates only the PartPics_UpdateFields columns, then inserts, both for
            // selectedOwnerNr and keyed on ID.
            ImportTableData("PartPics", link_prefix + "PartPics",
                                    CatalogProperties.PartPics_SQL_UpdateQuery,
                                    CatalogProperties.PartPics_UpdateFields,
                                    "",
                                    CatalogProperties.PartPics_SQL_InsertQuery,
                                    "",
                                    "",
                                    selectedOwnerNr);
        }

        private void InsertNewDatosPartPics() {
            // Insert-only pass with the PartPics_DatosPartPics_InsertQuery template. ImportCat
            // runs it right after InsertPartPics.
            ImportTableData("PartPics", link_prefix + "PartPics",
                                    "",    // don't try to import existing pictures again
                                    CatalogProperties.PartPics_UpdateFields,
                                    "",
                                    CatalogProperties.PartPics_DatosPartPics_InsertQuery,
                                    "",
                                    "",
                                    selectedOwnerNr);
        }

        /* Insert records from CAT.Groups into Groups using hierarchy.
         */
        private void InsertGroups(string fromGroupsTbl, string toGroupsTbl)
        {
            UpdateQ = InsertQ = null;   // built again for this direction in InsertGroupLevel
            // The whole tree walk, including the recursive levels, runs inside one
            // ADOConnectionAction scope on the main connection.
            using (ADOConnectionAction.GetInstance(WTDP.ADOConnWrapper, false, false))
            {                
                // Roots are source rows of the selected owner that have no parent, ordered by key.
                // Only roots are filtered by owner; their descendants are found through GroupID
                // alone.
                using (WTDataSet ds = WTDP.OpenDataset(String.Format("SELECT {0}, GroupID FROM {1} WHERE OwnerNr={2} AND GroupID Is Null ORDER BY {0};", groups_keyFieldName, fromGroupsTbl, selectedOwnerNr)))
                {
                    DataRowCollection rows = ds.GetRows();
                    if (rows.Count > 0)
                    {
                        String updateQuery = "";
                        String insertQuery = "";

                        int NGrps; // if NGrps == 0 then only Owner 1 groups
                        // NGrps counts the parentless rows already in the target, of any owner. It
                        // decides whether the Upper or the NotUpper templates are used for the
                        // root statements.
                        using (WTDataSet wt_ds = WTDP.OpenDataset(String.Format("SELECT {0} FROM {1} WHERE GroupID Is Null;", groups_keyFieldName, toGroupsTbl)))
                        {
                            NGrps = wt_ds.GetRows().Count;
                            if (NGrps > 0)
                            {
                                updateQuery = BuildUpdateQuery(WTDP, CatalogProperties.Groups_SQL_UpdateUpperQuery, toGroupsTbl, fromGroupsTbl, StringAsList(CatalogProperties.Groups_UpdateFields), StringAsList(""),groups_keyFieldName, 0);
                            }
                            else
                            {
                                updateQuery = BuildUpdateQuery(WTDP, CatalogProperties.Groups_SQL_UpdateNotUpperQuery, toGroupsTbl, fromGroupsTbl, StringAsList(CatalogProperties.Groups_UpdateFields), StringAsList(""), groups_keyFieldName, 0);
                            }
                        }

                        // For each root, the update runs with the row's key bound to @ID. Zero
                        // affected rows means the group is new, so it is inserted. Then its
                        // subtree is walked, so a parent is always written before its children.
                        foreach (DataRow row in rows)
                        {
                            if (WTDP.ExecuteNonQuery(updateQuery, new String[] { "@" + groups_keyFieldName }, new object[] { row[groups_keyFieldName] }) == 0)
                            {
                                // The root insert statement is built once, for the first root that
                                // needs it, and then reused.
                                if ( (insertQuery == "") || (insertQuery == null))
                                {
                                    if (NGrps > 0)
                                    {
                                         insertQuery = BuildInsertQuery(WTDP, CatalogProperties.Groups_SQL_InsertUpperQuery, toGroupsTbl, fromGroupsTbl, StringAsList(CatalogProperties.Groups_InsertFields), StringAsList(""), groups_keyFieldName, 0);
                                    }
                                    else
                                    {
                                        insertQuery = BuildInsertQuery(WTDP, CatalogProperties.Groups_SQL_InsertNotUpperQuery, toGroupsTbl, fromGroupsTbl, StringAsList(CatalogProperties.Groups_InsertFields), StringAsList(""), groups_keyFieldName, 0);
                                    }
                                }
                                WTDP.ExecuteNonQuery(insertQuery, new String[] { "@" + groups_keyFieldName }, new object[] { row[groups_keyFieldName] });
                            }
                            InsertGroupLevel(WTDataProvider.GetFieldValueAsInt(row, groups_keyFieldName), fromGroupsTbl, toGroupsTbl);
                        }
                    }
                }
            }

        }   // *-* InsertGroups() *-*

        private void InsertGroupLevel(int group_id, string fromGroupsTbl, string toGroupsTbl)
        {

            // Children of group_id in the source table, ordered by key. An empty result ends this
            // branch of the recursion.
            using (WTDataSet ds = WTDP.OpenDataset(String.Format("SELECT {0}, GroupID FROM {1} WHERE GroupID={2} ORDER BY {0};", groups_keyFieldName, fromGroupsTbl, group_id)))
            {
                DataRowCollection rows = ds.GetRows();

                if (rows.Count > 0)
                {

                    // UpdateQ and InsertQ are built on first use for the table pair of the
                    // current InsertGroups run, which clears them.
                    if (UpdateQ == null)
                    {
                        // Child levels always use the NotUpper templates, whatever NGrps was for
                        // the roots.
                        UpdateQ = BuildUpdateQuery(WTDP, CatalogProperties.Groups_SQL_UpdateNotUpperQuery, toGroupsTbl, fromGroupsTbl, StringAsList(CatalogProperties.Groups_UpdateFields), StringAsList(""), groups_keyFieldName,  0);
                    }

                    foreach (DataRow row in rows)
                    {
                        // Same update-then-insert rule as for roots, binding the child's key to
                        // @ID.
                        if (WTDP.ExecuteNonQuery(UpdateQ, new String[] { "@" + groups_keyFieldName }, new object[] { row[groups_keyFieldName] }) == 0)
                        {

                            if (InsertQ == null)
                            {
                                InsertQ = BuildInsertQuery(WTDP, CatalogProperties.Groups_SQL_InsertNotUpperQuery, toGroupsTbl, fromGroupsTbl, StringAsList(CatalogProperties.Groups_InsertFields), StringAsList(""), groups_keyFieldName, 0);
                            }

                            WTDP.ExecuteNonQuery(InsertQ, new String[] { "@" + groups_keyFieldName }, new object[] { row[groups_keyFieldName] });
                        }

                        // Depth-first recursion: a child's whole subtree is written before its
                        // next sibling.
                        InsertGroupLevel(WTDataProvider.GetFieldValueAsInt(row, groups_keyFieldName), fromGroupsTbl, toGroupsTbl);
                    }

                }

            }

        }   // *-* InsertGroupLevel() *-* 

        /* Insert records from CAT.Owner into Owner.
         */
        private void InsertOwner()
        {
            // Owner rows are keyed on Nr and both include lists are given, so only the listed
            // columns are updated or inserted.
            ImportTableData("Owner", link_prefix + "Owner",
                                    CatalogProperties.Owner_SQL_UpdateQuery,
                                    CatalogProperties.Owner_UpdateFields,
                                    "",
                                    CatalogProperties.Owner_SQL_InsertQuery,
                                    CatalogProperties.Owner_InsertFields,
                                    "",
                                    "Nr",
                                    selectedOwnerNr);
        } // *-* InsertOwner() *-*

        /* Insert records from CAT.MatchCodes into MatchCodes.
         */
        private void InsertMatchCodes()
        {
            // Keyed on the default ID through the shorter overload and scoped to selectedOwnerNr.
            ImportTableData("MatchCodes", link_prefix + "MatchCodes",
                                    CatalogProperties.MatchCodes_SQL_UpdateQuery,
                                    CatalogProperties.MatchCodes_UpdateFields,
                                    "",
                                    CatalogProperties.MatchCodes_SQL_InsertQuery,
                                    CatalogProperties.MatchCodes_InsertFields,
                                    "",
                                    selectedOwnerNr);
        }   // *-* InsertMatchCodes() *-*

        /* import data from a CAT database into the main WT database
         */
        private ulong ImportTableData(String toName, String fromTable, String uQuery, String uInclFields, String uExclFields, String iQuery, String iInclFields, String iExclFields, object keyValue)
        {
            // Shorter overload for tables whose key field is ID.
            return ImportTableData(toName, fromTable, uQuery, uInclFields, uExclFields, iQuery, iInclFields, iExclFields, "ID", keyValue);
        }

        private ulong ImportTableData(String toTable, String fromTable, String uQuery, String uInclFields, String uExclFields, String iQuery, String iInclFields, String iExclFields, String keyFieldName, object keyValue)
        {
            // The direction comes only from the names passed in. In ImportCat the source is a cat_
            // link and the target a main table; in the Gen methods it is the other way round.
            uint rowsAffected_INSERT = 0;
            uint rowsAffected_UPDATE = 0;

            using (ADOConnectionAction.GetInstance(WTDP.ADOConnWrapper, false, false))
            {
                // Waits for the source table, which may be a link just created, before any
                // statement is built from its columns.
                WaitUntilTableExists(fromTable);

                // An empty template skips that statement. The UPDATE runs before the INSERT, so
                // rows added by the insert are not updated again in the same call.
                if (uQuery.Length > 0)
                {
                    // The count from ExecuteNonQuery is cast to uint, and the two counts are
                    // summed into a ulong.
                    rowsAffected_UPDATE = (uint)WTDP.ADOConnWrapper.ExecuteNonQuery(BuildUpdateQuery(WTDP, uQuery, toTable, fromTable, StringAsList(uInclFields), StringAsList(uExclFields), keyFieldName, keyValue));
                }

                if (iQuery.Length > 0)
                {
                    rowsAffected_INSERT = (uint)WTDP.ADOConnWrapper.ExecuteNonQuery(BuildInsertQuery(WTDP, iQuery, toTable, fromTable, StringAsList(iInclFields), StringAsList(iExclFields), keyFieldName, keyValue));
                }
            }

            log.Debug(string.Format("Copying data from {0} to {1}: {2} records inserted, {3} updated", fromTable, toTable, rowsAffected_INSERT, rowsAffected_UPDATE));

            return rowsAffected_INSERT + rowsAffected_UPDATE;
        }

        private void WaitUntilTableExists(string fromTable)
        {
            // Polls TableExists up to 101 times with 100 ms pauses, about ten seconds in all. It
            // returns either way without reporting whether the table appeared.
            for (int i = 0; !WTDP.TableExists(fromTable) && i <= 100; i++)
            {
                System.Threading.Thread.Sleep(100);
            }
        }

        private List<String> StringAsList(String tokens)
        {
            // An empty string gives an empty list, which GetQueryFields reads as "no include
            // filter" or "nothing excluded". Tokens are split on single spaces, so "A B" gives [A,
            // B].
            if (tokens.Length == 0)
            {
                return new List<String>(0);
            }
            return new List<String>(tokens.Split(' '));
        }   // *-* StringAsList() *-*

        private static String BuildInsertQuery(WTDataProvider wtdp, String queryTpl, String toTable, String fromTable, List<String> includedFields, List<String> excludedFields, String keyFieldName, object keyValue)
        {
            List<String> sameFields = GetQueryFields(wtdp, toTable, fromTable, includedFields, excludedFields);

            String queryFields = "";
            String queryPrefixedFields = "";
            // For shared columns A and B this builds "[A],[B]" and "cat.[A],cat.[B]", and the
            // trailing commas are trimmed. With no shared columns both lists are empty.
            foreach (String name in sameFields)
            {
                queryFields += String.Format("[{0}],", name);
                queryPrefixedFields += String.Format("cat.[{0}],", name);
            }
            // Insert templates receive the plain column list as {3} and the cat.-prefixed list as
            // {5}.
            return Catalog.GetTransferQuery(queryTpl, toTable, fromTable, keyFieldName, queryFields.TrimEnd(','), queryPrefixedFields.TrimEnd(','), keyValue);
        }   // *-* BuildInsertQuery() *-*

        private static String BuildUpdateQuery(WTDataProvider wtdp, String queryTpl, String toTable, String fromTable, List<String> includedFields, List<String> excludedFields, String keyFieldName, object keyValue)
        {
            List<String> sameFields = GetQueryFields(wtdp, toTable, fromTable, includedFields, excludedFields);
            String queryFields = "";
            // Builds "wt.[A]=cat.[A], wt.[B]=cat.[B]" for columns A and B, with the separator only
            // between items. The template must therefore alias the target as wt and the source as
            // cat.
            for (int i = 0; i < sameFields.Count; i++)
            {
                queryFields += String.Format("wt.[{0}]=cat.[{0}]", sameFields[i]);
                if (i < sameFields.Count -1) queryFields += ", " ;
            }

            return Catalog.GetTransferQuery(queryTpl, toTable, fromTable, keyFieldName, queryFields, keyValue);
        }   // *-* BuildUpdateQuery() *-*

        private static String GetTransferQuery(String queryTemplate, String toTable, String fromTable, string keyFieldName, String queryFieldsFormatted, String queryPrefixedFieldsFormatted, object keyValue)
        {
            // Placeholders: {0} target table, {1} source table, {2} key field, {3} field list, {4}
            // key value, {5} prefixed field list. A null key value becomes an empty string.
            return String.Format(queryTemplate, toTable, fromTable, keyFieldName, queryFieldsFormatted, keyValue, queryPrefixedFieldsFormatted);
        }   // *-* GetTransferQuery() *-*

        private static String GetTransferQuery(String queryTemplate, String toTable, String fromTable, string keyFieldName, String queryFieldsFormatted, object keyValue)
        {
            // Update statements have no prefixed list, so {5} is filled with an empty string.
            return GetTransferQuery(queryTemplate, toTable, fromTable, keyFieldName, queryFieldsFormatted, "", keyValue);
        }   // *-* GetTransferQuery() *-*

        private static List<String> GetQueryFields(WTDataProvider wtdp, String table1Name, String table2Name, List<String> includedFields, List<String> excludedFields)
        {
            // Starts from the columns both tables have, with the target table's columns read
            // first. It then walks backwards so RemoveAt does not shift entries still to be
            // checked.
            List<String> sameFields = WTDataProvider.GetSameColumns(wtdp.GetColumns(table1Name), wtdp.GetColumns(table2Name));

            for (int i = sameFields.Count - 1; i > -1; i--)
            {
                // A column is dropped if it is excluded, or if an include list is given and the
                // column is not in it. Both tests use List.Contains, which compares
                // case-sensitively. Example: shared [ID, Name, Pic] with include [Name] and
                // nothing excluded leaves [Name].
                if (excludedFields.Contains(sameFields[i]) || (includedFields.Count > 0 && !includedFields.Contains(sameFields[i])))
                {
                    sameFields.RemoveAt(i);
                }
            }
            return sameFields;
        }   // *-* GetQueryFields() *-*

        private bool CatPartsHasUIDData()
        {
            // The column is checked first so the query below never runs against a Parts table
            // without UID.
            if (!WTDPCat.GetColumns("Parts").Contains("UID"))
            {
                return false;
            }

            WTDataSet ds = WTDPCat.OpenDataset("SELECT Parts.UID FROM Parts WHERE (((Parts.UID) Is Not Null)) AND (((Parts.UID)<>''))");
            // True if at least one Parts row in the file has a non-null, non-empty UID.
            return !ds.IsEmpty();
        }   // *-* CatPartsHasUIDData() *-*

        private bool GetUserSelectedOwnerNr()
        {
            // The dialog works on the catalog file's connection, and its DataChanged event is how
            // the choice reaches selectedOwnerNr.
            SelectOwnerForm form = new SelectOwnerForm(this, this.WTDPCat, this.WTL);
            form.DataChanged += OwnerSelected;

            // Only OK counts as a selection.
            return ((DialogResult.OK == form.ShowDialog()));
        }   // *-* GetUserSelectedOwnerNr() *-*

        private void OwnerSelected(object sender, SearchValueEventArgs<Object> e)
        {
            // The event's ValueAsInt is stored both here and in AppUserSelections.
            this.SetSelectedOwnerNr(e.ValueAsInt);
        }   // *-* OwnerSelected() *-*

        /* returns true, it the versions of cat and control are suitable.
         * shows error message when not.
         */
        internal bool CatSuitsByVersion()
        {
            // Version data is read from both sides, the catalog file's WTData and the main
            // database's record. The static overload then compares them with messages enabled.
            WTData cat_wtd = new WTData(this.WTDPCat);
            cat_wtd.FillData(false);

            LanriNorWTData wtd = new LanriNorWTData(this.WTDP);
            wtd.FillData(false);

            return Catalog.CatSuitsByVersion(wtd, cat_wtd, WTL);
        }   // *-* CatSuitsByVersion() *-*

        public static bool CatSuitsByVersion(WTData wtd, WTData cat_wtd, WTLanguage wtl)
        {
            // A null language makes the method a silent test: same result, no message boxes.
            bool test_only = (wtl == null);

            // The main version decides first: a catalog with a newer main version always fails.
            // Example: local 1.20 against catalog 2.0 fails.
            if (wtd.MainVersion < cat_wtd.MainVersion)
            {
                if (!test_only)
                    WTForms.ShowErrorMessageBox(
                        // too new version
                        wtl.GetBoxMsgSafe(67,
                        "The catalog version is newer than the LanriNor version. Get an new LanriNor version."),
                        wtl);
                return false;
            }
            else if (wtd.MainVersion > cat_wtd.MainVersion)
            {
                // An older catalog main version passes unless it is main version 1 below minor 15.
                // Example: local 2.3 against 1.14 fails, and against 1.15 it passes.
                if ((cat_wtd.MainVersion == 1) && (cat_wtd.Version < 15)) 
                {
                    if (!test_only)
                        WTForms.ShowErrorMessageBox(
                            // too old structure version
                            wtl.GetBoxMsgSafe(23,
                            "The catalog version is outdated. Please get an updated version.\r\n\r\nRequirement: Structure version 1.15"),
                            wtl);
                    return false;
                }
            }
            else if (wtd.Version < cat_wtd.Version)
            {
                // With equal main versions the catalog's minor version may not exceed the local
                // one: local 1.20 against 1.21 fails, and 1.21 against 1.20 passes.
                if (!test_only)
                    WTForms.ShowErrorMessageBox(
                        // too new version
                        wtl.GetBoxMsgSafe(67,
                        "The catalog version is newer than the LanriNor version. Get an new LanriNor version."),
                        wtl);
                return false;
            }

            return true;
        }

        /* Check the main database has enough free space left to incorporate the catalog's sum of all detabase columns.
         * @return bool success
         */
        public bool DBSizeAndCatSizeSumOK()
        {
            // SizeInfo fills in the current size, the limit and the storage options that the
            // message below lists.
            DataSourceDBInfo wtdb = new DataSourceDBInfo(WTDP);
            float wt_dbsize = 0f;
            float wt_dblimit = 0f;
            String[] storage_devices = new String[0];
            if (!wtdb.SizeInfo(ref wt_dbsize, ref wt_dblimit, ref storage_devices))
            {   // dboperations_GetDBInfo(), called by filldata, doesn't throw any exceptions, but catches them internally returning false on errors.
                throw new WTDataException("Error while reading DB info of datasource");
            }

            // Needs the catalog already opened through OpenMainCat, since the file path comes from
            // WTDPCat.
            String catFile = WTDPCat.Datasource;

            if (!File.Exists(catFile))
            {
                throw new WTDataException("Catalog file '" + catFile + "' doesn't exist");
            }

            FileInfo info = new FileInfo(catFile);
            // File bytes are converted to units of 1024^3 bytes and added to the database size,
            // and reaching the limit counts as too big. Example: size 1.5 plus a 536870912-byte
            // file (0.5) gives 2.0, which fails against a limit of 2.0.
            if ((wt_dbsize + (float)(info.Length / 1024.0f / 1024.0f / 1024.0f)) >= wt_dblimit)
            {
                WTForms.ShowErrorMessageBox(
                    String.Format(WTL.GetBoxMsgSafe(68, "The {0} database doesn't have enough free space to import the catalog.\n\nTo create free space, you can\n- delete unused catalogs or\n- migrate the database to {1}"), wtdb.TypeAsString(), String.Join(" / ", storage_devices)),
                    WTL);
                return false;
            }

            return true;

        }   // *-* DBSizeAndCatSizeSumOK() *-*

        public void Update(object result)
        {
            // ICaller callback. Convert.ToInt32 throws on a non-numeric result and turns null into
            // 0.
            this.SetSelectedOwnerNr(Convert.ToInt32(result));
        }   // *-* Update() *-*

        protected void SetSelectedOwnerNr(int ownerNr)
        {
            // Chained assignment: the value is stored in AppUserSelections and kept in
            // selectedOwnerNr.
            this.selectedOwnerNr = AppUserSelections.GetInstance().SelOwnerNr = ownerNr;
        }   // *-* SetSelectedOwnerNr() *-*

        /* Delete tables of the OwnerNr.
         */
        public void DeleteCat()
        {
            // Uses whatever owner was set before. This method opens no catalog file and works only
            // on the main database.
            int ownerNr = this.selectedOwnerNr;

            // yes, skip this test if run on developer machines.
            if (!WTDebug.Is_alk_local
 && DialogResult.OK != WTForms.ShowWarningMessageBox(WTL.GetMsgSafe(88, "Depending on the catalog size, deleting may take a long time. Start this function only if there is enough time."), WTL))
            {
                throw new WTUserAbortException();
            }

            // All reference checks run before anything is deleted, and each may show messages. The
            // first table with references stops the deletion with WTOperationDeniedException.
            if (CatRefsFound(ownerNr, "Machines", "Clutch", "Name"))
            {
                throw new WTOperationDeniedException("Operation denied as catalog references found in Machines.Clutch");
            }
            if (CatRefsFound(ownerNr, "Machines", "MatchC", "Name"))
            {
                throw new WTOperationDeniedException("Operation denied as catalog references found in Machines.MatchC");
            }
            if (CatRefsFound(ownerNr, "ToolParts", "PartID", "ToolNr"))
            {
                throw new WTOperationDeniedException("Operation denied as catalog references found in ToolParts.PartID");
            }
            if (CatRefsFound(ownerNr, "Actions", "PartID", "Nr"))
            {
                throw new WTOperationDeniedException("Operation denied as catalog references found in Actions.PartID");
            }

            String[] names = { "@OwnerNr" };
            // Parameter arrays shared by the parameterised DELETE statements below.
            Object[] values = { ownerNr };

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                progress.Show();
                // Six steps: initialization plus one per table deleted.
                progress.Init(6);
                progress.SetText(WTL.GetMsgSafe(420, "Initialization")); //"Initialization"
                progress.PerformStep();

                progress.SetText(String.Format(WTL.GetMsgSafe(423, "Deleting {0}"), WTL.GetMsgSafe(427, "Components"))); //"Deleting Parts"
                // Deletion order is Parts, PartPics, Groups, MatchCodes and finally the Owner row,
                // and each affected-row count is logged.
                log.Info(string.Format("Parts: {0} records deleted", WTDP.ExecuteNonQuery("DELETE * FROM Parts WHERE OwnerNr=@OwnerNr;", names, values)));
                progress.PerformStep();

                progress.SetText(String.Format(WTL.GetMsgSafe(423, "Deleting {0}"), WTL.GetMsgSafe(428, "Pictures"))); //"Deleting PartPics"
                log.Info(string.Format("PartPics: {0} records deleted", WTDP.ExecuteNonQuery("DELETE * FROM PartPics WHERE OwnerNr=@OwnerNr;", names, values)));
                progress.PerformStep();

                progress.SetText(String.Format(WTL.GetMsgSafe(423, "Deleting {0}"), WTL.GetMsgSafe(426, groups_tblName))); //"Deleting Groups"
                // DeleteGroups removes the tree leaf-first and returns the total number of deleted
                // rows.
                log.Info(string.Format("Groups: {0} records deleted", DeleteGroups(ownerNr)));
                progress.PerformStep();

                progress.SetText(String.Format(WTL.GetMsgSafe(423, "Deleting {0}"), WTL.GetMsgSafe(425, "MatchCodes"))); //"Deleting MatchCodes"
                log.Info(string.Format("MatchCodes: {0} records deleted", WTDP.ExecuteNonQuery("DELETE * FROM MatchCodes WHERE OwnerNr=@OwnerNr;", names, values)));
                progress.PerformStep();

                progress.SetText(String.Format(WTL.GetMsgSafe(423, "Deleting {0}"), WTL.GetMsgSafe(424, "Owner"))); //"Deleting Owner"
                log.Info(string.Format("Owner: {0} records deleted", WTDP.ExecuteNonQuery("DELETE * FROM Owner WHERE Nr=@OwnerNr;", names, values)));
                progress.PerformStep();

            }
            catch
            {
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                progress.Hide();
            }
        }   // *-* DeleteCat() *-*

        private int DeleteGroups(int ownerNr)
        {
            int rowsAffected = 0;

            // Root groups of the owner, with the owner number placed directly in the SQL text.
            using (WTDataSet ds = WTDP.OpenDataset("SELECT ID, GroupID FROM Groups WHERE (OwnerNr = " + ownerNr + "  AND GroupID IS NULL)"))
            {
                if (!ds.IsEmpty())
                {
                    foreach (DataRow row in ds.GetRows())
                    {
                        // Each root's descendants are deleted first; then all of the owner's roots
                        // go in one statement, and the sum of all affected rows is returned.
                        rowsAffected += DeleteGroupsLevel(WTDataProvider.GetFieldValueAsInt(row, "ID"));
                    }
                }
            }

            return rowsAffected + WTDP.ExecuteNonQuery("DELETE * FROM Groups WHERE (OwnerNr = " + ownerNr + "  AND GroupID IS NULL)");
        }   // *-* DeleteGroups() *-*

        private int DeleteGroupsLevel(int groupId)
        {
            int rowsAffected = 0;

            // Each child's subtree is deleted before this level's children are removed with one
            // statement.
            using (WTDataSet ds = WTDP.OpenDataset("SELECT ID, GroupID FROM Groups WHERE GroupID = " + groupId))
            {
                if (!ds.IsEmpty())
                {
                    foreach (DataRow row in ds.GetRows())
                    {
                        rowsAffected += DeleteGroupsLevel(WTDataProvider.GetFieldValueAsInt(row, "ID"));
                    }
                }
            }

            return rowsAffected + WTDP.ExecuteNonQuery("DELETE * FROM Groups WHERE GroupID = @groupId", new String[] { "GroupID" }, new object[] { groupId });
        }   // *-* DeleteGroupsLevel() *-*

        /* Returns true if there are references for the deletion request.
         * Lets the user view the records found one by one.
         */
        private bool CatRefsFound(int ownerNr, String tableName, String refFieldName, String descriptionFieldName)
        {
            // References are numbers in a 65536-wide window around ownerNr * 65536. Example: owner
            // 3 gives 196608 - 32768 = 163840 up to 196608 + 32767 = 229375.
            int refStart = ownerNr * 65536 + -32768;
            int refEnde = ownerNr * 65536 + 32767;

            using (WTDataSet ds = WTDP.OpenDataset(String.Format("SELECT {0}, {1} FROM {2} WHERE {0}>={3} AND {0}<={4}", refFieldName, descriptionFieldName, tableName, refStart, refEnde)))
            {
                if (ds.IsEmpty())
                {
                    // An empty result is the only path that returns false.
                    return false;
                }


                // The message gets the number of referring rows and a folder name. The name is
                // localised for Parts and for ToolParts or Tools, and is the raw table name
                // otherwise.
                String msg = WTL.GetMsgSafe(025, "Catalog can not be deleted, there are {0} records \nin the folder \"- {1} -\" referring to it.\n\nDo you want to view these records?");
                String folderName = tableName;
                if (tableName.ToUpper() == "PARTS")
                {
                    folderName = WTL.GetMsgSafe(020, tableName); // "Component"
                }
                else if (tableName.ToUpper() == "TOOLPARTS" || tableName.ToUpper() == "TOOLS")
                {
                    folderName = WTL.GetMsgSafe(021, tableName); // "Tool"
                }

                // OK lets the user step through the rows one message at a time until Cancel.
                // Either way the method reports that references exist.
                if (WTForms.ShowResultMessageBox(
                    String.Format(msg, ds.GetRows().Count, folderName),
                    WTL) == DialogResult.OK)
                {
                    foreach (DataRow row in ds.GetRows())
                    {
                        if (DialogResult.Cancel == WTForms.ShowResultMessageBox(
                            String.Format("{0}: {1}", descriptionFieldName, row[descriptionFieldName]),
                            WTL))
                        {
                            break;
                        }
                    }
                }
            }

            return true;
        }   // *-* CatRefsFound() *-*

        private void AskUserForOutFilePath(String title, String filter)
        {
            // The save dialog starts in WTDP.ServerPath.
            FilePath = WTForms.AskUserForSaveFilePath(WTDP.ServerPath, title, filter);
        }

        private bool OpenExportCat(String title, String filter, String fileExtension, String templateFilePath)
        {
            // A preset path, whether the caller's or the debug one, skips the dialog.
            if (FilePath == "")
            {
                AskUserForOutFilePath(title, filter);
            }

            // Rejects an empty path or a wrong extension. The extension is compared upper-cased,
            // so fileExtension must be given in upper case.
            if (FilePath == "" || Path.GetExtension(FilePath).ToUpper() != fileExtension)
            {
                WTForms.ShowErrorMessageBox(WTL.GetBoxMsgSafe(21, "File name is not valid."), WTL);
                return false;
            }

            try
            {
                if (templateFilePath.Length > 0)
                {
                    // The template is taken from the folder of WTDP.ServerPath and overwrites any
                    // existing file at FilePath.
                    File.Copy(Path.Combine(Path.GetDirectoryName(WTDP.ServerPath), templateFilePath), FilePath, true);
                }
                else
                {
                    // Without a template an empty database file is created instead.
                    WTADOExtensions.CreateMdb(FilePath);
                }

                OpenConnection();
                return true;
            }
            catch (Exception ex)
            {
                // Copy, creation and connection errors are shown to the user and reported as
                // false. The callers then throw WTOperationDeniedException.
                WTForms.ShowErrorMessageBox(WTL.GetMsgSafe(400, "An error has occured: ") + "\n\n" + ex.Message, WTL);
                return false;
            }
        }   // *-* OpenExportCat() *-*

        private bool OpenExportCat() {
            if (WTDebug.Is_alk_local)
            {
                FilePath = DEBUG_GENCAT_PATH;
            }

            // Catalog export uses the .CAT extension and the catalog template.
            return OpenExportCat(WTL.GetMsgSafe(27, "Generate Catalog"), "Catalog files (*.CAT)|*.cat", Catalog.DEF_FILE_EXT, TEMPLATE_FILE);
        }   // *-* OpenExportCat() *-*

        private bool OpenExportPricesCat()
        {
            if (WTDebug.Is_alk_local)
            {
                FilePath = DEBUG_GENPRICES_PATH;
            }

            // Price export uses the .PRI extension and the prices template.
            return OpenExportCat(WTL.GetMsgSafe(69, "Database with Prices"), "Prices files (*.PRI)|*.pri", ".PRI", PRICES_TEMPLATE_FILE);
        }   // *-* OpenExportPricesCat() *-*


        /* Create Table MasksSub records.
         */
        private void GenMaskSub()
        {
            // Export direction: the main table is the source and the cat_ link is the target.
            // Insert only, keyed on Nr with a null key value.
            ImportTableData("cat_MasksSub", "MasksSub",
                                    "",
                                    "",
                                    "",
                                    CatalogProperties.MasksSub_SQL_InsertQuery,
                                    "",
                                    "",
                                    "Nr",
                                    null);
        }

        /* Create Table Masks records.
         */
        private void GenMasks()
        {
            // Same shape as GenMaskSub, for the Masks table.
            ImportTableData("cat_Masks", "Masks",
                                    "",
                                    "",
                                    "",
                                    CatalogProperties.Masks_SQL_InsertQuery,
                                    "",
                                    "",
                                    "Nr",
                                    null);
        }

        /* Create Table MatchCodes records.
         */
        private void GenMatchCodes()
        {
            // Insert only, limited to MatchCodes_InsertFields and scoped to selectedOwnerNr with
            // the default ID key.
            ImportTableData("cat_MatchCodes", "MatchCodes",
                                    "",
                                    "",
                                    "",
                                    CatalogProperties.MatchCodes_SQL_InsertQuery,
                                    CatalogProperties.MatchCodes_InsertFields,
                                    "",
                                    selectedOwnerNr);
        }

        /* Create Table Owner records.
         */
        private void GenOwner()
        {
            String tableName = "Owner";
            // Writes the selected owner's row into the file's Owner table.
            ImportTableData(link_prefix + tableName, tableName,
                                    "",
                                    "",
                                    "",
                                    CatalogProperties.GenOwner_SQL_InsertQuery,
                                    CatalogProperties.Owner_InsertFields,
                                    "",
                                    "Nr",
                                    selectedOwnerNr);

            // For any other owner, the Owner.DATOS_OWNERNR row is exported as well, with its own
            // field list DatosOwner_InsertFields.
            if (selectedOwnerNr != Owner.DATOS_OWNERNR)
            {
                ImportTableData(link_prefix + tableName, tableName,
                                        "",
                                        "",
                                        "",
                                        CatalogProperties.GenOwner_SQL_InsertQuery,
                                        CatalogProperties.DatosOwner_InsertFields,
                                        "",
                                        "Nr",
                                        Owner.DATOS_OWNERNR);
            }
        }

        /* Create Table WTData records.
         */
        private void GenWTData()
        {
            // Keyed on "Release", with selectedOwnerNr as the key value.
            ImportTableData("cat_WTData", "WTData",
                                    "",
                                    "",
                                    "",
                                    CatalogProperties.WTData_SQL_InsertQuery,
                                    CatalogProperties.WTData_InsertFields,
                                    "",
                                    "Release",
                                    selectedOwnerNr);
        }   // *-* GenWTData() *-*

        /* Create Groups table records.
         */
        private void GenGroups()
        {
            Group group = new Group(this.WTDP, 0);
            // Checks the Pic sizes of the owner's groups in the main database. If they are too
            // large the user may still continue; otherwise the groups are skipped without an
            // error.
            if (group.IsBLOBSizeAcceptable("Pic", "OwnerNr = " + selectedOwnerNr)
             || DialogResult.OK == WTForms.ShowResultMessageBox(WTL.GetMsgSafe(091, "Continue anyway?"), WTL))
            {
                // Reuses the import tree walk with the roles swapped: main Groups is the source
                // and the cat_Groups link is the target.
                InsertGroups(Catalog.groups_tblName, link_prefix + Catalog.groups_tblName);
            }
        }   // *-* GenGroups() *-*

        /* Create PartPics table records.
         */
        private void GenPartPics()
        {
            PartPic pp = new PartPic(this.WTDPCat,0);
            // The single & evaluates all three column checks even after one fails. The checks run
            // through WTDPCat.
            if ((pp.IsBLOBSizeAcceptable("PicDetail", "OwnerNr = " + selectedOwnerNr) & pp.IsBLOBSizeAcceptable("PicDraft1", "OwnerNr = " + selectedOwnerNr) & pp.IsBLOBSizeAcceptable("PicDraft2", "OwnerNr = " + selectedOwnerNr))
             || DialogResult.OK == WTForms.ShowResultMessageBox(WTL.GetMsgSafe(091, "Continue anyway?"), WTL))
            {
                ImportTableData("cat_PartPics", "PartPics",
                                        "",
                                        "",
                                        "",
                                        CatalogProperties.PartPics_SQL_InsertQuery,
                                        "",
                                        "",
                                        selectedOwnerNr);
            }
        }   // *-* GenPartPics() *-*

        /* Create Datos PartPics table records.
         */
        private void GenDatosPartPics()
        {
            // Insert only, with the PartPics_GenDatosPartPics_InsertQuery template. ExportCat
            // calls it only for owners other than Owner.DATOS_OWNERNR.
            ImportTableData("cat_PartPics", "PartPics",
                                    "",
                                    "",
                                    "",
                                    CatalogProperties.PartPics_GenDatosPartPics_InsertQuery,
                                    "",
                                    "",
                                    selectedOwnerNr);
        }

        /* Create Table Parts records.
         */
        private void GenParts(bool dontExcludeUIDField)
        {
            // Only the insert exclusion list is adjusted, since export never updates rows in the
            // file.
            String insertExcludeFields = dontExcludeUIDField ? RemoveFieldExclusion(CatalogProperties.Parts_Insert_ExcludeFields, "UID") : CatalogProperties.Parts_Insert_ExcludeFields;

            ImportTableData("cat_Parts", "Parts",
                                    "",
                                    "",
                                    "",
                                    CatalogProperties.Parts_SQL_InsertQuery,
                                    "",
                                    insertExcludeFields,
                                    selectedOwnerNr);
        }

        private bool OwnerPartsHaveUIDData()
        {
            // Same UID test as CatPartsHasUIDData, but run on the main database and limited to the
            // selected owner.
            if (!WTDP.GetColumns("Parts").Contains("UID"))
            {
                return false;
            }

            WTDataSet ds = WTDP.OpenDataset("SELECT Parts.UID FROM Parts WHERE ((Parts.UID Is Not Null) AND (Parts.UID <> '')) AND Parts.OwnerNr = " + selectedOwnerNr);
            return !ds.IsEmpty();
        }

        /* bring the program tables from the main WT database into a CAT database
         */
        public void ExportCat()
        {
            try
            {   // Configuration failure catcher when open failed and after closing the file
                // A false result here becomes WTOperationDeniedException, which the outer catch
                // wraps in WTCatalogException.
                if (OpenExportCat())
                {   // finally open a connection to the CAT file

                    // All eight tables are linked without an existence check, and each one is used
                    // by one of the Gen methods below.
                    String[] origTables = { "WTData", "Owner", "MatchCodes", Catalog.groups_tblName, "PartPics", "Parts", "Masks", "MasksSub" };
                    String[] uselinks = StringExtensions.PrefixNames(link_prefix, origTables);

                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        progress.Show();
                        // Ten steps: initialization plus nine export steps. The extra pictures
                        // step is counted even when it is skipped.
                        progress.Init(10);
                        progress.SetText(WTL.GetMsgSafe(420, "Initialization")); //"Initialization"
                        progress.PerformStep();

                        using (LinkedTablesAction.GetInstance(WTDP.ADOConnWrapper, uselinks, WTDPCat.Datasource, origTables))
                        {
                            progress.SetText(String.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(432, "WTData"))); //"Exporting WTData"
                            // Export order is WTData, Owner, Groups, MatchCodes, Masks, MasksSub,
                            // PartPics, the extra pictures, and finally Parts.
                            GenWTData();
                            progress.PerformStep();

                            progress.SetText(String.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(424, "Owner"))); //"Exporting Owner"
                            GenOwner();
                            progress.PerformStep();

                            progress.SetText(String.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(426, Catalog.groups_tblName))); //"Exporting Groups"
                            GenGroups();
                            progress.PerformStep();

                            progress.SetText(String.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(425, "MatchCodes"))); //"Exporting MatchCodes"                          
                            GenMatchCodes();
                            progress.PerformStep();

                            progress.SetText(String.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(435, "Masks"))); //"Exporting Masks"
                            GenMasks();
                            progress.PerformStep();

                            progress.SetText(String.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(436, "MasksSub"))); //"Exporting MasksSub"
                            GenMaskSub();
                            progress.PerformStep();

                            progress.SetText(String.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(428, "Pictures"))); //"Exporting PartPics"
                            GenPartPics();
                            progress.PerformStep();

                            progress.SetText(String.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(430, "Datos Pictures"))); //"Exporting Datos PartPics"
                            if (selectedOwnerNr != Owner.DATOS_OWNERNR)
                            {
                                GenDatosPartPics();
                            }
                            progress.PerformStep();

                            progress.SetText(String.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(427, "Components"))); //"Exporting Parts"
                            // UIDs are exported only if the owner's parts carry some UID and the
                            // ini key TransferUID is "1".
                            if (OwnerPartsHaveUIDData() && WTApplication.IniFile.ReadValue("TransferUID", "0").Equals("1"))
                            {
                                GenParts(true);
                            }
                            else
                            {
                                GenParts(false);
                            }
                            progress.PerformStep();
                        }
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                        progress.Hide();
                    }
                }
                else throw new WTOperationDeniedException("The export was refused: no file was written.");
            }
            catch (WTUserAbortException)
            {
                // Same exception policy as ImportCat: aborts pass through and everything else is
                // wrapped.
                throw;
            }
            catch (Exception wte)
            {
                throw new WTCatalogException("Catalog error happened. See inner exception for details.", wte);
            }
            finally
            {
                // Runs on every exit, including when OpenExportCat failed before any connection
                // existed.
                CloseCatConnection();
            }

        }   // *-* ExportCat() *-*

        /* Create Owner price information table records.
         */
        private void GenOwnerPriceInfo()
        {
            // The main Owner table is the source and the cat_OwnerPrices link is the target, keyed
            // on Nr for selectedOwnerNr.
            ImportTableData("cat_OwnerPrices", "Owner",
                                    "",
                                    "",
                                    "",
                                    CatalogProperties.GenOwnerInfo_SQL_InsertQuery,
                                    CatalogProperties.GenOwnerInfo_InsertFields,
                                    "",
                                    "Nr",
                                    selectedOwnerNr);
        }

        /* Create Partss Prices records.
         */
        private void GenPartsPrices()
        {
            // Price columns from main Parts go into the file's PartsPrices table through
            // cat_PartsPrices, scoped to selectedOwnerNr with the ID key.
            ImportTableData("cat_PartsPrices", "Parts",
                                    "",
                                    "",
                                    "",
                                    CatalogProperties.GenPartsPrices_SQL_InsertQuery,
                                    CatalogProperties.GenPartsPrices_InsertFields,
                                    "",
                                    selectedOwnerNr);
        }

        /* Export prices into a CAT database.
         */
        public void ExportPrices()
        {
            log.Info(" === Prices export requested");
            try
            {   // Configuration failure catcher when open failed and after closing the file
                if (OpenExportPricesCat())
                {   // finally open a connection to the CAT file
                    log.Info(" === Exporting prices to {0}", this.WTDPCat.Datasource);

                    // Only the two price tables are linked. ImportPrices later reads PartsPrices
                    // back through its own cat_Parts link.
                    String[] origTables = { "OwnerPrices", "PartsPrices" };
                    String[] uselinks = StringExtensions.PrefixNames(link_prefix, origTables);

                    try
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        progress.Show();
                        // Three steps: initialization, owner price data and part prices.
                        progress.Init(3);
                        progress.SetText(WTL.GetMsgSafe(420, "Initialization")); //"Initialization"
                        progress.PerformStep();

                        using (LinkedTablesAction.GetInstance(WTDP.ADOConnWrapper, uselinks, WTDPCat.Datasource, origTables))
                        {
                            log.Info(" === Exporting Owner price information");
                            progress.SetText(String.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(431, "Owner price information"))); //"Exporting Owner Price info"
                            GenOwnerPriceInfo();
                            progress.PerformStep();

                            log.Info(" === Exporting Parts prices");
                            progress.SetText(String.Format(WTL.GetMsgSafe(422, "Exporting {0}"), WTL.GetMsgSafe(434, "Prices of Components"))); //"Exporting Parts Prices"
                            GenPartsPrices();
                            progress.PerformStep();

                            log.Info(" === Prices exported succesfully");
                        }
                    }
                    catch
                    {
                        throw;
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                        progress.Hide();
                    }
                }
                else throw new WTOperationDeniedException("The export was refused: no file was written.");
            }
            catch (WTUserAbortException)
            {
                throw;
            }
            catch (Exception wte)
            {
                // Failures are logged before being wrapped, while aborts are rethrown above
                // without logging.
                log.Error(" === Prices export operation failed, re-throwing the exception", wte);
                
                throw new WTCatalogException("Catalog exception happened. See inner exception for details.", wte);
            }
            finally
            {
                CloseCatConnection();
            }

        }   // *-* ExportPrices() *-*
    }
}
