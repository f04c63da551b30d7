/*
 * Reads and writes INI file values through the Windows kernel32 profile string functions, using
 * the path given at construction.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Ini
{
	public class IniFile
	{
		public string path;
		
		[DllImport("kernel32")]
		static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
		[DllImport("kernel32")]
		static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
		
		/**
		 * INIPath: caminho para o arquivo INi
		 */
		public IniFile(string INIPath)
		{
			path = INIPath;
		}
		
		public void IniWriteValue(string Section, string Key, string Value)
		{			
			WritePrivateProfileString(Section, Key, Value, path);
		}
		
		/// <summary>
		/// A missing key gives an empty string; values are read into a 255-character buffer, so
		/// longer ones come back cut short, and surrounding whitespace is trimmed.
		/// </summary>
		public string IniReadValue(string Section, string Key)
		{
			StringBuilder temp = new StringBuilder(255);
			GetPrivateProfileString(Section, Key, string.Empty, temp, 255, path);
			return temp.ToString().Trim();
		}
	}
}
