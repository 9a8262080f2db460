/*
 * Reads and writes key values in an INI file through the Win32 private-profile functions in
 * kernel32. The constructor creates the file with a single comment line if it is missing, then
 * stores the file's full path, which every later call passes to Windows. Because the profile
 * functions look up a bare file name in the Windows directory, using the full path keeps them
 * working on the file given here.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace CommunicationController
{
    public class OperateINIFile
    {
        private FileInfo mFileInfo;
        private string mFileName;

        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileInt(string lpAppName, string lpKeyName,
            int nDefault, string lpFileName);

        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName,
            string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileSectionNames(byte[] lpszReturnBuffer, int nSize, string lpFileName);

        [DllImport("kernel32.dll")]
        private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName,
            string lpString, string lpFileName);

        public OperateINIFile(string fileName)
        {
            mFileInfo = new FileInfo(fileName); //FileInfo一般用来创建和操作文件
            if (!mFileInfo.Exists)
            {
                StreamWriter sw = new StreamWriter(fileName, false, Encoding.Default);
                sw.Write("#程序配置");
                sw.Close();
            }

            mFileName = mFileInfo.FullName;  //此方法是将文件名称读取
        }

        public int ReadInt(string section, string name, int def)
        {
            // Returns def when the section or key is missing.
            return OperateINIFile.GetPrivateProfileInt(section, name, def, mFileName);
        }

        public string ReadString(string section, string name, string def)
        {
            // The buffer holds 2047 characters plus its terminator, so longer values come back
            // truncated; a missing key returns def.
            StringBuilder str = new StringBuilder(2048);
            OperateINIFile.GetPrivateProfileString(section, name, def, str, 2048, mFileName);
            return str.ToString();
        }

        public void WriteInt(string section, string name, int val)
        {
            OperateINIFile.WritePrivateProfileString(section, name, val.ToString(), mFileName);
        }

        public void WriteString(string section, string name, string val)
        {
            OperateINIFile.WritePrivateProfileString(section, name, val, mFileName);
        }

        public void DeleteSection(string section)
        {
            // A null key removes the whole section together with all its keys.
            OperateINIFile.WritePrivateProfileString(section, null, null, mFileName);
        }
        
        public void DeleteAllSection()
        {
            // A null section only flushes the profile cache, so each section is deleted by name.
            byte[] names = new byte[32767];
            int length = OperateINIFile.GetPrivateProfileSectionNames(names, names.Length, mFileName);
            string[] sections = Encoding.Default.GetString(names, 0, length).Split(new char[] { '\0' },
                StringSplitOptions.RemoveEmptyEntries);
            foreach (string section in sections)
            {
                DeleteSection(section);
            }
            OperateINIFile.WritePrivateProfileString(null, null, null, mFileName);
        }
    }
}
