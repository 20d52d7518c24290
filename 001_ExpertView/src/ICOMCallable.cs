using System;
using System.Runtime.InteropServices;

namespace ExpertView
{
	/// <summary>
	/// Предоставляет интерфейс просмотра выборки для вызова из COM. Развернутое описание интерфейса приведено в <see cref="IDataShowingControlViewable"/>
	/// </summary>
	[ComVisible(true)]
	[Guid("96D1492D-0312-448a-A5EF-D8FB8121B078")]
	public interface ICOMCallable
	{
		/// <summary>
		/// Late-bound COM hosts call members by these dispatch ids, so changing an id breaks
		/// existing callers. Null initial settings are allowed.
		/// </summary>
		[DispId(1)]
	    void View(SamplesProcessedData samplesProcessedData, ProgressShowWorker progressShowWorker,
		    ViewSampleSettings initialGraphSettings = null);

		/// <summary>
		/// Keep this id fixed for existing COM callers.
		/// </summary>
		[DispId(2)]
		void Open();

		[DispId(3)]
		void Close();
	}
}
