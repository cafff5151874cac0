// Stand-in for the Bing Maps WPF control: a layer that pins elements to locations.
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Maps.MapControl.WPF
{
    public class MapLayer : Panel
    {
        /// <summary>
        /// These attached properties are private, with no get or set helpers, unlike Bing Maps,
        /// whose MapLayer offers a public PositionProperty with SetPosition and GetPosition.
        /// </summary>
        private static readonly DependencyProperty LocationProperty =
            DependencyProperty.RegisterAttached("Location", typeof(Location), typeof(MapLayer));
        private static readonly DependencyProperty PositionOriginProperty =
            DependencyProperty.RegisterAttached("PositionOrigin", typeof(PositionOrigin), typeof(MapLayer));

        /// <summary>
        /// Adds the element so that its origin point (X and Y as fractions of its size) sits on
        /// the location.
        /// </summary>
        public void AddChild(UIElement element, Location location, PositionOrigin origin)
        {
            element.SetValue(LocationProperty, location);
            element.SetValue(PositionOriginProperty, origin);
            Children.Add(element);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in Children)
            {
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            }
            return new Size();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            Map map = Parent as Map;
            foreach (UIElement child in Children)
            {
                Location location = (Location)child.GetValue(LocationProperty);
                if (map == null || location == null)
                {
                    continue;
                }
                PositionOrigin origin = (PositionOrigin)child.GetValue(PositionOriginProperty);
                Point p = map.LocationToViewportPoint(location);
                Size size = child.DesiredSize;
                child.Arrange(new Rect(new Point(p.X - origin.X * size.Width, p.Y - origin.Y * size.Height), size));
            }
            return finalSize;
        }
    }
}
