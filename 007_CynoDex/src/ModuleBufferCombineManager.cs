/*
 * Builds one binary image file of a fixed size from several user-data files, each placed at its
 * own start address, on a background thread. startCombine stores the inputs in fields and starts
 * the worker. The worker sorts the items by StartAddress, pads each gap with the unused byte,
 * copies each file's bytes up to its end limit, and then pads up to the buffer size. A second
 * thread polls the writer's position once a second to report percent progress until the worker
 * clears _continueCombine. The worker then joins that thread, closes the streams and raises
 * OnCombineFinished, while Cancel aborts both threads and closes whatever streams are open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;
using DorreVex;
using System.Windows.Forms;
using Ipe300Common;

namespace CynoDex
{
    public class ModuleBufferCombineManager
    {
        /// <summary>
        /// Fill value written into every byte of the image that no user-data file covers.
        /// </summary>
        byte _unuseByte;
        ulong _bufferSize;
        string _bufferPath;
        List<ModuleUserDataSetting> _userDataItemSettingList;
        string _savePath = "";
        /// <summary>
        /// Worker thread that writes the image; refreshProgress reads the position of _bwCombine
        /// while this thread writes.
        /// </summary>
        Thread _threadCombined;
        Thread _threadRefreshProgress;
        FileStream _fsCombine = null;
        BinaryWriter _bwCombine = null;
        /// <summary>
        /// Source file of the item being copied, held in a field so that Cancel can close it in the
        /// middle of a copy.
        /// </summary>
        FileStream _tmpFS = null;
        /// <summary>
        /// Loop flag for refreshProgress, set to false when the image is complete or on Cancel.
        /// </summary>
        bool _continueCombine = true;
        /// <summary>
        /// Clears the progress flag, aborts both threads, then closes the writer and streams so the
        /// image file handle is released, and finally deletes the file at _savePath if it exists.
        /// OnCombineFinished is not raised on this path.
        /// </summary>
        public void Cancel()
        {
            this._continueCombine = false;
            if (_threadRefreshProgress != null)
                _threadRefreshProgress.Abort();
            if (_threadCombined != null)
                _threadCombined.Abort();
            if(_bwCombine !=null)
                _bwCombine.Close();
            if(_fsCombine !=null)
                _fsCombine.Close();
           
            if (_tmpFS != null)
                _tmpFS.Close();
            if (System.IO.File.Exists(this._savePath))
                System.IO.File.Delete(this._savePath);
        }
        /// <summary>
        /// trigger when bufferCombine finishes
        /// </summary>
        public event Action OnCombineFinished;
        /// <summary>
        /// Reports the percent of _bufferSize written so far. startCombine raises it once with 0,
        /// and after that it is raised about once a second from the progress thread, so handlers
        /// run off the caller's thread.
        /// </summary>
        public event Action<int> OnProgressChanged;
        /// <summary>
        /// start to combine USERDATAs to buffer(BinaryFile)
        /// </summary>
        /// <param name="bufferPath">the path to save combined USERDATAs</param>
        /// <param name="bufferSize">the size of buffer(e.g. the size of ROM on your evaluation board)</param>
        /// <param name="unuseByte">the default value of unused area</param>
        /// <param name="moduleUserSetting">the path of  USERDATA</param>
        public void startCombine(string bufferPath, ulong bufferSize, byte unuseByte, List<ModuleUserDataSetting> moduleUserSetting)
        {
            this._unuseByte = unuseByte;
            this._bufferSize = bufferSize;
            this._bufferPath = bufferPath;
            this._userDataItemSettingList = moduleUserSetting;
           
            // Progress starts at 0 synchronously, before the worker thread exists.
            if (OnProgressChanged != null)
                OnProgressChanged(0);
            // The worker runs combine, which writes the image from scratch; startCombine returns
            // at once, and completion is signalled only through OnCombineFinished.
            this._threadCombined = new Thread(this.combine);
            this._threadCombined.Name = "Module file is combining!";
            // A background thread does not keep the process alive on exit.
            this._threadCombined.IsBackground = true;
            this._threadCombined.Start();
        }

        /// <summary>
        /// Picks combineFirstCopy when any item starts at address 0, otherwise combine.
        /// </summary>
        void enterCombine(object data)
        {
            List<ModuleUserDataSetting> list = data as List<ModuleUserDataSetting>;
            bool flag = false;
            for (int k = 0;k<list.Count ;k++ )
            {
                if (list[k].StartAddress == 0)
                {
                    flag = true;
                    break;
                }
            }
            if(flag)
                this.combineFirstCopy();
            else
                this.combine();

        }
        /// <summary>
        /// Same layout as combine, except that the lowest-addressed item is placed by copying its
        /// whole file over bufferPath and then appending after it. That first file is therefore
        /// never cut at its EndAddress and gets no padding before it, which lines up with address 0
        /// only when that item starts at 0.
        /// </summary>
        void combineFirstCopy()
        {
            List<ulong> alwaysList_start = new List<ulong>();
            // A 32 MiB block of the unused byte, reused for every padding write.
            byte[] temp = new byte[32 * 1024 * 1024];
            for (int k = 0; k < temp.Length; k++)
                temp[k] = this._unuseByte;
            for (int k = 0; k < this._userDataItemSettingList.Count; k++)
                alwaysList_start.Add(this._userDataItemSettingList[k].StartAddress);
            // Sorting the start addresses makes the writer move only forward, so padding always
            // fills up to the next start.
            alwaysList_start.Sort();
            for (int i = 0; i < alwaysList_start.Count; i++)
            {
                // Maps a sorted start back to its item by taking the first item with that
                // StartAddress, so items that share a start all resolve to the same entry.
                int index = 0;
                for (int j = 0; j < this._userDataItemSettingList.Count; j++)
                {
                    if (alwaysList_start[i] == this._userDataItemSettingList[j].StartAddress)
                    {
                        index = j;
                        break;
                    }
                }
                if (i == 0)
                {
                    // The copy replaces any existing file at bufferPath; the stream then seeks to
                    // the end so the next item is padded from there.
                    System.IO.File.Copy(_userDataItemSettingList[index].FilePath, this._bufferPath, true);

                    this._fsCombine = new FileStream(this._bufferPath, FileMode.Open);
                    this._bwCombine = new BinaryWriter(this._fsCombine, Encoding.ASCII);
                    this._bwCombine.BaseStream.Seek(0, SeekOrigin.End);
                    this._threadRefreshProgress = new Thread(this.refreshProgress);
                    this._threadRefreshProgress.Name = "Module combine progress!";
                    this._threadRefreshProgress.IsBackground = true;
                    this._threadRefreshProgress.Start();
                }
                else
                {
                    while ((ulong)this._bwCombine.BaseStream.Position < this._userDataItemSettingList[index].StartAddress)
                    {
                        // Whole blocks are written while a full 32 MiB still falls short of the
                        // start. The last write covers only the remainder, which fits in an int
                        // because it is smaller than the block.
                        if ((ulong)(this._bwCombine.BaseStream.Position + temp.Length) < this._userDataItemSettingList[index].StartAddress)
                        {
                            this._bwCombine.Write(temp, 0, temp.Length);
                        }
                        else
                        {
                            this._bwCombine.Write(temp, 0, (int)((long)this._userDataItemSettingList[index].StartAddress - this._bwCombine.BaseStream.Position));
                        }
                        this._bwCombine.Flush();
                    }
                    this._tmpFS = new FileStream(this._userDataItemSettingList[index].FilePath, FileMode.Open);
                    ulong min = 0;
                    // min is the last address to fill, inclusive: either the file's last byte or
                    // EndAddress, whichever comes first. For example, start 0x100 with a 0x40-byte
                    // file and EndAddress 0x1FF gives min 0x13F.
                    if ((ulong)((long)this._userDataItemSettingList[index].StartAddress + this._tmpFS.Length) < this._userDataItemSettingList[index].EndAddress - 1)
                        min = this._userDataItemSettingList[index].StartAddress + (ulong)this._tmpFS.Length - 1;
                    else
                        min = this._userDataItemSettingList[index].EndAddress;
                    while ((ulong)this._bwCombine.BaseStream.Position <= min)
                    {
                        byte[] temp1 = new byte[32 * 1024 * 1024];
                        if ((ulong)(this._bwCombine.BaseStream.Position + temp1.Length) <= min)
                        {
                            this._tmpFS.Read(temp1, 0, temp1.Length);
                            this._bwCombine.Write(temp1, 0, temp1.Length);
                        }
                        else
                        {
                            this._tmpFS.Read(temp1, 0, (int)((long)min - this._bwCombine.BaseStream.Position + 1));
                            this._bwCombine.Write(temp1, 0, (int)((long)min - this._bwCombine.BaseStream.Position + 1));
                        }
                        this._bwCombine.Flush();
                    }
                    this._tmpFS.Close();
                    this._tmpFS = null;
                }
            }
            // Pads the tail so the image is exactly _bufferSize bytes; if the data already reaches
            // that size, nothing is added.
            while ((ulong)this._bwCombine.BaseStream.Position < this._bufferSize)
            {
                if ((ulong)(this._bwCombine.BaseStream.Position + temp.Length) < this._bufferSize)
                {
                    this._bwCombine.Write(temp, 0, temp.Length);
                }
                else
                {
                    this._bwCombine.Write(temp, 0, (int)((long)this._bufferSize - this._bwCombine.BaseStream.Position));
                }
            }
            // Stopping the loop and joining the progress thread before closing keeps
            // refreshProgress from reading a closed stream.
            this._continueCombine = false;
            this._threadRefreshProgress.Join();
            this._bwCombine.Close();
            this._fsCombine.Close();

            this._bwCombine = null;
            this._fsCombine = null;
            if(this.OnCombineFinished!=null)
                OnCombineFinished();
        }

        /// <summary>
        /// Creates bufferPath anew, truncating any existing file, and starts the progress thread.
        /// Then, for each item in start-address order, it pads up to the item's StartAddress,
        /// copies its file up to min and closes it. An item whose start lies below the current
        /// position gets no padding, and its bytes are written at the current position.
        /// </summary>
        void combine()
        {
            List<ulong> alwaysList_start = new List<ulong>();
            byte[] temp = new byte[32 * 1024 * 1024];
            for (int k = 0; k < temp.Length; k++)
                temp[k] = this._unuseByte;
            for (int k = 0; k < this._userDataItemSettingList.Count; k++)
                alwaysList_start.Add(this._userDataItemSettingList[k].StartAddress);
            alwaysList_start.Sort();
            this._fsCombine = new FileStream(this._bufferPath, FileMode.Create);
            this._bwCombine = new BinaryWriter(this._fsCombine, Encoding.ASCII);
            this._threadRefreshProgress = new Thread(this.refreshProgress);
            this._threadRefreshProgress.Name = "Module combine progress!";
            this._threadRefreshProgress.IsBackground = true;
            this._threadRefreshProgress.Start();
            for (int i = 0; i < alwaysList_start.Count; i++)
            {
                int index = 0;
                for (int j = 0; j < this._userDataItemSettingList.Count; j++)
                {
                    if (alwaysList_start[i] == this._userDataItemSettingList[j].StartAddress)
                    {
                        index = j;
                        break;
                    }
                }
                while ((ulong)this._bwCombine.BaseStream.Position < this._userDataItemSettingList[index].StartAddress)
                {
                    if ((ulong)(this._bwCombine.BaseStream.Position + temp.Length) < this._userDataItemSettingList[index].StartAddress)
                    {
                        this._bwCombine.Write(temp, 0, temp.Length);
                    }
                    else
                    {
                        this._bwCombine.Write(temp, 0, (int)((long)this._userDataItemSettingList[index].StartAddress - this._bwCombine.BaseStream.Position));
                    }
                    this._bwCombine.Flush();
                }
                this._tmpFS = new FileStream(this._userDataItemSettingList[index].FilePath, FileMode.Open);
                ulong min= 0;
                // Example: StartAddress 0x100, a 0x200-byte file and EndAddress 0x1FF. Here
                // 0x100+0x200-1 = 0x2FF is not below 0x1FF, so min = 0x1FF and only the first
                // 0x100 bytes of the file are copied.
                if ((ulong)((long)this._userDataItemSettingList[index].StartAddress + this._tmpFS.Length-1) < this._userDataItemSettingList[index].EndAddress)
                    min = this._userDataItemSettingList[index].StartAddress + (ulong)this._tmpFS.Length-1;
                else
                    min = this._userDataItemSettingList[index].EndAddress;
                while ((ulong)this._bwCombine.BaseStream.Position <= min)
                {
                    // A new 32 MiB buffer is used on each pass; the file is read in sequence, so
                    // each pass continues where the previous one ended.
                    byte[] temp1 = new byte[32 * 1024 * 1024];
                    if ((ulong)(this._bwCombine.BaseStream.Position + temp1.Length) <= min)
                    {
                        this._tmpFS.Read(temp1, 0, temp1.Length);
                        this._bwCombine.Write(temp1, 0, temp1.Length);
                    }
                    else
                    {
                        // The final read and write take min - Position + 1 bytes, which ends the
                        // loop with Position at min + 1.
                        this._tmpFS.Read(temp1, 0, (int)((long)min - this._bwCombine.BaseStream.Position)+1);
                        this._bwCombine.Write(temp1, 0, (int)((long)min - this._bwCombine.BaseStream.Position)+1);
                    }
                    this._bwCombine.Flush();
                }
                this._tmpFS.Close();
                this._tmpFS = null;
            }
            while ((ulong)this._bwCombine.BaseStream.Position < this._bufferSize )
            {
                if ((ulong)(this._bwCombine.BaseStream.Position + temp.Length) < this._bufferSize)
                {
                    this._bwCombine.Write(temp, 0, temp.Length);
                }
                else
                {
                    this._bwCombine.Write(temp, 0, (int)((long)this._bufferSize - this._bwCombine.BaseStream.Position));
                }
            }
            this._continueCombine = false;
            this._threadRefreshProgress.Join();
            this._bwCombine.Close();
            this._fsCombine.Close();

            this._bwCombine = null;
            this._fsCombine = null;
            if (this.OnCombineFinished != null)
                OnCombineFinished();
        }

        MemoryStream destination = new MemoryStream();



        /// <summary>
        /// Polls once per second while _continueCombine is true and sends Position*100/_bufferSize.
        /// For example, 0x80000 bytes written of a 0x100000 buffer reports 50; integer division
        /// rounds down.
        /// </summary>
        void refreshProgress()
        {
            
            while (this._continueCombine)
            {

                if (this.OnProgressChanged != null)
                    OnProgressChanged((int)((ulong)(this._bwCombine.BaseStream.Position * 100) / this._bufferSize));
                Procedure.Sleep(1000);       
            }
        }
    }
}
