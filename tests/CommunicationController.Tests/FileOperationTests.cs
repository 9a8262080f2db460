/*
 * Checks FileOperation's writers and readers inside the test folder. A results CSV is read back
 * through csvFile.OpenCSV. Sample arrays are saved as text and through a DataTable. A binary wave
 * file is checked by its size and by ints at fixed offsets. CSV data is loaded into float buffers.
 * Old dated folders and files are deleted while recent ones are kept.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using csDataBaseOper;
using Xunit;

namespace CommunicationController.Tests
{
    /// <summary>
    /// FileOperation joins paths with "\\": these tests run with MONO_IOMAP=all, as the README says.
    /// </summary>
    public class FileOperationTests : InFolder
    {
        /// <summary>
        /// Single throws when the folder holds no file or more than one, so each writer call under
        /// test must create exactly one file.
        /// </summary>
        private static string[] Lines(string folder)
        {
            return File.ReadAllLines(Directory.GetFiles(folder).Single());
        }

        [Fact]
        public void SaveResultWritesTheColumnNamesAndTheValues()
        {
            Assert.True(FileOperation.SaveResult("results", 1.5, 2.5, 3.5, 4.5));
            string file = Directory.GetFiles("results").Single();
            Assert.EndsWith(".csv", file);
            DataTable table = new csvFile().OpenCSV(file);
            // Row 0 is the header line. The column names carry a trailing space, and every value
            // comes back as a string.
            Assert.Equal(new object[] { "GlassResult ", "GlueResult ", "GlueHeight ", "GlassHeight " }, table.Rows[0].ItemArray);
            Assert.Equal(new object[] { "1.5", "2.5", "3.5", "4.5" }, table.Rows[1].ItemArray);
        }

        [Fact]
        public void OriginalDataIsSavedAsTextAndThroughADataTable()
        {
            Assert.True(FileOperation.SaveOriginalDataForSteam("steam", new[] { 1.5f, 2.5f, 3.5f }, 0.1, 0.2, 0.3));
            // With three extra values, each extra gets its own line first, then the sample count
            // 3, then one "index,value" line per sample.
            Assert.Equal(new[] { "0.1", "0.2", "0.3", "3", "0,1.5", "1,2.5", "2,3.5" }, Lines("steam"));
            Assert.True(FileOperation.SaveOriginalDataForSteam("its", new[] { 1.5, 2.5 }));
            // Without extras, the file starts directly with the count, here 2.
            Assert.Equal(new[] { "2", "0,1.5", "1,2.5" }, Lines("its"));
            Assert.True(FileOperation.SaveOriginalDataForDataTable("table", new[] { 1.5, 2.5 }));
            // Skip(1) drops the column-name line that SaveCSV writes first.
            Assert.Equal(new[] { "0,1.5", "1,2.5" }, Lines("table").Skip(1));
        }

        [Fact]
        public void SaveWritesTheHeaderAndBothBlocks()
        {
            Assert.True(FileOperation.Save("wave", 1, 100, 3, new float[100], new int[400]));
            byte[] bytes = File.ReadAllBytes(Directory.GetFiles("wave").Single());
            // The file totals 2520 bytes. BitConverter reads each Int32 in the machine's byte
            // order, and the second argument, 100, appears at offset 2.
            Assert.Equal(2520, bytes.Length);
            Assert.Equal(100, BitConverter.ToInt32(bytes, 2));
            Assert.Equal(99999, BitConverter.ToInt32(bytes, 512));
            Assert.Equal(99999, BitConverter.ToInt32(bytes, 916));
        }

        [Fact]
        public void LoadDistanceFromCSVLoadsEveryDataLine()
        {
            File.WriteAllText("table.csv", "Index,Value\n0,1.5\n1,2.5\n2,3.5\n3,4.5\n4,5.5\n");
            float[] data = new float[10];
            // Five data lines after the header answer 5 and fill slots 0 to 4. Slot 5 keeps its 0.
            Assert.Equal(5, FileOperation.LoadDistanceFromCSV("table.csv", data));
            Assert.Equal(new[] { 1.5f, 2.5f, 3.5f, 4.5f, 5.5f, 0f }, data.Take(6));
            // A buffer of 3 caps the count at 3 even though the file has 5 data lines.
            Assert.Equal(3, FileOperation.LoadDistanceFromCSV("table.csv", new float[3]));
            File.WriteAllText("header.csv", "Index,Value\n");
            // A file with only a header answers 0.
            Assert.Equal(0, FileOperation.LoadDistanceFromCSV("header.csv", data));

            // The ref overload expects a number on the first line, before the header. The count it
            // returns is the number of data lines, 2, not the 5 written on that line.
            File.WriteAllText("width.csv", "5\nIndex,Value\n0,1.5\n1,2.5\n");
            int count = -1;
            Assert.True(FileOperation.LoadDistanceFromCSV("width.csv", data, ref count));
            Assert.Equal(2, count);
            File.WriteAllText("width.csv", "five\nIndex,Value\n0,1.5\n");
            // A first line that doesn't parse as a number makes the call answer false.
            Assert.False(FileOperation.LoadDistanceFromCSV("width.csv", data, ref count));
        }

        [Fact]
        public void DeleteDataRemovesOnlyOldEntries()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The culture is switched for the deletions below and restored in finally, so later
            // tests on this thread keep the culture they had.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            try
            {
                string old = DateTime.Now.AddDays(-10).ToString("yy-MM-dd"), today = DateTime.Now.ToString("yy-MM-dd");
                Directory.CreateDirectory("days/" + old);
                Directory.CreateDirectory("days/" + today);
                // Called without an age, the 10-day-old folder is removed and today's folder
                // stays.
                FileOperation.DeleteData("days");
                Assert.Equal(new[] { today }, Directory.GetDirectories("days").Select(Path.GetFileName));

                Directory.CreateDirectory("files");
                File.WriteAllText("files/" + old + "_10_00_00_00.its", "");
                File.WriteAllText("files/" + DateTime.Now.AddDays(-2).ToString("yy-MM-dd") + "_10_00_00_00.its", "");
                // With 3, a file dated 2 days back stays and the one dated 10 days back goes. File
                // names start with the "yy-MM-dd" date.
                FileOperation.DeleteData("files", 3);
                Assert.Equal(new[] { DateTime.Now.AddDays(-2).ToString("yy-MM-dd") + "_10_00_00_00.its" },
                    Directory.GetFiles("files").Select(Path.GetFileName));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
