/*
 * Holds the inputs for loading samples: bearing library, save dialog, progress workers, unit path,
 * and either one sample file path or a list of files with a point and direction. One constructor
 * sets up single-sample mode and the other trend/histogram mode. TrendFlag tells the two apart by
 * whether SampleFilePathes is null. The Update methods later change the paths or the file list in
 * place.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ExpertMath;
using static ExpertMath.MathLib;

namespace ExpertView
{
    public class SamplesPrototype
    {
		public List<BearingParam> BearingLib;
		public SaveFileDialog SaveFileDialogLink;
        public ProgressShowWorker ProgressShowWorker;
        public ProgressShowWorker ProgressShowWorker_WithDelay;


        public string UnitPath;
        public string SampleFilePath;
        // Для случая отправки ТИК "Быстрый просмотр", все остальные поля не используются
        public bool IsSampleFastView;
        public string SampleFastView_OriginalFileName;
        public string SampleFastView_InitialDirectory;

        // Для случая траендов и гистограмм  
        public string[] SampleFileReadibleNames;
        public string[] SampleFilePathes;
        public bool IsGisto;
        public bool SpectrumFlag;
        public string Point;
        public Direction Direction;
		

		// Для случая единичной выборки
		public SamplesPrototype( List<BearingParam> bearingLib, SaveFileDialog saveFileDialog, ProgressShowWorker progressShowWorker, ProgressShowWorker progressShowWorker_WithDelay,
                                 string unitPath, string sampleFilePath,
                                 bool isSampleFastView, string sampleFastView_OriginalFileName = null, string sampleFastView_InitialDirectory = null)
        {
			BearingLib = bearingLib; 
			SaveFileDialogLink = saveFileDialog;
            ProgressShowWorker = progressShowWorker;
            ProgressShowWorker_WithDelay = progressShowWorker_WithDelay;

            UnitPath = unitPath;                         
            SampleFilePath = sampleFilePath;             
                                                         
            IsSampleFastView = isSampleFastView;
            SampleFastView_OriginalFileName = sampleFastView_OriginalFileName;
            SampleFastView_InitialDirectory = sampleFastView_InitialDirectory;
                                      
            // Setting SampleFilePathes to null is what makes TrendFlag false in this mode.
            SampleFileReadibleNames = null;             
            SampleFilePathes = null;                    
            IsGisto = false;                             
            SpectrumFlag = false;
            Point = null;
            Direction = Direction.FROM_PDP;
        }


		// Для случая трендов и гистограмм
		public SamplesPrototype( List<BearingParam> bearingLib, SaveFileDialog saveFileDialog, ProgressShowWorker progressShowWorker, ProgressShowWorker progressShowWorker_WithDelay,
                                 string unitPath, bool isGisto, bool spectrumFlag)
        {
			BearingLib = bearingLib;
			SaveFileDialogLink = saveFileDialog;
            ProgressShowWorker = progressShowWorker;
            ProgressShowWorker_WithDelay = progressShowWorker_WithDelay;

            UnitPath = unitPath;                            
            SampleFilePath = null;                          
                                                            
            // The fast-view fields are not assigned here, so they keep their default null.
            IsSampleFastView = false;

            // Empty arrays rather than null make TrendFlag true before any files are chosen. With
            // no files, the loader's per-file loop does nothing.
            SampleFileReadibleNames = new string[0];             
            SampleFilePathes = new string[0];
            IsGisto = isGisto;
            SpectrumFlag = spectrumFlag;
            Point = null;
            Direction = Direction.FROM_PDP;
        }


        public bool TrendFlag {
            // Passing null as sampleFilePathes to UpdateTrendGistoModeParams turns this back to
            // false.
            get{ return SampleFilePathes != null; }
        }


        public void UpdateSampleModeParams(string unitPath, string sampleFilePath, string sampleFastView_OriginalFileName = null, string sampleFastView_InitialDirectory = null)
        {
            UnitPath = unitPath;
            SampleFilePath = sampleFilePath;
            // Null arguments keep the previous fast-view values, so a later call without them does
            // not erase the original file name or directory.
            if (sampleFastView_OriginalFileName != null) SampleFastView_OriginalFileName = sampleFastView_OriginalFileName;
            if (sampleFastView_InitialDirectory != null) SampleFastView_InitialDirectory = sampleFastView_InitialDirectory;
        }


        public void UpdateTrendGistoModeParams(string[] sampleFileReadibleNames, string[] sampleFilePathes, string point, Direction direction)
        { 
            // The loader indexes SampleFileReadibleNames by the same position as SampleFilePathes
            // when it builds labels. Both arrays must therefore share order, with at least as many
            // names as paths.
            SampleFileReadibleNames = sampleFileReadibleNames;       
            SampleFilePathes = sampleFilePathes;
            Point = point;
            Direction = direction;
        }
    }
}
