/*
 * Holds the program's three working folders as a single static instance, loaded from and saved to
 * an XML file under the user's application data folder. Read must run before Instance is used,
 * because Instance stays null until then. Save writes whatever Instance holds back through the
 * same serializer.
 */
using System;
using System.IO;
using CommonLibrary;

namespace Model.Configurations
{
    /// <summary>
    /// The program's own folders, kept in ApplicationConfiguration.xml in the user's application
    /// data folder. A missing or unreadable file gives the defaults.
    /// </summary>
    public class ApplicationConfiguration
    {
        public static ApplicationConfiguration Instance { get; private set; }

        public string LiveLoggingFolder { get; set; }
        public string DatabaseHistoryFolder { get; set; }
        public string DefaultConfigurationFolder { get; set; }

        public static string FilePath
        {
            get
            {
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ValsaVex"),
                                    "ApplicationConfiguration.xml");
            }
        }

        public static void Read()
        {
            try
            {
                // Any failure here, whether a missing file, unreadable XML or a denied read, goes
                // to the catch and yields the defaults instead of an exception.
                Instance = Serializers.Deserialize<ApplicationConfiguration>(File.ReadAllText(FilePath));
            }
            catch (Exception)
            {
                string documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                Instance = new ApplicationConfiguration
                {
                    LiveLoggingFolder = documents,
                    DatabaseHistoryFolder = documents,
                    DefaultConfigurationFolder = documents
                };
            }
        }

        public static void Save()
        {
            // The folder is created first because WriteAllText fails when it is missing; on a
            // first run Read only set defaults, so nothing exists on disk yet.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, Serializers.Serializer(Instance));
        }
    }
}
