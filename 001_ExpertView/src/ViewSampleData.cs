/*
 * Groups what a sample view needs to be rebuilt: the loading inputs, the loaded data, the progress
 * worker, the selection dialog parameters and the last graph settings.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ExpertView
{
    /// <summary>
    /// Records the view's control state: checked channels and harmonics by index, integer selectors
    /// kept as raw values, axis scaling and log flags, user harmonics, and the zoomed axis ranges.
    /// </summary>
    public class ViewSampleSettings
    {
        public int[] CheckedChannelsIndexes;

        public int Mode;
        public int Unit;
        public int Detector;
        public int Limit;
        public int Signal;

        public int Period;
        public int From; 

        public bool ScaleX;
        public bool ScaleY;
        public bool LogX;
        public bool LogY;

        public List<Harmonic> UserHarmonics;
        public int[] CheckedHarmonicsIndexes;
        public decimal UserFreq;
        public bool SubHarmonics;

        public AxisScales SelectedGraphScale;
    }


    public class ViewSampleData
    {
        public SamplesPrototype SamplesPrototype;
        public SamplesProcessedData SamplesProcessedData;
        public ProgressShowWorker ProgressShowWorker;
        public InputBoxParams_WithFiles InputBoxParamsWithFiles;

		public ViewSampleSettings LastChangedGraphSettings;

		public ViewSampleData(SamplesPrototype samplesPrototype, SamplesProcessedData samplesProcessedData, ProgressShowWorker progressShowWorker, InputBoxParams_WithFiles inputBoxParamsWithFiles,
							  ViewSampleSettings lastChangedGraphSettings)
        {
            SamplesPrototype = samplesPrototype;
            SamplesProcessedData = samplesProcessedData;
            ProgressShowWorker = progressShowWorker;
            InputBoxParamsWithFiles = inputBoxParamsWithFiles;
            
            LastChangedGraphSettings = lastChangedGraphSettings;
        }
    }
}
