// Stand-in for GraphPane.SubTitle, which ViewSample.cs uses and ZedGraph 5.2.1 lacks: a second
// line of text at the top of the pane's chart area (the cursor readout). It is a TextObj kept in
// the pane's GraphObjList; reading the property puts it back after the list has been cleared.
using System.Runtime.CompilerServices;

namespace ZedGraph
{
    public static class GraphPaneSubTitle
    {
        private static readonly ConditionalWeakTable<GraphPane, TextObj> SubTitles = new ConditionalWeakTable<GraphPane, TextObj>();

        extension(GraphPane pane)
        {
            public TextObj SubTitle
            {
                get
                {
                    TextObj subTitle = SubTitles.GetValue(pane, p =>
                    {
                        TextObj text = new TextObj("", 0.5, 0.0, CoordType.ChartFraction, AlignH.Center, AlignV.Top);
                        text.FontSpec.Border.IsVisible = false;
                        text.FontSpec.Fill.IsVisible = false;
                        text.ZOrder = ZOrder.A_InFront;
                        return text;
                    });
                    if (!pane.GraphObjList.Contains(subTitle)) pane.GraphObjList.Add(subTitle);
                    return subTitle;
                }
            }
        }
    }
}
