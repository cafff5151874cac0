/*
 * Polls shared memory written by a helper process and draws the user's aircraft, AI aircraft, AI
 * ships and a flight-plan route on a map control. Once the window loads it starts the helper. A
 * 200 ms DispatcherTimer then reads a status block to drive the link indicator, copies each
 * enabled named memory-mapped file into a byte buffer, and parses each buffer into map elements.
 * Icons and labels share one MapLayer that is rebuilt every tick, while the route is a single
 * polyline attached to the map itself. Checkbox flags, window geometry and zoom are restored from
 * settings at start and saved on close, and the window closes when the helper exits.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Diagnostics;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using Microsoft.Maps.MapControl.WPF;

namespace FS2020BMAP
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private DispatcherTimer dispatcherTimer;

        /// <summary>
        /// Display flags set by the checkboxes; the tick and ReadMyPlane test each one for the
        /// value 1, so any other value means off.
        /// </summary>
        int ShowAI_Plane;
        int ShowPlan;
        int NoseUp;
        int FixCenter;
        int ShowAI_Ship;

        string AppPath;

        /// <summary>
        /// Altitude in feet from the last ReadMyPlane. SetAIPlane subtracts it from each AI
        /// altitude, so ReadMyPlane must run before ReadAIPlane.
        /// </summary>
        double MyAlt;

        /// <summary>
        /// Raw copies of the named mappings for own aircraft, AI aircraft, AI ships and flight
        /// plan. A buffer keeps its last contents when a read fails, so the tick redraws that data
        /// again rather than nothing.
        /// </summary>
        byte[] bdata;
        byte[] bAIdata;
        byte[] bAIBdata;
        byte[] bPLNdata;

        /// <summary>
        /// The route is a direct child of the map, not of PlaneLayer, so the per-tick clear of
        /// PlaneLayer leaves it in place.
        /// </summary>
        MapPolyline Planline = new MapPolyline();
        /// <summary>
        /// Holds every aircraft and ship icon and label; its contents are rebuilt on each tick.
        /// </summary>
        MapLayer PlaneLayer = new MapLayer();

        /// <summary>
        /// Last status read from the RUN mapping: 1 shows steady lime, 0 blinks, -1 shows steady
        /// green. It keeps its value when a read fails.
        /// </summary>
        int RUNStatus;
        /// <summary>
        /// Blink phase used only while the status is 0, toggling between 0 and 1.
        /// </summary>
        int iWait;

        public int iFlagBuf;

        /// <summary>
        /// Helper process started by FS_LINK; null until the window has loaded.
        /// </summary>
        Process pFS2020BMAP_D;

        public MainWindow()
        {
            InitializeComponent();
            MapWindow.Width = Properties.Settings.Default.WindowWidth;
            MapWindow.Height = Properties.Settings.Default.WindowHeight;
            MapWindow.Top = Properties.Settings.Default.WindowTop;
            MapWindow.Left = Properties.Settings.Default.WindowLeft;
            MapWindow.Topmost = Properties.Settings.Default.TopMost;
            checkBox2.IsChecked = MapWindow.Topmost;

            ShowAI_Plane = Properties.Settings.Default.ShowAI_Plane;
            if (ShowAI_Plane == 1) checkBox3.IsChecked = true;

            ShowAI_Ship = Properties.Settings.Default.ShowAI_Ship;
            if (ShowAI_Ship == 1) checkBox5.IsChecked = true;

            FixCenter = Properties.Settings.Default.FixCenter;
            if (FixCenter == 1) checkBox6.IsChecked = true;

            NoseUp = Properties.Settings.Default.NoseUp;
            if (NoseUp == 1) checkBox4.IsChecked = true;

            // Keeps the map's current center and restores only the zoom; AerialMode(true) is
            // aerial imagery with labels, the same mode radioButton1 selects.
            Location center = myMap.Center;
            double zoomlevel = Properties.Settings.Default.ZoomLevel;
            myMap.Mode = new AerialMode(true);
            myMap.SetView(center, zoomlevel);

            myMap.Children.Add(PlaneLayer);

            // Directory of the executable, used to build absolute URIs to the icon images.
            AppPath = Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]);

            // Starts as -1, steady green, until the status mapping is first read.
            RUNStatus = -1;
            iWait = 0;

            // Ticks run on the UI thread, so the handlers can change the map and its layer
            // directly.
            dispatcherTimer = new DispatcherTimer(DispatcherPriority.Normal);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 200);
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Start();
        }

        private void ReadMyPlane()
        {
            // An early return here also skips the layer clear below, so last tick's icons stay on
            // the map.
            if ((bdata == null) || (bdata.Length < 2))
            {
                return;
            }

            // The block starts with consecutive doubles, 8 bytes apart: altitude, latitude,
            // longitude and heading are the ones drawn here.
            double alt = BitConverter.ToDouble(bdata, 0);
            double lat = BitConverter.ToDouble(bdata, 8);
            double lon = BitConverter.ToDouble(bdata, 16);
            double hdg = BitConverter.ToDouble(bdata, 24);
            double velo = BitConverter.ToDouble(bdata, 32);
            double buff = BitConverter.ToDouble(bdata, 40);

            // New image objects are built every tick because the layer is emptied and refilled
            // each time.
            Image IconImage = new Image();
            BitmapImage imgsrc = new BitmapImage();
            string s = AppPath + "/Image/MyPlane.png";
            imgsrc.BeginInit();
            imgsrc.UriSource = new Uri(s);
            imgsrc.DecodePixelHeight = 128;
            imgsrc.EndInit();

            IconImage.Name = "MyPlane";
            IconImage.Height = 40;
            IconImage.Source = imgsrc;
            IconImage.Opacity = 0.8;
            IconImage.Stretch = Stretch.Uniform;

            Location center = new Location();
            double zoomlevel = myMap.ZoomLevel;
            center.Longitude = lon;
            center.Latitude = lat;
            MyAlt = alt;

            // Nose-up turns the map so the track points up and leaves the icon unrotated; for
            // example heading 30 gives a map heading of 330. Otherwise the map stays north-up and
            // the icon itself turns.
            if (NoseUp == 1)
            {
                myMap.Heading = 360.0 - hdg;
            }
            else
            {
                myMap.Heading = 0.0;
                Matrix matrix = ((MatrixTransform)(IconImage.RenderTransform)).Matrix;
                IconImage.RenderTransformOrigin = new Point(0.5, 0.5);
                // myMap.Heading was just set to 0, so the icon turns by exactly hdg.
                matrix.Rotate(hdg + myMap.Heading);
                IconImage.RenderTransform = new MatrixTransform(matrix);
            }

            // With FixCenter off the view is not moved and the aircraft can leave the visible
            // area.
            if (FixCenter == 1)
            {
                myMap.SetView(center, zoomlevel);
            }

            PlaneLayer.Children.Clear();

            // Center anchors the icon's middle on the location; the label origin is one element
            // height higher, so the text hangs below the point, and the leading newline pushes it
            // lower still.
            PositionOrigin pOrgn = PositionOrigin.Center;
            PositionOrigin pOrgn2 = new PositionOrigin();
            pOrgn2.X = pOrgn.X;
            pOrgn2.Y = pOrgn.Y - 1;

            TextBlock textblock = new TextBlock();
            textblock.FontSize = 14;
            textblock.FontWeight = System.Windows.FontWeights.Bold;
            textblock.Foreground = new SolidColorBrush(Colors.Red);
            // Math.Floor drops the fraction, so 1234.9 feet shows as 1234.
            textblock.Text = "\nALT: " + Math.Floor(alt).ToString() + " feet";

            PlaneLayer.AddChild(IconImage, center, pOrgn);
            PlaneLayer.AddChild(textblock, center, pOrgn2);
        }

        public void DoEvents()
        {
            // Runs the dispatcher in a nested frame until a Background-priority callback ends it,
            // so work queued at higher priority is processed first.
            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke
               (DispatcherPriority.Background,
               new DispatcherOperationCallback(ExitFrames), frame);
            Dispatcher.PushFrame(frame);
        }

        public object ExitFrames(object f)
        {
            ((DispatcherFrame)f).Continue = false;
            return null;
        }

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Status 1 gives steady lime, 0 alternates green and lime every tick (a 400 ms cycle),
            // -1 gives steady green, and any other value leaves the colour unchanged.
            ReadStatus_MMF();
            if (RUNStatus == 1)
            {
                lblLINK.Background = Brushes.Lime;
            }
            else
            {
                if (RUNStatus == 0)
                {
                    // From iWait 0 a tick shows green and sets 1; the next tick shows lime and
                    // resets to 0.
                    if (iWait == 1)
                    {
                        lblLINK.Background = Brushes.Lime;
                        iWait = 0;
                    }
                    else
                    {
                        lblLINK.Background = Brushes.Green;
                        iWait++;
                    }
                }
                else
                {
                    if(RUNStatus == -1)
                    {
                        lblLINK.Background = Brushes.Green;
                        iWait = 0;
                    }
                }
            }
            // Order matters here. ReadMyPlane clears the layer and sets MyAlt before the AI planes
            // and ships are added.
            Readdata_MMF();
            ReadMyPlane();
            // Each optional part reads its mapping only while enabled, so a disabled buffer keeps
            // whatever it last held.
            if (ShowAI_Plane == 1)
            {
                ReadAI_MMF();
                ReadAIPlane();
            }
            if(ShowAI_Ship == 1)
            {
                ReadAIB_MMF();
                ReadAIBoat();
            }
            if (ShowPlan == 1)
            {
                ReadPLN_MMF();
                ReadFLTPlan();
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The helper is killed whenever it was started and still runs, linked or not.
            if (pFS2020BMAP_D != null)
            {
                if (!pFS2020BMAP_D.HasExited)
                {
                    pFS2020BMAP_D.Kill();
                }
            }

            // ShowPlan is not among the saved values and starts at 0 on every run.
            Properties.Settings.Default.WindowWidth = MapWindow.Width;
            Properties.Settings.Default.WindowHeight = MapWindow.Height;
            Properties.Settings.Default.WindowTop = MapWindow.Top;
            Properties.Settings.Default.WindowLeft = MapWindow.Left;
            Properties.Settings.Default.ZoomLevel = myMap.ZoomLevel;
            Properties.Settings.Default.TopMost = MapWindow.Topmost;
            Properties.Settings.Default.ShowAI_Plane = ShowAI_Plane;
            Properties.Settings.Default.ShowAI_Ship = ShowAI_Ship;
            Properties.Settings.Default.NoseUp = NoseUp;
            Properties.Settings.Default.FixCenter = FixCenter;
            Properties.Settings.Default.Save();
        }

        private void SetAIPlane(double alt, double lat, double lon, double hdg, string atc_label)
        {
            string s;
            int iAlt;

            Location center = new Location();
            center.Longitude = lon;
            center.Latitude = lat;

            BitmapImage imgsrc = new BitmapImage();
            s = AppPath + "/Image/AIPlane.png";
            imgsrc.BeginInit();
            imgsrc.UriSource = new Uri(s);
            imgsrc.DecodePixelHeight = 128;
            imgsrc.EndInit();

            Image IconImage = new Image();
            IconImage.Height = 40;
            IconImage.Source = imgsrc;
            IconImage.Opacity = 0.8;
            IconImage.Stretch = Stretch.Uniform;

            Matrix matrix = ((MatrixTransform)(IconImage.RenderTransform)).Matrix;
            IconImage.RenderTransformOrigin = new Point(0.5, 0.5);
            // The caller passes a heading already inverted (360 minus the raw value), so 360 - hdg
            // restores the raw heading before the map heading is added; raw 90 on a map turned to
            // 330 rotates 420, the same as 60.
            matrix.Rotate(360.0 - hdg + myMap.Heading);
            IconImage.RenderTransform = new MatrixTransform(matrix);

            PositionOrigin pOrgn = PositionOrigin.Center;
            PositionOrigin pOrgn2 = new PositionOrigin();
            pOrgn2.X = pOrgn.X;
            pOrgn2.Y = pOrgn.Y - 1;

            TextBlock textblock = new TextBlock();
            textblock.FontSize = 14;
            textblock.FontWeight = System.Windows.FontWeights.Bold;
            textblock.Foreground = new SolidColorBrush(Colors.Blue);

            // Relative altitude in hundreds of feet, truncated toward zero: 5250 against 3000
            // gives 22 and shows +22, a difference of -150 gives -1, and any gap under 100 feet
            // shows 0 with no sign.
            iAlt = (int)((alt - MyAlt) / 100.0);
            if (iAlt > 0)
            {
                s = "+" + iAlt.ToString();
            }
            else
            {
                s = iAlt.ToString();
            }
            textblock.Text = "\n" + atc_label + " " + s;

            PlaneLayer.AddChild(IconImage, center, pOrgn);
            PlaneLayer.AddChild(textblock, center, pOrgn2);
        }

        private void ReadAIPlane()
        {
            if ((bAIdata == null) || (bAIdata.Length < 2))
            {
                return;
            }

            // The first int is the record count used by the loop; records begin at offset 8.
            int iSize = BitConverter.ToInt32(bAIdata, 0);
            int iNo = BitConverter.ToInt32(bAIdata, 4);

            double alt, lat, lon, hdg;
            string atc_id, atc_airline, atc_flightlevel, atc_flightf, atc_type, atc_label;

            // Each record is 264 bytes: four doubles, then text fields of 8, 64, 64, 64 and 32
            // bytes. So record i starts at 8 + 264 * i.
            int c = 8;

            for (int i= 0; i < iSize; i++)
            {
                alt = BitConverter.ToDouble(bAIdata, c);
                c = c + 8;
                lat = BitConverter.ToDouble(bAIdata, c);
                c = c + 8;
                lon = BitConverter.ToDouble(bAIdata, c);
                c = c + 8;
                // Stored inverted here; SetAIPlane inverts it back.
                hdg = 360.0 - BitConverter.ToDouble(bAIdata, c);
                c = c + 8;

                atc_id = "";
                // Text fields hold one byte per character, cast straight to char, with trailing
                // NUL padding trimmed.
                for (int k = 0; k < 8; k++)
                {
                    atc_id = atc_id + ((char)bAIdata[k + c]).ToString();
                }
                atc_id = atc_id.TrimEnd('\0');
                c = c + 8;

                atc_airline = "";
                for (int k = 0; k < 64; k++)
                {
                    atc_airline = atc_airline + ((char)bAIdata[k + c]).ToString();
                }
                atc_airline = atc_airline.TrimEnd('\0');
                c = c + 64;

                atc_flightlevel = "";
                for (int k = 0; k < 64; k++)
                {
                    atc_flightlevel = atc_flightlevel + ((char)bAIdata[k + c]).ToString();
                }
                atc_flightlevel = atc_flightlevel.TrimEnd('\0');
                c = c + 64;

                atc_flightf = "";
                for (int k = 0; k < 64; k++)
                {
                    atc_flightf = atc_flightf + ((char)bAIdata[k + c]).ToString();
                }
                atc_flightf = atc_flightf.TrimEnd('\0');
                c = c + 64;

                atc_type = "";
                for (int k = 0; k < 32; k++)
                {
                    atc_type = atc_type + ((char)bAIdata[k + c]).ToString();
                }
                atc_type = atc_type.TrimEnd('\0');
                c = c + 32;

                // Combines the id and flight-level fields, for example #AB12:350.
                atc_label = "#" + atc_id + ":" + atc_flightlevel;

                SetAIPlane(alt, lat, lon, hdg, atc_label);
            }
        }

        private void ReadFLTPlan()
        {
            if((bPLNdata == null) || (bPLNdata.Length < 2))
            {
                return;
            }

            int i;
            string[] WP_TITLE = new string[100];
            double[] WP_LAT = new double[100];
            double[] WP_LNG = new double[100];

            // The second int is the waypoint count. Each 80-byte record holds a latitude, a
            // longitude and a 64-byte title, so waypoint i starts at 8 + 80 * i.
            int iFlag = BitConverter.ToInt32(bPLNdata, 0);
            int iNo = BitConverter.ToInt32(bPLNdata, 4);

            // Removed before rebuilding and added back at the end, because the same element cannot
            // be a child of the map twice.
            myMap.Children.Remove(Planline);

            // A new collection each tick, so the line holds only the current waypoints, joined in
            // file order.
            Planline.Locations = new LocationCollection();
            Planline.Stroke = new SolidColorBrush(Colors.Red);
            Planline.StrokeThickness = 4;
            Planline.Opacity = 1.0;

            int c = 8;

            for (i = 0; i < iNo; i++)
            {
                WP_LAT[i] = BitConverter.ToDouble(bPLNdata, c);
                c = c + 8;
                WP_LNG[i] = BitConverter.ToDouble(bPLNdata, c);
                c = c + 8;
                WP_TITLE[i] = "";
                for (int k=0; k<64; k++)
                {
                    WP_TITLE[i] = WP_TITLE[i] + ((char)bPLNdata[k+c]).ToString();
                }
                c = c + 64;

                Planline.Locations.Add(new Location(WP_LAT[i], WP_LNG[i]));
            }

            myMap.Children.Add(Planline);
        }

        private void SetAIBoat(double lat, double lon, double hdg, int nc, string szTitle)
        {
            string s;

            Location center = new Location();
            center.Longitude = lon;
            center.Latitude = lat;

            BitmapImage imgsrc = new BitmapImage();
            Image IconImage = new Image();

            // nc 0 selects the smaller ship icon; any other value selects the carrier icon and
            // also gets the title label.
            if(nc == 0)
            {
                s = AppPath + "/Image/AIShip.png";
                IconImage.Height = 24;
            }
            else
            {
                s = AppPath + "/Image/AICarrier.png";
                IconImage.Height = 30;
            }

            imgsrc.BeginInit();
            imgsrc.UriSource = new Uri(s);
            imgsrc.DecodePixelHeight = 128;
            imgsrc.EndInit();

            IconImage.Source = imgsrc;
            IconImage.Opacity = 1.0;
            IconImage.Stretch = Stretch.Uniform;

            Matrix matrix = ((MatrixTransform)(IconImage.RenderTransform)).Matrix;
            IconImage.RenderTransformOrigin = new Point(0.5, 0.5);
            // Same heading handling as the AI planes: the caller's inversion is undone and the map
            // heading added.
            matrix.Rotate(360.0 - hdg + myMap.Heading);
            IconImage.RenderTransform = new MatrixTransform(matrix);

            PositionOrigin pOrgn = PositionOrigin.Center;
            PlaneLayer.AddChild(IconImage, center, pOrgn);

            //空母のみタイトル表示
            if (nc != 0)
            {
                PositionOrigin pOrgn2 = new PositionOrigin();
                pOrgn2.X = pOrgn.X;
                pOrgn2.Y = pOrgn.Y - 1;

                TextBlock textblock = new TextBlock();
                textblock.FontSize = 14;
                textblock.FontWeight = System.Windows.FontWeights.Bold;
                textblock.Foreground = new SolidColorBrush(Colors.Orange);

                textblock.Text = "\n" + szTitle;

                PlaneLayer.AddChild(textblock, center, pOrgn2);
            }
        }

        private void ReadAIBoat()
        {
            double lat, lon, hdg;
            int nc;
            string title;

            if ((bAIBdata == null) || (bAIBdata.Length < 2))
            {
                return;
            }

            byte[] btitle = new byte[64];

            int iSize = BitConverter.ToInt32(bAIBdata, 0);
            int iNo = BitConverter.ToInt32(bAIBdata, 4);

            // Each record is 92 bytes: three doubles (latitude, longitude, heading), an int kind
            // and a 64-byte title. Record i therefore starts at 8 + 92 * i, and the loop count is
            // the first int.
            int c = 8;
            for (int i = 0; i < iSize; i++)
            {
                lat = BitConverter.ToDouble(bAIBdata, c);
                c = c + 8;
                lon = BitConverter.ToDouble(bAIBdata, c);
                c = c + 8;
                hdg = 360.0 - BitConverter.ToDouble(bAIBdata, c);
                c = c + 8;
                nc = BitConverter.ToInt32(bAIBdata, c);
                c = c + 4;

                title = "";
                for(int k=0; k<64; k++)
                {
                    title = title + ((char)bAIBdata[k + c]).ToString();
                }
                title = title.TrimEnd('\0');
                c = c + 64;

                SetAIBoat(lat, lon, hdg, nc, title);
            }
        }

        private void checkBox2_Click(object sender, RoutedEventArgs e)
        {
            if (checkBox2.IsChecked == true)
            {
                MapWindow.Topmost = true;
            }
            else
            {
                MapWindow.Topmost = false;
            }
        }

        /// <summary>
        /// Takes effect on the next tick: once unchecked, AI planes are no longer added back after
        /// the layer is cleared.
        /// </summary>
        private void checkBox3_Click(object sender, RoutedEventArgs e)
        {
            if (checkBox3.IsChecked == true)
            {
                ShowAI_Plane = 1;
            }
            else
            {
                ShowAI_Plane = 0;
            }
        }

        private void checkBox4_Click(object sender, RoutedEventArgs e)
        {
            if (checkBox4.IsChecked == true)
            {
                NoseUp = 1;
            }
            else
            {
                NoseUp = 0;
            }
        }

        private void checkBox6_Click(object sender, RoutedEventArgs e)
        {
            if (checkBox6.IsChecked == true)
            {
                FixCenter = 1;
            }
            else
            {
                FixCenter = 0;
            }
        }

        private void Readdata_MMF()
        {
            // Copies the whole mapped view into bdata, resized to the view length; Array.Resize
            // creates the array when it is null. OpenExisting throws until the helper has created
            // the mapping, and that exception is swallowed, leaving bdata unchanged.
            try
            {
                using (MemoryMappedFile mmf = MemoryMappedFile.OpenExisting("FS2020BMAP_DATA"))
                {
                    using (Stream stream = mmf.CreateViewStream())
                    {
                        using (BinaryReader binReader = new BinaryReader(stream))
                        {
                            Array.Resize(ref bdata, (int)binReader.BaseStream.Length);
                            binReader.Read(bdata, 0, bdata.Length);
                        }
                    }
                }
            }
            catch(Exception)
            {

            }
        }

        private void ReadAI_MMF()
        {
            try
            {
                using (MemoryMappedFile mmf = MemoryMappedFile.OpenExisting("FS2020BMAP_AI"))
                {
                    using (Stream stream = mmf.CreateViewStream())
                    {
                        using (BinaryReader binReader = new BinaryReader(stream))
                        {
                            Array.Resize(ref bAIdata, (int)binReader.BaseStream.Length);
                            binReader.Read(bAIdata, 0, bAIdata.Length);
                        }
                    }
                }
            }
            catch(Exception)
            {

            }
        }

        private void ReadStatus_MMF()
        {
            try
            {
                using (MemoryMappedFile mmf = MemoryMappedFile.OpenExisting("FS2020BMAP_RUN"))
                {
                    using (Stream stream = mmf.CreateViewStream())
                    {
                        using (BinaryReader binReader = new BinaryReader(stream))
                        {
                            // Only the first four bytes are used; they become RUNStatus. On any
                            // failure RUNStatus keeps its last value.
                            byte[] bStatus = new byte[binReader.BaseStream.Length];
                            binReader.Read(bStatus, 0, bStatus.Length);
                            RUNStatus = BitConverter.ToInt32(bStatus, 0);
                        }
                    }
                }
            }
            catch(Exception)
            {

            }
        }

        private void ReadPLN_MMF()
        {
            try
            {
                using (MemoryMappedFile mmf = MemoryMappedFile.OpenExisting("FS2020BMAP_PLAN"))
                {
                    using (Stream stream = mmf.CreateViewStream())
                    {
                        using (BinaryReader binReader = new BinaryReader(stream))
                        {
                            Array.Resize(ref bPLNdata, (int)binReader.BaseStream.Length);
                            binReader.Read(bPLNdata, 0, bPLNdata.Length);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        private void ReadAIB_MMF()
        {
            try
            {
                using (MemoryMappedFile mmf = MemoryMappedFile.OpenExisting("FS2020BMAP_AIB"))
                {
                    using (Stream stream = mmf.CreateViewStream())
                    {
                        using (BinaryReader binReader = new BinaryReader(stream))
                        {
                            Array.Resize(ref bAIBdata, (int)binReader.BaseStream.Length);
                            binReader.Read(bAIBdata, 0, bAIBdata.Length);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        private void radioButton1_Click(object sender, RoutedEventArgs e)
        {
            // Aerial with labels; radioButton2 selects aerial without labels and radioButton3 the
            // road map.
            if (radioButton1.IsChecked == true)
            {
                myMap.Mode = new AerialMode(true);
            }
        }

        private void FS_LINK()
        {
            // Started by file name alone, not joined with AppPath, and without a console window.
            ProcessStartInfo psi = new ProcessStartInfo()
            {
                FileName = "FS2020BMAP_D.exe",
                Arguments = "",
                CreateNoWindow = true,
                UseShellExecute = false,
            };

            pFS2020BMAP_D = Process.Start(psi);
            // Exited is raised only when EnableRaisingEvents is set.
            pFS2020BMAP_D.EnableRaisingEvents = true;
            pFS2020BMAP_D.Exited += new EventHandler(FS2020BMAP_D_Exited);
        }

        private void FS2020BMAP_D_Exited(object sender, EventArgs e)
        {
            // Exited arrives off the UI thread, so Close is queued on the window's dispatcher.
            // Window_Closed then finds the helper already exited and saves settings.
            Dispatcher.BeginInvoke(new Action(this.Close));
        }

        private void checkBox1_Click(object sender, RoutedEventArgs e)
        {
            // Unchecking has to remove the line explicitly because it lives on the map, not on the
            // layer that is refilled each tick.
            if (checkBox1.IsChecked == true)
            {
                ShowPlan = 1;
            }
            else
            {
                ShowPlan = 0;
                myMap.Children.Remove(Planline);
            }
        }

        private void checkBox5_Click(object sender, RoutedEventArgs e)
        {
            if (checkBox5.IsChecked == true)
            {
                ShowAI_Ship = 1;
            }
            else
            {
                ShowAI_Ship = 0;
            }
        }

        private void MapWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The helper starts only once the window has loaded, with the indicator set to green.
            lblLINK.Background = Brushes.Green;
            FS_LINK();
        }

        private void radioButton2_Click(object sender, RoutedEventArgs e)
        {
            if (radioButton2.IsChecked == true)
            {
                myMap.Mode = new AerialMode();
            }
        }

        private void radioButton3_Click(object sender, RoutedEventArgs e)
        {
            if (radioButton3.IsChecked == true)
            {
                myMap.Mode = new RoadMode();
            }
        }
    }
}
