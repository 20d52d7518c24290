/*
 * Holds a snapshot of a ZedGraph pane's X and Y axis minimum and maximum, copied either from
 * another snapshot or from the pane's current scales.
 */
using ZedGraph;

namespace ExpertView
{
	public class AxisScales
	{
		public double XMin;
		public double XMax;
		public double YMin;
		public double YMax;

		public AxisScales(AxisScales obj)
		{
			XMin = obj.XMin;
			XMax = obj.XMax;
			YMin = obj.YMin;
			YMax = obj.YMax;
		}

		public AxisScales(GraphPane pane)
		{
			XMin = pane.XAxis.Scale.Min;
			XMax = pane.XAxis.Scale.Max;
			YMin = pane.YAxis.Scale.Min;
			YMax = pane.YAxis.Scale.Max;
		}
	}
}
