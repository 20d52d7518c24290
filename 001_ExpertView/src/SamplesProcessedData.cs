/*
 * Extends SamplesPrototype with the results of loading: caption text, channel labels, passport and
 * sampling frequency. It also holds either one loaded sample or per-file accel and spectrum arrays
 * for trends and histograms. LoadSamples_UsingProgressWorker_WithExceptions fills these fields.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ExpertMath;
using static ExpertMath.MathLib;

namespace ExpertView
{
	public class SamplesProcessedData : SamplesPrototype
	{
		public string GroupBoxSampleText;
		public List<string> ChannelsItemsNames;
		public Passport Passport;
		public int SamplingFreq;

		// Для случая единичной выборки
		public CalculatedSampleData SampleData;
		public int SelectedPointDirection_ChannelIndex;

		// Для случая трендов и гистограмм
		public double[][] Accel;
		public double[][] SAccel;
		public double[][] PAccel;
		public double[][] Sp;
		public double[][] SSp;
		public double[][] PSp;

		/// <summary>
		/// The single-sample base constructor sets SampleFilePathes to null, so the trend fields
		/// are copied afterwards. SampleFileReadibleNames is not copied and stays null.
		/// </summary>
		public SamplesProcessedData(SamplesPrototype sp)
			: base(sp.BearingLib, sp.SaveFileDialogLink, sp.ProgressShowWorker, sp.ProgressShowWorker_WithDelay, sp.UnitPath, sp.SampleFilePath, sp.IsSampleFastView, sp.SampleFastView_OriginalFileName, sp.SampleFastView_InitialDirectory)
        {
            SampleFilePathes = sp.SampleFilePathes;
            IsGisto = sp.IsGisto;
			SpectrumFlag = sp.SpectrumFlag;
            Point = sp.Point;
            Direction = sp.Direction;
			
            ChannelsItemsNames = new List<string>();
        }
	}
}
