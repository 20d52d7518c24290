namespace ExpertView
{
	/// <summary>
	/// Предоставляет метод просмотра .NET компонентам
	/// </summary>
	public interface IDataShowingControlViewable
	{
	    /// <summary>
	    /// The initial graph settings may be omitted; they default to null.
	    /// </summary>
	    void View(SamplesProcessedData samplesProcessedData, ProgressShowWorker progressShowWorker,
		    ViewSampleSettings initialGraphSettings = null);
    }
}
