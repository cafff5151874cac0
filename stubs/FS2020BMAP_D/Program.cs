// Stand-in for the flight simulator and its link program. It plays the running simulator from
// FS2020BMAP_D.txt beside its exe, one record a line: "DATA,alt,lat,lon,hdg,velocity,value"
// sets the aircraft; "AI,alt,lat,lon,hdg,atc_id,atc_airline,atc_flightlevel,atc_flightf,atc_type",
// "AIB,lat,lon,hdg,nc,title" and "PLAN,lat,lon,title" each add a record. Every 200 ms it writes
// status 0 while the file is absent, or the file's records and status 1 while it is there, and
// it ends when the file goes away after it has been read.
using System;
using System.Globalization;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Threading;

namespace FS2020BMAP_D
{
    class Program
    {
        const int MaxRecords = 100;

        static readonly string[] Names = { "DATA", "AI", "AIB", "PLAN" };
        static readonly int[] RecordSizes = { 48, 264, 92, 80 };

        static void Main()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FS2020BMAP_D.txt");
            MemoryMappedFile run = MemoryMappedFile.CreateOrOpen("FS2020BMAP_RUN", 4);
            MemoryMappedFile[] maps = null;

            while (true)
            {
                if (File.Exists(path))
                {
                    if (maps == null)
                    {
                        maps = new MemoryMappedFile[Names.Length];
                        maps[0] = MemoryMappedFile.CreateOrOpen("FS2020BMAP_DATA", RecordSizes[0]);
                        for (int i = 1; i < Names.Length; i++)
                        {
                            maps[i] = MemoryMappedFile.CreateOrOpen("FS2020BMAP_" + Names[i], 8 + MaxRecords * RecordSizes[i]);
                        }
                    }
                    byte[][] contents = Build(File.ReadAllLines(path));
                    for (int i = 0; i < Names.Length; i++)
                    {
                        Write(maps[i], contents[i]);
                    }
                    Write(run, BitConverter.GetBytes(1));
                }
                else if (maps != null)
                {
                    return;
                }
                else
                {
                    Write(run, BitConverter.GetBytes(0));
                }
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// The contents of DATA, AI, AIB and PLAN in the layouts that the map reads. The lists
        /// start with two ints: the count twice for AI and AIB, 1 and the count for PLAN.
        /// </summary>
        static byte[][] Build(string[] lines)
        {
            MemoryStream[] streams = new MemoryStream[Names.Length];
            BinaryWriter[] writers = new BinaryWriter[Names.Length];
            int[] counts = new int[Names.Length];
            for (int i = 0; i < Names.Length; i++)
            {
                streams[i] = new MemoryStream();
                writers[i] = new BinaryWriter(streams[i]);
                // DATA starts as one zero record, each list with room for its two ints.
                writers[i].Write(new byte[i == 0 ? RecordSizes[0] : 8]);
            }

            foreach (string line in lines)
            {
                string[] f = line.Split(',');
                string name = f[0].Trim();
                int i = Array.IndexOf(Names, name);
                if (i < 0 || (i > 0 && counts[i] == MaxRecords))
                {
                    continue;
                }
                BinaryWriter w = writers[i];
                switch (name)
                {
                    case "DATA":
                        streams[0].Position = 0;
                        WriteDoubles(w, f, 6);
                        break;
                    case "AI":
                        WriteDoubles(w, f, 4);
                        WriteText(w, f[5], 8);
                        WriteText(w, f[6], 64);
                        WriteText(w, f[7], 64);
                        WriteText(w, f[8], 64);
                        WriteText(w, f[9], 32);
                        break;
                    case "AIB":
                        WriteDoubles(w, f, 3);
                        w.Write(int.Parse(f[4], CultureInfo.InvariantCulture));
                        WriteText(w, f[5], 64);
                        break;
                    case "PLAN":
                        WriteDoubles(w, f, 2);
                        WriteText(w, f[3], 64);
                        break;
                }
                counts[i]++;
            }

            byte[][] contents = new byte[Names.Length][];
            for (int i = 0; i < Names.Length; i++)
            {
                if (i > 0)
                {
                    streams[i].Position = 0;
                    writers[i].Write(Names[i] == "PLAN" ? 1 : counts[i]);
                    writers[i].Write(counts[i]);
                }
                contents[i] = streams[i].ToArray();
            }
            return contents;
        }

        static void WriteDoubles(BinaryWriter w, string[] f, int count)
        {
            for (int k = 1; k <= count; k++)
            {
                w.Write(double.Parse(f[k], CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// One byte a character, NUL-padded or cut to the field's size.
        /// </summary>
        static void WriteText(BinaryWriter w, string s, int size)
        {
            byte[] field = new byte[size];
            for (int k = 0; k < size && k < s.Length; k++)
            {
                field[k] = (byte)s[k];
            }
            w.Write(field);
        }

        static void Write(MemoryMappedFile map, byte[] content)
        {
            using (Stream stream = map.CreateViewStream())
            {
                stream.Write(content, 0, content.Length);
            }
        }
    }
}
