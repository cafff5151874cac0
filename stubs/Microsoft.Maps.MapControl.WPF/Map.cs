// Stand-in for the Bing Maps WPF control: the map itself, which places its children's
// locations on screen and draws no map imagery.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Maps.MapControl.WPF
{
    /// <summary>
    /// A map in Web Mercator: the world is 256 × 2^ZoomLevel pixels wide, Center sits at the
    /// middle, and the map is turned clockwise by Heading about the middle. Each child covers
    /// the whole map.
    /// </summary>
    public class Map : Panel
    {
        private Location center = new Location();
        private double zoomLevel = 1.0;
        private double heading;
        private Size viewSize;

        public Map()
        {
            ClipToBounds = true;
        }

        public Location Center
        {
            get { return center; }
            set { center = value; Replace(); }
        }

        public double ZoomLevel
        {
            get { return zoomLevel; }
            set { zoomLevel = value; Replace(); }
        }

        public double Heading
        {
            get { return heading; }
            set { heading = value; Replace(); }
        }

        public MapMode Mode { get; set; }

        public void SetView(Location center, double zoomLevel)
        {
            this.center = center;
            ZoomLevel = zoomLevel;
        }

        /// <summary>
        /// The point of a location on the map, from the map's top left corner.
        /// </summary>
        internal Point LocationToViewportPoint(Location location)
        {
            Point p = WorldPoint(location);
            Point c = WorldPoint(center);
            double x = p.X - c.X;
            double y = p.Y - c.Y;
            double angle = heading * Math.PI / 180.0;
            return new Point(viewSize.Width / 2 + x * Math.Cos(angle) - y * Math.Sin(angle),
                             viewSize.Height / 2 + x * Math.Sin(angle) + y * Math.Cos(angle));
        }

        private Point WorldPoint(Location location)
        {
            double width = 256.0 * Math.Pow(2.0, zoomLevel);
            // Web Mercator ends at about 85.05° north and south.
            double latitude = Math.Max(-85.05112878, Math.Min(85.05112878, location.Latitude));
            double sin = Math.Sin(latitude * Math.PI / 180.0);
            return new Point((location.Longitude + 180.0) / 360.0 * width,
                             (0.5 - Math.Log((1 + sin) / (1 - sin)) / (4 * Math.PI)) * width);
        }

        private void Replace()
        {
            foreach (UIElement child in Children)
            {
                child.InvalidateVisual();
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in Children)
            {
                child.Measure(availableSize);
            }
            return new Size();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            viewSize = finalSize;
            foreach (UIElement child in Children)
            {
                child.Arrange(new Rect(finalSize));
            }
            return finalSize;
        }
    }
}
