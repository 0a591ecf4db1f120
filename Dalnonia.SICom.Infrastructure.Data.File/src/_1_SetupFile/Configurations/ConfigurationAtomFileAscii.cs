/*
 * Writes semicolon-separated text: OpenFile starts a fresh file, WriteFirstLine writes the header
 * row, WriteInFile and WriteLine add cells and rows, and CloseFile closes it.
 */
using System;
using System.IO;

namespace Dalnonia.SICom.Infrastructure.Data.File._1_SetupFile.Configurations
{
	public class ConfigurationAtomFileAscii
	{
		public StreamWriter OpenFile(string fileName)
		{
			try
			{
				// Every "sec" in the path is replaced, so "a.sec" becomes "a.txt". Deleting first
				// means AppendText starts from an empty file.
				if(System.IO.File.Exists(fileName.Replace("sec"	, "txt")))
				{
					System.IO.File.Delete(fileName.Replace("sec" , "txt"));
				}
				return System.IO.File.AppendText(fileName.Replace("sec"	, "txt"));
			}
			catch
			{
				// Any exception yields null, so callers must check the result before writing.
				return null;
			}
		}

		public void CloseFile(StreamWriter file)
		{
			file.Close();
		}

		public void WriteInFile(StreamWriter file, string characters, bool isLineEnd = false)
		{
			if(!isLineEnd)
			{
				// Non-final cells get a trailing semicolon, and the last cell ends the line
				// without one.
				file.Write(characters + ";");
			}
			else
			{
				file.WriteLine(characters); 
			}
			file.Flush();
		}

		public void WriteLine(StreamWriter file)
		{
			file.WriteLine();
			file.Flush();
		}

		public void WriteFirstLine(StreamWriter file)
		{
			file.WriteLine("Model;SerialNumber;Name;Custom Name;Criteria1;State1;NotGateInput1;Criteria2;State2;NotGateInput2;Criteria3;State3;NotGateInput3;Criteria4;State4;NotGateInput4;LogicGate;Operation;Period;Time up");
			file.Flush();
		}
	}
}
