// Stand-in for the Bing Maps WPF control: a line through locations on the map.
using System.Windows.Media;
using System.Windows.Shapes;

namespace Microsoft.Maps.MapControl.WPF
{
    public class MapPolyline : Shape
    {
        public LocationCollection Locations { get; set; } = new LocationCollection();

        protected override Geometry DefiningGeometry
        {
            get
            {
                Map map = Parent as Map;
                StreamGeometry geometry = new StreamGeometry();
                if (map == null || Locations.Count < 2)
                {
                    return geometry;
                }
                using (StreamGeometryContext context = geometry.Open())
                {
                    context.BeginFigure(map.LocationToViewportPoint(Locations[0]), false, false);
                    for (int i = 1; i < Locations.Count; i++)
                    {
                        context.LineTo(map.LocationToViewportPoint(Locations[i]), true, true);
                    }
                }
                return geometry;
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Only Stroke and StrokeThickness are used here; Fill, dashes and line caps are
            // dropped, though a WPF Shape's own rendering draws them.
            drawingContext.DrawGeometry(null, new Pen(Stroke, StrokeThickness), DefiningGeometry);
        }
    }
}
