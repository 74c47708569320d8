/*
 * Loads the V2PROG.DEV text file from a given directory into a list of Exe entries, each holding
 * its part-number records. The file begins with six count lines, followed by the file-name lines,
 * the part-number-type lines, and one comma-separated line per part number. That line's fields
 * index into the first two lists. A part number whose file name matches an Exe already in the list
 * is appended to that Exe; otherwise a new Exe is created.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Ipe300Common
{
	[Serializable()]
	public class Exe : Software
	{
		/// <summary>
		/// Name with ".exe" appended, so the name ABC gives ABC.exe.
		/// </summary>
		public override string FileName { get { return string.Format("{0}.exe",Name); } }
		public Exe(string mfr, DeviceGroup deviceGroup, string deviceName, string version, DateTime lastWriteTime, List<PartNumberInfo> partNoType)
            : base(mfr, deviceGroup, deviceName, version, lastWriteTime, partNoType)
        {
        }
        // シリアル化の為にデフォルトコンストラクタが必要
        public Exe() { }
    }

	public class ExeDatabase
	{
		private string _filePath;
		/// <summary>
		/// The directory and fixed file name are joined with a backslash.
		/// </summary>
		private string FilePath { get { return string.Format("{0}\\{1}", _filePath, "V2PROG.DEV"); } }
		internal List<Exe> ExeList
		{
			get { return _exeList; }
			set { _exeList = value; }
		}
		/// <summary>
		/// Calling load again appends to this same list, merging entries by name into those already
		/// present.
		/// </summary>
		private List<Exe> _exeList = new List<Exe>();
		public ExeDatabase(string filePath)
		{
			_filePath = filePath;
		}

		/// <summary>
		/// Returns false only when the file is missing. Malformed content, such as a non-numeric
		/// count or a line with too few fields, throws out of this method.
		/// </summary>
		public bool load()
		{
			ErrorManager.write("Begin load ExeDatabase : {0}", FilePath);

			if (!File.Exists(FilePath))
			{
				ErrorManager.write("Load ExeDatabase fail : Cannot find V2PROG.DEV");
				return false;
			}
			using (StreamReader sr = new StreamReader(FilePath))
			{
				List<string> fileNameList = new List<string>();
				List<string> partNoTypeList = new List<string>();

				int totalFileName = Convert.ToInt32(sr.ReadLine());
				int totalPartNoType = Convert.ToInt32(sr.ReadLine());
				int totalPartNo = Convert.ToInt32(sr.ReadLine());
				// The three reserved counts only move past their header lines; no lines are read
				// for them.
				int totalReserved1 = Convert.ToInt32(sr.ReadLine());
				int totalReserved2 = Convert.ToInt32(sr.ReadLine());
				int totalReserved3 = Convert.ToInt32(sr.ReadLine());

				//FileNameとdevice.DEVとを紐付けて重複の無いリスト(fileNameList)にする
				for (int fileNameListCounter = 0; fileNameListCounter < totalFileName; fileNameListCounter++)
				{
					fileNameList.Add(sr.ReadLine());
				}

				//PartNoTypeとdevice.DEVとを紐付けて重複の無いリスト(partNoTypeList)にする
				for (int partNoTypeListCounter = 0; partNoTypeListCounter < totalPartNoType; partNoTypeListCounter++)
				{
					partNoTypeList.Add(sr.ReadLine());
				}

				for (int eachPartNoCounter = 0; eachPartNoCounter < totalPartNo; eachPartNoCounter++)
				{
					string lineData = sr.ReadLine();
					// Field 0 is the device group, fields 1 and 2 index the file-name and
					// part-number-type lists, and fields 3 to 9 go to PartNumberInfoFor200. At
					// least ten fields are therefore needed.
					string[] eachData = lineData.Split(',');

					string fileName = fileNameList[Convert.ToInt32(eachData[1])];
					string partNoType = partNoTypeList[Convert.ToInt32(eachData[2])];
					DeviceGroup deviceGroup = (DeviceGroup)Convert.ToInt32(eachData[0]);
					bool hasExeBeenRegistered = false;
					foreach (Exe exe in _exeList)
					{
						//exe名が一致した場合はpartNumberInfoを作成して登録
						if (exe.Name == fileName.Split('=')[0])
						{
							// The part before '=' in a file-name entry is matched against the Exe
							// name.
							exe.PartNumberInfoList.Add(new PartNumberInfoFor200(partNoType, eachData[4], "", eachData[8],
																	"", "", eachData[3], eachData[5], eachData[6],
																	eachData[7], eachData[9]));
							hasExeBeenRegistered = true;
							break;
						}
					}
					//exeが登録されていない場合はExeを作成してpartNumberInfoを登録
					if (!hasExeBeenRegistered)
					{
						// A new Exe takes its name and version from either side of '=', so
						// PROG=1.00 gives the name PROG and version 1.00. Its device group comes
						// from this first line, later lines for the same name do not change it,
						// and the time recorded is the load time.
						_exeList.Add(new Exe(	partNoType
												, deviceGroup
												, fileName.Split('=')[0]
												, fileName.Split('=')[1]
												, DateTime.Now
												, new List<PartNumberInfo>() {
												new PartNumberInfoFor200(partNoType, eachData[4], "", eachData[8],
																  "", "", eachData[3], eachData[5], eachData[6],
																  eachData[7], eachData[9])
												}));
					}
				}
			}
			ErrorManager.write("End load ExeDatabase");
			return true;
		}
	}
}
