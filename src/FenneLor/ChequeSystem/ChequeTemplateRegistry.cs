/*
 * Keeps one fixed table of 25 cheque layouts, each a ChequeTemplate holding field positions, font
 * defaults, crossing and AC-payee settings, and the settings key names for stamp and signature
 * positions. Nothing is built until the first public lookup. Each of the four public methods first
 * calls EnsureInitialized, which creates three dictionaries and has RegisterAllBanks pass every
 * template through Register. Register files the same template object under its bank id, its
 * settings prefix and its display name, so the three lookups are separate routes to one shared set
 * of objects. A lookup whose key matches no entry returns null instead of throwing.
 */
using System.Collections.Generic;
using System.Drawing;

namespace FenneLor.ChequeSystem
{
    /// <summary>
    /// Static, so one registry is shared by every caller for the life of the application domain.
    /// Outside code cannot add, remove or reload templates: Register and RegisterAllBanks are
    /// private, and EnsureInitialized rebuilds only while _initialized is false. Changing a layout
    /// therefore means editing the initialiser data in RegisterAllBanks.
    /// </summary>
    public static class ChequeTemplateRegistry
    {
        /// <summary>
        /// Primary index, keyed by BankId, which runs 1 to 25 in the registered entries. GetAll
        /// reads this map's Values, so it decides what the full listing contains. A template whose
        /// BankId repeated an earlier one would replace it here and drop out of GetAll. Its prefix
        /// and name would still be reachable if they were different.
        /// </summary>
        private static Dictionary<int, ChequeTemplate> _byBankId;
        /// <summary>
        /// Index keyed by SettingsPrefix, the string that begins most of the settings key names in
        /// the entries, for example "MZ" and "MZ_StampX". It uses the default string comparer, so
        /// matching is exact and case-sensitive. The prefix often differs from BankCode: bank 1 has
        /// code "MEBL" but prefix "MZ", and only the prefix is indexed.
        /// </summary>
        private static Dictionary<string, ChequeTemplate> _byPrefix;
        /// <summary>
        /// Index keyed by DisplayName, the human-readable label with its trailing full stop, such
        /// as "Askari Bank Limited.". The default comparer makes matching exact and case-sensitive.
        /// A caller that drops the full stop or changes case gets null.
        /// </summary>
        private static Dictionary<string, ChequeTemplate> _byDisplayName;
        /// <summary>
        /// Starts false, the default for a static bool, and turns true only after RegisterAllBanks
        /// returns. It is the single gate that stops the dictionaries from being rebuilt on every
        /// lookup.
        /// </summary>
        private static bool _initialized;

        /// <summary>
        /// Returns the template registered under bankId, or null when no entry has that id. With
        /// the registered data, ids 1 through 25 resolve: GetByBankId(5) gives the entry with
        /// prefix "UBL". Zero, negative numbers and 26 give null, so callers must check for null
        /// before reading any field of the result.
        /// </summary>
        public static ChequeTemplate GetByBankId(int bankId)
        {
            // Must run before the TryGetValue below. Until the first build the dictionary fields
            // are still null, and reading one would raise a NullReferenceException instead of
            // returning a result. Every public method opens with this call for the same reason.
            EnsureInitialized();
            // TryGetValue does one hash lookup and fills t on a hit. On a miss t holds its
            // default, and the conditional returns an explicit null. The result is the very
            // instance Register stored, which the other two maps also hold. Any property a caller
            // changes, where the type lets it be set, therefore shows up in every later lookup of
            // that bank, whichever key is used.
            return _byBankId.TryGetValue(bankId, out var t) ? t : null;
        }
        /// <summary>
        /// Looks up a template by its settings prefix, for code that knows a stored setting's name
        /// and needs the matching layout. GetByPrefix("MZ") returns bank 1. GetByPrefix("mz")
        /// returns null because matching is case-sensitive. GetByPrefix("MEBL") returns null
        /// because MEBL is that bank's BankCode, and BankCode is not indexed.
        /// </summary>
        public static ChequeTemplate GetByPrefix(string prefix)
        {
            // Triggers the one-time build if this is the first lookup of any kind. After that it
            // only tests _initialized and returns, so repeated prefix lookups cost one dictionary
            // probe each.
            EnsureInitialized();
            // A null prefix is not treated as a miss. Dictionary.TryGetValue throws
            // ArgumentNullException for a null key, so callers that may hold null must check it
            // themselves before calling.
            return _byPrefix.TryGetValue(prefix, out var t) ? t : null;
        }
        /// <summary>
        /// Finds a template by the label shown to users. The match must be exact, trailing full
        /// stop included: "Allied Bank Limited." returns bank 17, while "Allied Bank Limited"
        /// returns null. Some labels are short forms, such as "HBL Freedom." for bank 16, so a
        /// label cannot be rebuilt from a longer bank name.
        /// </summary>
        public static ChequeTemplate GetByDisplayName(string displayName)
        {
            // Makes sure the display-name map exists and is filled before it is read. Without this
            // call, a first lookup by name would fail on a null field.
            EnsureInitialized();
            // Follows the same null-on-miss pattern as the other lookups. A null displayName is
            // the exception: the dictionary throws ArgumentNullException instead of returning
            // null.
            return _byDisplayName.TryGetValue(displayName, out var t) ? t : null;
        }
        /// <summary>
        /// Lists every registered template, for example to fill a bank selection list. With the
        /// registered data that is 25 templates, one per BankId. The sequence comes from the id map
        /// alone, so a template is listed only if its id is present there, whatever the other two
        /// maps hold.
        /// </summary>
        public static IEnumerable<ChequeTemplate> GetAll()
        {
            // Lets GetAll be the very first call made on the registry and still see the full set.
            // Without it, reading _byBankId before any lookup would hit a null field.
            EnsureInitialized();
            // Returns the dictionary's own Values collection rather than building a new list.
            // Dictionary makes no promise about enumeration order, so callers that need templates
            // ordered by id or by name should sort them rather than rely on the order of the
            // Register calls.
            return _byBankId.Values;
        }

        /// <summary>
        /// Builds the registry lazily on first use, and its steps must stay in order: allocate all
        /// three maps, fill them, then set the flag. If RegisterAllBanks throws part-way,
        /// _initialized stays false. The next call then starts again from empty maps instead of
        /// keeping a half-filled set.
        /// </summary>
        private static void EnsureInitialized()
        {
            // Fast path taken by every call after a successful build. Once the flag is true, the
            // maps are never rebuilt or cleared.
            if (_initialized) return;
            // Each build attempt makes fresh dictionaries, which discards anything a failed
            // earlier attempt had stored.
            _byBankId = new Dictionary<int, ChequeTemplate>();
            // Created before any Register call because Register writes into this map
            // unconditionally.
            _byPrefix = new Dictionary<string, ChequeTemplate>();
            // Created for the same reason. If any of the three maps were left null, the first
            // Register call would fail and no template would be reachable.
            _byDisplayName = new Dictionary<string, ChequeTemplate>();
            // Fills all three maps through Register, one call per template. There are 25 calls,
            // made in ascending BankId order from 1 to 25.
            RegisterAllBanks();
            // Set only after every template is registered. A lookup therefore never treats the
            // registry as ready while some banks are still missing from the maps.
            _initialized = true;
        }

        /// <summary>
        /// Files one template under three keys. It assigns through the indexer instead of calling
        /// Add, so a repeated id, prefix or name silently replaces the earlier entry in that map
        /// rather than throwing. Each map is overwritten on its own, so two templates that shared
        /// only a prefix would both stay in the id map while only the later one was reachable by
        /// prefix. A null SettingsPrefix or DisplayName makes the dictionary throw
        /// ArgumentNullException, which leaves _initialized false.
        /// </summary>
        private static void Register(ChequeTemplate template)
        {
            // Keyed by the int BankId. This map feeds GetAll, so the id is what makes a template
            // appear in the full list.
            _byBankId[template.BankId] = template;
            // Keyed by the prefix string exactly as written in the template. No trimming or case
            // folding happens here, so lookups must use the same form.
            _byPrefix[template.SettingsPrefix] = template;
            // Keyed by the display label exactly as written, trailing full stop included.
            _byDisplayName[template.DisplayName] = template;
        }

        /// <summary>
        /// Holds the layout data as 25 object initialisers with BankId 1 to 25. Each id, prefix and
        /// display name appears once, so every map ends with 25 entries. All entries use Arial 13
        /// regular, cash-cross size 8 and the same counterfoil positions. Most are 176 by 82. Bank
        /// 1 is 82.66 high, and bank 25 is 160 by 76 with HasAdvDate false. Only banks 1 and 3 set
        /// IsMigrated and the Legacy positions. Banks 21 to 25 set StampUseBankXY true with
        /// non-null bank keys. Banks 1 to 20 set it false with those keys null.
        /// </summary>
        private static void RegisterAllBanks()
        {
            // ==================== 25 BANKS ====================

            // 1. MEBLPK - Meezan Bank (MZ)
            Register(new ChequeTemplate {
                BankId = 1, BankCode = "MEBL", SettingsPrefix = "MZ",
                DisplayName = "Meezan Bank Limited.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82.66f,
                Date = new FieldPosition(124.3f, 13.6f),
                Payee = new FieldArea(10.9f, 28.1f, 94f, 9f),
                Words = new FieldArea(16.6f, 35.2f, 96f, 10f),
                Figures = new FieldPosition(131f, 34f),
                Cross = new FieldPosition(103.7f, 31.4f),
                CashClearing = new FieldPosition(54f, 8.9f),
                NotOver = new FieldPosition(54f, 13.1f),
                StampBase = new FieldPosition(125.7f, 50.8f),
                SignatureBase = new FieldPosition(140.9f, 51.8f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(-4.8f, 8.1f),
                ACPayeeStraight = new FieldPosition(53.7f, 4.4f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(125.9f, 16.3f), AdvDateMonth = new FieldPosition(138.2f, 16f), AdvDateYear = new FieldPosition(149.4f, 16.1f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXXX", ACPayeeRotatedLineY = 118f, ACPayeeStraightLineY = 77f,
                StampUseBankXY = false, StampSettingsKeyX = "MZ_StampX", StampSettingsKeyY = "MZ_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "MZ_SignX", SignSettingsKeyY = "MZ_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true,
                IsMigrated = false, MigratedDate = null,
                LegacyDate = new FieldPosition(120f, 13f),
                LegacyPayee = new FieldArea(8f, 25f, 94f, 10f),
                LegacyWords = new FieldArea(13f, 32f, 110f, 15f),
                LegacyFigures = new FieldPosition(127f, 33f),
                LegacyCross = new FieldPosition(97f, 28f),
                LegacyCashClearing = new FieldPosition(55f, 15f),
                LegacyNotOver = new FieldPosition(55f, 15f),
                LegacyAdvDateDay = new FieldPosition(120f, 13f), LegacyAdvDateMonth = new FieldPosition(126f, 13f), LegacyAdvDateYear = new FieldPosition(132f, 13f),
                LegacyACPayeeRotated = new FieldPosition(88f, 114f),
                LegacyACPayeeStraight = new FieldPosition(160f, 73f),
                LegacyStampBase = new FieldPosition(255f, 105f),
                LegacySignatureBase = new FieldPosition(255f, 105f)
            });

            // ==================== 25 BANKS - MM COORDINATES ====================

            // 2. BAHL - Bank Al-Habib Limited
            Register(new ChequeTemplate {
                BankId = 2, BankCode = "BAHL", SettingsPrefix = "BAHL",
                DisplayName = "Bank Al-Habib Limited.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(113f, 6f),
                Payee = new FieldArea(6f, 19f, 148f, 10f),
                Words = new FieldArea(14f, 26f, 85f, 15f),
                Figures = new FieldPosition(116f, 28f),
                Cross = new FieldPosition(150f, 22f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(163f, 71f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(113f, 6f), AdvDateMonth = new FieldPosition(121f, 6f), AdvDateYear = new FieldPosition(135f, 6f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXX", ACPayeeRotatedLineY = 126f, ACPayeeStraightLineY = 76f,
                StampUseBankXY = false, StampSettingsKeyX = "BAHL_StampX", StampSettingsKeyY = "BAHL_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "BAHL_SignX", SignSettingsKeyY = "BAHL_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 3. HMBA Habib Metropolitan Bank Limited.
            Register(new ChequeTemplate
            {
                BankId = 3, BankCode = "MPBL", SettingsPrefix = "HMB",
                DisplayName = "Habib Metropolitan Bank Limited.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(128.5f, 11f),
                Payee = new FieldArea(7f, 26f, 144f, 9f),
                Words = new FieldArea(15f, 32.5f, 110f, 15f),
                Figures = new FieldPosition(135f, 32.5f),
                Cross = new FieldPosition(140f, 28f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(125f, 50f),
                SignatureBase = new FieldPosition(140f, 55f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(160f, 73f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(130f, 11f), AdvDateMonth = new FieldPosition(140f, 11f), AdvDateYear = new FieldPosition(150f, 11f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXX", ACPayeeRotatedLineY = 126f, ACPayeeStraightLineY = 0f,
                StampUseBankXY = false, StampSettingsKeyX = "HMB_StampX", StampSettingsKeyY = "HMB_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "HMB_SignX", SignSettingsKeyY = "HMB_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true,
                IsMigrated = false, MigratedDate = null,
                LegacyDate = new FieldPosition(119f, 12f),
                LegacyPayee = new FieldArea(10f, 22f, 148f, 10f),
                LegacyWords = new FieldArea(12f, 29f, 110f, 15f),
                LegacyFigures = new FieldPosition(123f, 35f),
                LegacyCross = new FieldPosition(145f, 23f),
                LegacyCashClearing = new FieldPosition(55f, 15f),
                LegacyNotOver = new FieldPosition(55f, 15f),
                LegacyAdvDateDay = new FieldPosition(119f, 12f), LegacyAdvDateMonth = new FieldPosition(125f, 12f), LegacyAdvDateYear = new FieldPosition(131f, 12f),
                LegacyACPayeeRotated = new FieldPosition(88f, 114f),
                LegacyACPayeeStraight = new FieldPosition(160f, 73f),
                LegacyStampBase = new FieldPosition(130f, 55f),
                LegacySignatureBase = new FieldPosition(145f, 58f)
            });

            // 4. Askari Bank Limited.
            Register(new ChequeTemplate
            {
                BankId = 4, BankCode = "ASCM", SettingsPrefix = "AKBL",
                DisplayName = "Askari Bank Limited.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(119f, 13f),
                Payee = new FieldArea(9f, 23f, 86f, 10f),
                Words = new FieldArea(15f, 30f, 110f, 15f),
                Figures = new FieldPosition(125f, 29f),
                Cross = new FieldPosition(92f, 24f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(160f, 73f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(119f, 13f), AdvDateMonth = new FieldPosition(125f, 13f), AdvDateYear = new FieldPosition(131f, 13f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXXXX", ACPayeeRotatedLineY = 126f, ACPayeeStraightLineY = 0f,
                StampUseBankXY = false, StampSettingsKeyX = "AKBL_StampX", StampSettingsKeyY = "AKBL_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "AKBL_SignX", SignSettingsKeyY = "AKBL_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 5. United Bank Limited.
            Register(new ChequeTemplate
            {
                BankId = 5, BankCode = "UNILPK", SettingsPrefix = "UBL",
                DisplayName = "United Bank Limited.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(118f, 20f),
                Payee = new FieldArea(10f, 24f, 85f, 10f),
                Words = new FieldArea(14f, 31f, 100f, 15f),
                Figures = new FieldPosition(125f, 30f),
                Cross = new FieldPosition(92f, 25f),
                CashClearing = new FieldPosition(58f, 13f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(160f, 73f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(118f, 20f), AdvDateMonth = new FieldPosition(124f, 20f), AdvDateYear = new FieldPosition(130f, 20f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXXXX", ACPayeeRotatedLineY = 0f, ACPayeeStraightLineY = 0f,
                StampUseBankXY = false, StampSettingsKeyX = "UBL_StampX", StampSettingsKeyY = "UBL_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "UBL_SignX", SignSettingsKeyY = "UBL_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 6. Faysal Bank Limited (Islamic)
            Register(new ChequeTemplate
            {
                BankId = 6, BankCode = "FAYS", SettingsPrefix = "FBL",
                DisplayName = "Faysal Bank Limited (Islamic).",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(117f, 17f),
                Payee = new FieldArea(10f, 25f, 143f, 10f),
                Words = new FieldArea(15f, 32f, 110f, 15f),
                Figures = new FieldPosition(120f, 37f),
                Cross = new FieldPosition(147f, 27f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(160f, 73f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(117f, 17f), AdvDateMonth = new FieldPosition(123f, 17f), AdvDateYear = new FieldPosition(129f, 17f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXXX", ACPayeeRotatedLineY = 126f, ACPayeeStraightLineY = 0f,
                StampUseBankXY = false, StampSettingsKeyX = "FBL_StampX", StampSettingsKeyY = "FBL_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "FBL_SignX", SignSettingsKeyY = "FBL_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 7. Habib Bank Limited (Islamic)
            Register(new ChequeTemplate
            {
                BankId = 7, BankCode = "HABB", SettingsPrefix = "HBL",
                DisplayName = "Habib Bank Limited (Islamic).",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(117f, 13f),
                Payee = new FieldArea(13f, 25f, 88f, 10f),
                Words = new FieldArea(16f, 32f, 110f, 15f),
                Figures = new FieldPosition(125f, 31f),
                Cross = new FieldPosition(92f, 27f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(160f, 73f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(117f, 13f), AdvDateMonth = new FieldPosition(123f, 13f), AdvDateYear = new FieldPosition(129f, 13f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXXX", ACPayeeRotatedLineY = 126f, ACPayeeStraightLineY = 0f,
                StampUseBankXY = false, StampSettingsKeyX = "HBL_StampX", StampSettingsKeyY = "HBL_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "HBL_SignX", SignSettingsKeyY = "HBL_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 8. Standard Chartered Bank (Pakistan) Limited (Saadiq)
            Register(new ChequeTemplate
            {
                BankId = 8, BankCode = "SCBL", SettingsPrefix = "SCB",
                DisplayName = "Standard Chartered Bank (Saadiq).",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(119f, 14f),
                Payee = new FieldArea(9f, 24f, 107f, 10f),
                Words = new FieldArea(15f, 31f, 110f, 15f),
                Figures = new FieldPosition(125f, 30f),
                Cross = new FieldPosition(92f, 25f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(168f, 71f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(119f, 14f), AdvDateMonth = new FieldPosition(125f, 14f), AdvDateYear = new FieldPosition(131f, 14f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXX", ACPayeeRotatedLineY = 126f, ACPayeeStraightLineY = 76f,
                StampUseBankXY = false, StampSettingsKeyX = "SCB_StampX", StampSettingsKeyY = "SCB_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "SCB_SignX", SignSettingsKeyY = "SCB_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 9. Muslim Commercial Bank
            Register(new ChequeTemplate
            {
                BankId = 9, BankCode = "MUCB", SettingsPrefix = "MCB",
                DisplayName = "Muslim Commercial Bank.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(121f, 16f),
                Payee = new FieldArea(10f, 26f, 102f, 10f),
                Words = new FieldArea(16f, 33f, 100f, 15f),
                Figures = new FieldPosition(126f, 32f),
                Cross = new FieldPosition(99f, 27f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(168f, 71f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(121f, 16f), AdvDateMonth = new FieldPosition(127f, 16f), AdvDateYear = new FieldPosition(133f, 16f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 85f, DefaultTextHeight = 40f,
                CrossText = "XXXXX", ACPayeeRotatedLineY = 126f, ACPayeeStraightLineY = 76f,
                StampUseBankXY = false, StampSettingsKeyX = "MCB_StampX", StampSettingsKeyY = "MCB_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "MCB_SignX", SignSettingsKeyY = "MCB_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 10. Summit Bank Limited.
            Register(new ChequeTemplate
            {
                BankId = 10, BankCode = "SBPL", SettingsPrefix = "SBL",
                DisplayName = "Summit Bank Limited.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(126f, 11f),
                Payee = new FieldArea(15f, 20f, 120f, 10f),
                Words = new FieldArea(20f, 28f, 100f, 15f),
                Figures = new FieldPosition(128f, 27f),
                Cross = new FieldPosition(105f, 22f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(168f, 71f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(126f, 11f), AdvDateMonth = new FieldPosition(132f, 11f), AdvDateYear = new FieldPosition(138f, 11f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXX", ACPayeeRotatedLineY = 126f, ACPayeeStraightLineY = 76f,
                StampUseBankXY = false, StampSettingsKeyX = "SBL_StampX", StampSettingsKeyY = "SBL_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "SBL_SignX", SignSettingsKeyY = "SBL_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 11. Soneri Bank Limited.
            Register(new ChequeTemplate
            {
                BankId = 11, BankCode = "SONE", SettingsPrefix = "SONERI",
                DisplayName = "Soneri Bank Limited.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(119f, 14f),
                Payee = new FieldArea(9f, 23f, 99f, 10f),
                Words = new FieldArea(15f, 30f, 100f, 15f),
                Figures = new FieldPosition(125f, 29f),
                Cross = new FieldPosition(102f, 22f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(168f, 71f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(119f, 14f), AdvDateMonth = new FieldPosition(125f, 14f), AdvDateYear = new FieldPosition(131f, 14f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXX", ACPayeeRotatedLineY = 126f, ACPayeeStraightLineY = 76f,
                StampUseBankXY = false, StampSettingsKeyX = "SONERI_StampX", StampSettingsKeyY = "SONERI_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "SONERI_SignX", SignSettingsKeyY = "SONERI_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 12. Bank Islami Pakistan Limited.
            Register(new ChequeTemplate
            {
                BankId = 12, BankCode = "BKIP", SettingsPrefix = "BI",
                DisplayName = "Bank Islami Pakistan Limited.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(126f, 17f),
                Payee = new FieldArea(12f, 27f, 95f, 10f),
                Words = new FieldArea(15f, 35f, 110f, 15f),
                Figures = new FieldPosition(136f, 34f),
                Cross = new FieldPosition(110f, 28f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(168f, 71f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(126f, 17f), AdvDateMonth = new FieldPosition(132f, 17f), AdvDateYear = new FieldPosition(138f, 17f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXX", ACPayeeRotatedLineY = 0f, ACPayeeStraightLineY = 76f,
                StampUseBankXY = false, StampSettingsKeyX = "BI_StampX", StampSettingsKeyY = "BI_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "BI_SignX", SignSettingsKeyY = "BI_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 13. Faysal Bank Limited (Solitaire)
            Register(new ChequeTemplate
            {
                BankId = 13, BankCode = "FAYS_SOL", SettingsPrefix = "FBLSOL",
                DisplayName = "Faysal Bank Limited (Solitaire).",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(117f, 12f),
                Payee = new FieldArea(10f, 25f, 142f, 10f),
                Words = new FieldArea(15f, 34f, 110f, 15f),
                Figures = new FieldPosition(125f, 34f),
                Cross = new FieldPosition(147f, 27f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(168f, 71f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(117f, 12f), AdvDateMonth = new FieldPosition(123f, 12f), AdvDateYear = new FieldPosition(129f, 12f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXXX", ACPayeeRotatedLineY = 126f, ACPayeeStraightLineY = 76f,
                StampUseBankXY = false, StampSettingsKeyX = "FBLSOL_StampX", StampSettingsKeyY = "FBLSOL_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "FBL_SignX", SignSettingsKeyY = "FBL_SignY",  // Shares signature with Faysal
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 14. Bank Alfalah Limited.
            Register(new ChequeTemplate
            {
                BankId = 14, BankCode = "ALFH", SettingsPrefix = "BAFL",
                DisplayName = "Bank Alfalah Limited.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(119f, 16f),
                Payee = new FieldArea(9f, 25f, 92f, 10f),
                Words = new FieldArea(13f, 32f, 110f, 15f),
                Figures = new FieldPosition(124f, 31f),
                Cross = new FieldPosition(98f, 26f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(168f, 71f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(119f, 16f), AdvDateMonth = new FieldPosition(125f, 16f), AdvDateYear = new FieldPosition(131f, 16f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXX", ACPayeeRotatedLineY = 0f, ACPayeeStraightLineY = 76f,
                StampUseBankXY = false, StampSettingsKeyX = "BAFL_StampX", StampSettingsKeyY = "BAFL_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "BAFL_SignX", SignSettingsKeyY = "BAFL_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 15. Dubai Islamic Bank Pakistan Limited.
            Register(new ChequeTemplate
            {
                BankId = 15, BankCode = "DUIB", SettingsPrefix = "DIB",
                DisplayName = "Dubai Islamic Bank Limited.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(119f, 14f),
                Payee = new FieldArea(10f, 25f, 85f, 10f),
                Words = new FieldArea(15f, 31f, 100f, 15f),
                Figures = new FieldPosition(124f, 30f),
                Cross = new FieldPosition(91f, 25f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(160f, 73f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(119f, 14f), AdvDateMonth = new FieldPosition(125f, 14f), AdvDateYear = new FieldPosition(131f, 14f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXXXX", ACPayeeRotatedLineY = 0f, ACPayeeStraightLineY = 0f,
                StampUseBankXY = false, StampSettingsKeyX = "DIB_StampX", StampSettingsKeyY = "DIB_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "DIB_SignX", SignSettingsKeyY = "DIB_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 16. Habib Bank Limited Freedom.
            Register(new ChequeTemplate
            {
                BankId = 16, BankCode = "HABB_F", SettingsPrefix = "HBLF",
                DisplayName = "HBL Freedom.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(119f, 13f),
                Payee = new FieldArea(15f, 24f, 125f, 10f),
                Words = new FieldArea(16f, 31f, 110f, 15f),
                Figures = new FieldPosition(124f, 29f),
                Cross = new FieldPosition(97f, 26f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(170f, 76f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(119f, 13f), AdvDateMonth = new FieldPosition(125f, 13f), AdvDateYear = new FieldPosition(131f, 13f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXXX", ACPayeeRotatedLineY = 0f, ACPayeeStraightLineY = 81f,
                StampUseBankXY = false, StampSettingsKeyX = "HBLF_StampX", StampSettingsKeyY = "HBLF_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "HBLF_SignX", SignSettingsKeyY = "HBLF_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 17. Allied Bank Limited.
            Register(new ChequeTemplate
            {
                BankId = 17, BankCode = "ABPA", SettingsPrefix = "ABL",
                DisplayName = "Allied Bank Limited.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(115f, 9f),
                Payee = new FieldArea(6f, 21f, 113f, 10f),
                Words = new FieldArea(10f, 29f, 110f, 15f),
                Figures = new FieldPosition(121f, 27f),
                Cross = new FieldPosition(90f, 23f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(160f, 73f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(115f, 9f), AdvDateMonth = new FieldPosition(121f, 9f), AdvDateYear = new FieldPosition(127f, 9f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXXX", ACPayeeRotatedLineY = 0f, ACPayeeStraightLineY = 0f,
                StampUseBankXY = false, StampSettingsKeyX = "ABL_StampX", StampSettingsKeyY = "ABL_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "ABL_SignX", SignSettingsKeyY = "ABL_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 18. JS Bank Limited.
            Register(new ChequeTemplate
            {
                BankId = 18, BankCode = "JSBL", SettingsPrefix = "JS",
                DisplayName = "JS Bank Limited.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(120f, 9f),
                Payee = new FieldArea(9f, 20f, 99f, 10f),
                Words = new FieldArea(11f, 26f, 110f, 15f),
                Figures = new FieldPosition(121f, 25f),
                Cross = new FieldPosition(100f, 19f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(168f, 71f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(120f, 9f), AdvDateMonth = new FieldPosition(126f, 9f), AdvDateYear = new FieldPosition(132f, 9f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXX", ACPayeeRotatedLineY = 0f, ACPayeeStraightLineY = 76f,
                StampUseBankXY = false, StampSettingsKeyX = "JS_StampX", StampSettingsKeyY = "JS_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "JS_SignX", SignSettingsKeyY = "JS_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 19. Silk Bank Limited.
            Register(new ChequeTemplate
            {
                BankId = 19, BankCode = "SAUD", SettingsPrefix = "SILK",
                DisplayName = "Silk Bank Limited.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(119f, 19f),
                Payee = new FieldArea(6f, 29f, 122f, 10f),
                Words = new FieldArea(12f, 36f, 110f, 15f),
                Figures = new FieldPosition(125f, 35f),
                Cross = new FieldPosition(98f, 29f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(168f, 71f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(119f, 19f), AdvDateMonth = new FieldPosition(125f, 19f), AdvDateYear = new FieldPosition(131f, 19f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXX", ACPayeeRotatedLineY = 0f, ACPayeeStraightLineY = 76f,
                StampUseBankXY = false, StampSettingsKeyX = "SILK_StampX", StampSettingsKeyY = "SILK_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "SILK_SignX", SignSettingsKeyY = "SILK_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 20. Bank of Punjab Limited.
            Register(new ChequeTemplate
            {
                BankId = 20, BankCode = "BPUN", SettingsPrefix = "BOP",
                DisplayName = "Bank of Punjab Limited.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(118f, 14f),
                Payee = new FieldArea(8f, 23f, 88f, 10f),
                Words = new FieldArea(13f, 30f, 110f, 15f),
                Figures = new FieldPosition(125f, 30f),
                Cross = new FieldPosition(90f, 25f),
                CashClearing = new FieldPosition(55f, 15f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(130f, 55f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(168f, 71f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(118f, 14f), AdvDateMonth = new FieldPosition(124f, 14f), AdvDateYear = new FieldPosition(130f, 14f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXXXXX", ACPayeeRotatedLineY = 0f, ACPayeeStraightLineY = 76f,
                StampUseBankXY = false, StampSettingsKeyX = "BOP_StampX", StampSettingsKeyY = "BOP_StampY",
                StampBankKeyX = null, StampBankKeyY = null,
                SignSettingsKeyX = "BOP_SignX", SignSettingsKeyY = "BOP_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 21. Sindh Bank Limited.
            Register(new ChequeTemplate
            {
                BankId = 21, BankCode = "SIND", SettingsPrefix = "SINDH",
                DisplayName = "Sindh Bank Limited.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(124f, 13f),
                Payee = new FieldArea(10f, 21f, 85f, 10f),
                Words = new FieldArea(17f, 28f, 100f, 15f),
                Figures = new FieldPosition(130f, 27f),
                Cross = new FieldPosition(95f, 22f),
                CashClearing = new FieldPosition(60f, 10f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(115f, 40f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(168f, 68f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(124f, 13f), AdvDateMonth = new FieldPosition(130f, 13f), AdvDateYear = new FieldPosition(136f, 13f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXXX", ACPayeeRotatedLineY = 0f, ACPayeeStraightLineY = 73f,
                StampUseBankXY = true, StampSettingsKeyX = "SINDH_X", StampSettingsKeyY = "SINDH_Y",
                StampBankKeyX = "SINDH_StampX", StampBankKeyY = "SINDH_StampY",
                SignSettingsKeyX = "SINDH_SignX", SignSettingsKeyY = "SINDH_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 22. National Bank of Pakistan.
            Register(new ChequeTemplate
            {
                BankId = 22, BankCode = "NBPA", SettingsPrefix = "NBP",
                DisplayName = "National Bank of Pakistan.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(118f, 11f),
                Payee = new FieldArea(8f, 21f, 86f, 10f),
                Words = new FieldArea(15f, 28f, 110f, 15f),
                Figures = new FieldPosition(124f, 28f),
                Cross = new FieldPosition(90f, 22f),
                CashClearing = new FieldPosition(60f, 8f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(115f, 40f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(168f, 66f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(118f, 11f), AdvDateMonth = new FieldPosition(124f, 11f), AdvDateYear = new FieldPosition(130f, 11f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXXXXX", ACPayeeRotatedLineY = 121f, ACPayeeStraightLineY = 71f,
                StampUseBankXY = true, StampSettingsKeyX = "NBP_StampX", StampSettingsKeyY = "NBP_StampY",
                StampBankKeyX = "NBP_X", StampBankKeyY = "NBP_Y",
                SignSettingsKeyX = "NBP_SignX", SignSettingsKeyY = "NBP_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 23. Al Baraka Bank Pakistan Limited.
            Register(new ChequeTemplate
            {
                BankId = 23, BankCode = "ABAR", SettingsPrefix = "ABPL",
                DisplayName = "Al-Baraka Bank Pakistan Limited.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(100f, 18f),
                Payee = new FieldArea(8f, 27f, 125f, 10f),
                Words = new FieldArea(12f, 34f, 110f, 15f),
                Figures = new FieldPosition(126f, 34f),
                Cross = new FieldPosition(97f, 28f),
                CashClearing = new FieldPosition(60f, 14f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(110f, 50f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(160f, 73f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(100f, 18f), AdvDateMonth = new FieldPosition(106f, 18f), AdvDateYear = new FieldPosition(112f, 18f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXXXX", ACPayeeRotatedLineY = 126f, ACPayeeStraightLineY = 0f,
                StampUseBankXY = true, StampSettingsKeyX = "ABPL_StampX", StampSettingsKeyY = "ABPL_StampY",
                StampBankKeyX = "ABPL_X", StampBankKeyY = "ABPL_Y",
                SignSettingsKeyX = "ABPL_SignX", SignSettingsKeyY = "ABPL_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 24. Telenor Microfinance Bank (TMB).
            Register(new ChequeTemplate
            {
                BankId = 24, BankCode = "TMFB", SettingsPrefix = "TMB",
                DisplayName = "Telenor Microfinance Bank.",
                ChequeWidthMM = 176f, ChequeHeightMM = 82f,
                Date = new FieldPosition(127f, 9f),
                Payee = new FieldArea(15f, 20f, 133f, 10f),
                Words = new FieldArea(19f, 28f, 100f, 15f),
                Figures = new FieldPosition(131f, 26f),
                Cross = new FieldPosition(106f, 20f),
                CashClearing = new FieldPosition(40f, 0f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(129f, 45f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(160f, 73f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(127f, 9f), AdvDateMonth = new FieldPosition(133f, 9f), AdvDateYear = new FieldPosition(139f, 9f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 90f, DefaultTextHeight = 40f,
                CrossText = "XXXX", ACPayeeRotatedLineY = 126f, ACPayeeStraightLineY = 0f,
                StampUseBankXY = true, StampSettingsKeyX = "TMB_StampX", StampSettingsKeyY = "TMB_StampY",
                StampBankKeyX = "TMB_X", StampBankKeyY = "TMB_Y",
                SignSettingsKeyX = "TMB_SignX", SignSettingsKeyY = "TMB_SignY",
                CashCrossFontSize = 8f, HasAdvDate = true
            });

            // 25. Custom business cheque
            Register(new ChequeTemplate
            {
                BankId = 25, BankCode = "TTG", SettingsPrefix = "TTG",
                DisplayName = "Tip Top Garments.",
                ChequeWidthMM = 160f, ChequeHeightMM = 76f,
                Date = new FieldPosition(127f, 9f),
                Payee = new FieldArea(15f, 20f, 120f, 10f),
                Words = new FieldArea(19f, 28f, 100f, 15f),
                Figures = new FieldPosition(131f, 26f),
                Cross = new FieldPosition(106f, 20f),
                CashClearing = new FieldPosition(40f, 0f),
                NotOver = new FieldPosition(55f, 15f),
                StampBase = new FieldPosition(129f, 45f),
                SignatureBase = new FieldPosition(145f, 58f),
                ACPayeeRotateDefault = true, ACPayeeRotated = new FieldPosition(88f, 114f),
                ACPayeeStraight = new FieldPosition(160f, 73f), ACPayeeAngle = -23f,
                CounterDate = new FieldPosition(96f, 90f), CounterPayee = new FieldArea(96f, 95f, 20f, 40f),
                CounterAmount = new FieldPosition(96f, 103f), CounterRemarks = new FieldArea(96f, 107f, 20f, 40f),
                AdvDateDay = new FieldPosition(127f, 9f), AdvDateMonth = new FieldPosition(133f, 9f), AdvDateYear = new FieldPosition(139f, 9f),
                DefaultFontName = "Arial", DefaultFontSize = 13f, DefaultFontStyle = FontStyle.Regular,
                DefaultTextWidth = 80f, DefaultTextHeight = 40f,
                CrossText = "XXXX", ACPayeeRotatedLineY = 126f, ACPayeeStraightLineY = 0f,
                StampUseBankXY = true, StampSettingsKeyX = "TTG_StampX", StampSettingsKeyY = "TTG_StampY",
                StampBankKeyX = "TTG_X", StampBankKeyY = "TTG_Y",
                SignSettingsKeyX = "TTG_SignX", SignSettingsKeyY = "TTG_SignY",
                CashCrossFontSize = 8f, HasAdvDate = false
            });
        }
    }
}
