/*
 * Declares the enumerations shared by the setup: the AutoCAD and Revit versions, the kinds of CAD
 * software, the result codes of setup steps, the server types, the preference keys and the log
 * levels. Enums without explicit values number their members from 0 in declaration order. Enums
 * with explicit values follow the numbers given.
 */
namespace iQuoteSetup.Enums
{
    /// <summary>
    /// No member has an explicit value, so R2015 is 0 and each later member is one more. Inserting
    /// a member anywhere but the end shifts the number of every member after it.
    /// </summary>
    public enum VersioneCad
    {
        R2015,
        R2016,
        R2017,
        OEM2017EN,
        OEM2017IT,
        R2018,
        R2019,
        OEM2019EN,
        OEM2019IT,
        R2020,
        OEM2020EN,
        OEM2020IT,
        OEM2020DE,
        OEM2020FR,
        OEM2020ES,
        R2021,
        OEM2021EN,
        OEM2021IT,
        OEM2021DE,
        OEM2021FR,
        OEM2021ES,
        R2022,
        OEM2022EN,
        OEM2022IT,
        OEM2022DE,
        OEM2022FR,
        OEM2022ES,
        R2023,
        OEM2023EN,
        OEM2023IT,
        OEM2023DE,
        OEM2023FR,
        OEM2023ES,
        R2024,
        OEM2024EN,
        OEM2024IT,
        OEM2024DE,
        OEM2024FR,
        OEM2024ES,
        R2025,
        OEM2025EN,
        OEM2025IT,
        OEM2025DE,
        OEM2025FR,
        OEM2025ES,
        R2026,
        OEM2026EN,
        OEM2026IT,
        OEM2026DE,
        OEM2026FR,
        OEM2026ES,
        R2027,
        OEM2027EN,
        OEM2027IT,
        OEM2027DE,
        OEM2027FR,
        OEM2027ES,
    }

    /// <summary>
    /// NONE is first, so it is 0, the default value of an unset field of this type.
    /// </summary>
    public enum VersioneRevit
    {
        NONE,
        R2021,
        R2022,
        R2023,
        R2024,
        R2025,
        R2026,
        R2027
    }

    /// <summary>
    /// The values follow declaration order, not language grouping: AutoCAD 0, AutoCAD_OEM_EN 1,
    /// AutoCAD_OEM_IT 2, REVIT 3, AutoCAD_OEM_DE 4, AutoCAD_OEM_ES 5, AutoCAD_OEM_FR 6.
    /// </summary>
    public enum SoftwareType
    {
        AutoCAD,
        AutoCAD_OEM_EN,
        AutoCAD_OEM_IT,
        REVIT,
        AutoCAD_OEM_DE,
        AutoCAD_OEM_ES,
        AutoCAD_OEM_FR
    }

    /// <summary>
    /// Ok is 0, the default. SQLInstaller compares PrepareForm.ReturnCode with Ok and treats every
    /// other value as a failure.
    /// </summary>
    public enum ReturnCode
    {
        Ok,
        Undefined,
        InvalidOS,
        UnzipFilesError,
        SetTempFolderRightsError,
        FrameworkSetupError,
        WebDeployInstallationError,
        IISInstallationError,
        SqlInstallError,
        DbInstallError,
        SavePreferencesError,
        FolderCreationError,
        BackofficeInstallError,
        VirtualDirectoryError,
        iQuoteWinInstallError,
        ServiceInstallError,
        iQuoteLiveUpdateInstallError,
        iQuoteCadInstallError,
        iQuoteRevitInstallError,
        FtpDownloadError
    }

    /// <summary>
    /// Numbering starts at 1, so 0 is not a valid server type. SetupOptions.TipoServer holds the
    /// number, and SalvaPreferenzeUtente stores that number as text.
    /// </summary>
    public enum TipoServer
    {
        MicroServer = 1,
        Server,
        ServerMaster
    }

    /// <summary>
    /// TipoServer is 3 and SitoAmministrazione follows as 4, so no member has the value 2.
    /// </summary>
    public enum TipoPreferenzaServer
    {
        Valuta = 1,
        TipoServer = 3,
        SitoAmministrazione,
    }

    /// <summary>
    /// Lingua is 1 and Tema is 2, while the layout and query entries hold explicit negative values
    /// from -1 to -5.
    /// </summary>
    public enum TipoPreferenzaUtente
    {
        Lingua = 1,
        Tema,
        LayoutGrid_ListaOfferteView = -1,
        LayoutGrid_OffertaTestataView = -2,
        LayoutGrid_LibreriaView = -3,
        QueryLibreria = -4,
        LayoutGroupLibreriaWidth = -5,
    }

    /// <summary>
    /// No explicit values, so LocalDataPath is 0, AutoCADApplication 1 and CadTemplatePath 2.
    /// </summary>
    public enum TipoPreferenzaLocale
    {
        LocalDataPath,
        AutoCADApplication,
        CadTemplatePath,
    }

    /// <summary>
    /// VeryHigh is 0 and Normal is 2. SQLInstaller logs failed connection checks and failed writes
    /// at VeryHigh, start and end entries at High, and "Query Finished" lines at Normal.
    /// </summary>
    public enum LogFileLevel
    {
        VeryHigh,
        High,
        Normal,
    }
}
