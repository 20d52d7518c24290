/*
 * Static helpers for sample views. They locate the device drive, load one sample or a set of
 * sample files into SamplesProcessedData with progress shown, create and remove a temporary unit
 * for fast-view files, and scale columns by DPI. Loading runs on a ProgressShowWorker whose Log
 * text changes between steps. Failures become exceptions with localized messages, which the
 * non-throwing wrapper shows and turns into null. Paths join DBPath and a unit path by plain
 * concatenation, so DBPath must be set first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ExpertMath;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using ZedGraph;
using Localization;

namespace ExpertView
{
	public static class ViewUtils
	{
        public const int DefaultFontDpi = 96;
        /// <summary>
        /// Stays 0 until assigned. Both width-correcting methods do nothing unless it exceeds
        /// DefaultFontDpi.
        /// </summary>
        public static int SystemFontDpi;
        public static string DBPath { set; get; }
        public static string StaticDataPath { set; get; }

        public static string TryConnectToPion_AndGetDriveLetter_WithProgressShowing(ProgressShowWorker progressShowWorker_WithDelay, Form parentForm)
        {
			// The worker runs only around the blocking device search, so progress shows while the
			// UI waits. A null result means no drive was found.
			progressShowWorker_WithDelay.Log = Localization.Resources.ЧтениеДанных;
			progressShowWorker_WithDelay.RunAsync(parentForm);

			string usbDriveLetter = CommonUtils.TryConnectToPion_AndGetDriveLetter();

			progressShowWorker_WithDelay.Cancel_AndWaitSync(crossThread: true);

			return usbDriveLetter;
        }

		public static SamplesProcessedData LoadSamples_UsingProgressWorker(SamplesPrototype samplesPrototype, Form parentForm)
		{
            try
			{
				return LoadSamples_UsingProgressWorker_WithExceptions(samplesPrototype, parentForm);
			}
			catch (Exception ex)
			{
				// On any failure, the worker started by the inner method is stopped here. An
				// exception with an empty message shows no box but still yields null. On success
				// the worker is left running.
				samplesPrototype.ProgressShowWorker.Cancel_AndWaitSync(crossThread: true);

                if (ex.Message != "") MessageBox.Show(ex.Message, Localization.Resources.Ошибка, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return null;
			}
		}

		public static SamplesProcessedData LoadSamples_UsingProgressWorker_WithExceptions(SamplesPrototype samplesPrototype, Form parentForm)
		{
			SamplesProcessedData result = new SamplesProcessedData(samplesPrototype);
			ProgressShowWorker pw = samplesPrototype.ProgressShowWorker;

			pw.Log = Properties.Resources.ОткрытиеВыборок;
			pw.RunAsync(parentForm);

			pw.Log = Properties.Resources.ЗагрузкаПаспорта;
			// Any passport failure is replaced by a fixed localized message, and the original
			// message is dropped.
			try
			{
				result.Passport = CommonUtils.loadPassport_FromAbsPath(DBPath + samplesPrototype.UnitPath);
			}
			catch
			{
				throw new Exception(Localization.Resources.ОшибкаЗагрузкиПаспорта);
			}

			if (samplesPrototype.TrendFlag == false)
			{
				if (samplesPrototype.SampleFilePath == "")
				{
					throw new Exception("LoadSamples_UsingProgressWorker_WithExceptions(): samplesPrototype.SampleFilePath = \"\"");
				}

				// A file name with seven '_'-separated parts gives the caption: parts 0-2 joined
				// by dots, parts 3-5 by colons, and the seventh ignored. With any other count the
				// caption stays null.
				string[] names = Path.GetFileNameWithoutExtension(samplesPrototype.SampleFilePath).Split('_');
				if (names.Length == 7) result.GroupBoxSampleText = Properties.Resources.ВыборкаОт + " " + names[0] + "." + names[1] + "." + names[2] + " " + names[3] + ":" + names[4] + ":" + names[5];
				// With a null caption, C# concatenation yields just the parenthesised unit path.
				if (!samplesPrototype.IsSampleFastView) result.GroupBoxSampleText += " (" + samplesPrototype.UnitPath + ")";

				pw.Log = Properties.Resources.ЗагрузкаВыборки;
				try
				{
					result.SampleData = MathLib.LoadSample(samplesPrototype.SampleFilePath);
				}
				catch (Exception ex)
				{
					throw new Exception(Localization.Resources.ОшибкаЗагрузкиВыборки + ex.Message);
				}

				pw.Log = Properties.Resources.ПодготовкаЭлементовУправления;

				// One "point, direction" label per channel, in channel order, so list indexes
				// match channel indexes.
				for (int i = 0; i < result.SampleData.channels.Length; i++)
				{
					result.ChannelsItemsNames.Add(result.SampleData.channels[i].point + ", " + MathLib.DirectionToString(result.SampleData.channels[i].direction, false));
                }
				result.SamplingFreq = result.SampleData.channels[0].freq;
			}
			else
			{
				result.GroupBoxSampleText = Properties.Resources.ГруппаВыборок;
				pw.Log = Localization.Resources.Расчеты;

				// Each of the six jagged arrays gets one row per file. A row stays empty unless
				// the file has a channel at the prototype's Point and Direction.
				result.Accel = new double[samplesPrototype.SampleFilePathes.Length][];
				result.SAccel = new double[samplesPrototype.SampleFilePathes.Length][];
				result.PAccel = new double[samplesPrototype.SampleFilePathes.Length][];
				result.Sp = new double[samplesPrototype.SampleFilePathes.Length][];
				result.SSp = new double[samplesPrototype.SampleFilePathes.Length][];
				result.PSp = new double[samplesPrototype.SampleFilePathes.Length][];

				MathLib.CalculatedSampleData calculatedSample;
				double[] freqs = new double[samplesPrototype.SampleFilePathes.Length];
				int indByFile = 0;
				foreach (string filename in samplesPrototype.SampleFilePathes)
				{
					try
					{
						calculatedSample = MathLib.LoadSample(filename);
					}
					catch (Exception ex)
					{
                        throw new Exception(Localization.Resources.ОшибкаЗагрузкиВыборки + ex.Message);
					}

					result.Accel[indByFile] = new double[0];
					result.SAccel[indByFile] = new double[0];
					result.PAccel[indByFile] = new double[0];
					result.Sp[indByFile] = new double[0];
					result.SSp[indByFile] = new double[0];
					result.PSp[indByFile] = new double[0];


					// Counts channels up to the match. If none matches, it ends equal to the
					// channel count and that file's frequency stays 0.
					int indChnls = 0;
					foreach (MathLib.CalculatedSampleChannel channel in calculatedSample.channels)
					{
						if ((channel.point == samplesPrototype.Point) && (channel.direction == samplesPrototype.Direction))
						{
							result.Accel[indByFile] = calculatedSample.channels[indChnls].accel; 
							result.SAccel[indByFile] = calculatedSample.channels[indChnls].saccel; 
							result.PAccel[indByFile] = calculatedSample.channels[indChnls].paccel; 
							result.Sp[indByFile] = calculatedSample.channels[indChnls].sp; 
							result.SSp[indByFile] = calculatedSample.channels[indChnls].ssp;
							result.PSp[indByFile] = calculatedSample.channels[indChnls].psp;

							freqs[indByFile] = calculatedSample.channels[indChnls].freq;
							break;
						}
						indChnls++;
					}

					pw.Log = Properties.Resources.ПодготовкаЭлементовУправления;
					string[] names = Path.GetFileNameWithoutExtension(filename).Split('_');
					if (names.Length == 7)
					{
						// In histogram mode, the readable name loses the resource word, spaces
						// become line breaks, and files without data get a marker. Files whose
						// names don't split into seven parts get no label, so there may be fewer
						// labels than files.
						if (samplesPrototype.IsGisto)
						{
							string tmp = samplesPrototype.SampleFileReadibleNames[indByFile];
							tmp = tmp.Replace(Localization.Resources.Выборка, "");
							tmp = tmp.Replace(' ', '\n');
							result.ChannelsItemsNames.Add(tmp + (result.Sp[indByFile].Length == 0 ? "\n\n(" + Properties.Resources.НетДанных + ")" : ""));
						}
						else
						{
							result.ChannelsItemsNames.Add(samplesPrototype.SampleFileReadibleNames[indByFile]);
						}
					}

					// The first file supplies SampleData and the channel index. If that file lacks
					// the point and direction, its zero frequency makes the check below throw.
					if (indByFile == 0)
					{
						result.SelectedPointDirection_ChannelIndex = indChnls;
						result.SampleData = calculatedSample;
					}

					indByFile++;
				}

				// Rejects the set if any frequency is 0 or differs from another. For example,
				// {25000, 25000, 0} and {25000, 50000} throw, while {25000, 25000} passes.
				bool flagFreqs = false;
				for (int i = 0; i < freqs.Length; i++)
				{
					for (int j = 0; j < freqs.Length; j++)
					{
						if ((freqs[i] == 0) || (freqs[i] != freqs[j]))
						{ 
							flagFreqs = true;
							break;
						}
					}
					if (flagFreqs) break;
				}
				if (flagFreqs) throw new Exception(Properties.Resources.НекоторыеВыборкиНеСодержатДанныхДляУказанныхТочкиИНаправленияИлиЧастотыВыборокНеСовпадают);

				// The frequency is read from channel 0 of the first file, not from the matched
				// channel.
				result.SamplingFreq = result.SampleData.channels[0].freq;
			}

			return result;
		}


		public static bool FastView_SelectAndCreateSampleFile( ProgressShowWorker progressShowWorker_WithDelay, Form parentForm,
															   out string unitPath, out string sampleFilePath, out string sampleFastView_OriginalFileName,
															   ref string sampleFastView_InitialDirectory )
		{
			// A busy worker makes the call return false, and the initial directory is left
			// untouched.
			if (progressShowWorker_WithDelay.IsBusy)
			{
				unitPath = null;
				sampleFilePath = null;
				sampleFastView_OriginalFileName = null;

				return false;
			}

			// Ищем TIK(PION)
			if (sampleFastView_InitialDirectory == null)
			{
				// The search runs only while the directory is null. Afterwards the directory is ""
				// or a device path, so later calls skip the search and reuse the last folder.
				var usbDriveLetter = TryConnectToPion_AndGetDriveLetter_WithProgressShowing(progressShowWorker_WithDelay, parentForm);
				if (usbDriveLetter == null) MessageBox.Show(Localization.Resources.ПроверьтеПодключениеПрибораTIKPION, Localization.Resources.Внимание, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				sampleFastView_InitialDirectory = "";
				if (usbDriveLetter != null) sampleFastView_InitialDirectory = usbDriveLetter + @"000.000";
			}

			OpenFileDialog ofd = new OpenFileDialog();
			ofd.DefaultExt = "dat";
			ofd.Filter = Localization.Resources.СигналDatDat;
			ofd.InitialDirectory = sampleFastView_InitialDirectory;

			if (ofd.ShowDialog() == DialogResult.OK)
			{
				sampleFastView_OriginalFileName = Path.GetFileName(ofd.FileName);
				// Stored through the ref parameter so the next dialog opens in this folder.
				sampleFastView_InitialDirectory = Path.GetDirectoryName(ofd.FileName);

				DateTime nameAsDt;
				// The unit folder and the sample file name come from the same moment.
				unitPath = GetUniqueTmpUnitName(out nameAsDt);
				string sampleFileNameWithoutExt = CommonUtils.GetSampleFileNameWithoutExtensionFromSampleFileDt(nameAsDt);
				sampleFilePath = DBPath + unitPath + @"\" + sampleFileNameWithoutExt + @".bin";

				try
				{
					// Passport
					Passport passport = new Passport();
					// Builds a minimal passport with one bearing, and a sample with one channel of
					// the same name holding 25000 values.
					Bearing bearing = new Bearing();
					bearing.verticalOn = true;
					bearing.name = Localization.Resources.БыстрыйПросмотр;
					passport.bearing.Add(bearing);

					// Sample
					MathLib.Sample sample = new MathLib.Sample();
					sample.channel = new List<MathLib.Channel>();
					sample.F = passport.F;
					MathLib.Channel channel = new MathLib.Channel();
					channel.name = bearing.name;
					channel.v_value = new short[25000];
					channel.v_exists = true;

					// Read t01.dat
					byte[] tmp = new byte[4];
					FileStream f = new FileStream(ofd.FileName, FileMode.Open);
					// A file shorter than the 4-byte header and 25000 samples fails like any other
					// read error, rather than being padded with -257 values past its end.
					if (f.Length < 4 + 25000 * 2) { f.Close(); throw new EndOfStreamException(ofd.FileName); }
					// The first four bytes are consumed before the samples. Each sample is two
					// bytes, low byte first, and the cast to short wraps: bytes 0xFF, 0xFF give
					// 65535, which becomes -1.
					for (int i = 0; i < 4; i++) tmp[i] = (byte)f.ReadByte();
					for (int i = 0; i < 25000; i++) channel.v_value[i] = (short)(f.ReadByte() + f.ReadByte() * 256);
					f.Close();

					sample.channel.Add(channel);

					// Save
					Directory.CreateDirectory(DBPath + unitPath);
					CommonUtils.saveSample(sample, sampleFilePath);
					CommonUtils.savePassport_ToAbsPath(passport, DBPath + unitPath);
				}
				catch
				{
					// Removes whatever was written and nulls the unit and sample paths. The
					// original file name and initial directory keep their new values.
					MessageBox.Show(ExpertView.Properties.Resources.ОшибкаСозданияВременныхФайлов, Localization.Resources.Ошибка, MessageBoxButtons.OK, MessageBoxIcon.Error);
					FastView_Cleanup(unitPath, sampleFilePath);

					unitPath = null;
					sampleFilePath = null;

					return false;
				}
			}
			else
			{
				unitPath = null;
				sampleFilePath = null;
				sampleFastView_OriginalFileName = null;

				return false;
			}

			return true;
		}


		public static void FastView_Cleanup(string unitPath, string sampleFilePath)
		{
			// Files are deleted before the folder, because DirectoryInfo.Delete() without
			// arguments throws on a non-empty folder.
			FileInfo sampleFile = new FileInfo(sampleFilePath);
			if (sampleFile.Exists) sampleFile.Delete();

			FileInfo passportFile = new FileInfo(DBPath + unitPath + @"\passport.xml");
			if (passportFile.Exists) passportFile.Delete();

			DirectoryInfo di = new DirectoryInfo(DBPath + unitPath);
			if (di.Exists) di.Delete();
		}


		/// <summary>
		/// The name is built from hour, minute, second and millisecond, each padded, so different
		/// times give different names (1:23:04 and 12:03:04 no longer both give "1234").
		/// </summary>
		private static string GetUniqueTmpUnitName(out DateTime nameAsDt)
		{
			// Example: 14:05:09.123 gives "tmp_unit_140509123". Only the time of day is encoded,
			// and the invariant culture keeps the digits independent of regional settings.
			nameAsDt = DateTime.Now;
			return "tmp_unit_" + nameAsDt.ToString("HHmmssfff", System.Globalization.CultureInfo.InvariantCulture);
		}

		public static string GetUniqueTmpUnitName()
		{
			DateTime nameAsDt;
			return GetUniqueTmpUnitName(out nameAsDt);
		}


        // Получение значения DPI шрифта системы
        public static int GetSystemFontDpi(Form mainForm)
        {
            float dpiX;
            // Reads the horizontal DPI of a Graphics created for the form and truncates it to int.
            Graphics g = mainForm.CreateGraphics();
            // Замечание: при смене стоимости DPI, при активном рабочем окне программы
            // показания не меняются, необходимо перезапустить программу (динамическое контроллирование невозможно).
            dpiX = g.DpiX;  // Горизонталь
            g.Dispose();
            return (int)dpiX;
        }

        public static void CorrectGridColumnsWidths_DependsOnSystemFontDpi(DataGridView dgv)
        {
            if (SystemFontDpi > DefaultFontDpi)
            {
                // At 120 DPI the factor is 1.25, so a 100-pixel column becomes 125 plus 4, giving
                // 129. Within this branch the increment is always 4.
                double coef = (double)SystemFontDpi / DefaultFontDpi;
                int incrementValue = SystemFontDpi > DefaultFontDpi ? 4 : 0;
                foreach (DataGridViewColumn col in dgv.Columns) col.Width = (int)Math.Ceiling(col.Width * coef) + incrementValue;
            }
        }
        public static void CorrectGridColumnsWidths_DependsOnSystemFontDpi(ListView lv)
        {
            if (SystemFontDpi > DefaultFontDpi)
            {
                // Same scaling without the extra pixels: a 100-pixel column becomes 125 at 120
                // DPI.
                double coef = (double)SystemFontDpi / DefaultFontDpi;
				foreach (ColumnHeader col in lv.Columns) col.Width = (int)Math.Ceiling(col.Width * coef);
            }
        }

        public static void SetDoubleBuffered(Control c)
        {
            // DoubleBuffered is a protected property of Control, so it is set through reflection
            // on any control.
            PropertyInfo aProp = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);
            aProp.SetValue(c, true, null);
        }

        public static void SaveDataTableAsCsv(string[] header, string[,] data, string filePath)
		{
			CommonUtils.SaveDataTableAsCsv(header, data, filePath);
		}
	}
}
