/*
 * Saves measurement results and raw waveforms under a save directory, and reads distance profiles
 * back from CSV files. Every save method first creates the target directory if it is missing. Each
 * one names its output file from the current time in the pattern yy-MM-dd_HH_mm_ss_ff, so the
 * files sort by time and the DeleteData overloads can read the date back from the name. The
 * table-based saves pass a one-row DataTable to csFileClass2.csvFile.SaveCSV and return its
 * result. The waveform saves write their own text or binary streams and turn any exception into
 * false.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Collections.Generic;
using csDataBaseOper;
using System.Data;

namespace CommunicationController
{
    /// <summary>
    /// Holds only static methods, so calls share no state.
    /// </summary>
    class FileOperation
    {
        /// <summary>
        ///     加载距离数据
        /// </summary>
        public static Int32 LoadDistanceFromCSV(string path, float[] aryData)
        {
            // Reads the table through csvFile.OpenCSV and treats row 0 as a header. Column 1 of
            // the following rows is copied into aryData, and the count stored is returned.
            csvFile hCSV = new csvFile();
            if (path != null)
            {
                DataTable hDataTable = hCSV.OpenCSV(path);

                // A table with no rows returns 0 before aryData is touched.
                if (hDataTable.Rows.Count < 1) return 0;

                // resultCount is the smaller of the data-row count and the array length. Example:
                // 6 rows (header plus 5) and a 10-element array give resultCount 5, rows 1 to 5
                // fill aryData[0..4], and 5 is returned.
                Int32 resultCount = (hDataTable.Rows.Count - 1) < aryData.Length ? (hDataTable.Rows.Count - 1) : aryData.Length;

                for (Int32 i = 1; i <= resultCount; i++)
                {
                    // Each cell in column 1 must be text that Convert.ToSingle accepts; this
                    // overload catches nothing, so a bad cell throws to the caller.
                    aryData[i - 1] = Convert.ToSingle(hDataTable.Rows[i][1].ToString());
                }

                return resultCount;
            }
            else
            {
                return 0;
            }
        }

        public static bool LoadDistanceFromCSV(string path, float[] aryData, ref int rdCount)
        {
            // The first line's first field must parse as an integer, and the second line is
            // skipped. Column 1 of each later line goes into aryData in order, and rdCount ends as
            // the number of values stored. An empty or missing file, a non-numeric field, a line
            // without a second field or more lines than aryData holds all end in the catch and
            // return false, and the file is closed.
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fileStream, Encoding.UTF8);
                string strLine = "";
                string[] words = null;
                int length = 0;

                strLine = sr.ReadLine();
                words = strLine.Split(',');
                length = words.Length;

                if (0 <= length)
                {
                    int width = Convert.ToInt32(words[0]);
                    strLine = sr.ReadLine();

                    // rdCount is reset only after the first line parses, so an earlier failure
                    // leaves the caller's value in place.
                    rdCount = 0;
                    while ((strLine = sr.ReadLine()) != null)
                    {
                        words = strLine.Split(',');
                        length = words.Length;
                        if (0 < length)
                        {
                            aryData[rdCount] = Convert.ToSingle(words[1]);
                            rdCount++;
                        }
                    }
                    sr.Close();
                    fileStream.Close();

                    return true;
                }

                return false;
            }
            catch
            {
                if (fileStream != null)
                    fileStream.Close();
                return false;
            }
        }


        /// <summary>
        ///     保存厚度
        /// </summary>
        public static bool SaveHeightValueData(string SavePath, double Glass1)
        {
            // Stores one value as a one-column, one-row table in an .its file. Directory and path
            // errors are not caught here and reach the caller.
            if (!Directory.Exists(SavePath))
            {
                //如果不存在该文件，则创建文件
                DirectoryInfo fileDir = new DirectoryInfo(SavePath);
                fileDir.Create();
            }

            // The name resolves to hundredths of a second, so two saves within the same hundredth
            // target the same file name.
            string strSavePath = SavePath + "\\" + DateTime.Now.ToString("yy-MM-dd_HH_mm_ss_ff") + ".its";
            csFileClass2.csvFile csv = new csFileClass2.csvFile();
            DataTable LDT1 = new DataTable();
            LDT1.Columns.Add(new DataColumn("Glass1 ", typeof(double)));
            DataRow LDR = LDT1.NewRow();
            LDR[0] = Glass1;
            LDT1.Rows.Add(LDR);

            return csv.SaveCSV(LDT1, strSavePath);
        }
        /// <summary>
        ///     保存厚度时要保持原胶水和玻璃的数据
        /// </summary>
        /// <param name="SavePath">保存路径</param>
        /// <param name="Glass">玻璃</param>
        /// <param name="Glue">胶水</param>
        public static bool SaveGlueResultsValueData(string SavePath, float Glass, float Glue, float RstH)
        {
            if (!Directory.Exists(SavePath))
            {
                //如果不存在该文件，则创建文件
                DirectoryInfo fileDir = new DirectoryInfo(SavePath);
                fileDir.Create();
            }

            string strSavePath = SavePath + "\\" + DateTime.Now.ToString("yy-MM-dd_HH_mm_ss_ff") + ".its";
            csFileClass2.csvFile csv = new csFileClass2.csvFile();
            // Same layout as SaveHeightValueData, but with three float columns in the order Glass,
            // Glue, RstH.
            DataTable LDT1 = new DataTable();
            LDT1.Columns.Add(new DataColumn("Glass ", typeof(float)));
            LDT1.Columns.Add(new DataColumn("Glue ", typeof(float)));
            LDT1.Columns.Add(new DataColumn("RstH ", typeof(float)));
            DataRow LDR = LDT1.NewRow();
            LDR[0] = Glass;
            LDR[1] = Glue;
            LDR[2] = RstH;
            LDT1.Rows.Add(LDR);

            return csv.SaveCSV(LDT1, strSavePath);
        }

        /// <summary>
        ///     保存原始数据来进行分析
        /// </summary>
        public static bool SaveOriginalDataForSteam(string SavePath, float[] OriginalRst, double glue, double glass, double height)
        {
            try
            {
                if (!Directory.Exists(SavePath))
                {
                    //如果不存在该文件，则创建文件
                    DirectoryInfo fileDir = new DirectoryInfo(SavePath);
                    fileDir.Create();
                }

                string strSavePath = SavePath + "\\" + DateTime.Now.ToString("yy-MM-dd_HH_mm_ss_ff") + ".csv";
                // The writer opens in append mode, so a second save within the same hundredth of a
                // second adds to the existing file instead of replacing it.
                StreamWriter sw = new StreamWriter(strSavePath, true, Encoding.ASCII);

                // One value per line: glue, glass, height, the sample count, then one
                // "index,value" line per sample. Example: 3 samples give 7 lines, where the fourth
                // line reads 3 and the last starts with "2,".
                sw.Write(glue + "\n");
                sw.Write(glass + "\n");
                sw.Write(height + "\n");
                sw.Write(OriginalRst.Length + "\n");
                for (int i = 0; i < OriginalRst.Length; i++)
                {
                    sw.Write(i.ToString() + "," + OriginalRst[i].ToString() + "\n");
                }
                sw.Flush();
                sw.Close();

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        ///     保存原始数据来进行分析
        /// </summary>
        public static bool SaveOriginalDataForSteam(string SavePath, double[] OriginalRst)
        {
            try
            {
                if (!Directory.Exists(SavePath))
                {
                    //如果不存在该文件，则创建文件
                    DirectoryInfo fileDir = new DirectoryInfo(SavePath);
                    fileDir.Create();
                }

                // Writes the same count-then-"index,value" layout but without the three leading
                // results, and uses the .its extension instead of .csv.
                string strSavePath = SavePath + "\\" + DateTime.Now.ToString("yy-MM-dd_HH_mm_ss_ff") + ".its";
                StreamWriter sw = new StreamWriter(strSavePath, true, Encoding.ASCII);


                sw.Write(OriginalRst.Length + "\n");
                for (int i = 0; i < OriginalRst.Length; i++)
                {
                    sw.Write(i.ToString() + "," + OriginalRst[i].ToString() + "\n");
                }
                sw.Flush();
                sw.Close();

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool SaveOriginalDataForDataTable(string SavePath, double[] OriginalRst)
        {
            if (!Directory.Exists(SavePath))
            {
                //如果不存在该文件，则创建文件
                DirectoryInfo fileDir = new DirectoryInfo(SavePath);
                fileDir.Create();
            }

            string strSavePath = SavePath + "\\" + DateTime.Now.ToString("yy-MM-dd_HH_mm_ss_ff") + ".its";
            csFileClass2.csvFile csv = new csFileClass2.csvFile();
            // One row a sample, its index and its value, as SaveOriginalDataForSteam writes them.
            DataTable LDT1 = new DataTable();
            LDT1.Columns.Add(new DataColumn("Index ", typeof(int)));
            LDT1.Columns.Add(new DataColumn("Value ", typeof(double)));
            for (int i = 0; i < OriginalRst.Length; i++)
            {
                LDT1.Rows.Add(i, OriginalRst[i]);
            }

            return csv.SaveCSV(LDT1, strSavePath);
        }

        public static bool Save(string savePath, UInt16 controlType, int Count, int pixCol, float[] WavePos, int[] WaveData)
        {
            FileStream fs = null;
            try
            {
                //如果文件夹不存在，创建
                if (!Directory.Exists(savePath))
                {
                    //如果不存在该文件，则创建文件
                    DirectoryInfo fileDir = new DirectoryInfo(savePath);
                    fileDir.Create();
                }

                string strSavePath = savePath + "\\" + DateTime.Now.ToString("yy-MM-dd_HH_mm_ss_ff") + ".its";

                // FileMode.Create replaces a file of the same name instead of appending to it.
                fs = new FileStream(strSavePath, FileMode.Create);
                BinaryWriter bw = new BinaryWriter(fs);

                // The header is a 2-byte UInt16, then three 4-byte ints (the third always 1), then
                // 498 zero bytes, which makes 512 bytes in all.
                bw.Write(controlType); //控制器型号
                bw.Write(Count); //数据组数
                bw.Write(pixCol); //像素点
                int nProfiles=1;
                bw.Write(nProfiles); //后续形貌数据组数

                //头文件固定部分
                byte[] iHead = new byte[498];
                for (int i = 0; i < iHead.Length; i++)
                    bw.Write(iHead[i]);

                // The int marker 99999 comes before each data block. WavePos must hold at least
                // Count values and WaveData at least Count * 4, or indexing throws, the file is
                // closed and false is returned. Example: Count 100 gives 512 header bytes, 4 + 400
                // bytes of positions and 4 + 1600 bytes of wave data, 2520 bytes in total.
                bw.Write(99999);
                for (int i = 0; i < Count; i++)
                    bw.Write(WavePos[i]);

                bw.Write(99999);
                for (int i = 0; i < Count * 4; i++)
                    bw.Write(WaveData[i]);
                          
                bw.Flush();
                bw.Close();
                fs.Close();

                return true;
            }
            catch (Exception e)
            {
                if (fs != null)
                    fs.Close();
                return false;
            }
        }

        public static bool SaveResult(string SavePath, double glass1, double glue1, double glue2, double glass2)
        {
            if (!Directory.Exists(SavePath))
            {
                //如果不存在该文件，则创建文件
                DirectoryInfo fileDir = new DirectoryInfo(SavePath);
                fileDir.Create();
            }

            string strSavePath = SavePath + "\\" + DateTime.Now.ToString("yy-MM-dd_HH_mm_ss_ff") + ".csv";

            csFileClass2.csvFile csv = new csFileClass2.csvFile();
            // Four double columns are written in parameter order: glass1 under GlassResult, glue1
            // under GlueResult, glue2 under GlueHeight and glass2 under GlassHeight. Unlike the
            // other table saves, this file gets a .csv extension.
            DataTable LDT1 = new DataTable();
            LDT1.Columns.Add(new DataColumn("GlassResult ", typeof(double)));
            LDT1.Columns.Add(new DataColumn("GlueResult ", typeof(double)));
            LDT1.Columns.Add(new DataColumn("GlueHeight ", typeof(double)));
            LDT1.Columns.Add(new DataColumn("GlassHeight ", typeof(double)));
            DataRow LDR = LDT1.NewRow();
            LDR[0] = glass1;
            LDR[1] = glue1;
            LDR[2] = glue2;
            LDR[3] = glass2;

            LDT1.Rows.Add(LDR);

            return csv.SaveCSV(LDT1, strSavePath);
        }

        /// <summary>
        ///     删除文件
        /// </summary>
        /// <param name="path"></param>
        public static void DeleteData(string path)
        {
            try
            {
                // Lists both files and subdirectories and expects each name to be a date that
                // DateTime.TryParse accepts. An entry more than 2 whole days old is removed
                // with everything below it: at 2 days 20 hours Days is 2 and the entry stays, at 3
                // days it goes. An entry whose name does not parse is skipped.
                string[] myNewFile = Directory.GetFileSystemEntries(path);
                for (int i = 0; i < myNewFile.Length; i++)
                {
                    FileInfo info = new FileInfo(myNewFile[i]);
                    string name = info.Name;
                    DateTime date;
                    if (!DateTime.TryParse(name, out date))
                        continue;
                    TimeSpan ts = DateTime.Now - date;
                    if (ts.Days > 2)
                    {
                        Directory.Delete(myNewFile[i], true);
                    }
                }
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        ///     删除文件
        /// </summary>
        /// <param name="path"></param>
        public static void DeleteData(string path, int beforeDays)
        {
            try
            {
                // Only files are scanned; subdirectories are left alone.
                string[] myNewFile = Directory.GetFiles(path);//获取指定路径下文件的名称  
                for (int i = 0; i < myNewFile.Length; i++)
                {
                    FileInfo info = new FileInfo(myNewFile[i]);
                    string name = info.Name;
                    // Keeps the text before the first '_', which in the save methods' names is the
                    // yy-MM-dd date. The parsed value is midnight of the save day, so age counts
                    // from that midnight. A name without '_' or a date before it is skipped.
                    if (name.IndexOf('_') < 0)
                        continue;
                    name = name.Remove(name.IndexOf('_'));
                    DateTime date;
                    if (!DateTime.TryParse(name, out date))
                        continue;
                    TimeSpan ts = DateTime.Now - date;
                    // Compares whole elapsed days. With beforeDays 3, a file dated 3 days and some
                    // hours back has Days 3 and stays; it is deleted once Days reaches 4.
                    if (ts.Days > beforeDays)
                    {
                        File.Delete(myNewFile[i]);
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

    }
}
