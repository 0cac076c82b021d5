/*
 * Holds three lists of key/value preferences and saves the local one as JSON in a file under the
 * user's local application data. Loading clears the local list, reads the file if it exists, and
 * then adds default path entries taken from SetupOptions. Which defaults are added depends on
 * whether the setup is for CAD. The list is then written straight back, so every load also saves.
 * The save method is private and runs only at the end of a load. The user and server lists are
 * only stored and exposed through properties here.
 */
using iQuoteSetup.Enums;
using iQuoteSetup.Installers;
using iQuoteSetup.Models;

using Newtonsoft.Json;

using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace iQuoteSetup.Preferenze
{
    public class Preferenze
    {
        private const string PREFERENZE_LOCAL_FILENAME = "iQuoteWin.pref";

        private ObservableCollection<PreferenzeUtente> _listaPreferenzeUtente;

        private ObservableCollection<PreferenzeUtente> _listaPreferenzeLocali;

        private ObservableCollection<PreferenzeUtente> _listaPreferenzeServer;

        /// <summary>
        /// Static and writable, so changing it moves the preference file for every instance,
        /// because LocalFilename is recomputed on each access.
        /// </summary>
        public static string AppLocalPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Dranedex Consulting");

        /// <summary>
        /// Only logs; all three lists stay null until a load or a property setter fills them.
        /// </summary>
        public Preferenze()
        {
            Log.Write("Starting Preferenze Constructor", LogFileLevel.High, "Preferenze", "Preferenze");
            Log.Write("Ending Preferenze Constructor", LogFileLevel.High, "Preferenze", "Preferenze");
        }
        public ObservableCollection<PreferenzeUtente> ListaPreferenzeLocali
        {
            get { return _listaPreferenzeLocali; }
            set { _listaPreferenzeLocali = value; }
        }
        public ObservableCollection<PreferenzeUtente> ListaPreferenzeUtente
        {
            get { return _listaPreferenzeUtente; }
            set { _listaPreferenzeUtente = value; }
        }

        public ObservableCollection<PreferenzeUtente> ListaPreferenzeServer
        {
            get { return _listaPreferenzeServer; }
            set { _listaPreferenzeServer = value; }
        }
        public string LocalFilename => Path.Combine(AppLocalPath, "iQuote", PREFERENZE_LOCAL_FILENAME);

        /// <summary>
        /// File.CreateText truncates any existing file, so the whole list is rewritten each time.
        /// The serializer settings must match those in LoadPreferenzeLocali: with
        /// PreserveReferencesHandling.Objects each object gets an $id, and only a reader with the
        /// same setting resolves them back.
        /// </summary>
        private void SavePreferenzeLocali()
        {
            Log.Write("Starting SavePreferenzeLocali", LogFileLevel.High, "Preferenze", "SavePreferenzeLocali");

            // Creating the folder first keeps CreateText from failing on a missing directory;
            // rights are set only when the folder is new.
            if (!Directory.Exists(Path.Combine(AppLocalPath, "iQuote")))
            {
                Directory.CreateDirectory(Path.Combine(AppLocalPath, "iQuote"));
                UsersAndRights.SetFolderRights(Path.Combine(AppLocalPath, "iQuote"), true);
            }

            using (StreamWriter writer = File.CreateText(LocalFilename))
            {
                JsonSerializer serializer = new JsonSerializer();
                serializer.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
                serializer.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
                serializer.NullValueHandling = NullValueHandling.Ignore;
                serializer.Serialize(writer, ListaPreferenzeLocali);
            }
            Log.Write("Ending SavePreferenzeLocali", LogFileLevel.High, "Preferenze", "SavePreferenzeLocali");
        }

        /// <summary>
        /// isCad chooses which defaults are added: library-based paths for a non-CAD setup, or the
        /// selected CAD template path for CAD.
        /// </summary>
        public void LoadPreferenzeLocali(bool isCad)
        {
            Log.Write("Starting LoadPreferenzeLocali", LogFileLevel.High, "Preferenze", "LoadPreferenzeLocali");

            if (!Directory.Exists(Path.Combine(AppLocalPath, "iQuote")))
            {
                Directory.CreateDirectory(Path.Combine(AppLocalPath, "iQuote"));
                UsersAndRights.SetFolderRights(Path.Combine(AppLocalPath, "iQuote"), true);
            }

            // The list must be non-null here because its runtime type is passed to Deserialize
            // below.
            if (ListaPreferenzeLocali == null)
            {
                ListaPreferenzeLocali = new ObservableCollection<PreferenzeUtente>();
            }

            // Clearing first means a missing file leaves an empty list rather than stale entries.
            ListaPreferenzeLocali.Clear();
            if (File.Exists(LocalFilename))
            {
                using (StreamReader r = File.OpenText(LocalFilename))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.ReferenceLoopHandling = ReferenceLoopHandling.Ignore;
                    serializer.PreserveReferencesHandling = PreserveReferencesHandling.Objects;
                    serializer.NullValueHandling = NullValueHandling.Ignore;

                    // Deserialize returns a new collection that replaces the old instance, so any
                    // code still holding the earlier collection does not see the loaded entries.
                    ListaPreferenzeLocali = (ObservableCollection<PreferenzeUtente>)serializer.Deserialize(r, ListaPreferenzeLocali.GetType());
                }
            }

            // Defaults are added only when the key is absent, so a value already saved in the file
            // always wins over the current SetupOptions.
            if (!isCad)
            {
                // With LibraryPathLocal set to D:\Lib, this adds LocalDataPath = D:\Lib and
                // CadTemplatePath = D:\Lib\CadTemplates, each only if that key is missing.
                if (!SetupOptions.LibraryPathLocal.Equals(""))
                {
                    // Keys are matched by exact, case-sensitive comparison with the enum member
                    // name, the same form used when the entries are added.
                    if (ListaPreferenzeLocali.FirstOrDefault(p => p.Chiave.Equals(TipoPreferenzaLocale.LocalDataPath.ToString())) == null)
                    {
                        ListaPreferenzeLocali.Add(new PreferenzeUtente()
                        {
                            Chiave = TipoPreferenzaLocale.LocalDataPath.ToString(),
                            Id = Guid.Empty,
                            Utente = null,
                            Valore = SetupOptions.LibraryPathLocal
                        });
                    }

                    if (ListaPreferenzeLocali.FirstOrDefault(p => p.Chiave.Equals(TipoPreferenzaLocale.CadTemplatePath.ToString())) == null)
                    {
                        ListaPreferenzeLocali.Add(new PreferenzeUtente()
                        {
                            Chiave = TipoPreferenzaLocale.CadTemplatePath.ToString(),
                            Id = Guid.Empty,
                            Utente = null,
                            Valore = Path.Combine(SetupOptions.LibraryPathLocal, "CadTemplates")
                        });
                    }
                }
            }
            else
            {
                // The CAD branch stores the chosen CAD template path, when one is set.
                if (!SetupOptions.PercorsoCadTemplatePath.Equals(""))
                {
                    // If a CadTemplatePath entry was saved earlier, a newly chosen template path
                    // is not stored here.
                    if (ListaPreferenzeLocali.FirstOrDefault(p => p.Chiave.Equals(TipoPreferenzaLocale.CadTemplatePath.ToString())) == null)
                    {
                        ListaPreferenzeLocali.Add(new PreferenzeUtente()
                        {
                            Chiave = TipoPreferenzaLocale.CadTemplatePath.ToString(),
                            Id = Guid.Empty,
                            Utente = null,
                            Valore = SetupOptions.PercorsoCadTemplatePath
                        });
                    }
                }
            }
            // Runs on every load, even when nothing was added, so the file is created on first use
            // and rewritten in this serializer's format afterwards.
            SavePreferenzeLocali();
            Log.Write("Ending LoadPreferenzeLocali", LogFileLevel.High, "Preferenze", "LoadPreferenzeLocali");
        }
    }
}
