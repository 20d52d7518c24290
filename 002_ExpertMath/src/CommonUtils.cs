namespace ExpertMath
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Xml.Serialization;
    using ZedGraph;

    /// <summary>
    /// File and helper routines shared by the view and the program. Loads throw on failure, so
    /// callers can tell a missing file from an empty one.
    /// </summary>
    public static class CommonUtils
    {
        public static Passport loadPassport_FromAbsPath(string unitDir)
        {
            using (FileStream stream = new FileStream(Path.Combine(unitDir, "passport.xml"), FileMode.Open))
            {
                return (Passport) new XmlSerializer(typeof(Passport)).Deserialize(stream);
            }
        }

        public static void savePassport_ToAbsPath(Passport passport, string unitDir)
        {
            using (FileStream stream = new FileStream(Path.Combine(unitDir, "passport.xml"), FileMode.Create))
            {
                new XmlSerializer(typeof(Passport)).Serialize(stream, passport);
            }
        }

        public static void saveSample(MathLib.Sample sample, string path)
        {
            if (!new MathLib().saveSample(sample, path)) throw new IOException(path);
        }

        public static List<GraphObjList> loadStandart(string path)
        {
            return new MathLib().loadStandart(path) ?? throw new IOException(path);
        }

        public static void saveStandart(string path, List<GraphObjList> standart)
        {
            if (!new MathLib().saveStandart(path, standart)) throw new IOException(path);
        }

        /// <summary>
        /// Seven parts joined by '_', which ViewUtils turns back into "dd.MM.yyyy HH:mm:ss".
        /// </summary>
        public static string GetSampleFileNameWithoutExtensionFromSampleFileDt(DateTime dt)
        {
            return dt.ToString("dd_MM_yyyy_HH_mm_ss_fff", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The root of the first ready removable drive that holds the device folder 000.000, or
        /// null.
        /// </summary>
        public static string TryConnectToPion_AndGetDriveLetter()
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.Removable && drive.IsReady && Directory.Exists(Path.Combine(drive.RootDirectory.FullName, "000.000")))
                {
                    return drive.RootDirectory.FullName;
                }
            }
            return null;
        }

        /// <summary>
        /// One column a series: data[series, index]. Fields are separated by ';' and quoted when
        /// they hold a separator, a quote or a line break.
        /// </summary>
        public static void SaveDataTableAsCsv(string[] header, string[,] data, string filePath)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Join(";", Array.ConvertAll(header, CsvField)));
            string[] row = new string[data.GetLength(0)];
            for (int j = 0; j < data.GetLength(1); j++)
            {
                for (int i = 0; i < row.Length; i++) row[i] = CsvField(data[i, j]);
                sb.AppendLine(string.Join(";", row));
            }
            File.WriteAllText(filePath, sb.ToString(), Encoding.UTF8);
        }

        private static string CsvField(string value)
        {
            if (value == null) return "";
            if (value.IndexOfAny(new char[] { ';', '"', '\n', '\r' }) < 0) return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// The program works in ru-RU: the rules engine reads numbers with a decimal comma.
        /// </summary>
        public static void Set_Selected_Culture_For_CurrentThread()
        {
            CultureInfo culture = new CultureInfo("ru-RU");
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }

        /// <summary>
        /// 0 and 0 give the RMS of the whole signal; otherwise the RMS of the band from..to Hz,
        /// summed over the amplitude spectrum (a peak amplitude a adds a * a / 2).
        /// </summary>
        public static double FindRMS_BySelectedRange(double[] signal, double[] spectrum, int samplingFreq, int from, int to)
        {
            if (from == 0 && to == 0) return new MathLib().findRMS(ref signal);
            double step = samplingFreq / (spectrum.Length * 2.0);
            double sum = 0;
            for (int i = Math.Max(0, (int)(from / step)); i < Math.Min(spectrum.Length, (int)(to / step)); i++)
            {
                sum += spectrum[i] * spectrum[i] / 2;
            }
            return Math.Sqrt(sum);
        }

        /// <summary>
        /// The 1-based position of the passport bearing named pointName, as getFreq counts, or 0.
        /// </summary>
        public static int GetPassportBearingIndex_ByPointName(Passport passport, string pointName)
        {
            return passport.bearing.FindIndex(b => b.name == pointName) + 1;
        }

        public static Bearing GetPassportBearing_ByPointName(Passport passport, string pointName)
        {
            return passport.bearing.Find(b => b.name == pointName);
        }
    }
}
